/*
 * Lists the four sources a translation can come from.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 译文的产生方式：预处理（wtLocCAT）、浮动翻译窗口（wtTranslPanel）、translateD/translateE
    /// </summary>
    public enum TransTool
    {
        wtLocCAT,
        wtTranslPanel,
        translateD,
        translateE
    }
}
