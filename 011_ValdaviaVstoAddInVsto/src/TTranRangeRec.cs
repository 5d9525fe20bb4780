namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 翻译引擎的范围记录
    /// </summary>
    public class TTranRangeRec
    {
    }
}
