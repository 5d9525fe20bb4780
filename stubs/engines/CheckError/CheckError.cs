// Stand-in for CheckError.dll, the native checker of a translated sentence pair: a .NET assembly with the original
// file name whose public static methods are its exports (bound by DllLoader). SetLanID reads the check data from the
// pubdata file (UTF-8 text: [Month], [Unit], [EndMark] and [Paired] sections, one group of spellings a line, "|"
// between them), AddTermFromFile the "source=target" lines of the term export. CheckSentError checks terms, numbers
// and dates, punctuation and units; EnumErrInfo gives its findings, one a line as "<type>_<message>" (type: 0 term,
// 1 date/number, 2 punctuation, 3 unit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Valdavia.Engines
{
    public static class CheckError
    {
        private static readonly Dictionary<string, List<string>> terms = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, List<string[]>> data = new Dictionary<string, List<string[]>>();
        private static readonly List<string> found = new List<string>();

        /// <summary>
        /// A letter or digit of a script that writes words with spaces between them.
        /// </summary>
        private const string SpacedLetter = @"[\p{L}\p{N}-[\u3040-\u30FF\u3400-\u4DBF\u4E00-\u9FFF\uAC00-\uD7AF\uF900-\uFAFF]]";

        public static void CreateCheckObj()
        {
            terms.Clear();
            found.Clear();
        }

        public static void SetLanID(ref object DBFile, int SrcLanID, int TarLanID)
        {
            data.Clear();
            string file = Convert.ToString(DBFile);
            if (!File.Exists(file))
                return;
            List<string[]> groups = null;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                    data[line.Trim('[', ']')] = groups = new List<string[]>();
                else if (line.Length > 0 && line[0] != ';' && groups != null)
                    groups.Add(line.Split('|'));
            }
        }

        public static void AddTermFromFile(ref object TermFile)
        {
            string file = Convert.ToString(TermFile);
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                string src = eq > 0 ? line.Substring(0, eq).Trim() : "", tar = eq > 0 ? line.Substring(eq + 1).Trim() : "";
                if (src.Length == 0 || tar.Length == 0)
                    continue;
                List<string> tars;
                if (!terms.TryGetValue(src, out tars))
                    terms[src] = tars = new List<string>();
                tars.Add(tar);
            }
        }

        public static void CheckSentError(ref object SrcText, ref object TarText)
        {
            string src = Convert.ToString(SrcText), tar = Convert.ToString(TarText);
            found.Clear();
            foreach (KeyValuePair<string, List<string>> term in terms)
            {
                if (Matches(src, term.Key, "") > 0 && !term.Value.Exists(t => Matches(tar, t, "") > 0))
                    found.Add("0_术语“" + term.Key + "”的译文应为“" + string.Join("”或“", term.Value.ToArray()) + "”");
            }
            List<string> srcNumbers = Numbers(src), tarNumbers = Numbers(tar);
            foreach (string n in Unmatched(srcNumbers, tarNumbers))
                found.Add("1_原文中的数字或日期“" + n + "”在译文中没有对应");
            foreach (string n in Unmatched(tarNumbers, srcNumbers))
                found.Add("1_译文中的数字或日期“" + n + "”在原文中没有对应");
            string srcEnd = EndMark(src), tarEnd = EndMark(tar);
            if (srcEnd != tarEnd)
                found.Add("2_句末标点不一致：原文“" + (srcEnd == null ? "无" : src.TrimEnd().Substring(src.TrimEnd().Length - 1)) + "”，译文“" + (tarEnd == null ? "无" : tar.TrimEnd().Substring(tar.TrimEnd().Length - 1)) + "”");
            foreach (string[] pair in Groups("Paired"))
            {
                int a = src.Split(pair, StringSplitOptions.None).Length, b = tar.Split(pair, StringSplitOptions.None).Length;
                if (a != b)
                    found.Add("2_标点“" + pair[0] + "”原文" + (a - 1) + "个，译文" + (b - 1) + "个");
            }
            foreach (string[] unit in Groups("Unit"))
            {
                string a = Array.Find(unit, u => Matches(src, u, @"\d\s*") > 0), b = Array.Find(unit, u => Matches(tar, u, @"\d\s*") > 0);
                if (a != null && b == null)
                    found.Add("3_原文中的单位“" + a + "”在译文中没有对应");
                else if (b != null && a == null)
                    found.Add("3_译文中的单位“" + b + "”在原文中没有对应");
            }
        }

        /// <summary>
        /// iType 1: every finding of the last check; 0: those of the first type found.
        /// </summary>
        public static void EnumErrInfo(int iType, ref object sErrInfo)
        {
            List<string> lines = iType == 1 || found.Count == 0 ? found : found.FindAll(f => f[0] == found[0][0]);
            sErrInfo = string.Join("\r\n", lines.ToArray());
        }

        private static List<string[]> Groups(string section)
        {
            List<string[]> groups;
            return data.TryGetValue(section, out groups) ? groups : new List<string[]>();
        }

        /// <summary>
        /// Occurrences of word in text (ignoring case unless options say otherwise), after lead (a pattern), standing whole where it begins or ends
        /// with a letter of a spaced script.
        /// </summary>
        private static int Matches(string text, string word, string lead, RegexOptions options = RegexOptions.IgnoreCase)
        {
            if (word.Length == 0)
                return 0;
            string pattern = lead + (lead.Length == 0 && Regex.IsMatch(word.Substring(0, 1), SpacedLetter) ? "(?<!" + SpacedLetter + ")" : "")
                + Regex.Escape(word) + (Regex.IsMatch(word.Substring(word.Length - 1), SpacedLetter) ? "(?!" + SpacedLetter + ")" : "");
            return Regex.Matches(text, pattern, options).Count;
        }

        /// <summary>
        /// The numbers of the text (full-width digits read as digits, "1,000" as 1000, "3,5" as 3.5, leading and
        /// trailing zeros dropped) and the number of each month name (spelt as the data has it).
        /// </summary>
        private static List<string> Numbers(string text)
        {
            List<string> numbers = new List<string>();
            foreach (Match m in Regex.Matches(text.Normalize(NormalizationForm.FormKC), @"\d+(?:[.,]\d+)*"))
            {
                string n = Regex.IsMatch(m.Value, @"^\d{1,3}(,\d{3})+(\.\d+)?$") ? m.Value.Replace(",", "") : m.Value.Replace(',', '.');
                decimal d;
                numbers.Add(decimal.TryParse(n, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d) ? d.ToString("0.#############", CultureInfo.InvariantCulture) : n);
            }
            foreach (string[] month in Groups("Month"))
            {
                for (int i = 1; i < month.Length; i++)
                {
                    for (int k = Matches(text, month[i], "", RegexOptions.None); k > 0; k--)
                        numbers.Add(month[0]);
                }
            }
            return numbers;
        }

        private static List<string> Unmatched(List<string> numbers, List<string> others)
        {
            List<string> left = new List<string>(others), missing = new List<string>();
            foreach (string n in numbers)
            {
                if (!left.Remove(n))
                    missing.Add(n);
            }
            return missing;
        }

        private static string EndMark(string text)
        {
            text = text.TrimEnd();
            string[] group = text.Length == 0 ? null : Groups("EndMark").Find(g => Array.IndexOf(g, text.Substring(text.Length - 1)) >= 0);
            return group == null ? null : group[0];
        }
    }
}
