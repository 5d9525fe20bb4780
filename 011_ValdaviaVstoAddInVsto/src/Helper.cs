/*
 * Static and instance utilities for the translation add-in: character-width counting and
 * width-based truncation of names, cell-address and date conversions, default-browser launching,
 * file reading, and processing of matched sentence pairs (de-duplication, ordering, whole-word
 * containment tests). Width logic counts a character as two units when it is wide. Wide is judged
 * either by the system default encoding or by a code point above 0xFF, and the ReName overloads
 * build on GetTextLength and GetTextString to fit names into a fixed width. The ListToDataTable
 * overloads turn result lists into tables for display. IsAllTransChars checks whether anything is
 * left once digits, punctuation, symbols and whitespace are blanked.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Valdavia.Framework.Core;
using System.Text; using Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    public class Helper
    {
        public Helper()
        {    
        }
        #region
        /// <summary>
        /// 转换日期
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static double ConvertTimeToFloat(DateTime dt)
        {
            // One tick is 100 nanoseconds, so dividing by 10,000 gives milliseconds since the
            // start of DateTime's range; one second (10,000,000 ticks) becomes 1000.
            return dt.Ticks / 10000d;
        }
        public static void CodeSiteMsg(string msg, long value)
        {
        }
        public static void CodeSiteMsg(string msg, int value)
        {
        }
        public static void CodeSiteMsg(string msg, string value)
        {
        }
        public static void CodeSiteMsg(string msg)
        {
        }


        /// <summary>
        /// 获取点击编辑和拆分按钮获取表格选定的行数
        /// </summary>
        /// <param name="aCapitalLetter"></param>
        /// <returns></returns>
        public static int GetRowIndexFrom(char aCapitalLetter)
        {
            int ret = -1;
            // Maps 'A'..'Z' to 1..26. For 'C': 67 plus 97 minus 65 gives 99, and minus 96 gives 3.
            // Lowercase or any other character throws.
            if (aCapitalLetter >= 'A' && aCapitalLetter <= 'Z')
            {
                ret = (int)aCapitalLetter + 'a' - 'A';
                ret -= 96;
            }
            else
            {
                throw new Exception(aCapitalLetter.ToString() +MultiLanSwitchMana.GetALanguageText("不在A-Z的字母范围内！"));
            }
            return ret;
        }
       
        /// <summary>
        /// 转换单元格数据
        /// </summary>
        /// <param name="cellAddr"></param>
        /// <returns></returns>
        public static int[] ConvertCellAddr(string cellAddr)
        {
            int[] ret = new int[2];
            // Returns {number, column}: the digits after the first character go to index 0 and the
            // letter's 1-based index goes to index 1, so "B12" gives {12, 2}. A null or empty
            // address gives {0, 0}. A non-letter first character leaves index 1 at 0 but is still
            // skipped, so "312" gives {12, 0}. A lowercase letter throws in GetRowIndexFrom, and a
            // missing or non-numeric tail makes Convert.ToInt32 throw.
            if (!string.IsNullOrEmpty(cellAddr))
            {
                if (char.IsLetter(cellAddr[0]))
                {
                    ret[1] = GetRowIndexFrom(cellAddr[0]);
                }
                ret[0] = Convert.ToInt32(cellAddr.Substring(1));
            }
            return ret;
        }
        /// <summary>
        /// 过滤标点
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string FilterPunctuation(string source)
        {
            // Only trims leading and trailing whitespace; punctuation is kept.
            return source.Trim();//去掉文本前后的空格等字符
        }

        /// <summary>
        /// 匹配路径
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string IsMatchForFilePath(string text)
        {
            bool Result = false;
            try
            {
                // Forward slashes become backslashes, and each segment is upper-cased and tested
                // against XM followed by one or more digits. The first match is returned in its
                // original case, so "d:/work/xm12/a.docx" yields "xm12". No match, or a null text
                // whose exception is caught, yields null.
                text = text.Replace("/", @"\");
                string[] arrTextSplit = text.Split(new char[] { '\\' });
                Regex regex = null;
                regex = new Regex(@"^XM[0-9]+$");
                for (int i = 0; i < arrTextSplit.Length; i++)
                {
                    Result = regex.IsMatch(arrTextSplit[i].ToString().ToUpper());
                    if (Result)
                    {
                        return arrTextSplit[i];
                    }
                }
            }
            catch
            {
            }
            return null;
        }
        #endregion

        #region
        /// <summary>
        /// 获取字符串长度
        /// </summary>
        /// <param name="Text"></param>
        /// <returns></returns>
        public int GetTextLength(string Text)
        {
            int wordLength = 0;
            for (int index = 0; index < Text.Length; index++)
            {
                // Each character counts 2 when the system default encoding needs more than one
                // byte for it, otherwise 1; under a double-byte code page "a中" measures 3.
                byte[] byteText = System.Text.Encoding.Default.GetBytes(Text.Substring(index, 1));
                if (byteText.Length > 1)
                {
                    wordLength += 2;
                }
                else
                {
                    wordLength += 1;
                }
            }
            return wordLength;
        }

        /// <summary>
        /// 获取可截取长度最长的文本字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public string GetTextString(string str, int len)
        {
            string result = string.Empty;
            int exactLength = System.Text.Encoding.Default.GetByteCount(str);
            int wordLength = str.Length;
            int validIndex = 0;
            int validLength = 0;
            // Text that fits in len bytes under the default encoding is returned whole. Otherwise
            // characters are counted again, 2 for code points above 0xFF and 1 for the rest. The
            // cut falls before the character that would pass len, or after the one that reaches it
            // exactly. For "ab中文" with len 3 the count runs 1, 2, then 4, so the result is "ab".
            // If the loop never reaches len, validLength stays 0 and the result is empty.
            if (exactLength > len)
            {
                for (int index = 0; index < wordLength; index++)
                {
                    if (Convert.ToInt32(str.ToCharArray()[index]) > 0xff) //中文
                    {
                        validIndex += 2;
                    }
                    else //英文
                    {
                        validIndex += 1;
                    }
                    if (validIndex > len)
                    {
                        validLength = index;
                        break;
                    }
                    else if (validIndex == len)
                    {
                        validLength = index + 1;
                        break;
                    }
                }
                if (validLength >= 0)
                {
                    result = str.Substring(0, validLength);
                }
            }
            else
            {
                result = str;
            }
            return result;
        }

        /// <summary>
        /// 重命名文件名称
        /// </summary>
        /// <param name="srcName"></param>
        /// <returns></returns>
        public string ReName(string srcName)
        {
            string newName = string.Empty;
            string validTail = string.Empty;
            // The last four digits of the current tick count form a varying suffix. Names under 27
            // width units are kept. Otherwise the source is cut to 23 units and the suffix is
            // added, so a 30-letter ASCII name becomes its first 23 letters plus 4 digits.
            string tailReplace = DateTime.Now.Ticks.ToString();
            if (tailReplace.Length >= 4)
            {
                validTail = tailReplace.Substring(tailReplace.Length - 4, 4);//23位+4位=27位 
            }
            string afterName = srcName + validTail;
            //小于 27位
            if (GetTextLength(afterName) < 27)
            {
                newName = afterName;
            }
            else//截取
            {
                int validLength = 27 - validTail.Length;
                newName = GetTextString(srcName, validLength) + validTail;
            }

            return newName;
        }

        public static string HtmlDecode(string tarStr)
        {
            // Null or empty input is returned unchanged, and any decoding exception returns an
            // empty string. After decoding, "</ " is closed up to "</".
            if (tarStr == null || tarStr.Length == 0)
                return tarStr;
            try
            {
                string result = System.Web.HttpUtility.HtmlDecode(tarStr);
                result = result.Replace("</ ", "</");
                return result;
            }
            catch
            {
                return "";
            }
        }
        private string ReName(string srcName, string tailReplace, string obligateCharsLong)
        {
            string newName = string.Empty;
            string afterName = srcName + tailReplace;
            // Same scheme as the public ReName, with a budget of 31 units minus the width of
            // obligateCharsLong and a suffix supplied by the caller. With obligateCharsLong "abc",
            // 28 units remain, so a 4-character suffix leaves the source cut to 24 units.
            int obligateValidLength = GetTextLength(obligateCharsLong);
            if (GetTextLength(afterName) < 31 - obligateValidLength)//小于 27位
            {
                newName = afterName;
            }
            else//截取
            {
                int validLength = 31 - obligateValidLength - tailReplace.Length;
                newName = GetTextString(srcName, validLength) + tailReplace;
            }
            return newName;
        }



        //时间整数转日期格式  
        public static  DateTime ConvertIntDateTime(double d)
        {
            DateTime time = DateTime.MinValue;
            try
            {
                // d is taken as seconds after the Unix epoch, with the epoch first passed through
                // ToLocalTime. Values that overflow DateTime are caught, and DateTime.MinValue is
                // returned.
                time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(d);
            }
            catch { }
            return time;
        }

        /// <summary>
        /// 是否是中文字符
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool IsChinese(char c)
        {
            // Only the range U+4E00 to U+9FA5 counts; CJK punctuation and full-width forms return
            // false.
            return c >= 0x4e00 && c <= 0x9fa5;
        }

        /// <summary>
        /// 是否是中文字符
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool IsChinese2(char c)
        {
            // Returns true for any character the system default encoding stores in more than one
            // byte. The result therefore depends on the machine's code page and is not limited to
            // Chinese.
            byte[] byteStr = System.Text.Encoding.Default.GetBytes(c.ToString());
            if (byteStr.Length > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获得字符串的字节长度（中文算用两个字节）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public int getLengthb(string str)
        {
            return System.Text.Encoding.Default.GetByteCount(str);
        }

        /// <summary>
        /// 按字节截取字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="startidx"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public string getStrLenB(string str, int startidx, int len)
        {
            int totallen = getLengthb(str);
            // startidx and len are in width units: 2 for a character IsChinese2 reports as
            // multi-byte, 1 otherwise. Collection starts at the first character whose offset is at
            // least startidx and stops once the collected width reaches len, and a wide character
            // that crosses the limit is kept. With "ab中c", startidx 1 and len 2, 'b' adds 1 and
            // '中' brings the width to 3, so the result is "b中". A startidx at or past the total
            // byte length returns "".
            if (startidx + 1 > totallen)
                return "";
            int curidx = 0;
            int curlen = 0;
            int unit = 0;
            bool startmove = false;
            string retstr = "";
            for (int i = 0; i < str.Length; i++)
            {
                char curchar = str[i];
                if (curidx >= startidx)
                {
                    retstr += curchar;
                    startmove = true;
                }
                if (IsChinese2(curchar))
                    unit = 2;
                else
                    unit = 1;
                curidx += unit;
                if (startmove)
                {
                    curlen += unit;
                    if (curlen + 1 > len)
                        break;
                }
            }
            return retstr;
        }

        /// <summary>
        /// 使用系统默认的浏览器打开对应的输入路径，如果获取不到默认浏览器，则用IE打开
        /// @param webNavigate：需要打开的路径
        /// </summary>
        public static void OpenRegisteredDefaultBrowser(string webNavigate)
        {
            try
            {
                // The registered browser is tried first, and if starting it throws, the URL goes
                // to IExplore.exe. A Win32Exception from that last attempt shows a message that no
                // browser is installed; other errors go to PubFunction.TestMsg.
                string defaultBrowserPath = GetDefaultBrowserPath();
                if (!string.IsNullOrEmpty(defaultBrowserPath))
                {
                    try
                    {
                        System.Diagnostics.Process.Start(defaultBrowserPath, webNavigate);
                    }
                    catch
                    {
                        System.Diagnostics.Process.Start("IExplore.exe", webNavigate);
                    }
                }
                else
                {
                    System.Diagnostics.Process.Start("IExplore.exe", webNavigate);
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                Msg.ShowMsgBox("系统检测到没有安装浏览器，使用前请安装一个浏览器！");
            }
            catch (FileNotFoundException ex)
            {
                PubFunction.TestMsg(ex);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// 获取本机的默认浏览器路径
        /// </summary>
        /// <returns>默认浏览器路径</returns>
        public static string GetDefaultBrowserPath()
        {
            string defaultBrowserPath = string.Empty;
            Microsoft.Win32.RegistryKey currentUserKey = Microsoft.Win32.Registry.CurrentUser;
            if (currentUserKey != null)
            {
                // Under the current user, the default value of this key holds the command that
                // opens http links. The lazy regex takes the first quoted path ending in "exe" and
                // drops the quotes and any arguments. A registry error shows its text and returns
                // whatever value was read before the error.
                string browserKeyPath = @"Software\Classes\http\shell\open\command";
                try
                {
                    Microsoft.Win32.RegistryKey browserSubKey = currentUserKey.OpenSubKey(browserKeyPath, false);
                    if (browserSubKey != null)
                    {
                        object regObj = browserSubKey.GetValue(string.Empty);
                        if (regObj != null)
                        {
                            defaultBrowserPath = regObj.ToString();
                            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(defaultBrowserPath, "\"(.+?exe)\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
                            if (m != null && m.Groups[1] != null)
                            {
                                defaultBrowserPath = m.Groups[1].Value;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Msg.ShowMsgBox(ex.ToString());
                }
            }
            else
            {
                defaultBrowserPath = string.Empty;
            }
            return defaultBrowserPath;
        }

        /// <summary>
        /// 返回文件内容
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetTextFromFile(string filePath)
        {
            // Reads the whole file with StreamReader's default encoding detection. Any error,
            // including a missing file, returns an empty string, and the reader is closed in
            // finally.
            string strResult = "";
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(filePath);
                strResult = reader.ReadToEnd();
            }
            catch (Exception)
            {
                strResult = "";
            }
            finally
            {
                if (reader != null)
                {
                    try
                    {
                        reader.Close();
                    }
                    catch { }
                }
            }
            return strResult;
        }
        #endregion
        #region 句对处理
        /// <summary>
        /// 句对去重
        /// </summary>
        /// <param name="listMatchSents"></param>
        /// <returns></returns>
        public static List<MatchSent> DistinctSentContrastsBySrcAndTar(List<MatchSent> listMatchSents)
        {
            // Keeps the first occurrence of each pair whose trimmed Source and trimmed Target both
            // match, in input order; the comparison is ordinal and case-sensitive. Each item is
            // checked against all kept items, so the cost grows with the square of the count. The
            // input list is not changed.
            List<MatchSent> listMatchSentsResult = new List<MatchSent>();
            listMatchSents.ForEach(delegate(MatchSent sent)
            {
                List<MatchSent> listMatchSentResult = listMatchSentsResult.FindAll(delegate(MatchSent sentNext)
                {
                    return sentNext.Source.Trim().Equals(sent.Source.Trim()) && sentNext.Target.Trim().Equals(sent.Target.Trim());
                });
                if (listMatchSentResult == null || listMatchSentResult.Count == 0)
                {
                    listMatchSentsResult.Add(sent);
                }
            });
            return listMatchSentsResult;
        }
        /// <summary>
        /// 句对按匹配度排序
        /// </summary>
        /// <param name="listMatchSents"></param>
        /// <returns></returns>
        public static List<MatchSent> OrderByMatchRate(List<MatchSent> listMatchSents)
        {
            List<MatchSent> matchSents = new List<MatchSent>();
            try
            {
                // Sorts the given list in place, highest MatchRate first, and returns that same
                // list. The comparer returns 1 for equal rates, so ties have no fixed order. If
                // Sort throws, the catch returns the input list in whatever order it was left.
                // Null or empty input returns a new empty list, never null.
                if (listMatchSents != null && listMatchSents.Count > 0)
                {
                    listMatchSents.Sort(delegate(MatchSent ms1, MatchSent ms2)
                    {
                        if (ms2.MatchRate == ms1.MatchRate)
                        {
                            return 1;
                        }
                        return ms2.MatchRate.CompareTo(ms1.MatchRate);
                    });
                    matchSents = listMatchSents;
                }
            }
            catch (Exception)
            {
                matchSents = listMatchSents;
            }
            return matchSents;
        }
        /// <summary>
        /// 是否是近似英文
        /// </summary>
        /// <param name="languageID"></param>
        /// <returns></returns>
        public static bool IsSimilarEnglishLanguage(int languageID)
        {
            bool b = false;
            // The set treated like English is English, German, French, Russian and Spanish; for
            // these, ContainBySentencePair requires whole-word matches.
            if (languageID == (int)EnmLanguages.en_US || languageID == (int)EnmLanguages.de_DE
                || languageID == (int)EnmLanguages.fr_FR || languageID == (int)EnmLanguages.ru_RU
                || languageID == (int)EnmLanguages.es_ES)
            {
                b = true;
            }
            return b;
        }
        /// <summary>
        /// 是否在字符串数组中
        /// </summary>
        /// <param name="part"></param>
        /// <param name="sa"></param>
        /// <returns></returns>
        public static bool InStringArray(string part, string[] sa)
        {
            bool isIn = false;
            // Compares with ordinal ==, so case matters; a null or empty array returns false.
            if (sa != null && sa.Length > 0)
            {
                foreach (string item in sa)
                {
                    if (item == part)
                    {
                        isIn = true;
                        break;
                    }
                }
            }
            return isIn;
        }
        /// <summary>
        /// 是否含有指定句对，相似英文会考虑是否是单词
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="srcPart"></param>
        /// <param name="tarPart"></param>
        /// <returns></returns>
        public static bool ContainBySentencePair(string source, string target, string srcPart, string tarPart)
        {
            bool isMatch = false;
            bool sourceIsMatch = false;
            bool targetIsMatch = false;
            bool isMatchTemp = false;
            //判断包容关系
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(target))
            {
                return false;
            }
            // Both parts must first occur as case-sensitive substrings. For a language in the
            // English-like set, a part that is not the whole string must also match between word
            // boundaries. In "the cat sat", "cat" passes, while "at" passes Contains but fails
            // \bat\b. Other languages accept plain containment. A null or empty source or target
            // returns false, and a null part throws from Contains.
            if (source.Contains(srcPart) && target.Contains(tarPart))
            {
                // The source and target languages come from the current document configuration,
                // which is fetched only when both substrings are present.
                DocumentConfig docConfig = Globals.ThisAddIn.GetCurrentConfig(null);
                //原文相似英文，考虑完整单词
                if (IsSimilarEnglishLanguage(docConfig.SrcLanID))
                {
                    if (source == srcPart)//是一个单词
                    {
                        sourceIsMatch = true;
                    }
                    else
                    {
                        //判断是否存在包容关系，但必须是单词
                        isMatchTemp = Regex.IsMatch(source, @"\b" + Regex.Escape(srcPart) + @"\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        sourceIsMatch = isMatchTemp;
                    }
                }
                else
                {
                    sourceIsMatch = true;
                }
                //译文相似英文，考虑完整单词
                if (IsSimilarEnglishLanguage(docConfig.TarLanID))
                {
                    if (target == tarPart)//是一个单词
                    {
                        targetIsMatch = true;
                    }
                    else
                    {
                        //判断是否存在包容关系，但必须是单词
                        isMatchTemp = Regex.IsMatch(target, @"\b" + Regex.Escape(tarPart) + @"\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        targetIsMatch = isMatchTemp;
                    }
                }
                else
                {
                    targetIsMatch = true;
                }
            }

            if (sourceIsMatch && targetIsMatch)
            {
                isMatch = true;
            }
            return isMatch;
        }
        #endregion
        #region 文档相关记录
        public static void LogSentences(string msg, List<Range> listSentences)
        {
            StringBuilder sbLog = new StringBuilder();
            foreach (Range range in listSentences)
            {
                sbLog.AppendFormat("({0},{1})-{2}\n", range.Start, range.End, range.Text);
            }
        }

        /// <summary>
        /// 记录书签
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="listBms"></param>
        public static void LogBookmarks(string msg, List<Bookmark> listBms)
        {
            StringBuilder sbLog = new StringBuilder();
            sbLog.Append("total:" + listBms.Count + "\n");
            foreach (Bookmark bm in listBms)
            {
                sbLog.Append(string.Format("{0}:({1}，{2})\n", bm.Name, bm.Start, bm.End));
            }
        }
        /// <summary>
        /// 记录书签
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="listBms"></param>
        public static void LogBookmarks(string msg, Bookmarks listBms)
        {
            StringBuilder sbLog = new StringBuilder();
            sbLog.Append("total:" + listBms.Count + "\n");
            foreach (Bookmark bm in listBms)
            {
                sbLog.Append(string.Format("{0}:({1}，{2})\n", bm.Name, bm.Start, bm.End));
            }
        }
        /// <summary>
        /// 记录字符
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="text"></param>
        public static void LogChars(string msg, string text)
        {
            StringBuilder sbLog = new StringBuilder();
            if (!string.IsNullOrEmpty(text))
            {
                char[] chrArray = text.ToCharArray();
                foreach (char c in chrArray)
                {
                    sbLog.Append(c.ToString());
                    sbLog.Append(",");
                }
            }
        }

        /// <summary>
        /// 记录句子字符范围
        /// </summary>
        /// <param name="msg"></param>
        public static void LogRange(string msg, Range range)
        {
            StringBuilder sbLog = new StringBuilder();
            sbLog.Append(string.Format("Start:{0},End:{1}\n", range.Start, range.End));
            sbLog.Append(string.Format("Text:\n", range.Text));
            sbLog.Append(string.Format("Text:\n", range.Revisions.Count));
        }

        /// <summary>
        /// 记录当前书签
        /// </summary>
        /// <param name="msg"></param>
        public static void LogBookmark(string msg, Bookmark bm)
        {
            try
            {
                if (bm != null)
                {
                    GetClearText(bm.Range.Text.Trim());
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }
        /// <summary>
        /// 文本转换（去掉乱头和乱尾）
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static string GetClearText(string src)
        {
            string result = src;
            if (!string.IsNullOrEmpty(result))
            {
                // Order matters: \x0002 is trimmed before whitespace, the "\x0001\x0015" pair is
                // removed before a lone \x0001, and "\r\a" is removed before "\r". For example,
                // "\x0002 \x0001\x0015Hello\r\a" becomes " \x0001\x0015Hello\r\a". Trim then gives
                // "\x0001\x0015Hello\r\a", because the trailing \a is not whitespace. Removing the
                // pair gives "Hello\r\a", and the final result is "Hello". Literal backticks are
                // removed along with the mapped control characters.
                result = result.Trim(new char[] { '\x0002' });
                result = result.Trim();
                result = result.Replace("\x0001\x0015", "");
                result = result.Replace("\x0001", "");//开始标记
                result = result.Replace("\r\a", "");
                result = result.Replace("\r", "");
                result = result.Replace("\n", "");
                result = result.Replace("\v", "");
                result = result.Replace('\u0015', '`');
                result = result.Replace('\u0001', '`');
                result = result.Replace("`", "");
            }

            return result;
        }

        public static int CalcProgressValue(int start, int i, int total, int end)
        {
            // Linear interpolation of i/total between start and end, truncated toward zero: start
            // 10, end 90 and i 25 of 100 give 10 + 0.25 × 80 = 30. total must not be zero.
            return start + (int)((i / ((double)total)) * (end - start));
        }
        #endregion
        #region LogOut
        public static void LogTransRecord(string msg, TransRecord record)
        {
        }
       
        public static void LogDocConfig(string msg, DocumentConfig docConfig)
        {
        }

        public static void LogTransInfo(string msg, TTransInfo transInfo)
        {
        }
        public static void LogMatchSentRec(string msg, MatchSentRec aSentRec)
        {
        }

        public static string GetUserType(RoleVisitorMode rvm)
        {
            // Only RoleVisitorMode.Evaluator maps to "pr"; every other mode, including Manager and
            // Default, maps to "tr".
            string visitor = "tr";
            if (rvm == RoleVisitorMode.Evaluator)
            {
                visitor = "pr";
            }
            else if (rvm == RoleVisitorMode.Manager)
            {
                visitor = "tr";
            }
            else if (rvm == RoleVisitorMode.Default)
            {
                visitor = "tr";
            }
            else
            {
                visitor = "tr";
            }
            return visitor;
        }


        /// <summary>
        /// 列表转换为数据表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entitys"></param>
        /// <returns></returns>
        public static DataTable ListToDataTable<T>(List<T> entitys)
        {
            //检查实体集合不能为空
            if (entitys == null || entitys.Count < 1)
            {
                throw new Exception("需转换的集合为空");
            }
            //取出第一个实体的所有Propertie
            Type entityType = entitys[0].GetType();
            System.Reflection.PropertyInfo[] entityProperties = entityType.GetProperties();

            //生成DataTable的structure
            DataTable dt = new DataTable();
            for (int i = 0; i < entityProperties.Length; i++)
            {
                dt.Columns.Add(entityProperties[i].Name);
            }

            //将所有entity添加到DataTable中
            foreach (object entity in entitys)
            {
                //检查所有的的实体都为同一类型
                if (entity.GetType() != entityType)
                {
                    throw new Exception("要转换的集合元素类型不一致");
                }
                object[] entityValues = new object[entityProperties.Length];
                for (int i = 0; i < entityProperties.Length; i++)
                {
                    entityValues[i] = entityProperties[i].GetValue(entity, null);
                }
                dt.Rows.Add(entityValues);
            }
            return dt;
        }
        public static DataTable ListToDataTable(List<WordTranslateUnitEx> listError)
        {
            DataTable dt = new DataTable();
            // Builds a display table with columns for order number, source text, target text and
            // check result, one row per unit in list order.
            dt.Columns.AddRange(new DataColumn[] {
                        new DataColumn("序号"),
                        new DataColumn("原文"),
                        new DataColumn("译文"),
                        new DataColumn("检查结果")
                });
            foreach (WordTranslateUnitEx unit in listError)
            {
                DataRow row = dt.NewRow();
                row["序号"] = unit.OrderNo;
                row["原文"] = unit.OriginalText;
                row["译文"] = unit.TargetText;
                row["检查结果"] = unit.CheckResult;
                dt.Rows.Add(row);
            }
            return dt;
        }
        public static DataTable ListToDataTable(List<LostTransUnit> listLost)
        {
            DataTable dt = new DataTable();
            // Two columns: the unit's number and the untranslated sentence text. The TextEntity
            // overload below builds the same shape from ID and Text.
            dt.Columns.AddRange(new DataColumn[] {
                        new DataColumn("序号"),
                        new DataColumn("漏译的句子")
                });
            foreach (LostTransUnit unit in listLost)
            {
                DataRow row = dt.NewRow();
                row["序号"] = unit.No;
                row["漏译的句子"] = unit.Text;
                dt.Rows.Add(row);
            }
            return dt;
        }
        public static DataTable ListToDataTable(List<TextEntity> listTextEntity)
        {
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[] {
                        new DataColumn("序号"),
                        new DataColumn("漏译的句子")
                });
            foreach (TextEntity unit in listTextEntity)
            {
                DataRow row = dt.NewRow();
                row["序号"] = unit.ID;
                row["漏译的句子"] = unit.Text;
                dt.Rows.Add(row);
            }
            return dt;
        }

        #endregion
        #region 翻译算法（012规则）
        /// <summary>
        /// 是否012类型
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool IsAllTransChars(string s)
        {
            // Every control, digit, punctuation, whitespace, symbol or separator character is
            // replaced by a space wherever it occurs. The result is true only if something is left
            // after trimming, meaning at least one other character such as a letter. "12, 3%"
            // gives false, "v2" gives true, and null or "" gives false.
            string strTemp = s != null ? s : "";
            char[] chars = strTemp.ToCharArray();
            if (chars != null && chars.Length > 0)
            {
                for (int i = 0; i < chars.Length; i++)
                {
                    if (char.IsControl(chars[i])
                        || char.IsDigit(chars[i])
                        || char.IsPunctuation(chars[i])
                        || char.IsWhiteSpace(chars[i])
                        || char.IsSymbol(chars[i])
                        || char.IsSeparator(chars[i]))
                    {
                        strTemp = strTemp.Replace(chars[i].ToString(), " ");
                    }
                }
            }
            if (!string.IsNullOrEmpty(strTemp.Trim()))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
