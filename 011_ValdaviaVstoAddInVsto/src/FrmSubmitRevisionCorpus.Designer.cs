namespace Valdavia.VstoAddIn.Vsto
{
    partial class FrmSubmitRevisionCorpus
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSubmitRevisionCorpus));
            this.prTransmit = new System.Windows.Forms.ProgressBar();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblProgressPercent = new System.Windows.Forms.Label();
            this.btnSubmit = new Valdavia.Framework.Business.AnimateButton();
            this.trmPreLoad = new System.Windows.Forms.Timer(this.components);
            this.panContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanTop
            // 
            this.PanTop.Size = new System.Drawing.Size(371, 30);
            // 
            // panContent
            // 
            this.panContent.Controls.Add(this.btnSubmit);
            this.panContent.Controls.Add(this.lblProgressPercent);
            this.panContent.Controls.Add(this.lblMsg);
            this.panContent.Controls.Add(this.prTransmit);
            this.panContent.Size = new System.Drawing.Size(369, 102);
            // 
            // prTransmit
            // 
            this.prTransmit.Location = new System.Drawing.Point(21, 15);
            this.prTransmit.Name = "prTransmit";
            this.prTransmit.Size = new System.Drawing.Size(291, 24);
            this.prTransmit.TabIndex = 1;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(28, 52);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(0, 12);
            this.lblMsg.TabIndex = 2;
            this.lblMsg.Click += new System.EventHandler(this.lblMsg_Click);
            // 
            // lblProgressPercent
            // 
            this.lblProgressPercent.AutoSize = true;
            this.lblProgressPercent.Location = new System.Drawing.Point(326, 24);
            this.lblProgressPercent.Name = "lblProgressPercent";
            this.lblProgressPercent.Size = new System.Drawing.Size(17, 12);
            this.lblProgressPercent.TabIndex = 3;
            this.lblProgressPercent.Text = "0%";
            // 
            // btnSubmit
            // 
            this.btnSubmit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSubmit.BackgroundImage")));
            this.btnSubmit.Location = new System.Drawing.Point(140, 68);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(75, 26);
            this.btnSubmit.TabIndex = 4;
            this.btnSubmit.Text = "开始提交";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // trmPreLoad
            // 
            this.trmPreLoad.Interval = 1;
            this.trmPreLoad.Tick += new System.EventHandler(this.trmPreLoad_Tick);
            // 
            // FrmSubmitRevisionCorpus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 134);
            this.MaximizeBox = false;
            this.Name = "FrmSubmitRevisionCorpus";
            this.ShowMax = false;
            this.Text = "提交审订语料";
            this.TopMost = true;
            this.VisibleChanged += new System.EventHandler(this.FrmSubmitRevisionCorpus_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSubmitRevisionCorpus_FormClosing);
            this.panContent.ResumeLayout(false);
            this.panContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar prTransmit;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label lblProgressPercent;
        private Valdavia.Framework.Business.AnimateButton btnSubmit;
        private System.Windows.Forms.Timer trmPreLoad;
    }
}
