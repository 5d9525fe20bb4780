namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 词语类型
    /// </summary>
    public enum WordType
    {
        /// <summary>
        /// None is member 0, the value of an unset WordType.
        /// </summary>
        None,
        Term,
        Machine
    }
}
