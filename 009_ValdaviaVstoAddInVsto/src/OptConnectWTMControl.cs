/*
 * Provides an options panel for connecting to a WTM corpus server using a user name, password and
 * host. LoadOption fills the controls from the shared SysConfig.Instance, and SaveOption writes
 * the checkbox flags back and sets the user and project on a DocumentConfig. The Connect button
 * checks the inputs and passes the credentials to whatever handler is subscribed to
 * StandAloneLoginEvent; a true result marks the panel as connected. Disconnect clears the
 * connected flag and session ID in SysConfig. Login state lives in SysConfig, so SaveOption's
 * result depends on whether a connect or disconnect happened first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;
namespace Valdavia.VstoAddIn.Vsto
{
    public class OptConnectWTMControl : UserControl
    {
        /// <summary>
        /// Backing delegate for StandAloneLoginEvent; the Connect click invokes it directly.
        /// </summary>
        private StandAloneLoginEventHander<string, string, string, bool> _standAloneLoginEvent;
        private IContainer components = null;
        private Panel panelMain;
        private LinkLabel lnklbRegisterUser;
        private LinkLabel lnklbVisitTCM;
        private ImeButton IbtAloneDisconnect;
        private ImeButton IbtAloneConnection;
        private CheckBox CbAllowConnectWTM;
        private CheckBox CbUseUnofficial;
        private Label LabAloneStatus;
        private Label label12;
        private Label label21;
        private Label label14;
        private Label label13;
        private TextBox tbStandAloneUser;
        private TextBox tbStandAloneHost;
        private TextBox tbStandAlonePwd;
        private CheckBox CbAutoMatchWTM;
        private TitlePanel titlePanel1;

        /// <summary>
        /// Subscribers take user, password and host and return whether login succeeded.
        /// </summary>
        public event StandAloneLoginEventHander<string, string, string , bool> StandAloneLoginEvent
        {
            // Lock-free add: it reads the current delegate and swaps in the combined one only if
            // the field is unchanged, retrying otherwise, so a concurrent add or remove is not
            // lost. When the field is null, comparand + value is just value.
            add
            {
                StandAloneLoginEventHander<string, string, string, bool> tmpDelegate = _standAloneLoginEvent;
                StandAloneLoginEventHander<string, string, string, bool> comparand;
                do
                {
                    comparand = tmpDelegate;
                    tmpDelegate = System.Threading.Interlocked.CompareExchange(ref _standAloneLoginEvent, comparand + value, comparand);
                }
                while (tmpDelegate != comparand);
            }
            // Same compare-and-swap loop as add; removing the last handler sets the field back to
            // null.
            remove
            {
                StandAloneLoginEventHander<string, string, string, bool> tmpDelegate = _standAloneLoginEvent;
                StandAloneLoginEventHander<string, string, string, bool> comparand;
                do
                {
                    comparand = tmpDelegate;
                    tmpDelegate = System.Threading.Interlocked.CompareExchange(ref _standAloneLoginEvent, comparand - value, comparand);
                }
                while (tmpDelegate != comparand);
            }
        }

        public OptConnectWTMControl()
        {
            // Labels are localized after InitializeComponent, so these texts replace the designer
            // defaults.
            InitializeComponent();
            titlePanel1.Title = MultiLanSwitchMana.GetALanguageText("连接公共库");
            this.IbtAloneDisconnect.Text = MultiLanSwitchMana.GetALanguageText("断开");
            this.IbtAloneConnection.Text = MultiLanSwitchMana.GetALanguageText("连接");
            this.CbAllowConnectWTM.Text = MultiLanSwitchMana.GetALanguageText("记住用户名与密码，启动时自动连接。");
            this.CbAutoMatchWTM.Text = MultiLanSwitchMana.GetALanguageText("翻译窗口自动匹配公共库术语语料");
            this.CbUseUnofficial.Text = MultiLanSwitchMana.GetALanguageText("使用公共库中未审核语料");
            this.LabAloneStatus.Text = MultiLanSwitchMana.GetALanguageText("语料服务器目前没有连接！");
            this.label14.Text = MultiLanSwitchMana.GetALanguageText("服务器地址：");
            this.label13.Text = MultiLanSwitchMana.GetALanguageText("密  码：");
            this.label12.Text = MultiLanSwitchMana.GetALanguageText("用户名：");
        }

        /// <summary>
        /// Reads only SysConfig.Instance; the Connect button is disabled while already connected.
        /// Flags are stored as ints, and only the value 1 shows as checked.
        /// </summary>
        public void LoadOption(DocumentConfig aDocConfig)
        {
            //本地WTM
            if (SysConfig.Instance.IsConnectedWTM)
            {
                this.LabAloneStatus.Text = MultiLanSwitchMana.GetALanguageText("语料服务器连接成功！");
                this.IbtAloneConnection.Enabled = false;
            }
            else
            {
                this.LabAloneStatus.Text = MultiLanSwitchMana.GetALanguageText("语料服务器目前没有连接！");
                this.IbtAloneConnection.Enabled = true;
            }
            this.CbAllowConnectWTM.Checked = SysConfig.Instance.AllowConnectWTM == 1;
            this.CbUseUnofficial.Checked = SysConfig.Instance.UseUnofficial == 1;
            this.CbAutoMatchWTM.Checked = SysConfig.Instance.AutoMatchWTM == 1;
            this.tbStandAloneHost.Text = SysConfig.Instance.StandAloneWtmHost;
            this.tbStandAloneUser.Text = SysConfig.Instance.StandAloneUser;
            this.tbStandAlonePwd.Text = SysConfig.Instance.StandAlonePassword;
        }

        /// <summary>
        /// Always returns true. If a login is active, UserID and a project ID are set; for example,
        /// a user name of "u1" with language IDs 1 and 2 gives "ProjectID_u1_1_2". Otherwise UserID
        /// is cleared and ProjectID is left as it was.
        /// </summary>
        public bool SaveOption(DocumentConfig aDocConfig)
        {
            SysConfig.Instance.AllowConnectWTM = this.CbAllowConnectWTM.Checked ? 1 : 0;
            SysConfig.Instance.UseUnofficial = this.CbUseUnofficial.Checked ? 1 : 0;
            SysConfig.Instance.AutoMatchWTM = this.CbAutoMatchWTM.Checked ? 1 : 0;

            //本地WTM
            if (SysConfig.Instance.IsConnectedWTM)
            {
                aDocConfig.UserID = this.tbStandAloneUser.Text.Trim();
                aDocConfig.ProjectID = "ProjectID_" + BusinessHelper.GetUserNameFromUserId(aDocConfig.UserID) + "_" + aDocConfig.SrcLanID.ToString() + "_" + aDocConfig.TarLanID.ToString();
            }
            else
            {
                aDocConfig.UserID = string.Empty;
            }
            return true;
        }

        /// <summary>
        /// The host is checked before the user and password, and both checks show the same warning.
        /// Nothing happens if no handler has subscribed.
        /// </summary>
        private void IbtAloneConnection_Click(object sender, EventArgs e)
        {
            try
            {
                string standAloneUser = tbStandAloneUser.Text.Trim();
                string standAlonePwd = tbStandAlonePwd.Text.Trim();
                if (string.IsNullOrEmpty(tbStandAloneHost.Text.Trim()))
                {
                    Msg.ShowMsgBoxBySys("系统提示", "用户、密码和服务器地址不能为空！", MsgType.Warning, true, this);
                    return;
                }

                if (string.IsNullOrEmpty(standAloneUser) || string.IsNullOrEmpty(standAlonePwd))
                {
                    Msg.ShowMsgBoxBySys("系统提示", "用户、密码和服务器地址不能为空！", MsgType.Warning, true, this);
                    return;
                }
                if (_standAloneLoginEvent != null)
                {
                    string standAloneHost = tbStandAloneHost.Text.Trim();
                    // Tcat2WSUrl is written before the handler runs and keeps the new host even
                    // when login fails; StandAloneWtmHost is saved only on success.
                    SysConfig.Instance.Tcat2WSUrl = standAloneHost;
                    // With several subscribers, this call returns only the last handler's result.
                    bool isSucceed = _standAloneLoginEvent(standAloneUser, standAlonePwd, standAloneHost);
                    if (isSucceed)
                    {
                        SysConfig.Instance.StandAloneWtmHost = standAloneHost;
                        this.IbtAloneConnection.Enabled = false;
                        this.LabAloneStatus.Text = MultiLanSwitchMana.GetALanguageText("语料服务器连接成功！");
                    }
                    else
                    {
                        this.LabAloneStatus.Text = MultiLanSwitchMana.GetALanguageText("语料服务器连接失败！");
                        Msg.ShowMsgBoxBySys("系统提示", "用户登陆失败！", MsgType.Warning, true, this);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The sync process is stopped only when AllowStartSync is 1. After that, the connected
        /// flag and session ID are reset.
        /// </summary>
        private void IbtAloneDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                if (SysConfig.Instance.AllowStartSync == 1) { PubFunction.KillExe("SyncEngineTPM"); }
                SysConfig.Instance.IsConnectedWTM = false;
                SysConfig.Instance.WTMsessID = "";
                this.LabAloneStatus.Text = MultiLanSwitchMana.GetALanguageText("语料服务器目前没有连接！");
            }
            catch
            {
            }
            // This line sits outside the try, so Connect is re-enabled even if an earlier step
            // throws.
            this.IbtAloneConnection.Enabled = true;
        }

        /// <summary>
        /// Opens the URL held in SysConfig in the default browser; the link text has no effect on
        /// the target.
        /// </summary>
        private void lnklbVisitTCM_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string standAloneVisitWtmUrl = SysConfig.Instance.StandAloneVisitWtmUrl;
            BusinessHelper.OpenRegisteredDefaultBrowser(standAloneVisitWtmUrl);
        }

        private void lnklbRegisterUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string standAloneRegisterUrl = SysConfig.Instance.StandAloneRegisterUrl;
            BusinessHelper.OpenRegisteredDefaultBrowser(standAloneRegisterUrl);
        }

        /// <summary>
        /// Disposes the designer container, then lets the base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. CbUseUnofficial and CbAllowConnectWTM are hidden here, yet LoadOption
        /// and SaveOption still read and write their Checked state. The password box masks its
        /// input with the system password character.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OptConnectWTMControl));
            this.panelMain = new System.Windows.Forms.Panel();
            this.titlePanel1 = new TitlePanel();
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
            this.titlePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.titlePanel1.Controls.Add(this.lnklbVisitTCM);
            this.titlePanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titlePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titlePanel1.Location = new System.Drawing.Point(0, 0);
            this.titlePanel1.Name = "titlePanel1";
            this.titlePanel1.Size = new System.Drawing.Size(405, 252);
            this.titlePanel1.TabIndex = 120;
            this.titlePanel1.Title = "";
            this.titlePanel1.TitleColor = Color.FromArgb(21, 59, 121);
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
            this.lnklbRegisterUser.LinkColor = Color.FromArgb(21, 66, 139);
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
            this.lnklbVisitTCM.LinkColor = Color.FromArgb(21, 66, 139);
            this.lnklbVisitTCM.Location = new System.Drawing.Point(261, 210);
            this.lnklbVisitTCM.Name = "lnklbVisitTCM";
            this.lnklbVisitTCM.Size = new System.Drawing.Size(125, 12);
            this.lnklbVisitTCM.TabIndex = 124;
            this.lnklbVisitTCM.TabStop = true;
            this.lnklbVisitTCM.Text = "访问术语语料管理平台";
            this.lnklbVisitTCM.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnklbVisitTCM_LinkClicked);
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
            this.LabAloneStatus.ForeColor = Color.FromArgb(0, 153, 0);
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
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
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
    }
}
