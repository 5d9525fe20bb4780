/*
 * Scans the export document's bookmarks and hands those whose names start with the source or
 * target prefix to a collector for the chosen export mode. Each call covers a slice of at most
 * preMissionCount bookmarks, beginning at a start index passed as object. Paragraph mode numbers
 * target paragraphs. Sentence mode stores text and absolute positions. Target-only mode keeps just
 * the bookmark objects. Every collector call runs under a lock on allBks, so the shared lists and
 * paragraph counter change one caller at a time, and each scan decrements thCount when it ends.
 */
using System;
using System.Threading;
using Valdavia.Framework.Business;
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class ExportTranslation
    {
        /// <summary>
        /// 段段对照：记下原文、译文书签；译文按所在段落编号（ParaID）和段内位置记下文本
        /// </summary>
        private void GetAllBookmarksForPara(object startIndex)
        {
            CollectBookmarks(startIndex, delegate(Word.Bookmark bk, bool isSrc)
            {
                allBks.Add(bk);
                if (isSrc)
                {
                    srcBookMarkList.Add(bk);
                    return;
                }
                tarBookMarkList.Add(bk);
                Word.Range para = bk.Range.Paragraphs[1].Range;
                // The key is the paragraph's start offset as a string, so all target bookmarks in
                // one paragraph share one ParaID, and a newly seen paragraph gets the next
                // paraCount value.
                string key = para.Start.ToString();
                if (!paraIDList.ContainsKey(key))
                {
                    paraIDList.Add(key, ++paraCount);
                }
                // bkStartIndex is relative to the paragraph start here, unlike sentence mode,
                // which stores the absolute document Start.
                tarBookInfoList.Add(new BookmarkInfo { BookmarkName = bk.Name, ParaID = paraIDList[key], bkStartIndex = bk.Start - para.Start, Text = bk.Range.Text });
            });
        }

        /// <summary>
        /// 并列对照：记下原文、译文的文本和在文档中的位置（表格按原文位置排行）
        /// </summary>
        private void GetAllBookmarksForSent(object startIndex)
        {
            CollectBookmarks(startIndex, delegate(Word.Bookmark bk, bool isSrc)
            {
                allBks.Add(bk);
                (isSrc ? srcBookInfoList : tarBookInfoList).Add(new BookmarkInfo { BookmarkName = bk.Name, bkStartIndex = bk.Start, Text = bk.Range.Text ?? "" });
            });
        }

        /// <summary>
        /// 纯译文：记下原文、译文书签
        /// </summary>
        private void GetAllBookmarksForTar(object startIndex)
        {
            CollectBookmarks(startIndex, delegate(Word.Bookmark bk, bool isSrc)
            {
                (isSrc ? srcBookMarkList : tarBookMarkList).Add(bk);
            });
        }

        /// <summary>
        /// 收集线程：从startIndex起的preMissionCount个书签中，原文/译文书签交给collect（各线程依次记入）
        /// </summary>
        private void CollectBookmarks(object startIndex, Action<Word.Bookmark, bool> collect)
        {
            Word.Bookmarks bms = wordExportForm.wordDocument.Bookmarks;
            int index = (int)startIndex;
            // The loop ends after preMissionCount items, when needStop is set, or at the
            // collection end. Word's collection is 1-based, hence index + 1 below.
            for (int i = 0; i < preMissionCount && !needStop && index < bms.Count; i++, index++)
            {
                try
                {
                    object item = index + 1;
                    Word.Bookmark bk = bms.get_Item(ref item);
                    bool isSrc = bk.Name.StartsWith("myBookMark_Src");
                    if (isSrc || bk.Name.StartsWith("myBookMark_Tar"))
                    {
                        lock (allBks)
                        {
                            collect(bk, isSrc);
                        }
                    }
                }
                catch (Exception ex)
                {
                    PubFunction.TestMsg(ex);
                }
                // workCount counts every visited bookmark, matched or not, including ones whose
                // handling threw.
                workCount++;
            }
            // thCount drops by one atomically as each scan finishes, whether it ran its full slice
            // or stopped early.
            Interlocked.Decrement(ref thCount);
        }
    }
}
