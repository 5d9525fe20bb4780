namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// TbTranslate 的一条记录：工作表的一个单元格中的一个句段
    /// </summary>
    public class Translate
    {
        public string SheetID;
        public string CellAddr;
        public int CellInterNo;
        public string Src;
        public string Tar;
        public double AddTime;
    }
}
