using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Valdavia.VstoAddIn.Vsto;
using Xunit;

namespace ExcelTests
{
    // Hot keys: keys typed in Excel's window reach the add-in's NewHotKey, and BLLOperate runs the command whose
    // shortcut (SysConfig.ini [FunctionShortcuts], e.g. TranslationAssistant=Ctrl+Shift+A) they make.
    [Collection("Excel")]
    public class HotKeyTests : IDisposable
    {
        [StructLayout(LayoutKind.Sequential, Size = 192)]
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

        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XKeyEvent e);
        [DllImport("libX11.so.6")] private static extern int XFlush(IntPtr display);

        private static IntPtr _display;

        public void Dispose()
        {
            Xl.CloseAll();
        }

        /// <summary>Ctrl+Shift+key typed into Excel's window (shown and given the focus): Control, Shift and the key
        /// pressed and released as X key events, which reach the add-in through the message loop as a user's keys do.</summary>
        private static void CtrlShift(char key)
        {
            IntPtr window = Xl.Ui(() =>
            {
                Form excel = (Form)Control.FromHandle(new IntPtr(Xl.App.Hwnd));
                excel.Show();
                excel.Activate();
                return excel.Handle;
            });
            if (_display == IntPtr.Zero) _display = XOpenDisplay(IntPtr.Zero);
            int[] keysyms = { 0xffe3, 0xffe1, key, key, 0xffe1, 0xffe3 };
            uint[] states = { 0, 4, 5, 5, 5, 4 };
            for (int i = 0; i < 6; i++)
            {
                XKeyEvent e = new XKeyEvent { type = i < 3 ? 2 : 3, display = _display, window = window, state = states[i], same_screen = 1,
                    keycode = XKeysymToKeycode(_display, (IntPtr)keysyms[i]) };
                XSendEvent(_display, window, true, (IntPtr)(i < 3 ? 1 : 2), ref e);
            }
            XFlush(_display);
        }

        /// <summary>Types the keys, then lets Excel's thread run until done() or ms have passed.</summary>
        private static void CtrlShift(char key, Func<bool> done, int ms = 5000)
        {
            CtrlShift(key);
            for (int t = 0; t < ms / 50 && !Xl.Ui(done); t++) Thread.Sleep(50);
        }

        [Fact]
        public void ShortcutRunsItsCommandAndStopReleasesTheKeys()
        {
            Xl.Open(Xl.NewBook("Text."));
            Xl.Ui(() => Xl.Session.Click("翻译助理"));
            CtrlShift('i', () => AboutFormSimplified.Instance.Visible);
            Xl.Ui(() =>
            {
                Assert.True(AboutFormSimplified.Instance.Visible);
                Assert.Equal(MsoButtonState.msoButtonDown, Xl.Session.Button("关于TCloud").State);
            });
            CtrlShift('a', () => !FormAssistant.Instance.Visible);
            Xl.Ui(() => Assert.Equal(0, Xl.AddIn.DocumentConfig.IsUseLeftPnl));
            CtrlShift('i', () => !AboutFormSimplified.Instance.Visible, 1500);
            Xl.Ui(() =>
            {
                Assert.True(AboutFormSimplified.Instance.Visible);
                AboutFormSimplified.Instance.Hide();
            });
        }
    
        // The project-term shortcut works only in team work: a standalone workbook ignores it, a team task answers with
        // the edition's message.
        [Fact]
        public void ProjectTermShortcutWorksOnlyInTeamWork()
        {
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ForTeamWork.ini"), caption = null;
            Action<int> press = ms => Xl.Answer(() =>
            {
                CtrlShift('g');
                for (int t = 0; t < ms / 20 && caption == null; t++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }, Xl.Labelled("OK"), f => caption = f.Text);
            Xl.Open(Xl.NewBook("Text."));
            Xl.Ui(() => Xl.Session.Click("翻译助理"));
            press(1500);
            Assert.Null(caption);
            Xl.CloseAll();
            try
            {
                File.WriteAllText(ini, "[ParamInfo]\nValidity=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\nParamFile=\n");
                Xl.Open(Xl.NewBook("Text."));
                Xl.Ui(() => Xl.Session.Click("翻译助理"));
                press(5000);
                Assert.Equal("提示", caption);
            }
            finally
            {
                File.Delete(ini);
            }
        }
    }
}
