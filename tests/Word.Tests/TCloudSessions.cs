using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Framework.Tests;
using Valdavia.VstoAddIn.Vsto;
using WordHost;

namespace Word.Tests
{
    // Sessions for the start-path jobs: the add-in started as Word starts it, 启动TCloud pressed with its first-use
    // options dialog answered, and key presses sent through the X server as a keyboard would.
    internal static class TCloudSessions
    {
        public static HostSession Start(string text)
        {
            string doc = Path.Combine(Path.GetTempPath(), "word-test-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(doc, text);
            return Open(doc);
        }

        // Word loads the add-in once per process (VSTO gives each load its own application domain): the add-in's
        // write-once Globals and the floating window's document are cleared before the next session's load.
        public static HostSession Open(string doc)
        {
            typeof(ThisAddIn).Assembly.GetType("Valdavia.VstoAddIn.Vsto.Globals")
                .GetField("_ThisAddIn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            FrmPicWords.Instance.DocConfig = null;
            return HostSession.Start(doc, Path.Combine(WordSessions.Folder, "Valdavia.VstoAddIn.Word.dll"));
        }

        // Closes the session as Word does at exit; the add-in's save prompt, if any, is answered No.
        public static void End(HostSession s)
        {
            OnTop(() => s.Close(d => false), f => { if (f.Controls.OfType<Button>().Any(b => b.Text == "No")) Labelled(f, "No").PerformClick(); else f.Close(); });
        }

        // 启动TCloud on a document without options: the options dialog gets English → 简体中文 and the industry, then is saved.
        public static void StartTCloud(HostSession s, string industry = "计算机")
        {
            Dialogs.Answer(() => s.Click("btn_TransAssistant"), f => { Combo(f, "cbxIndustry").Text = industry; return Dialogs.Named("btnSaveOption")(f); });
        }

        // Puts the work folder's SysConfig.ini back as it was (its [WordOptions] are the defaults of every new document).
        public static IDisposable KeepSysConfig()
        {
            return new Restore(Path.Combine(WordSessions.Folder, "SysConfig.ini"));
        }

        private sealed class Restore : IDisposable
        {
            private readonly string path;
            private readonly byte[] bytes;
            public Restore(string path) { this.path = path; bytes = File.ReadAllBytes(path); }
            public void Dispose() { File.WriteAllBytes(path, bytes); }
        }

        public static ComboBox Combo(Form f, string name)
        {
            return (ComboBox)f.Controls.Find(name, true).Single();
        }

        public static Button Labelled(Form box, string text)
        {
            return box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == text);
        }

        // Runs show(); whenever a modal window comes on top (a new one, or one again after the window over it closed),
        // act gets it (after the timer's tick: Mono fires no tick of a timer inside its own tick, so act may open modals).
        public static void OnTop(Action show, Action<Form> act)
        {
            Form last = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (top == null || top == last)
                        return;
                    last = top;
                    top.BeginInvoke((Action)(() => act(top)));
                };
                timer.Start();
                show();
            }
        }

        // The arguments of a running program whose command line holds exe (Mono runs it as "mono <exe> <arguments>"); null when none.
        public static string[] Running(string exe)
        {
            foreach (Process p in Process.GetProcesses())
            {
                string[] line;
                try { line = File.ReadAllText("/proc/" + p.Id + "/cmdline").TrimEnd('\0').Split('\0'); }
                catch (Exception) { continue; }
                int i = Array.FindIndex(line, a => a.EndsWith(exe));
                if (i > 0)
                    return line.Skip(i + 1).ToArray();
            }
            return null;
        }

        #region keyboard

        [StructLayout(LayoutKind.Sequential)]
        private struct XKeyEvent
        {
            public int type;
            public IntPtr serial;
            public int send_event;
            public IntPtr display, window, root, subwindow, time;
            public int x, y, x_root, y_root;
            public uint state, keycode;
            public int same_screen;
        }

        [StructLayout(LayoutKind.Explicit, Size = 192)]
        private struct XEvent
        {
            [FieldOffset(0)] public XKeyEvent key;
        }

        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XEvent e);

        // Presses Ctrl+Shift+key (an X keysym: a lower-case letter) in a focused window standing in for Word's document
        // window, and lets the keys reach the message loop of this thread.
        public static void CtrlShift(char key)
        {
            using (Form word = new Form())
            {
                TextBox text = new TextBox();
                word.Controls.Add(text);
                word.Show();
                text.Focus();
                Pump();
                IntPtr d = XOpenDisplay(IntPtr.Zero);
                int[] keys = { 0xffe3, 0xffe1, key };
                for (int i = 0; i < 6; i++)
                {
                    int k = keys[i < 3 ? i : 5 - i];
                    XEvent e = new XEvent();
                    e.key.type = i < 3 ? 2 : 3;
                    e.key.display = d;
                    e.key.window = text.Handle;
                    e.key.keycode = XKeysymToKeycode(d, (IntPtr)k);
                    e.key.same_screen = 1;
                    XSendEvent(d, text.Handle, true, (IntPtr)(i < 3 ? 1 : 2), ref e);
                }
                XCloseDisplay(d);
                Pump();
            }
        }

        private static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        #endregion
    }
}
