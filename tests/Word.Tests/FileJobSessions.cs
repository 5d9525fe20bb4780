using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Framework.Tests;
using WordHost;

namespace Word.Tests
{
    // The file jobs (导出译后稿, MIF and XML import/export) as the user runs them: TCloud started on a document file
    // the test made, file dialogs answered by typing the name into Mono's managed file dialog and pressing its
    // Open/Save button, messages confirmed.
    internal static class FileJobSessions
    {
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "word-files-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static HostSession host;

        // Opens the document in the stand-in Word these tests share (started anew when other tests loaded the add-in since) and starts TCloud for it (first-start options: English to Chinese); the
        // dialogs shown meanwhile are answered and passed to seen.
        public static HostSession Open(string document, Action<Form> seen = null)
        {
            Func<Form, Button> answer = Answer(null, f =>
            {
                if (seen != null)
                    seen(f);
                if (f.Name == "FormSetOption")
                {
                    ((ComboBox)f.Controls.Find("cmbSourceLanguageId", true).Single()).SelectedValue = "1033";
                    ((ComboBox)f.Controls.Find("cmbTargetLanguageId", true).Single()).SelectedValue = "2052";
                    ((ComboBox)f.Controls.Find("cbxIndustry", true).Single()).SelectedValue = "1";
                }
            });
            if (host == null || host.AddIn != typeof(Valdavia.VstoAddIn.Vsto.ThisAddIn).Assembly.GetType("Valdavia.VstoAddIn.Vsto.Globals")
                .GetProperty("ThisAddIn", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null))
                host = Dialogs.Answer(() => TCloudSessions.Open(document), answer);
            else
                Dialogs.Answer(() => host.Open(document), answer);
            Dialogs.Answer(() => host.Click("btn_TransAssistant"), answer);
            return host;
        }

        // Closes the active document, its changes dropped (the add-in's save prompt answered No).
        public static void Close(HostSession session)
        {
            Dialogs.Answer(() => session.Application.CloseDocument(session.Document, d => false), f => Ui.All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "No"));
        }

        // Answers each dialog: a file dialog gets file typed in, FrmMsg is confirmed, a system box gets OK/Yes; every
        // dialog is passed to seen.
        public static Func<Form, Button> Answer(string file, Action<Form> seen = null)
        {
            return f =>
            {
                if (seen != null)
                    seen(f);
                Control[] all = Ui.All(f).ToArray();
                if (f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")
                {
                    all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    return all.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save");
                }
                return all.OfType<Button>().FirstOrDefault(b => b.Name == "btnConfirm" || b.Name == "btnSaveOption")
                    ?? all.OfType<Button>().First(b => b.Text.Replace("&", "") == "OK" || b.Text.Replace("&", "") == "Yes");
            };
        }

        // Runs the message loop until done() or the time is up.
        public static bool Pump(Func<bool> done, int seconds = 60)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (!done() && w.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return done();
        }

        // The texts a dialog shows.
        public static string Texts(Form f)
        {
            return f.Text + "|" + string.Join("|", Ui.All(f).Select(c => c.Text));
        }
    }
}
