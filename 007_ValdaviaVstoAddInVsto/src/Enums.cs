namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 获取Gate返回消息的类型
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// 获取SessionID
        /// </summary>
        GetSessionID = 0,

        /// <summary>
        /// 获取行业分类
        /// </summary>
        GetIndustryList = 1,

        /// <summary>
        /// 获取TaskID
        /// </summary>
        GetTaskID = 2,

        /// <summary>
        /// 登陆
        /// </summary>
        LoginWTM = 3,

        /// <summary>
        /// 获取WTM术语列表
        /// </summary>
        GetWTMCorpora = 4
    }

    /// <summary>
    /// TextBox内容的标记方式
    /// </summary>
    public enum HtmlMarkEnum
    {
        /// <summary>
        /// 关键词
        /// </summary>
        TermHtmlMark = 1,

        /// <summary>
        /// 已翻译句段
        /// </summary>
        TranslateHtmlMark = 2,

        /// <summary>
        /// 未翻译句段
        /// </summary>
        SentenceHtmlMark = 4

    }

    /// <summary>
    /// 工具条命令按钮状态
    /// </summary>
    public enum ButtonStates
    {
        /// <summary>
        /// 命令状态
        /// </summary>
        DOWN,

        /// <summary>
        /// 收回
        /// </summary>
        UP
    }
}
