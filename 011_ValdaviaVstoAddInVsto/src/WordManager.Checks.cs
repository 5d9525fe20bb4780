/*
 * Builds the lists behind the two check forms. ExtractsText walks every sentence of the document,
 * cuts away the parts covered by translation bookmarks and gathers the rest as entries; a sentence
 * that touches a table gets the Table tag. GetTextSurroundByBookmarkNew pairs each source bookmark
 * with its target bookmark by name, runs the error checker on the cleaned texts and keeps only
 * pairs that have findings. Both report progress to the calling form on every pass, giving
 * CalcProgress the running count, the total, 10 and 90.
 */
using System;
using System.Collections.Generic;
using Valdavia.Framework.Business;
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class WordManager
    {
        /// <summary>
        /// 取出文档中尚未翻译的句子（漏译检查）：逐句去掉译文书签所占的部分，余下需要翻译的文本按出现顺序编号
        /// </summary>
        public static List<TextEntity> ExtractsText(Word.Document doc, FrmLeakCheck2 frmMain)
        {
            List<TextEntity> listText = new List<TextEntity>();
            Word.Sentences sentences = doc.Content.Sentences;
            int jcnt = 0;
            foreach (Word.Range sentence in sentences)
            {
                // If a sentence touches any table, all of its pieces are tagged as table text;
                // otherwise they count as body text.
                WordObjectFrom woType = sentence.Tables.Count > 0 ? WordObjectFrom.Table : WordObjectFrom.Word;
                foreach (Word.Range rng in SplitSentenceByBookmark(sentence))
                {
                    AddTextBox(ref listText, rng, woType);
                }
                // Progress counts sentences, not pieces, so a sentence split into many pieces
                // still moves the bar by one step.
                frmMain.NotifyProgressIndicator(CalcProgress(++jcnt, sentences.Count, 10, 90), "提取文本");
            }
            LogTextEntity(listText);
            return listText;
        }

        /// <summary>
        /// 逐个译文书签对检查错误（错误检查）：按原文在文档中的顺序，有错误的句对按类型记下检查结果
        /// </summary>
        public static List<WordTranslateUnitEx> GetTextSurroundByBookmarkNew(Word.Document doc, CheckError checkError, FrmErrorCheck frmMain)
        {
            List<WordTranslateUnitEx> listRet = new List<WordTranslateUnitEx>();
            List<Word.Bookmark> srcBms = new List<Word.Bookmark>();
            foreach (Word.Bookmark bm in doc.Bookmarks)
            {
                if (bm.Name.StartsWith("myBookMark_Src"))
                {
                    srcBms.Add(bm);
                }
            }
            // Sorting by start puts the pairs in document order, whatever order the collection
            // enumerates, so result numbers follow the text.
            srcBms.Sort((bm1, bm2) => bm1.Start.CompareTo(bm2.Start));
            int jcnt = 0;
            foreach (Word.Bookmark srcBm in srcBms)
            {
                frmMain.NotifyProgressIndicator(CalcProgress(++jcnt, srcBms.Count, 10, 90), "检查句对");
                Word.Bookmark tarBm = WordOptFunc.GetABookMarkFromNameSafelly(doc.Bookmarks, SrcBkName2TarBkName(srcBm.Name));
                // A source bookmark without its target uses no result number, but it still
                // advanced the progress count.
                if (tarBm == null)
                {
                    continue;
                }
                string src = Helper.GetClearText(srcBm.Range.Text), tar = Helper.GetClearText(tarBm.Range.Text);
                // Every error type starts as an empty string, so the loops below can append to and
                // read any key without checking for it.
                Dictionary<ErrorCheckType, string> dictResult = new Dictionary<ErrorCheckType, string>();
                foreach (ErrorCheckType type in Enum.GetValues(typeof(ErrorCheckType)))
                {
                    dictResult[type] = "";
                }
                // The checker's report is read as CRLF-separated lines of the form
                // "typeNumber_message"; e.g. "3_abc" appends "abc" under type 3. Each line must
                // have a numeric prefix before its first underscore.
                foreach (string line in checkError.CheckSentError(src, tar, 1).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int at = line.IndexOf('_');
                    ErrorCheckType type = (ErrorCheckType)int.Parse(line.Substring(0, at));
                    // Several messages of one type are joined with "\n" inside that type's entry.
                    dictResult[type] += (dictResult[type].Length > 0 ? "\n" : "") + line.Substring(at + 1);
                }
                string checkResult = "";
                foreach (ErrorCheckType type in Enum.GetValues(typeof(ErrorCheckType)))
                {
                    // Types are concatenated in enum order, and each non-empty block ends with
                    // "\n", so an empty checkResult means no findings.
                    checkResult += dictResult[type].Length > 0 ? dictResult[type] + "\n" : "";
                }
                if (checkResult.Length > 0)
                {
                    // Numbers are 1-based and consecutive over kept pairs only.
                    listRet.Add(new WordTranslateUnitEx(listRet.Count + 1, src, tar, checkResult, srcBm.Name, dictResult));
                }
            }
            return listRet;
        }
    }
}
