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
        MsgAppErr = 4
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
            MessageBoxIcon msgIcon = MessageBoxIcon.None;
            MessageBoxButtons msgButton = MessageBoxButtons.OK;

            //图标
            if (msgType == MsgType.MsgSuccess)
            {
                msgIcon = MessageBoxIcon.Asterisk;
            }
            else if (msgType == MsgType.MsgInfo)
            {
                msgIcon = MessageBoxIcon.Question;
                msgButton = MessageBoxButtons.YesNoCancel;
            }
            else if (msgType == MsgType.MsgWarning)
            {
                msgIcon = MessageBoxIcon.Exclamation;
            }
            else if (msgType == MsgType.MsgSysErr)
            {
                msgIcon = MessageBoxIcon.Stop;
            }
            else if (msgType == MsgType.MsgAppErr)
            {
                msgIcon = MessageBoxIcon.Stop;
            }

            DialogResult dlgRs = DialogResult.None;
            //ParentForm
            if (SelectTermDataBase.Instance != null && SelectTermDataBase.Instance.Visible)
            {
                dlgRs = MessageBox.Show(SelectTermDataBase.Instance, MultiLanSwitchMana.GetALanguageText(detailMsg), MultiLanSwitchMana.GetALanguageText(Msg), msgButton, msgIcon);
            }
            else if (SelectTermForm.Instance != null && SelectTermForm.Instance.Visible)
            {
                dlgRs = MessageBox.Show(SelectTermForm.Instance, MultiLanSwitchMana.GetALanguageText(detailMsg), MultiLanSwitchMana.GetALanguageText(Msg), msgButton, msgIcon);
            }
            else
                dlgRs = MessageBox.Show(MultiLanSwitchMana.GetALanguageText(detailMsg), MultiLanSwitchMana.GetALanguageText(Msg), msgButton, msgIcon);

            return dlgRs;
        }

    }
}
