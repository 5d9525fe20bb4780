/*
 * Adds term annotations to the active Word document and removes comments. FlagTerms places one
 * helper comment on a temporary space at the document start, then deletes the space. For each
 * usable term it sets that comment's text to source, tab, target. It then copies a one-character
 * range at the start to the clipboard and replace-alls the source text with "^c" plus the text,
 * which pastes the clipboard before every match. TermList must be filled with TermRecord items
 * before FlagTerms does anything.
 */
using System;
using Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;
using System.Collections;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    class ShuYuPiZhu
    {
        /// <summary>
        /// Each element is cast to TermRecord by the foreach in FlagTerms, so any other type throws
        /// there.
        /// </summary>
        private ArrayList FTermList;
        public ShuYuPiZhu()
        {
        }
        public System.Collections.ArrayList TermList
        {
            get
            {
                return FTermList;
            }
            set
            {
                FTermList = value;
            }
        }

        /// <summary>
        /// 删除批注
        /// </summary>
        public void DeleteFlags()
        {
            try
            {
                // Counts down because Word collections are 1-based and deleting shifts later
                // indexes. Note that every comment is removed, not only those made by FlagTerms.
                for (int i = Globals.ThisAddIn.Application.ActiveDocument.Comments.Count; i >= 1; i--)
                {
                    Microsoft.Office.Interop.Word.Comment com = Globals.ThisAddIn.Application.ActiveDocument.Comments[i];
                    com.Delete();
                }
                Msg.ShowMsgBoxBySys(SysConfig.Instance.AppName, "术语批注删除完成！", MsgType.Info, true);
            }
            catch
            {
                // A failure partway leaves comments already deleted gone.
                Msg.ShowMsgBoxBySys(SysConfig.Instance.AppName, "术语批注删除失败！", MsgType.Info, true);
            }
        }

        //术语批注
        public void FlagTerms()
        {
            Vsto.DocumentConfig WorkConfig = Globals.ThisAddIn.GetWorkConfig();
            if (WorkConfig == null)
            {
                return;
            }
            Microsoft.Office.Interop.Word.Application wAPP = Globals.ThisAddIn.Application;
            Document wDoc = Globals.ThisAddIn.Application.ActiveDocument;
            
            // A value of 1 stops flagging before any change. It is checked again for each term
            // inside the loop.
            if (WorkConfig.IsStopFlagTerms==1)
            {
                return;
            }
            if (this.FTermList == null)
            {
                return;
            }
            if (this.FTermList.Count <= 0)
            {
                return;
            }

            if (wAPP.Selection.Start != wAPP.Selection.End)
            {
                if (wAPP.Selection.Start == 0)
                {
                    wAPP.Selection.Start = 1;
                }
            }

            string str;
            //添加批注创建序列区，由于word批注的范围不能确定，只能先在一个范围中添加，然后删除其字符，留下批注。
            Microsoft.Office.Interop.Word.Comment wComment;
            Microsoft.Office.Interop.Word.Range wRange;
            object missing = Type.Missing;
            object Unit;
            object Wrap;
            //创建辅助范围
            //在当前文档的开头添加辅助区
            object oStart = 0;
            object oEnd = 0;
            // Range 0..0 is collapsed at the document start. Setting its text inserts one space
            // for the comment to anchor on.
            wRange = wDoc.Range(ref oStart, ref oEnd);
            wRange.Text = " ";
            //添加批注创建序列区
            object oText = "";
            wComment = wDoc.Comments.Add(wRange, ref oText);
            //删除辅助区
            oEnd = 1;
            Unit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
            // oEnd, now 1, is reused as the count, so exactly one character, the space, is
            // deleted.
            wRange.Delete(ref Unit, ref oEnd); ;
            //设定批注的范围(被批注了的范围)
            wRange = wDoc.Range(ref oStart, ref oEnd);

            //查找设置
            object ReplaceAll = Microsoft.Office.Interop.Word.WdReplace.wdReplaceAll;
            try
            {
                wAPP.Selection.Find.ClearFormatting();
                wAPP.Selection.Find.Replacement.ClearFormatting();
                wAPP.Selection.Find.Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
            }
            catch
            {

            }
            object MatchWholeWord = true;
            string txt;
            // Whole-word matching applies only to the four listed SrcLanID values. Every other
            // value also matches inside longer words.
            switch (WorkConfig.SrcLanID)
            {
                case 1031:
                case 1033:
                case 1036:
                case 1049:
                    MatchWholeWord = true;
                    wAPP.Selection.Find.MatchWholeWord = true;
                    break;
                default:
                    MatchWholeWord = false;
                    wAPP.Selection.Find.MatchWholeWord = false;
                    break;
            }
            // The original selection bounds are captured once. offsetCount records how far later
            // replacements pushed its end.
            int selBegin = wAPP.Selection.Start;
            int selEnd = wAPP.Selection.End;
            int offsetCount = 0;
            foreach (TermRecord tr in this.FTermList)
            {
                if (WorkConfig.IsStopFlagTerms == 1)
                {
                    return;
                }
                if (tr.useful == false) continue;
                if (tr.IsTerm == false) continue;

                txt = tr.src;
                str = tr.tar;
                // For example, src "cell" and tar "celda" give comment text "cell\tcelda".
                str = txt + "\t" + str;
                wComment.Range.Text = str;
                // With no selection the search wraps over the whole document. With a selection it
                // stops at the selection end.
                Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindContinue;
                if (wAPP.Selection.Start != wAPP.Selection.End)
                {
                    Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
                }
                wRange.Copy();

                wAPP.Selection.Find.Text = txt;
                // "^c" pastes the clipboard, then the found text itself follows, so the term stays
                // in place.
                wAPP.Selection.Find.Replacement.Text = "^c" + txt;
                // Only a selection of at least two characters is restored, because each Find moves
                // the selection.
                if (selEnd > selBegin + 1)
                {
                    wAPP.Selection.Start = selBegin;
                    wAPP.Selection.End = selEnd + offsetCount;
                }
                int docEndBefore = wDoc.Content.End;
                bool bl = wAPP.Selection.Find.Execute(ref missing, ref missing, ref MatchWholeWord, ref missing, ref missing, ref missing,
                    ref missing, ref Wrap, ref missing, ref missing,
                    ref ReplaceAll, ref missing, ref missing, ref missing, ref missing);
                if (bl && selEnd > selBegin + 1)
                {
                    // Every successful replace-all widens the selection end by the number of
                    // characters the pass added to the document.
                    offsetCount += wDoc.Content.End - docEndBefore;
                    // Example: for a selection of 10..50 where a pass adds 3 characters,
                    // offsetCount becomes 3 and the selection becomes 10..53.
                    wAPP.Selection.Start = selBegin;
                    wAPP.Selection.End = selEnd + offsetCount;
                }
            }
            // The helper comment is removed once every term has been processed.
            wComment.Delete();
        }
    }
}
