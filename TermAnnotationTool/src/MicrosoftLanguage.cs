/*
 * Holds one language entry for the Microsoft translation path: a numeric id kept as its decimal
 * string, the name Microsoft's service uses for the language, and the name shown in the interface.
 * The two names may differ for the same language.
 */
namespace TermAnnotationTool
{
    public class MicrosoftLanguage
    {
        private string _languageId = "";
        public string LanguageId
        {
            get { return _languageId; }
            set { _languageId = value; }
        }

        private string _languageMicrosoftName = "";
        /// <summary>
        /// 语言名称，部分语言的Microsoft语言名称和翻译界面语言名称不同。
        /// </summary>
        public string LanguageMicrosoftName
        {
            get { return _languageMicrosoftName; }
            set { _languageMicrosoftName = value; }
        }

        private string _languageText = "";
        /// <summary>
        /// 语言名称，部分语言的Microsoft语言名称和翻译界面语言名称不同。
        /// </summary>
        public string LanguageText
        {
            get { return _languageText; }
            set { _languageText = value; }
        }

        public MicrosoftLanguage(int newLanguageId, string newLanguageMicrosoftName, string newLanguageText)
        {
            // The int id is stored as text, so 1033 becomes "1033" and compares as a string
            // afterwards.
            this._languageId = newLanguageId.ToString();
            this._languageMicrosoftName = newLanguageMicrosoftName;
            this._languageText = newLanguageText;
        }
    }
}
