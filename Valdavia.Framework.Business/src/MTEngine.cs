namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 机器翻译引擎基类
    /// </summary>
    public abstract class MTEngine
    {
        /// <summary>
        /// 翻译文本，失败时Ret为空字符串
        /// </summary>
        public abstract void TranslateText(int srcLanID, int tarLanID, string aTxt, out string Ret);
    }
}
