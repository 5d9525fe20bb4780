namespace Valdavia.VstoAddIn.Vsto
{
    partial class FrmErrorCheck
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmErrorCheck));
            this.dgvCheckResult = new System.Windows.Forms.DataGridView();
            this.progressIndicator1 = new ProgressControls.ProgressIndicator();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnExportExcel = new Valdavia.Framework.Business.AnimateButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblCurrent = new System.Windows.Forms.Label();
            this.btnLast = new Valdavia.Framework.Business.AnimateButton();
            this.lblCurrentInfo = new System.Windows.Forms.Label();
            this.btnNext = new Valdavia.Framework.Business.AnimateButton();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnPrevious = new Valdavia.Framework.Business.AnimateButton();
            this.btnFirst = new Valdavia.Framework.Business.AnimateButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ckbUnit = new System.Windows.Forms.CheckBox();
            this.ckbPunctuation = new System.Windows.Forms.CheckBox();
            this.ckbDateTime = new System.Windows.Forms.CheckBox();
            this.ckbTerm = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSearch = new Valdavia.Framework.Business.AnimateButton();
            this.lblMsg = new System.Windows.Forms.Label();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCheckResult)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanTop
            // 
            this.PanTop.Location = new System.Drawing.Point(2, 2);
            this.PanTop.Size = new System.Drawing.Size(596, 30);
            // 
            // panContent
            // 
            this.panContent.Controls.Add(this.lblMsg);
            this.panContent.Controls.Add(this.panel1);
            this.panContent.Controls.Add(this.progressIndicator1);
            this.panContent.Controls.Add(this.dgvCheckResult);
            this.panContent.Controls.Add(this.pnlBottom);
            this.panContent.Location = new System.Drawing.Point(2, 33);
            this.panContent.Size = new System.Drawing.Size(596, 374);
            // 
            // dgvCheckResult
            // 
            this.dgvCheckResult.BackgroundColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.dgvCheckResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvCheckResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCheckResult.Location = new System.Drawing.Point(8, 38);
            this.dgvCheckResult.Margin = new System.Windows.Forms.Padding(0);
            this.dgvCheckResult.Name = "dgvCheckResult";
            this.dgvCheckResult.RowHeadersVisible = false;
            this.dgvCheckResult.RowTemplate.Height = 35;
            this.dgvCheckResult.Size = new System.Drawing.Size(584, 308);
            this.dgvCheckResult.TabIndex = 8;
            this.dgvCheckResult.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCheckResult_CellLeave);
            this.dgvCheckResult.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCheckResult_CellDoubleClick);
            this.dgvCheckResult.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCheckResult_CellClick);
            this.dgvCheckResult.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCheckResult_CellContentClick);
            // 
            // progressIndicator1
            // 
            this.progressIndicator1.BackColor = System.Drawing.Color.Transparent;
            this.progressIndicator1.CircleColor = System.Drawing.Color.SkyBlue;
            this.progressIndicator1.Font = new System.Drawing.Font("宋体", 8.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.progressIndicator1.ForeColor = System.Drawing.Color.DarkBlue;
            this.progressIndicator1.Location = new System.Drawing.Point(251, 125);
            this.progressIndicator1.Name = "progressIndicator1";
            this.progressIndicator1.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.progressIndicator1.Percentage = 0F;
            this.progressIndicator1.ShowPercentage = true;
            this.progressIndicator1.ShowText = true;
            this.progressIndicator1.Size = new System.Drawing.Size(96, 96);
            this.progressIndicator1.TabIndex = 9;
            this.progressIndicator1.TextDisplay = ProgressControls.TextDisplayModes.Both;
            this.progressIndicator1.Visible = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.pnlBottom.Controls.Add(this.btnExportExcel);
            this.pnlBottom.Controls.Add(this.tableLayoutPanel1);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 344);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(596, 30);
            this.pnlBottom.TabIndex = 10;
            this.pnlBottom.Visible = false;
            // 
            // btnExportExcel
            // 
            this.btnExportExcel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExportExcel.BackgroundImage")));
            this.btnExportExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExportExcel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
            this.btnExportExcel.FlatAppearance.BorderSize = 0;
            this.btnExportExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportExcel.IgnoreClickEnabledChanage = true;
            this.btnExportExcel.Location = new System.Drawing.Point(13, 2);
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btnExportExcel.Size = new System.Drawing.Size(75, 24);
            this.btnExportExcel.TabIndex = 3;
            this.btnExportExcel.TabStop = false;
            this.btnExportExcel.Text = "导出Excel";
            this.btnExportExcel.UseVisualStyleBackColor = true;
            this.btnExportExcel.Click += new System.EventHandler(this.btnExportExcel_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47.72727F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.27273F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.Controls.Add(this.lblCurrent, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnLast, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCurrentInfo, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnNext, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPage, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnPrevious, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnFirst, 3, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(170, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(425, 30);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // lblCurrent
            // 
            this.lblCurrent.AutoSize = true;
            this.lblCurrent.Location = new System.Drawing.Point(3, 10);
            this.lblCurrent.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(23, 20);
            this.lblCurrent.TabIndex = 1;
            this.lblCurrent.Text = "当前:";
            // 
            // btnLast
            // 
            this.btnLast.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLast.BackgroundImage")));
            this.btnLast.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLast.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
            this.btnLast.FlatAppearance.BorderSize = 0;
            this.btnLast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLast.IgnoreClickEnabledChanage = true;
            this.btnLast.Location = new System.Drawing.Point(337, 3);
            this.btnLast.Name = "btnLast";
            this.btnLast.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btnLast.Size = new System.Drawing.Size(71, 23);
            this.btnLast.TabIndex = 0;
            this.btnLast.TabStop = false;
            this.btnLast.Text = "尾页";
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // lblCurrentInfo
            // 
            this.lblCurrentInfo.AutoSize = true;
            this.lblCurrentInfo.Location = new System.Drawing.Point(43, 10);
            this.lblCurrentInfo.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblCurrentInfo.Name = "lblCurrentInfo";
            this.lblCurrentInfo.Size = new System.Drawing.Size(35, 12);
            this.lblCurrentInfo.TabIndex = 1;
            this.lblCurrentInfo.Text = "      ";
            // 
            // btnNext
            // 
            this.btnNext.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNext.BackgroundImage")));
            this.btnNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNext.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.IgnoreClickEnabledChanage = true;
            this.btnNext.Location = new System.Drawing.Point(260, 3);
            this.btnNext.Name = "btnNext";
            this.btnNext.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btnNext.Size = new System.Drawing.Size(71, 23);
            this.btnNext.TabIndex = 0;
            this.btnNext.TabStop = false;
            this.btnNext.Text = "下一页";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblPage
            // 
            this.lblPage.AutoSize = true;
            this.lblPage.Location = new System.Drawing.Point(87, 10);
            this.lblPage.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(13, 12);
            this.lblPage.TabIndex = 1;
            this.lblPage.Text = "页";
            // 
            // btnPrevious
            // 
            this.btnPrevious.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPrevious.BackgroundImage")));
            this.btnPrevious.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPrevious.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
            this.btnPrevious.FlatAppearance.BorderSize = 0;
            this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrevious.IgnoreClickEnabledChanage = true;
            this.btnPrevious.Location = new System.Drawing.Point(182, 3);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btnPrevious.Size = new System.Drawing.Size(70, 23);
            this.btnPrevious.TabIndex = 0;
            this.btnPrevious.TabStop = false;
            this.btnPrevious.Text = "上一页";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFirst.BackgroundImage")));
            this.btnFirst.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFirst.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
            this.btnFirst.FlatAppearance.BorderSize = 0;
            this.btnFirst.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFirst.IgnoreClickEnabledChanage = true;
            this.btnFirst.Location = new System.Drawing.Point(106, 3);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btnFirst.Size = new System.Drawing.Size(70, 23);
            this.btnFirst.TabIndex = 0;
            this.btnFirst.TabStop = false;
            this.btnFirst.Text = "首页";
            this.btnFirst.UseVisualStyleBackColor = true;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Location = new System.Drawing.Point(8, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(584, 30);
            this.panel1.TabIndex = 11;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ckbUnit);
            this.panel2.Controls.Add(this.ckbPunctuation);
            this.panel2.Controls.Add(this.ckbDateTime);
            this.panel2.Controls.Add(this.ckbTerm);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(249, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(332, 22);
            this.panel2.TabIndex = 3;
            // 
            // ckbUnit
            // 
            this.ckbUnit.AutoSize = true;
            this.ckbUnit.Checked = true;
            this.ckbUnit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbUnit.Location = new System.Drawing.Point(285, 3);
            this.ckbUnit.Name = "ckbUnit";
            this.ckbUnit.Size = new System.Drawing.Size(48, 16);
            this.ckbUnit.TabIndex = 1;
            this.ckbUnit.Text = "单位";
            this.ckbUnit.UseVisualStyleBackColor = true;
            this.ckbUnit.CheckedChanged += new System.EventHandler(this.type_checkedChanged);
            // 
            // ckbPunctuation
            // 
            this.ckbPunctuation.AutoSize = true;
            this.ckbPunctuation.Checked = true;
            this.ckbPunctuation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbPunctuation.Location = new System.Drawing.Point(231, 3);
            this.ckbPunctuation.Name = "ckbPunctuation";
            this.ckbPunctuation.Size = new System.Drawing.Size(48, 16);
            this.ckbPunctuation.TabIndex = 1;
            this.ckbPunctuation.Text = "标点";
            this.ckbPunctuation.UseVisualStyleBackColor = true;
            this.ckbPunctuation.CheckedChanged += new System.EventHandler(this.type_checkedChanged);
            // 
            // ckbDateTime
            // 
            this.ckbDateTime.AutoSize = true;
            this.ckbDateTime.Checked = true;
            this.ckbDateTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbDateTime.Location = new System.Drawing.Point(141, 3);
            this.ckbDateTime.Name = "ckbDateTime";
            this.ckbDateTime.Size = new System.Drawing.Size(84, 16);
            this.ckbDateTime.TabIndex = 1;
            this.ckbDateTime.Text = "日期、数字";
            this.ckbDateTime.UseVisualStyleBackColor = true;
            this.ckbDateTime.CheckedChanged += new System.EventHandler(this.type_checkedChanged);
            // 
            // ckbTerm
            // 
            this.ckbTerm.AutoSize = true;
            this.ckbTerm.Checked = true;
            this.ckbTerm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbTerm.Location = new System.Drawing.Point(87, 3);
            this.ckbTerm.Name = "ckbTerm";
            this.ckbTerm.Size = new System.Drawing.Size(48, 16);
            this.ckbTerm.TabIndex = 1;
            this.ckbTerm.Text = "术语";
            this.ckbTerm.UseVisualStyleBackColor = true;
            this.ckbTerm.CheckedChanged += new System.EventHandler(this.type_checkedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "查看错误类型：";
            // 
            // btnSearch
            // 
            this.btnSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.BackgroundImage")));
            this.btnSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSearch.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.IgnoreClickEnabledChanage = true;
            this.btnSearch.Location = new System.Drawing.Point(3, 3);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.TabStop = false;
            this.btnSearch.Text = "检查";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(191, 176);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(0, 12);
            this.lblMsg.TabIndex = 12;
            // 
            // FrmErrorCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 410);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmErrorCheck";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowMax = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "错误检查";
            this.Load += new System.EventHandler(this.FrmErrorCheck_Load);
            this.VisibleChanged += new System.EventHandler(this.FrmErrorCheck_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmErrorCheck_FormClosing);
            this.panContent.ResumeLayout(false);
            this.panContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCheckResult)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvCheckResult;
        private ProgressControls.ProgressIndicator progressIndicator1;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblCurrent;
        private Valdavia.Framework.Business.AnimateButton btnLast;
        private System.Windows.Forms.Label lblCurrentInfo;
        private Valdavia.Framework.Business.AnimateButton btnNext;
        private System.Windows.Forms.Label lblPage;
        private Valdavia.Framework.Business.AnimateButton btnPrevious;
        private Valdavia.Framework.Business.AnimateButton btnFirst;
        private System.Windows.Forms.Panel panel1;
        private Valdavia.Framework.Business.AnimateButton btnSearch;
        private System.Windows.Forms.CheckBox ckbUnit;
        private System.Windows.Forms.CheckBox ckbPunctuation;
        private System.Windows.Forms.CheckBox ckbDateTime;
        private System.Windows.Forms.CheckBox ckbTerm;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblMsg;
        private Valdavia.Framework.Business.AnimateButton btnExportExcel;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Panel panel2;
    }
}
