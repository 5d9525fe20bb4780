namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 自动翻译过的工作表记录（AutoTranslateCls.listWorksheetRecord）
    /// </summary>
    public class WorkSheetRecord
    {
    }
}
