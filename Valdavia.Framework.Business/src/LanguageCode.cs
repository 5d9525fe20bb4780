/*
 * Pairs a decimal locale code with a language name, and builds the supported-language list from an
 * ini file in the working path. GetLanguageCodes uses no instance state, so any instance can call
 * it.
 */
using System.Collections.Generic;
using System.IO;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 语言代码（十进制区域识别码）及语言名称
    /// </summary>
    public class LanguageCode
    {
        public LanguageCode() { }

        public LanguageCode(string lanID, string name)
        {
            LanID = lanID;
            Name = name;
        }

        public string LanID { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// 获取所有支持的语言（工作目录下 SupportLan.ini 的“语言名称=代码”行）
        /// </summary>
        public List<LanguageCode> GetLanguageCodes()
        {
            List<LanguageCode> list = new List<LanguageCode>();
            string fileFullName = PubFunction.WorkPath() + "SupportLan.ini";
            // A missing file is not an error and gives an empty list.
            if (!File.Exists(fileFullName))
            {
                return list;
            }
            foreach (string strLine in File.ReadAllLines(fileFullName))
            {
                // The line is split at its first '=', with the name on the left and the code on
                // the right. For example, "English=1033" gives LanID "1033" and Name "English".
                // Lines without '=' (blank lines or section headers) are skipped, parts are not
                // trimmed, and duplicates are kept.
                int indexEqualSign = strLine.IndexOf("=");
                if (indexEqualSign != -1)
                {
                    list.Add(new LanguageCode(strLine.Substring(indexEqualSign + 1), strLine.Substring(0, indexEqualSign)));
                }
            }
            return list;
        }
    }
}
