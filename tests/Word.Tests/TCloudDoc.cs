using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Framework.Tests;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.Vsto;
using WordHost;

namespace Word.Tests
{
    // A document with TCloud started on it (English to Chinese, first industry) and its pairs translated through the
    // floating window, as a user does; the messages the add-in shows meanwhile are read and answered.
    internal static class TCloudDoc
    {
        public static HostSession Start(string text)
        {
            HostSession s = WordSessions.Start(text);
            Dialogs.Answer(() => s.Click("btn_TransAssistant"), f =>
            {
                ((ComboBox)f.Controls.Find("cmbSourceLanguageId", true)[0]).SelectedValue = "1033";
                ((ComboBox)f.Controls.Find("cmbTargetLanguageId", true)[0]).SelectedValue = "2052";
                ((ComboBox)f.Controls.Find("cbxIndustry", true)[0]).SelectedIndex = 0;
                return (Button)f.Controls.Find("btnSaveOption", true)[0];
            });
            return s;
        }

        // Opens the floating window on the sentence holding word and inserts tar as its translation.
        public static void Translate(HostSession s, string word, string tar)
        {
            s.Click("btn_BeginTran");
            int at = s.Document.Content.Text.IndexOf(word);
            s.Select(at, at);
            FrmPicWords w = FrmPicWords.Instance;
            Pump(() => w.SrcTextBox.Text.Contains(word));
            Pump(10);
            w.TarTextBox.Text = tar;
            Field<Button>(w, "picHide").PerformClick();
            Pump(5);
        }

        // A word of letters new on each run (the work folder's term base and memory outlive a test run).
        public static string NewWord()
        {
            return new string(Guid.NewGuid().ToString("N").Take(8).Select(c => (char)('a' + c % 26)).ToArray());
        }

        public static void Pump(int times)
        {
            for (int i = 0; i < times; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public static void Pump(Func<bool> until)
        {
            for (int i = 0; i < 250 && !until(); i++)
                Pump(1);
        }

        // Runs act; each message box it shows is answered with the button labelled press (or its first one). Returns the
        // messages in the order shown.
        public static List<string> Messages(Action act, string press = null)
        {
            List<string> seen = new List<string>();
            Answer(seen, act, press, null);
            return seen;
        }

        // Exports through the save dialog to path; the messages shown until the export has finished.
        public static List<string> Export(Button exportButton, string path)
        {
            List<string> seen = new List<string>();
            Answer(seen, () => { exportButton.PerformClick(); Pump(() => seen.Count > 0); }, null, path);
            return seen;
        }

        // (A closed message box stays among its owner's owned forms on Mono, whose finalizer then lays the owner out
        // when the test domain unloads: it is let go once answered.)
        private static void Answer(List<string> seen, Action act, string press, string savePath)
        {
            List<Form> answered = new List<Form>();
            Dialogs.Answer(() => { act(); return 0; }, f =>
            {
                answered.Add(f);
                List<Button> buttons = Ui.All(f).OfType<Button>().Where(b => b.Visible).ToList();
                if (f.GetType().Name == "DialogForm")
                {
                    Ui.All(f).Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = savePath;
                    return buttons.First(b => b.Text == "Save");
                }
                FrmMsg frm = f as FrmMsg;
                seen.Add(frm != null ? frm.DetailMsg : (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                return buttons.FirstOrDefault(b => b.Text == press) ?? buttons.First();
            });
            foreach (Form f in answered.Where(f => f.Owner != null))
                f.Owner = null;
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static void Call(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        // Closes the document, its changes dropped.
        public static void Close(HostSession s)
        {
            s.Document.Saved = true;
            s.Close(d => false);
        }
    }
}
