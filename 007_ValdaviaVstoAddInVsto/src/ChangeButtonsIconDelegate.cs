namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 更改工具条的按钮，如：翻译和停止翻译按钮图标互相替换
    /// </summary>
    /// <param name="fromButtonTitle"></param>
    /// <param name="toButtonTitle"></param>
    /// <param name="bEnable"></param>
    public delegate void ChangeButtonsIconDelegate(string fromButtonTitle, string toButtonTitle, bool bEnable);
}
