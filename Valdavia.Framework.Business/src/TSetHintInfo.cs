/*
 * Four flags choosing which hints appear: TCAT sentences, term information, check errors and
 * machine translation.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 提示信息设置
    /// </summary>
    public class TSetHintInfo
    {
        public bool ShowTCATSent;
        public bool ShowTermInfo;
        public bool ShowCheckError;
        public bool ShowMachineTran;
    }
}
