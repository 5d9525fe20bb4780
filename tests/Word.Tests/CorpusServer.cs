using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Valdavia.VstoAddIn.Vsto;

namespace Word.Tests
{
    // The server replacement (TCloudServer.exe) on a free port with its own data folder; the work folder's SysConfig.ini
    // points at it while it runs (SysConfig is reloaded), and is put back afterwards.
    internal sealed class CorpusServer : IDisposable
    {
        private readonly Process process;
        private readonly string ini = Path.Combine(WordSessions.Folder, "SysConfig.ini");
        private readonly string shipped;
        public readonly string Data = Path.Combine(Path.GetTempPath(), "tcloud-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;

        // edits: pairs of (shipped text, replacement) in SysConfig.ini.
        public CorpusServer(params string[] edits)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" -port {1} -data \"{2}\"", Path.Combine(WordSessions.Folder, "TCloudServer.exe"), Port, Data))
                { UseShellExecute = false });
            for (int i = 0; !Listening() && i < 100; i++) Thread.Sleep(100);
            shipped = File.ReadAllText(Path.Combine(WordSessions.Folder, "../../../../workfolder/SysConfig.ini"));
            string text = Regex.Replace(shipped, @"127\.0\.0\.1:\d+", "127.0.0.1:" + Port);
            for (int i = 0; i + 1 < edits.Length; i += 2) text = text.Replace(edits[i], edits[i + 1]);
            File.WriteAllText(ini, text);
            ReloadSysConfig();
        }

        public string Url { get { return "http://127.0.0.1:" + Port; } }

        private bool Listening()
        {
            try { using (new TcpClient("127.0.0.1", Port)) return true; }
            catch (SocketException) { return false; }
        }

        private static void ReloadSysConfig()
        {
            typeof(SysConfig).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            File.WriteAllText(ini, shipped);
            ReloadSysConfig();
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            Directory.Delete(Data, true);
        }
    }
}

namespace Word.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Reflection;
    using Valdavia.VstoAddIn.Vsto;
    using WordHost;

    // The add-in's windows as the user meets them: controls by name or type, the options dialog, its connect page.
    internal static class Ui
    {
        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control d in All(k)) yield return d;
            }
        }

        public static T Find<T>(Control c, string name = null) where T : Control
        {
            return All(c).OfType<T>().First(x => name == null || x.Name == name);
        }

        // The texts of a window; a message box (Mono's MessageBoxForm draws its text) gives its text fields.
        public static string Texts(Form f)
        {
            IEnumerable<string> drawn = f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(f));
            return f.Text + "|" + string.Join("|", All(f).Select(c => c.Text).Concat(f.GetType().Name == "MessageBoxForm" ? drawn : new string[0]));
        }

        // Answers each modal dialog shown during show(): seen gets it first (from the dialog's own message loop, so that a
        // message box it brings up is answered too), then the options dialog is saved, a message box confirmed or answered
        // No. The texts of every dialog, as they are when answered, are returned.
        public static List<string> Answer(Action show, Action<Form> seen = null)
        {
            List<string> texts = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !answered.Contains(x));
                    if (f == null) return;
                    answered.Add(f);
                    f.BeginInvoke(new Action(() =>
                    {
                        ComboBox industry = All(f).OfType<ComboBox>().FirstOrDefault(x => x.Name == "cbxIndustry");
                        if (industry != null && industry.SelectedIndex < 0) industry.SelectedIndex = 0;
                        if (seen != null) seen(f);
                        texts.Add(Texts(f));
                        List<Button> b = All(f).OfType<Button>().ToList();
                        (b.FirstOrDefault(x => x.Name == "btnSaveOption") ?? b.FirstOrDefault(x => x.Name == "btnConfirm") ?? b.FirstOrDefault(x => x.Text == "OK")
                            ?? b.FirstOrDefault(x => x.Text == "No") ?? b.First()).PerformClick();
                    }));
                };
                timer.Start();
                show();
            }
            return texts;
        }

        public static void Pump(int ms)
        {
            for (int i = 0; i < ms / 50; i++) { Thread.Sleep(50); Application.DoEvents(); }
        }

        // 启动TCloud on the session's document (the options dialog of a first start is saved as it is).
        public static HostSession StartTCloud(string text)
        {
            HostSession s = WordSessions.Start(text);
            Answer(() => s.Click("btn_TransAssistant"));
            return s;
        }

        // Closes the document without saving it (the add-in's save prompt is answered No) and the add-in.
        public static void Close(HostSession s)
        {
            Answer(() => s.Close(d => false));
        }

        // The connect page of 选项设置: host, user and password, then 连接 (or 断开); the dialog is saved after.
        public static List<string> Connect(HostSession s, string user, string password, bool disconnect = false)
        {
            return Answer(() => s.Click("btn_SetOption"), f =>
            {
                if (!All(f).Any(x => x.Name == "tbStandAloneUser")) return;
                Find<TextBox>(f, "tbStandAloneUser").Text = user;
                Find<TextBox>(f, "tbStandAlonePwd").Text = password;
                Find<Button>(f, disconnect ? "IbtAloneDisconnect" : "IbtAloneConnection").PerformClick();
            });
        }
    }
}

namespace Word.Tests
{
    using System.Diagnostics;
    using System.Linq;
    using Valdavia.Framework.Business;

    // The program stand-ins started from the work folder: their WorkTemp/started.log and their processes.
    internal static class Programs
    {
        private static readonly string Log = Path.Combine(WordSessions.Folder, "WorkTemp", "started.log");

        public static void Clear()
        {
            if (File.Exists(Log)) File.Delete(Log);
        }

        // The log line of the program once it has started ("" if it has not within 10 s).
        public static string WaitFor(string file)
        {
            for (int i = 0; i < 200; i++)
            {
                string line = File.Exists(Log) ? File.ReadAllLines(Log).LastOrDefault(l => l.Contains(" " + file + " ")) : null;
                if (line != null) return line;
                Ui.Pump(50);
            }
            return "";
        }

        public static bool Running(string name)
        {
            return Process.GetProcesses().Select(Cmdline).Any(c => c.Contains(WordSessions.Folder) && c.Contains(name + "."));
        }

        public static bool Gone(string name)
        {
            for (int i = 0; i < 100 && Running(name); i++) Thread.Sleep(50);
            return !Running(name);
        }

        public static void Kill(string name)
        {
            while (Running(name)) { PubFunction.KillExe(name); Gone(name); }
        }

        private static string Cmdline(Process p)
        {
            try { return p.ProcessName.StartsWith("mono") ? File.ReadAllText("/proc/" + p.Id + "/cmdline") : ""; }
            catch (Exception) { return ""; }
        }
    }
}
