namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 读取原文
    /// </summary>
    /// <param name="sheetID"></param>
    /// <param name="cellAddr"></param>
    /// <param name="srcArr"></param>
    /// <param name="tarArr"></param>
    /// <returns></returns>
    public delegate bool ReadDataEvent(string sheetID, string cellAddr, out string[] srcArr, out string[] tarArr);
}
