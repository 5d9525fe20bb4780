namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 将原文写入到译文编辑区域委托
    /// </summary>
    /// <param name="sCellText"></param>
    public delegate void WriteCellTextDelegate(string sCellText);
}
