using System.Collections.Generic;
using Valdavia.Framework;
using Valdavia.Framework.Business;

namespace Valdavia.Framework.Business
{
    public struct TTransInfo
    {
        public string TarText;
        public TUseTranslate TarType;
        public double MatchRate;
        public List<MatchTerm> matchTerms;

        /// <summary>
        /// The argument is ignored. default(TTransInfo) leaves TarText and matchTerms null, so
        /// create instances through this constructor.
        /// </summary>
        public TTransInfo(bool bInit)
        {
            TarText = "";
            TarType = TUseTranslate.utMachine;
            MatchRate = 0;
            matchTerms = new List<MatchTerm>();
        }
    }
}
