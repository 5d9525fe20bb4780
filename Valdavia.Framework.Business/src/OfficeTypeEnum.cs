/*
 * Distinguishes legacy binary from newer Word and Excel file formats.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// Office文件类型
    /// </summary>
    public enum OfficeTypeEnum
    {
        Word97_2003,
        Word,
        Excel97_2003,
        Excel
    }
}
