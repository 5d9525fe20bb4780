/*
 * Builds the languages usable for machine translation from Language.LanSrcIDList. Each entry's
 * value is read as a locale number and paired with the language code the Microsoft engine expects,
 * and the list answers lookups by language ID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MiteRia
{
    /// <summary>
    /// 机器翻译语言设置：SupportLan.ini 中的语言及其在微软翻译中的名字
    /// </summary>
    public class LanguageSetting
    {
        private List<MicrosoftLanguage> _microsoftLanguageList = new List<MicrosoftLanguage>();

        public LanguageSetting()
        {
            foreach (TMiniDict item in Language.LanSrcIDList)
            {
                try
                {
                    // The value must be a numeric locale ID, e.g. 2052 for zh-CN; a non-numeric or
                    // unknown value throws, and that entry is skipped.
                    CultureInfo culture = new CultureInfo(Convert.ToInt32(item.Value));
                    string name = culture.TwoLetterISOLanguageName;
                    if (name == "zh")//微软翻译区分简体、繁体中文
                        name = (culture.Name == "zh-CN" || culture.Name == "zh-SG") ? "zh-CHS" : "zh-CHT";
                    _microsoftLanguageList.Add(new MicrosoftLanguage(culture.LCID, name, item.Key));
                }
                catch
                {
                    //不是区域识别码的语言不能机器翻译
                }
            }
        }

        /// <summary>
        /// 语言Id对应的微软名字，不支持的语言返回空串
        /// </summary>
        public string GetMicrosoftName(string languageId)
        {
            // When IDs repeat, the first match wins.
            MicrosoftLanguage lan = _microsoftLanguageList.Find(l => l.LanguageId == languageId);
            return lan == null ? "" : lan.LanguageMicrosoftName;
        }
    }
}
