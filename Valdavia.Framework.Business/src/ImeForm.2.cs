/*
 * Borderless form that draws its own title bar, PanTop, holding a caption label and picture-box
 * buttons for minimize, maximize and close, with panContent below it. Each time the form is
 * activated, it reads the window's IME context. If the IME is open in full-width mode, it
 * simulates the shape-toggle hotkey to switch input to half-width. The Show* setters hide buttons
 * and slide the remaining ones right, relying on the designer order of close rightmost, then max,
 * then mini. Dragging PanTop moves the window through a system command, and hover handlers swap
 * the button images from resources.
 */
using System;

namespace Valdavia.Framework.Business
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class ImeForm : Form
    {
        /// <summary>
        /// Bit of the IME conversion mode that marks full-width input; ImmChage masks the
        /// conversion value with it.
        /// </summary>
        private const int IME_CMODE_FULLSHAPE = 8;
        /// <summary>
        /// Hotkey id passed to ImmSimulateHotKey to flip between full-width and half-width shape.
        /// </summary>
        private const int IME_CHOTKEY_SHAPE_TOGGLE = 17;
        /// <summary>
        /// Used by PanTop_MouseDown, where SC_MOVE + HTCAPTION = 61458 asks the window to start a
        /// move as if its caption had been grabbed.
        /// </summary>
        public const int WM_SYSCOMMAND = 274;
        public const int SC_MOVE = 61456;
        public const int HTCAPTION = 2;
        private IContainer components = null;
        public Panel PanTop;
        private PictureBox PbMini;
        private PictureBox PbClose;
        private PictureBox PbMax;
        public Panel panContent;
        private Label LabText;
        /// <summary>
        /// These flags mirror the current visibility; the setters compare against them so a
        /// repeated assignment does not shift the layout twice.
        /// </summary>
        private bool _ShowTopTitle = true;
        private bool _ShowMini = true;
        private bool _ShowMax = true;
        private bool _ShowClose = true;

        /// <summary>
        /// Every context obtained with ImmGetContext is handed back with ImmReleaseContext, as
        /// ImmChage does.
        /// </summary>
        [DllImport("imm32.dll ", EntryPoint = "ImmGetContext")]
        public static extern IntPtr ImmGetContext(IntPtr hwnd);
        [DllImport("imm32.dll ", EntryPoint = "ImmGetOpenStatus")]
        public static extern bool ImmGetOpenStatus(IntPtr himc);
        [DllImport("imm32.dll ", EntryPoint = "ImmSetOpenStatus")]
        public static extern bool ImmSetOpenStatus(IntPtr himc, bool b);
        [DllImport("imm32.dll ", EntryPoint = "ImmGetConversionStatus")]
        public static extern bool ImmGetConversionStatus(IntPtr himc, ref int lpdw, ref int lpdw2);
        [DllImport("imm32.dll ", EntryPoint = "ImmSimulateHotKey")]
        public static extern int ImmSimulateHotKey(IntPtr hwnd, int lngHotkey);
        [DllImport("imm32.dll ", EntryPoint = "ImmReleaseContext")]
        public static extern bool ImmReleaseContext(IntPtr hwnd, IntPtr himc);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wparam, int lparam);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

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

        public ImeForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs the IME check on every activation, so returning to the form resets full-width input
        /// each time.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            this.ImmChage();
        }

        /// <summary>
        /// Gets the input context and acts only when the IME is open. For example, a conversion
        /// value of 9 masked with 8 gives 8, so the toggle hotkey is sent, while a value of 1 gives
        /// 0 and nothing happens. The context is released on both paths.
        /// </summary>
        public void ImmChage()
        {
            IntPtr context = ImmGetContext(this.Handle);
            if (ImmGetOpenStatus(context))
            {
                int conversion = 0;
                int sentence = 0;
                bool success = ImmGetConversionStatus(context, ref conversion, ref sentence);
                if (success && ((conversion & IME_CMODE_FULLSHAPE) > 0))
                {
                    ImmSimulateHotKey(this.Handle, IME_CHOTKEY_SHAPE_TOGGLE);
                }
            }
            ImmReleaseContext(this.Handle, context);
        }

        /// <summary>
        /// The form has no native caption, so the setter also copies the value into LabText;
        /// LabText must already exist when this runs.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                LabText.Text = value;
                base.Text = value;
            }
        }

        /// <summary>
        /// Hiding the bar moves panContent up by PanTop.Height, but only when Top is at least that
        /// height, so Top never goes negative. For example, Top 32 becomes 2, and showing the bar
        /// again returns it to 32.
        /// </summary>
        public bool ShowTopTitle
        {
            get { return _ShowTopTitle; }
            set
            {
                if (_ShowTopTitle == value) return;
                _ShowTopTitle = value;
                PanTop.Visible = _ShowTopTitle;
                if (!_ShowTopTitle)
                {
                    if (panContent.Top >= PanTop.Height)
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

        /// <summary>
        /// Unlike the other setters, there is no equality check and no repositioning, because the
        /// minimize button is leftmost and nothing sits to its left.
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

        /// <summary>
        /// Hiding max slides PbMini right into the freed slot by PbMax.Width, for example Left 93
        /// becomes 118; showing max reverses the shift.
        /// </summary>
        public bool ShowMax
        {
            get { return _ShowMax; }
            set
            {
                if (_ShowMax == value) return;
                _ShowMax = value;
                PbMax.Visible = _ShowMax;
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

        /// <summary>
        /// Hiding close shifts both mini and max right by 25, so mini goes from 93 to 118 and max
        /// from 118 to 143. This shift adds to any shift already made by ShowMax.
        /// </summary>
        public bool ShowClose
        {
            get { return _ShowClose; }
            set
            {
                if (_ShowClose == value) return;
                _ShowClose = value;
                PbClose.Visible = _ShowClose;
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
        /// Toggles only between Normal and Maximized and swaps the icon to match; a minimized
        /// window is left unchanged.
        /// </summary>
        private void PbMax_Click(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
                this.PbMax.Image = Valdavia.Framework.Business.Properties.Resources.MaxNormal;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
                this.PbMax.Image = Valdavia.Framework.Business.Properties.Resources.DefaultNormal;
            }
        }

        private void PbMini_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void PbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Double-clicking the title bar does the same as clicking the maximize button.
        /// </summary>
        private void PanTop_DoubleClick(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
                this.PbMax.Image = Valdavia.Framework.Business.Properties.Resources.MaxNormal;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
                this.PbMax.Image = Valdavia.Framework.Business.Properties.Resources.DefaultNormal;
            }
        }

        private void PbMini_MouseEnter(object sender, EventArgs e)
        {
            this.PbMini.Image = Valdavia.Framework.Business.Properties.Resources.MiniFocus;
        }

        private void PbMini_MouseLeave(object sender, EventArgs e)
        {
            this.PbMini.Image = Valdavia.Framework.Business.Properties.Resources.MiniNormal;
        }

        /// <summary>
        /// The hover images are chosen by window state: Max* images when maximized, Default* images
        /// when normal.
        /// </summary>
        private void PbMax_MouseLeave(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.PbMax.Image = Valdavia.Framework.Business.Properties.Resources.MaxNormal;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                this.PbMax.Image = Valdavia.Framework.Business.Properties.Resources.DefaultNormal;
            }
        }

        private void PbMax_MouseEnter(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.PbMax.Image = Valdavia.Framework.Business.Properties.Resources.MaxFocus;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                this.PbMax.Image = Valdavia.Framework.Business.Properties.Resources.DefaultFocus;
            }
        }

        private void PbClose_MouseEnter(object sender, EventArgs e)
        {
            this.PbClose.Image = Valdavia.Framework.Business.Properties.Resources.CloseFocus;
        }

        private void PbClose_MouseLeave(object sender, EventArgs e)
        {
            this.PbClose.Image = Valdavia.Framework.Business.Properties.Resources.CloseNormal;
        }

        /// <summary>
        /// Mouse-down on PanTop captures the mouse, so ReleaseCapture frees it first and lets the
        /// system move loop started by SendMessage drag the window.
        /// </summary>
        private void PanTop_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            this.Activate();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check is what keeps
            // Dispose from throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImeForm));
            this.panContent = new System.Windows.Forms.Panel();
            this.PanTop = new System.Windows.Forms.Panel();
            this.LabText = new System.Windows.Forms.Label();
            this.PbClose = new System.Windows.Forms.PictureBox();
            this.PbMax = new System.Windows.Forms.PictureBox();
            this.PbMini = new System.Windows.Forms.PictureBox();
            this.PanTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PbClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PbMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PbMini)).BeginInit();
            this.SuspendLayout();
            //
            // panContent
            //
            this.panContent.AllowDrop = true;
            this.panContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panContent.AutoSize = true;
            this.panContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.panContent.ForeColor = System.Drawing.Color.Black;
            this.panContent.Location = new System.Drawing.Point(1, 32);
            this.panContent.Name = "panContent";
            this.panContent.Size = new System.Drawing.Size(170, 74);
            this.panContent.TabIndex = 1;
            //
            // PanTop
            //
            this.PanTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PanTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanTop.BackgroundImage")));
            this.PanTop.Controls.Add(this.LabText);
            this.PanTop.Controls.Add(this.PbClose);
            this.PanTop.Controls.Add(this.PbMax);
            this.PanTop.Controls.Add(this.PbMini);
            this.PanTop.ForeColor = System.Drawing.Color.Black;
            this.PanTop.Location = new System.Drawing.Point(1, 1);
            this.PanTop.Name = "PanTop";
            this.PanTop.Size = new System.Drawing.Size(170, 30);
            this.PanTop.TabIndex = 0;
            this.PanTop.DoubleClick += new System.EventHandler(this.PanTop_DoubleClick);
            this.PanTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PanTop_MouseDown);
            //
            // LabText
            //
            this.LabText.AutoSize = true;
            this.LabText.BackColor = System.Drawing.Color.Transparent;
            this.LabText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.LabText.Location = new System.Drawing.Point(10, 8);
            this.LabText.Name = "LabText";
            this.LabText.Size = new System.Drawing.Size(59, 15);
            this.LabText.TabIndex = 3;
            this.LabText.Text = "设置属性";
            //
            // PbClose
            //
            this.PbClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PbClose.Image = ((System.Drawing.Image)(resources.GetObject("PbClose.Image")));
            this.PbClose.Location = new System.Drawing.Point(143, 3);
            this.PbClose.Name = "PbClose";
            this.PbClose.Size = new System.Drawing.Size(25, 25);
            this.PbClose.TabIndex = 2;
            this.PbClose.TabStop = false;
            this.PbClose.Tag = "关闭";
            this.PbClose.MouseLeave += new System.EventHandler(this.PbClose_MouseLeave);
            this.PbClose.Click += new System.EventHandler(this.PbClose_Click);
            this.PbClose.MouseEnter += new System.EventHandler(this.PbClose_MouseEnter);
            //
            // PbMax
            //
            this.PbMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PbMax.Image = ((System.Drawing.Image)(resources.GetObject("PbMax.Image")));
            this.PbMax.Location = new System.Drawing.Point(118, 3);
            this.PbMax.Name = "PbMax";
            this.PbMax.Size = new System.Drawing.Size(25, 25);
            this.PbMax.TabIndex = 1;
            this.PbMax.TabStop = false;
            this.PbMax.Tag = "最大化";
            this.PbMax.MouseLeave += new System.EventHandler(this.PbMax_MouseLeave);
            this.PbMax.Click += new System.EventHandler(this.PbMax_Click);
            this.PbMax.MouseEnter += new System.EventHandler(this.PbMax_MouseEnter);
            //
            // PbMini
            //
            this.PbMini.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PbMini.Image = ((System.Drawing.Image)(resources.GetObject("PbMini.Image")));
            this.PbMini.Location = new System.Drawing.Point(93, 3);
            this.PbMini.Name = "PbMini";
            this.PbMini.Size = new System.Drawing.Size(25, 25);
            this.PbMini.TabIndex = 0;
            this.PbMini.TabStop = false;
            this.PbMini.Tag = "最小化";
            this.PbMini.MouseLeave += new System.EventHandler(this.PbMini_MouseLeave);
            this.PbMini.Click += new System.EventHandler(this.PbMini_Click);
            this.PbMini.MouseEnter += new System.EventHandler(this.PbMini_MouseEnter);
            //
            // ImeForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(196)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(173, 109);
            this.Controls.Add(this.panContent);
            this.Controls.Add(this.PanTop);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ImeForm";
            this.PanTop.ResumeLayout(false);
            this.PanTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PbClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PbMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PbMini)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
