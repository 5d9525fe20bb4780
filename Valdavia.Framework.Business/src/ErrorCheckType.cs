/*
 * Lists the kinds of error check: terms, dates and times, punctuation, and units.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 错误检查类型
    /// </summary>
    public enum ErrorCheckType
    {
        Term,
        DateTime,
        Punctuation,
        Unit
    }
}
