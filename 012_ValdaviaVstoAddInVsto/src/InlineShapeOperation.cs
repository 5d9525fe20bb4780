/*
 * Decides whether a Word range is, starts with, ends with or contains an inline shape by asking
 * two checkers, one for pictures and one for embedded OLE objects, and counting a hit from either
 * as a shape. The text methods read range.Text, treat "/" and "\x01" as possible shape characters,
 * and match each regex hit to a per-character range list so that character can be tested as a
 * shape. On that basis they replace shapes with a given string, strip shapes and blanks from the
 * ends of the text, or find the trimmed core in the document with Word's Find through the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using System.Text.RegularExpressions;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Word 文档的内嵌形状操作类
    /// </summary>
    public class InlineShapeOperation : IInlineShapeOperate
    {
        /// <summary>
        /// Shared instance, created on the first read of Instance and returned on every later read.
        /// </summary>
        private static InlineShapeOperation _instance;
        public static InlineShapeOperation Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new InlineShapeOperation();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Checkers used by all the shape tests below; they are created with the object, so the
        /// singleton holds one of each.
        /// </summary>
        private ShapePicture shPicture = new ShapePicture();
        private ShapeEmbeddedOLE shEmbOLE = new ShapeEmbeddedOLE();

        /// <summary>
        /// 判断文字块是否是内嵌形状
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public bool IsInlineShape(Microsoft.Office.Interop.Word.Range range)
        {
            bool isPct = false;
            bool isEmbOLE = false;

            // Both checks always run; a range counts as an inline shape if it is a picture or an
            // embedded OLE object.
            isPct = shPicture.IsPicture(range);
            isEmbOLE = shEmbOLE.IsEmbeddedOLE(range);

            return isPct || isEmbOLE;
        }

        /// <summary>
        /// 判断文字块起始位置是否包含内嵌形状
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public bool StartWithInlineShape(Microsoft.Office.Interop.Word.Range range)
        {
            bool isPct = false;
            bool isEmbOLE = false;

            // Same either-or rule as IsInlineShape, applied through each checker's start test.
            isPct = shPicture.StartWithPicture(range);
            isEmbOLE = shEmbOLE.StartWithEmbeddedOLE(range);

            return isPct || isEmbOLE;
        }
        /// <summary>
        /// 判断文字块结束位置是否包含内嵌形状
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public bool EndWithInlineShape(Microsoft.Office.Interop.Word.Range range)
        {
            bool isPct = false;
            bool isEmbOLE = false;

            isPct = shPicture.EndWithPicture(range);
            isEmbOLE = shEmbOLE.EndWithEmbeddedOLE(range);

            return isPct || isEmbOLE;
        }
        /// <summary>
        /// 判断文字块中间位置是否包含内嵌形状
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public bool ContainInlineShape(Microsoft.Office.Interop.Word.Range range)
        {
            bool isPct = false;
            bool isEmbOLE = false;

            isPct = shPicture.ContainPicture(range);
            isEmbOLE = shEmbOLE.ContainEmbeddedOLE(range);

            return isPct || isEmbOLE;
        }

        /// <summary>
        /// 处理文本中内嵌形状替换为指定字符
        /// 使用指定的字符串替换文字块中的所有内嵌形状
        /// </summary>
        /// <param name="range">文字块</param>
        /// <param name="replacement">替换后的指定字符</param>
        /// <returns>替换后的文字块字符串值</returns>
        public string ReplaceWithInlineShape(Microsoft.Office.Interop.Word.Range range, string replacement)
        {
            string trimText = range.Text;
            Microsoft.Office.Interop.Word.Range rCharacters = range.Duplicate;
            // crList is indexed by a match's position in range.Text, so each entry is taken as the
            // character at that position; this relies on the list and the text lining up one to
            // one.
            List<Microsoft.Office.Interop.Word.Range> crList = WordHelper.ConvertCharacters(rCharacters.Characters);
            trimText = Regex.Replace(trimText, @"/|\x01", ((Match m) =>
                {
                    // Only a "/" or "\x01" whose character range is a picture or embedded OLE
                    // object is swapped; a typed slash stays as it is.
                    Range ch = crList[m.Index];
                    if (shPicture.IsPicture(ch) || shEmbOLE.IsEmbeddedOLE(ch))
                    {
                        return replacement;
                    }

                    return m.Value;

                }), RegexOptions.Multiline);
            // 最后 replace 一次当前的文字块
            trimText = trimText.Replace("\x01", replacement);
            // After the final pass every remaining "\x01" is replaced too, shape or not; e.g.
            // "a\x01b/c" with replacement "[img]" and a plain slash gives "a[img]b/c".
            return trimText;
        }

        /// <summary>
        /// 去除选择区域前后的空格和内嵌形状后的字符串
        /// </summary>
        /// <param name="range">文字块</param>
        /// <returns>去除空格和内嵌形状和换行符(fromat如“\r\n”“\r”“\n”“\t”)后的字符串</returns>
        public string TrimBlanksAndInlineShapes(Microsoft.Office.Interop.Word.Range range)
        {
            string sourceText = string.Empty;
            if (range != null)
            {
                sourceText = range.Text ?? string.Empty;
                string rawText = sourceText;
                int offset = 0;

                if (!string.IsNullOrEmpty(sourceText))
                {
                    sourceText = sourceText.Trim();
                    sourceText = sourceText.Trim('\r', '\n', '\x0B', ' ', '\x01');
                    // offset is where the trimmed text begins in the raw text, so a match index
                    // plus offset points at the same character in crList; e.g. raw "  /ab" trims
                    // to "/ab" with offset 2.
                    offset = rawText.IndexOf(sourceText, StringComparison.Ordinal);
                }

                Match m1 = null;
                int idxStart = 0;
                int idxEnd = 0;

                // 获得trim后“有效字符”的Range
                try
                {
                    // Group 3 is the shortest core left after leading and trailing shape marks and
                    // whitespace; idxStart and idxEnd are its first and last index. For "/abc/"
                    // the core is "abc", so idxStart is 1 and idxEnd 3. With no match both stay 0.
                    Regex rgTrim = new Regex(@"^(/|\x01|(\\r\\n|\\r|\\n)|\\v|\s)*(.*?)(/|\x01|(\\r\\n|\\r|\\n)|\\v|\s)*$", RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);
                    m1 = rgTrim.Match(sourceText);
                    if (m1.Success)
                    {
                        idxStart = m1.Groups[3].Index;
                        idxEnd = idxStart + m1.Groups[3].Length - 1;
                    }
                }
                catch (ArgumentException)
                {
                }

                Microsoft.Office.Interop.Word.Range rCharacters = range.Duplicate;
                // Shape filtering runs only when the trimmed text starts or ends with "/";
                // otherwise the trimmed text is returned with just the final trim.
                if (sourceText.StartsWith("/") || sourceText.EndsWith("/"))
                {
                    List<Microsoft.Office.Interop.Word.Range> crList = WordHelper.ConvertCharacters(rCharacters.Characters);
                    sourceText = Regex.Replace(sourceText, @"/|(\\r\\n)|\\r|\\n", ((Match m) =>
                    {
                        PubFunction.TestMsg(String.Format("【{0}】：{1} - {2}", m.Value, m.Index, m.Length));

                        Range ch = crList[m.Index + offset];
                        if (shPicture.IsPicture(ch) || shEmbOLE.IsEmbeddedOLE(ch))
                        {
                            // Shapes inside the core are kept, those before or after it are
                            // dropped; in "/abc/" both slashes fall outside 1..3 and are removed
                            // when they are shapes.
                            if (m.Index >= idxStart && m.Index <= idxEnd)
                            {
                                return m.Value;
                            }
                            else
                            {
                                return "";
                            }
                        }
                        else if (m.Value == "\\r\\n" || m.Value == "\\r" || m.Value == "\\n")
                        {
                            return "";
                        }

                        return m.Value;

                    }), RegexOptions.CultureInvariant | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);
                }
            }
            // A null range yields an empty string; this last trim clears breaks and spaces left at
            // the ends once shape marks are gone.
            return sourceText.Trim('\r', '\n', '\x0B', ' ');
        }

        /// <summary>
        /// 去除选择区域前后的空格和内嵌形状后Range【对象赋值返回】
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public Microsoft.Office.Interop.Word.Range TrimBlanksAndInlineShapes(Microsoft.Office.Interop.Word.Range range, out string trimmedText)
        {
            // The text is read before trimming so GetTrimmedRange receives both the original and
            // the trimmed text to work out the narrowed range.
            string rangeText = range.Text;
            trimmedText = TrimBlanksAndInlineShapes(range);
            return WordHelper.GetTrimmedRange(range, rangeText, trimmedText);
        }

        /// <summary>
        /// 返回除去头尾内嵌形状之外的Range
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public Microsoft.Office.Interop.Word.Range GetRangeExcludeInlineShapeOnHeadAndTail(Microsoft.Office.Interop.Word.Range range, Microsoft.Office.Interop.Word.Selection selection)
        {
            // wordRange refers to the same object as range, so SetRange below also moves the
            // caller's range.
            Microsoft.Office.Interop.Word.Range wordRange = range;
            string sourceText = !string.IsNullOrEmpty(range.Text) ? range.Text.Trim() : "";
            // offset counts the leading whitespace removed by the trim, mapping match indices in
            // sourceText back into crList.
            int offset = !string.IsNullOrEmpty(range.Text) ? range.Text.Length - range.Text.TrimStart().Length : 0;

            string subSourceText = string.Empty;

            Microsoft.Office.Interop.Word.Range rCharacters = range.Duplicate;

            if (sourceText.StartsWith("/") || sourceText.EndsWith("/"))
            {
                List<Microsoft.Office.Interop.Word.Range> crList = WordHelper.ConvertCharacters(rCharacters.Characters);
                sourceText = Regex.Replace(sourceText, @"/|(\\r\\n)|\\r|\\n", ((Match m) =>
                {
                    PubFunction.TestMsg(String.Format("【{0}】：{1} - {2}", m.Value, m.Index, m.Length));

                    Range ch = crList[m.Index + offset];
                    // Only pictures become "^g", Word Find's code for a graphic; embedded OLE
                    // objects stay as "/" here.
                    if (shPicture.IsPicture(ch))
                    {
                        return "^g";
                    }
                    else if (m.Value == "\\r\\n" || m.Value == "\\r" || m.Value == "\\n")
                    {
                        return "";
                    }

                    return m.Value;

                }), RegexOptions.CultureInvariant | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);
            }

            Match m1 = null;

            // 获得trim后“有效字符”的Range
            try
            {
                // Same trimming pattern as in TrimBlanksAndInlineShapes but with "^g" in place of
                // "/"; "\x01" marks left in the core become "^g" so Find can match graphics inside
                // it.
                Regex rgTrim = new Regex(@"^(\^g|\x01|(\\r\\n|\\r|\\n)|\\v|\s)*(.*?)(\^g|\x01|(\\r\\n|\\r|\\n)|\\v|\s)*$", RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);
                m1 = rgTrim.Match(sourceText);
                if (m1.Success)
                {
                    subSourceText = m1.Groups[3].Value;

                    if (subSourceText.Contains("\x01"))
                    {
                        subSourceText = subSourceText.Replace("\x01", "^g");
                    }
                }
            }
            catch (ArgumentException)
            {
            }

            // Collapsing the selection at the range start makes the search begin there, and
            // wdFindStop keeps it from wrapping; this moves the user's selection as a side effect.
            selection.Start = range.Start;
            selection.End = range.Start;

            object objWrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
            object objMatchCase = true;  // 区分大小写
            bool br = WordHelper.ExecuteFind(selection.Find, subSourceText, objWrap, objMatchCase);
            // On a hit the range is narrowed to the found text; on a miss it comes back unchanged.
            if (br)
            {
                wordRange.SetRange(selection.Start, selection.End);
            }

            return wordRange;
        }
    }
}
