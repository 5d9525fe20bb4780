/*
 * Borderless window that draws its own title bar, with a caption label and picture-box buttons for
 * minimize, maximize/restore and close. Dragging the bar moves the form through a WM_SYSCOMMAND
 * move message. Each time the form is activated, it checks the Windows input method, and if it is
 * in full-width mode it simulates the shape-toggle hotkey to switch to half-width. The
 * ShowTopTitle, ShowMini, ShowMax and ShowClose properties hide parts of the bar and shift the
 * remaining buttons or the content panel to fill the gap. Button images are swapped on hover and
 * when the window state changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Valdavia.Framework.Utility;

namespace Valdavia.Framework.Business
{
    /// <summary>  
    /// 解决输入法中英文问题的窗体  
    /// </summary>
    public partial class ImeForm_OLD : System.Windows.Forms.Form
    {
        /// <summary>
        /// Win32 input method calls. A context taken with ImmGetContext is returned with
        /// ImmReleaseContext on the same window handle.
        /// </summary>
        [DllImport("imm32.dll ")]
        public static extern IntPtr ImmGetContext(IntPtr hwnd);

        [DllImport("imm32.dll ")]
        public static extern bool ImmGetOpenStatus(IntPtr himc);

        [DllImport("imm32.dll ")]
        public static extern bool ImmReleaseContext(IntPtr hwnd, IntPtr himc);

        [DllImport("imm32.dll ")]
        public static extern bool ImmSetOpenStatus(IntPtr himc, bool b);


        [DllImport("imm32.dll ")]
        public static extern bool ImmGetConversionStatus(IntPtr himc, ref int lpdw, ref int lpdw2);

        [DllImport("imm32.dll ")]
        public static extern int ImmSimulateHotKey(IntPtr hwnd, int lngHotkey);

        /// <summary>
        /// IME_CMODE_FULLSHAPE is the conversion-mode bit that marks full-width input.
        /// IME_CHOTKEY_SHAPE_TOGGLE is the hotkey ID that flips between full-width and half-width.
        /// </summary>
        private const int IME_CMODE_FULLSHAPE = 0x0008;
        private const int IME_CHOTKEY_SHAPE_TOGGLE = (0x11);

        public const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// SC_MOVE plus HTCAPTION is sent as the system command, so the drag behaves like dragging
        /// a native caption.
        /// </summary>
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wparam, int lparam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Each member is a distinct bit, so values can be combined with bitwise OR.
        /// </summary>
        [Flags]
        private enum MouseEventFlag : uint
        {
            Move = 0x0001,
            LeftDown = 0x0002,
            LeftUp = 0x0004,
            RightDown = 0x0008,
            RightUp = 0x0010,
            MiddleDown = 0x0020,
            MiddleUp = 0x0040,
            XDown = 0x0080,
            XUp = 0x0100,
            Wheel = 0x0800,
            VirtualDesk = 0x4000,
            Absolute = 0x8000
        }

        #region 设计器玩意
        /// <summary>
        /// Hiding the title bar moves the content panel up by the bar's height, and showing it
        /// moves the panel back down.
        /// </summary>
        private bool _ShowTopTitle = true;
        public bool ShowTopTitle
        {
            get { return _ShowTopTitle; }
            set
            {
                bool wasShown = _ShowTopTitle;
                _ShowTopTitle = value;
                PanTop.Visible = _ShowTopTitle;
                if (!_ShowTopTitle)
                {
                    // With the designer layout, the panel moves from 31 to 1 on the first hide.
                    // Because of the Top > 1 guard, hiding again does not move it further.
                    if (panContent.Top > 1)
                    {
                        panContent.Top -= PanTop.Height;
                    }

                }
                else if (!wasShown)
                {
                    // The height is added back only when the title was hidden before this
                    // assignment, so a repeated show leaves the content in place.
                    panContent.Top += PanTop.Height;
                }
            }
        }
        private bool _ShowMini = true;
        /// <summary>
        /// Changes visibility only. The minimize button is the leftmost button, so no other button
        /// needs to move.
        /// </summary>
        public bool ShowMini
        {
            get { return _ShowMini; }
            set
            {
                _ShowMini = value;
                PbMini.Visible = _ShowMini;
            }
        }

        private bool _ShowMax = true;
        public bool ShowMax
        {
            get { return _ShowMax; }
            set
            {
                bool wasShown = _ShowMax;
                _ShowMax = value;
                PbMax.Visible = _ShowMax;

                // Hiding slides the minimize button right by the maximize button's width, from 96
                // to 121 in the designer layout. Showing moves it back only when the button was
                // hidden before.
                if (!_ShowMax)
                {
                    PbMini.Left += PbMax.Width;
                }
                else if (!wasShown)
                {
                    PbMini.Left -= PbMax.Width;
                }

            }
        }

        private bool _ShowClose = true;
        public bool ShowClose
        {
            get { return _ShowClose; }
            set
            {
                bool wasShown = _ShowClose;
                _ShowClose = value;
                PbClose.Visible = _ShowClose;
                if (!_ShowClose)
                {
                    // Both remaining buttons slide right by the close button's width. PbMini moves
                    // from 96 to 121 and PbMax from 121 to 146. Showing the button moves them
                    // back only when it was hidden before.
                    PbMini.Left += PbClose.Width;
                    PbMax.Left += PbClose.Width;
                }
                else if (!wasShown)
                {
                    PbMini.Left -= PbClose.Width;
                    PbMax.Left -= PbClose.Width;
                }
            }
        }




        #endregion


        /*
   * 1）OnActivate 是窗口被激活时触发(即获得光标)
   * 2）ImmGetContext 函数确定了要操作的窗口
   * 3）ImmGetOpenStatus 函数判定输入法的状态（true ＝ 打开, false ＝ 关闭）
   * 4）ImmGetConversionStatus 函数判断输入法的详细状态
   * 5）ImmSimulateHotKey 函数可以模拟击键，这里模拟了全角/半角切换热键
   */

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // The context belongs to this form's handle and is released at the end of the method
            // whether or not the input method was open.
            IntPtr imc = ImmGetContext(this.Handle);                // 取得对窗口的控制权
            if (ImmGetOpenStatus(imc))												// 根据 open status 的 flag，判定输入法是否已打开
            {
                int cmode = 0, smode = 0;
                bool isSuccess = ImmGetConversionStatus(imc, ref cmode, ref smode);
                if (isSuccess)	// 尝试取得输入法的详细状态 ( conversion mode 和 sentence mode )，如果调用成功，则进行切换处理
                {
                    if ((cmode & IME_CMODE_FULLSHAPE) > 0)				// 判断是否输入法已处于全角状态，如果是，调用转换方法（相当于手动点击了全角半角切换按钮）
                        ImmSimulateHotKey(this.Handle, IME_CHOTKEY_SHAPE_TOGGLE);
                }
            }
            ImmReleaseContext(this.Handle, imc);
        }

        /// <summary>
        /// Images are loaded only when DesignModeHelper reports that the form is not in the
        /// designer.
        /// </summary>
        public ImeForm_OLD()
        {
            InitializeComponent();
            if (!DesignModeHelper.IsInDesignMode())
            {
                PbClose.Image = Business.Properties.Resources.CloseNormal;
                PbMax.Image = Business.Properties.Resources.MaxNormal;
                PbMini.Image = Business.Properties.Resources.MiniNormal;
                PanTop.BackgroundImage = Business.Properties.Resources.标题栏背景条;
            }
        }

        /// <summary>
        /// The form has no border and no native caption, so the title text is mirrored into
        /// LabText.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                LabText.Text = value;
                base.Text = value;
            }
        }

        #region 窗体事件
        #region 最大化窗体
        /// <summary>
        /// Toggles between Normal and Maximized. A minimized window is left as it is. While
        /// maximized, the button shows the restore image.
        /// </summary>
        private void PbMax_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
                PbMax.Image = Business.Properties.Resources.MaxNormal;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Maximized;
                PbMax.Image = Business.Properties.Resources.DefaultNormal;
            }
        }
        #endregion

        #region 最小化窗体
        private void PbMini_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }
        #endregion

        #region 关闭窗体
        private void PbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
        #endregion

        #region 双击标题最大化还原窗体
        /// <summary>
        /// Double-clicking the title bar does the same toggle and image change as the maximize
        /// button.
        /// </summary>
        private void PanTop_DoubleClick(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
                PbMax.Image = Business.Properties.Resources.MaxNormal;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Maximized;
                PbMax.Image = Business.Properties.Resources.DefaultNormal;
            }
        }
        #endregion

        #region 最小化ImageSwitch
        private void PbMini_MouseEnter(object sender, EventArgs e)
        {
            PbMini.Image =Business. Properties.Resources.MiniFocus;
        }

        private void PbMini_MouseLeave(object sender, EventArgs e)
        {
            PbMini.Image = Business.Properties.Resources.MiniNormal;
        }

        /// <summary>
        /// The image follows the window state, so hovering shows the focused form of the maximize
        /// or restore image, and leaving returns the normal one.
        /// </summary>
        private void PbMax_MouseLeave(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                PbMax.Image = Business.Properties.Resources.DefaultNormal;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                PbMax.Image = Business.Properties.Resources.MaxNormal;
            }
        }

        private void PbMax_MouseEnter(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                PbMax.Image = Business.Properties.Resources.DefaultFocus;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                PbMax.Image = Business.Properties.Resources.MaxFocus;
            }
        }

        private void PbClose_MouseEnter(object sender, EventArgs e)
        {
            PbClose.Image = Business.Properties.Resources.CloseFocus;
        }
        private void PbClose_MouseLeave(object sender, EventArgs e)
        {
            PbClose.Image = Business.Properties.Resources.CloseNormal;
        }


        #endregion

        #region 窗体拖动
        /// <summary>
        /// 窗体拖动
        /// </summary>
        private void PanTop_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse capture is released so the system move loop can take the mouse. This runs for
            // any mouse button, and Activate then brings the form forward.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            Activate();
        }
        #endregion

        private void ImeForm_Load(object sender, EventArgs e)
        {
        }
    }
}
