/*
 * Carries a cut-off point as three values kept together: the accumulated original text, the
 * accumulated translation and the FilteredSource matched for it. Nothing here derives one value
 * from another. Callers fill it through the three-argument constructor or through the setters.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// Nopi断点类
    /// </summary>
    public class CutOffPoint
    {
        #region Member
        /// <summary>
        /// 原文累计文本
        /// </summary>
        private string _accumulativeOriginalText;
        /// <summary>
        /// 源文本匹配结果
        /// </summary>
        private FilteredSource _filteredSource;
        /// <summary>
        /// 译文累计文本
        /// </summary>
        private string _accumulativeTranslation;
        #endregion

        /// <summary>
        /// Leaves both texts and FilteredSource null until the properties are set.
        /// </summary>
        public CutOffPoint()
        {
            
        }
        /// <summary>
        /// Stores the arguments as given, without copying or validating them, so a null argument
        /// stays null.
        /// </summary>
        public CutOffPoint(string accumulativeOriginalText, string accumulativeTranslation, FilteredSource filteredSource)
        {
            this._accumulativeOriginalText = accumulativeOriginalText;
            this._accumulativeTranslation = accumulativeTranslation;
            this._filteredSource = filteredSource;
        }

        #region 属性
        public string AccumulativeOriginalText
        {
            get { return _accumulativeOriginalText; }
            set { _accumulativeOriginalText = value; }
        }

        public string AccumulativeTranslation
        {
            get { return _accumulativeTranslation; }
            set { _accumulativeTranslation = value; }
        }

        public FilteredSource FilteredSource
        {
            get { return _filteredSource; }
            set { _filteredSource = value; }
        }

        #endregion


    }
}
