/*
 * Holds one language entry as three strings: an id, a name and a text. The only constructor sets
 * all three at once. Each value can then be read or overwritten separately through its property,
 * with no validation on any setter.
 */
namespace MiteRia
{
    /// <summary>
    /// 微软阅读器【Microsoft语言】类
    /// </summary>
    public class MicrosoftLanguage
    {
        #region 变量

        /// <summary>
        /// 语言Id
        /// </summary>
        private string _languageId = "";
        /// <summary>
        /// 语言中微软名字
        /// </summary>
        private string _languageMicrosoftName = "";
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
            // The id setter stores whatever string it receives, so after construction the id need
            // not be numeric even though it starts from an int.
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
        /// 语言中微软名字
        /// </summary>
        public string LanguageMicrosoftName
        {
            set
            {
                _languageMicrosoftName = value;
            }
            get
            {
                return _languageMicrosoftName;
            }
        }

        /// <summary>
        /// 语种文本
        /// </summary>
        public string LanguageText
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
        /// <param name="newLanguageMicrosoftName">语言中微软名字</param>
        /// <param name="newLanguageText">语种文本</param>
        public MicrosoftLanguage (int newLanguageId,string newLanguageMicrosoftName, string newLanguageText)
        {
            // The integer id is stored as its decimal text, so 7 becomes "7" and all three values
            // share the string type.
            _languageId = newLanguageId.ToString();
            // The constructor overwrites the "" initializers, so a null argument here or on the
            // next line is kept as null.
            _languageMicrosoftName = newLanguageMicrosoftName;
            _languageText = newLanguageText;
        }

        #endregion 构造函数
    }
}
