// Stand-in helper shared by the managed replacements of the native engine DLLs (MatchSentenceDll,
// WattUnicodeForVsto, TranslateEngine\*.dll): Windows paths as the callers pass them, and the text rules
// (words of Latin scripts, single characters of CJK scripts) that term lookup, concordance and examples share.
using System;
using System.IO;

namespace Valdavia.Engines
{
    internal static class EngineText
    {
        /// <summary>
        /// A path given the Windows way (backslashes, any letter case) as this system's path to the existing
        /// entries, for native code (SQLite) that MONO_IOMAP does not reach.
        /// </summary>
        internal static string NativePath(string path)
        {
            if (Path.DirectorySeparatorChar == '\\' || string.IsNullOrEmpty(path))
                return path;
            string[] parts = path.Replace('\\', '/').Split('/');
            string result = parts[0].Length == 0 ? "/" : parts[0];
            for (int i = 1; i < parts.Length; i++)
            {
                if (parts[i].Length == 0)
                    continue;
                string match = null;
                if (Directory.Exists(result))
                {
                    foreach (string entry in Directory.GetFileSystemEntries(result))
                    {
                        string name = Path.GetFileName(entry);
                        if (name == parts[i])
                        {
                            match = name;
                            break;
                        }
                        if (match == null && string.Equals(name, parts[i], StringComparison.OrdinalIgnoreCase))
                            match = name;
                    }
                }
                result = Path.Combine(result, match ?? parts[i]);
            }
            return result;
        }

        internal static bool IsCjk(char c)
        {
            return (c >= 0x3040 && c <= 0x30FF) || (c >= 0x3400 && c <= 0x4DBF) || (c >= 0x4E00 && c <= 0x9FFF)
                || (c >= 0xAC00 && c <= 0xD7AF) || (c >= 0xF900 && c <= 0xFAFF);
        }

        /// <summary>
        /// A letter or digit of a script that writes words with spaces between them.
        /// </summary>
        internal static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) && !IsCjk(c);
        }

        /// <summary>
        /// Index of the first occurrence of word in text (ignoring case) that stands as a whole word where the
        /// word begins or ends with a letter of a spaced script; -1 when none.
        /// </summary>
        internal static int IndexOfWord(string text, string word)
        {
            if (string.IsNullOrEmpty(word))
                return -1;
            for (int i = text.IndexOf(word, StringComparison.OrdinalIgnoreCase); i >= 0;
                i = text.IndexOf(word, i + 1, StringComparison.OrdinalIgnoreCase))
            {
                int end = i + word.Length;
                if (IsWordChar(word[0]) && i > 0 && IsWordChar(text[i - 1]))
                    continue;
                if (IsWordChar(word[word.Length - 1]) && end < text.Length && IsWordChar(text[end]))
                    continue;
                return i;
            }
            return -1;
        }
    }
}
