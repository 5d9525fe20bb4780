namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 开关值
    /// </summary>
    public enum YesOrNo
    {
        No = 0,
        Yes = 1
    }
}
