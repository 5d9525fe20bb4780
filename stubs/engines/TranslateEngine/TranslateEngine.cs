// Stand-in for the web translation services behind TranslateEngine\*.dll (machine translation: google, bing,
// yahoo, YouDao; dictionaries: YouDao, iciba, BJGuang, igimu, multitran; example sentences: YouDaoSent, icibaSent,
// jukuu, igimusent). Each is this source built under the engine's file name with the exports of its kind; the
// answers are computed from the word list words.txt ("english=中文" or "english=n. 中文" lines) and the example
// list sentences.txt ("English sentence=中文句子" lines) beside the assembly, English <-> Chinese only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Valdavia.Engines
{
    public static class TranslateEngine
    {
        private static string[][] words;
#if SENT
        private static string[][] sentences;
#endif

#if MT
        /// <summary>
        /// Word-by-word translation (longest phrase of the word list first, unknown words kept) of each
        /// "%%"-separated segment.
        /// </summary>
        public static int TranslateText(int srcLanguageId, int tarLanguageId, ref object aTxt, ref object Ret)
        {
            string[] segments = Convert.ToString(aTxt).Split(new string[] { "%%" }, StringSplitOptions.None);
            bool toChinese = Lang(srcLanguageId) == "en" && Lang(tarLanguageId) == "zh";
            if (toChinese || Lang(srcLanguageId) == "zh" && Lang(tarLanguageId) == "en")
            {
                for (int i = 0; i < segments.Length; i++)
                    segments[i] = Translate(segments[i], toChinese);
            }
            Ret = string.Join("%%", segments);
            return 1;
        }

        private static string Translate(string text, bool toChinese)
        {
            Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int longest = 1;
            foreach (string[] entry in Load(ref words, "words.txt"))
            {
                string key = toChinese ? string.Join(" ", entry[0].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) : entry[2];
                if (key.Length == 0 || map.ContainsKey(key))
                    continue;
                map.Add(key, toChinese ? entry[2] : entry[0]);
                longest = Math.Max(longest, toChinese ? key.Split(' ').Length : key.Length);
            }
            List<string> pieces = new List<string>();
            for (int i = 0; i < text.Length; )
            {
                List<int> ends = new List<int>();
                if (toChinese && EngineText.IsWordChar(text[i]))
                {
                    for (int j = i; ; j++)
                    {
                        while (j < text.Length && EngineText.IsWordChar(text[j]))
                            j++;
                        ends.Insert(0, j);
                        if (ends.Count == longest || j + 1 >= text.Length || text[j] != ' ' || !EngineText.IsWordChar(text[j + 1]))
                            break;
                    }
                }
                else if (!toChinese && EngineText.IsCjk(text[i]))
                {
                    for (int n = Math.Min(longest, text.Length - i); n > 0; n--)
                        ends.Add(i + n);
                }
                else if (!toChinese && EngineText.IsWordChar(text[i]))
                {
                    int j = i;
                    while (j < text.Length && EngineText.IsWordChar(text[j]) && !EngineText.IsCjk(text[j]))
                        j++;
                    ends.Add(j);
                }
                int end = ends.Count > 0 ? ends[ends.Count - 1] : i + 1;
                string piece = text.Substring(i, end - i), found;
                foreach (int candidate in ends)
                {
                    if (map.TryGetValue(text.Substring(i, candidate - i), out found))
                    {
                        piece = found;
                        end = candidate;
                        break;
                    }
                }
                pieces.Add(piece);
                i = end;
            }
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < pieces.Count; i++)
            {
                string piece = pieces[i];
                if (toChinese && piece == " " && (EngineText.IsCjk(Last(result))
                    || i + 1 < pieces.Count && pieces[i + 1].Length > 0 && EngineText.IsCjk(pieces[i + 1][0])))
                    continue;
                if (!toChinese && piece.Length > 0 && Last(result) != 0 && !char.IsWhiteSpace(Last(result))
                    && EngineText.IsWordChar(piece[0]) && (EngineText.IsWordChar(Last(result)) || ",.;:!?".IndexOf(Last(result)) >= 0))
                    result.Append(' ');
                result.Append(piece);
            }
            return result.ToString();
        }

        private static char Last(StringBuilder text)
        {
            return text.Length > 0 ? text[text.Length - 1] : (char)0;
        }
#endif

#if DICT
        /// <summary>
        /// The meanings of the word in the word list, by part of speech, as the JSON of NetWordMeaning; "" when
        /// there are none.
        /// </summary>
        public static void TranslateWord(int aSrcLangID, int aTarLangID, ref object aTxt, ref object result)
        {
            string word = Convert.ToString(aTxt).Trim();
            bool fromEnglish = Lang(aSrcLangID) == "en" && Lang(aTarLangID) == "zh";
            List<string> kinds = new List<string>();
            Dictionary<string, List<string>> meanings = new Dictionary<string, List<string>>();
            if (fromEnglish || Lang(aSrcLangID) == "zh" && Lang(aTarLangID) == "en")
            {
                foreach (string[] entry in Load(ref words, "words.txt"))
                {
                    if (entry[2].Length == 0 || !string.Equals(fromEnglish ? entry[0] : entry[2], word, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (!meanings.ContainsKey(entry[1]))
                    {
                        kinds.Add(entry[1]);
                        meanings.Add(entry[1], new List<string>());
                    }
                    meanings[entry[1]].Add(fromEnglish ? entry[2] : entry[0]);
                }
            }
            List<string> wordMean = kinds.ConvertAll(delegate(string kind)
            {
                return "{\"Cixing\":" + Quote(kind) + ",\"Meaning\":[" + string.Join(",", meanings[kind].ConvertAll(Quote).ToArray()) + "]}";
            });
            result = wordMean.Count == 0 ? "" : "{\"WordMean\":[" + string.Join(",", wordMean.ToArray()) + "],\"Comefrom\":" + Quote(Name()) + "}";
        }
#endif

#if SENT
        /// <summary>
        /// Up to ten example pairs of the example list whose source-language side holds the word, as the JSON of
        /// NetSentenceExample; "" when there are none.
        /// </summary>
        public static void TranslateWord(int aSrcLangID, int aTarLangID, ref object aTxt, ref object result)
        {
            string word = Convert.ToString(aTxt).Trim();
            bool fromEnglish = Lang(aSrcLangID) == "en" && Lang(aTarLangID) == "zh";
            List<string> examples = new List<string>();
            if (fromEnglish || Lang(aSrcLangID) == "zh" && Lang(aTarLangID) == "en")
            {
                foreach (string[] entry in Load(ref sentences, "sentences.txt"))
                {
                    string src = fromEnglish ? entry[0] : entry[2], tar = fromEnglish ? entry[2] : entry[0];
                    if (examples.Count < 10 && EngineText.IndexOfWord(src, word) >= 0)
                        examples.Add("{\"Src\":" + Quote(src) + ",\"Tar\":" + Quote(tar) + "}");
                }
            }
            result = examples.Count == 0 ? "" : "{\"Examples\":[" + string.Join(",", examples.ToArray()) + "],\"Comefrom\":" + Quote(Name()) + "}";
        }
#endif

        private static string Lang(int languageId)
        {
            int primary = languageId & 0x3FF;
            return primary == 0x09 ? "en" : primary == 0x04 ? "zh" : null;
        }

        /// <summary>
        /// The "left=right" lines of a list beside the assembly as {left, part of speech, right}, where right may
        /// start with a part of speech such as "n. ".
        /// </summary>
        private static string[][] Load(ref string[][] list, string file)
        {
            if (list != null)
                return list;
            List<string[]> entries = new List<string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(TranslateEngine).Assembly.Location), file), Encoding.UTF8))
            {
                int at = line.IndexOf('=');
                if (at <= 0)
                    continue;
                string right = line.Substring(at + 1).Trim(), kind = "";
                int dot = right.IndexOf(". ", StringComparison.Ordinal);
                if (dot > 0 && dot <= 5 && right.Substring(0, dot).ToLowerInvariant() == right.Substring(0, dot) && EngineText.IsWordChar(right[0]))
                {
                    kind = right.Substring(0, dot + 1);
                    right = right.Substring(dot + 2).Trim();
                }
                entries.Add(new string[] { line.Substring(0, at).Trim(), kind, right });
            }
            return list = entries.ToArray();
        }

#if DICT || SENT
        private static string Name()
        {
            return typeof(TranslateEngine).Assembly.GetName().Name;
        }

        private static string Quote(string text)
        {
            StringBuilder quoted = new StringBuilder("\"");
            foreach (char c in text)
            {
                if (c == '"' || c == '\\')
                    quoted.Append('\\').Append(c);
                else if (c < ' ')
                    quoted.AppendFormat("\\u{0:x4}", (int)c);
                else
                    quoted.Append(c);
            }
            return quoted.Append('"').ToString();
        }
#endif
    }
}
