/*
 * Registers itself as an application message filter in the constructor and unregisters in Dispose,
 * so events fire only in between. Filters belong to the thread that adds them, so only messages
 * pumped by that thread's Windows Forms loop are seen.
 */
using System;
using System.Windows.Forms;

namespace Valdavia.VstoAddIn.AddInBase
{
    /// <summary>
    /// 快捷键：截获本进程界面线程的键盘消息，按下和松开时分别引发事件；事件参数置Handled时消息不再传给窗口
    /// </summary>
    public class NewHotKey : IMessageFilter, IDisposable
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_SYSKEYUP = 0x105;

        public event KeyEventHandler OnKeyDownEvent;
        public event KeyEventHandler OnKeyUpEvent;

        public NewHotKey()
        {
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            KeyEventHandler handler;
            if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
            {
                handler = OnKeyDownEvent;
            }
            else if (m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
            {
                handler = OnKeyUpEvent;
            }
            else
            {
                return false;
            }
            // With nobody subscribed for this message, false lets it pass through untouched.
            if (handler == null)
            {
                return false;
            }
            // The low 16 bits of wParam carry the virtual-key code and the current modifier state
            // is ORed in, so Ctrl held with C gives Keys.C | Keys.Control.
            KeyEventArgs e = new KeyEventArgs((Keys)(m.WParam.ToInt32() & 0xFFFF) | Control.ModifierKeys);
            handler(this, e);
            return e.Handled;
        }

        public void Dispose()
        {
            Application.RemoveMessageFilter(this);
        }
    }
}
