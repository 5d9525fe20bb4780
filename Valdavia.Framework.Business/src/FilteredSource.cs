/*
 * Records a span of source text: the filtered text, its start index and its length, and optionally
 * a match rate and a corpora access type. EndIdx is computed once, at construction, as start plus
 * length.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 已过滤的源文本
    /// </summary>
    public class FilteredSource
    {
        #region Member
        private string _filteredText;
        private int _startIdx;
        private int _length;
        /// <summary>
        /// Exclusive end of the span; for startIdx 5 and length 3 it is 8. Setting StartIdx or
        /// Length later does not update it.
        /// </summary>
        private int _endIdx;
        private double _matchRate;
        /// <summary>
        /// Starts at None, and both the parameterless and the three-argument constructors leave it
        /// there.
        /// </summary>
        private CorporaAccessType _corporaAccessType = CorporaAccessType.None;
        #endregion

        #region Methods
        public FilteredSource()
        {
            
        }

        /// <summary>
        /// With this overload MatchRate stays 0 and CorporaAccessType stays None.
        /// </summary>
        public FilteredSource(string filteredText, int startIdx, int length)
        {
            this._filteredText = filteredText;
            this._startIdx = startIdx;
            this._length = length;
            this._endIdx = startIdx + length;
        }

        /// <summary>
        /// Uses the same span arithmetic as the three-argument form and adds the match details;
        /// matchRate is stored without any range check.
        /// </summary>
        public FilteredSource(string filteredText, int startIdx, int length, double matchRate, CorporaAccessType corporaAccessType)
        {
            this._filteredText = filteredText;
            this._startIdx = startIdx;
            this._length = length;
            this._endIdx = startIdx + length;
            this._matchRate = matchRate;
            this._corporaAccessType = corporaAccessType;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 长度
        /// </summary>
        public int Length
        {
            get { return _length; }
            set { _length = value; }
        }

        public string FilteredText
        {
            get { return _filteredText; }
            set { _filteredText = value; }
        }

        public int StartIdx
        {
            get { return _startIdx; }
            set { _startIdx = value; }
        }

        public int EndIdx
        {
            get { return _endIdx; }
            set { _endIdx = value; }
        }

        public double MatchRate
        {
            get { return _matchRate; }
            set { _matchRate = value; }
        }

        public CorporaAccessType CorporaAccessType
        {
            get { return _corporaAccessType; }
            set { _corporaAccessType = value; }
        }
        #endregion
    }
}
