/*
 * Holds one sentence-match result as a serializable data object: the source sentence, the sentence
 * it was matched against, a match rate, that match's translation, difference positions, a match
 * type, add time, add user, audit status and an optional MatchSent. Four constructor overloads
 * fill progressively more of these, and any field an overload does not take keeps its field
 * initializer. Values are stored as passed, with no validation, and every property can be
 * reassigned later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Word = Microsoft.Office.Interop.Word;
using System.Diagnostics.CodeAnalysis;
using Valdavia.VstoAddIn.AddInBase;
using System.Reflection.Emit;
using Valdavia.Framework.Utility;
using Newtonsoft.Json;
using System.Web;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Serializing an instance through a formatter that honours this attribute also serializes the
    /// MatchSent and MatchCompareDiff values it holds, so those types must be serializable too or
    /// serialization throws.
    /// </summary>
    [Serializable]
    public class SentenceContrast
    {
        /// <summary>
        /// Null until a constructor or setter supplies them; every constructor assigns these four,
        /// possibly with null.
        /// </summary>
        string _source = null;
        string _matchSentence = null;
        /// <summary>
        /// No range is checked; the rate is kept exactly as the caller gives it.
        /// </summary>
        double _matchRate = 0.0;
        string _matchSentTranslation = null;
        /// <summary>
        /// Plain strings, so no date format or status value is enforced; they start empty rather
        /// than null.
        /// </summary>
        private string _addtime = "";
        private string _adduser = "";
        private string _auditstatus = "";

        /// <summary>
        /// Only the last constructor or the setter fills this; otherwise it stays null.
        /// </summary>
        MatchSent _matchSent;
        public MatchSent MatchSent
        {
            get { return _matchSent; }
            set { _matchSent = value; }
        }

        public string Source
        {
            get
            {
                return this._source;
            }

            set
            {
                this._source = value;
            }
        }

        public string MatchSentence
        {
            get
            {
                return this._matchSentence;
            }

            set
            {
                this._matchSentence = value;
            }
        }

        public double MatchRate
        {
            get
            {
                return this._matchRate;
            }

            set
            {
                this._matchRate = value;
            }
        }

        public string MatchSentTranslation
        {
            get
            {
                return _matchSentTranslation;
            }

            set
            {
                _matchSentTranslation = value;
            }
        }

        /// <summary>
        /// 添加时间
        /// </summary>
        public string Addtime
        {
            get { return _addtime; }
            set { _addtime = value; }
        }
        /// <summary>
        /// 添加人
        /// </summary>
        public string Adduser
        {
            get { return _adduser; }
            set { _adduser = value; }
        }
        /// <summary>
        /// 审批状态
        /// </summary>
        public string Auditstatus
        {
            get { return _auditstatus; }
            set { _auditstatus = value; }
        }

        /// <summary>
        /// Stays None when the object is built through the first two constructors.
        /// </summary>
        TUseTranslate _matchType = TUseTranslate.None;
        public TUseTranslate MatchType
        {
            get { return _matchType; }
            set { _matchType = value; }
        }

        /// <summary>
        /// Starts as an empty list so the first constructor never leaves it null; the other
        /// constructors replace it with the caller's list, which may be null.
        /// </summary>
        List<MatchCompareDiff> _differencePosInfo = new List<MatchCompareDiff>();
        /// <summary>
        /// The getter returns the stored list itself, so adding to it changes this object.
        /// </summary>
        public List<MatchCompareDiff> DifferencePosInfo
        {
            get
            {
                return _differencePosInfo;
            }

            set
            {
                _differencePosInfo = value;
            }
        }

        /// <summary>
        /// Leaves DifferencePosInfo empty, MatchType None and MatchSent null.
        /// </summary>
        public SentenceContrast(string src, string matchSent, double matchRate, string matchSentTarget, string addTime, string addUser, string auditStatus)
        {
            this._source = src;
            this._matchSentence = matchSent;
            this._matchRate = matchRate;
            this._matchSentTranslation = matchSentTarget;
            this._addtime = addTime;
            this._adduser = addUser;
            this._auditstatus = auditStatus;
        }
        /// <summary>
        /// Keeps a reference to the caller's list rather than a copy, so later changes to that list
        /// show here.
        /// </summary>
        public SentenceContrast(string src, string matchSent, double matchRate, string matchSentTarget, List<MatchCompareDiff> differencePosInfo, string addTime, string addUser, string auditStatus)
        {
            this._source = src;
            this._matchSentence = matchSent;
            this._matchRate = matchRate;
            this._matchSentTranslation = matchSentTarget;
            this._differencePosInfo = differencePosInfo;
            this._addtime = addTime;
            this._adduser = addUser;
            this._auditstatus = auditStatus;
        }
        /// <summary>
        /// Sets everything except MatchSent, which stays null.
        /// </summary>
        public SentenceContrast(string src, string matchSent, double matchRate, string matchSentTarget, List<MatchCompareDiff> differencePosInfo, TUseTranslate matchType, string addTime, string addUser, string auditStatus)
        {
            this._source = src;
            this._matchSentence = matchSent;
            this._matchRate = matchRate;
            this._matchSentTranslation = matchSentTarget;
            this._differencePosInfo = differencePosInfo;
            this._matchType = matchType;
            this._addtime = addTime;
            this._adduser = addUser;
            this._auditstatus = auditStatus;
        }

        /// <summary>
        /// The only overload that sets every field, including MatchSent.
        /// </summary>
        public SentenceContrast(string src, string matchSent, double matchRate, string matchSentTarget, List<MatchCompareDiff> differencePosInfo, TUseTranslate matchType, string addTime, string addUser, string auditStatus, MatchSent msent)
        {
            this._source = src;
            this._matchSentence = matchSent;
            this._matchRate = matchRate;
            this._matchSentTranslation = matchSentTarget;
            this._differencePosInfo = differencePosInfo;
            this._matchType = matchType;
            this._addtime = addTime;
            this._adduser = addUser;
            this._auditstatus = auditStatus;
            this._matchSent = msent;
        }
    }

}
