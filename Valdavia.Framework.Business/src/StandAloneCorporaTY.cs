/*
 * Lookup response carrying both the matched sentence pairs and the matched terms.
 */
using System.Collections.Generic;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// StandAlone语料应答
    /// </summary>
    public class StandAloneCorporaTY
    {
        public List<StandAloneMatchSentTY> MatchSents { get; set; }
        public List<StandAloneMatchTermTY> MatchTerms { get; set; }
    }
}
