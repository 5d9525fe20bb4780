/*
 * JSON model for an error reply, read through Newtonsoft.Json opt-in serialization from the result
 * and error keys.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// NetVisit 返回的错误类型
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class NetVisitError
    {
        private bool _result;

        [JsonProperty("result")]
        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Stays null when the reply has no error key.
        /// </summary>
        private string _error;

        [JsonProperty("error")]
        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }
    }
}
