/*
 * Holds one interface text: its main-language wording and its translation for the language in
 * LanID. The parameterless constructor leaves all three properties null.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 界面文本：主语言（简体中文）文本及其在某语言下的译文
    /// </summary>
    public class MultiLanguage
    {
        public MultiLanguage() { }

        public MultiLanguage(string lanID, string mainLanguage, string langText)
        {
            LanID = lanID;
            MainLanguage = mainLanguage;
            LangText = langText;
        }

        public string LanID { get; set; }
        public string MainLanguage { get; set; }
        public string LangText { get; set; }
    }
}
