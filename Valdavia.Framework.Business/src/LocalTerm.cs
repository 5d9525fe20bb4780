using System.Collections.Generic;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 本地术语库 GetTerms 返回的JSON
    /// </summary>
    public class LocalTerm
    {
        public List<MatchTerm> Terms { get; set; }
    }
}
