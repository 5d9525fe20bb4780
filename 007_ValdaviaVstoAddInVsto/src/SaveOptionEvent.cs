namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 保存客户参数设置事件
    /// </summary>
    public delegate void SaveOptionEvent();
}
