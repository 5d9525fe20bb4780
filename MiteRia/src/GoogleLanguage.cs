/*
 * Holds one language entry as three strings (an id, a name and a text), all filled in together by
 * the only constructor. After that, each value can be read or replaced on its own through its
 * property, and none of the setters check what they are given.
 */
namespace MiteRia
{
    /// <summary>
    /// 谷歌阅读器【Google语言】类
    /// </summary>
    public class GoogleLanguage
    {
        #region 变量

        /// <summary>
        /// 语言Id
        /// </summary>
        private string _languageId = "";
        /// <summary>
        /// 语言中谷歌名字
        /// </summary>
        private string _languageGoogleName = "";
        /// <summary>
        /// 语种文本
        /// </summary>
        private string _languageText = "";

        #endregion 变量

        #region 属性

        /// <summary>
        /// 语言Id
        /// </summary>
        public string LanguageId
        {
            // Any string is stored as given, so the id can later hold non-numeric text even though
            // the constructor only takes an int.
            set
            {
                _languageId = value;
            }
            get
            {
                return _languageId;
            }
        }

        /// <summary>
        /// 语言中谷歌名字
        /// </summary>
        public string LanguageGoogleName
        {
            set
            {
                _languageGoogleName = value;
            }
            get
            {
                return _languageGoogleName;
            }
        }

        /// <summary>
        /// 语种文本
        /// </summary>
        public string  LanguageText
        {
            set
            {
                _languageText = value;
            }
            get
            {
                return _languageText;
            }
        }

        #endregion 属性

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="newLanguageId">语言Id</param>
        /// <param name="newLanguageGoogleName">语言中谷歌名字</param>
        /// <param name="newLanguageText">语种文本</param>
        public GoogleLanguage(int newLanguageId, string newLanguageGoogleName, string newLanguageText)
        {
            // The int id is turned into its decimal text, so 12 becomes "12" and the id is kept as
            // a string like the other two values.
            _languageId = newLanguageId.ToString();
            // A null argument is stored as null, because the constructor overwrites the ""
            // initializer, so readers cannot rely on a non-null value.
            _languageGoogleName = newLanguageGoogleName;
            _languageText = newLanguageText;
        }

        #endregion 构造函数
    }
}
