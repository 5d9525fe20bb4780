/*
 * Static helpers for business code. They map a visitor mode to a "tr" or "pr" code, turn an
 * email-style user id into a user name (falling back to an INI setting), launch the browser
 * registered for http with a fallback, remove duplicate term and sentence matches, sort matches by
 * rate, check a file path against the chosen Office extension, and strip control characters from
 * Word text. The methods do not share state; OpenRegisteredDefaultBrowser calls
 * GetDefaultBrowserPath, and DistinctTerms uses the shared MatchTerm1Comparison.
 * StandAloneMatchTermTY is a record of strings mapped to JSON field names.
 */
using System;
using System.Collections.Generic;
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;
using System.Security.Permissions;

using System.IO;
using System.Security.AccessControl;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Data;

namespace Valdavia.Framework.Business
{
    public class BusinessHelper
    {
        public BusinessHelper() { }

        /// <summary>
        /// 根据用户状态获取能做的事情tr,pr
        /// </summary>
        /// <param name="rvm"></param>
        /// <returns></returns>
        public static string GetUserType(RoleVisitorMode rvm)
        {
            // Only PR gives "pr"; TR, UNDEFINE and any other value all fall through to "tr".
            if (rvm == RoleVisitorMode.TR)
            {
                return "tr";
            }
            else if (rvm == RoleVisitorMode.PR)
            {
                return "pr";
            }
            else if (rvm == RoleVisitorMode.UNDEFINE)
            {
                return "tr";
            }
            return "tr";
        }

        /// <summary>
        /// 去除email后缀的文字部分，形成用户名，并将其取出
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static string GetUserNameFromUserId(string userId)
        {
            // A null or empty id is replaced by the StandAloneUser value in the StandAloneDBVisit
            // section of SysConfig.ini, which is read from the folder given by
            // PubFunction.WorkPath().
            if (string.IsNullOrEmpty(userId))
            {
                string iniFile = PubFunction.WorkPath() + "SysConfig.ini";
                IniFile ini = new IniFile(iniFile);
                userId = ini.IniReadValue("StandAloneDBVisit", "StandAloneUser");
            }
            string userName = userId;
            bool isEmailOrNumber = false;
            try
            {
                // The pattern has word boundaries and no anchors, so it matches an email-like run
                // anywhere in the string. It ignores case.
                isEmailOrNumber = Regex.IsMatch(userName, @"\b[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,6}\b", RegexOptions.IgnoreCase);
            }
            catch (ArgumentException ex)
            {
                // Syntax error in the regular expression
            }
            if (isEmailOrNumber)
            {
                if (!string.IsNullOrEmpty(userName))
                {
                    if (userName.IndexOf("@") > -1)
                    {
                        userName = userName.Substring(0, userName.IndexOf("@"));
                    }
                }
            }
            return userName;
        }

        /// <summary>
        /// 打开系统注册表中默认注册的浏览器
        /// </summary>
        public static void OpenRegisteredDefaultBrowser(string webNavigate)
        {
            try
            {
                // If no quoted exe path is found in the registry, an empty string comes back, and
                // the else branch uses IExplore.exe instead.
                string defaultbrowserpath = GetDefaultBrowserPath();
                if (!string.IsNullOrEmpty(defaultbrowserpath))
                {
                    try
                    {
                        Process.Start(defaultbrowserpath, webNavigate);
                    }
                    catch
                    {
                        // Any failure starting the registered browser is retried once with
                        // IExplore.exe. An exception from this retry goes to the outer handlers.
                        Process.Start("IExplore.exe", webNavigate);
                    }
                }
                else
                {
                    Process.Start("IExplore.exe", webNavigate);
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // A Win32Exception from Process.Start means the executable could not be started,
                // so the user gets this message. Other exceptions are only passed to
                // PubFunction.TestMsg.
                Msg.ShowMsgBox("系统检测到没有安装浏览器，使用前请安装一个浏览器！");
            }
            catch (FileNotFoundException ex)
            {
                PubFunction.TestMsg(ex.ToString());
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex.ToString());
            }
        }

        /// <summary>
        /// 获取系统注册表中默认注册的浏览器
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultBrowserPath()
        {
            string defaultbrowser = string.Empty;

            Microsoft.Win32.RegistryKey registrykey = Microsoft.Win32.Registry.CurrentUser;
            if (registrykey != null)
            {
                // Under HKEY_CURRENT_USER, the default value of this key holds the command line
                // used to open http links, so the method only returns a result on Windows.
                string openwithaccept = @"Software\Classes\http\shell\open\command";
                try
                {
                    Microsoft.Win32.RegistryKey registrykeyaccept = registrykey.OpenSubKey(openwithaccept, false);
                    if (registrykeyaccept != null)
                    {
                        object objfileexts = registrykeyaccept.GetValue("");
                        if (objfileexts != null)
                        {
                            defaultbrowser = objfileexts.ToString();

                            // This takes the first double-quoted text ending in "exe". For
                            // example, "\"C:\\Apps\\b.exe\" -- \"%1\"" gives C:\Apps\b.exe.
                            Match m = Regex.Match(defaultbrowser, "\"(.+?exe)\"", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
                            if (m != null && m.Groups[1] != null)
                            {
                                // Regex.Match never returns null, and Groups[1] exists even when
                                // nothing matched. In that case Value is empty, so a command with
                                // no quoted exe yields an empty string.
                                defaultbrowser = m.Groups[1].Value;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    PubFunction.TestMsg(ex.ToString());
                }
            }
            return defaultbrowser;
        }

        /// <summary>
        /// 按添加时间倒序比较匹配术语
        /// </summary>
        private static Comparison<MatchTerm> MatchTerm1Comparison = delegate(MatchTerm m1, MatchTerm m2)
        {
            // The arguments are compared as m2 against m1, so the sort is descending: the newest
            // Addtime comes first.
            return m2.Addtime.CompareTo(m1.Addtime);
        };

        /// <summary>
        /// 去除内容和来源都相同的匹配术语
        /// </summary>
        /// <param name="listMatchTerm"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<MatchTerm> DistinctTerms(List<MatchTerm> listMatchTerm)
        {
            List<MatchTerm> result = new List<MatchTerm>();
            // The sort runs in place, so the caller's list order is changed. Sorting newest first
            // means each group of duplicates keeps its most recently added term.
            listMatchTerm.Sort(MatchTerm1Comparison);
            listMatchTerm.ForEach(delegate(MatchTerm mt)
            {
                // Terms count as duplicates when Source, Target and Username are all equal; the
                // comparison is exact and case-sensitive. Equals is called on the kept term's
                // fields, so these must be non-null.
                MatchTerm term = result.Find(delegate(MatchTerm m) { return m.Source.Equals(mt.Source) && m.Target.Equals(mt.Target) && m.Username.Equals(mt.Username); });
                if (term == null)
                {
                    result.Add(mt);
                }
            });
            return result;
        }

        /// <summary>
        /// 按照来源和结果查重
        /// </summary>
        /// <param name="listMatchSents"></param>
        /// <returns></returns>
        public static List<MatchSent> DistinctSentContrastsBySrcAndTar(List<MatchSent> listMatchSents)
        {
            List<MatchSent> listMatchSentsResult = new List<MatchSent>();

            listMatchSents.ForEach(delegate(MatchSent sent)
            {
                // The input is not sorted and the first occurrence wins, so the result keeps the
                // original order. Source and Target are compared after Trim, so "a " and "a" count
                // as the same.
                MatchSent result = listMatchSentsResult.Find(delegate(MatchSent ms) { return ms.Source.Trim().Equals(sent.Source.Trim()) && ms.Target.Trim().Equals(sent.Target.Trim()); });
                if (result == null)
                {
                    listMatchSentsResult.Add(sent);
                }
            });
            return listMatchSentsResult;
        }

        /// <summary>
        /// 按照匹配率高低排序的ListMatchSent
        /// </summary>
        /// <param name="listMatchSents"></param>
        /// <returns></returns>
        public static List<MatchSent> OrderByMatchRate(List<MatchSent> listMatchSents)
        {
            List<MatchSent> listMatchSentsResult = new List<MatchSent>();
            try
            {
                if (listMatchSents != null && listMatchSents.Count > 0)
                {
                    // The sort is descending by MatchRate and happens in place. The returned list
                    // is the same instance as the input, not a copy.
                    listMatchSents.Sort(delegate(MatchSent ms1, MatchSent ms2)
                    {
                        return ms2.MatchRate.CompareTo(ms1.MatchRate);
                    });
                    // A null or empty input gives a new empty list. If the sort throws, the catch
                    // returns the input list itself, whatever order it is in by then.
                    listMatchSentsResult = (List<MatchSent>)listMatchSents;
                }
            }
            catch (Exception e)
            {
                listMatchSentsResult = listMatchSents;
            }
            return listMatchSentsResult;
        }

        /// <summary>
        /// 校验文件路径格式是否正确
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="officeType"></param>
        /// <returns></returns>
        public static bool ValidateFilePath(string filePath, OfficeTypeEnum officeType)
        {
            bool result = true;
            // These checks run before the pattern. The path must contain at least one backslash
            // and must not start with one. So "report.doc" and "\\share\\a.doc" are both rejected,
            // whatever the type.
            if (string.IsNullOrEmpty(filePath) || filePath.StartsWith(@"\") || filePath.LastIndexOf(@"\") == -1)
            {
                result = false;
            }
            else
            {
                string rex = string.Empty;
                if (officeType == OfficeTypeEnum.Word97_2003)
                {
                    // Each pattern allows an optional drive letter, then path segments without
                    // characters that Windows forbids, then a word-character name. The extension
                    // must exactly match the chosen type. For example, "C:\docs\a.docx" fails for
                    // Word97_2003 because the pattern ends in \.doc$.
                    rex = @"^([a-zA-Z]:)?([\\|/])?([^\\/:*?""<>|]{1,255})?([\\|/][^\\/:*?""<>|]{1,255})*(\\)?(\w)+\.doc$";
                }
                else if (officeType == OfficeTypeEnum.Word)
                {
                    rex = @"^([a-zA-Z]:)?([\\|/])?([^\\/:*?""<>|]{1,255})?([\\|/][^\\/:*?""<>|]{1,255})*(\\)?(\w)+\.docx$";
                }
                else if (officeType == OfficeTypeEnum.Excel97_2003)
                {
                    rex = @"^([a-zA-Z]:)?([\\|/])?([^\\/:*?""<>|]{1,255})?([\\|/][^\\/:*?""<>|]{1,255})*(\\)?(\w)+\.xls$";
                }
                else if (officeType == OfficeTypeEnum.Excel)
                {
                    rex = @"^([a-zA-Z]:)?([\\|/])?([^\\/:*?""<>|]{1,255})?([\\|/][^\\/:*?""<>|]{1,255})*(\\)?(\w)+\.xlsx$";
                }

                // For a type other than these four, rex stays empty. An empty pattern matches any
                // input, so such paths pass once the checks above pass.
                bool success = Regex.IsMatch(filePath, rex, RegexOptions.IgnoreCase);
                result = success;
            }
            return result;
        }

        /// <summary>
        /// 获取去除空字符的原生文本，包含图片
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static string GetClearTextOfIncludingPictures(string src)
        {
            string result = src;
            if (!string.IsNullOrEmpty(result))
            {
                result = result.Trim();
                result = result.Trim((char)0x02);
                // The pair \x01\x15 is removed first, then every other \x01. Any remaining \x15
                // becomes a backtick, and all backticks are then deleted, including those in the
                // original text. For example, "\x02ab\x15c`" becomes "abc".
                result = result.Replace("\x01\x15", "");
                result = result.Replace("\x01", "");
                result = result.Replace('\x15', '`');
                result = result.Replace('\x01', '`');
                result = result.Replace("`", "");
            }
            return result;
        }

        /// <summary>
        /// Trim空白字符
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static string TrimBlanks(string src)
        {
            string result = src;
            if (!string.IsNullOrEmpty(result))
            {
                result = result.Trim();
                // Trim() alone leaves control characters that are not whitespace. The explicit
                // list then strips the given characters from both ends.
                result = result.Trim((char)0x0d, (char)0x0a, (char)0x0b, (char)0x20);
            }
            return result;
        }

        /// <summary>
        /// Trim掉空白字符和图片占位符
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static string TrimBlanksAndPictures(string src)
        {
            string result = src;
            if (!string.IsNullOrEmpty(result))
            {
                result = result.Trim();
                // Adding 0x01 strips picture markers only at the ends. For example, "\x01
                // text\x01" becomes "text", while a \x01 inside the text stays.
                result = result.Trim((char)0x0d, (char)0x0a, (char)0x0b, (char)0x20, (char)0x01);
            }
            return result;
        }

        /// <summary>
        /// 获取Word表格单元格的内容，去除空字符但保留图片
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static string GetClearText(string src)
        {
            string result = src;
            if (!string.IsNullOrEmpty(result))
            {
                // Unlike GetClearTextOfIncludingPictures, \x02 is trimmed before whitespace. This
                // version also removes every "\r\x07" pair and every \x0b, in addition to the
                // \x01, \x15 and backtick handling.
                result = result.Trim((char)0x02);
                result = result.Trim();
                result = result.Replace("\x01\x15", "");
                result = result.Replace("\x01", "");
                result = result.Replace("\r\x07", "");
                result = result.Replace("\x0b", "");
                result = result.Replace('\x15', '`');
                result = result.Replace('\x01', '`');
                result = result.Replace("`", "");
            }
            return result;
        }
    }

    /// <summary>
    /// StandAlone术语数据结构
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class StandAloneMatchTermTY
    {
        /// <summary>
        /// MemberSerialization.OptIn means only the properties marked with JsonProperty are written
        /// or read, under the lowercase names shown. The backing fields themselves are skipped.
        /// </summary>
        private string _source;
        private string _target;
        private string _userId;
        private string _username;
        private string _level;
        /// <summary>
        /// ctime, level and status are all held as plain strings, so any parsing into dates or
        /// numbers is left to the caller.
        /// </summary>
        private string _ctime;
        private string _status;
        public StandAloneMatchTermTY() { }

        [JsonProperty(PropertyName = "source")]
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }
        [JsonProperty(PropertyName = "target")]
        public string Target
        {
            get { return _target; }
            set { _target = value; }
        }
        [JsonProperty(PropertyName = "user_id")]
        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        [JsonProperty(PropertyName = "level")]
        public string Level
        {
            get { return _level; }
            set { _level = value; }
        }
        [JsonProperty(PropertyName = "username")]
        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }
        [JsonProperty(PropertyName = "ctime")]
        public string Ctime
        {
            get { return _ctime; }
            set { _ctime = value; }
        }
        [JsonProperty(PropertyName = "status")]
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
