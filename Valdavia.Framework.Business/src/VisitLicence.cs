/*
 * Checks the product licence through the CheckLicenceForTimes export of CatVisit.dll, which is
 * loaded from the work path when Instance is first read. CheckLicenceForTimes resolves the export
 * and fills four out values. CheckLicence turns the licence type and counts into true or false and
 * shows a message box in every case but one.
 */
using System;
using Valdavia.Framework.Utility;
using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 访问licence
    /// </summary>
    class VisitLicence
    {
        private delegate void TCheckLicenceForTimes(
        out int iLicenceType, out bool IsAvailability, out int AllTimes, out int UsedTimes);
        private  TCheckLicenceForTimes _CheckLicenceForTimes;

        private const string DllName = "CatVisit.dll";

        private int _DllHandle = 0;

        private VisitLicence()
        {
             _DllHandle = DllLoader.LoadLibrary(PubFunction.WorkPath() + DllName);
            if (_DllHandle == 0) PubFunction.TestMsg("CatVisit 模块加载失败");
        }
        private static VisitLicence _VisitLicence;

        public static VisitLicence Instance
        {
            get
            {
                if (_VisitLicence == null) _VisitLicence = new VisitLicence();
                return _VisitLicence;
            }
        }

        public void CheckLicenceForTimes(
         out int iLicenceType, out bool isAvailability, out int allTimes, out int usedTimes)
        {
            // The outputs are zeroed first, so a missing export yields type 0 and not available,
            // which CheckLicence treats as a licence error.
            iLicenceType = 0;
            isAvailability = false;
            allTimes = 0;
            usedTimes =0;

            _CheckLicenceForTimes = (TCheckLicenceForTimes)DllLoader.GetAddress(_DllHandle, "CheckLicenceForTimes", typeof(TCheckLicenceForTimes));
            if (_CheckLicenceForTimes != null)
            {
                _CheckLicenceForTimes(out iLicenceType, out isAvailability, out allTimes, out usedTimes);
            }

        }

        /// <summary>
        /// 检查翻译
        /// </summary>
        /// <returns>真为可用，否则不能用</returns>
        public bool CheckLicence()
        {
            try
            {
                bool bValid = false;
                int  Type = 0, total = 0, used = 0;
                CheckLicenceForTimes(out Type, out bValid, out total, out used);

                // Type 999 passes without a message.
                if (Type == 999)
                {
                    return true;
                }
                else if (Type == 10)
                {
                    // Type 10 is handled as a trial. An unavailable trial shows the expiry message
                    // and returns false; an available one shows the total and used counts, with
                    // labels passed through GetALanguageText, and returns true.
                    if (!bValid)
                    {
                        Msg.ShowMsgBoxBySys("错误提示", "试用版已经到期！请您联系星河服务中心，电话：400-000-0000", MsgType.MsgSuccess, true);
                        return bValid;
                    }
                    else
                    {
                        Msg.ShowMsgBoxBySys("系统提示", MultiLanSwitchMana.GetALanguageText("您正在使用的是TCloud试用版，可用次数：") + total.ToString() + MultiLanSwitchMana.GetALanguageText(" 已用次数：") + used.ToString(), MsgType.MsgWarning, false);
                        return true;
                    }
                }
                else
                {
                    // Every other type, including the 0 from a missing export, shows a licence
                    // error and returns false.
                    Msg.ShowMsgBoxBySys("错误提示", MultiLanSwitchMana.GetALanguageText("Licence错误，请您联系传神服务中心，电话：400-650-1588") + "!", MsgType.MsgAppErr, false);
                    return false;
                }
            }
            catch
            {
                // An exception anywhere above, such as one from the native call, also returns
                // false.
                Msg.ShowMsgBoxBySys("错误提示", MultiLanSwitchMana.GetALanguageText("系统文件校验错误，无法启动") + "!", MsgType.MsgAppErr, false);
                return false;
            }
        }

    }
}
