/*
 * Holds one translation record as public fields and exposes it through ITransRecord. SourceText
 * and TargetText are read-only views over Source and Target. Field initializers give a new record
 * no match by default.
 */
using System.Collections.Generic;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public class TransRecord : Valdavia.Framework.Business.ITransRecord
    {
        public CorporaAccessType CorporaAccessType = CorporaAccessType.None;
        public int Status = 0;
        public string UserName;
        public string AddTime;
        /// <summary>
        /// Source and Target start empty rather than null, so SourceText and TargetText return ""
        /// until they are set.
        /// </summary>
        public string Source = "";
        public string Target = "";
        public int ID;
        public TUseTranslate MatchType = TUseTranslate.None;
        public double MatchRate = 0d;
        /// <summary>
        /// TermArr starts as an empty array so it can be enumerated at once, while ListTerm,
        /// WordArr and both HtmlClean lists stay null until assigned.
        /// </summary>
        public string[] TermArr = new string[] { };
        public List<MatchTerm> ListTerm;
        public string[] WordArr;
        public bool Transed;
        public bool IsHtmlTxt;
        public List<FilteredSource> HtmlCleanSource;
        public List<FilteredSource> HtmlCleanTarget;
        /// <summary>
        /// These priority fields are kept apart from Target, MatchType and MatchRate, and start as
        /// "", None and 0.
        /// </summary>
        public string CorporaPriorityTarget = "";
        public TUseTranslate CorporaPriorityMatchType = TUseTranslate.None;
        public double CorporaPriorityMatchRate = 0d;
        public bool needProtect;
        /// <summary>
        /// Word：公共库匹配句、本地库匹配句、添加时间、添加人、审核状态、术语
        /// </summary>
        public List<MatchSent> matchSents;
        public System.Collections.ArrayList locationSentsArrayList;
        public string addTime = "";
        public string addUser = "";
        public string auditStatus = "";
        public List<MatchTerm> matchTerms;

        private string _RecordId;
        /// <summary>
        /// Passes values straight to _RecordId with no checks, so it stays null until set.
        /// </summary>
        public string RecordId
        {
            get
            {
                return _RecordId;
            }
            set
            {
                _RecordId = value;
            }
        }

        /// <summary>
        /// Source和Text属性相同，是与ITransRecord接口相对应
        /// </summary>
        public string SourceText
        {
            get
            {
                // Reads Source on every call, so later changes to Source show through here.
                return this.Source;
            }
        }

        /// <summary>
        /// Source和Text属性相同，是与ITransRecord接口相对应
        /// </summary>
        public string TargetText
        {
            get
            {
                return this.Target;
            }
        }
    }
}
