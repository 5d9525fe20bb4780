/*
 * Holds one language entry for the Google translation path: a numeric id kept as its decimal
 * string, the name Google uses for the language, and the name shown in the interface. The two
 * names may differ for the same language.
 */
namespace TermAnnotationTool
{
    public class GoogleLanguage
    {
        private string _languageId = "";
        public string LanguageId
        {
            get { return _languageId; }
            set { _languageId = value; }
        }

        private string _languageGoogleName = "";
        /// <summary>
        /// 语言名称，部分语言的Google语言名称和翻译界面语言名称不同。
        /// </summary>
        public string LanguageGoogleName
        {
            get { return _languageGoogleName; }
            set { _languageGoogleName = value; }
        }

        private string _languageText = "";
        /// <summary>
        /// 语言名称，部分语言的Google语言名称和翻译界面语言名称不同。
        /// </summary>
        public string LanguageText
        {
            get { return _languageText; }
            set { _languageText = value; }
        }

        public GoogleLanguage(int newLanguageId, string newLanguageGoogleName, string newLanguageText)
        {
            // The int id is stored as text, so 2052 becomes "2052" and compares as a string
            // afterwards.
            this._languageId = newLanguageId.ToString();
            this._languageGoogleName = newLanguageGoogleName;
            this._languageText = newLanguageText;
        }
    }
}
