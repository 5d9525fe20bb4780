/*
 * One example pair: source sentence in Src, translation in Tar.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 例句
    /// </summary>
    public class SentenceExample
    {
        public string Src { get; set; }
        public string Tar { get; set; }
    }
}
