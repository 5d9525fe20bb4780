using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Framework.Tests;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using W = Microsoft.Office.Interop.Word;

namespace Word.Tests
{
    // The stand-in Word on a document of the test with TCloud started as a user does it the first time (the
    // options dialog answered with English to Chinese), over an empty local memory and term base.
    internal sealed class Translating : IDisposable
    {
        public readonly HostSession S;

        public Translating(string text)
        {
            foreach (string f in new[] { "wstdb.db3", "wstdb.dat" })
                File.Delete(Path.Combine(WordSessions.Folder, "Data", f));
            S = WordSessions.Start(text);
            Dialogs.Answer(() => S.Click("btn_TransAssistant"), f =>
            {
                Combo(f, "cmbSourceLanguageId").SelectedValue = "1033";
                Combo(f, "cmbTargetLanguageId").SelectedValue = "2052";
                Combo(f, "cbxIndustry").SelectedIndex = 0;
                return Dialogs.Named("btnSaveOption")(f);
            });
        }

        private static ComboBox Combo(Form f, string name) { return (ComboBox)f.Controls.Find(name, true).Single(); }

        public DocumentConfig Config { get { return ((ThisAddIn)S.AddIn).GetWorkConfig(); } }
        public static FrmPicWords Window { get { return FrmPicWords.Instance; } }

        /// <summary>A private field of a form (its controls), as the user reaches them.</summary>
        public static T Part<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs the window's events until the condition holds (at most for the seconds given).</summary>
        public static bool Until(Func<bool> done, double seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Application.DoEvents();
            return done();
        }

        /// <summary>The source the floating window shows once it shows src with what was found for it (the late
        /// lookup done), or after 10 s.</summary>
        public static string Source(string src)
        {
            Until(() => Window.SrcTextBox.Text == src && !Window.IsBusy);
            return Window.SrcTextBox.Text;
        }

        /// <summary>Puts the cursor at the first occurrence of text (hidden text counted, as Word counts it).</summary>
        public void Cursor(string text, int offset = 0)
        {
            int at = Full().IndexOf(text, StringComparison.Ordinal) + offset;
            S.Select(at, at);
        }

        public string Full()
        {
            W.Fmt[] f;
            return S.Document.Snapshot(out f);
        }

        /// <summary>The document as the reader sees it: hidden text in [ ], paragraph marks as ¶.</summary>
        public string Shown()
        {
            W.Fmt[] f;
            string t = S.Document.Snapshot(out f);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < t.Length; i++)
            {
                if (f[i].Hidden != 0 && (i == 0 || f[i - 1].Hidden == 0)) sb.Append('[');
                sb.Append(t[i] == '\r' ? '¶' : t[i]);
                if (f[i].Hidden != 0 && (i + 1 == t.Length || f[i + 1].Hidden == 0)) sb.Append(']');
            }
            return sb.ToString();
        }

        /// <summary>The formatting of the first character of text.</summary>
        public W.Fmt Format(string text)
        {
            W.Fmt[] f;
            string t = S.Document.Snapshot(out f);
            return f[t.IndexOf(text, StringComparison.Ordinal)];
        }

        /// <summary>Bookmarks as "name start-end".</summary>
        public string[] Bookmarks()
        {
            return S.Document.Bookmarks.Cast<W.Bookmark>().Select(b => b.Name + " " + b.Range.Start + "-" + b.Range.End).ToArray();
        }

        /// <summary>Runs act; each dialog it shows is filled in by fill, then answered with the button labelled
        /// press (else OK/确认); the texts of the messages are returned.</summary>
        public static List<string> Answer(Action act, string press = null, Action<Form> fill = null)
        {
            List<string> seen = new List<string>();
            Dialogs.Answer<object>(() => { act(); return null; }, f =>
            {
                if (fill != null) fill(f);
                Button[] buttons = Ui.All(f).OfType<Button>().Where(b => b.Visible).ToArray();
                return buttons.FirstOrDefault(b => b.Text.Replace("&", "") == press) ?? buttons.FirstOrDefault(b => b.Text == "OK" || b.Text == "确认") ?? buttons.Last();
            }, f => seen.Add(MessageText(f)));
            return seen;
        }

        private static string MessageText(Form f)
        {
            FieldInfo box = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            Control detail = f.Controls.Find("txtDetailMsg", true).FirstOrDefault();
            return box != null ? (string)box.GetValue(f) : detail != null ? detail.Text : f.Text;
        }

        /// <summary>Raises an event of a control as the user's action does (e.g. "OnKeyDown", "OnClick", "OnTick").</summary>
        public static void On(object control, string raise, EventArgs e)
        {
            control.GetType().GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        public static void Key(Control c, Keys keys)
        {
            On(c, "OnKeyDown", new KeyEventArgs(keys));
        }

        public void Dispose()
        {
            foreach (Form f in new Form[] { Window, FrmLocalCorpusSearchNew.Instance, FrmTranslationConfig.Instance }) f.Hide();
            Answer(() => S.Close(d => false), "No");
        }
    }
}
