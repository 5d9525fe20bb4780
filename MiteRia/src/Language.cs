/*
 * Lazily reads the available languages from SupportLan.ini in the application startup folder and
 * exposes them through static properties. The first get of LanSrcIDList or LanTarIDList calls
 * LoadLanguage, which fills both lists at once. Both lists then hold equal but separate key and
 * value pairs. Later gets of either list return the cached lists without reading the file again.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Valdavia.Framework.Business;
using System.IO;

namespace MiteRia
{
    /// <summary>
    /// TSM转换需要所有可用的语言，该类用于读取目前可用的语言
    /// </summary>
    public class Language
    {
        /// <summary>
        /// Created on the first get of LanSet and reused after that.
        /// </summary>
        static LanguageSetting _lanSet = null;
        public static LanguageSetting LanSet
        {
            get
            {
                if (_lanSet == null)
                {
                    _lanSet = new LanguageSetting();
                }
                return _lanSet;
            }
        }

        static ArrayList _LanSrcIDList = null;
        public static ArrayList LanSrcIDList
        {
            get
            {
                if (_LanSrcIDList != null)
                {
                    return _LanSrcIDList;
                }
                // This also rebuilds _LanTarIDList, so the two lists always come from the same
                // read.
                LoadLanguage();
                return _LanSrcIDList;
            }
        }

        static ArrayList _LanTarIDList = null;
        public static ArrayList LanTarIDList
        {
            get
            {
                if (_LanTarIDList != null)
                {
                    return _LanTarIDList;
                }
                LoadLanguage();
                return _LanTarIDList;
            }
        }

        static string _SysPath = null;
        public static string SysPath
        {
            get
            {
                if (_SysPath != null)
                {
                    return _SysPath;
                }
                _SysPath = Application.StartupPath;
                return Application.StartupPath;
            }
        }

        /// <summary>
        /// 获取可用语言列表
        /// </summary>
        private static void LoadLanguage()
        {
            // The lists are created before the file check. If the file is missing, both lists stay
            // empty rather than null, and the file is never read again.
            _LanSrcIDList = new ArrayList();
            _LanTarIDList = new ArrayList();
            string strFile = SysPath + "/SupportLan.ini";
            if (!File.Exists(strFile))
            {
                return;
            }
            string[] strLans = File.ReadAllLines(strFile);
            int iPos = -1;
            foreach (string strLan in strLans)
            {
                // The line is split at the first '=' only. For example, "en=English" gives key
                // "en" and value "English", and "a=b=c" gives key "a" and value "b=c".
                iPos = strLan.IndexOf("=");
                if (iPos == -1)
                {
                    // Lines without '=', such as blank lines, are skipped.
                    continue;
                }
                TMiniDict item = new TMiniDict(strLan.Substring(0, iPos), strLan.Substring(iPos + 1, strLan.Length - iPos - 1));
                _LanSrcIDList.Add(item);
                // A second object with equal contents goes in the target list, so the two lists
                // share no items.
                TMiniDict item2 = new TMiniDict(strLan.Substring(0, iPos), strLan.Substring(iPos + 1, strLan.Length - iPos - 1));
                _LanTarIDList.Add(item2);
            }
        }
    }
}
