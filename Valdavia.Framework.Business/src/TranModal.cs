namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 翻译方式
    /// </summary>
    public enum TranModal
    {
        /// <summary>
        /// 按句翻译
        /// </summary>
        SentTran
    }
}
