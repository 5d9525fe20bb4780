using System.Collections.Generic;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 词义：词性和释义
    /// </summary>
    public class WordMeaning
    {
        public string Cixing { get; set; }
        /// <summary>
        /// Meaning is a list, so one entry can carry several senses.
        /// </summary>
        public List<string> Meaning { get; set; }
    }
}
