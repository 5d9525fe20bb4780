namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 译文写入单元格的方式
    /// </summary>
    public enum WriteCellMode
    {
        /// <summary>
        /// 替换原文
        /// </summary>
        ReplaceWrite = 0,
        Replace = ReplaceWrite,
        /// <summary>
        /// 原文后追加译文（对照）
        /// </summary>
        CompareWrite = 1,
        Add = CompareWrite
    }
}
