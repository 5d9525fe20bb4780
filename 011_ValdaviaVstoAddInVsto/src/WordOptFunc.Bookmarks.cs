/*
 * Manages the paired bookmarks that wrap a source passage and its translation. A source name is
 * SrcBkPrefix plus a suffix, and its target carries the same suffix after TarBkPrefix. Lookups go
 * through GetABookMarkFromNameSafelly, which gives null for a missing name or a COM error. The
 * other helpers build on it: they find the pair around a range, the highest number in use, stale
 * bookmarks to delete, and the next part of a paragraph that still needs translation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Word = Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 译文书签：原文在书签myBookMark_Src{n}中，译文紧随其后在书签myBookMark_Tar{n}中
    /// </summary>
    internal partial class WordOptFunc
    {
        /// <summary>
        /// GetMaxBookMarkId counts a name only when this prefix is followed by digits alone.
        /// </summary>
        private const string SrcBkPrefix = "myBookMark_Src";
        private const string TarBkPrefix = "myBookMark_Tar";

        /// <summary>
        /// 按名称取书签，不存在时返回null
        /// </summary>
        public static Word.Bookmark GetABookMarkFromNameSafelly(Word.Bookmarks bms, string sName)
        {
            try
            {
                object oName = sName;
                // Exists is checked first, so a missing name gives null without going through
                // get_Item. Any other COM error is passed to TestMsg and also ends in null.
                if (bms != null && bms.Exists(sName))
                {
                    return bms.get_Item(ref oName);
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            return null;
        }

        /// <summary>
        /// Same lookup, made in the add-in's current document.
        /// </summary>
        public static Word.Bookmark GetABookMarkFromNameSafelly(string sName)
        {
            return GetABookMarkFromNameSafelly(Globals.ThisAddIn.ThisDocument.Bookmarks, sName);
        }

        /// <summary>
        /// 取包含aRange的译文书签对；找到时返回0，否则返回-1
        /// </summary>
        public static int GetTransBookMarkFromARange(Word.Range aRange, out Word.Bookmark srcBk, out Word.Bookmark tarBk)
        {
            srcBk = null;
            tarBk = null;
            try
            {
                Word.Bookmarks bms = aRange.Document.Bookmarks;
                foreach (Word.Bookmark bm in bms)
                {
                    if (!bm.Name.StartsWith(SrcBkPrefix))
                    {
                        continue;
                    }
                    Word.Bookmark tar = GetABookMarkFromNameSafelly(bms, SrcBkName2TarBkName(bm.Name));
                    // The range must start at or after the source start and end at or before the
                    // target end, so it may lie in the source, in the target or across both. E.g.
                    // with the source at 100–140 and the target at 140–180, 130–150 matches but
                    // 170–190 does not; a caret at 180 fails the last test. The first matching
                    // pair in collection order wins.
                    if (tar != null && aRange.Start >= bm.Start && aRange.End <= tar.End && aRange.Start < tar.End)
                    {
                        srcBk = bm;
                        tarBk = tar;
                        return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            // -1 also covers an exception thrown during the scan.
            return -1;
        }

        /// <summary>
        /// 文档中最大的译文书签编号，没有时为0
        /// </summary>
        public static int GetMaxBookMarkId()
        {
            int maxId = 0;
            foreach (Word.Bookmark bm in Globals.ThisAddIn.ThisDocument.Bookmarks)
            {
                // E.g. myBookMark_Src12 gives 12, while myBookMark_Src12a and any target name are
                // ignored.
                Match m = Regex.Match(bm.Name, "^" + SrcBkPrefix + @"(\d+)$");
                if (m.Success)
                {
                    maxId = Math.Max(maxId, int.Parse(m.Groups[1].Value));
                }
            }
            return maxId;
        }

        /// <summary>
        /// 删除范围内失效的译文书签：空书签，以及缺少对应原文或译文书签的
        /// </summary>
        public static void DelRangeBookMark(Word.Range aRange)
        {
            Word.Bookmarks docBms = aRange.Document.Bookmarks;
            // The loop walks from the last index down, because deleting a bookmark shifts the
            // indices of the ones after it.
            for (int bi = aRange.Bookmarks.Count; bi >= 1; bi--)
            {
                object bmIndex = bi;
                Word.Bookmark bm = aRange.Bookmarks.get_Item(ref bmIndex);
                string pair;
                if (bm.Name.StartsWith(SrcBkPrefix))
                {
                    pair = SrcBkName2TarBkName(bm.Name);
                }
                else if (bm.Name.StartsWith(TarBkPrefix))
                {
                    // A target name maps back to its source name by swapping the prefix and
                    // keeping the suffix.
                    pair = SrcBkPrefix + bm.Name.Substring(TarBkPrefix.Length);
                }
                else
                {
                    continue;
                }
                // A bookmark is dropped when it has become empty or when its partner is missing
                // from the whole document. The partner is looked up in docBms, not in the range's
                // bookmarks.
                if (bm.Start == bm.End || GetABookMarkFromNameSafelly(docBms, pair) == null)
                {
                    bm.Delete();
                }
            }
        }

        /// <summary>
        /// 删除原文书签及其文本（sFlag非空时以它占位，之后由ClearTempFlag清除）
        /// </summary>
        public static void DeleteSrcBk(string sFlag, Word.Bookmark srcBk, ref Word.Bookmarks bms)
        {
            DeleteBkText(sFlag, srcBk, bms, false);
        }

        /// <summary>
        /// 删除译文书签；onlyBookmark为false时译文文本一并删除（sFlag非空时以它占位）
        /// </summary>
        public static void DeleteTarBk(string sFlag, Word.Bookmark tarBk, ref Word.Bookmarks bms, bool onlyBookmark)
        {
            DeleteBkText(sFlag, tarBk, bms, onlyBookmark);
        }

        private static void DeleteBkText(string sFlag, Word.Bookmark bk, Word.Bookmarks bms, bool onlyBookmark)
        {
            string name = bk.Name;
            if (!onlyBookmark)
            {
                Word.Range range = bk.Range.Duplicate;
                // Hidden is cleared before the text is replaced, so the flag text is not written
                // in hidden format.
                range.Font.Hidden = 0;
                range.Text = sFlag;
            }
            // The bookmark is looked up again by its saved name, because replacing its text may
            // already have removed it; only one that still exists is deleted.
            Word.Bookmark left = GetABookMarkFromNameSafelly(bms, name);
            if (left != null)
            {
                left.Delete();
            }
        }

        /// <summary>
        /// 从位置开始取一个需要翻译的范围：先在所在段落中按已有译文书签计算，
        /// isNew（从用户所选位置开始）时只找所在段落，否则依次找后面的段落
        /// </summary>
        public static Word.Range GetATransRange(Word.Range aPosRange, bool skipTranslated, bool isNew)
        {
            Word.Range aParaRange = GetParaRange(aPosRange);
            Word.Range aPos = aPosRange.Duplicate;
            while (aParaRange != null)
            {
                Word.Range aTransRange;
                // The counter is reset before each paragraph is tried.
                CalcAndGetATransRangeWorkCount = 0;
                // A candidate is accepted only when the calculation succeeds and NeedTrans says
                // its text still needs translating; otherwise the search moves to the next
                // paragraph.
                if (CalcAndGetATransRange(aPos.Duplicate, aParaRange.Duplicate, GetTransBookMarkArr(aParaRange), out aTransRange, skipTranslated)
                    && aTransRange != null && aTransRange.Text != null && NeedTrans(aTransRange.Text))
                {
                    return aTransRange;
                }
                // With isNew set, only the starting paragraph is searched.
                if (isNew)
                {
                    break;
                }
                aParaRange = GetNextParagraph(aPos, aParaRange, skipTranslated);
                if (aParaRange != null)
                {
                    aPos = aParaRange.Duplicate;
                    // Later paragraphs are searched from their beginning, so the position is
                    // collapsed to a caret there.
                    aPos.End = aPos.Start;
                }
            }
            return null;
        }

        /// <summary>
        /// 段落中各译文书签（原文、译文分别）所占的位置[开始, 结束]，按位置排序
        /// </summary>
        private static ArrayList GetTransBookMarkArr(Word.Range aParaRange)
        {
            List<int[]> spans = new List<int[]>();
            foreach (Word.Bookmark bm in aParaRange.Bookmarks)
            {
                if (bm.Name.StartsWith(SrcBkPrefix) || bm.Name.StartsWith(TarBkPrefix))
                {
                    spans.Add(new int[] { bm.Start, bm.End });
                }
            }
            // Each entry is an int[2] of start and end, with source and target spans as separate
            // entries, sorted by start so they come in text order.
            spans.Sort((a, b) => a[0].CompareTo(b[0]));
            return new ArrayList(spans);
        }
    }
}
