/*
 * A borderless side window that hosts a SidebarControl and places itself at the right edge of the
 * primary screen. Its one instance is created when the class is first used and is never replaced.
 * The public methods forward language and search text to the sidebar. Each time the window becomes
 * visible it takes a 310-pixel strip of full working-area height and resizes the Excel window to
 * fit to its left. A pin button toggles TopMost.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    public class FormAssistant : Form
    {
        private static FormAssistant _Instance = new FormAssistant();
        private SidebarControl _TranDisplayPanel;
        private IContainer components;
        private System.Windows.Forms.Panel panel1;
        private PictureBox picMinBtn;
        private PictureBox picDingBtn;
        private System.Windows.Forms.Panel pnlFill;
        private System.Windows.Forms.Label label1;

        private FormAssistant()
        {
            InitializeComponent();
            Text = MultiLanSwitchMana.GetALanguageText("传神TCloud");

            // The sidebar is created in code rather than by the designer and fills pnlFill, so it
            // resizes with the window.
            _TranDisplayPanel = new SidebarControl();
            _TranDisplayPanel.Parent = pnlFill;
            _TranDisplayPanel.Dock = DockStyle.Fill;
            Padding = new Padding(0);
        }

        public static FormAssistant Instance
        {
            get { return _Instance; }
        }

        #region 公共方法

        public void SetLanInfo( string srcText, string tarText)
        {
            _TranDisplayPanel.SetLanInfo(srcText, tarText);
        }

        public void SetSearchText(string sText)
        {
            _TranDisplayPanel.SetSearchText(sText);
        }

        public void ClearDocumentText()
        {
           
        }

        public void SetSearchText(string[] aSentArr)
        {
            // An empty array is ignored and the sidebar keeps its current search text.
            if (aSentArr.Length > 0)
            {
                _TranDisplayPanel.SetSearchText(aSentArr);
            }
        }

        public void SetWindowPosition()
        {
            // Both Excel sizes use integer math before truncation, e.g. width 1920 and height 1040
            // give Excel 1610*3/4 = 1207 by 1040*3/4 = 780.
            var r = Screen.PrimaryScreen.WorkingArea;
            int width = r.Width;
            int height = Screen.PrimaryScreen.WorkingArea.Height;
            Width = 310;
            Top = 0;
            Left = width - 310;
            Height = height;

            // Excel must be in the normal window state, or its Top, Left, Width and Height cannot
            // be applied.
            Globals.ThisAddIn.Application.WindowState = XlWindowState.xlNormal;
            Globals.ThisAddIn.Application.Top = 0;
            Globals.ThisAddIn.Application.Left = 0;
            double dWidth = (width - 310) * 3 / 4;
            int nWidth = (int)Math.Truncate(dWidth);
            double dHeight = height * 3 / 4;
            int nHeight = (int)Math.Truncate(dHeight);
            Globals.ThisAddIn.Application.Width = nWidth;
            Globals.ThisAddIn.Application.Height = nHeight;
            
        }

        #endregion

        #region 事件方法

        private void picMinBtn_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void picDingBtn_Click(object sender, EventArgs e)
        {
            // The Tag begins as the string "1" from the designer and later holds an int.
            // Convert.ToInt32 reads both, and 1 means pinned; a click flips the pin state, the
            // button image and TopMost together.
            int nSwitch = Convert.ToInt32(picDingBtn.Tag);
            if (nSwitch == 1)
            {
                picDingBtn.Tag = 0;
                picDingBtn.Image = Properties.Resources.Btn_不置前;
                TopMost = false;
            }
            else if (nSwitch == 0)
            {
                picDingBtn.Tag = 1;
                picDingBtn.Image = Properties.Resources.Btn_置前;
                TopMost = true;
            }
        }

        /// <summary>
        /// True restores and pins the window. False minimizes and unpins it, leaving the pin
        /// button's Tag and image unchanged.
        /// </summary>
        public void ViewAsTop(bool bFlag)
        {
            if (bFlag)
            {
                WindowState = FormWindowState.Normal;
                TopMost = true;
            }
            else
            {
                WindowState = FormWindowState.Minimized;
                TopMost = false;
            }
        }
        private void FormAssistant_VisibleChanged(object sender, EventArgs e)
        {
            // The layout is reapplied on every show, so the side window and Excel are repositioned
            // each time the window appears.
            if (Visible)
            {
                SetWindowPosition();
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the title strip with the minimize and pin buttons and the pnlFill area that
        /// hosts the sidebar.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormAssistant));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.picMinBtn = new PictureBox();
            this.picDingBtn = new PictureBox();
            this.pnlFill = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.picMinBtn)).BeginInit();
            ((ISupportInitialize)(this.picDingBtn)).BeginInit();
            this.SuspendLayout();
            // panel1
            this.panel1.AccessibleDescription = "NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE";
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.FromArgb(183, 207, 233);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.picMinBtn);
            this.panel1.Controls.Add(this.picDingBtn);
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(0, 1, 0, 0);
            this.panel1.Size = new Size(306, 20);
            this.panel1.TabIndex = 0;
            // label1
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = Color.FromArgb(0, 51, 153);
            this.label1.Location = new System.Drawing.Point(7, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(73, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "示例TCloud";
            // picMinBtn
            this.picMinBtn.Dock = DockStyle.Right;
            this.picMinBtn.Image = ((Image)(resources.GetObject("picMinBtn.Image")));
            this.picMinBtn.Location = new System.Drawing.Point(254, 1);
            this.picMinBtn.Name = "picMinBtn";
            this.picMinBtn.Size = new Size(26, 19);
            this.picMinBtn.TabIndex = 1;
            this.picMinBtn.TabStop = false;
            this.picMinBtn.Click += new EventHandler(this.picMinBtn_Click);
            // picDingBtn
            this.picDingBtn.Dock = DockStyle.Right;
            this.picDingBtn.Image = ((Image)(resources.GetObject("picDingBtn.Image")));
            this.picDingBtn.Location = new System.Drawing.Point(280, 1);
            this.picDingBtn.Name = "picDingBtn";
            this.picDingBtn.Size = new Size(26, 19);
            this.picDingBtn.TabIndex = 0;
            this.picDingBtn.TabStop = false;
            this.picDingBtn.Tag = "1";
            this.picDingBtn.Click += new EventHandler(this.picDingBtn_Click);
            // pnlFill
            this.pnlFill.AccessibleDescription = "NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE";
            this.pnlFill.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlFill.BackColor = Color.Transparent;
            this.pnlFill.Location = new System.Drawing.Point(0, 20);
            this.pnlFill.Name = "pnlFill";
            this.pnlFill.Size = new Size(310, 563);
            this.pnlFill.TabIndex = 1;
            // FormAssistant
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(213, 228, 242);
            this.ClientSize = new Size(310, 583);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlFill);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormAssistant";
            this.Text = "示例TCloud";
            this.VisibleChanged += new EventHandler(this.FormAssistant_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.picMinBtn)).EndInit();
            ((ISupportInitialize)(this.picDingBtn)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
