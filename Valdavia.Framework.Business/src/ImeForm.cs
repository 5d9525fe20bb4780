/*
 * Serves as a borderless WinForms base window that draws its own title bar: a top panel holds a
 * caption label and three picture-box buttons (minimize, maximize/restore, close) above a content
 * panel that callers fill. Dragging the top panel hands the window to the system's move loop, and
 * double-clicking it acts like the maximize button. The Show* properties hide a button or the
 * whole bar and slide the remaining pieces by the hidden control's width or height so no gap is
 * left. On every activation the input method is checked and, if it is open in full-width mode,
 * toggled to half-width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 窗体外观设计
    /// </summary>
    public class ImeForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Public so derived forms can reach the bar; ShowTopTitle uses its Height to shift
        /// panContent.
        /// </summary>
        public System.Windows.Forms.Panel PanTop;
        private System.Windows.Forms.PictureBox PbMini;
        private System.Windows.Forms.PictureBox PbClose;
        private System.Windows.Forms.PictureBox PbMax;
        /// <summary>
        /// Content area for derived forms; the designer puts it at (1, 31), one pixel below the
        /// 30-pixel bar.
        /// </summary>
        public System.Windows.Forms.Panel panContent;
        private System.Windows.Forms.Label LabText;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Full-shape bit of the conversion mode that ImmGetConversionStatus writes into its first
        /// out value; ImmChage tests it with a bitwise AND.
        /// </summary>
        private const int IME_CMODE_FULLSHAPE = 0x8;
        /// <summary>
        /// Hot-key ID passed to ImmSimulateHotKey; it flips between full and half shape rather than
        /// setting either one.
        /// </summary>
        private const int IME_CHOTKEY_SHAPE_TOGGLE = (0x11);

        //来自IMM32.DLL,是输入法的API函数.
        [DllImport("imm32.dll ")]
        public static extern IntPtr ImmGetContext(IntPtr hwnd);

        [DllImport("imm32.dll ")]
        public static extern bool ImmGetOpenStatus(IntPtr himc);

        [DllImport("imm32.dll ")]
        public static extern bool ImmSetOpenStatus(IntPtr himc, bool b);

        [DllImport("imm32.dll ")]
        public static extern bool ImmGetConversionStatus(IntPtr himc, ref int lpdw, ref int lpdw2);

        [DllImport("imm32.dll ")]
        public static extern int ImmSimulateHotKey(IntPtr hwnd, int lngHotkey);

        [DllImport("imm32.dll ")]
        public static extern bool ImmReleaseContext(IntPtr hwnd, IntPtr himc);

        //输入法处理

        public ImeForm()
        {
            InitializeComponent();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The IME state is re-checked on every activation, not only once at start-up, and only
            // after the base has raised Activated.
            ImmChage();
        }

        /// <summary>
        /// The toggle hot key is sent only when the IME is open, the status query succeeds and the
        /// full-shape bit is set. For example, a mode of 0x9 has bit 0x8 set, so the toggle is
        /// sent, while a mode of 0x1 is left alone. Because the hot key flips the state, this bit
        /// test is what stops it from turning full-width on.
        /// </summary>
        public void ImmChage()
        {
            IntPtr a = ImmGetContext(this.Handle);//获得该窗体的输入法句柄.
            if (ImmGetOpenStatus(a))//是否打开
            {
                Int32 rtn = 0, rtn2 = 0;
                bool i = ImmGetConversionStatus(a, ref rtn, ref rtn2);
                //自动将全角输入设置为半角输入,方便进行数字,字母等的输入,
                //如果想开启全角输入,删除该回圈里的内容即可.
                if (i)
                {
                    if ((rtn & IME_CMODE_FULLSHAPE) > 0)
                        ImmSimulateHotKey(this.Handle, IME_CHOTKEY_SHAPE_TOGGLE);
                }
            }
            // Released on every path, including when the IME is closed, so each ImmGetContext is
            // paired with one release.
            ImmReleaseContext(this.Handle, a);
        }

        private bool _ShowTopTitle = true;

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Mirrors the caption into LabText because the borderless form shows no system
                // title; the getter reads base.Text, which receives the same value.
                LabText.Text = value;
                base.Text = value;
            }
        }
        /// <summary>
        /// Hiding moves panContent up by the bar height and showing moves it down; with a 30-pixel
        /// bar, Top 31 becomes 1 and back. The shift is applied only when the value changes.
        /// </summary>
        public bool ShowTopTitle
        {
            get { return _ShowTopTitle; }
            set
            {
                if (_ShowTopTitle == value) return;
                _ShowTopTitle = value;
                //PanTop
                PanTop.Visible = _ShowTopTitle;
                if (!_ShowTopTitle)
                {
                    // Hiding subtracts only when panContent sits at or below the bar height: with
                    // a 30-pixel bar, a panel at Top 10 stays at 10. Showing always adds the
                    // height.
                    if (!(panContent.Top < PanTop.Height))
                    {
                        panContent.Top -= PanTop.Height;
                    }
                }
                else
                {
                    panContent.Top += PanTop.Height;
                }
            }
        }

        private bool _ShowMini = true;
        public bool ShowMini
        {
            get { return _ShowMini; }
            // There is no equality guard here; only visibility changes and nothing is moved, so
            // repeating a value is harmless.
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
                if (_ShowMax == value) return;
                _ShowMax = value;
                PbMax.Visible = _ShowMax;
                // The buttons are right-anchored, with PbMini to the left of PbMax. Hiding max
                // moves PbMini right by 25, from 96 to 121, into the freed slot; showing moves it
                // back.
                if (!_ShowMax)
                {
                    PbMini.Left += PbMax.Width;
                }
                else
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
                if (_ShowClose == value) return;
                _ShowClose = value;
                PbClose.Visible = _ShowClose;
                // Both left-hand buttons slide right by the close width: PbMini goes 96→121 and
                // PbMax goes 121→146. If ShowMax is also false, PbMini ends at 146, the slot the
                // close button held.
                if (!_ShowClose)
                {
                    PbMini.Left += PbClose.Width;
                    PbMax.Left += PbClose.Width;
                }
                else
                {
                    PbMini.Left -= PbClose.Width;
                    PbMax.Left -= PbClose.Width;
                }
            }
        }

        /// <summary>
        /// Only Normal and Maximized are toggled; a minimized window is left unchanged. The button
        /// image is swapped together with the state.
        /// </summary>
        private void PbMax_Click(object sender, System.EventArgs e)
        {
            //窗口最大化或/还原
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
                PbMax.Image = Business.Properties.Resources.MaxNormal;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
                PbMax.Image = Business.Properties.Resources.DefaultNormal;
            }
        }

        private void PbMini_Click(object sender, System.EventArgs e)
        {
            //窗口最小化
            this.WindowState = FormWindowState.Minimized;
        }

        private void PbClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        private void PanTop_DoubleClick(object sender, System.EventArgs e)
        {
            // Reuses the button handler so a double-click on the bar toggles exactly as the button
            // does.
            PbMax_Click(sender, e);
        }

        private void PbMini_MouseEnter(object sender, System.EventArgs e)
        {
            PbMini.Image = Business.Properties.Resources.MiniFocus;
        }

        private void PbMini_MouseLeave(object sender, System.EventArgs e)
        {
            PbMini.Image = Business.Properties.Resources.MiniNormal;
        }

        /// <summary>
        /// The hover images are chosen by the current WindowState; in any other state the image is
        /// kept.
        /// </summary>
        private void PbMax_MouseLeave(object sender, System.EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                PbMax.Image = Business.Properties.Resources.MaxNormal;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                PbMax.Image = Business.Properties.Resources.DefaultNormal;
            }
        }

        private void PbMax_MouseEnter(object sender, System.EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {

                PbMax.Image = Business.Properties.Resources.MaxFocus;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                PbMax.Image = Business.Properties.Resources.DefaultFocus;
            }
        }

        private void PbClose_MouseEnter(object sender, System.EventArgs e)
        {
            PbClose.Image = Business.Properties.Resources.CloseFocus;
        }

        private void PbClose_MouseLeave(object sender, System.EventArgs e)
        {
            PbClose.Image = Business.Properties.Resources.CloseNormal;
        }


        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        /// <summary>
        /// Added to SC_MOVE in the wParam of WM_SYSCOMMAND so the system treats the drag as a
        /// caption drag.
        /// </summary>
        public const int HTCAPTION = 0x0002;

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wparam, Int32 lparam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool ReleaseCapture();
        private void PanTop_MouseDown(object sender, MouseEventArgs e)
        {
            // The panel captured the mouse on MouseDown; that capture must be released before the
            // system can run its own move loop.
            ReleaseCapture();//释放控件的鼠标捕获
            // SendMessage returns only after the system move loop ends, so Activate runs once the
            // drag is finished.
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);//移动窗体
            this.Activate();
        }

        #region mouse_event
        /// <summary>
        /// Bit values for mouse_event, marked [Flags] so members combine with |.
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
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Lays out a 173×30 bar at the origin, with 25×25 right-anchored buttons at x = 96, 121
        /// and 146, y = 3. The 171×74 content panel at (1, 31) inside the 173×107 client area
        /// leaves a strip of the form BackColor showing around it. Suspend/ResumeLayout brackets
        /// the setup so layout runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImeForm));
            panContent = new Panel();
            PanTop = new Panel();
            LabText = new Label();
            PbClose = new PictureBox();
            PbMax = new PictureBox();
            PbMini = new PictureBox();
            PanTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(PbClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PbMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PbMini)).BeginInit();
            this.SuspendLayout();
            panContent.AllowDrop = true;
            panContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panContent.AutoSize = true;
            panContent.BackColor = System.Drawing.Color.FromArgb(((byte)(227)), ((byte)(239)), ((byte)(255)));
            panContent.ForeColor = System.Drawing.Color.Black;
            panContent.Location = new System.Drawing.Point(1, 31);
            panContent.Name = "panContent";
            panContent.Size = new System.Drawing.Size(171, 74);
            panContent.TabIndex = 1;
            //
            // PanTop
            //
            PanTop.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            PanTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanTop.BackgroundImage")));
            PanTop.Controls.Add(LabText);
            PanTop.Controls.Add(PbClose);
            PanTop.Controls.Add(PbMax);
            PanTop.Controls.Add(PbMini);
            PanTop.ForeColor = System.Drawing.Color.Black;
            PanTop.Location = new System.Drawing.Point(0, 0);
            PanTop.Name = "PanTop";
            PanTop.Size = new System.Drawing.Size(173, 30);
            PanTop.TabIndex = 0;
            PanTop.DoubleClick += new EventHandler(PanTop_DoubleClick);
            PanTop.MouseDown += new MouseEventHandler(PanTop_MouseDown);
            //
            // LabText
            //
            LabText.AutoSize = true;
            LabText.BackColor = System.Drawing.Color.Transparent;
            LabText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LabText.ForeColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(102)), ((byte)(153)));
            LabText.Location = new System.Drawing.Point(10, 8);
            LabText.Name = "LabText";
            LabText.Size = new System.Drawing.Size(59, 15);
            LabText.TabIndex = 3;
            LabText.Text = "设置属性";
            //
            // PbClose
            //
            PbClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            PbClose.Image = (System.Drawing.Image)((resources.GetObject("PbClose.Image")));
            PbClose.Location = new System.Drawing.Point(146, 3);
            PbClose.Name = "PbClose";
            PbClose.Size = new System.Drawing.Size(25, 25);
            PbClose.TabIndex = 2;
            PbClose.TabStop = false;
            PbClose.Tag = "关闭";
            PbClose.MouseLeave += new EventHandler(PbClose_MouseLeave);
            PbClose.Click += new EventHandler(PbClose_Click);
            PbClose.MouseEnter += new EventHandler(PbClose_MouseEnter);
            //
            // PbMax
            //
            PbMax.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            PbMax.Image = (System.Drawing.Image)((resources.GetObject("PbMax.Image")));
            PbMax.Location = new System.Drawing.Point(121, 3);
            PbMax.Name = "PbMax";
            PbMax.Size = new System.Drawing.Size(25, 25);
            PbMax.TabIndex = 1;
            PbMax.TabStop = false;
            PbMax.Tag = "最大化";
            PbMax.MouseLeave += new EventHandler(PbMax_MouseLeave);
            PbMax.Click += new EventHandler(PbMax_Click);
            PbMax.MouseEnter += new EventHandler(PbMax_MouseEnter);
            //
            // PbMini
            //
            PbMini.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            PbMini.Image = (System.Drawing.Image)((resources.GetObject("PbMini.Image")));
            PbMini.Location = new System.Drawing.Point(96, 3);
            PbMini.Name = "PbMini";
            PbMini.Size = new System.Drawing.Size(25, 25);
            PbMini.TabIndex = 0;
            PbMini.TabStop = false;
            PbMini.Tag = "最小化";
            PbMini.MouseLeave += new EventHandler(PbMini_MouseLeave);
            PbMini.Click += new EventHandler(PbMini_Click);
            PbMini.MouseEnter += new EventHandler(PbMini_MouseEnter);
            //
            // ImeForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(((byte)160), ((byte)196), ((byte)235));
            this.ClientSize = new System.Drawing.Size(173, 107);
            this.Controls.Add(panContent);
            this.Controls.Add(PanTop);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ImeForm";
            PanTop.ResumeLayout(false);
            PanTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(PbClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PbMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PbMini)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose; the base then tears down the
            // child controls and the window handle.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }//窗体外观设计结束
}
