namespace Valdavia.VstoAddIn.Vsto
{
    partial class OptLanguage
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptLanguage));
            this.cbxIndustry = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbTargetLanguageId = new System.Windows.Forms.ComboBox();
            this.cmbSourceLanguageId = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.button1 = new Valdavia.Framework.Business.ImeButton();
            this.SuspendLayout();
            // 
            // cbxIndustry
            // 
            this.cbxIndustry.FormattingEnabled = true;
            this.cbxIndustry.Location = new System.Drawing.Point(94, 71);
            this.cbxIndustry.Name = "cbxIndustry";
            this.cbxIndustry.Size = new System.Drawing.Size(158, 20);
            this.cbxIndustry.TabIndex = 112;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(14, 74);
            this.label9.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 116;
            this.label9.Text = "行  业：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 115;
            this.label2.Text = "源语言：";
            // 
            // cmbTargetLanguageId
            // 
            this.cmbTargetLanguageId.FormattingEnabled = true;
            this.cmbTargetLanguageId.Location = new System.Drawing.Point(94, 41);
            this.cmbTargetLanguageId.Name = "cmbTargetLanguageId";
            this.cmbTargetLanguageId.Size = new System.Drawing.Size(158, 20);
            this.cmbTargetLanguageId.TabIndex = 111;
            this.cmbTargetLanguageId.Text = "简体中文";
            // 
            // cmbSourceLanguageId
            // 
            this.cmbSourceLanguageId.FormattingEnabled = true;
            this.cmbSourceLanguageId.Location = new System.Drawing.Point(94, 11);
            this.cmbSourceLanguageId.Name = "cmbSourceLanguageId";
            this.cmbSourceLanguageId.Size = new System.Drawing.Size(158, 20);
            this.cmbSourceLanguageId.TabIndex = 110;
            this.cmbSourceLanguageId.Text = "英文";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(14, 44);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 114;
            this.label11.Text = "译语言：";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.Transparent;
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(276, 22);
            this.button1.Name = "button1";
            this.button1.Padding = new System.Windows.Forms.Padding(0,2,0,0);
            this.button1.Size = new System.Drawing.Size(31, 31);
            this.button1.TabIndex = 113;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // OptLanguage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cbxIndustry);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbTargetLanguageId);
            this.Controls.Add(this.cmbSourceLanguageId);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.button1);
            this.Name = "OptLanguage";
            this.Size = new System.Drawing.Size(316, 100);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbxIndustry;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbTargetLanguageId;
        private System.Windows.Forms.ComboBox cmbSourceLanguageId;
        private System.Windows.Forms.Label label11;
        private Valdavia.Framework.Business.ImeButton button1;
      
      
    }
}
