using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 执行翻译委托
    /// </summary>
    public delegate TranslateState AutoTransDelegate();
}
