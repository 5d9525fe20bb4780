/*
 * Links the error-check form to translation bookmarks: it jumps to a source bookmark by name and
 * tests whether a Word selection lies inside a source or target bookmark.
 */
using Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class FrmErrorCheck
    {
        /// <summary>
        /// 选中原文书签（页眉页脚中的先转到其所在处），再把Word调到前面
        /// </summary>
        private void GotoBookmarkOptimized(string srcBookmark)
        {
            // A missing document or an unknown bookmark name ends the jump silently.
            Bookmark bm = _curWordDoc == null ? null : WordOptFunc.GetABookMarkFromNameSafelly(_curWordDoc.Bookmarks, srcBookmark);
            if (bm == null)
            {
                return;
            }
            WordOptFunc.Instance.ActiveCurrentHeaderOrFooter(bm);
            bm.Range.Select();
            _curWordDoc.Application.Activate();
        }

        /// <summary>
        /// 选择是否落在一个译文书签（原文或译文）之内
        /// </summary>
        private static bool SelectionInOneBookmark(Selection selection, out Bookmark bookmark)
        {
            bookmark = null;
            // Returns the first match in collection order. The selection must lie wholly inside
            // it, with the edges included, and other bookmark names are ignored.
            foreach (Bookmark bm in selection.Document.Bookmarks)
            {
                if ((bm.Name.StartsWith("myBookMark_Src") || bm.Name.StartsWith("myBookMark_Tar"))
                    && selection.Start >= bm.Start && selection.End <= bm.End)
                {
                    bookmark = bm;
                    return true;
                }
            }
            return false;
        }
    }
}
