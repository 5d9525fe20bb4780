/*
 * Static helpers that prepare a Word document and pick out the text in it that is worth
 * translating. GetTextExcludeBookmark is the main path: it turns breaks into paragraph marks,
 * removes the add-in's bookmarked text, comments, list numbering and non-TOC fields, and saves the
 * document. It then converts the document to a temporary text file and turns the filtered,
 * sentence-split lines into numbered LostTransUnit items, reporting progress to the form as it
 * goes. GetTranslatablilityText cleans text and NeedTrans decides whether it is worth translating,
 * and AddTextBox reuses both. SplitSentenceByBookmark, Except, Contains and MergeCharRange work on
 * character ranges to cut bookmarked text out of a sentence and rejoin what remains into
 * contiguous ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Valdavia.Framework.Business;
using Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    public class WordManager
    {
        /// <summary>
        /// Running counter for TextEntity IDs. AddTextBox pre-increments it, so from the default of
        /// 0 the first entity gets 1, and numbering continues across calls.
        /// </summary>
        public static int id;
        public static int p;

        /// <summary>
        /// 根据书签删除区域
        /// </summary>
        /// <param name="bm"></param>
        public static void DeleteRangeByBookmark(Bookmark bm)
        {
            // Collects the bookmark name, any fallback units tried and the final count into one
            // TestMsg log line.
            string s = "";
            s += bm.Name;
            object oMissing = Type.Missing;
            object oMissing1 = Type.Missing;
            // Range.Delete returns the number of units deleted. A result of 0 triggers the retries
            // below, which pass an explicit unit, first words and then characters, with a count of
            // 0.
            int ret = bm.Range.Delete(ref oMissing, ref oMissing1);
            if (ret == 0)
            {
                oMissing = WdUnits.wdWord;
                oMissing1 = 0;
                ret = bm.Range.Delete(ref oMissing, ref oMissing1);
                s += " wdWord ";
            }
            if (ret == 0)
            {
                oMissing = WdUnits.wdCharacter;
                oMissing1 = 0;
                ret = bm.Range.Delete(ref oMissing, ref oMissing1);
                s += " wdCharacter ";
            }
            s += "->" + ret;
            PubFunction.TestMsg(s);
        }

        /// <summary>
        /// 计算进度
        /// </summary>
        /// <param name="jCount">位置</param>
        /// <param name="toCount">总数</param>
        /// <param name="pStart">开始进度</param>
        /// <param name="pEnd">结束进度</param>
        /// <returns>返回进度值</returns>
        public static int CalcProgress(int jCount, int toCount, int pStart, int pEnd)
        {
            // Maps position jCount of toCount onto the span after pStart, offset by 1. With pStart
            // 10, pEnd 50 and 5 of 10 done: 10 + 1 + 40 * 0.5 = 31, and the last item gives 51.
            // Both callers only call it inside loops over non-empty collections, so toCount is at
            // least 1 there.
            int p = pStart + 1 + (int)((pEnd - pStart) * (jCount * 1.0 / toCount));
            return p;
        }

        /// <summary>
        /// 获取可翻译性的文本
        /// </summary>
        /// <param name="source">原文</param>
        /// <returns></returns>
        public static string GetTranslatablilityText(string source)
        {
            // The two-character sequences are removed before their single characters. Otherwise
            // the lone \x000d and \x0001 replacements would break the pairs and leave the partner
            // characters behind.
            string nRet = source.Replace("\x0001\x0015", "");
            nRet = nRet.Replace("\x000d\x0007", "");
            nRet = nRet.Replace("\x000d", "");
            nRet = nRet.Replace("\x0001", "");
            // Only a leading symbol triggers removal, but Replace then drops every occurrence of
            // it. For example, "• a • b" becomes "a  b" after the trim.
            if (nRet.StartsWith("©"))
            {
                nRet = nRet.Replace("©", "");
            }
            if (nRet.StartsWith("•"))
            {
                nRet = nRet.Replace("•", "");
            }
            if (nRet.StartsWith("□"))
            {
                nRet = nRet.Replace("□", "");
            }
            return nRet.Trim();
        }

        /// <summary>
        /// 判断是否需要翻译
        /// </summary>
        /// <param name="sText">字符串</param>
        /// <returns>是否是该语言</returns>
        public static bool NeedTrans(string sText)
        {
            bool result = true;
            try
            {
                if (string.IsNullOrEmpty(sText))
                {
                    result = false;
                    return result;
                }
                //开头有两个以上字符是=号 不进行翻译
                if (sText.Trim().Length >= 2 && sText.Trim().IndexOf('=', 0, 1) != -1)
                {
                    // This applies when the trimmed text is at least two characters and its first
                    // character is '='. "=A1" stops here, while a lone "=" goes on to the pattern
                    // checks.
                    result = false;
                    return result;
                }
                // The patterns run in order, each removing its matches before the next one runs.
                // They strip URLs, e-mail-like addresses, digit groups joined by /, - or :, plain
                // or decimal numbers, and finally runs of punctuation. IgnorePatternWhitespace
                // lets the URL pattern span several lines.
                string[] patternArray = new string[] {
				@"\b(?:(?:https?|ftp|file)://|www\.|ftp\.)
	              (?:\([-A-Z0-9+&@#/%=~_|$?!:,.]*\)|[-A-Z0-9+&@#/%=~_|$?!:,.])*
	              (?:\([-A-Z0-9+&@#/%=~_|$?!:,.]*\)|[A-Z0-9+&@#/%=~_|$])",
				@"[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+", 
				@"\d+([/\-\:]\d+)+",
		        @"(-?\d+)(\.\d+)*",
                @"[~@#&_;'/<>,\x0001\$\!\%\*\(\)\^\+\-\=\|\[\]\{\}\:\?\.\\\。\！\：\？]+"
                        };

                foreach (string pattern in patternArray)
                {
                    sText = Regex.Replace(sText, pattern, "", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);
                    // Returns false as soon as nothing is left. For example, "3.14 %" loses "3.14"
                    // to the number pattern and then "%" to the punctuation pattern.
                    if (sText.Trim().Length == 0)
                    {
                        result = false;
                        return result;
                    }
                }
                if (sText.Trim() == "")
                {
                    result = false;
                }
            }
            catch
            {
                // Any failure during matching counts as translatable, so the text is kept rather
                // than dropped.
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 检查Word参数
        /// 1.不翻译书签；
        /// 2.不翻译目录
        /// </summary>
        public static List<LostTransUnit> GetTextExcludeBookmark(Document wordDocument, FrmLeakCheck frmMain, out string txtFile)
        {
            List<LostTransUnit> ltuList = new List<LostTransUnit>();
            try
            {
                // Section breaks (^b) and manual page breaks (^m) become paragraph marks before
                // the document is exported.
                WordOptFunc.Instance.Replace(wordDocument, "^b", "^p");
                WordOptFunc.Instance.Replace(wordDocument, "^m", "^p");
                //1.检查书签
                if (wordDocument.Bookmarks != null && wordDocument.Bookmarks.Count > 0)
                {
                    int j = 0;
                    int jCnt = wordDocument.Bookmarks.Count;
                    // Bookmarks are deleted while a snapshot of this collection is enumerated.
                    // Progress runs from 11 up to 51 over the bookmark count.
                    foreach (Bookmark myBookmark in wordDocument.Bookmarks.Cast<Bookmark>().ToList())
                    {
                        // Only bookmarks with the source or target prefix lose their text. Every
                        // other bookmark still advances the progress count.
                        if (myBookmark.Name.StartsWith("myBookMark_Src") || myBookmark.Name.StartsWith("myBookMark_Tar"))
                        {
                            DeleteRangeByBookmark(myBookmark);
                        }

                        int p = CalcProgress(++j, jCnt, 10, 50);
                        PubFunction.TestMsg("删除TCloud翻译书签 p:" + p);
                        frmMain.NotifyProgressIndicator(p, "处理书签");
                        System.Threading.Thread.Sleep(1);
                    }
                }
                if (wordDocument.Comments != null && wordDocument.Comments.Count > 0)
                {
                    // The comments are deleted from a copied list, so the deletions do not change
                    // the collection being enumerated.
                    foreach (Comment cm in wordDocument.Comments.Cast<Comment>().ToList())
                    {
                        cm.Delete();
                    }
                }

                if (wordDocument.ListParagraphs != null && wordDocument.ListParagraphs.Count > 0)
                {
                    foreach (Paragraph range in wordDocument.ListParagraphs)
                    {
                        //去掉编号
                        object o = WdNumberType.wdNumberNone;
                        // Removing the numbering keeps list labels out of the exported text.
                        range.Range.ListFormat.RemoveNumbers(ref o);
                    }
                }


                //删除目录以外的域
                if (wordDocument.Fields != null && wordDocument.Fields.Count > 0)
                {
                    // Iterates from the last field down, so deleting one does not shift the
                    // 1-based indexes still to be visited. Table-of-contents fields are kept.
                    for (int fi = wordDocument.Fields.Count; fi >= 1; fi--)
                    {
                        Field fd = wordDocument.Fields[fi];
                        if (fd.Type != WdFieldType.wdFieldTOC)
                        {
                                fd.Delete();
                        }
                    }
                }
                // The changes above are written to the document's own file, because the converter
                // reads the document from disk at FullName.
                wordDocument.Save();
                string docFilePath = wordDocument.FullName;
                txtFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileNameWithoutExtension(docFilePath) + ".txt");
                PubFunction.TestMsg("txtFile:" + txtFile);
                // Any older export of the same name is removed first, so a stale file is not read
                // if the conversion writes nothing new.
                if (System.IO.File.Exists(txtFile))
                {
                    System.IO.File.Delete(txtFile);
                }
                bool cvtRet = true;
                try
                {
                    // If this throws, cvtRet stays true, so only the File.Exists check below stops
                    // a missing file from being read. UnInitConverter runs either way.
                    cvtRet = ConvertTxt.Instance.ConvertToTxt(docFilePath, txtFile);
                }
                catch (Exception er)
                {
                    PubFunction.TestMsg(er);
                }
                finally
                {
                    ConvertTxt.Instance.UnInitConverter();
                }
                if(cvtRet && System.IO.File.Exists(txtFile))
                {
                    // The export is read as UTF-16 (Encoding.Unicode) and split on CRLF, with
                    // empty lines dropped.
                    string txtContent = System.IO.File.ReadAllText(txtFile, Encoding.Unicode);
                    if (!string.IsNullOrEmpty(txtContent))
                    {
                        string[] lines = txtContent.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        
                        // A line is kept if its cleaned text passes NeedTrans, but the original
                        // uncleaned line is what gets joined and sentence-split next.
                        var firstCharRngEnum=lines.Where(s =>
                                                        {
                                                            string theText = GetTranslatablilityText(s);
                                                            if (NeedTrans(theText)) return true;
                                                            return false;
                                                        });


                        List<string> firstCharRngList = new List<string>();
                        firstCharRngList.AddRange(firstCharRngEnum);

                        string[] ss = Translate.Instance.SplitSentence(string.Join("\r\n", firstCharRngList.ToArray()));
                        List<string> ssList = new List<string>();
                        ssList.AddRange(ss);

                        // After sentence splitting, blank pieces and pieces failing
                        // Helper.IsAllTransChars are dropped. The remaining sentences are numbered
                        // from 1 in order.
                        firstCharRngList = ssList
                            .FindAll(s => s != null && !string.IsNullOrEmpty(s.Trim()) && Helper.IsAllTransChars(s));


                        int j = 0;

                        foreach (string firstCharRng in firstCharRngList)
                        {
                            LostTransUnit ltu = new LostTransUnit();
                            ltu.No = ++j;
                            ltu.Text = firstCharRng.Trim();
                            PubFunction.TestMsg(string.Format("No:{0},Text:{1}", ltu.No, ltu.Text));
                            ltuList.Add(ltu);
                            // Second progress band, from 50 to 90, so the last sentence reports
                            // 91.
                            int p = CalcProgress(j, firstCharRngList.Count, 50, 90);
                            frmMain.NotifyProgressIndicator(p, "读取行");
                            PubFunction.TestMsg("按行读取文本p:" + p);
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                }
                
            }
            catch (Exception er)
            {
                // On any failure the caller gets an empty file path, along with whatever units
                // were collected before the exception.
                txtFile = "";
                PubFunction.TestMsg(er);
            }

            return ltuList;
        }

        /// <summary>
        /// 将SrcBookmarkName换为TarBookmarkName名
        /// </summary>
        /// <param name="SrcBkName"></param>
        /// <returns></returns>
        public static string SrcBkName2TarBkName(string SrcBkName)
        {
            // Drops as many characters as the source prefix has, 14, and puts the target prefix in
            // front: "myBookMark_Src7" becomes "myBookMark_Tar7". The prefix itself is not
            // checked, and a name shorter than 14 characters makes Substring throw.
            string bkName;
            int len = "myBookMark_Src".Length;
            int len2 = SrcBkName.Length;
            bkName = "myBookMark_Tar" + SrcBkName.Substring(len, (len2 - len));
            return bkName;
        }

        /// <summary>
        /// 是否含有TCloud的书签
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private static bool isContainTCloudBookmark(Range range)
        {
            bool isMyBk = false;
            try
            {
                if (range.Bookmarks.Count > 0)
                {
                    // The pattern matches either marker anywhere in the name, not only at the
                    // start.
                    Regex regex = new Regex("myBookMark_Src|myBookMark_Tar");
                    foreach (Bookmark bk in range.Bookmarks)
                    {
                        if (regex.IsMatch(bk.Name))
                        {
                            isMyBk = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                // An error while reading the bookmarks is treated as finding none of the add-in's
                // bookmarks.
                isMyBk = false;
                PubFunction.TestMsg(er);
            }
            return isMyBk;
        }

        /// <summary>
        /// 添加文本框子项并验证文本的特殊性
        /// </summary>
        /// <param name="listText">文本框列表</param>
        /// <param name="rng">每一个子项</param>
        private static void AddTextBox(ref List<TextEntity> listText, Range rng, WordObjectFrom woType)
        {
            //不是Tcloud自己添加的标签
            if (!isContainTCloudBookmark(rng))
            {
                // NeedTrans judges the cleaned text, and that cleaned form is also what the entity
                // stores. The id counter only advances for entries actually added.
                string theText = GetTranslatablilityText(rng.Text);
                if (NeedTrans(theText))
                {
                    listText.Add(new TextEntity(++id, rng, theText, woType));
                }
            }
        }

        /// <summary>
        /// 添加区域
        /// </summary>
        /// <param name="listSrc">区域列表</param>
        /// <param name="chars">字符列表</param>
        private static void AddCharsRange(List<Range> listSrc, Characters chars)
        {
            if (chars.Count > 0)
            {
                // Each element is a one-character Range, appended in document order.
                // MergeCharRange depends on that order because it compares neighbours.
                foreach (Range range in chars)
                {
                    listSrc.Add(range);
                }
            }
        }

        /// <summary>
        /// 合并的字符区域
        /// </summary>
        /// <param name="listExceptionStore"></param>
        /// <returns></returns>
        public static List<Range> MergeCharRange(List<Range> listExceptionStore)
        {
            // Starts a new group when the next range neither starts nor ends exactly one position
            // after the current one. Each group becomes one range from its first Start to its last
            // End, built on a Duplicate so the input ranges are not moved. Example: (0,1), (1,2),
            // (5,6) gives (0,2) and (5,6). A null or empty list gives an empty result.
            List<Range> retListRange = new List<Range>();
            List<Range> tmpListRange = new List<Range>();
            if (listExceptionStore != null && listExceptionStore.Count > 0)
            {
                for (int i = 0; i < listExceptionStore.Count; i++)
                {
                    tmpListRange.Add(listExceptionStore[i]);
                    // At the last element the open group is flushed and the loop stops, since
                    // there is no next range to compare.
                    if (i + 1 > listExceptionStore.Count - 1)
                    {
                        if (tmpListRange.Count > 0)
                        {
                            Range theRange = tmpListRange[0].Duplicate;
                            theRange.Start = tmpListRange[0].Start;
                            theRange.End = tmpListRange[tmpListRange.Count - 1].End;
                            retListRange.Add(theRange);
                        }
                        tmpListRange.Clear();
                        break;
                    }
                    if (listExceptionStore[i + 1].Start != listExceptionStore[i].Start + 1 &&
                       listExceptionStore[i + 1].End != listExceptionStore[i].End + 1)
                    {
                        if (tmpListRange.Count > 0)
                        {
                            Range theRange = tmpListRange[0].Duplicate;
                            theRange.Start = tmpListRange[0].Start;
                            theRange.End = tmpListRange[tmpListRange.Count - 1].End;
                            retListRange.Add(theRange);
                        }
                        tmpListRange.Clear();
                    }
                }
            }
            return retListRange;
        }

        /// <summary>
        /// 按书签分割句子
        /// </summary>
        /// <param name="aSentence"></param>
        /// <returns></returns>
        public static List<Range> SplitSentenceByBookmark(Range aSentence)
        {
            List<Range> listRange = new List<Range>();
            List<Range> listBmCharRng = new List<Range>();
            List<Range> listExceptionStore = new List<Range>();

            // A sentence without the add-in's bookmarks is returned whole, as a single range.
            if (!isContainTCloudBookmark(aSentence))
            {
                listRange.Add(aSentence);
                return listRange;
            }

            //句子中的书签的区域
            foreach (Bookmark bk in aSentence.Bookmarks)
            {
                // The characters of every bookmark in the sentence are collected, not only the
                // add-in's own, so any bookmarked text is cut out.
                AddCharsRange(listBmCharRng, bk.Range.Characters);
            }

            //当前句子的区域
            List<Range> thisSentenceChars = new List<Range>();
            if (aSentence.Characters.Count > 0)
            {
                AddCharsRange(thisSentenceChars, aSentence.Characters);
            }

            //获取无书签区域
            var exceptionStore = thisSentenceChars.Except(listBmCharRng, new CharRangeComparer());
            // CharRangeComparer decides which characters count as equal. Enumerable.Except also
            // removes duplicates, by that comparer, from the sentence's own character list.
            listExceptionStore = exceptionStore.ToList();
            //合并相邻区域
            listRange.AddRange(MergeCharRange(listExceptionStore));
            return listRange;
        }

        /// <summary>
        /// Matches on Start, End and Text through Contains instead of a comparer. With no bookmark
        /// characters it returns the input list itself, not a copy.
        /// </summary>
        public static List<Range> Except(List<Range> thisSentenceChars, List<Range> listBmCharRng)
        {
            List<Range> ls = new List<Range>();
            //当前句子中的字符区域
            if (listBmCharRng.Count == 0)
            {
                ls = thisSentenceChars;
                return ls;
            }
            foreach (Range firstCharRng in thisSentenceChars)
            {
                //当前区域不包含
                if (!Contains(listBmCharRng, firstCharRng))
                {
                    ls.Add(firstCharRng);
                }
            }
            return ls;
        }

        private static bool Contains(List<Range> listBmCharRng, Range firstCharRng)
        {
            // Each lookup scans the whole list, so Except costs roughly the product of the two
            // list sizes.
            return listBmCharRng.Exists(aChar => aChar.Start == firstCharRng.Start &&
                                           aChar.End == firstCharRng.End &&
                                           aChar.Text == firstCharRng.Text);
        }

        private static void LogTextEntity(List<TextEntity> listEntity)
        {
            foreach (TextEntity entity in listEntity)
            {
                // One log line per entity: ID, stored text, range start and end, then the range's
                // current document text.
                string s = string.Format("ID:{0},Text:{1},Range:({2},{3})-{4}\n",
                                         entity.ID,
                                         entity.Text,
                                         entity.Range.Start,
                                         entity.Range.End, 
                                         entity.Range.Text);
                PubFunction.TestMsg(s);
            }
        }
    }
}
