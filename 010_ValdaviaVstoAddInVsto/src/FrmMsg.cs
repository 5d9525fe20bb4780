/*
 * Shows a modal message box with an icon, a short message, a read-only detail box and up to two
 * buttons. Callers use the static Show overloads. These feed one of two ThisShow helpers, which
 * build a form, pass msg and detailMsg through MultiLanSwitchMana.GetALanguageText, set the type
 * and buttons, and block on ShowDialog. When the form loads, it copies Msg and DetailMsg into the
 * controls and picks the icon and title from MsgType. Pressing Confirm returns Yes and pressing
 * Close returns No; the form registers with MultiLanSwitchMana on Load and unregisters on
 * FormClosed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.Framework.Business.Properties;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Valdavia.Framework.Utility;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 统一消息框体界面.
    /// </summary>
    public partial class FrmMsg : Form
    {
        /// <summary>
        /// 提示标题
        /// </summary>
        private const string CONST_TITLE_WARN = "警告消息";
        /// <summary>
        /// 错误标题
        /// </summary>
        private const string CONST_TITLE_ERROR = "错误消息";
        /// <summary>
        /// 一般信息标题
        /// </summary>
        private const string CONST_TITLE_INFO = "提示消息";

        /// <summary>
        /// 消息类型
        /// </summary>
        private MsgType _MsgType = MsgType.WarningMsg;

        /// <summary>
        /// 要显示的消息字符串
        /// </summary>
        private string _Msg = "";
        /// <summary>
        /// 详细的信息
        /// </summary>
        private string _DetailMsg = "";

        /// <summary>
        /// 当前显示的实例
        /// </summary>
        private static FrmMsg _Instance;

        /// <summary>
        /// 按钮展示情况
        /// </summary>
        private ButtonVisible _buttonVisible;

        public FrmMsg()
        {
            InitializeComponent();
            this.btnClose.Text = MultiLanSwitchMana.GetALanguageText("关闭");
            this.btnConfirm.Text = MultiLanSwitchMana.GetALanguageText("确认");
            this.lblDetail.Text = MultiLanSwitchMana.GetALanguageText("详细信息：");
        }


        /// <summary>
        /// 按钮展示情况
        /// </summary>
        public ButtonVisible ButtonVisible
        {
            get { return _buttonVisible; }
            set
            {
                // The setter only hides controls. Any value other than these two leaves both
                // buttons visible. Each button's panel is hidden along with it, so the
                // right-to-left flow panel lays out only the remaining one.
                if (value == ButtonVisible.OnlyConfirmVisible)
                {
                    this.btnClose.Visible = false;
                    this.pnlClose.Visible = false;
                }
                else if (value == ButtonVisible.OnlyCloseVisible)
                {
                    this.btnConfirm.Visible = false;
                    this.pnlConfirm.Visible = false;
                }
                _buttonVisible = value;
            }
        }

        /// <summary>
        /// 要显示消息框的类型
        /// </summary>
        public MsgType MsgType
        {
            get { return _MsgType; }
            set { _MsgType = value; }
        }

        /// <summary>
        /// 要显示的消息字符串
        /// </summary>
        public string Msg
        {
            get { return _Msg; }
            set { _Msg = value; }
        }

        /// <summary>
        /// 详细的信息
        /// </summary>
        public string DetailMsg
        {
            get { return _DetailMsg; }
            set { _DetailMsg = value; }
        }
        private void FrmMsg_Load(object sender, EventArgs e)
        {
            this.lblMsg.Text = Msg;
            // With no detail text, the label shows the application name and the message moves into
            // the detail box. For example, Show("x") passes "" as detail, so lblMsg shows
            // AppConfig.Instance.AppName and txtDetailMsg shows "x".
            if (DetailMsg == null || DetailMsg == String.Empty)
            {
                this.lblMsg.Text = AppConfig.Instance.AppName;
                this.txtDetailMsg.Text = Msg;
            }
            else
            {
                this.txtDetailMsg.Text = DetailMsg;
            }
            // Information and SuccessMsg share the info icon and title, and ErrorMsg and Exception
            // share the error ones. A MsgType outside these five leaves the icon empty and the
            // title unchanged.
            if (this.MsgType == MsgType.Information)
            {
                this.picMsgType.Image = Resources.info;
                this.Text = FrmMsg.CONST_TITLE_INFO;
            }
            else if (this.MsgType == MsgType.SuccessMsg)
            {
                this.picMsgType.Image = Resources.info;
                this.Text = FrmMsg.CONST_TITLE_INFO;
            }
            else if (this.MsgType == MsgType.WarningMsg)
            {
                this.picMsgType.Image = Resources.warning;
                this.Text = FrmMsg.CONST_TITLE_WARN;
            }
            else if (this.MsgType == MsgType.ErrorMsg)
            {
                this.picMsgType.Image = Resources.Error;
                this.Text = FrmMsg.CONST_TITLE_ERROR;
            }
            else if (this.MsgType == MsgType.Exception)
            {
                this.picMsgType.Image = Resources.Error;
                this.Text = FrmMsg.CONST_TITLE_ERROR;
            }

            // Registration happens after all texts are set and is undone in FrmMsg_FormClosed.
            MultiLanSwitchMana.RegistryInstance(this);
        }


        #region 静态显示方法

        /// <summary>
        /// 显示方法
        /// </summary>
        /// <param name="msg">要显示的消息字符串</param>
        /// <param name="detailMsg">详细信息</param>
        /// <param name="msgType">消息类型</param>
        /// <returns>反馈的DialogResult值</returns>
        private static DialogResult ThisShow(string msg, string detailMsg, MsgType msgType)
        {
            // _Instance is set to null after every dialog, so this normally builds a fresh form
            // whose Msg, DetailMsg and ButtonVisible start at their defaults.
            if (_Instance == null)
            {
                _Instance = new FrmMsg();
            }
            _Instance.MsgType = MsgType.WarningMsg;
            _Instance.Msg = MultiLanSwitchMana.GetALanguageText(msg);
            // An empty detailMsg is not assigned, so DetailMsg stays at its default "" and
            // FrmMsg_Load takes the no-detail branch.
            if (detailMsg != String.Empty)
            {
                _Instance.DetailMsg = MultiLanSwitchMana.GetALanguageText(detailMsg);
            }
            // Assigned after Msg and DetailMsg; the icon and title are only read from it later, in
            // FrmMsg_Load.
            _Instance.MsgType = msgType;

            // Blocks until the form closes. The result is Yes or No from the buttons, or whatever
            // the form sets when closed another way.
            DialogResult r = _Instance.ShowDialog();
            _Instance = null;
            return r;
        }

        /// <summary>
        /// 显示方法
        /// </summary>
        /// <param name="msg">要显示的消息字符串</param>
        /// <param name="detailMsg">详细信息</param>
        /// <param name="msgType">消息类型</param>
        /// <param name="buttonVisible">按钮显示情况</param>
        /// <returns>反馈的DialogResult值</returns>
        private static DialogResult ThisShow(string msg, string detailMsg, MsgType msgType, ButtonVisible buttonVisible)
        {
            // Windows Forms on Mono cannot run windows on two threads at once (they share one X connection and the
            // text drawing): asked for on another thread (自动翻译 ends on its worker thread), the message is shown on
            // the thread of the open windows.
            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            // Uses the first open form as the UI-thread target. With no open forms, or when
            // already on that thread, the dialog is shown on the calling thread.
            if (main != null && main.InvokeRequired)
            {
                // Re-enters this same overload on the UI thread and blocks the worker until the
                // user answers; the boxed DialogResult from Invoke is cast back.
                return (DialogResult)main.Invoke(new Func<DialogResult>(() => ThisShow(msg, detailMsg, msgType, buttonVisible)));
            }
            if (_Instance == null)
            {
                _Instance = new FrmMsg();
            }
            _Instance.MsgType = MsgType.WarningMsg;
            // ButtonVisible is set before the dialog loads, so the hidden button never appears.
            _Instance.ButtonVisible = buttonVisible;
            _Instance.Msg = MultiLanSwitchMana.GetALanguageText(msg);
            if (detailMsg != String.Empty)
            {
                _Instance.DetailMsg = MultiLanSwitchMana.GetALanguageText(detailMsg);
            }
            _Instance.MsgType = msgType;

            DialogResult r = _Instance.ShowDialog();
            _Instance = null;
            return r;
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="msg">要显示的消息字符串</param>
        /// <returns>反馈的DialogResult值</returns>
        public static DialogResult Show(string msg)
        {
            // The single-argument form is the only three-parameter default that shows just the
            // Confirm button.
            return ThisShow(msg, "", MsgType.WarningMsg, ButtonVisible.OnlyConfirmVisible);
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="msg">要显示的消息字符串</param>
        /// <param name="msgType">消息类型</param>
        /// <returns>反馈的DialogResult值</returns>
        public static DialogResult Show(string msg, MsgType msgType)
        {
            //消息
            return ThisShow(msg, "", msgType);
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="msg">要显示的消息字符串</param>
        /// <param name="detailMsg">详细信息</param>
        /// <returns>反馈的DialogResult值</returns>
        public static DialogResult Show(string msg, string detailMsg)
        {
            // Also leaves both buttons visible, with the warning icon.
            return ThisShow(msg, detailMsg, MsgType.WarningMsg);
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="msg">要显示的消息字符串</param>
        /// <param name="detailMsg">详细信息</param>
        /// <param name="msgType">消息类型</param>
        /// <returns>反馈的DialogResult值</returns>
        public static DialogResult Show(string msg, string detailMsg, MsgType msgType)
        {
            return ThisShow(msg, detailMsg, msgType);
        }

        /// <summary>
        /// 显示可配置按钮情况
        /// </summary>
        /// <param name="msg">要显示的消息字符串</param>
        /// <param name="buttonVisible">按钮显示情况</param>
        /// <returns>反馈的DialogResult值</returns>
        public static DialogResult Show(string msg, ButtonVisible buttonVisible)
        {
            // From here on, each overload passes an explicit buttonVisible and so goes through the
            // thread-marshalling ThisShow.
            return ThisShow(msg, "", MsgType.WarningMsg, buttonVisible);
        }

        /// <summary>
        /// 显示可配置按钮情况
        /// </summary>
        /// <param name="msg">要显示的消息字符串</param>
        /// <param name="msgType">消息类型</param>
        /// <param name="buttonVisible">按钮显示情况</param>
        /// <returns>反馈的DialogResult值</returns>
        public static DialogResult Show(string msg, MsgType msgType, ButtonVisible buttonVisible)
        {
            return ThisShow(msg, "", msgType, buttonVisible);
        }

        /// <summary>
        /// 显示可配置按钮情况
        /// </summary>
        /// <param name="msg">要显示的消息字符串</param>
        /// <param name="detailMsg">详细信息</param>
        /// <param name="buttonVisible">按钮显示情况</param>
        /// <returns>反馈的DialogResult值</returns>
        public static DialogResult Show(string msg, string detailMsg, ButtonVisible buttonVisible)
        {
            return ThisShow(msg, detailMsg, MsgType.WarningMsg, buttonVisible);
        }

        /// <summary>
        /// 显示可配置按钮情况
        /// </summary>
        /// <param name="msg">要显示的消息字符串</param>
        /// <param name="detailMsg">详细信息</param>
        /// <param name="msgType">消息类型</param>
        /// <param name="buttonVisible">按钮显示情况</param>
        /// <returns>反馈的DialogResult值</returns>
        public static DialogResult Show(string msg, string detailMsg,MsgType msgType, ButtonVisible buttonVisible)
        {
            return ThisShow(msg, detailMsg, msgType, buttonVisible);
        }
        #endregion

        private void FrmMsg_Shown(object sender, EventArgs e)
        {
            // Raises the dialog again once it is displayed, so it appears above other windows even
            // though TopMost is already set in InitializeComponent.
            this.BringToFront();
            TopMost = true;
        }

        #region 事件定义

        /// <summary>
        /// 确认按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Yes is what the static Show methods return to the caller for Confirm.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.Close();
        }
        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // No lets callers tell the Close button apart from Confirm.
            this.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }

        private void FrmMsg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Pairs with the RegistryInstance call in FrmMsg_Load, whichever way the form was
            // closed.
            MultiLanSwitchMana.UnRegistryInstance(this);
        }
        #endregion

    }
}
