namespace Valdavia.VstoAddIn.Vsto
{
    partial class OptConnectWTMControl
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptConnectWTMControl));
            this.panelMain = new System.Windows.Forms.Panel();
            this.titlePanel1 = new Valdavia.Framework.Business.TitlePanel();
            this.CbAutoMatchWTM = new System.Windows.Forms.CheckBox();
            this.CbUseUnofficial = new System.Windows.Forms.CheckBox();
            this.lnklbRegisterUser = new System.Windows.Forms.LinkLabel();
            this.lnklbVisitTCM = new System.Windows.Forms.LinkLabel();
            this.CbAllowConnectWTM = new System.Windows.Forms.CheckBox();
            this.LabAloneStatus = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tbStandAloneUser = new System.Windows.Forms.TextBox();
            this.tbStandAloneHost = new System.Windows.Forms.TextBox();
            this.tbStandAlonePwd = new System.Windows.Forms.TextBox();
            this.IbtAloneDisconnect = new Valdavia.Framework.Business.ImeButton();
            this.IbtAloneConnection = new Valdavia.Framework.Business.ImeButton();
            this.panelMain.SuspendLayout();
            this.titlePanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.titlePanel1);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(405, 252);
            this.panelMain.TabIndex = 111;
            // 
            // titlePanel1
            // 
            this.titlePanel1.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.titlePanel1.Controls.Add(this.lnklbVisitTCM);
            this.titlePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titlePanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titlePanel1.Location = new System.Drawing.Point(0, 0);
            this.titlePanel1.Name = "titlePanel1";
            this.titlePanel1.Size = new System.Drawing.Size(405, 252);
            this.titlePanel1.TabIndex = 120;
            this.titlePanel1.Title = "";
            this.titlePanel1.TitleColor = System.Drawing.Color.FromArgb(21, 59, 121);
            this.titlePanel1.TitleHeight = 23;
            this.titlePanel1.TitleLocation = new System.Drawing.Point(4, 6);
            // 
            // CbAutoMatchWTM
            // 
            this.CbAutoMatchWTM.AutoSize = true;
            this.CbAutoMatchWTM.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CbAutoMatchWTM.Location = new System.Drawing.Point(17, 183);
            this.CbAutoMatchWTM.Name = "CbAutoMatchWTM";
            this.CbAutoMatchWTM.Size = new System.Drawing.Size(204, 16);
            this.CbAutoMatchWTM.TabIndex = 119;
            this.CbAutoMatchWTM.Text = "翻译窗口自动匹配公共库术语语料";
            this.CbAutoMatchWTM.UseVisualStyleBackColor = true;
            // 
            // CbUseUnofficial
            // 
            this.CbUseUnofficial.AutoSize = true;
            this.CbUseUnofficial.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CbUseUnofficial.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CbUseUnofficial.Location = new System.Drawing.Point(234, 182);
            this.CbUseUnofficial.Name = "CbUseUnofficial";
            this.CbUseUnofficial.Size = new System.Drawing.Size(162, 17);
            this.CbUseUnofficial.TabIndex = 118;
            this.CbUseUnofficial.Text = "使用公共库中未审核语料";
            this.CbUseUnofficial.UseVisualStyleBackColor = true;
            this.CbUseUnofficial.Visible = false;
            // 
            // lnklbRegisterUser
            // 
            this.lnklbRegisterUser.AutoSize = true;
            this.lnklbRegisterUser.LinkColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.lnklbRegisterUser.Location = new System.Drawing.Point(321, 42);
            this.lnklbRegisterUser.Name = "lnklbRegisterUser";
            this.lnklbRegisterUser.Size = new System.Drawing.Size(65, 12);
            this.lnklbRegisterUser.TabIndex = 125;
            this.lnklbRegisterUser.TabStop = true;
            this.lnklbRegisterUser.Text = "注册用户名";
            this.lnklbRegisterUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklbRegisterUser_LinkClicked);
            // 
            // lnklbVisitTCM
            // 
            this.lnklbVisitTCM.AutoSize = true;
            this.lnklbVisitTCM.LinkColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.lnklbVisitTCM.Location = new System.Drawing.Point(261, 210);
            this.lnklbVisitTCM.Name = "lnklbVisitTCM";
            this.lnklbVisitTCM.Size = new System.Drawing.Size(125, 12);
            this.lnklbVisitTCM.TabIndex = 124;
            this.lnklbVisitTCM.TabStop = true;
            this.lnklbVisitTCM.Text = "访问术语语料管理平台";
            this.lnklbVisitTCM.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklbVisitTCM_LinkClicked);
            // 
            // CbAllowConnectWTM
            // 
            this.CbAllowConnectWTM.AutoSize = true;
            this.CbAllowConnectWTM.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CbAllowConnectWTM.Location = new System.Drawing.Point(17, 205);
            this.CbAllowConnectWTM.Name = "CbAllowConnectWTM";
            this.CbAllowConnectWTM.Size = new System.Drawing.Size(234, 17);
            this.CbAllowConnectWTM.TabIndex = 119;
            this.CbAllowConnectWTM.Text = "记住用户名与密码，启动时自动连接。";
            this.CbAllowConnectWTM.UseVisualStyleBackColor = true;
            this.CbAllowConnectWTM.Visible = false;
            // 
            // LabAloneStatus
            // 
            this.LabAloneStatus.ForeColor = System.Drawing.Color.FromArgb(0, 153, 0);
            this.LabAloneStatus.Location = new System.Drawing.Point(137, 130);
            this.LabAloneStatus.Name = "LabAloneStatus";
            this.LabAloneStatus.Size = new System.Drawing.Size(160, 13);
            this.LabAloneStatus.TabIndex = 112;
            this.LabAloneStatus.Text = "语料服务器目前没有连接！";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(15, 42);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 12);
            this.label12.TabIndex = 122;
            this.label12.Text = "用户名：";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(15, 130);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(101, 12);
            this.label21.TabIndex = 123;
            this.label21.Text = "服务器连接状态：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 102);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(77, 12);
            this.label14.TabIndex = 121;
            this.label14.Text = "服务器地址：";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 71);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 120;
            this.label13.Text = "密  码：";
            // 
            // tbStandAloneUser
            // 
            this.tbStandAloneUser.Location = new System.Drawing.Point(139, 37);
            this.tbStandAloneUser.Name = "tbStandAloneUser";
            this.tbStandAloneUser.Size = new System.Drawing.Size(158, 21);
            this.tbStandAloneUser.TabIndex = 113;
            // 
            // tbStandAloneHost
            // 
            this.tbStandAloneHost.Location = new System.Drawing.Point(139, 99);
            this.tbStandAloneHost.Name = "tbStandAloneHost";
            this.tbStandAloneHost.Size = new System.Drawing.Size(158, 21);
            this.tbStandAloneHost.TabIndex = 115;
            // 
            // tbStandAlonePwd
            // 
            this.tbStandAlonePwd.Location = new System.Drawing.Point(139, 68);
            this.tbStandAlonePwd.Name = "tbStandAlonePwd";
            this.tbStandAlonePwd.Size = new System.Drawing.Size(158, 21);
            this.tbStandAlonePwd.TabIndex = 114;
            this.tbStandAlonePwd.UseSystemPasswordChar = true;
            // 
            // IbtAloneDisconnect
            // 
            this.IbtAloneDisconnect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("IbtAloneDisconnect.BackgroundImage")));
            this.IbtAloneDisconnect.Location = new System.Drawing.Point(234, 151);
            this.IbtAloneDisconnect.Margin = new System.Windows.Forms.Padding(0);
            this.IbtAloneDisconnect.Name = "IbtAloneDisconnect";
            this.IbtAloneDisconnect.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.IbtAloneDisconnect.Size = new System.Drawing.Size(60, 24);
            this.IbtAloneDisconnect.TabIndex = 117;
            this.IbtAloneDisconnect.Text = "断开";
            this.IbtAloneDisconnect.UseVisualStyleBackColor = true;
            this.IbtAloneDisconnect.Click += new System.EventHandler(this.IbtAloneDisconnect_Click);
            // 
            // IbtAloneConnection
            // 
            this.IbtAloneConnection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("IbtAloneConnection.BackgroundImage")));
            this.IbtAloneConnection.Location = new System.Drawing.Point(146, 151);
            this.IbtAloneConnection.Margin = new System.Windows.Forms.Padding(0);
            this.IbtAloneConnection.Name = "IbtAloneConnection";
            this.IbtAloneConnection.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.IbtAloneConnection.Size = new System.Drawing.Size(60, 24);
            this.IbtAloneConnection.TabIndex = 116;
            this.IbtAloneConnection.Text = "连接";
            this.IbtAloneConnection.UseVisualStyleBackColor = true;
            this.IbtAloneConnection.Click += new System.EventHandler(this.IbtAloneConnection_Click);
            // 
            // OptConnectWTMControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.Controls.Add(this.lnklbRegisterUser);
            this.Controls.Add(this.IbtAloneDisconnect);
            this.Controls.Add(this.IbtAloneConnection);
            this.Controls.Add(this.CbAllowConnectWTM);
            this.Controls.Add(this.LabAloneStatus);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.tbStandAloneUser);
            this.Controls.Add(this.tbStandAloneHost);
            this.Controls.Add(this.tbStandAlonePwd);
            this.Controls.Add(this.CbAutoMatchWTM);
            this.Controls.Add(this.CbUseUnofficial);
            this.Controls.Add(this.panelMain);
            this.Name = "OptConnectWTMControl";
            this.Size = new System.Drawing.Size(405, 252);
            this.panelMain.ResumeLayout(false);
            this.titlePanel1.ResumeLayout(false);
            this.titlePanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.LinkLabel lnklbRegisterUser;
        private System.Windows.Forms.LinkLabel lnklbVisitTCM;
        private Valdavia.Framework.Business.ImeButton IbtAloneDisconnect;
        private Valdavia.Framework.Business.ImeButton IbtAloneConnection;
        private System.Windows.Forms.CheckBox CbAllowConnectWTM;
        private System.Windows.Forms.CheckBox CbUseUnofficial;
        private System.Windows.Forms.Label LabAloneStatus;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbStandAloneUser;
        private System.Windows.Forms.TextBox tbStandAloneHost;
        private System.Windows.Forms.TextBox tbStandAlonePwd;
        private System.Windows.Forms.CheckBox CbAutoMatchWTM;
        private Valdavia.Framework.Business.TitlePanel titlePanel1;
    }
}
