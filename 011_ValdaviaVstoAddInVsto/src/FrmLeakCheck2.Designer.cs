namespace Valdavia.VstoAddIn.Vsto
{
    partial class FrmLeakCheck2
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLeakCheck2));
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnExportExcel = new Valdavia.Framework.Business.AnimateButtonEx();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblCurrent = new System.Windows.Forms.Label();
            this.btnLast = new Valdavia.Framework.Business.AnimateButton();
            this.lblCurrentInfo = new System.Windows.Forms.Label();
            this.btnNext = new Valdavia.Framework.Business.AnimateButton();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnPrevious = new Valdavia.Framework.Business.AnimateButton();
            this.btnFirst = new Valdavia.Framework.Business.AnimateButton();
            this.dgvCheckResult = new System.Windows.Forms.DataGridView();
            this.progressIndicator1 = new ProgressControls.ProgressIndicator();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panContent.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCheckResult)).BeginInit();
            this.SuspendLayout();
            // 
            // PanTop
            // 
            this.PanTop.Location = new System.Drawing.Point(2, 2);
            this.PanTop.Size = new System.Drawing.Size(596, 30);
            // 
            // panContent
            // 
            this.panContent.AutoSize = false;
            this.panContent.Controls.Add(this.progressIndicator1);
            this.panContent.Controls.Add(this.dgvCheckResult);
            this.panContent.Controls.Add(this.pnlBottom);
            this.panContent.Location = new System.Drawing.Point(2, 33);
            this.panContent.Size = new System.Drawing.Size(596, 345);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.pnlBottom.Controls.Add(this.btnExportExcel);
            this.pnlBottom.Controls.Add(this.tableLayoutPanel1);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 315);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(596, 30);
            this.pnlBottom.TabIndex = 6;
            this.pnlBottom.Visible = false;
            // 
            // btnExportExcel
            // 
            this.btnExportExcel.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.btnExportExcel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExportExcel.BackgroundImage")));
            this.btnExportExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExportExcel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
            this.btnExportExcel.FlatAppearance.BorderSize = 0;
            this.btnExportExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportExcel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnExportExcel.IgnoreClickEnabledChanage = true;
            this.btnExportExcel.Location = new System.Drawing.Point(13, 2);
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btnExportExcel.Size = new System.Drawing.Size(75, 24);
            this.btnExportExcel.TabIndex = 4;
            this.btnExportExcel.TabStop = false;
            this.btnExportExcel.Text = "导出Excel";
            this.btnExportExcel.UseVisualStyleBackColor = true;
            this.btnExportExcel.Click += new System.EventHandler(this.btnExportExcel_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.38272F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.61728F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanel1.Controls.Add(this.lblCurrent, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnLast, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCurrentInfo, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnNext, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPage, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnPrevious, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnFirst, 3, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(168, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(427, 30);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // lblCurrent
            // 
            this.lblCurrent.AutoSize = true;
            this.lblCurrent.Location = new System.Drawing.Point(3, 10);
            this.lblCurrent.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(35, 12);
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
            this.btnLast.Location = new System.Drawing.Point(348, 3);
            this.btnLast.Name = "btnLast";
            this.btnLast.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btnLast.Size = new System.Drawing.Size(63, 23);
            this.btnLast.TabIndex = 0;
            this.btnLast.TabStop = false;
            this.btnLast.Text = "尾页";
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // lblCurrentInfo
            // 
            this.lblCurrentInfo.AutoSize = true;
            this.lblCurrentInfo.Location = new System.Drawing.Point(48, 10);
            this.lblCurrentInfo.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblCurrentInfo.Name = "lblCurrentInfo";
            this.lblCurrentInfo.Size = new System.Drawing.Size(41, 12);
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
            this.btnNext.Location = new System.Drawing.Point(271, 3);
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
            this.lblPage.Location = new System.Drawing.Point(95, 10);
            this.lblPage.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(16, 12);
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
            this.btnPrevious.Location = new System.Drawing.Point(195, 3);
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
            this.btnFirst.Location = new System.Drawing.Point(117, 3);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btnFirst.Size = new System.Drawing.Size(71, 23);
            this.btnFirst.TabIndex = 0;
            this.btnFirst.TabStop = false;
            this.btnFirst.Text = "首页";
            this.btnFirst.UseVisualStyleBackColor = true;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // dgvCheckResult
            // 
            this.dgvCheckResult.BackgroundColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.dgvCheckResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvCheckResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCheckResult.Location = new System.Drawing.Point(8, 8);
            this.dgvCheckResult.Name = "dgvCheckResult";
            this.dgvCheckResult.RowHeadersVisible = false;
            this.dgvCheckResult.RowTemplate.Height = 23;
            this.dgvCheckResult.Size = new System.Drawing.Size(584, 308);
            this.dgvCheckResult.TabIndex = 7;
            this.dgvCheckResult.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCheckResult_CellLeave);
            this.dgvCheckResult.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCheckResult_CellDoubleClick);
            this.dgvCheckResult.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCheckResult_CellClick);
            this.dgvCheckResult.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCheckResult_CellContentClick);
            // 
            // progressIndicator1
            // 
            this.progressIndicator1.BackColor = System.Drawing.Color.Transparent;
            this.progressIndicator1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.progressIndicator1.CircleColor = System.Drawing.Color.SkyBlue;
            this.progressIndicator1.Font = new System.Drawing.Font("宋体", 8.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.progressIndicator1.ForeColor = System.Drawing.Color.DarkBlue;
            this.progressIndicator1.Location = new System.Drawing.Point(252, 137);
            this.progressIndicator1.Name = "progressIndicator1";
            this.progressIndicator1.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.progressIndicator1.Percentage = 0F;
            this.progressIndicator1.ShowPercentage = true;
            this.progressIndicator1.ShowText = true;
            this.progressIndicator1.Size = new System.Drawing.Size(96, 96);
            this.progressIndicator1.TabIndex = 8;
            this.progressIndicator1.TextDisplay = ProgressControls.TextDisplayModes.Both;
            this.progressIndicator1.Visible = false;
            // 
            // FrmLeakCheck2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 380);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmLeakCheck2";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowMax = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "漏译检查";
            this.Load += new System.EventHandler(this.FrmLeakCheck2_Load);
            this.VisibleChanged += new System.EventHandler(this.FrmLeakCheck2_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLeakCheck_FormClosing);
            this.panContent.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCheckResult)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblCurrent;
        private Valdavia.Framework.Business.AnimateButton btnLast;
        private System.Windows.Forms.Label lblCurrentInfo;
        private Valdavia.Framework.Business.AnimateButton btnNext;
        private System.Windows.Forms.Label lblPage;
        private Valdavia.Framework.Business.AnimateButton btnPrevious;
        private Valdavia.Framework.Business.AnimateButton btnFirst;
        private System.Windows.Forms.DataGridView dgvCheckResult;
        private ProgressControls.ProgressIndicator progressIndicator1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private Valdavia.Framework.Business.AnimateButtonEx btnExportExcel;
    }
}
