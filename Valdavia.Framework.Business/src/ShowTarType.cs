namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 译文显示方式
    /// </summary>
    public enum ShowTarType
    {
        /// <summary>
        /// 只显示TCAT译文
        /// </summary>
        OnlyTcatTran
    }
}
