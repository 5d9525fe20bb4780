/*
 * Models a JSON payload of matched sentences, matched terms, a result flag and three have-new
 * flags for Newtonsoft.Json. With MemberSerialization.OptIn, only the six properties marked
 * JsonProperty are read or written, under the snake_case keys given. Each property simply reads or
 * writes its private backing field.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 云录入预翻译类型
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Corpora
    {
        /// <summary>
        /// 句子
        /// </summary>
        private List <MatchSent> _matchSents;

        /// <summary>
        /// A key missing on deserialization leaves its property at the field default: null for the
        /// two lists and false for the four flags.
        /// </summary>
        [JsonProperty("match_sentence")]
        public List<MatchSent> MatchSents
        {
            get { return _matchSents; }
            set { _matchSents = value; }
        }

        private List < MatchTerm> _matchTerms;

        [JsonProperty("match_term")]
        public List < MatchTerm> MatchTerms
        {
            get { return _matchTerms; }
            set { _matchTerms = value; }
        }

        private bool _result;

        [JsonProperty("result")]
        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }
        private bool _haveNewTerm;
        [JsonProperty("have_new_term")]
        public bool HaveNewTerm
        {
            get { return _haveNewTerm; }
            set { _haveNewTerm = value; }
        }

        private bool _haveNewCmd;

        [JsonProperty("have_new_cmd")]
        public bool HaveNewCmd
        {
            get { return _haveNewCmd; }
            set { _haveNewCmd = value; }
        }

        private bool _haveNewReply;

        [JsonProperty("have_new_reply")]
        public bool HaveNewReply
        {
            get { return _haveNewReply; }
            set { _haveNewReply = value; }
        }
    }
}
