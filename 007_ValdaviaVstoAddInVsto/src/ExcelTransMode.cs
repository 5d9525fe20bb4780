namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Excel翻译方式
    /// </summary>
    public enum ExcelTransMode
    {
        /// <summary>
        /// 原文在隐藏的原表，译文写在同地址的译文表
        /// </summary>
        SrcTgt,
        /// <summary>
        /// 原文在左边一列，译文写在右边一列
        /// </summary>
        Assist
    }
}
