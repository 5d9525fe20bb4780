/*
 * Holds one translated segment as a value type: target text, match results, audit strings and
 * location data, exposing the source and target text read-only through ITransRecord.
 */
using System.Collections;
using System.Collections.Generic;
using Valdavia.Framework;
using Valdavia.Framework.Business;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// As a struct, assignment copies the fields, but copies still share the same list and
    /// ArrayList objects.
    /// </summary>
    public struct TTransInfo : ITransRecord
    {
        public string TarText;
        public TUseTranslate TarType;
        public double MatchRate;
        public List<MatchTerm> matchTerms;
        public bool Transed;
        public bool IsXmlText;
        public string SrcXmlText;
        public string addTime;
        public string addUser;
        public string auditStatus;
        public string tmtype;
        public int modify;
        public ArrayList locationSentsArrayList;
        public List<MatchSent> matchSents;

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
            Transed = false;
            IsXmlText = false;
            SrcXmlText = "";
            addTime = "";
            addUser = "";
            auditStatus = "";
            tmtype = "";
            modify = 0;
            // Unlike matchTerms, these two collections start null, so callers must check before
            // use.
            locationSentsArrayList = null;
            matchSents = null;
        }

        /// <summary>
        /// Explicit interface members are reachable only through an ITransRecord reference; this
        /// getter returns SrcXmlText whatever IsXmlText holds.
        /// </summary>
        string ITransRecord.SourceText
        {
            get { return SrcXmlText; }
        }

        string ITransRecord.TargetText
        {
            get { return TarText; }
        }
    }
}
