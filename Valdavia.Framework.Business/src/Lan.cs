/*
 * Pairs a LanguageCode with its display text. The only constructor requires both values, and the
 * setters allow either one to be replaced later.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 语言类
    /// </summary>
    public class Lan
    {
        #region Member
        private string _langText;
        /// <summary>
        /// Kept alongside LangText; nothing here checks that the two values agree.
        /// </summary>
        private LanguageCode _languageCode;
        #endregion

        #region 属性
        /// <summary>
        /// 语言文本
        /// </summary>
        public string LangText
        {
            get { return _langText; }
            set { _langText = value; }
        }
        /// <summary>
        /// 语言代码
        /// </summary>
        public LanguageCode LanguageCode
        {
            get { return _languageCode; }
            set { _languageCode = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// 一个新的 Lan class instance
        /// </summary>
        /// <param name="languageCode">语言代码</param>
        /// <param name="langText">语言文本</param>
        public Lan(LanguageCode languageCode, string langText)
        {
            // Stores both values as given; a null or empty langText is accepted unchanged.
            this._languageCode = languageCode;
            this._langText =langText;
        }
        #endregion
    }
}
