// Stand-in for MiteRia's web reference "TranslatorService", the SOAP proxy of the Microsoft Translator
// service, which cannot be had here: TranslateArray translates word by word (longest match first) over
// the word list TranslatorService.txt shipped beside this assembly (first line: the language codes of
// its columns; any two columns make a language pair). Unknown words are kept as they are.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace MiteRia.TranslatorService
{
    public class TranslateOptions
    {
    }

    public class TranslateArrayResponse
    {
        public string TranslatedText { get; set; }
    }

    public class SoapService : Component
    {
        /// <summary>
        /// The appId and options arguments are never read here, whereas the Microsoft Translator
        /// service checks the appId as the caller's credential; here no call is made to any
        /// service.
        /// </summary>
        public TranslateArrayResponse[] TranslateArray(string appId, string[] texts, string from, string to, TranslateOptions options)
        {
            string[] rows = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(SoapService).Assembly.Location), "TranslatorService.txt"), Encoding.UTF8);
            List<string> codes = new List<string>(rows[0].ToLowerInvariant().Split('\t'));
            int src = codes.IndexOf((from ?? "").ToLowerInvariant()), tar = codes.IndexOf((to ?? "").ToLowerInvariant());
            if (src < 0 || tar < 0)
                throw new ArgumentException("Language pair not supported: " + from + " -> " + to);
            Dictionary<string, string> words = new Dictionary<string, string>();
            int maxLen = 1;
            for (int i = 1; i < rows.Length; i++)
            {
                string[] cols = rows[i].Split('\t');
                if (cols.Length <= Math.Max(src, tar) || cols[src].Length == 0 || words.ContainsKey(cols[src].ToLowerInvariant()))
                    continue;
                words.Add(cols[src].ToLowerInvariant(), cols[tar]);
                maxLen = Math.Max(maxLen, cols[src].Length);
            }
            TranslateArrayResponse[] ret = new TranslateArrayResponse[texts.Length];
            for (int i = 0; i < texts.Length; i++)
                ret[i] = new TranslateArrayResponse { TranslatedText = Translate(texts[i] ?? "", words, maxLen) };
            return ret;
        }

        private static string Translate(string text, Dictionary<string, string> words, int maxLen)
        {
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            while (pos < text.Length)
            {
                string piece = null;
                int len = Math.Min(maxLen, text.Length - pos);
                for (; len > 0; len--)
                {
                    char last = text[pos + len - 1];
                    if (words.TryGetValue(text.Substring(pos, len).ToLowerInvariant(), out piece)
                        && (!IsWordChar(last) || pos + len == text.Length || !IsWordChar(text[pos + len])))
                        break;
                    piece = null;
                }
                if (piece == null)
                {
                    len = 1;
                    while (IsWordChar(text[pos]) && pos + len < text.Length && IsWordChar(text[pos + len]))
                        len++;
                    piece = text.Substring(pos, len);
                }
                if (sb.Length > 0 && piece.Length > 0 && IsWordChar(piece[0]) && (IsWordChar(sb[sb.Length - 1]) || ".,;:!?".IndexOf(sb[sb.Length - 1]) >= 0))
                    sb.Append(' ');
                sb.Append(piece);
                pos += len;
            }
            return Regex.Replace(sb.ToString(), @"(?<=[\u2e80-\u9fff\uff00-\uffef])\s+|\s+(?=[\s.,;:!?\u3000-\u303f\uff00-\uffef])", "").Trim();
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) && (c < '\u2e80' || c > '\u9fff');
        }
    }
}
