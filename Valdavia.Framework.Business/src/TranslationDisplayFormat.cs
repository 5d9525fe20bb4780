namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 译文显示格式
    /// </summary>
    public enum TranslationDisplayFormat
    {
        /// <summary>
        /// 原文译文
        /// </summary>
        OriginalTranslation,
        /// <summary>
        /// 语料优先
        /// </summary>
        CorporaPriority
    }
}
