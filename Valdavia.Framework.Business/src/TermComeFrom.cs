namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 术语来源
    /// </summary>
    public enum TermComeFrom
    {
        /// <summary>
        /// local is member 0, the default value of this enum.
        /// </summary>
        local,
        wtm,
        Net,
        System,
        other
    }
}
