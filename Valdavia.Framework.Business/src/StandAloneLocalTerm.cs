/*
 * A JSON model holding a list of StandAloneLocalMatchTerm under the "Terms" key; the list stays
 * null until it is set or deserialized.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Valdavia.Framework.Business
{
    public class StandAloneLocalTerm
    {
        List<StandAloneLocalMatchTerm> _terms;
        public StandAloneLocalTerm()
        {
            
        }

        [JsonProperty(PropertyName = "Terms")]
        public List<StandAloneLocalMatchTerm> Terms
        {
            get { return _terms; }
            set { _terms = value; }
        }
    }
}
