using System.Collections.Generic;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// WTM词典查询应答（/api/dict_query.php）
    /// </summary>
    public class WTMmeaningJson
    {
        /// <summary>
        /// The property name must match the response's JSON key to be filled.
        /// </summary>
        public List<WTMmeaning> WTMmeanings { get; set; }
    }
}
