namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 在呈现句段信息内容的文本框中显示试题翻译等信息委托
    /// </summary>
    /// <param name="text"></param>
    public delegate void DisplayTextDelegate(string text);
}
