namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 辅助翻译时下一单元格的方向
    /// </summary>
    public enum TranslationRunningDirection
    {
        /// <summary>
        /// 纵向向下
        /// </summary>
        Column,
        /// <summary>
        /// 横向向右
        /// </summary>
        Line,
        /// <summary>
        /// 横向向右，到最右列后转到下一行
        /// </summary>
        FlowColumn
    }
}
