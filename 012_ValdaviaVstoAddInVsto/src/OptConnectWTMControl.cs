/*
 * Options page for the shared corpus server connection, with all state kept in SysConfig.Instance.
 * LoadOption copies the connection status, the three checkbox settings and the host, user and
 * password into the controls, and SaveOption later writes the checkbox states back and stamps the
 * document config with user and project IDs. The connect button validates the fields, stores the
 * host, then hands the login to subscribers of StandAloneLoginEvent and updates the page from the
 * boolean they return. Disconnect clears the connection flag and session ID, and the two links
 * open configured URLs in a browser.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class OptConnectWTMControl : UserControl
    {
        //单机登陆,用户,密码，服务器地址
        public event StandAloneLoginEventHander<string, string, string, bool> StandAloneLoginEvent;
        public OptConnectWTMControl()
        {
            // Must run before the text assignments below, because the controls are only created
            // inside InitializeComponent.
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
        #region 载入选项

        /// <summary>.
        /// 载入选项.
        /// </summary>
        /// <param name="aDocConfig">
        /// The a doc config.
        /// </param>
        public void LoadOption(DocumentConfig aDocConfig)
        {
            // Connect is disabled while IsConnectedWTM is true, so a second login cannot be
            // started from this page until disconnect re-enables it.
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

            // Settings are stored as integers and only exactly 1 counts as checked, so a stored 2
            // or -1 shows unchecked.
            this.CbAllowConnectWTM.Checked = (SysConfig.Instance.AllowConnectWTM == 1);
            this.CbUseUnofficial.Checked = (SysConfig.Instance.UseUnofficial == 1);
            this.CbAutoMatchWTM.Checked = (SysConfig.Instance.AutoMatchWTM == 1); //自动匹配公共库中的词汇

            this.tbStandAloneHost.Text = SysConfig.Instance.StandAloneWtmHost;
            this.tbStandAloneUser.Text = SysConfig.Instance.StandAloneUser;
            this.tbStandAlonePwd.Text = SysConfig.Instance.StandAlonePassword;

        }

        /// <summary>.
        /// 保存选项.
        /// </summary>
        /// <param name="aDocConfig">
        /// The a doc config.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool SaveOption(DocumentConfig aDocConfig)
        {
            // Writes 1 or 0, the same encoding LoadOption reads back; host, user and password text
            // is not saved by this method.
            SysConfig.Instance.AllowConnectWTM = this.CbAllowConnectWTM.Checked == true ? 1 : 0;
            SysConfig.Instance.UseUnofficial = this.CbUseUnofficial.Checked == true ? 1 : 0;
            SysConfig.Instance.AutoMatchWTM = this.CbAutoMatchWTM.Checked == true ? 1 : 0;

            //记录获取到的用户ID到Doccofigtable
            if (SysConfig.Instance.IsConnectedWTM)
            {
                aDocConfig.UserID = this.tbStandAloneUser.Text.Trim();
                // Example: if the user-name lookup returns abc and the language IDs are 1 and 2,
                // ProjectID becomes ProjectID_abc_1_2.
                aDocConfig.ProjectID = "ProjectID_" + BusinessHelper.GetUserNameFromUserId(aDocConfig.UserID) + "_" + aDocConfig.SrcLanID.ToString() + "_" +
                    aDocConfig.TarLanID.ToString();//ProjectId用用户ID,翻译语言对组合起来

            }
            else
            {
                // Only UserID is cleared when disconnected; a ProjectID set earlier stays on the
                // document config.
                aDocConfig.UserID = string.Empty;
            }
            // Always reports success, since nothing above can reject the input.
            return true;
        }

        #endregion

        #region 单机公用

        /// <summary>
        /// 单机公用连接服务器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IbtAloneConnection_Click(object sender, EventArgs e)        
        {
            // Any exception inside is swallowed by the empty catch, leaving the status label and
            // button as they were.
            try
            {
                //用户，密码
                string aLoginName = this.tbStandAloneUser.Text.Trim();
                string aLoginPwd = this.tbStandAlonePwd.Text.Trim();
            
                // Text is trimmed, so a host of spaces counts as empty; both checks show the same
                // message.
                if (string.IsNullOrEmpty(this.tbStandAloneHost.Text.Trim()))
                {
                    Msg.ShowMsgBoxBySys("系统提示", "用户、密码和服务器地址不能为空！", MsgType.Error, true, this);
                    return;
                }

                if (string.IsNullOrEmpty(aLoginName) || string.IsNullOrEmpty(aLoginPwd))
                {
                    Msg.ShowMsgBoxBySys("系统提示", "用户、密码和服务器地址不能为空！", MsgType.Error, true, this);
                    return;
                }

                // With no subscriber nothing happens: no message and no status change.
                if (this.StandAloneLoginEvent != null)
                {
                    string aChunkTCMUrl = this.tbStandAloneHost.Text.Trim();
                    // Set before the login is attempted, so it holds the new host even when the
                    // login fails.
                    SysConfig.Instance.Tcat2WSUrl = aChunkTCMUrl;//赋值为了VstoAddInFactory中使用
                    // For a multicast delegate C# returns the last handler's result, so only that
                    // one decides success.
                    bool aGetLonginResult = this.StandAloneLoginEvent(aLoginName, aLoginPwd, aChunkTCMUrl);
                    if (aGetLonginResult)
                    {
                        // StandAloneWtmHost changes only after a successful login, unlike
                        // Tcat2WSUrl above.
                        SysConfig.Instance.StandAloneWtmHost = aChunkTCMUrl;
                        this.IbtAloneConnection.Enabled = false;
                        this.LabAloneStatus.Text = MultiLanSwitchMana.GetALanguageText("语料服务器连接成功！");
                    }
                    else
                    {
                        this.LabAloneStatus.Text = MultiLanSwitchMana.GetALanguageText("语料服务器连接失败！");
                        Msg.ShowMsgBoxBySys("系统提示", "用户登陆失败！", MsgType.Error, true, this);

                    }
                }
            }
            catch
            {
            }
        }

        //断开连接
        private void IbtAloneDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                // The sync process is stopped only when AllowStartSync is exactly 1.
                if (SysConfig.Instance.AllowStartSync == 1)
                {
                    PubFunction.KillExe("SyncEngineTPM");
                }


                // Clearing the flag makes later LoadOption and SaveOption calls treat the page as
                // disconnected.
                SysConfig.Instance.IsConnectedWTM = false;
                SysConfig.Instance.WTMsessID = "";
                this.LabAloneStatus.Text = MultiLanSwitchMana.GetALanguageText("语料服务器目前没有连接！");
            }
            catch
            {

            }
            // Outside the try, so connect is re-enabled even if the steps above throw.
            this.IbtAloneConnection.Enabled = true;
        }
        //访问控制台
        private void lnklbVisitTCM_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //使用系统配置的浏览器
            string aUrlStr = SysConfig.Instance.StandAloneVisitWtmUrl;
            // The URL is read at click time, so a changed setting applies without reloading the
            // page.
            BusinessHelper.OpenRegisteredDefaultBrowser(aUrlStr);

        }

        /// <summary>
        /// 用户注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnklbRegisterUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //使用系统配置的浏览器
            string aUrlStr = SysConfig.Instance.StandAloneRegisterUrl;
            BusinessHelper.OpenRegisteredDefaultBrowser(aUrlStr);

        }
        #endregion
    }
}
