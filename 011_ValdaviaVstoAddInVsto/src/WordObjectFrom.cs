/*
 * Tells where extracted text came from; ExtractsText sets Word or Table.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 文字所在：正文、表格、批注、文本框、页眉页脚
    /// </summary>
    public enum WordObjectFrom
    {
        Word,
        Table,
        Comment,
        TextBox,
        HeaderFooter
    }
}
