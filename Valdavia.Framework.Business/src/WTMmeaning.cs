namespace Valdavia.Framework.Business
{
    /// <summary>
    /// WTM词典释义（/api/dict_query.php）
    /// </summary>
    public class WTMmeaning
    {
        /// <summary>
        /// Target holds one translation returned by the dictionary query.
        /// </summary>
        public string Target { get; set; }
    }
}
