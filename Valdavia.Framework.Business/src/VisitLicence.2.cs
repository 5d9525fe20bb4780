/*
 * Queries CatVisit.dll for a licence type, an availability flag and total and used counts, and
 * turns them into an allow or deny decision with a message to the user. The single instance loads
 * the DLL once. CheckLicence calls CheckLicenceForTimes, which resolves the export on each call.
 */
using Valdavia.Framework.Utility;
using System;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// Licence访问
    /// </summary>
    internal class VisitLicence
    {
        #region Api
        private const string DllName="CatVisit.dll";

        /// <summary>
        /// 检查Licence
        /// </summary>
        private delegate void TCheckLicenceForTimes(out Int32 iLicenceType, out Boolean IsAvailability, out Int32 AllTimes, out Int32 UsedTimes);
        private TCheckLicenceForTimes _CheckLicenceForTimes;
        #endregion
        #region Member
        /// <summary>
        /// Is 0 after a failed load. The failure is only logged, and later calls still try to
        /// resolve the export.
        /// </summary>
        private Int32 _DllHandle;
        #endregion
        #region _VisitLicence
        private static VisitLicence _VisitLicence;
        #endregion
        #region 构造
        private VisitLicence()
        {
            _DllHandle = (Int32)DllLoader.LoadLibrary(PubFunction.WorkPath() + DllName);
            if (_DllHandle == 0)
            {
                PubFunction.TestMsg("CatVisit 模块加载失败");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Built through the private constructor on first access; later accesses reuse the same
        /// instance.
        /// </summary>
        public static VisitLicence Instance
        {
            get
            {
                if (_VisitLicence == null)
                    _VisitLicence = new VisitLicence();
                return _VisitLicence;
            }
        }

        /// <summary>
        /// Every out value is preset to 0 or false, so a missing export reports licence type 0,
        /// unavailable, with zero counts.
        /// </summary>
        public void CheckLicenceForTimes(out Int32 iLicenceType, out Boolean isAvailability, out Int32 allTimes, out Int32 usedTimes)
        {
            iLicenceType = 0;
            isAvailability = false;
            allTimes = 0;
            usedTimes = 0;

            _CheckLicenceForTimes = (TCheckLicenceForTimes)DllLoader.GetAddress(_DllHandle, "CheckLicenceForTimes", typeof(TCheckLicenceForTimes));
            if (_CheckLicenceForTimes != null)
            {
                _CheckLicenceForTimes(out iLicenceType, out isAvailability, out allTimes, out usedTimes);
            }
        }

        #region 校验license test
        /// <summary>
        /// Decides from the licence type. Type 999 passes without a message. Type 10 passes with a
        /// warning showing both counts while available, for example 50 total and 12 used, and
        /// otherwise shows an error and fails. Any other type, including 0 from a missing export,
        /// shows an error and fails.
        /// </summary>
        public bool CheckLicence()
        {
            try
            {
                Boolean isAvailability;
                int aLicenceType, allTimes, usedTimes;

                CheckLicenceForTimes(out aLicenceType, out isAvailability, out allTimes, out usedTimes);

                if (aLicenceType == 999)
                {
                    return true;
                }
                else if (aLicenceType == 10)
                {
                    if (!isAvailability)
                    {
                        Msg.ShowMsgBoxBySys("错误提示", "试用版已经到期！请您联系示例服务中心，电话：400-000-0000", MsgType.MsgSuccess, true);
                        return false;
                    }
                    else
                    {
                        Msg.ShowMsgBoxBySys("系统提示", MultiLanSwitchMana.GetALanguageText("您正在使用的是TCloud试用版，可用次数：") + allTimes + MultiLanSwitchMana.GetALanguageText(" 已用次数：") + usedTimes, MsgType.MsgWarning, false);
                        return true;
                    }
                }
                else
                {
                    Msg.ShowMsgBoxBySys("错误提示", MultiLanSwitchMana.GetALanguageText("Licence错误，请您联系传神服务中心，电话：400-650-1588") + "!", MsgType.MsgAppErr, false);
                    return false;
                }
            }
            catch
            {
                // Any exception during the check, including one raised while showing the messages
                // above, shows a startup error and returns false.
                Msg.ShowMsgBoxBySys("错误提示", MultiLanSwitchMana.GetALanguageText("系统文件校验错误，无法启动") + "!", MsgType.MsgAppErr, false);
                return false;
            }
        }
        #endregion

        #endregion
    }
}
