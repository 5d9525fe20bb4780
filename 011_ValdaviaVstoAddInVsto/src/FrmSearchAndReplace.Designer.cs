namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 搜索和替换窗体
    /// </summary>
    partial class FrmSearchAndReplace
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSearchAndReplace));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbTransTar = new System.Windows.Forms.TextBox();
            this.tbSource = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbTransReplace = new System.Windows.Forms.TextBox();
            this.btnFindNext = new Valdavia.Framework.Business.ImeButton();
            this.btnReplace = new Valdavia.Framework.Business.ImeButton();
            this.btnReplaceAll = new Valdavia.Framework.Business.ImeButton();
            this.btnCancel = new Valdavia.Framework.Business.ImeButton();
            this.panContent.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanTop
            // 
            this.PanTop.Size = new System.Drawing.Size(347, 30);
            // 
            // panContent
            // 
            this.panContent.Controls.Add(this.btnCancel);
            this.panContent.Controls.Add(this.btnReplaceAll);
            this.panContent.Controls.Add(this.btnReplace);
            this.panContent.Controls.Add(this.btnFindNext);
            this.panContent.Controls.Add(this.groupBox1);
            this.panContent.Controls.Add(this.label3);
            this.panContent.Controls.Add(this.tbTransReplace);
            this.panContent.Size = new System.Drawing.Size(345, 194);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.groupBox1.Controls.Add(this.tbTransTar);
            this.groupBox1.Controls.Add(this.tbSource);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(110)))), ((int)(((byte)(158)))));
            this.groupBox1.Location = new System.Drawing.Point(10, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(324, 97);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查找语料对儿";
            // 
            // tbTransTar
            // 
            this.tbTransTar.Location = new System.Drawing.Point(65, 48);
            this.tbTransTar.Name = "tbTransTar";
            this.tbTransTar.Size = new System.Drawing.Size(232, 21);
            this.tbTransTar.TabIndex = 2;
            // 
            // tbSource
            // 
            this.tbSource.Location = new System.Drawing.Point(65, 20);
            this.tbSource.Name = "tbSource";
            this.tbSource.Size = new System.Drawing.Size(232, 21);
            this.tbSource.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "译文：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "原文：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(110)))), ((int)(((byte)(158)))));
            this.label3.Location = new System.Drawing.Point(14, 123);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "替换译文为：";
            // 
            // tbTransReplace
            // 
            this.tbTransReplace.Location = new System.Drawing.Point(98, 120);
            this.tbTransReplace.Name = "tbTransReplace";
            this.tbTransReplace.Size = new System.Drawing.Size(238, 21);
            this.tbTransReplace.TabIndex = 3;
            // 
            // btnFindNext
            // 
            this.btnFindNext.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFindNext.BackgroundImage")));
            this.btnFindNext.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(110)))), ((int)(((byte)(158)))));
            this.btnFindNext.Location = new System.Drawing.Point(17, 160);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(75, 26);
            this.btnFindNext.TabIndex = 4;
            this.btnFindNext.Text = "查找下一处";
            this.btnFindNext.UseVisualStyleBackColor = true;
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            // 
            // btnReplace
            // 
            this.btnReplace.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReplace.BackgroundImage")));
            this.btnReplace.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(110)))), ((int)(((byte)(158)))));
            this.btnReplace.Location = new System.Drawing.Point(98, 160);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(75, 26);
            this.btnReplace.TabIndex = 5;
            this.btnReplace.Text = "替换";
            this.btnReplace.UseVisualStyleBackColor = true;
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // btnReplaceAll
            // 
            this.btnReplaceAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReplaceAll.BackgroundImage")));
            this.btnReplaceAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(110)))), ((int)(((byte)(158)))));
            this.btnReplaceAll.Location = new System.Drawing.Point(178, 160);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(75, 26);
            this.btnReplaceAll.TabIndex = 6;
            this.btnReplaceAll.Text = "全部替换";
            this.btnReplaceAll.UseVisualStyleBackColor = true;
            this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(110)))), ((int)(((byte)(158)))));
            this.btnCancel.Location = new System.Drawing.Point(259, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmSearchAndReplace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(347, 226);
            this.MaximizeBox = false;
            this.Name = "FrmSearchAndReplace";
            this.ShowMax = false;
            this.Text = "批量替换";
            this.TopMost = true;
            this.VisibleChanged += new System.EventHandler(this.FrmSearchAndReplace_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSearchAndReplace_FormClosing);
            this.panContent.ResumeLayout(false);
            this.panContent.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbTransTar;
        private System.Windows.Forms.TextBox tbSource;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbTransReplace;
        private Valdavia.Framework.Business.ImeButton btnFindNext;
        private Valdavia.Framework.Business.ImeButton btnCancel;
        private Valdavia.Framework.Business.ImeButton btnReplaceAll;
        private Valdavia.Framework.Business.ImeButton btnReplace;
    }
}
