namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 语料访问类型（译文来源）
    /// </summary>
    public enum CorporaAccessType
    {
        None,
        /// <summary>
        /// 已翻译
        /// </summary>
        Translated,
        /// <summary>
        /// 用户库
        /// </summary>
        UserCorpus,
        /// <summary>
        /// 机器翻译
        /// </summary>
        MachTranslated,
        /// <summary>
        /// 术语（分域词）
        /// </summary>
        Glossary,
        /// <summary>
        /// 原句
        /// </summary>
        Orignal
    }
}
