/*
 * Settings dialog that copies a DocumentConfig into its controls, writes the edited values back
 * when the save button is clicked, and can log in to a remote service and prepare a background
 * sync process. The save handler and the closing handler both fetch the current config from
 * Globals.ThisAddIn.GetWorkConfig() and do nothing when it is null. Login runs through
 * StandAloneLogin, which stores the session, user, password and connected flag in the shared
 * SysConfig.Instance. MakeTeamWorkParams then writes SyncParamFile.ini in the work path, and
 * StartSyncProcess passes that file to SyncEngineTPM.exe, so the ini must be written before the
 * process is launched.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Valdavia.Framework.Business;
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class FormSetOption : ImeForm, IFrmOptionConfig
    {
        /// <summary>
        /// Builds the designer layout, replaces each designer caption with the text from
        /// MultiLanSwitchMana.GetALanguageText, then attaches the handlers that the designer does
        /// not wire.
        /// </summary>
        public FormSetOption()
        {

            // Must run first, because every control used below is created inside
            // InitializeComponent; touching one earlier throws NullReferenceException.
            InitializeComponent();

            //多语体控件添加
            ckAutoSelect.Text = MultiLanSwitchMana.GetALanguageText("自动选取原文");
            this.btnSaveOption.Text = MultiLanSwitchMana.GetALanguageText("保存设置");
            this.tbTransOption.Text = MultiLanSwitchMana.GetALanguageText("翻译设置");
            this.label10.Text = MultiLanSwitchMana.GetALanguageText("其他设置");
            this.label17.Text = MultiLanSwitchMana.GetALanguageText("翻译模式：");
            this.cbIsAutoBackupFile.Text = MultiLanSwitchMana.GetALanguageText("翻译前备份原稿");
            this.cbIsAutoSearch.Text = MultiLanSwitchMana.GetALanguageText("侧边栏自动搜索翻译");
            this.rbSentTran.Text = MultiLanSwitchMana.GetALanguageText("句翻译模式");
            this.rbParaTran.Text = MultiLanSwitchMana.GetALanguageText("段翻译模式");
            this.label15.Text = MultiLanSwitchMana.GetALanguageText("翻译语料匹配");
            this.lbMatchRate.Text = MultiLanSwitchMana.GetALanguageText("选择匹配率：");
            this.raUseLocal.Text = MultiLanSwitchMana.GetALanguageText("翻译框中仅匹配本地与公共语料库");
            this.raUseMachine.Text = MultiLanSwitchMana.GetALanguageText("如果本地与公共语料库没有匹配，显示机器翻译");
            this.groupBox9.Text = MultiLanSwitchMana.GetALanguageText("·机器翻译引擎");
            this.BtnStartMT.Text = MultiLanSwitchMana.GetALanguageText("启动机器翻译");
            this.rbWorldLingo.Text = MultiLanSwitchMana.GetALanguageText("wordlingo引擎");
            this.rbGoogle.Text = MultiLanSwitchMana.GetALanguageText("Google翻译");
            this.rbYaHoo.Text = MultiLanSwitchMana.GetALanguageText("雅虎翻译");
            this.rbYoudao.Text = MultiLanSwitchMana.GetALanguageText("有道翻译引擎");
            this.tbTeamWork.Text = MultiLanSwitchMana.GetALanguageText("基本设置");
            this.gpLogin.Text = MultiLanSwitchMana.GetALanguageText("·加入新项目");
            this.lbJoinNew.Text = MultiLanSwitchMana.GetALanguageText("参与项目");
            this.label5.Text = MultiLanSwitchMana.GetALanguageText("项目编号：");
            // The designer leaves label4 with empty Text, so this line is its only source of a
            // caption.
            this.label4.Text = MultiLanSwitchMana.GetALanguageText("项目密码：");
            this.lbProjectManager.Text = MultiLanSwitchMana.GetALanguageText("项目管理");
            this.label6.Text = MultiLanSwitchMana.GetALanguageText("当前参与项目：");
            this.groupBox2.Text = MultiLanSwitchMana.GetALanguageText("·已参与项目");
            this.lbJoinOld.Text = MultiLanSwitchMana.GetALanguageText("参与项目");
            this.columnHeader1.Text = MultiLanSwitchMana.GetALanguageText("项目编号");
            this.columnHeader2.Text = MultiLanSwitchMana.GetALanguageText("语种方向");
            this.columnHeader3.Text = MultiLanSwitchMana.GetALanguageText("行业");
            this.lbCallLogin.Text = MultiLanSwitchMana.GetALanguageText("重新登录");
            this.lbUserName.Text = MultiLanSwitchMana.GetALanguageText("张三");
            this.label3.Text = MultiLanSwitchMana.GetALanguageText("当前用户名：");
            this.Text = MultiLanSwitchMana.GetALanguageText("设置属性");

            // These three subscriptions exist only here; removing them drops the key filter, the
            // close check and the login callback without any error.
            numUDMatchRate.KeyPress +=new KeyPressEventHandler(numUDMatchRate_KeyPress);
            this.FormClosing += new FormClosingEventHandler(FormSetOptionNew_FormClosing);
            this.optConnectWTMControl1.StandAloneLoginEvent += optConnectWTMControl1_StandAloneLoginEvent;

        }

        //数字控件只支持输入数字
        void numUDMatchRate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key press is marked handled, so typed characters never reach the box and the
            // value changes only through the spin arrows, in steps of 10 from the minimum of 50.
            e.Handled = true;
        }

        #region 连接词迈独立版本事件

        /// <summary>
        /// 连接词迈独立版窗体登录
        /// </summary>
        /// <param name="user">用户</param>
        /// <param name="pwd">密码</param>
        /// <param name="hosturl">Url</param>
        /// <returns></returns>
        public bool optConnectWTMControl1_StandAloneLoginEvent(string user, string pwd, string hosturl)
        {
            // The login result goes into whatever config GetWorkConfig returns; StandAloneLogin
            // writes UserID, SessionID, Tcat2WSUrl and ProjectID into it.
            var document = Globals.ThisAddIn.GetWorkConfig();
            return StandAloneLogin(user, pwd, ref document);
        }
        #endregion

        private void FormSetOptionNew_FormClosing(object sender, FormClosingEventArgs e)
        {

            var document = Globals.ThisAddIn.GetWorkConfig();
            // With no current config the form closes without asking the language control.
            if (document == null)
            {
                return;
            }
            //判断语言控件能否关闭
            if (!this.optLanguageControl1.CanClose(document))
            {
                // CanClose rejected the document, so the first tab, which holds the language
                // control, is selected and the close is cancelled to let the user correct it.
                this.tabControl1.SelectedIndex = 0;
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Copies the config into the controls. When TransMode or UseTranslate matches neither
        /// branch, the designer defaults stay checked (sentence mode and the machine-translation
        /// option).
        /// </summary>
        public void LoadOption(DocumentConfig aDocConfig)
        {
            this.optLanguageControl1.LoadOption(aDocConfig);
            
            this.cbIsAutoBackupFile.Checked = aDocConfig.IsAutoBackupFile;
            this.cbIsAutoSearch.Checked = SysConfig.Instance.IsAutoSearch;
            if (aDocConfig.TransMode == WdUnits.wdParagraph)
            {
                rbParaTran.Checked = true;
            }
            else if (aDocConfig.TransMode == WdUnits.wdSentence)
            {
                rbSentTran.Checked = true;
            }
            if (aDocConfig.UseTranslate == TUseTranslate.TransM)
            {
                raUseMachine.Checked = true;
            }
            else if (aDocConfig.UseTranslate == TUseTranslate.TransT)
            {
                raUseLocal.Checked = true;
            }
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum; for
            // example, a stored MatchRate of 40 is below the minimum of 50.
            numUDMatchRate.Value = Convert.ToDecimal(aDocConfig.MatchRate);

            if (aDocConfig.TeamWorkBool)
            {
                //隐藏独立部分，在线登录，避免重复登录
                this.optLanguageControl1.Enabled = false;
                // Hiding this control also makes btnSaveOption_Click skip its SaveOption, because
                // that call is gated on Visible.
                this.optConnectWTMControl1.Visible = false;
            }
            else
            {
                //连接词迈行为保存
                this.optConnectWTMControl1.LoadOption(aDocConfig);
            }
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveOption_Click(object sender, EventArgs e)
        {
            // The config is fetched again at save time rather than kept from LoadOption.
            var document = Globals.ThisAddIn.GetWorkConfig();
            if (document == null)
            {
                return;
            }
            // An exception anywhere below skips the remaining writes, but execution still reaches
            // Close.
            try
            {
                //词迈的是否已保存语言语种
                if (!this.optLanguageControl1.SaveOption(document))
                {
                    // A failed language save returns before Close, so the dialog stays open on the
                    // first tab and none of the later settings are written.
                    this.tabControl1.SelectedIndex = 0;
                    return;
                }

                document.IsAutoBackupFile = cbIsAutoBackupFile.Checked;
                //全局
                SysConfig.Instance.IsAutoSearch = cbIsAutoSearch.Checked;

                // If neither radio button is checked, the existing TransMode is kept.
                if (rbParaTran.Checked == true)
                {
                    document.TransMode = WdUnits.wdParagraph;
                }
                else if (rbSentTran.Checked == true)
                {
                    document.TransMode = WdUnits.wdSentence;
                }

                if (raUseMachine.Checked == true)
                {
                    document.UseTranslate = TUseTranslate.TransM;
                }
                else if (raUseLocal.Checked == true)
                {
                    document.UseTranslate = TUseTranslate.TransT;
                }

                //匹配率
                document.MatchRate = Convert.ToInt32(numUDMatchRate.Value);

                //连接词迈行为保存
                if (this.optConnectWTMControl1.Visible)
                {
                    // This runs only when the control is shown, which LoadOption prevents in
                    // team-work mode.
                    this.optConnectWTMControl1.SaveOption(document);
                }

                //启动词迈互动通道
                if (SysConfig.Instance.IsConnectedWTM && SysConfig.Instance.AllowStartSync == 1)
                {
                    // The kill-and-launch work is queued on the thread pool so it does not block
                    // the UI thread. It starts only when a login has set IsConnectedWTM and
                    // AllowStartSync equals 1.
                    ThreadPool.QueueUserWorkItem((obj) => StartSyncProcess());
                }

            }
            catch { }

            // This line is reached after a full save or after an exception. Only the language-save
            // failure path keeps the form open.
            this.Close();
        }

        private void FormSetOption_Shown(object sender, EventArgs e)
        {
        }

        //定义颜色
        private static Color defaultColor = Color.FromArgb(160, 196, 235);

        //控件Panel绘制边框事件
        private void Panel_PaintBorder(object sender, PaintEventArgs e)
        {
            // This Paint handler is shared by panel4, panel6, panel8 and panel12. It draws a
            // 1-pixel solid border in defaultColor on all four sides of the sender's client
            // rectangle, and the cast requires the sender to be a Panel.
            ControlPaint.DrawBorder(e.Graphics, ((Panel)sender).ClientRectangle
                                              , defaultColor, 1, ButtonBorderStyle.Solid
                                              , defaultColor, 1, ButtonBorderStyle.Solid
                                              , defaultColor, 1, ButtonBorderStyle.Solid
                                              , defaultColor, 1, ButtonBorderStyle.Solid);
        }

        #region 绑定独立版参数
        /// <summary>
        /// On success, fills aDoc from the session stored in SysConfig and then writes the sync
        /// ini. On failure, it clears only UserID.
        /// </summary>
        public static bool StandAloneLogin(string user, string pwd, ref DocumentConfig aDoc)
        {
            //登陆
            if (StandAloneLogin(user, pwd))
            {
                aDoc.UserID = user;
                aDoc.SessionID = SysConfig.Instance.WTMsessID;
                aDoc.Tcat2WSUrl = SysConfig.Instance.Tcat2WSUrl;
                // For example, user name "ann" from GetUserNameFromUserId, SrcLanID 1 and TarLanID
                // 2 give "ProjectID_ann_1_2".
                aDoc.ProjectID = "ProjectID_" + BusinessHelper.GetUserNameFromUserId(aDoc.UserID) + "_" + aDoc.SrcLanID.ToString() + "_" + aDoc.TarLanID.ToString();

                //生成参数文件
                MakeTeamWorkParams(aDoc);

                return true;

            }

            aDoc.UserID = String.Empty;

            return false;
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="user">用户</param>
        /// <param name="pwd">密码</param>
        /// <returns>是否登录成功</returns>
        public static bool StandAloneLogin(string user, string pwd)
        {
            try
            {
                // The base URL and login path are joined as plain strings. GetWTMSessionId then
                // appends "&u=…&p=…" to the result.
                var srv = string.Concat(SysConfig.Instance.Tcat2WSUrl, SysConfig.Instance.StandAloneLoginSrvUrl);
                //取SessionID
                var sessionID = GetWTMSessionId(srv, user, pwd);

                // A non-empty token counts as success. The stored values are read later by
                // MakeTeamWorkParams and by the save handler's sync check.
                if (sessionID != null && sessionID.Length > 0)
                {
                    SysConfig.Instance.WTMsessID = sessionID;
                    SysConfig.Instance.StandAloneUser = user;
                    SysConfig.Instance.StandAlonePassword = pwd;
                    SysConfig.Instance.IsConnectedWTM = true;
                    return true;

                }
                // An empty session clears the connection state. An exception instead returns false
                // without touching SysConfig.
                SysConfig.Instance.IsConnectedWTM = false;
                SysConfig.Instance.WTMsessID = "";
                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 根据ＵＲＬ返回ＳＥＳＳＩＯＮＩＤ
        /// </summary>
        /// <param name="srv"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static string GetWTMSessionId(string srv, string user, string pwd)
        {

            // Every failure leaves this empty: network error, bad JSON, Result false, or an empty
            // or null token. The null-token case is caught by the catch block.
            var sessionid = string.Empty;

            try
            {
                // Null user or password becomes empty, and both are escaped with
                // Uri.EscapeDataString, for example "a b" becomes "a%20b".
                var url = string.Format("{0}&u={1}&p={2}", srv, Uri.EscapeDataString(user ?? string.Empty), Uri.EscapeDataString(pwd ?? string.Empty));
                // The logged URL shows the user but replaces the password with ***.
                PubFunction.TestMsg(string.Format("sessionUrl：{0}", string.Format("{0}&u={1}&p=***", srv, user)));
                //取SessionID
                var weberXmlData = HttpWeb.GetWebRequestString(url, 3000);
                PubFunction.TestMsg(string.Format("return Json length：{0}", weberXmlData == null ? 0 : weberXmlData.Length));

                // The response body is parsed as JSON into StandAloneSession, and the token is
                // kept only when Result is true and Token is non-empty.
                var session = Newtonsoft.Json.JsonConvert.DeserializeObject<StandAloneSession>(weberXmlData);

                if (session != null && session.Result && session.Token.Length > 0)
                {
                    sessionid = session.Token;
                }

            }
            catch { }
            return sessionid;
        }


        #endregion

        #region 生成参数文件

        /// <summary>
        /// Gives the document a GUID OwnDocID once, when it is empty, and asks CorporaVisitor for
        /// the task ID. It then writes the TeamWorkParams section of SyncParamFile.ini, the file
        /// that StartSyncProcess hands to SyncEngineTPM.exe.
        /// </summary>
        public static void MakeTeamWorkParams(DocumentConfig aDoc)
        {

            var corporaVisitor = new CorporaVisitor();
            // OwnDocID must not be null, because its Length is read directly.
            if (aDoc.OwnDocID.Length == 0)
            {
                aDoc.OwnDocID = Guid.NewGuid().ToString();
            }
            // This call is outside the try, so its exceptions reach the caller. Failures while
            // writing the ini are swallowed and can leave only some keys written.
            aDoc.TaskID = corporaVisitor.GetTaskID_WTM(aDoc);

            //①生成同步参数文件
            var iniPath = PubFunction.WorkPath() + "SyncParamFile.ini";
            IniFile iniFile;
            try
            {
                // 创建INI文件
                iniFile = new IniFile(iniPath);

                iniFile.IniWriteValue("TeamWorkParams", "ProjectID", aDoc.ProjectID);
                iniFile.IniWriteValue("TeamWorkParams", "OwnDocID", aDoc.OwnDocID);
                iniFile.IniWriteValue("TeamWorkParams", "CurDocName", aDoc.WordDocument.Name);
                iniFile.IniWriteValue("TeamWorkParams", "SrcLanguageID", aDoc.SrcLanID.ToString());
                iniFile.IniWriteValue("TeamWorkParams", "TarLanguageID", aDoc.TarLanID.ToString());
                iniFile.IniWriteValue("TeamWorkParams", "HangYeID", aDoc.HangYeID.ToString());

                // UserID and SessionID come from SysConfig rather than aDoc, so this must follow a
                // successful StandAloneLogin, which sets them.
                iniFile.IniWriteValue("TeamWorkParams", "UserID", SysConfig.Instance.StandAloneUser);
                iniFile.IniWriteValue("TeamWorkParams", "UserType", "TR");
                iniFile.IniWriteValue("TeamWorkParams", "SessionID", SysConfig.Instance.WTMsessID);
                iniFile.IniWriteValue("TeamWorkParams", "TaskID", aDoc.TaskID);

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Paths are built from PubFunction.WorkPath() with no separator added, so both the ini and
        /// the executable are expected to sit directly in that folder.
        /// </summary>
        public static void StartSyncProcess()
        {
            //①启动同步进程，用新的参数文件
            var tempWorkPath = PubFunction.WorkPath();
            var sEngTPMArg = tempWorkPath + "SyncParamFile.ini";
            var sEngTPMPath = tempWorkPath + "SyncEngineTPM.exe";
            //①关闭同步进程
            PubFunction.KillExe("SyncEngineTPM");
            // KillExe on "SyncEngineTPM" runs before ShellExec, so the order is stop, then start
            // with the current ini as the argument.
            PubFunction.ShellExec(sEngTPMPath, sEngTPMArg);

        }

        #endregion

    }
}
