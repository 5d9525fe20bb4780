/*
 * Two ways of showing messages share the MsgType enum. ShowMsgBoxBySys maps the type to a standard
 * MessageBox icon and button set and can translate the title and body through MultiLanSwitchMana
 * first. The ShowMsgBox overloads route through FrmMsg; the fullest one builds the form itself and
 * always translates both texts. Many alias names map onto seven base values, so every spelling
 * behaves like its base value.
 */
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 消息框
    /// </summary>
    public enum MsgType
    {
        /// <summary>
        /// 数据库执行成功
        /// </summary>
        MsgSuccess = 0,

        /// <summary>
        /// 询问
        /// </summary>
        MsgInfo = 1,

        /// <summary>
        /// 数据库警告
        /// </summary>
        MsgWarning = 2,

        /// <summary>
        /// 操作系统执行结果有错误
        /// </summary>
        MsgSysErr = 3,

        /// <summary>
        /// 程序代码中警告
        /// </summary>
        MsgAppErr = 4,

        /// <summary>
        /// 询问（确定/取消）
        /// </summary>
        QUESTION = 5,

        /// <summary>
        /// 询问（是/否）
        /// </summary>
        YesOrNo = 6,

        /// <summary>
        /// Each alias shares the numeric value of its base member, so MsgType.Error ==
        /// MsgType.MsgAppErr and the branches below treat them the same. ToString on such a value
        /// can return any of the names that share it.
        /// </summary>
        SuccessMsg = MsgSuccess, SUCCESS = MsgSuccess, Ok = MsgSuccess, WT = MsgSuccess,
        Information = MsgSuccess, Infomation = MsgSuccess, Info = MsgSuccess, INFO = MsgSuccess, mtInfo = MsgSuccess,
        YesNoCancel = MsgInfo, Confirm = MsgInfo,
        WarningMsg = MsgWarning, Warning = MsgWarning, WARNING = MsgWarning, Warn = MsgWarning, Warming = MsgWarning,
        Exclamation = MsgWarning, MsgBox_Shield = MsgWarning,
        Exception = MsgSysErr, Forbidden = MsgSysErr,
        ErrorMsg = MsgAppErr, Error = MsgAppErr, ERROR = MsgAppErr, Err = MsgAppErr, MsgBox_Error = MsgAppErr, mtError = MsgAppErr,
        YesNo = QUESTION, OkCancel = QUESTION, MsgBox_Ask_Info = QUESTION,
        Ask = YesOrNo
    }

    public class Msg
    {
        /// <summary>
        /// 消息框
        /// </summary>
        /// <param name="Msg">主题</param>
        /// <param name="detailMsg">明细</param>
        /// <param name="msgType">消息框类型</param>
        /// <returns></returns>
        public static DialogResult ShowMsgBoxBySys(string Msg, string detailMsg, MsgType msgType)
        {
            // Defaults to translating the texts and to no owner window.
            return ShowMsgBoxBySys(Msg, detailMsg, msgType, true, null);
        }

        public static DialogResult ShowMsgBoxBySys(string Msg, string detailMsg, MsgType msgType, bool isTranslate)
        {
            return ShowMsgBoxBySys(Msg, detailMsg, msgType, isTranslate, null);
        }

        /// <summary>
        /// 消息框
        /// </summary>
        /// <param name="Msg">主题</param>
        /// <param name="detailMsg">明细</param>
        /// <param name="msgType">消息框类型</param>
        /// <param name="isTranslate">主题和明细是否要切换成当前界面语言</param>
        /// <param name="owner">父窗体</param>
        /// <returns></returns>
        public static DialogResult ShowMsgBoxBySys(string Msg, string detailMsg, MsgType msgType, bool isTranslate, IWin32Window owner)
        {
            // These defaults (no icon, OK only) apply to any value outside the seven base members,
            // such as an integer cast to MsgType.
            MessageBoxIcon msgIcon = MessageBoxIcon.None;
            MessageBoxButtons msgButton = MessageBoxButtons.OK;

            //图标
            if (msgType == MsgType.MsgSuccess)
            {
                msgIcon = MessageBoxIcon.Asterisk;
            }
            else if (msgType == MsgType.MsgInfo)
            {
                // MsgInfo and its aliases YesNoCancel and Confirm get three buttons, so callers
                // must handle Yes, No and Cancel results.
                msgIcon = MessageBoxIcon.Question;
                msgButton = MessageBoxButtons.YesNoCancel;
            }
            else if (msgType == MsgType.MsgWarning)
            {
                msgIcon = MessageBoxIcon.Exclamation;
            }
            else if (msgType == MsgType.MsgSysErr)
            {
                // System and application errors look the same to the user: both use the Stop icon
                // with OK.
                msgIcon = MessageBoxIcon.Stop;
            }
            else if (msgType == MsgType.MsgAppErr)
            {
                msgIcon = MessageBoxIcon.Stop;
            }
            else if (msgType == MsgType.QUESTION)
            {
                msgIcon = MessageBoxIcon.Question;
                msgButton = MessageBoxButtons.OKCancel;
            }
            else if (msgType == MsgType.YesOrNo)
            {
                msgIcon = MessageBoxIcon.Question;
                msgButton = MessageBoxButtons.YesNo;
            }

            if (isTranslate)
            {
                // Translation runs before the branch below, so the owner and no-owner paths both
                // show translated text. Msg becomes the caption and detailMsg the body.
                Msg = MultiLanSwitchMana.GetALanguageText(Msg);
                detailMsg = MultiLanSwitchMana.GetALanguageText(detailMsg);
            }
            //ParentForm
            if (owner != null)
            {
                // With an owner the box is modal to that window; otherwise it is shown without a
                // parent.
                return MessageBox.Show(owner, detailMsg, Msg, msgButton, msgIcon);
            }
            return MessageBox.Show(detailMsg, Msg, msgButton, msgIcon);
        }

        #region 统一消息框 FrmMsg（确认返回Yes，关闭返回No）

        public static DialogResult ShowMsgBox(string msg)
        {
            return FrmMsg.Show(msg);
        }

        public static DialogResult ShowMsgBox(string msg, string detailMsg)
        {
            return FrmMsg.Show(msg, detailMsg);
        }

        public static DialogResult ShowMsgBox(string msg, string detailMsg, MsgType msgType)
        {
            return FrmMsg.Show(msg, detailMsg, msgType);
        }

        public static DialogResult ShowMsgBox(string msg, string detailMsg, MsgType msgType, ButtonVisible buttonVisible)
        {
            return FrmMsg.Show(msg, detailMsg, msgType, buttonVisible);
        }

        /// <summary>
        /// Unlike ShowMsgBoxBySys, the texts are always translated here. The returned value is
        /// whatever FrmMsg sets as its DialogResult.
        /// </summary>
        public static DialogResult ShowMsgBox(string msg, string detailMsg, MsgType msgType, ButtonVisible buttonVisible, IWin32Window owner)
        {
            FrmMsg frm = new FrmMsg();
            frm.ButtonVisible = buttonVisible;
            frm.Msg = MultiLanSwitchMana.GetALanguageText(msg);
            frm.DetailMsg = MultiLanSwitchMana.GetALanguageText(detailMsg);
            frm.MsgType = msgType;
            return owner == null ? frm.ShowDialog() : frm.ShowDialog(owner);
        }

        /// <summary>
        /// 在指定窗体上提示消息
        /// </summary>
        public static DialogResult ShowMsgBoxTooltip(string msg, string detailMsg, MsgType msgType, ButtonVisible buttonVisible, Form owner)
        {
            // A Form is an IWin32Window, so it is forwarded as the owner and the message is shown
            // modal to that form.
            return ShowMsgBox(msg, detailMsg, msgType, buttonVisible, owner);
        }
        #endregion

    }
}
