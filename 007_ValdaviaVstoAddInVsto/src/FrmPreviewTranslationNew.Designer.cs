namespace Valdavia.VstoAddIn.Vsto
{
    partial class FrmPreviewTranslationNew
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPreviewTranslationNew));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbLeftRightLayout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUpDownLayout = new System.Windows.Forms.ToolStripButton();
            this.pnlLeftRight = new System.Windows.Forms.Panel();
            this.rtbLeftRightTar = new MyRichTextBox();
            this.rtbLeftRightSrc = new MyRichTextBox();
            this.pnlUpDown = new System.Windows.Forms.Panel();
            this.rtbUpDownTar = new MyRichTextBox();
            this.rtbUpDownSrc = new MyRichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1.SuspendLayout();
            this.pnlLeftRight.SuspendLayout();
            this.pnlUpDown.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbLeftRightLayout,
            this.toolStripSeparator1,
            this.tsbUpDownLayout});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(682, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbLeftRightLayout
            // 
            this.tsbLeftRightLayout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbLeftRightLayout.Image = ((System.Drawing.Image)(resources.GetObject("tsbLeftRightLayout.Image")));
            this.tsbLeftRightLayout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLeftRightLayout.Name = "tsbLeftRightLayout";
            this.tsbLeftRightLayout.Size = new System.Drawing.Size(57, 22);
            this.tsbLeftRightLayout.Text = "左右布局";
            this.tsbLeftRightLayout.Click += new System.EventHandler(this.tsbLeftRightLayout_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbUpDownLayout
            // 
            this.tsbUpDownLayout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbUpDownLayout.Image = ((System.Drawing.Image)(resources.GetObject("tsbUpDownLayout.Image")));
            this.tsbUpDownLayout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUpDownLayout.Name = "tsbUpDownLayout";
            this.tsbUpDownLayout.Size = new System.Drawing.Size(57, 22);
            this.tsbUpDownLayout.Text = "上下布局";
            this.tsbUpDownLayout.Click += new System.EventHandler(this.tsbUpDownLayout_Click);
            // 
            // pnlLeftRight
            // 
            this.pnlLeftRight.Controls.Add(this.rtbLeftRightTar);
            this.pnlLeftRight.Controls.Add(this.rtbLeftRightSrc);
            this.pnlLeftRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLeftRight.Location = new System.Drawing.Point(0, 25);
            this.pnlLeftRight.Name = "pnlLeftRight";
            this.pnlLeftRight.Size = new System.Drawing.Size(682, 317);
            this.pnlLeftRight.TabIndex = 1;
            // 
            // rtbLeftRightTar
            // 
            this.rtbLeftRightTar.Dock = System.Windows.Forms.DockStyle.Right;
            this.rtbLeftRightTar.Font = new System.Drawing.Font("SimSun", 10F);
            this.rtbLeftRightTar.Location = new System.Drawing.Point(347, 0);
            this.rtbLeftRightTar.Name = "rtbLeftRightTar";
            this.rtbLeftRightTar.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtbLeftRightTar.Size = new System.Drawing.Size(335, 317);
            this.rtbLeftRightTar.TabIndex = 0;
            this.rtbLeftRightTar.Text = "";
            this.rtbLeftRightTar.WordWrap = false;
            this.rtbLeftRightTar.VScroll += new System.EventHandler(this.rtbLeftRightTar_VScroll);
            this.rtbLeftRightTar.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rtbLeftRightTar_MouseDoubleClick);
            this.rtbLeftRightTar.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rtbLeftRightTar_MouseClick);
            // 
            // rtbLeftRightSrc
            // 
            this.rtbLeftRightSrc.Dock = System.Windows.Forms.DockStyle.Left;
            this.rtbLeftRightSrc.Font = new System.Drawing.Font("SimSun", 10F);
            this.rtbLeftRightSrc.Location = new System.Drawing.Point(0, 0);
            this.rtbLeftRightSrc.Name = "rtbLeftRightSrc";
            this.rtbLeftRightSrc.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtbLeftRightSrc.Size = new System.Drawing.Size(335, 317);
            this.rtbLeftRightSrc.TabIndex = 0;
            this.rtbLeftRightSrc.Text = "";
            this.rtbLeftRightSrc.WordWrap = false;
            this.rtbLeftRightSrc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbLeftRightSrc_KeyDown);
            this.rtbLeftRightSrc.VScroll += new System.EventHandler(this.rtbLeftRightSrc_VScroll);
            this.rtbLeftRightSrc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rtbLeftRightSrc_MouseDoubleClick);
            this.rtbLeftRightSrc.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rtbLeftRightSrc_MouseClick);
            // 
            // pnlUpDown
            // 
            this.pnlUpDown.Controls.Add(this.rtbUpDownTar);
            this.pnlUpDown.Controls.Add(this.rtbUpDownSrc);
            this.pnlUpDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUpDown.Location = new System.Drawing.Point(0, 342);
            this.pnlUpDown.Name = "pnlUpDown";
            this.pnlUpDown.Size = new System.Drawing.Size(682, 284);
            this.pnlUpDown.TabIndex = 2;
            // 
            // rtbUpDownTar
            // 
            this.rtbUpDownTar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.rtbUpDownTar.Font = new System.Drawing.Font("SimSun", 10F);
            this.rtbUpDownTar.Location = new System.Drawing.Point(0, 147);
            this.rtbUpDownTar.Name = "rtbUpDownTar";
            this.rtbUpDownTar.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtbUpDownTar.Size = new System.Drawing.Size(682, 137);
            this.rtbUpDownTar.TabIndex = 0;
            this.rtbUpDownTar.Text = "";
            this.rtbUpDownTar.WordWrap = false;
            this.rtbUpDownTar.VScroll += new System.EventHandler(this.rtbUpDownTar_VScroll);
            this.rtbUpDownTar.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rtbUpDownTar_MouseDoubleClick);
            this.rtbUpDownTar.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rtbUpDownTar_MouseClick);
            // 
            // rtbUpDownSrc
            // 
            this.rtbUpDownSrc.Dock = System.Windows.Forms.DockStyle.Top;
            this.rtbUpDownSrc.Font = new System.Drawing.Font("SimSun", 10F);
            this.rtbUpDownSrc.Location = new System.Drawing.Point(0, 0);
            this.rtbUpDownSrc.Name = "rtbUpDownSrc";
            this.rtbUpDownSrc.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtbUpDownSrc.Size = new System.Drawing.Size(682, 137);
            this.rtbUpDownSrc.TabIndex = 0;
            this.rtbUpDownSrc.Text = "";
            this.rtbUpDownSrc.WordWrap = false;
            this.rtbUpDownSrc.VScroll += new System.EventHandler(this.rtbUpDownSrc_VScroll);
            this.rtbUpDownSrc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rtbUpDownSrc_MouseDoubleClick);
            this.rtbUpDownSrc.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rtbUpDownSrc_MouseClick);
            // 
            // FrmPreviewTranslationNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 647);
            this.Controls.Add(this.pnlUpDown);
            this.Controls.Add(this.pnlLeftRight);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FrmPreviewTranslationNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "机器翻译-译文预览";
            this.Load += new System.EventHandler(this.test_Load);
            this.Shown += new System.EventHandler(this.FrmPreviewTranslationNew_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPreviewTranslationNew_FormClosing);
            this.Resize += new System.EventHandler(this.test_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlLeftRight.ResumeLayout(false);
            this.pnlUpDown.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbLeftRightLayout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbUpDownLayout;
        private System.Windows.Forms.Panel pnlLeftRight;
        private System.Windows.Forms.Panel pnlUpDown;
        private MyRichTextBox rtbLeftRightTar;
        private MyRichTextBox rtbLeftRightSrc;
        private MyRichTextBox rtbUpDownTar;
        private MyRichTextBox rtbUpDownSrc;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
