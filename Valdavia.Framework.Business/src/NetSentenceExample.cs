/*
 * Deserialized network examples: a list of source and target sentence pairs, plus their origin in
 * Comefrom.
 */
using System.Collections.Generic;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 网络例句（NetSentence.GetSentenceJson 返回的JSON）
    /// </summary>
    public class NetSentenceExample
    {
        public List<SentenceExample> Examples { get; set; }
        public string Comefrom { get; set; }
    }
}
