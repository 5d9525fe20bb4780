namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 分句翻译类型
    /// </summary>
    public enum TTransSentMode
    {
        /// <summary>分句翻译（不包括普通文本）</summary>
        tsmSentence = 0,
        /// <summary>选翻</summary>
        tsmSelection = 1,
        /// <summary>整文档</summary>
        tsmDocument = 2
    }
}
