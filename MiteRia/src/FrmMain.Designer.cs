namespace MiteRia
{
    partial class FrmMain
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

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.rtbSrc = new System.Windows.Forms.RichTextBox();
            this.rtbTar = new System.Windows.Forms.RichTextBox();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.rtbSrc);
            this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(4);
            this.splitContainer.Panel2.Controls.Add(this.rtbTar);
            this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(4);
            this.splitContainer.Size = new System.Drawing.Size(784, 561);
            this.splitContainer.SplitterDistance = 278;
            // 
            // rtbSrc
            // 
            this.rtbSrc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbSrc.Name = "rtbSrc";
            this.rtbSrc.ReadOnly = true;
            this.rtbSrc.WordWrap = false;
            this.rtbSrc.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rtb_MouseClick);
            // 
            // rtbTar
            // 
            this.rtbTar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbTar.Name = "rtbTar";
            this.rtbTar.ReadOnly = true;
            this.rtbTar.WordWrap = false;
            this.rtbTar.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rtb_MouseClick);
            // 
            // FrmMain
            // 
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.splitContainer);
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "预览机器译文";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.RichTextBox rtbSrc;
        private System.Windows.Forms.RichTextBox rtbTar;
    }
}
