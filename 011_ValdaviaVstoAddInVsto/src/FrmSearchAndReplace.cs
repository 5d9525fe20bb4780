/*
 * Runs a Word find-and-replace dialog over paired bookmarks. A source bookmark whose name starts
 * with myBookMark_Src is matched to the target bookmark named myBookMark_Tar plus the same suffix.
 * When the form is shown, it prefills the query from the pair under the cursor and resets the
 * search state. Find Next passes the trimmed, cleaned query to FindItInAllBookmarksOptimized2. On
 * its first run that method locates the pair at or after the cursor; after that it advances one
 * pair per click, keeping the current pair and the lap's starting pair in fields between clicks.
 * Replace All turns on tracked changes and balloon view around ReplaceAll, then restores the
 * settings. The form is a single shared instance that hides instead of closing.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 搜索和替换窗体
    /// </summary>
    public partial class FrmSearchAndReplace : ImeForm
    {
        #region Variables and Properties
        
        /// <summary>
        /// Set to true by the search methods when a target part has been selected.
        /// </summary>
        private bool isLooked = false;
        /// <summary>
        /// Backing field for Instance; it keeps the same form object alive across show/hide cycles.
        /// </summary>
        private static FrmSearchAndReplace _instance;
        /// <summary>
        /// oldSrc and oldTar hold the last query that Find Next ran. btnFindNext_Click compares
        /// them with the new query to decide whether to restart from the cursor. They are reset to
        /// empty whenever the form becomes visible.
        /// </summary>
        private string oldSrc ="";
        private string oldTar = "";
        private string searchOldSrc = string.Empty;
        private string searchOldTar = string.Empty;
        /// <summary>
        /// Lazily filled snapshot of every bookmark in the document; see ListBookmarks.
        /// </summary>
        private List<Microsoft.Office.Interop.Word.Bookmark> _listBookmarks;
        private List<Bookmark> _listSortedByLocationBookmarks;
        private List<Bookmark> _listSourceBms;
        /// <summary>
        /// When false, the next find first locates the pair near the cursor; when true, it
        /// continues from the bmSource field. It is cleared on show and whenever the query text
        /// changes.
        /// </summary>
        private bool runOnlyOnce = false;
        /// <summary>
        /// bmSource and bmTarget are the current pair, kept between Find Next clicks.
        /// GetBookmarkNearestCursor2 fills them through out arguments, and the step methods advance
        /// them.
        /// </summary>
        private Bookmark bmSource;
        private Bookmark bmTarget;
        /// <summary>
        /// Position returned by the next-bookmark helpers. In the FindItInAllBookmarks family, -1
        /// means no further pair was found and triggers the "search from the top?" prompt.
        /// </summary>
        private int nextseq = 0;
        /// <summary>
        /// Source bookmark where the current lap began. Reaching it again through the step methods
        /// shows the "search finished" message.
        /// </summary>
        private Bookmark bmSrcStart;

        /// <summary>
        /// 获取包含MyBookMark_Src的书签列表
        /// </summary>
        public List<Bookmark> ListSourceBms
        {
            // Builds the list once and reuses the cached list on later reads until the setter
            // replaces it.
            get
            {
                // FindAll below returns a new list, so the filtering and sorting never change the
                // ListBookmarks cache.
                var listBms = this.ListBookmarks;

                try
                {
                    if (_listSourceBms == null)
                    {
                        listBms = listBms.FindAll(bm => { return bm.Name.StartsWith("myBookMark_Src"); });

                        // Sorts by the numeric suffix, not by string order. For example,
                        // myBookMark_Src2 (2) comes before myBookMark_Src10 (10), although a plain
                        // string compare would put "10" first.
                        listBms.Sort((bm1, bm2) =>
                        {
                            // A suffix that is not an integer makes int.Parse throw. The catch
                            // then logs the error and the cache stays null, so this getter returns
                            // null.
                            var seq1 = int.Parse(bm1.Name.Replace("myBookMark_Src", ""));
                            var seq2 = int.Parse(bm2.Name.Replace("myBookMark_Src", ""));
                            return seq1.CompareTo(seq2);
                        });

                        _listSourceBms = listBms;
                    }
                }
                catch (Exception ex)
                {
                    PubFunction.TestMsg(ex);
                }

                // This runs even after a failure, so a null list is logged as well.
                Helper.LogBookmarks("ListSourceBms:", _listSourceBms);
                return _listSourceBms;
            }
            set
            {
                _listSourceBms = value;
            }
        }

        /// <summary>
        /// 根据书签位置排序后的书签列表
        /// </summary>
        public List<Bookmark> ListSortedByLocationBookmarks
        {
            get
            {
                return _listSortedByLocationBookmarks;
            }
            set
            {
                _listSortedByLocationBookmarks = value;
            }
        }

        /// <summary>
        /// 获取所有书签
        /// </summary>
        public List<Microsoft.Office.Interop.Word.Bookmark> ListBookmarks
        {
            // Takes one snapshot of the document's Bookmarks collection on first read. Bookmarks
            // added or removed later are not reflected until the field is rebuilt.
            get
            {
                if (_listBookmarks == null)
                {
                    _listBookmarks = new List<Microsoft.Office.Interop.Word.Bookmark>();

                    foreach (Microsoft.Office.Interop.Word.Bookmark bm in Globals.ThisAddIn.ThisDocument.Bookmarks)
                    {
                        _listBookmarks.Add(bm);
                    }
                }

                return _listBookmarks;
            }
        }

        /// <summary>
        /// 搜索替换窗体
        /// </summary>
        public static FrmSearchAndReplace Instance
        {
            // Creates the form on first access; every later access returns the same object, which
            // FormClosing keeps alive by hiding it.
            get
            {
                if (_instance == null)
                {
                    _instance = new FrmSearchAndReplace();
                }

                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmSearchAndReplace()
        {
            // Builds the designer controls; the form's fields start at their declared defaults.
            this.InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// 光标是否在书签范围内,如果在，则返回锁定的内容
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="src"></param>
        /// <param name="tar"></param>
        /// <returns></returns>
        public bool InTransBookmark(Microsoft.Office.Interop.Word.Selection selection, out string src, out string tar)
        {
            // canTrans is overwritten for each checked bookmark. Because the loops break on the
            // first hit, the result is true only when some Src/Tar bookmark contains the
            // selection. With no such bookmark it stays false.
            bool canTrans = false;
            src = "";
            tar = "";

            // Caret case: returns the cleaned text of the bookmark under the caret and of its
            // partner. The partner name is built by swapping the prefix and keeping the suffix;
            // for example, myBookMark_Tar7 maps to myBookMark_Src7.
            if (selection.Start == selection.End) //光标
            {
                foreach (Bookmark bookmark in Globals.ThisAddIn.ThisDocument.Bookmarks)
                {
                    if (bookmark.Name.StartsWith("myBookMark_Src") || bookmark.Name.StartsWith("myBookMark_Tar"))
                    {
                        canTrans = selection.InRange(bookmark.Range);
                        if (canTrans)
                        {
                            if (bookmark.Name.StartsWith("myBookMark_Src"))
                            {
                                src = WordOptFunc.ClearText(bookmark.Range.Text);
                                object name = "myBookMark_Tar" + bookmark.Name.Substring(bookmark.Name.IndexOf("myBookMark_Src") + "myBookMark_Src".Length);
                                Bookmark tarBKM = WordOptFunc.GetABookMarkFromNameSafelly(name);
                                // If the partner is missing, tar stays "" while src keeps the text
                                // already read.
                                if (tarBKM == null) { break; }
                                tar = WordOptFunc.ClearText(tarBKM.Range.Text);
                                break;
                            }
                            else if (bookmark.Name.StartsWith("myBookMark_Tar"))
                            {
                                tar = WordOptFunc.ClearText(bookmark.Range.Text);
                                object name = "myBookMark_Src" + bookmark.Name.Substring(bookmark.Name.IndexOf("myBookMark_Tar") + "myBookMark_Tar".Length);
                                Bookmark tarBKM = WordOptFunc.GetABookMarkFromNameSafelly(name);
                                // Same rule for the other direction: a missing source partner
                                // leaves src as "".
                                if (tarBKM == null) { break; }
                                src = WordOptFunc.ClearText(tarBKM.Range.Text);
                                break;
                            }
                        }
                    }
                }
            }
            else //块
            {
                // Block case: the selected text itself becomes src or tar, depending on which kind
                // of bookmark contains the whole selection. The partner is not looked up here.
                bool inbk = false;
                foreach (Bookmark bookmark in Globals.ThisAddIn.ThisDocument.Bookmarks)
                {
                    if (bookmark.Name.StartsWith("myBookMark_Src"))
                    {
                        canTrans = selection.InRange(bookmark.Range);
                        if (canTrans)
                        {
                            src = WordOptFunc.ClearText(selection.Text);
                            inbk = true;
                            break;
                        }
                    }
                    else if (bookmark.Name.StartsWith("myBookMark_Tar"))
                    {
                        canTrans = selection.InRange(bookmark.Range);
                        if (canTrans)
                        {
                            tar = WordOptFunc.ClearText(selection.Text);
                            inbk = true;
                            break;
                        }
                    }
                }

                // A selection outside every pair still prefills src with the selected text, but
                // canTrans stays false, so the caller fills only the source box.
                if (!inbk)
                {
                    src = WordOptFunc.ClearText(selection.Text);
                }
            }

            return canTrans;
        }

        /// <summary>
        /// 光标是否在书签范围内,如果在，则返回锁定的内容
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="bmSrc"></param>
        /// <param name="bmTar"></param>
        /// <param name="inSrcOrTar"></param>
        /// <returns></returns>
        public bool InTransBookmark(Selection selection, out Bookmark bmSrc, out Bookmark bmTar, out int inSrcOrTar)
        {
            // Unlike the string overload, this one returns the bookmark objects and reports the
            // side: inSrcOrTar is 1 when the caret is in a source bookmark, 2 in a target
            // bookmark, and 0 otherwise.
            bool canTrans = false;
            bmSrc = null;
            bmTar = null;
            inSrcOrTar = 0;

            // A non-empty selection is collapsed to its end before the lookup, so this call moves
            // the user's selection in the document.
            if (selection.Start != selection.End)
            {
                object collapseEnd = WdCollapseDirection.wdCollapseEnd;
                selection.Collapse(ref collapseEnd);
            }

            if (selection.Start == selection.End) //光标
            {
                foreach (Bookmark bookmark in Globals.ThisAddIn.ThisDocument.Bookmarks)
                {
                    if (bookmark.Name.StartsWith("myBookMark_Src") || bookmark.Name.StartsWith("myBookMark_Tar"))
                    {
                        canTrans = selection.InRange(bookmark.Range);
                        if (canTrans)
                        {
                            if (bookmark.Name.StartsWith("myBookMark_Src"))
                            {
                                inSrcOrTar = 1;
                                bmSrc = bookmark;
                                object name = "myBookMark_Tar" + bookmark.Name.Substring(bookmark.Name.IndexOf("myBookMark_Src") + "myBookMark_Src".Length);
                                Bookmark tarBKM = WordOptFunc.GetABookMarkFromNameSafelly(name);
                                // bmTar may be null if no target bookmark with the matching suffix
                                // exists; callers must check both outputs.
                                bmTar = tarBKM;

                                break;
                            }
                            else if (bookmark.Name.StartsWith("myBookMark_Tar"))
                            {
                                inSrcOrTar = 2;
                                bmTar = bookmark;
                                object name = "myBookMark_Src" + bookmark.Name.Substring(bookmark.Name.IndexOf("myBookMark_Tar") + "myBookMark_Tar".Length);
                                Bookmark tarBKM = WordOptFunc.GetABookMarkFromNameSafelly(name);
                                // Likewise, bmSrc may be null when the source partner is missing.
                                bmSrc = tarBKM;

                                break;
                            }
                        }
                    }
                }
            }

            return canTrans;
        }

        /// <summary>
        /// 清空文本框
        /// </summary>
        public void Clear()
        {
            // Called each time the form becomes visible, before the boxes are refilled from the
            // cursor.
            tbSource.Text = "";
            tbTransTar.Text = "";
            tbTransReplace.Text = "";
        }

        /// <summary>
        /// 获取当前书签
        /// </summary>
        /// <param name="selection"></param>
        /// <returns></returns>
        public void GetBookmarkNearestCursor(Selection selection, BookmarkOrientation bookmarkOri, out Bookmark bmSrc, out Bookmark bmTar)
        {
            // Both outputs stay null unless the orientation is Down and a pair is found, so
            // callers treat null as "nothing ahead".
            bmSrc = null;
            bmTar = null;

            // Collapses a range selection to its end first, so the search starts after what the
            // user had selected.
            if (selection.Start != selection.End)
            {
                object collapseEnd = WdCollapseDirection.wdCollapseEnd;
                selection.Collapse(ref collapseEnd);
            }

            if (selection.Start == selection.End)
            {
                #region

                if (bookmarkOri == BookmarkOrientation.Down)
                {
                    var dirty = ListBookmarks;
                    dirty = dirty.FindAll(bm =>
                    {
                        return bm.Name.StartsWith("myBookMark_Src") || bm.Name.StartsWith("myBookMark_Tar");
                    });

                    // Orders by story type first. Within text-frame stories the order is by
                    // bookmark name; within other stories it is by start position, because
                    // positions in different stories are not comparable.
                    dirty.Sort((bm1, bm2) =>
                    {
                        if (bm1.StoryType.CompareTo(bm2.StoryType) == 0)
                        {
                            if (bm1.StoryType == WdStoryType.wdTextFrameStory)
                            {
                                return bm1.Name.CompareTo(bm2.Name);
                            }
                            else
                            {
                                return bm1.Start.CompareTo(bm2.Start);
                            }
                        }
                        else
                        {
                            return bm1.StoryType.CompareTo(bm2.StoryType);
                        }
                    });

                    // The sorted list is stored for other callers through
                    // ListSortedByLocationBookmarks.
                    ListSortedByLocationBookmarks = dirty;

                    Helper.LogBookmarks("按location升序排列:", dirty);

                    Bookmark bmSource = null;
                    Bookmark bmTarget = null;
                    int inSrcOrTar = 0;

                    // If the caret is already inside a pair, that pair is the answer.
                    bool match = InTransBookmark(selection, out bmSource, out bmTarget, out inSrcOrTar);

                    if (match)
                    {
                        // When the caret is in the target, it is moved to the target's start. A
                        // following Find on the selection then covers the whole target text.
                        if (inSrcOrTar == 2)
                        {
                            selection.SetRange(bmTarget.Start, bmTarget.Start);
                        }

                        bmSrc = bmSource;
                        bmTar = bmTarget;

                        return;
                    }
                    else
                    {
                        // Otherwise, only bookmarks starting at or after the caret are kept, and
                        // the first one in sort order decides the pair.
                        dirty = dirty.FindAll(bm =>
                        {
                            return bm.Start >= selection.Start;
                        });

                        Helper.LogBookmarks("截取光标之后的bms:", dirty);

                        if (dirty != null && dirty.Count > 0)
                        {
                            // The first bookmark may be either side of a pair, so the partner is
                            // derived by swapping the prefix and keeping the suffix.
                            if (dirty[0].Name.StartsWith("myBookMark_Src"))
                            {
                                bmSrc = dirty[0];

                                object name = "myBookMark_Tar" + dirty[0].Name.Substring(dirty[0].Name.IndexOf("myBookMark_Src") + "myBookMark_Src".Length);
                                Bookmark tarBKM = WordOptFunc.GetABookMarkFromNameSafelly(name);
                                bmTar = tarBKM;
                            }
                            else if (dirty[0].Name.StartsWith("myBookMark_Tar"))
                            {
                                bmTar = dirty[0];

                                object name = "myBookMark_Src" + dirty[0].Name.Substring(dirty[0].Name.IndexOf("myBookMark_Tar") + "myBookMark_Tar".Length);
                                Bookmark tarBKM = WordOptFunc.GetABookMarkFromNameSafelly(name);
                                bmSrc = tarBKM;
                            }
                        }

                        // The pair is logged only when both halves exist. Either way the method
                        // ends here, with whatever outputs were set.
                        if (bmSrc != null && bmTar != null)
                        {
                            Helper.LogBookmark("bookmark source:", bmSrc);
                            Helper.LogBookmark("bookmark target:", bmTar);

                            return;
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 获取增删改的行内容
        /// </summary>
        /// <param name="rng"></param>
        public void GetRevision(Range rng)
        {
            foreach (Revision r in rng.Revisions)
            {
            }
        }

        /// <summary>
        /// 获取已经删除的修订的内容
        /// </summary>
        /// <param name="rng"></param>
        /// <returns></returns>
        public string GetRevisionDelete(Range rng)
        {
            // Concatenates the text of every deletion revision in the range, in collection order,
            // and returns "" when there are none.
            StringBuilder sb = new StringBuilder();
            foreach (Revision r in rng.Revisions)
            {
                try
                {
                    if (r != null && r.Type == WdRevisionType.wdRevisionDelete)
                    {
                        sb.Append(r.Range.Text);
                    }
                }
                catch (Exception)
                {
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 在书签中搜索文本
        /// </summary>
        /// <param name="thisSrc"></param>
        /// <param name="thisTar"></param>
        public void SearchInBookmark(string thisSrc, string thisTar)
        {
            // Checks pairs one by one from the cursor. It selects the first match in the target
            // and returns; otherwise it walks to the end and offers one wrap to the top per pass.
            Bookmark bmSource = null, bmTarget = null;
            Bookmark bmSourceNext = null, bmTargetNext = null;

            //获取到当前书签
            GetBookmarkNearestCursor(Globals.ThisAddIn.WSelection, BookmarkOrientation.Down, out bmSource, out bmTarget);

            while (true)
            {
                // Loop stops when no current pair remains. A missing source ends the loop with
                // break, and a missing target ends the method with return; the effect is the same.
                if (bmSource == null) { break; }
                if (bmTarget == null) { return; }

                // This is a plain substring test on the raw bookmark text; both the source and the
                // target must contain their query.
                if (bmSource.Range.Text.Contains(thisSrc) && bmTarget.Range.Text.Contains(thisTar))
                {
                    // Turns the offset within the target text into a document position. For
                    // example, a target starting at 100 with text "abc xyz" and query "xyz" gives
                    // IndexOf 4, so idxStart is 104 and idxEnd is 107.
                    int idxStart = bmTarget.Range.Start + bmTarget.Range.Text.IndexOf(thisTar);
                    int idxEnd = idxStart + thisTar.Length;

                    // When the target has revisions and its whole text equals the query, the end
                    // is extended by the length of the deleted revision text. For example, with
                    // query "xyz" at 100 and deleted text "old", idxEnd becomes 100+3+3=106.
                    if (bmTarget.Range.Revisions.Count > 0)
                    {
                        var nonHit = GetRevisionDelete(bmTarget.Range);

                        if (bmTarget.Range.Text == thisTar)
                        {
                            idxEnd = idxStart + thisTar.Length + nonHit.Length;
                        }
                        else
                        {
                            idxEnd = idxStart + thisTar.Length;
                        }

                    }

                    PubFunction.TestMsg("idxStart:" + idxStart);
                    PubFunction.TestMsg("idxEnd:" + idxEnd);

                    // Works on a duplicate so that SetRange moves only the copy, not the
                    // bookmark's own range.
                    Range rng = bmTarget.Range.Duplicate;
                    rng.SetRange(idxStart, idxEnd);

                    PubFunction.TestMsg("select rng: " + rng.Text + "(" + rng.Start + "," + rng.End + ")");
                    rng.Select();

                    isLooked = true;
                    return;
                }

                // On no match the search steps to the next pair. After the last pair the user
                // can restart from the top of the story; otherwise the search stops.
                WordOptFunc.GetNextBookmark(bmSource, bmTarget, out bmSourceNext, out bmTargetNext);
                // The sequence value returned by GetNextBookmark is not needed here; only the out
                // pair is used.
                bmSource = bmSourceNext;
                bmTarget = bmTargetNext;
                if (bmSource != null && bmTarget != null) { continue; }

                DialogResult ifBegain1 = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了最后,是否从文档的开头继续搜索？", MsgType.QUESTION, true, this);
                if (ifBegain1 != DialogResult.OK) { break; }

                // Moves the caret to the start of the current story and locates the first pair
                // again from there.
                object u = WdUnits.wdStory;
                object m = WdMovementType.wdMove;
                Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);
                GetBookmarkNearestCursor(Globals.ThisAddIn.WSelection, BookmarkOrientation.Down, out bmSource, out bmTarget);
            }
        }

        /// <summary>
        /// 创建并获取当前鼠标焦点前后 的两个书签
        /// </summary>
        /// <param name="thisSrc"></param>
        /// <param name="thisTar"></param>
        public void SearchNextInBookmark(string thisSrc, string thisTar)
        {
            Bookmark bmSource = null;
            Bookmark bmTarget = null;
            // Resets the counter on every entry, including each recursive restart from the top, so
            // the end check below starts afresh.
            nextseq = 0; //下一个SrcBM编号;
            Bookmark bmSourceNext = null, bmTargetNext = null;

            try
            {
                // The starting pair comes from GetBookmarkNearestCursor2, which
                // SearchNextInBookmark2 replaces with GetBookmarkNearestCursor.
                GetBookmarkNearestCursor2(Globals.ThisAddIn.WSelection, BookmarkOrientation.Down, out bmSource, out bmTarget);
                if (bmSource == null || bmTarget == null)
                {
                    DialogResult ifBegain = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了最后,是否从文档的开头继续搜索？", MsgType.QUESTION, true, this);
                    if (ifBegain == DialogResult.OK)
                    {
                        object u = WdUnits.wdStory;
                        object m = WdMovementType.wdMove;
                        Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);
                        // Restarts the whole search from the top of the story by recursion. Each
                        // refusal of the prompt ends the chain.
                        SearchNextInBookmark(thisSrc, thisTar);
                    }
                }
                else
                {
                    while (true)
                    {
                        PubFunction.TestMsg("nextseq:" + nextseq);
                        PubFunction.TestMsg("WordOptFunc.GetMaxBookMarkId():" + WordOptFunc.GetMaxBookMarkId());

                        // The walk ends when a pair half is missing or nextseq reaches the value
                        // of WordOptFunc.GetMaxBookMarkId(). The user then chooses between
                        // wrapping and stopping.
                        if (bmSource == null || bmTarget == null || nextseq >= WordOptFunc.GetMaxBookMarkId())
                        {
                            DialogResult ifBegain = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了最后,是否从文档的开头继续搜索？", MsgType.QUESTION, true, this);
                            if (ifBegain != DialogResult.OK) { break; }
                            else
                            {
                                object u = WdUnits.wdStory;
                                object m = WdMovementType.wdMove;
                                Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);
                                SearchNextInBookmark(thisSrc, thisTar); break;
                            }
                        }

                        Helper.LogBookmark("准判断原文标签：", bmSource);
                        Helper.LogBookmark("准判断译文标签：", bmTarget);

                        // The pair test is delegated to Helper.ContainBySentencePair. Only when it
                        // passes is the target query searched with the selection's Find.
                        if (Helper.ContainBySentencePair(bmSource.Range.Text, bmTarget.Range.Text, thisSrc, thisTar))
                        {
                            // ExecuteFind runs on the live selection's Find object, so a hit moves
                            // the selection to the found text.
                            bool b = WordOptFunc.Instance.ExecuteFind(Globals.ThisAddIn.WSelection.Find, thisTar, System.Type.Missing, System.Type.Missing);

                            if (b)
                            {
                                isLooked = true;
                                break;
                            }
                        }

                        //获取下一个书签对
                        nextseq = WordOptFunc.GetNextBookmark(bmSource, bmTarget, out bmSourceNext, out bmTargetNext);
                        bmSource = bmSourceNext;
                        bmTarget = bmTargetNext;

                        Helper.LogBookmark("找到下一个src书签：", bmSource);
                        Helper.LogBookmark("找到下一个tar书签：", bmTarget);
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// 从光标处开始，按书签对依次查找
        /// </summary>
        /// <param name="thisSrc"></param>
        /// <param name="thisTar"></param>
        public void SearchNextInBookmark2(string thisSrc, string thisTar)
        {
            Bookmark bmSource = null;
            Bookmark bmTarget = null;
            // Same walk as SearchNextInBookmark, except that the starting pair comes from
            // GetBookmarkNearestCursor.
            nextseq = 0;
            Bookmark bmSourceNext = null, bmTargetNext = null;

            try
            {
                GetBookmarkNearestCursor(Globals.ThisAddIn.WSelection, BookmarkOrientation.Down, out bmSource, out bmTarget);
                if (bmSource == null || bmTarget == null)
                {
                    DialogResult ifBegain = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了最后,是否从文档的开头继续搜索？", MsgType.QUESTION, true, this);
                    if (ifBegain == DialogResult.OK)
                    {
                        object u = WdUnits.wdStory;
                        object m = WdMovementType.wdMove;
                        Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);
                        SearchNextInBookmark2(thisSrc, thisTar);
                    }
                }
                else
                {
                    while (true)
                    {
                        PubFunction.TestMsg("nextseq:" + nextseq);
                        PubFunction.TestMsg("WordOptFunc.GetMaxBookMarkId():" + WordOptFunc.GetMaxBookMarkId());

                        // Same end rule: a missing pair half, or a sequence at or past the value
                        // of GetMaxBookMarkId(), triggers the wrap prompt.
                        if (bmSource == null || bmTarget == null || nextseq >= WordOptFunc.GetMaxBookMarkId())
                        {
                            DialogResult ifBegain = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了最后,是否从文档的开头继续搜索？", MsgType.QUESTION, true, this);
                            if (ifBegain != DialogResult.OK) { break; }
                            else
                            {
                                object u = WdUnits.wdStory;
                                object m = WdMovementType.wdMove;
                                Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);
                                // break after the recursive call so that this outer loop does not
                                // continue from its stale pair.
                                SearchNextInBookmark2(thisSrc, thisTar); break;
                            }
                        }

                        Helper.LogBookmark("准判断原文标签：", bmSource);
                        Helper.LogBookmark("准判断译文标签：", bmTarget);

                        if (Helper.ContainBySentencePair(bmSource.Range.Text, bmTarget.Range.Text, thisSrc, thisTar))
                        {
                            bool b = WordOptFunc.Instance.ExecuteFind(Globals.ThisAddIn.WSelection.Find, thisTar, System.Type.Missing, System.Type.Missing);

                            if (b)
                            {
                                isLooked = true;
                                break;
                            }
                        }

                        //获取下一个书签对
                        nextseq = WordOptFunc.GetNextBookmark(bmSource, bmTarget, out bmSourceNext, out bmTargetNext);
                        bmSource = bmSourceNext;
                        bmTarget = bmTargetNext;

                        Helper.LogBookmark("找到下一个src书签：", bmSource);
                        Helper.LogBookmark("找到下一个tar书签：", bmTarget);
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// 搜索和替换窗体关闭处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmSearchAndReplace_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding keeps the shared Instance usable. A closed form
            // would be disposed while _instance still pointed at it.
            e.Cancel = true;
            this.Hide();
        }
        #endregion

        private void FrmSearchAndReplace_VisibleChanged(object sender, EventArgs e)
        {
            PubFunction.TestEnterMethod("FrmSearchAndReplace_VisibleChanged");

            // On show: prefill the boxes from the cursor and reset all search state, so the next
            // Find Next starts from the current caret position.
            if (this.Visible)
            {
                this.Clear();
                string src, tar;
                // Calls the string overload, which does not move the selection, so opening the
                // dialog leaves the user's selection as it is.
                bool canTrans = this.InTransBookmark(Globals.ThisAddIn.WSelection, out src, out tar); //光标是否在书签范围内,如果在，则返回锁定的内容
                src = Helper.GetClearText(src);
                tar = Helper.GetClearText(tar);

                // Outside a pair, only the source box is filled; its text comes from a block
                // selection, if there is one.
                if (!canTrans)
                {
                    PubFunction.TestMsg("不在锁定标签范围内！");
                    this.tbSource.Text = src;
                }
                else
                {
                    PubFunction.TestMsg("在锁定标签范围内！");
                    this.tbSource.Text = src;
                    this.tbTransTar.Text = tar;
                }

                // Publishes whether the cursor was inside a pair to the shared CursorInfo state.
                Vsto.CursorInfo.Instance.IsInBookmark = canTrans;

                // Forces the next Find Next to locate the pair near the cursor again instead of
                // continuing the previous lap.
                runOnlyOnce = false;
                this.bmSrcStart = null;
                oldSrc = "";
                oldTar = "";
            }
            else
            {
                // On hide: clears the ribbon's toggle flag and invalidates the button, so the
                // ribbon redraws it as released.
                Globals.ThisAddIn.Ribbon._BatchReplacePressed = false;
                Globals.ThisAddIn.Ribbon.RibbonUI.InvalidateControl("btn_BatchReplace");
            }

            PubFunction.TestExitMethod("FrmSearchAndReplace_VisibleChanged");
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            PubFunction.TestEnterMethod("btnFindNext_Click");

            try
            {
                // The query is trimmed and passed through Helper.GetClearText before validation,
                // so input of only spaces counts as empty.
                string src = this.tbSource.Text.Trim();
                string tar = this.tbTransTar.Text.Trim();

                src = Helper.GetClearText(src);
                tar = Helper.GetClearText(tar);

                if (string.IsNullOrEmpty(src))
                {
                    Msg.ShowMsgBoxBySys("系统提示", "查找语料对的原文不能为空！", MsgType.WARNING, true, this);
                    return;
                }

                if (string.IsNullOrEmpty(tar))
                {
                    Msg.ShowMsgBoxBySys("系统提示", "查找语料对的译文不能为空！", MsgType.WARNING, true, this);
                    return;
                }

                // Restarts from the cursor only when a previous query exists and the new one
                // differs. The first search after showing is already fresh because runOnlyOnce was
                // cleared on show.
                if (oldSrc != "" && oldTar != "")
                {
                    if (src != oldSrc || tar != oldTar)
                    {
                        runOnlyOnce = false;
                    }
                }


                // Each click moves at most one pair forward through
                // FindItInAllBookmarksOptimized2, continuing from the pair kept in the bmSource
                // field.
                this.FindItInAllBookmarksOptimized2(src, tar);

                // Recorded only after a search has run; the empty-field returns above leave the
                // previous query in place.
                oldSrc = src;
                oldTar = tar;
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }

            PubFunction.TestExitMethod("btnFindNext_Click");
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            // Saves the tracking and view settings so they can be restored after the replacement.
            bool oldValue_TrackRevisions = Globals.ThisAddIn.ThisDocument.TrackRevisions;
            bool oldValue_ShowRevisions = Globals.ThisAddIn.ThisDocument.ShowRevisions;
            bool oldValue_ShowInsertionsAndDeletions = Globals.ThisAddIn.WApp.ActiveWindow.View.ShowInsertionsAndDeletions;

            // Tracking and revision display are turned on when either is off, so the replacements
            // show up as tracked changes.
            if (oldValue_TrackRevisions == false || oldValue_ShowRevisions == false)
            {
                Globals.ThisAddIn.ThisDocument.TrackRevisions = true;
                Globals.ThisAddIn.ThisDocument.ShowRevisions = true;
                Globals.ThisAddIn.WApp.ActiveWindow.View.ShowInsertionsAndDeletions = true;
            }

            var oldRevisionMode = Globals.ThisAddIn.Application.ActiveWindow.View.RevisionsMode;

            // Balloon mode is forced for the duration of the replacement and restored afterwards
            // from oldRevisionMode.
            if (oldRevisionMode != Word.WdRevisionsMode.wdBalloonRevisions)
            {
                Globals.ThisAddIn.Application.ActiveWindow.View.RevisionsMode = Word.WdRevisionsMode.wdBalloonRevisions;
            }

            string src = this.tbSource.Text.Trim();
            string tar = this.tbTransTar.Text.Trim();
            string tar2 = this.tbTransReplace.Text.Trim();

            if (string.IsNullOrEmpty(src))
            {
                Globals.ThisAddIn.ThisDocument.TrackRevisions = oldValue_TrackRevisions;
                Msg.ShowMsgBoxBySys("系统提示", "查找语料对的原文不能为空！", MsgType.WARNING, true, this);
                return;
            }

            if (string.IsNullOrEmpty(tar))
            {
                Globals.ThisAddIn.ThisDocument.TrackRevisions = oldValue_TrackRevisions;
                Msg.ShowMsgBoxBySys("系统提示", "查找语料对的译文不能为空！", MsgType.WARNING, true, this);
                return;
            }

            if (string.IsNullOrEmpty(tar2))
            {
                Globals.ThisAddIn.ThisDocument.TrackRevisions = oldValue_TrackRevisions;
                Msg.ShowMsgBoxBySys("系统提示", "替换译文不能为空！", MsgType.WARNING, true, this);
                return;
            }

            //替换文本
            try
            {
                // A failing ReplaceAll is logged and skips the success message, but the settings
                // below are still restored.
                this.ReplaceAll(src, tar, tar2);
                Msg.ShowMsgBoxBySys("系统提示", "全部替换完成！", MsgType.SUCCESS, true, this);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }

            // Restores the revision mode, tracking and display flags from the saved values.
            Globals.ThisAddIn.Application.ActiveWindow.View.RevisionsMode = oldRevisionMode;
            Globals.ThisAddIn.ThisDocument.TrackRevisions = oldValue_TrackRevisions;
            Globals.ThisAddIn.ThisDocument.ShowRevisions = oldValue_ShowRevisions;
            // Deletion/insertion display is set by role: off for Translator and on for Reviewer.
            // For any other role it stays as set above.
            if (Globals.ThisAddIn.RoleVisitorModeOfTCloud == RoleVisitorMode.Translator)
            {
                Globals.ThisAddIn.WApp.ActiveWindow.View.ShowInsertionsAndDeletions = false;
            }
            else if (Globals.ThisAddIn.RoleVisitorModeOfTCloud == RoleVisitorMode.Reviewer)
            {
                Globals.ThisAddIn.WApp.ActiveWindow.View.ShowInsertionsAndDeletions = true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Hiding triggers VisibleChanged, which releases the ribbon toggle.
            this.Hide();
        }

        /// <summary>
        /// Loop variant: on the first call it locates the pair at or after the cursor into the
        /// bmSource/bmTarget fields. It then steps through ListSourceBms with GetNextBookmark3
        /// until a pair matches and its target part is selected.
        /// </summary>
        public void FindItInAllBookmarks(string thisSrc, string thisTar)
        {
            Bookmark bmSourceNext = null;
            Bookmark bmTargetNext = null;

            try
            {
                if (!runOnlyOnce)
                {
                    WordOptFunc.Instance.ComeBackToMainDocument();

                    runOnlyOnce = true;
                    // No locals named bmSource/bmTarget exist here, so the out arguments write the
                    // instance fields that later calls continue from.
                    GetBookmarkNearestCursor2(Globals.ThisAddIn.WSelection, BookmarkOrientation.Down, out bmSource, out bmTarget);
                    if (bmSource == null || bmTarget == null)
                    {
                        DialogResult ifBegain = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了最后,是否从文档的开头继续搜索？", MsgType.QUESTION, true, this);
                        if (ifBegain != DialogResult.OK) return;
                        else
                        {
                            object u = WdUnits.wdStory;
                            object m = WdMovementType.wdMove;
                            Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);

                            // Resets the sequence and the first-run flag before recursing, so the
                            // restart re-locates from the top instead of continuing the old pair.
                            nextseq = 0; runOnlyOnce = false;

                            FindItInAllBookmarks(thisSrc, thisTar); return;
                        }
                    }
                    else
                    {
                        // Marks the start of the lap; reaching this source again later shows the
                        // "search finished" message.
                        bmSrcStart = bmSource;

                        if (Helper.ContainBySentencePair(Helper.GetClearText(bmSource.Range.Text), Helper.GetClearText(bmTarget.Range.Text), thisSrc, thisTar))
                        {
                            bool b = WordOptFunc.Instance.SelectTarPart(bmTarget, thisTar);
                            if (b)
                            {
                                isLooked = true;
                                return;
                            }
                        }
                    }
                }

                while (true)
                {
                    WordOptFunc.Instance.ComeBackToMainDocument();

                    // A return value of -1 means there is no next pair, which leads to the wrap
                    // prompt below.
                    nextseq = WordOptFunc.GetNextBookmark3(bmSource, ListSourceBms, out bmSourceNext, out bmTargetNext);

                    if (bmSourceNext != null && bmTargetNext != null)
                    {
                        Helper.LogBookmark("找到下一个SrcBm:", bmSourceNext);
                        Helper.LogBookmark("找到下一个TarBm:", bmTargetNext);

                        // Passing the starting pair only shows a message; the loop keeps
                        // searching.
                        if (bmSourceNext.Name == bmSrcStart.Name)
                        {
                            Msg.ShowMsgBoxBySys("系统提示", "文档搜索完毕！", MsgType.SUCCESS, true, this);
                        }
                    }


                    PubFunction.TestMsg("共有：" + ListSourceBms.Count + "，现在索引是：" + nextseq);

                    if (nextseq == -1)
                    {
                        DialogResult ifBegain = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了文档最后,是否从文档的开头继续搜索？", MsgType.QUESTION, true, this);
                        if (ifBegain != DialogResult.OK) { return; }
                        else
                        {
                            object u = WdUnits.wdStory;
                            object m = WdMovementType.wdMove;
                            Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);

                            nextseq = 0; runOnlyOnce = false;

                            FindItInAllBookmarks(thisSrc, thisTar); return;
                        }
                    }


                    bmSource = bmSourceNext;
                    bmTarget = bmTargetNext;

                    // Both texts are cleaned before the pair test. A pair whose test passes but
                    // whose target part cannot be selected is skipped.
                    if (Helper.ContainBySentencePair(Helper.GetClearText(bmSource.Range.Text), Helper.GetClearText(bmTarget.Range.Text), thisSrc, thisTar))
                    {
                        bool b = WordOptFunc.Instance.SelectTarPart(bmTarget, thisTar);
                        if (b) { break; }
                    }
                }

                isLooked = true;
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// Step variant: each call does at most one step. The first call checks the pair at or
        /// after the cursor; later calls ask GetNextValidateBookmark for the next pair after the
        /// bmSource field and select its target part when it matches.
        /// </summary>
        public void FindItInAllBookmarksOptimized(string thisSrc, string thisTar)
        {
            Bookmark bmSourceNext = null;
            Bookmark bmTargetNext = null;

            try
            {
                // Returns the selection to the main document story before any lookup.
                WordOptFunc.Instance.ComeBackToMainDocument();

                if (!runOnlyOnce)
                {
                    runOnlyOnce = true;
                    GetBookmarkNearestCursor2(Globals.ThisAddIn.WSelection, BookmarkOrientation.Down, out bmSource, out bmTarget);

                    if (bmSource != null && bmTarget != null)
                    {
                        bmSrcStart = bmSource;
                        PubFunction.TestMsg("bmSrcStart:" + bmSrcStart.Name);
                        // If the starting pair matches, the click ends here with its target part
                        // selected. Otherwise the same click goes on to the next pair below.
                        if (Helper.ContainBySentencePair(Helper.GetClearText(bmSource.Range.Text), Helper.GetClearText(bmTarget.Range.Text), thisSrc, thisTar))
                        {
                            bool b = WordOptFunc.Instance.SelectTarPart(bmTarget, thisTar);
                            if (b)
                            {
                                isLooked = true; return;
                            }
                        }
                    }
                    else
                    {
                        DialogResult ifBegain = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了文档最后,是否从文档的开头继续搜索？", MsgType.QUESTION, true, this);
                        if (ifBegain != DialogResult.OK) return;
                        else
                        {
                            object u = WdUnits.wdStory;
                            object m = WdMovementType.wdMove;
                            Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);
                            nextseq = 0;
                            // Clearing bmSource before recursing makes the restart re-locate from
                            // the top rather than from the old pair.
                            bmSource = null;

                            FindItInAllBookmarksOptimized(thisSrc, thisTar);
                        }

                        return;
                    }
                }

                // The query is passed to the helper along with the current source and the sorted
                // source list; -1 means no further pair exists.
                nextseq = WordOptFunc.GetNextValidateBookmark(bmSource, ListSourceBms, thisSrc, thisTar, out bmSourceNext, out bmTargetNext);
                PubFunction.TestMsg("nextseq:" + nextseq);

                if (nextseq == -1)
                {
                    DialogResult ifBegain = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了文档最后,是否从文档的开头继续搜索？", MsgType.QUESTION, true, this);
                    if (ifBegain != DialogResult.OK) return;
                    else
                    {
                        object u = WdUnits.wdStory;
                        object m = WdMovementType.wdMove;
                        Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);
                        nextseq = 0;
                        bmSource = null;

                        FindItInAllBookmarksOptimized(thisSrc, thisTar);
                    }

                    return;
                }

                // The pair is checked again here, and its target part is selected when it matches.
                // When nothing matches, the click still advances the stored pair.
                if (bmSourceNext != null && bmTargetNext != null)
                {
                    Helper.LogBookmark("找到下一个SrcBm:", bmSourceNext);
                    Helper.LogBookmark("找到下一个TarBm:", bmTargetNext);

                    if (Helper.ContainBySentencePair(Helper.GetClearText(bmSourceNext.Range.Text), Helper.GetClearText(bmTargetNext.Range.Text), thisSrc, thisTar))
                    {
                        bool b = WordOptFunc.Instance.SelectTarPart(bmTargetNext, thisTar);
                        if (b) { isLooked = true; }
                    }
                }

                // Reaching the lap's starting source shows the "search finished" message;
                // bmSrcStart stays set, so a later lap reports it again.
                if (bmSourceNext != null && bmSrcStart != null && bmSourceNext.Name == bmSrcStart.Name)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "文档搜索完毕！", MsgType.SUCCESS, true, this);
                }

                // Stores the pair just reached, so the next click continues after it.
                bmSource = bmSourceNext;
                bmTarget = bmTargetNext;

            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// Same single-step logic as FindItInAllBookmarksOptimized, with shorter prompt texts; this
        /// is the method Find Next calls.
        /// </summary>
        public void FindItInAllBookmarksOptimized2(string thisSrc, string thisTar)
        {
            Bookmark bmSourceNext = null;
            Bookmark bmTargetNext = null;

            try
            {
                WordOptFunc.Instance.ComeBackToMainDocument();

                if (!runOnlyOnce)
                {
                    runOnlyOnce = true;
                    // The first click after showing the form or changing the query locates the
                    // pair at or after the caret into the bmSource/bmTarget fields.
                    GetBookmarkNearestCursor2(Globals.ThisAddIn.WSelection, BookmarkOrientation.Down, out bmSource, out bmTarget);

                    if (bmSource != null && bmTarget != null)
                    {
                        // Remembered as the lap's starting pair for the "search finished" check
                        // below.
                        bmSrcStart = bmSource;
                        PubFunction.TestMsg("bmSrcStart:" + bmSrcStart.Name);
                        if (Helper.ContainBySentencePair(Helper.GetClearText(bmSource.Range.Text), Helper.GetClearText(bmTarget.Range.Text), thisSrc, thisTar))
                        {
                            bool b = WordOptFunc.Instance.SelectTarPart(bmTarget, thisTar);
                            if (b)
                            {
                                isLooked = true; return;
                            }
                        }
                    }
                    else
                    {
                        DialogResult ifBegain = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了最后,是否从头继续搜索？", MsgType.QUESTION, true, this);
                        if (ifBegain != DialogResult.OK) return;
                        else
                        {
                            object u = WdUnits.wdStory;
                            object m = WdMovementType.wdMove;
                            Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);
                            nextseq = 0;
                            // With bmSource cleared and runOnlyOnce still true, the recursive call
                            // goes straight to GetNextValidateBookmark with a null current pair.
                            bmSource = null;

                            FindItInAllBookmarksOptimized2(thisSrc, thisTar);
                        }
                        return;
                    }
                }


                // Looks up the next pair after the stored source in ListSourceBms, passing the
                // query. -1 ends the lap with the wrap prompt.
                nextseq = WordOptFunc.GetNextValidateBookmark(bmSource, ListSourceBms, thisSrc, thisTar, out bmSourceNext, out bmTargetNext);
                PubFunction.TestMsg("nextseq:" + nextseq);

                if (nextseq == -1)
                {
                    DialogResult ifBegain = Msg.ShowMsgBoxBySys("系统提示", "已经搜索到了最后,是否从头继续搜索？", MsgType.QUESTION, true, this);
                    if (ifBegain != DialogResult.OK) return;
                    else
                    {
                        object u = WdUnits.wdStory;
                        object m = WdMovementType.wdMove;
                        Globals.ThisAddIn.WSelection.HomeKey(ref u, ref m);
                        nextseq = 0;
                        bmSource = null;

                        FindItInAllBookmarksOptimized2(thisSrc, thisTar);
                    }

                    return;
                }

                // Selects the target part only when the cleaned pair passes
                // Helper.ContainBySentencePair and SelectTarPart succeeds.
                if (bmSourceNext != null && bmTargetNext != null)
                {
                    Helper.LogBookmark("找到下一个SrcBm:", bmSourceNext);
                    Helper.LogBookmark("找到下一个TarBm:", bmTargetNext);

                    if (Helper.ContainBySentencePair(Helper.GetClearText(bmSourceNext.Range.Text), Helper.GetClearText(bmTargetNext.Range.Text), thisSrc, thisTar))
                    {
                        bool b = WordOptFunc.Instance.SelectTarPart(bmTargetNext, thisTar);
                        if (b) { isLooked = true; }
                    }
                }

                // Compared by name, because the stored bookmark and the one returned from the list
                // may be different objects for the same bookmark.
                if (bmSourceNext != null && bmSrcStart != null && bmSourceNext.Name == bmSrcStart.Name)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "搜索完毕！", MsgType.SUCCESS, true, this);
                }

                // Stores the pair just reached, so the next click continues after it.
                bmSource = bmSourceNext;
                bmTarget = bmTargetNext;

            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }
    }
}
