namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 将句段写入到目标区域的数据库里
    /// </summary>
    /// <param name="src"></param>
    /// <param name="tar"></param>
    public delegate void AppendSentenceDelegate(string src, string tar);
}
