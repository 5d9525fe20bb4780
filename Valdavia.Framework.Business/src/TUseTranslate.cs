namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 译文来源（匹配类型），也用作文档的翻译方式设置（按整数保存在文档配置中）。
    /// 同一含义的几个名称取相同的值。
    /// </summary>
    public enum TUseTranslate
    {
        /// <summary>
        /// 无译文（暂无）
        /// </summary>
        utgNo = 0,
        None = utgNo,
        NotUse = utgNo,
        NotRead = utgNo,
        kNone = utgNo,
        /// <summary>
        /// 本地语料库（用户库）
        /// </summary>
        utgLocalCorpora = 1,
        Private = utgLocalCorpora,
        kPerson = utgLocalCorpora,
        UserDB = utgLocalCorpora,
        UseLocalMT = utgLocalCorpora,
        TransT = utgLocalCorpora,
        /// <summary>
        /// WTM共享语料库（公共库）
        /// </summary>
        utgWTM = 2,
        Share = utgWTM,
        kPublic = utgWTM,
        UseBaiduMT = utgWTM,
        /// <summary>
        /// 机器翻译
        /// </summary>
        utgMachine = 3,
        utMachine = utgMachine,
        Machine = utgMachine,
        kMT = utgMachine,
        MachTranslate = utgMachine,
        MachineTrans = utgMachine,
        TransM = utgMachine,
        /// <summary>
        /// 已翻译过的语料（历史记录）
        /// </summary>
        Corpus = 4,
        /// <summary>
        /// 公共库或用户库的已有译文
        /// </summary>
        PubDBorUserDB = 5,
        /// <summary>
        /// 部分匹配
        /// </summary>
        PartialMatch = 6,
        /// <summary>
        /// 分域词转换
        /// </summary>
        SubDomainConvert = 7,
        /// <summary>
        /// 相同句子
        /// </summary>
        SameSentence = 8,
        /// <summary>
        /// 自定义
        /// </summary>
        CustomDict = 9,
        /// <summary>
        /// 整篇翻译
        /// </summary>
        WholeProject = 10,
        tuNA = 11,
        tuSkip = 12,
        tuMTUntranslated = 13
    }
}
