/*
 * Prepares a Word document for a check of untranslated text and supplies the text and range
 * helpers used around it. GetTextExcludeBookmark removes ranges under bookmarks left by an earlier
 * translation pass, then removes comments, list numbering and all fields except hyperlinks. It
 * saves the document, converts it to a temporary text file and filters that text into numbered
 * sentences. GetTranslatablilityText and NeedTrans decide whether a piece of text is worth
 * translating. The range helpers split a sentence range into runs of characters that no bookmark
 * covers. The static field id is a shared counter that AddTextBox increments on every entity it
 * adds.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Valdavia.Framework.Business;
    using Valdavia.VstoAddIn.Vsto;
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// Word, 句子级别的的管理类
    /// </summary>
    public partial class WordManager
    {
        /// <summary>
        /// Shared numbering for TextEntity items; AddTextBox pre-increments it, so starting from 0
        /// the first entity gets ID 1, and the count carries on across calls because only that
        /// increment touches it here.
        /// </summary>
        public static int id = 0;
        public static int p = 0;

        /// <summary>
        /// 清除原来的翻译工具的书签
        /// </summary>
        /// <param name="bm"></param>
        public static void DeleteRangeByBookmark(Word.Bookmark bm)
        {
            //依次去掉TCloud翻译标记、word、character
            string logmsg = "";

            logmsg += bm.Name;

            object missing1 = System.Type.Missing;
            object missing2 = System.Type.Missing;

            // With both arguments missing, Delete removes the whole bookmark range and returns the
            // number of units deleted; a result of 0 means nothing was removed.
            int r = bm.Range.Delete(ref missing1, ref missing2);

            if (r == 0)
            {
                // Fallback when the whole-range delete reported nothing: retry with word units and
                // a count of 0, then with character units below; the log line records which
                // retries ran.
                missing1 = Word.WdUnits.wdWord;
                missing2 = 0;
                r = bm.Range.Delete(ref missing1, ref missing2);
                logmsg += " wdWord ";
            }

            if (r == 0)
            {
                missing1 = Word.WdUnits.wdCharacter;
                missing2 = 0;
                r = bm.Range.Delete(ref missing1, ref missing2);
                logmsg += " wdCharacter ";
            }

            // The log ends with the last result, e.g. "myBookMark_Src3 wdWord ->1" when the first
            // attempt failed and the word retry deleted one unit.
            logmsg += "->" + r;

            PubFunction.TestMsg(logmsg);
        }

        /// <summary>
        /// 计算进度
        /// </summary>
        /// <param name="jCount">当前数据记录</param>
        /// <param name="toCount">总记录数</param>
        /// <param name="pStart">当前tcloudoffice进度条起始点</param>
        /// <param name="pEnd">当前tcloudoffice进度条终止点</param>
        /// <returns></returns>
        public static int CalcProgress(int jCount,int toCount,int pStart,int pEnd)
        {
            // Maps jCount of toCount linearly onto the bar segment, offset by one: jCount=5,
            // toCount=10, pStart=10, pEnd=50 gives 10+1+(int)(40*0.5)=31, and the last record
            // (jCount=toCount) gives pEnd+1=51. toCount must be positive; with 0 the
            // floating-point division gives no meaningful value.
            int p = pStart + 1 + (int)((pEnd - pStart) * (jCount * 1.0 / toCount));
            return p;
        }

        /// <summary>
        /// 获取可译性文本
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string GetTranslatablilityText(string source)
        {
            string t = source;
            //源文本中包含\u0001\u0015 和 \r\u0007 讲\u0001\u0015  替换为空
            t = t.Replace("\u0001\u0015", "");
            t = t.Replace("\r\u0007", "");
            //源文本中包含\u0001和\r 讲\u0001  替换为空
            t = t.Replace("\r", "");
            t = t.Replace("\u0001", "");

            //源文本以©、•或者□开头，则去掉这些符号
            if (t.StartsWith("©"))
            {
                // Replace removes every occurrence of the symbol, not just the leading one: "•a•b"
                // becomes "ab". The checks run in sequence on the result, so "©•x" loses both
                // marks.
                t = t.Replace("©", "");
            }
            if (t.StartsWith("•"))
            {
                t = t.Replace("•", "");
            }
            if (t.StartsWith("□"))
            {
                t = t.Replace("□", "");
            }
            // Trimming comes last, so a space that followed a removed bullet is dropped as well.
            return t.Trim();
        }

        /// <summary>
        /// 判断文本是否应该被翻译
        /// </summary>
        /// <param name="sText"></param>
        /// <returns></returns>
        public static bool NeedTrans(string sText)
        {
            // Text counts as translatable unless one of the checks below proves otherwise; any
            // exception also leaves it translatable.
            bool bResult = true;
            try
            {
                if (string.IsNullOrEmpty(sText))
                {
                    bResult = false;
                }
                else
                {
                    // IndexOf with start 0 and count 1 tests only the first character, so trimmed
                    // text of two or more characters that starts with '=' (such as "=SUM(A1)") is
                    // rejected at once. A lone "=" falls through to the punctuation pattern.
                    if (sText.Trim().Length >= 2 && sText.Trim().IndexOf('=', 0, 1) != -1)
                    {
                        bResult = false;
                    }
                    else
                    {
                        // Each pattern deletes its matches from the text that the earlier patterns
                        // left, so the checks build on one another. "Call 555-1234" loses
                        // "555-1234" but keeps "Call " and stays translatable, while "3.14"
                        // becomes empty at the number pattern and is rejected. IgnoreCase lets the
                        // A-Z classes match lower case, and (?x) makes the whitespace inside the
                        // first pattern insignificant.
                        string[] arPatterns = new string[]{
							 @"(?x)\b(?:(?:https?|ftp|file)://|www\.|ftp\.)
		              (?:\([-A-Z0-9+&@#/%=~_|$?!:,.]*\)|[-A-Z0-9+&@#/%=~_|$?!:,.])*
		              (?:\([-A-Z0-9+&@#/%=~_|$?!:,.]*\)|[A-Z0-9+&@#/%=~_|$])"
							,
                            //不翻译URL
							@"[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+",
                            //不翻译E-mail
							@"\d+([/\-\:]\d+)+",
                            //不翻译数字+/-+数字,如英文格式的日期
							@"(-?\d+)(\.\d+)*",
                            //不翻译单-双个数字,包括正负数，小数
							@"[~@#&_;'/<>,\u0001\$\!\%\*\(\)\^\+\-\=\|\[\]\{\}\:\?\.\\\。\！\：\？]+"
							//不翻译特殊字符
						};
                        foreach (string sPattern in arPatterns)
                        {
                            sText = System.Text.RegularExpressions.Regex.Replace(sText, sPattern, "", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            if (sText.Trim().Length == 0)
                            {
                                bResult = false;
                                break;
                            }
                        }
                    }
                    // When the '=' branch rejected the text the regex loop did not run, so this
                    // check only repeats the emptiness test on the text as it stands.
                    if (sText.Trim() == "")
                    {
                        bResult = false;
                    }
                }
            }
            catch
            {
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Cleans the document in place and saves it, converts the saved file to a UTF-16 text file
        /// in the temp folder, and returns its lines as LostTransUnit items numbered from 1. Lines
        /// that fail the translatability filters are dropped, and the rest go through sentence
        /// splitting and a character-set filter. Progress is reported in two segments, 10–50 while
        /// bookmarks are processed and 50–90 while lines are read. On any failure txtFile is set to
        /// "" and the units collected so far are returned.
        /// </summary>
        public static List<LostTransUnit> GetTextExcludeBookmark(Word.Document wordDocument, FrmLeakCheck2 frmMain, out string txtFile)
        {
            List<LostTransUnit> lstRet = new List<LostTransUnit>();
            try
            {
                // ^b (section break) and ^m (manual page break) are turned into paragraph marks,
                // so they end up as line breaks in the converted text.
                WordOptFunc.Instance.Replace(wordDocument, "^b", "^p");
                WordOptFunc.Instance.Replace(wordDocument, "^m", "^p");


                #region 取书签文本
                if (wordDocument.Bookmarks != null && wordDocument.Bookmarks.Count > 0)
                {
                    int jcnt = 0;
                    int bmcnt = wordDocument.Bookmarks.Count;
                    int p = 0;
                    // The loop walks backwards because deleting a bookmark's range can remove that
                    // bookmark and others with it, which shrinks the collection.
                    for (int bi = wordDocument.Bookmarks.Count; bi >= 1; bi--)
                    {
                        // A deletion can remove several bookmarks at once, leaving bi past the new
                        // count; such indexes are skipped instead of read.
                        if (bi > wordDocument.Bookmarks.Count)
                        {
                            continue;
                        }
                        object bmIndex = bi;
                        Word.Bookmark bm = wordDocument.Bookmarks.get_Item(ref bmIndex);
                        //清除tcloud翻译生成对应的书签
                        if (bm.Name.StartsWith("myBookMark_Src")
                            || bm.Name.StartsWith("myBookMark_Tar"))
                        {
                            DeleteRangeByBookmark(bm);
                        }

                        //最终的字符文本应该是扣除书签后的文本
                        //需要扣除书签后，才能得到修改后的完整的字符文本

                        p = WordManager.CalcProgress(
                            ++jcnt, bmcnt, 10, 50);
                        PubFunction.TestMsg("删除TCloud翻译书签 p:" + p);

                        //显示进度
                        frmMain.NotifyProgressIndicator(p, "处理书签");

                        System.Threading.Thread.Sleep(1);
                    }
                }

                #endregion 取书签文本

                #region 删除原来的评论

                if (wordDocument.Comments != null && wordDocument.Comments.Count > 0)
                {
                    // Comments are deleted from the last to the first so that each deletion does
                    // not shift the indexes still to be visited.
                    for (int ci = wordDocument.Comments.Count; ci >= 1; ci--)
                    {
                        Word.Comment item = wordDocument.Comments[ci];
                        item.Delete();
                    }
                }

                #endregion

                #region 删除点--Word格式中的项目符号和编号

                if (wordDocument.ListParagraphs!=null &&wordDocument.ListParagraphs.Count>0)
                {
                    // Removes paragraph numbering and bullets from list paragraphs, so list labels
                    // do not appear as text in the converted output.
                    foreach (Word.Paragraph item in wordDocument.ListParagraphs)
                    {
                        object numberType = Word.WdNumberType.wdNumberParagraph;
                        item.Range.ListFormat.RemoveNumbers(ref numberType);
                    }    
                }

                #endregion


                #region 删除域
                if (wordDocument.Fields != null && wordDocument.Fields.Count > 0)
                {
                    // Fields are deleted backwards for the same index-shifting reason; hyperlink
                    // fields are kept.
                    for (int fi = wordDocument.Fields.Count; fi >= 1; fi--)
                    {
                        Word.Field item = wordDocument.Fields[fi];
                        //保留超链接域
                        if (item.Type != Word.WdFieldType.wdFieldHyperlink)
                        {
                            item.Delete();                        
                        }
                    }
                }

                #endregion

                // The converter reads from sPath, so the cleanup must be on disk first; this also
                // writes the cleanup into the document's own file.
                wordDocument.Save();
                string sPath = wordDocument.FullName;

                // The text file is named after the document, so "Report.docx" becomes Report.txt
                // in the temp folder; documents sharing a base name share this file, and any
                // earlier copy is deleted first.
                txtFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(sPath)+".txt");
                PubFunction.TestMsg("txtFile:" + txtFile);
                // 如果存在则删除
                if (File.Exists(txtFile))
                {
                    File.Delete(txtFile);
                }

                // t starts true, so if ConvertToTxt throws, the text is still read whenever a text
                // file happens to exist.
                bool t = true;
                #region 取文本
                try
                {
                    t = ConvertTxt.Instance.ConvertToTxt(sPath, txtFile);
                }
                catch (Exception ex)
                {
                    PubFunction.TestMsg(ex);
                }
                finally
                {
                    // The converter is uninitialised in finally, whether the conversion succeeded
                    // or threw.
                    ConvertTxt.Instance.UnInitConverter();
                }
                #endregion 取文本

                if (t && File.Exists(txtFile))
                {
                    //读取文本
                    string t1 = File.ReadAllText(txtFile, Encoding.Unicode);

                    if (!string.IsNullOrEmpty(t1))
                    {
                        // Splitting on CRLF with RemoveEmptyEntries drops blank lines before any
                        // filtering.
                        string[] allLines = t1.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                        //剔掉不应该被处理的文本
                        List<string> listLines = new List<string>();
                        listLines.AddRange(allLines);
                        // Each line is tested in its cleaned form, but the raw line is what is
                        // kept.
                        listLines = listLines.FindAll(delegate(string s)
                        {
                            string c = GetTranslatablilityText(s);
                            //判断文本是否应该被翻译
                            if (NeedTrans(c))
                            {
                                return true;
                            }
                            return false;
                        });

                        //分句
                        string[] splitStrs = Translate.Instance.SplitSentence(string.Join("\r\n", listLines.ToArray()));
                        List<string> listLinesSplit = new List<string>();
                        listLinesSplit.AddRange(splitStrs);
                        listLines = listLinesSplit;

                        //针对Gana字符之类不翻译的，也剔掉不应该被处理的文本
                        listLines = listLines.FindAll(delegate(string s)
                        {
                            // A second filter drops null or blank sentences and any for which
                            // Helper.IsAllTransChars returns false.
                            if (s != null && !string.IsNullOrEmpty(s.Trim()) && Helper.IsAllTransChars(s))
                            {
                                return true;
                            }
                            return false;
                        });

                        // Numbering follows the filtered order and starts at 1; the stored text is
                        // trimmed.
                        int no = 0; int jcnt = 0;
                        foreach (string line in listLines)
                        {
                            LostTransUnit lost = new LostTransUnit();
                            lost.No = ++no;
                            lost.Text = line.Trim();
                            PubFunction.TestMsg(
                                string.Format("No:{0},Text:{1}",
                                lost.No,
                                lost.Text)
                                );

                            lstRet.Add(lost);


                            // Progress maps onto 50–90, so the last sentence reports 91.
                            int t2 = WordManager.CalcProgress(
                            ++jcnt, listLines.Count, 50, 90);
                            //显示进度
                            frmMain.NotifyProgressIndicator(t2, "读取行");
                            PubFunction.TestMsg("按行读取文本p:" + t2);
                                

                            System.Threading.Thread.Sleep(1);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The out parameter must be assigned on every path; this covers failures before
                // txtFile was built.
                txtFile = "";
                PubFunction.TestMsg(ex);
            }
            return lstRet;
        }

        /// <summary>
        /// 取原书签名称并替换成目标书签名称
        /// </summary>
        /// <param name="SrcBkName"></param>
        /// <returns></returns>
        public static string SrcBkName2TarBkName(string SrcBkName)
        {
            string TarBkName;

            // The first "myBookMark_Src".Length characters are replaced by the target prefix, so
            // "myBookMark_Src17" becomes "myBookMark_Tar17". The prefix itself is not checked, and
            // a name shorter than the prefix makes Substring throw.
            int i = "myBookMark_Src".Length;

            int srclen = SrcBkName.Length;

            TarBkName = "myBookMark_Tar"
                + SrcBkName.Substring(i, srclen - i);

            return TarBkName;
        }

        /// <summary>
        /// 是否已包含TCloud翻译产生的书签
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private static bool isContainTCloudBookmark(Word.Range range)
        {
            bool ret = false;
            try
            {
                if (range.Bookmarks.Count > 0)
                {
                    // The regex matches either prefix anywhere in the name, whereas
                    // GetTextExcludeBookmark requires the name to start with it.
                    System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"myBookMark_Src|myBookMark_Tar");

                    foreach (Word.Bookmark bookmark in range.Bookmarks)
                    {
                        if (reg.IsMatch(bookmark.Name))
                        {
                            ret = true; break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // If reading the bookmarks fails, the range is treated as carrying no translation
                // bookmark.
                ret = false;
                PubFunction.TestMsg(ex);
            }
            return ret;
        }

        /// <summary>
        /// 把匹配项放入集合
        /// </summary>
        /// <param name="listText"></param>
        private static void AddTextBox(ref List<TextEntity> listText, Word.Range rng, WordObjectFrom woType)
        {
            //已经编辑过
            if (!isContainTCloudBookmark(rng))
            {
                // Ranges that already carry a translation bookmark are skipped; for the rest the
                // entity stores the cleaned text together with the range.
                string text = GetTranslatablilityText(rng.Text);

                if (NeedTrans(text))
                {
                    listText.Add(new TextEntity(++id, (Word.Range)rng, text, woType));
                }
            }
        }

        /// <summary>
        /// 添加每个chars字符类
        /// </summary>
        /// <param name="listSrc"></param>
        /// <param name="chars"></param>
        private static void AddCharsRange(List<Word.Range> listSrc, Word.Characters chars)
        {
            if (chars.Count > 0)
            {
                // Each element of a Characters collection is a one-character Range, so the list
                // ends up with one entry per character.
                foreach (Word.Range c in chars)
                {
                    listSrc.Add(c);
                }
            }
        }

        /// <summary>
        /// 合并字符集合为字符串
        /// </summary>
        /// <param name="listExceptionStore"></param>
        /// <returns></returns>
        public static List<Word.Range> MergeCharRange(List<Word.Range> listExceptionStore)
        {
            // Groups a position-ordered list of character ranges into runs of neighbours. For
            // characters starting at 3, 4, 5, 9 and 10, the runs are 3–6 and 9–11. A null or empty
            // list gives an empty result.
            List<Word.Range> listRet = new List<Word.Range>();
            List<Word.Range> listTem = new List<Word.Range>();

            if (listExceptionStore != null && listExceptionStore.Count > 0)
            {
                for (int i = 0; i < listExceptionStore.Count; i++)
                {
                    listTem.Add(listExceptionStore[i]);

                    // At the last element the pending run is flushed and the loop ends, so the
                    // final run is never lost.
                    if (i + 1 > listExceptionStore.Count - 1)
                    {
                        if (listTem.Count > 0)
                        {
                            // Duplicate gives an independent range, so resetting Start and End
                            // widens the copy without moving the first character's range.
                            Word.Range a = listTem[0].Duplicate;
                            a.Start = listTem[0].Start;
                            a.End = listTem[listTem.Count - 1].End;
                            listRet.Add(a);
                        }
                        listTem.Clear();
                        break;
                    }

                    // A run ends only when the next character neither starts one after the current
                    // start nor ends one after the current end; both tests must fail.
                    if (listExceptionStore[i + 1].Start != listExceptionStore[i].Start + 1
                        && listExceptionStore[i + 1].End != listExceptionStore[i].End + 1)
                    {
                        if (listTem.Count > 0)
                        {
                            Word.Range a = listTem[0].Duplicate;
                            a.Start = listTem[0].Start;
                            a.End = listTem[listTem.Count - 1].End;
                            listRet.Add(a);
                        }
                        listTem.Clear();
                    }
                }
            }
            return listRet;
        }

        /// <summary>
        /// 按翻译书签把句子拆分为需要翻译的区域
        /// </summary>
        /// <param name="aSentence"></param>
        /// <returns></returns>
        public static List<Word.Range> SplitSentenceByBookmark(Word.Range aSentence)
        {
            // 将现有的区域分为几个需要翻译的区域   
            List<Word.Range> listRet = new List<Word.Range>();

            List<Word.Range> listBM = new List<Word.Range>();
            List<Word.Range> listExceptionStore = new List<Word.Range>();

            // A sentence without translation bookmarks is returned whole as a single range.
            if (!isContainTCloudBookmark(aSentence))
            {
                listRet.Add(aSentence);
            }
            else
            {
                // Every bookmark inside the sentence contributes its characters, not only those
                // with the translation prefixes.
                foreach (Word.Bookmark bm in aSentence.Bookmarks)
                {
                    AddCharsRange(listBM, bm.Range.Characters);
                }

                List<Word.Range> thisSentenceChars = new List<Word.Range>();

                if (aSentence.Characters.Count > 0)
                {
                    AddCharsRange(thisSentenceChars, aSentence.Characters);
                }

                // Sentence characters that no bookmark covers are merged into runs. For characters
                // 0–9 with a bookmark over 3–5, the result is the ranges 0–3 and 6–10.
                var res = Except(thisSentenceChars, listBM);
                listExceptionStore.AddRange(res);

                listRet.AddRange(MergeCharRange(listExceptionStore));
            }
            return listRet;
        }

        /// <summary>
        /// 从当前句子中剔除翻译之后产生的书签文本范围
        /// </summary>
        /// <param name="thisSentenceChars"></param>
        /// <param name="listBmCharRng"></param>
        /// <returns></returns>
        public static List<Word.Range> Except(List<Word.Range> thisSentenceChars, List<Word.Range> listBmCharRng)
        {
            List<Word.Range> listRet = new List<Word.Range>();

            // With no bookmark characters the input list itself is returned, not a copy.
            if (listBmCharRng.Count == 0)
            {
                listRet = thisSentenceChars;
            }
            else
            {
                // Every sentence character is compared against every bookmark character, so the
                // cost grows with the product of the two counts.
                foreach (var item in thisSentenceChars)
                {
                    if (!Contains(listBmCharRng, item))
                    {
                        listRet.Add(item);
                    }
                }
            }

            return listRet;
        }

        /// <summary>
        /// 是否包含
        /// </summary>
        /// <param name="listBmCharRng"></param>
        /// <param name="firstCharRng"></param>
        /// <returns></returns>
        private static bool Contains(List<Word.Range> listBmCharRng, Word.Range firstCharRng)
        {
            //逐一判断是否包含
            return listBmCharRng.Exists(aChar =>
            {
                // Characters are matched by start, end and text rather than by reference, because
                // the two lists hold separately obtained Range objects.
                return aChar.Start == firstCharRng.Start && aChar.End == firstCharRng.End && aChar.Text == firstCharRng.Text;
            });
        }

        /// <summary>
        /// 输出TextEntity内容
        /// </summary>
        /// <param name="listEntity"></param>
        private static void LogTextEntity(List<TextEntity> listEntity)
        {
            foreach (TextEntity item in listEntity)
            {
                // Each line prints the stored cleaned text next to the range's positions and its
                // current raw text, so the two can be compared in the log.
                string s = string.Format("ID:{0},Text:{1},Range:({2},{3})-{4}\n",
                    item.ID,
                    item.Text,
                    item.Range.Start, item.Range.End, item.Range.Text
                    );

                PubFunction.TestMsg(s);
            }
        }
    }
}
