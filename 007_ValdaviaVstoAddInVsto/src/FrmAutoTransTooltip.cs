/*
 * Declares a tooltip form type whose static Instance can be set only from inside the class.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 自动翻译提示窗口。现有代码中没有打开它的地方，Instance 保持为 null；关闭插件时若已打开则关闭。
    /// </summary>
    public class FrmAutoTransTooltip : Valdavia.Framework.Business.ImeForm
    {
        public static FrmAutoTransTooltip Instance { get; private set; }
    }
}
