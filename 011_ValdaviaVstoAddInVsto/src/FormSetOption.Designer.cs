namespace Valdavia.VstoAddIn.Vsto
{
    partial class FormSetOption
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetOption));
            this.ckAutoSelect = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnSaveOption = new Valdavia.Framework.Business.AnimateButton();
            this.tbTransOption = new System.Windows.Forms.TabPage();
            this.PnlOption = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.rbSentTran = new System.Windows.Forms.RadioButton();
            this.rbParaTran = new System.Windows.Forms.RadioButton();
            this.cbIsAutoSearch = new System.Windows.Forms.CheckBox();
            this.cbIsAutoBackupFile = new System.Windows.Forms.CheckBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lbMatchRate = new System.Windows.Forms.Label();
            this.numUDMatchRate = new System.Windows.Forms.NumericUpDown();
            this.raUseLocal = new System.Windows.Forms.RadioButton();
            this.raUseMachine = new System.Windows.Forms.RadioButton();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.lbIsStartMT = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.BtnStartMT = new Valdavia.Framework.Business.ImeButton();
            this.rbWorldLingo = new System.Windows.Forms.RadioButton();
            this.rbGoogle = new System.Windows.Forms.RadioButton();
            this.rbYaHoo = new System.Windows.Forms.RadioButton();
            this.rbYoudao = new System.Windows.Forms.RadioButton();
            this.tbTeamWork = new System.Windows.Forms.TabPage();
            this.pnlSetLan = new System.Windows.Forms.Panel();
            this.optConnectWTMControl1 = new OptConnectWTMControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.optLanguageControl1 = new OptLanguageControl();
            this.pnlTeamwork = new System.Windows.Forms.Panel();
            this.gpLogin = new System.Windows.Forms.GroupBox();
            this.lbJoinNew = new System.Windows.Forms.LinkLabel();
            this.edProjectPwd = new System.Windows.Forms.TextBox();
            this.edProjectID = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbProjectManager = new System.Windows.Forms.LinkLabel();
            this.lblProjectID = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbJoinOld = new System.Windows.Forms.LinkLabel();
            this.lvProjects = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.pnlUser = new System.Windows.Forms.Panel();
            this.lbCallLogin = new System.Windows.Forms.LinkLabel();
            this.lbUserName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabControl1 = new Valdavia.Framework.Business.TabControlEx();
            this.panContent.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tbTransOption.SuspendLayout();
            this.PnlOption.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDMatchRate)).BeginInit();
            this.groupBox9.SuspendLayout();
            this.tbTeamWork.SuspendLayout();
            this.pnlSetLan.SuspendLayout();
            this.pnlTeamwork.SuspendLayout();
            this.gpLogin.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlUser.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanTop
            // 
            this.PanTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.PanTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.PanTop.Location = new System.Drawing.Point(2, 2);
            this.PanTop.Size = new System.Drawing.Size(444, 30);
            // 
            // panContent
            // 
            this.panContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.panContent.Controls.Add(this.tabControl1);
            this.panContent.Controls.Add(this.panel3);
            this.panContent.Controls.Add(this.ckAutoSelect);
            this.panContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panContent.Location = new System.Drawing.Point(2, 32);
            this.panContent.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.panContent.Size = new System.Drawing.Size(444, 521);
            // 
            // ckAutoSelect
            // 
            this.ckAutoSelect.AutoSize = true;
            this.ckAutoSelect.Checked = true;
            this.ckAutoSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckAutoSelect.Location = new System.Drawing.Point(307, 36);
            this.ckAutoSelect.Name = "ckAutoSelect";
            this.ckAutoSelect.Size = new System.Drawing.Size(96, 16);
            this.ckAutoSelect.TabIndex = 8;
            this.ckAutoSelect.Text = "自动选取原文";
            this.ckAutoSelect.UseVisualStyleBackColor = true;
            this.ckAutoSelect.Visible = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.panel3.Controls.Add(this.btnSaveOption);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(7, 491);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(430, 30);
            this.panel3.TabIndex = 4;
            // 
            // btnSaveOption
            // 
            this.btnSaveOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveOption.BackgroundImage")));
            this.btnSaveOption.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSaveOption.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(176)))), ((int)(((byte)(216)))));
            this.btnSaveOption.FlatAppearance.BorderSize = 0;
            this.btnSaveOption.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveOption.IgnoreClickEnabledChanage = false;
            this.btnSaveOption.Location = new System.Drawing.Point(352, 4);
            this.btnSaveOption.Margin = new System.Windows.Forms.Padding(0);
            this.btnSaveOption.Name = "btnSaveOption";
            this.btnSaveOption.Size = new System.Drawing.Size(77, 22);
            this.btnSaveOption.TabIndex = 20;
            this.btnSaveOption.TabStop = false;
            this.btnSaveOption.Text = "保存设置";
            this.btnSaveOption.UseVisualStyleBackColor = true;
            this.btnSaveOption.Click += new System.EventHandler(this.btnSaveOption_Click);
            // 
            // tbTransOption
            // 
            this.tbTransOption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(244)))));
            this.tbTransOption.Controls.Add(this.PnlOption);
            this.tbTransOption.Location = new System.Drawing.Point(4, 28);
            this.tbTransOption.Name = "tbTransOption";
            this.tbTransOption.Padding = new System.Windows.Forms.Padding(10);
            this.tbTransOption.Size = new System.Drawing.Size(151, 17);
            this.tbTransOption.TabIndex = 1;
            this.tbTransOption.Text = "翻译设置";
            // 
            // PnlOption
            // 
            this.PnlOption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(244)))));
            this.PnlOption.Controls.Add(this.panel4);
            this.PnlOption.Controls.Add(this.panel12);
            this.PnlOption.Controls.Add(this.panel8);
            this.PnlOption.Controls.Add(this.panel6);
            this.PnlOption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlOption.Location = new System.Drawing.Point(10, 10);
            this.PnlOption.Name = "PnlOption";
            this.PnlOption.Size = new System.Drawing.Size(131, 0);
            this.PnlOption.TabIndex = 5;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
            this.panel4.Controls.Add(this.label15);
            this.panel4.Location = new System.Drawing.Point(1, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(129, 24);
            this.panel4.TabIndex = 40;
            this.panel4.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_PaintBorder);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.label15.Location = new System.Drawing.Point(6, 6);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(77, 12);
            this.label15.TabIndex = 100;
            this.label15.Text = "翻译语料匹配";
            // 
            // panel12
            // 
            this.panel12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.panel12.Controls.Add(this.label20);
            this.panel12.Controls.Add(this.label19);
            this.panel12.Controls.Add(this.label17);
            this.panel12.Controls.Add(this.rbSentTran);
            this.panel12.Controls.Add(this.rbParaTran);
            this.panel12.Controls.Add(this.cbIsAutoSearch);
            this.panel12.Controls.Add(this.cbIsAutoBackupFile);
            this.panel12.Location = new System.Drawing.Point(1, 167);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(129, 119);
            this.panel12.TabIndex = 48;
            this.panel12.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_PaintBorder);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(15, 88);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(65, 12);
            this.label20.TabIndex = 24;
            this.label20.Text = "取词设置：";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(15, 52);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(65, 12);
            this.label19.TabIndex = 24;
            this.label19.Text = "备份设置：";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(15, 15);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 12);
            this.label17.TabIndex = 24;
            this.label17.Text = "翻译模式：";
            // 
            // rbSentTran
            // 
            this.rbSentTran.AutoSize = true;
            this.rbSentTran.Checked = true;
            this.rbSentTran.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbSentTran.Location = new System.Drawing.Point(97, 13);
            this.rbSentTran.Name = "rbSentTran";
            this.rbSentTran.Size = new System.Drawing.Size(89, 17);
            this.rbSentTran.TabIndex = 22;
            this.rbSentTran.TabStop = true;
            this.rbSentTran.Tag = "1";
            this.rbSentTran.Text = "句翻译模式";
            this.rbSentTran.UseVisualStyleBackColor = true;
            // 
            // rbParaTran
            // 
            this.rbParaTran.AutoSize = true;
            this.rbParaTran.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbParaTran.Location = new System.Drawing.Point(211, 13);
            this.rbParaTran.Name = "rbParaTran";
            this.rbParaTran.Size = new System.Drawing.Size(89, 17);
            this.rbParaTran.TabIndex = 23;
            this.rbParaTran.Tag = "0";
            this.rbParaTran.Text = "段翻译模式";
            this.rbParaTran.UseVisualStyleBackColor = true;
            // 
            // cbIsAutoSearch
            // 
            this.cbIsAutoSearch.AutoSize = true;
            this.cbIsAutoSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbIsAutoSearch.Location = new System.Drawing.Point(97, 85);
            this.cbIsAutoSearch.Name = "cbIsAutoSearch";
            this.cbIsAutoSearch.Size = new System.Drawing.Size(138, 17);
            this.cbIsAutoSearch.TabIndex = 1;
            this.cbIsAutoSearch.Text = "侧边栏自动搜索翻译";
            this.cbIsAutoSearch.UseVisualStyleBackColor = true;
            // 
            // cbIsAutoBackupFile
            // 
            this.cbIsAutoBackupFile.AutoSize = true;
            this.cbIsAutoBackupFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbIsAutoBackupFile.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbIsAutoBackupFile.Location = new System.Drawing.Point(97, 49);
            this.cbIsAutoBackupFile.Name = "cbIsAutoBackupFile";
            this.cbIsAutoBackupFile.Size = new System.Drawing.Size(114, 17);
            this.cbIsAutoBackupFile.TabIndex = 0;
            this.cbIsAutoBackupFile.Tag = "设置所有文稿第一次翻译前是否生成.bak备份文件";
            this.cbIsAutoBackupFile.Text = "翻译前备份原稿";
            this.cbIsAutoBackupFile.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel8.BackgroundImage")));
            this.panel8.Controls.Add(this.label10);
            this.panel8.Location = new System.Drawing.Point(1, 144);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(129, 24);
            this.panel8.TabIndex = 45;
            this.panel8.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_PaintBorder);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.label10.Location = new System.Drawing.Point(6, 6);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 100;
            this.label10.Text = "其他设置";
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.panel6.Controls.Add(this.label1);
            this.panel6.Controls.Add(this.lbMatchRate);
            this.panel6.Controls.Add(this.numUDMatchRate);
            this.panel6.Controls.Add(this.raUseLocal);
            this.panel6.Controls.Add(this.raUseMachine);
            this.panel6.Location = new System.Drawing.Point(1, 23);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(129, 110);
            this.panel6.TabIndex = 42;
            this.panel6.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_PaintBorder);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(141, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 14);
            this.label1.TabIndex = 101;
            this.label1.Text = "%";
            // 
            // lbMatchRate
            // 
            this.lbMatchRate.AutoSize = true;
            this.lbMatchRate.Location = new System.Drawing.Point(31, 42);
            this.lbMatchRate.Name = "lbMatchRate";
            this.lbMatchRate.Size = new System.Drawing.Size(77, 12);
            this.lbMatchRate.TabIndex = 100;
            this.lbMatchRate.Text = "选择匹配率：";
            // 
            // numUDMatchRate
            // 
            this.numUDMatchRate.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numUDMatchRate.Location = new System.Drawing.Point(122, 38);
            this.numUDMatchRate.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numUDMatchRate.Name = "numUDMatchRate";
            this.numUDMatchRate.Size = new System.Drawing.Size(50, 21);
            this.numUDMatchRate.TabIndex = 18;
            this.numUDMatchRate.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // raUseLocal
            // 
            this.raUseLocal.AutoSize = true;
            this.raUseLocal.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.raUseLocal.Location = new System.Drawing.Point(15, 15);
            this.raUseLocal.Name = "raUseLocal";
            this.raUseLocal.Size = new System.Drawing.Size(209, 17);
            this.raUseLocal.TabIndex = 17;
            this.raUseLocal.Text = "翻译框中仅匹配本地与公共语料库";
            this.raUseLocal.UseVisualStyleBackColor = true;
            // 
            // raUseMachine
            // 
            this.raUseMachine.AutoSize = true;
            this.raUseMachine.Checked = true;
            this.raUseMachine.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.raUseMachine.Location = new System.Drawing.Point(15, 72);
            this.raUseMachine.Name = "raUseMachine";
            this.raUseMachine.Size = new System.Drawing.Size(281, 17);
            this.raUseMachine.TabIndex = 16;
            this.raUseMachine.TabStop = true;
            this.raUseMachine.Text = "如果本地与公共语料库没有匹配，显示机器翻译";
            this.raUseMachine.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.lbIsStartMT);
            this.groupBox9.Controls.Add(this.progressBar1);
            this.groupBox9.Controls.Add(this.BtnStartMT);
            this.groupBox9.Controls.Add(this.rbWorldLingo);
            this.groupBox9.Controls.Add(this.rbGoogle);
            this.groupBox9.Controls.Add(this.rbYaHoo);
            this.groupBox9.Controls.Add(this.rbYoudao);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox9.Location = new System.Drawing.Point(0, 398);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(418, 52);
            this.groupBox9.TabIndex = 38;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "·机器翻译引擎";
            this.groupBox9.Visible = false;
            // 
            // lbIsStartMT
            // 
            this.lbIsStartMT.AutoSize = true;
            this.lbIsStartMT.Location = new System.Drawing.Point(127, 26);
            this.lbIsStartMT.Name = "lbIsStartMT";
            this.lbIsStartMT.Size = new System.Drawing.Size(41, 12);
            this.lbIsStartMT.TabIndex = 7;
            this.lbIsStartMT.Text = "label9";
            // 
            // progressBar1
            // 
            this.progressBar1.ForeColor = System.Drawing.Color.GreenYellow;
            this.progressBar1.Location = new System.Drawing.Point(126, 21);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(157, 20);
            this.progressBar1.TabIndex = 6;
            this.progressBar1.Value = 10;
            this.progressBar1.Visible = false;
            // 
            // BtnStartMT
            // 
            this.BtnStartMT.BackColor = System.Drawing.Color.AliceBlue;
            this.BtnStartMT.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnStartMT.BackgroundImage")));
            this.BtnStartMT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnStartMT.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.BtnStartMT.Location = new System.Drawing.Point(16, 18);
            this.BtnStartMT.Margin = new System.Windows.Forms.Padding(0);
            this.BtnStartMT.Name = "BtnStartMT";
            this.BtnStartMT.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.BtnStartMT.Size = new System.Drawing.Size(101, 25);
            this.BtnStartMT.TabIndex = 5;
            this.BtnStartMT.Text = "启动机器翻译";
            this.BtnStartMT.UseVisualStyleBackColor = false;
            // 
            // rbWorldLingo
            // 
            this.rbWorldLingo.AutoSize = true;
            this.rbWorldLingo.Location = new System.Drawing.Point(142, 108);
            this.rbWorldLingo.Name = "rbWorldLingo";
            this.rbWorldLingo.Size = new System.Drawing.Size(101, 16);
            this.rbWorldLingo.TabIndex = 3;
            this.rbWorldLingo.Tag = "3";
            this.rbWorldLingo.Text = "wordlingo引擎";
            this.rbWorldLingo.UseVisualStyleBackColor = true;
            // 
            // rbGoogle
            // 
            this.rbGoogle.AutoSize = true;
            this.rbGoogle.Location = new System.Drawing.Point(299, 20);
            this.rbGoogle.Name = "rbGoogle";
            this.rbGoogle.Size = new System.Drawing.Size(83, 16);
            this.rbGoogle.TabIndex = 2;
            this.rbGoogle.Tag = "2";
            this.rbGoogle.Text = "Google翻译";
            this.rbGoogle.UseVisualStyleBackColor = true;
            this.rbGoogle.Visible = false;
            // 
            // rbYaHoo
            // 
            this.rbYaHoo.AutoSize = true;
            this.rbYaHoo.Checked = true;
            this.rbYaHoo.Location = new System.Drawing.Point(299, 30);
            this.rbYaHoo.Name = "rbYaHoo";
            this.rbYaHoo.Size = new System.Drawing.Size(71, 16);
            this.rbYaHoo.TabIndex = 1;
            this.rbYaHoo.TabStop = true;
            this.rbYaHoo.Tag = "1";
            this.rbYaHoo.Text = "雅虎翻译";
            this.rbYaHoo.UseVisualStyleBackColor = true;
            this.rbYaHoo.Visible = false;
            // 
            // rbYoudao
            // 
            this.rbYoudao.AutoSize = true;
            this.rbYoudao.Location = new System.Drawing.Point(27, 108);
            this.rbYoudao.Name = "rbYoudao";
            this.rbYoudao.Size = new System.Drawing.Size(95, 16);
            this.rbYoudao.TabIndex = 0;
            this.rbYoudao.Tag = "0";
            this.rbYoudao.Text = "有道翻译引擎";
            this.rbYoudao.UseVisualStyleBackColor = true;
            this.rbYoudao.Visible = false;
            // 
            // tbTeamWork
            // 
            this.tbTeamWork.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(244)))));
            this.tbTeamWork.Controls.Add(this.pnlSetLan);
            this.tbTeamWork.Location = new System.Drawing.Point(4, 28);
            this.tbTeamWork.Name = "tbTeamWork";
            this.tbTeamWork.Padding = new System.Windows.Forms.Padding(10);
            this.tbTeamWork.Size = new System.Drawing.Size(422, 459);
            this.tbTeamWork.TabIndex = 0;
            this.tbTeamWork.Text = "基本设置";
            // 
            // pnlSetLan
            // 
            this.pnlSetLan.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(244)))));
            this.pnlSetLan.Controls.Add(this.optConnectWTMControl1);
            this.pnlSetLan.Controls.Add(this.panel1);
            this.pnlSetLan.Controls.Add(this.optLanguageControl1);
            this.pnlSetLan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSetLan.Location = new System.Drawing.Point(10, 10);
            this.pnlSetLan.Name = "pnlSetLan";
            this.pnlSetLan.Size = new System.Drawing.Size(402, 439);
            this.pnlSetLan.TabIndex = 45;
            // 
            // optConnectWTMControl1
            // 
            this.optConnectWTMControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.optConnectWTMControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.optConnectWTMControl1.Location = new System.Drawing.Point(0, 161);
            this.optConnectWTMControl1.Name = "optConnectWTMControl1";
            this.optConnectWTMControl1.Size = new System.Drawing.Size(402, 252);
            this.optConnectWTMControl1.TabIndex = 60;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 148);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(402, 13);
            this.panel1.TabIndex = 59;
            // 
            // optLanguageControl1
            // 
            this.optLanguageControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.optLanguageControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.optLanguageControl1.Location = new System.Drawing.Point(0, 0);
            this.optLanguageControl1.Name = "optLanguageControl1";
            this.optLanguageControl1.Padding = new System.Windows.Forms.Padding(1);
            this.optLanguageControl1.Size = new System.Drawing.Size(402, 148);
            this.optLanguageControl1.TabIndex = 58;
            // 
            // pnlTeamwork
            // 
            this.pnlTeamwork.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTeamwork.Controls.Add(this.gpLogin);
            this.pnlTeamwork.Controls.Add(this.lbProjectManager);
            this.pnlTeamwork.Controls.Add(this.lblProjectID);
            this.pnlTeamwork.Controls.Add(this.label6);
            this.pnlTeamwork.Controls.Add(this.groupBox2);
            this.pnlTeamwork.Controls.Add(this.pnlUser);
            this.pnlTeamwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTeamwork.Location = new System.Drawing.Point(0, 0);
            this.pnlTeamwork.Name = "pnlTeamwork";
            this.pnlTeamwork.Size = new System.Drawing.Size(414, 378);
            this.pnlTeamwork.TabIndex = 50;
            this.pnlTeamwork.Visible = false;
            // 
            // gpLogin
            // 
            this.gpLogin.BackColor = System.Drawing.SystemColors.Window;
            this.gpLogin.Controls.Add(this.lbJoinNew);
            this.gpLogin.Controls.Add(this.edProjectPwd);
            this.gpLogin.Controls.Add(this.edProjectID);
            this.gpLogin.Controls.Add(this.label5);
            this.gpLogin.Controls.Add(this.label4);
            this.gpLogin.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpLogin.Location = new System.Drawing.Point(0, 170);
            this.gpLogin.Name = "gpLogin";
            this.gpLogin.Size = new System.Drawing.Size(414, 65);
            this.gpLogin.TabIndex = 0;
            this.gpLogin.TabStop = false;
            this.gpLogin.Text = "·加入新项目";
            // 
            // lbJoinNew
            // 
            this.lbJoinNew.AutoSize = true;
            this.lbJoinNew.Location = new System.Drawing.Point(283, 43);
            this.lbJoinNew.Name = "lbJoinNew";
            this.lbJoinNew.Size = new System.Drawing.Size(53, 12);
            this.lbJoinNew.TabIndex = 7;
            this.lbJoinNew.TabStop = true;
            this.lbJoinNew.Text = "参与项目";
            // 
            // edProjectPwd
            // 
            this.edProjectPwd.Location = new System.Drawing.Point(246, 16);
            this.edProjectPwd.Name = "edProjectPwd";
            this.edProjectPwd.Size = new System.Drawing.Size(102, 21);
            this.edProjectPwd.TabIndex = 5;
            // 
            // edProjectID
            // 
            this.edProjectID.Location = new System.Drawing.Point(70, 17);
            this.edProjectID.Name = "edProjectID";
            this.edProjectID.Size = new System.Drawing.Size(99, 21);
            this.edProjectID.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "项目编号：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(175, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 12);
            this.label4.TabIndex = 2;
            // 
            // lbProjectManager
            // 
            this.lbProjectManager.AutoSize = true;
            this.lbProjectManager.Location = new System.Drawing.Point(283, 245);
            this.lbProjectManager.Name = "lbProjectManager";
            this.lbProjectManager.Size = new System.Drawing.Size(53, 12);
            this.lbProjectManager.TabIndex = 47;
            this.lbProjectManager.TabStop = true;
            this.lbProjectManager.Text = "项目管理";
            // 
            // lblProjectID
            // 
            this.lblProjectID.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblProjectID.ForeColor = System.Drawing.Color.Brown;
            this.lblProjectID.Location = new System.Drawing.Point(100, 245);
            this.lblProjectID.Name = "lblProjectID";
            this.lblProjectID.Size = new System.Drawing.Size(161, 14);
            this.lblProjectID.TabIndex = 46;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 245);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 12);
            this.label6.TabIndex = 3;
            this.label6.Text = "当前参与项目：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbJoinOld);
            this.groupBox2.Controls.Add(this.lvProjects);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 30);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(414, 140);
            this.groupBox2.TabIndex = 45;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "·已参与项目";
            // 
            // lbJoinOld
            // 
            this.lbJoinOld.AutoSize = true;
            this.lbJoinOld.Location = new System.Drawing.Point(283, 118);
            this.lbJoinOld.Name = "lbJoinOld";
            this.lbJoinOld.Size = new System.Drawing.Size(53, 12);
            this.lbJoinOld.TabIndex = 3;
            this.lbJoinOld.TabStop = true;
            this.lbJoinOld.Text = "参与项目";
            // 
            // lvProjects
            // 
            this.lvProjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.lvProjects.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvProjects.FullRowSelect = true;
            this.lvProjects.GridLines = true;
            this.lvProjects.Location = new System.Drawing.Point(3, 17);
            this.lvProjects.MultiSelect = false;
            this.lvProjects.Name = "lvProjects";
            this.lvProjects.Size = new System.Drawing.Size(408, 97);
            this.lvProjects.TabIndex = 0;
            this.lvProjects.UseCompatibleStateImageBehavior = false;
            this.lvProjects.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "项目编号";
            this.columnHeader1.Width = 149;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "语种方向";
            this.columnHeader2.Width = 119;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "行业";
            this.columnHeader3.Width = 74;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "SrcLanID";
            this.columnHeader4.Width = 0;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "TarLanID";
            this.columnHeader5.Width = 0;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "HangyeID";
            this.columnHeader6.Width = 0;
            // 
            // pnlUser
            // 
            this.pnlUser.BackColor = System.Drawing.SystemColors.Window;
            this.pnlUser.Controls.Add(this.lbCallLogin);
            this.pnlUser.Controls.Add(this.lbUserName);
            this.pnlUser.Controls.Add(this.label3);
            this.pnlUser.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUser.Location = new System.Drawing.Point(0, 0);
            this.pnlUser.Name = "pnlUser";
            this.pnlUser.Size = new System.Drawing.Size(414, 30);
            this.pnlUser.TabIndex = 8;
            // 
            // lbCallLogin
            // 
            this.lbCallLogin.AutoSize = true;
            this.lbCallLogin.Location = new System.Drawing.Point(283, 8);
            this.lbCallLogin.Name = "lbCallLogin";
            this.lbCallLogin.Size = new System.Drawing.Size(53, 12);
            this.lbCallLogin.TabIndex = 2;
            this.lbCallLogin.TabStop = true;
            this.lbCallLogin.Text = "重新登录";
            // 
            // lbUserName
            // 
            this.lbUserName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbUserName.ForeColor = System.Drawing.Color.Brown;
            this.lbUserName.Location = new System.Drawing.Point(99, 8);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new System.Drawing.Size(162, 13);
            this.lbUserName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "当前用户名：";
            // 
            // tabControl1
            // 
            this.tabControl1.ArrowColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(79)))), ((int)(((byte)(125)))));
            this.tabControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(244)))));
            this.tabControl1.Controls.Add(this.tbTeamWork);
            this.tabControl1.Controls.Add(this.tbTransOption);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(10, 24);
            this.tabControl1.Location = new System.Drawing.Point(7, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.Radius = 4;
            this.tabControl1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(430, 491);
            this.tabControl1.TabIndex = 0;
            // 
            // FormSetOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(196)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(448, 555);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetOption";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowMax = false;
            this.ShowMini = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置属性";
            this.Shown += new System.EventHandler(this.FormSetOption_Shown);
            this.panContent.ResumeLayout(false);
            this.panContent.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tbTransOption.ResumeLayout(false);
            this.PnlOption.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDMatchRate)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.tbTeamWork.ResumeLayout(false);
            this.pnlSetLan.ResumeLayout(false);
            this.pnlTeamwork.ResumeLayout(false);
            this.pnlTeamwork.PerformLayout();
            this.gpLogin.ResumeLayout(false);
            this.gpLogin.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlUser.ResumeLayout(false);
            this.pnlUser.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox ckAutoSelect;
        private System.Windows.Forms.Panel panel3;
        private Valdavia.Framework.Business.AnimateButton btnSaveOption;
        private System.Windows.Forms.TabPage tbTransOption;
        private System.Windows.Forms.TabPage tbTeamWork;
        private Valdavia.Framework.Business.TabControlEx tabControl1;
        private System.Windows.Forms.Panel pnlSetLan;
        private System.Windows.Forms.Panel pnlTeamwork;
        private System.Windows.Forms.GroupBox gpLogin;
        private System.Windows.Forms.LinkLabel lbJoinNew;
        private System.Windows.Forms.TextBox edProjectPwd;
        private System.Windows.Forms.TextBox edProjectID;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.LinkLabel lbProjectManager;
        private System.Windows.Forms.Label lblProjectID;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.LinkLabel lbJoinOld;
        private System.Windows.Forms.ListView lvProjects;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Panel pnlUser;
        private System.Windows.Forms.LinkLabel lbCallLogin;
        private System.Windows.Forms.Label lbUserName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Panel PnlOption;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label lbMatchRate;
        private System.Windows.Forms.NumericUpDown numUDMatchRate;
        private System.Windows.Forms.RadioButton raUseLocal;
        private System.Windows.Forms.RadioButton raUseMachine;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label lbIsStartMT;
        private System.Windows.Forms.ProgressBar progressBar1;
        private Valdavia.Framework.Business.ImeButton BtnStartMT;
        private System.Windows.Forms.RadioButton rbWorldLingo;
        private System.Windows.Forms.RadioButton rbGoogle;
        private System.Windows.Forms.RadioButton rbYaHoo;
        private System.Windows.Forms.RadioButton rbYoudao;
        private System.Windows.Forms.RadioButton rbSentTran;
        private System.Windows.Forms.RadioButton rbParaTran;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.CheckBox cbIsAutoBackupFile;
        private System.Windows.Forms.CheckBox cbIsAutoSearch;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label10;
        private OptLanguageControl optLanguageControl1;
        private OptConnectWTMControl optConnectWTMControl1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
    }
}
