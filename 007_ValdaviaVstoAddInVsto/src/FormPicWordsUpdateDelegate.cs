using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 选词翻译，更新显示翻译结果窗体的委托
    /// </summary>
    /// <param name="frmPicWords"></param>
    /// <param name="record"></param>
    public delegate void FormPicWordsUpdateDelegate(FrmPicWords frmPicWords, TransRecord record);
}
