/*
 * Finds and replaces text inside translation bookmark pairs. Each source bookmark is paired with
 * the target bookmark whose name SrcBkName2TarBkName derives from it. GetBookmarkNearestCursor2
 * picks the pair at or after the cursor. ReplaceAll rewrites every pair whose texts match the
 * search, while btnReplace_Click replaces only the current hit as a tracked revision and then
 * finds the next one. Both go through ReplaceInTarget, which re-extends the target bookmark when
 * the new text grows past its old end.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class FrmSearchAndReplace
    {
        /// <summary>
        /// 光标所在的书签对，光标不在书签对中时取光标之后最近的原文书签及其译文书签；书签列表从文档重新读取
        /// </summary>
        public void GetBookmarkNearestCursor2(Selection selection, BookmarkOrientation bookmarkOri, out Bookmark bmSrc, out Bookmark bmTar)
        {
            bmSrc = null;
            bmTar = null;
            // Both cached bookmark lists are cleared first. The loop below treats a null
            // ListSourceBms as an empty list, which leaves both outputs null.
            _listBookmarks = null;
            ListSourceBms = null;
            int inSrcOrTar;
            // For any orientation other than Down, the method returns at once with both outputs
            // null, because short-circuit evaluation skips InTransBookmark. With Down, it returns
            // the pair holding the cursor only when both bookmarks were found.
            if (bookmarkOri != BookmarkOrientation.Down || (InTransBookmark(selection, out bmSrc, out bmTar, out inSrcOrTar) && bmSrc != null && bmTar != null))
            {
                return;
            }
            // InTransBookmark may have filled one output, so the search restarts from null.
            bmSrc = null;
            foreach (Bookmark bm in ListSourceBms ?? new List<Bookmark>())
            {
                // Keeps the source bookmark with the smallest Start at or after the cursor. With
                // starts 40, 12 and 25 and the cursor at 20, bmSrc ends at 25, and on equal starts
                // the first one found stays.
                if (bm.Start >= selection.Start && (bmSrc == null || bm.Start < bmSrc.Start))
                {
                    bmSrc = bm;
                }
            }
            bmTar = bmSrc == null ? null : WordOptFunc.GetABookMarkFromNameSafelly(WordOptFunc.SrcBkName2TarBkName(bmSrc.Name));
            // A source without a target is dropped, so callers always get both bookmarks or
            // neither.
            if (bmTar == null)
            {
                bmSrc = null;
            }
        }

        /// <summary>
        /// 全部替换：原文含src、译文含tar的书签对中，译文里的tar都换成newTar
        /// </summary>
        private void ReplaceAll(string src, string tar, string newTar)
        {
            Document doc = Globals.ThisAddIn.ThisDocument;
            List<Bookmark> srcBms = new List<Bookmark>();
            // Source bookmarks are gathered before any replacement because ReplaceInTarget may
            // re-add bookmarks, and this avoids enumerating doc.Bookmarks while that happens.
            foreach (Bookmark bm in doc.Bookmarks)
            {
                if (bm.Name.StartsWith("myBookMark_Src"))
                {
                    srcBms.Add(bm);
                }
            }
            foreach (Bookmark bmSrc in srcBms)
            {
                Bookmark bmTar = WordOptFunc.GetABookMarkFromNameSafelly(doc.Bookmarks, WordOptFunc.SrcBkName2TarBkName(bmSrc.Name));
                if (bmTar != null && Helper.ContainBySentencePair(Helper.GetClearText(bmSrc.Range.Text), Helper.GetClearText(bmTar.Range.Text), src, tar))
                {
                    ReplaceInTarget(bmTar, null, tar, newTar);
                }
            }
        }

        /// <summary>
        /// 替换：把查找下一个选中的译文部分换成替换译文（作为修订），再查找下一个
        /// </summary>
        private void btnReplace_Click(object sender, EventArgs e)
        {
            string tar = Helper.GetClearText(this.tbTransTar.Text.Trim());
            string tar2 = this.tbTransReplace.Text.Trim();
            if (string.IsNullOrEmpty(tar2))
            {
                Msg.ShowMsgBoxBySys("系统提示", "替换译文不能为空！", MsgType.WARNING, true, this);
                return;
            }
            Range found = Globals.ThisAddIn.WSelection.Range;
            // Replaces only when the selection text equals the cleaned find text exactly and lies
            // inside bmTarget. Otherwise the click just moves on to the next hit.
            if (bmTarget != null && !string.IsNullOrEmpty(tar) && found.Text == tar && found.Start >= bmTarget.Start && found.End <= bmTarget.End)
            {
                bool oldValue_TrackRevisions = Globals.ThisAddIn.ThisDocument.TrackRevisions;
                // Forces revision tracking on so the replacement is recorded as a revision, then
                // restores the previous setting.
                Globals.ThisAddIn.ThisDocument.TrackRevisions = true;
                ReplaceInTarget(bmTarget, found, tar, tar2);
                Globals.ThisAddIn.ThisDocument.TrackRevisions = oldValue_TrackRevisions;
            }
            btnFindNext_Click(sender, e);
        }

        /// <summary>
        /// 译文书签中的tar换成newTar（range非null时只换range）；替换后译文书签仍覆盖替换所得的文本
        /// </summary>
        private static void ReplaceInTarget(Bookmark bmTar, Range range, string tar, string newTar)
        {
            Document doc = bmTar.Range.Document;
            int start = bmTar.Start, end = bmTar.End, docEnd = doc.Content.End;
            if (range != null)
            {
                range.Text = newTar;
            }
            else
            {
                // Case-sensitive replace-all confined to the bookmark's range, stopping at its end
                // instead of wrapping.
                object findText = tar, replaceWith = newTar, matchCase = true, wrap = WdFindWrap.wdFindStop, replace = WdReplace.wdReplaceAll, missing = Type.Missing;
                Range tarRange = bmTar.Range;
                tarRange.Find.ClearFormatting();
                tarRange.Find.Execute(ref findText, ref matchCase, ref missing, ref missing, ref missing, ref missing, ref missing, ref wrap,
                    ref missing, ref replaceWith, ref replace, ref missing, ref missing, ref missing, ref missing);
            }
            // The new end is the old end plus the change in document length. A bookmark at 100–150
            // in a document that grows from 500 to 502 characters gives 152. The bookmark is
            // re-added under its own name only when it now ends short of that position.
            object oStart = start, oEnd = end + doc.Content.End - docEnd;
            if (bmTar.End < (int)oEnd)
            {
                object newRange = doc.Range(ref oStart, ref oEnd);
                doc.Bookmarks.Add(bmTar.Name, ref newRange);
            }
        }
    }
}
