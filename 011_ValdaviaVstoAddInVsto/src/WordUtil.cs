/*
 * Wraps one Word application instance that it creates itself, together with the document it opens
 * and two tables the caller can store. The expected order is: construct (which starts Word),
 * OpenSilent to load a file hidden, searches through the find helpers, and finally Close. Close
 * quits Word and releases the COM objects; afterwards the instance has no application and cannot
 * open another file. Every find helper goes through ExecuteFind, which fills Word's fifteen
 * positional Find.Execute arguments.
 */
using System;
using Microsoft.Office.Interop.Word;
using System.IO;
using Valdavia.Framework.Business;
using System.Windows.Forms;
using System.Linq;
using Valdavia.Framework.Utility;
using System.Media;

namespace Valdavia.VstoAddIn.Vsto
{
    public class WordUtil
    {
        private ApplicationClass _wordApp;
        private Document _document;
        private Table _tbl;
        private Table _tblFoot;

        public ApplicationClass WordApplication
        {
            get { return _wordApp; }
            set { _wordApp = value; }
        }

        public Document WordDocument
        {
            get { return _document; }
            set { _document = value; }
        }

        public Table Tbl
        {
            get { return _tbl; }
            set { _tbl = value; }
        }

        public Table TblFoot
        {
            get { return _tblFoot; }
            set { _tblFoot = value; }
        }

        /// <summary>
        /// 获得文档字符数
        /// </summary>
        public int WordCount
        {
            get
            {
                // Selecting the whole content moves the visible selection as a side effect. The
                // count is of characters, not words, and -1 means no document is open.
                if (_document != null)
                {
                    Microsoft.Office.Interop.Word.Range wordRge = _document.Content;
                    wordRge.Select();

                    return _document.Characters.Count;
                }
                else
                    return -1;
            }
        }

        /// <summary>
        /// Missing.Value is passed for optional COM arguments so that Word uses its defaults.
        /// </summary>
        object missing = System.Reflection.Missing.Value;

        public WordUtil()
        {
            try
            {
                // Creating ApplicationClass starts a Word process, and any failure propagates to
                // the caller.
                _wordApp = new ApplicationClass();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 隐藏打开
        /// </summary>
        /// <param name="fileName"></param>
        public void OpenSilent(String fileName)
        {
            // A path that does not exist is ignored, and the current document stays as it was.
            // Spelling and grammar checking are turned off before opening. The file opens editable
            // and is not added to the recent-files list.
            if (File.Exists(fileName))
            {
                _wordApp.Visible = false;
                _wordApp.Caption = " ";
                _wordApp.Options.CheckSpellingAsYouType = false;
                _wordApp.Options.CheckGrammarAsYouType = false;

                object newFileName = fileName;

                object ConfirmConversions = false;
                object ReadOnly = false;
                object AddToRecentFiles = false;

                object missing1 = missing;
                object missing2 = missing;
                object missing3 = missing;
                object missing4 = missing;
                object missing5 = missing;
                object missing6 = missing;
                object missing7 = missing;
                object missing8 = missing;
                object missing9 = missing;
                object missing10 = missing;
                object missing11 = missing;
                object missing12 = missing;

                _document = _wordApp.Documents.Open(ref newFileName, ref ConfirmConversions, ref ReadOnly, ref AddToRecentFiles,
                    ref missing1, ref missing2, ref missing3, ref missing4, ref missing5, ref missing6, ref missing7, ref missing8, ref missing9, ref missing10, ref missing11, ref missing12);


                _wordApp.ActiveWindow.View.ShowAll = true; //显示/隐藏文档格式设置标记
                _wordApp.ActiveWindow.View.ShowHiddenText = true; //隐藏的文本(是否隐藏通过文档进行设置)
                _wordApp.ActiveWindow.View.ShowBookmarks = true; //显示书签


                _wordApp.Options.CheckGrammarAsYouType = false;
                // Revision tracking is switched off and revisions are hidden, so later edits
                // through this instance are written directly instead of as tracked changes.
                _document.TrackRevisions = false; //记录修订然按钮
                _document.ShowRevisions = false;

            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            object missing = System.Reflection.Missing.Value;
            object SaveChanges = false;
            if (_document != null)
            {
                // The document is closed without saving, and its COM reference is released before
                // Word itself quits.
                _document.Close(ref SaveChanges, ref missing, ref missing);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_document);
            }
            if (_wordApp != null)
            {
                // Marking the Normal template as saved keeps Quit from prompting to save it, and
                // Quit then discards any unsaved changes. Both fields are nulled, so a second call
                // to Close does nothing.
                _wordApp.NormalTemplate.Saved = true;
                object optionalExitOption = WdSaveOptions.wdDoNotSaveChanges;
                _wordApp.Quit(ref optionalExitOption, ref missing, ref missing);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_wordApp);
            }
            _document = null;
            _wordApp = null;
            GC.Collect();
        }

        /// <summary>
        /// 字符串查找
        /// </summary>
        /// <param name="find"></param>
        /// <param name="strFindText">查询字符内容</param>
        /// <param name="wrapFind">查找到结尾时的处理方式</param>
        /// <param name="forwardFind">查找方向</param>
        public bool ExecuteFind(Microsoft.Office.Interop.Word.Find find, string strFindText, object wrapFind, object forwardFind)
        {
            object FindText;

            object MatchCase = missing;
            object MatchWholeWord = missing;
            object MatchWildcards = missing;
            object MatchSoundsLike = missing;
            object MatchAllWordForms = missing;
            object Forward = forwardFind;
            object Wrap = wrapFind;
            object Replace = missing;
            object ReplaceWith = missing;
            object Format = missing;
            object MatchKashida = missing;
            object MatchDiacritics = missing;
            object MatchAlefHamza = missing;
            object MatchControl = missing;


            // An empty search string means the text already set on the Find object is reused.
            // ClearFormatting removes formatting criteria so that only text is matched. The
            // arguments are positional and follow Execute's order: text, five match options,
            // Forward, Wrap, Format, ReplaceWith, Replace, then MatchKashida through MatchControl.
            // On success Word moves the searched range or selection onto the match.
            if (strFindText == "" || strFindText == string.Empty)
            {
                FindText = find.Text;
            }
            else
            {
                FindText = strFindText;
            }
            find.ClearFormatting();
            Boolean isFind = find.Execute(ref FindText,
                ref MatchCase, ref MatchWholeWord, ref MatchWildcards, ref MatchSoundsLike, ref MatchAllWordForms, ref Forward,
                ref Wrap, ref Format, ref ReplaceWith, ref Replace, ref MatchKashida, ref MatchDiacritics, ref MatchAlefHamza, ref MatchControl);
            return isFind;
        }

        /// <summary>
        /// 寻找执行
        /// </summary>
        /// <param name="find"></param>
        /// <returns></returns>
        public bool ExecuteFind(Microsoft.Office.Interop.Word.Find find)
        {
            // Uses the Find object's own text and leaves Forward and Wrap as missing.
            return ExecuteFind(find, find.Text, missing, missing);
        }


        /// <summary>
        /// 指定范围内查找(单次查找完成)
        /// </summary>
        /// <param name="Selection"></param>
        /// <param name="strFindText">查询字符内容</param>
        /// <returns></returns>
        public bool FindInSelection(Microsoft.Office.Interop.Word.Selection Selection, string strFindText)
        {
            Microsoft.Office.Interop.Word.Find find = Selection.Find;
            bool isFind = ExecuteFind(find, strFindText, missing, missing);
            return isFind;
        }

        /// <summary>
        /// 指定选择范围内查找所有
        /// </summary>
        /// <param name="Selection"></param>
        /// <param name="findText">查找字符</param>
        public void FindInSelectionByLoop(Microsoft.Office.Interop.Word.Selection Selection, string findText)
        {
            Find find = Selection.Find;
            find.Text = findText;
            find.Forward = true;
            // The Find object's Wrap is set to wdFindStop so that searching does not wrap past the
            // end. Each hit moves the selection onto the match, so the next search starts after
            // it.
            find.Wrap = WdFindWrap.wdFindStop;
            ExecuteFind(find);
            while (find.Found)
            {
                ExecuteFind(find);
            }
        }

        /// <summary>
        /// 在整个文档中查找指定文本
        /// </summary>
        /// <param name="strFindText">查找字符</param>
        public void FindInAllDocument(string strFindText)
        {
            int iReplaced = 0;

            object Begin = 0;
            // The range runs from position 0 to the document's character count. Each successful
            // search moves the range onto the match, so the next search continues from there.
            object End = _document.Characters.Count;
            Microsoft.Office.Interop.Word.Range range = _document.Range(ref Begin, ref End);
            Microsoft.Office.Interop.Word.Find find = range.Find;
            find.ClearFormatting();
            find.Forward = true;
            find.Text = strFindText;
            ExecuteFind(find);
            while (find.Found)
            {
                iReplaced++;
                ExecuteFind(find);
            }
        }

        /// <summary>
        /// 返回当前光标到文件首的光标位置对象
        /// </summary>
        /// <param name="selection"></param>
        /// <returns></returns>
        public void GoToTheBeginning(Microsoft.Office.Interop.Word.Selection selection)
        {
            object missing = System.Reflection.Missing.Value;
            object What = WdUnits.wdStory;
            // wdStory, with Extend left missing, moves the insertion point to the start of the
            // document instead of extending the selection.
            selection.HomeKey(ref What, ref missing);
        }
    }
}
