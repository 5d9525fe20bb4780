/*
 * Deserialized network meanings: a list of parts of speech with their senses, plus their origin in
 * Comefrom.
 */
using System.Collections.Generic;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 网络释义（NetWord.GetWordJson 返回的JSON）
    /// </summary>
    public class NetWordMeaning
    {
        public List<WordMeaning> WordMean { get; set; }
        public string Comefrom { get; set; }
    }
}
