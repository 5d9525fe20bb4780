namespace Valdavia.VstoAddIn.Vsto
{
    partial class ExportTranslation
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

        #region 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportTranslation));
            this.button1 = new Valdavia.Framework.Business.AnimateButton();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.RabOlneyTar = new System.Windows.Forms.RadioButton();
            this.RabSent = new System.Windows.Forms.RadioButton();
            this.RabPara = new System.Windows.Forms.RadioButton();
            this.LabMessage = new System.Windows.Forms.Label();
            this.contentPanel1 = new Valdavia.Framework.Business.ContentPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new Valdavia.Framework.Business.AnimateButton();
            this.panContent.SuspendLayout();
            this.contentPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanTop
            // 
            this.PanTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.PanTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTop.Location = new System.Drawing.Point(2, 2);
            this.PanTop.Size = new System.Drawing.Size(350, 30);
            // 
            // panContent
            // 
            this.panContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.panContent.Controls.Add(this.btnCancel);
            this.panContent.Controls.Add(this.contentPanel1);
            this.panContent.Controls.Add(this.button1);
            this.panContent.Controls.Add(this.progressBar1);
            this.panContent.Controls.Add(this.LabMessage);
            this.panContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panContent.Location = new System.Drawing.Point(2, 32);
            this.panContent.Padding = new System.Windows.Forms.Padding(10, 0, 10, 80);
            this.panContent.Size = new System.Drawing.Size(350, 196);
            // 
            // button1
            // 
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.IgnoreClickEnabledChanage = true;
            this.button1.Location = new System.Drawing.Point(198, 168);
            this.button1.Name = "button1";
            this.button1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.button1.Size = new System.Drawing.Size(66, 24);
            this.button1.TabIndex = 1;
            this.button1.TabStop = false;
            this.button1.Text = "导出";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.EnabledChanged += new System.EventHandler(this.button1_EnabledChanged);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(11, 147);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(330, 15);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // RabOlneyTar
            // 
            this.RabOlneyTar.AutoSize = true;
            this.RabOlneyTar.Checked = true;
            this.RabOlneyTar.Location = new System.Drawing.Point(166, 16);
            this.RabOlneyTar.Name = "RabOlneyTar";
            this.RabOlneyTar.Size = new System.Drawing.Size(83, 16);
            this.RabOlneyTar.TabIndex = 3;
            this.RabOlneyTar.TabStop = true;
            this.RabOlneyTar.Text = "纯译文方式";
            this.RabOlneyTar.UseVisualStyleBackColor = true;
            // 
            // RabSent
            // 
            this.RabSent.AutoSize = true;
            this.RabSent.Location = new System.Drawing.Point(166, 73);
            this.RabSent.Name = "RabSent";
            this.RabSent.Size = new System.Drawing.Size(95, 16);
            this.RabSent.TabIndex = 2;
            this.RabSent.Text = "并列对照方式";
            this.RabSent.UseVisualStyleBackColor = true;
            // 
            // RabPara
            // 
            this.RabPara.AutoSize = true;
            this.RabPara.Location = new System.Drawing.Point(166, 44);
            this.RabPara.Name = "RabPara";
            this.RabPara.Size = new System.Drawing.Size(95, 16);
            this.RabPara.TabIndex = 1;
            this.RabPara.Text = "段段对照方式";
            this.RabPara.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RabPara.UseVisualStyleBackColor = true;
            // 
            // LabMessage
            // 
            this.LabMessage.ForeColor = System.Drawing.Color.Red;
            this.LabMessage.Location = new System.Drawing.Point(13, 124);
            this.LabMessage.Name = "LabMessage";
            this.LabMessage.Size = new System.Drawing.Size(324, 16);
            this.LabMessage.TabIndex = 5;
            // 
            // contentPanel1
            // 
            this.contentPanel1.BackColor = System.Drawing.Color.FromArgb(243, 248, 255);
            this.contentPanel1.Controls.Add(this.label1);
            this.contentPanel1.Controls.Add(this.RabOlneyTar);
            this.contentPanel1.Controls.Add(this.RabSent);
            this.contentPanel1.Controls.Add(this.RabPara);
            this.contentPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel1.Location = new System.Drawing.Point(10, 0);
            this.contentPanel1.Name = "contentPanel1";
            this.contentPanel1.Size = new System.Drawing.Size(330, 116);
            this.contentPanel1.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "导出文件格式：";
            // 
            // btnCancel
            // 
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.Enabled = false;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.IgnoreClickEnabledChanage = true;
            this.btnCancel.Location = new System.Drawing.Point(273, 168);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.btnCancel.Size = new System.Drawing.Size(64, 24);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ExportTranslation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 230);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExportTranslation";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowClose = false;
            this.ShowMax = false;
            this.ShowMini = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导出译后稿";
            this.VisibleChanged += new System.EventHandler(this.ExportTranslation_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportTranslation_FormClosing);
            this.panContent.ResumeLayout(false);
            this.contentPanel1.ResumeLayout(false);
            this.contentPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Valdavia.Framework.Business.AnimateButton button1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.RadioButton RabOlneyTar;
        private System.Windows.Forms.RadioButton RabSent;
        private System.Windows.Forms.RadioButton RabPara;
        private System.Windows.Forms.Label LabMessage;
        private Valdavia.Framework.Business.ContentPanel contentPanel1;
        private System.Windows.Forms.Label label1;
        private Valdavia.Framework.Business.AnimateButton btnCancel;
    }
}
