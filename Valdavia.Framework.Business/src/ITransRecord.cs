/*
 * Exposes a translation record's source text and target text as read-only properties.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 翻译记录
    /// </summary>
    public interface ITransRecord
    {
        string SourceText { get; }
        string TargetText { get; }
    }
}
