/*
 * Turns a bookmarked Word document into an exported copy in one of three layouts: translation
 * only, each paragraph's translation as a new paragraph under it, or a two-column table of source
 * and translation. MyInit saves the open document, copies it to a hidden sibling file and opens
 * that copy in a separate invisible Word instance on a thread-pool delegate; ProgressCompleted
 * then marshals the result back and UpdateFormForInit enables the buttons. button1_Click asks for
 * a save path, resets the per-run collections and starts SetPara, SetSent or ClearSourceText on a
 * background thread. Each of these splits its bookmark work into batches with GetThreadCount,
 * starts one worker per batch and spins until the workers have counted thCount down to zero, while
 * timer1_Tick shows the shared static workCount and Message. WordBSucc ends a run on the UI
 * thread; closing only hides the single Instance, and ExportTranslation_VisibleChanged then shuts
 * the hidden Word copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using Tools = Microsoft.Office.Tools;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 导出译后稿
    /// </summary>
    public partial class ExportTranslation : ImeForm
    {
        
        #region 常量/属性/变量定义

        #region 常量定义

        /// <summary>
        /// Signature of MyInitFun; MyInit runs it through BeginInvoke, and ProgressCompleted
        /// recognises this delegate by its type name to route the result to UpdateFormForInit.
        /// </summary>
        private delegate bool InitDelegate(Word.Document doc, ExportForm wordExportForm);

        /// <summary>
        /// Matches the static SetPara and ClearSourceText overloads; ProgressCompleted treats any
        /// async state that is not an InitDelegate as this type and passes the working document's
        /// Bookmarks as the ref argument of EndInvoke.
        /// </summary>
        private delegate bool WordDelegate(ExportForm wordExportForm, ref Word.Bookmarks bms);

        /// <summary>
        /// Lets WordBSucc call itself again on the UI thread when a worker or mode thread reaches
        /// it.
        /// </summary>
        private delegate void wordComplete(bool bSucc);

        /// <summary>
        /// Lets InitProBarCtrl re-enter itself on the UI thread from a mode thread.
        /// </summary>
        public delegate void InitPBar(int pBarMaxValue);

        /// <summary>
        /// Carries the bool result of an async step to UpdateFormForInit or UpdateFormForWork
        /// through Control.Invoke.
        /// </summary>
        public delegate void MyInvoke(bool bSucc);

        #endregion

        #region 属性定义

        /// <summary>
        /// Status text shared by all threads: coordinators and static exports assign it, and
        /// timer1_Tick copies it into LabMessage, so a new text shows on the next tick rather than
        /// at once.
        /// </summary>
        public static string Message = MultiLanSwitchMana.GetALanguageText("功能初始化中，请稍后...");

        private string workMessage = MultiLanSwitchMana.GetALanguageText("稿件导出处理中，请稍后...");

        /// <summary>
        /// Phase total set by StatusInit, kept as a string for the "done / total" label that
        /// timer1_Tick builds.
        /// </summary>
        private string corpusCount = "";

        /// <summary>
        /// 获取 Word 导出工作窗体
        /// </summary>
        public ExportForm wordExportForm;

        /// <summary>
        /// Backing field for Instance; stays null until the getter first runs.
        /// </summary>
        private static ExportTranslation _Instance;

        /// <summary>
        /// 获取 Word 导出工作窗体
        /// </summary>
        public static ExportTranslation Instance
        {
            // Creates the form on first access and hands back that same object afterwards; because
            // ExportTranslation_FormClosing only hides it, the instance and its fields survive
            // from one export to the next.
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ExportTranslation();
                }

                return _Instance;
            }
        }

        #endregion 属性定义

        #region 变量定义

        /// <summary>
        /// Set by MyInitFun only when an init failure was reported while the form was still open;
        /// UpdateFormForInit then closes the form instead of enabling the buttons. MyInit clears it
        /// at the start of every init.
        /// </summary>
        private static bool haveError = false;

        /// <summary>
        /// Progress counter raised by the workers and the static exports; the mode methods set it
        /// back to 0 between phases, and timer1_Tick moves the bar to it only when it lies above
        /// the current value and within Maximum.
        /// </summary>
        public static int workCount = 0; //进度条

        /// <summary>
        /// Total for the current phase, set through StatusInit. While it is 0 timer1_Tick only
        /// creeps the bar forward; once it is above 0 the tick shows workCount against it instead.
        /// </summary>
        public int bookmarksCount = 0;

        /// <summary>
        /// 标记手动是否已关闭功能
        /// </summary>
        public bool IsWorking;

        /// <summary>
        /// Source bookmarks read by index by DealSrcBookmarks and DeleteSrcBookmarks; several
        /// workers read it at once, each inside its own index slice.
        /// </summary>
        private List<Word.Bookmark> srcBookMarkList = new List<Word.Bookmark>();

        /// <summary>
        /// Target bookmarks read by index by DeleteTarBookmarks and DealTarBookmarks, one slice per
        /// worker.
        /// </summary>
        private List<Word.Bookmark> tarBookMarkList = new List<Word.Bookmark>();

        /// <summary>
        /// Target bookmark records (name, ParaID, bkStartIndex, Text); SetPara groups them by
        /// ParaID into tarContentDic and SetSent maps them by name into tarBkContentDic.
        /// </summary>
        private List<BookmarkInfo> tarBookInfoList = new List<BookmarkInfo>();

        private Dictionary<string, int> paraIDList = new Dictionary<string, int>();

        /// <summary>
        /// Source bookmark name mapped to a collapsed range just before the end of that bookmark's
        /// first paragraph, added by DealSrcBookmarks under a lock; CompleteDDPutOut writes the
        /// translation there and DealFooterInfoInEachRange later formats those ranges.
        /// </summary>
        private Dictionary<string, Word.Range> tarStringPosition = new Dictionary<string, Word.Range>();

        /// <summary>
        /// The keys of tarContentDic copied into a list, so CompleteDDPutOut workers can take their
        /// batch by position, which a dictionary does not offer.
        /// </summary>
        private List<string> traNameList = new List<string>();

        /// <summary>
        /// Key is a source bookmark name (a target name with myBookMark_Tar replaced by
        /// myBookMark_Src); value is the joined translation text of one paragraph group built in
        /// SetPara.
        /// </summary>
        private Dictionary<string, string> tarContentDic = new Dictionary<string, string>();

        /// <summary>
        /// Positional copy of the tarStringPosition values, indexed by DealFooterInfoInEachRange
        /// workers.
        /// </summary>
        private List<Word.Range> traRangeList = new List<Word.Range>();

        /// <summary>
        /// Target bookmark name mapped to its text for SetSent; when a name occurs more than once,
        /// the first record's text is kept.
        /// </summary>
        private Dictionary<string, string> tarBkContentDic = new Dictionary<string, string>();

        /// <summary>
        /// Source bookmark records for SetSent; its count fixes the table's row count, and after
        /// sorting by bkStartIndex entry n-1 fills row n.
        /// </summary>
        private List<BookmarkInfo> srcBookInfoList = new List<BookmarkInfo>();

        /// <summary>
        /// Two-column table created by SetSent at the start of the working copy and filled by the
        /// FillTableRows workers.
        /// </summary>
        private Word.Table newTable;

        /// <summary>
        /// Stop request set by btnCancel_Click; the worker loops check it before each item, and the
        /// mode methods skip the save and report cancellation when it is set.
        /// </summary>
        private bool needStop = false;

        /// <summary>
        /// Set once a mode thread has been started; btnCancel_Click uses it to choose between
        /// simply hiding the form and requesting a stop. Only the failure path of WordBSucc sets it
        /// back to false.
        /// </summary>
        private bool IsBegin = false;

        /// <summary>
        /// Workers of the current phase still running: GetThreadCount sets it before the threads
        /// start, workers decrement it with Interlocked.Decrement when they finish, and the mode
        /// method spins until it reaches 0.
        /// </summary>
        private int thCount = 0;
        /// <summary>
        /// Items per worker for the current phase; worker i starts at i * preMissionCount and
        /// handles at most this many items.
        /// </summary>
        private int preMissionCount = 0;

        /// <summary>
        /// Number of worker threads started for the current phase, as returned by GetThreadCount.
        /// </summary>
        private int loopCount = 0;

        private int paraCount = 0;

        /// <summary>
        /// Static list that SetPara and SetSent replace at the start of a run; DeleteAllBookmarks
        /// empties the text of its entries by index, and SetPara and SetSent size a progress phase
        /// by its count.
        /// </summary>
        public static List<Word.Bookmark> allBks = new List<Word.Bookmark>();

        #endregion 变量定义

        #endregion 常量/属性/变量定义

        #region 窗体之构造函数

        public ExportTranslation()
        {
            // The designer texts are replaced right after InitializeComponent with the strings
            // returned by MultiLanSwitchMana for the current language.
            InitializeComponent();
            this.label1.Text = MultiLanSwitchMana.GetALanguageText("导出文件格式：");
            this.button1.Text = MultiLanSwitchMana.GetALanguageText("导 出");
            this.RabOlneyTar.Text = MultiLanSwitchMana.GetALanguageText("纯译文方式");
            this.RabSent.Text = MultiLanSwitchMana.GetALanguageText("并列对照方式");
            this.RabPara.Text = MultiLanSwitchMana.GetALanguageText("段段对照方式");
            this.Text = MultiLanSwitchMana.GetALanguageText("导出译后稿");
            // Shows whatever the static Message holds at construction time; MyInit and timer1_Tick
            // refresh it later.
            this.LabMessage.Text = ExportTranslation.Message;
        }

        #endregion 窗体之构造函数

        #region Word导出处理事件

        /// <summary>
        /// 初始化窗体
        /// </summary>
        /// <param name="doc"></param>
        public void MyInit(Word.Document doc)
        {
            // The form is marked busy before anything else, so a visibility change during setup
            // returns early in ExportTranslation_VisibleChanged instead of closing the working
            // copy.
            IsWorking = true;

            // Resetting bookmarksCount puts timer1_Tick back into creeping mode, and the 100 ms
            // interval makes it creep faster than the 500 ms used during an export.
            bookmarksCount = 0;
            workCount = 0;
            progressBar1.Maximum = 100;
            progressBar1.Value = 1;
            timer1.Interval = 100;

            // Clears any failure flag from an earlier init; MyInitFun sets it again only for a
            // failure reported while the form is open.
            haveError = false;
            ExportTranslation.Message = MultiLanSwitchMana.GetALanguageText("功能初始化中，请稍后...");

            #region 定位启动位置
            int pWidth, pHeight;
            // Centres the form in the primary screen's working area; for example a 1920-pixel-wide
            // area and a 360-pixel-wide form give Left = (1920 - 360) / 2 = 780.
            System.Drawing.Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            pWidth = rect.Width;//当前屏幕工作区宽度
            pHeight = Screen.PrimaryScreen.WorkingArea.Height;//当前屏幕工作区高度
            this.Width = this.Width;//窗体宽度
            this.Height = this.Height;//窗体高度
            this.Left = (pWidth - this.Width) / 2;
            this.Top = (pHeight - this.Height) / 2;
            #endregion
            // Both buttons stay disabled until UpdateFormForInit enables them after a successful
            // init.
            button1.Enabled = false;
            btnCancel.Enabled = false;
            this.progressBar1.Visible = true;
            this.timer1.Enabled = true;
            // Each init gets a new ExportForm; the cleanup in ExportTranslation_VisibleChanged
            // marks whichever object it finds in this field as closed.
            this.wordExportForm = new ExportForm();
            // Refresh paints the disabled buttons and the visible bar before the asynchronous init
            // starts.
            this.Refresh();
            // BeginInvoke runs MyInitFun on a thread-pool thread; the delegate itself is passed as
            // the async state, so ProgressCompleted can call EndInvoke on it and tell it apart
            // from a WordDelegate.
            ExportTranslation.InitDelegate initDelegate = new ExportTranslation.InitDelegate(this.MyInitFun);
            //启动初始化线程
            initDelegate.BeginInvoke(doc, this.wordExportForm, new AsyncCallback(this.ProgressCompleted), initDelegate);

        }

        /// <summary>
        /// 设置窗体"属性"-执行初始化操作
        /// </summary>
        public bool MyInitFun(Word.Document doc, ExportForm wordExportForm)
        {
            // An unsaved document is saved first, because the working copy below is made from the
            // file on disk with File.Copy.
            if (!doc.Saved)
            {
                try
                {
                    doc.Save();
                }
                catch
                {
                    // Errors are reported only while the form is open; once isClose is set the
                    // method just returns false, and UpdateFormForInit then does nothing because
                    // haveError stays false.
                    if (!wordExportForm.isClose)
                    {
                        Msg.ShowMsgBoxBySys("系统提示", "稿件保存失败，无法启动导出功能，请手动保存稿件后再启动此功能！", MsgType.Error, true, this);
                        haveError = true;
                    }
                    return false;
                }
            }
            // isClose is checked again between the slow steps, so hiding the form during init
            // stops the work at the next check.
            if (wordExportForm.isClose)
            {
                return false;
            }
            try
            {
                wordExportForm.workFilePath = doc.FullName;
                // Inserts _Transnexport before the last dot of the path, e.g. C:\docs\a.docx
                // becomes C:\docs\a_Transnexport.docx. A path with no dot makes Substring throw,
                // which lands in the catch below.
                wordExportForm.workFilePath = wordExportForm.workFilePath.Substring(0, wordExportForm.workFilePath.LastIndexOf('.')) + "_Transnexport" + wordExportForm.workFilePath.Substring(wordExportForm.workFilePath.LastIndexOf('.'));

                // An older working copy is deleted first because File.Copy without the overwrite
                // flag fails when the target file exists.
                if (System.IO.File.Exists(wordExportForm.workFilePath))
                {
                    System.IO.File.Delete(wordExportForm.workFilePath);
                }

                if (!wordExportForm.isClose)
                {
                    System.IO.File.Copy(doc.FullName, wordExportForm.workFilePath);
                    // The copy is marked hidden in the file system next to the user's document.
                    System.IO.File.SetAttributes(wordExportForm.workFilePath, System.IO.FileAttributes.Hidden);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex1)
            {
                PubFunction.TestMsg(ex1);
                if (!wordExportForm.isClose)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "处理文件生成异常，请关闭其它WORD文件后重试！", MsgType.Error, true, this);
                    haveError = true;
                }
                return false;
            }
            if (!wordExportForm.isClose)
            {
                // The copy, not the user's document, is opened; all export edits are made there.
                wordExportForm.wordDocument = this.OpenDocFromSteam(wordExportForm);
            }
            else
            {
                return false;
            }
            if (wordExportForm.isClose)
            {
                return false;
            }
            // OpenDocFromSteam returns null on any failure, which is reported here unless the form
            // was closed in the meantime.
            if (wordExportForm.wordDocument == null && !wordExportForm.isClose)
            {
                Msg.ShowMsgBoxBySys("系统提示", "Word稿件加载失败，请稍后重试！", MsgType.Error, true, this);
                haveError = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 从文件流打开一个文档
        /// </summary>
        /// <param name="wordExportForm">导出工作对象</param>
        /// <returns>a Microsoft.Office.Interop.Word.Document</returns>
        private Word.Document OpenDocFromSteam(ExportForm wordExportForm)
        {
            // Stays null unless the working copy exists, the form is still open and Documents.Open
            // succeeds.
            Word.Document tmpDocument = null;
            try
            {
                if (System.IO.File.Exists(wordExportForm.workFilePath))
                {
                    // A separate invisible Word application hosts the copy, apart from the Word
                    // instance the add-in runs in.
                    wordExportForm.thisApplication = new Word.Application();
                    wordExportForm.thisApplication.Visible = false;
                    wordExportForm.thisApplication.Caption = " ";

                    object filePath = wordExportForm.workFilePath;
                    // The copy is opened writable and not added to the recent-files list; the
                    // other arguments are Type.Missing so Word uses its defaults.
                    object readOnly = false,
                    isVisible = true,
                    addToMRU = false,
                    Format = System.Type.Missing,
                    Encoding = System.Type.Missing,
                    ConfirmConversions = System.Type.Missing,
                    OpenConflictDocument = System.Type.Missing,
                    AllWords = System.Type.Missing,
                    NoEncodingDialog = System.Type.Missing,
                    Revert = System.Type.Missing,
                    WritePasswordDocument = System.Type.Missing,
                    WritePasswordTemplate = System.Type.Missing;
                    if (!wordExportForm.isClose)
                    {
                        tmpDocument = wordExportForm.thisApplication.Documents.Open(ref filePath, ref readOnly, ref isVisible,
                            ref addToMRU, ref Format, ref Encoding, ref ConfirmConversions, ref OpenConflictDocument,
                            ref AllWords, ref NoEncodingDialog, ref Revert, ref WritePasswordDocument, ref WritePasswordTemplate);

                        // The view's bookmark and hidden-text settings are stored on ExportForm
                        // before both are switched on for this window.
                        wordExportForm.ShowBookmarks = wordExportForm.thisApplication.ActiveWindow.View.ShowBookmarks;
                        wordExportForm.showHiddenText = wordExportForm.thisApplication.ActiveWindow.View.ShowHiddenText;
                        wordExportForm.thisApplication.ActiveWindow.View.ShowHiddenText = true;
                        wordExportForm.thisApplication.ActiveWindow.View.ShowBookmarks = true;
                        // Revision tracking is switched off so the bulk deletions and insertions
                        // become direct edits rather than tracked changes.
                        tmpDocument.TrackRevisions = false;
                        tmpDocument.ShowRevisions = false;
                    }
                    else
                    {
                        // If the form closed between creating Word and opening the file, the new
                        // Word instance is shut down again through CloseWord.
                        ConvertToolsManage.CloseWord(wordExportForm.thisApplication, wordExportForm.workFilePath);
                    }
                }
            }
            catch (Exception)
            {
            }
            // Returns null when the working copy is missing, when the form was closed, or when any
            // step above threw.
            return tmpDocument;
        }

        #region 事件处理
        /// <summary>
        /// 用户选择的文件格式后，开始调用进度条控件开启相应的初始化方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Clears a stop request left over from an earlier cancelled run before a new one
            // starts.
            needStop = false;
            IsWorking = true;
            if (RabPara.Checked || RabSent.Checked || RabOlneyTar.Checked)
            {
                // Nothing happens unless the user confirms a target path in the save dialog.
                if (GetSaveFilePath(wordExportForm))
                {
                    // Every per-run counter and collection is replaced with a fresh one, so
                    // nothing from an earlier export is carried into this run.
                    thCount = 0;
                    preMissionCount = 0;
                    loopCount = 0;
                    srcBookMarkList = new List<Word.Bookmark>();
                    tarBookMarkList = new List<Word.Bookmark>();
                    tarBookInfoList = new List<BookmarkInfo>();
                    tarStringPosition = new Dictionary<string, Word.Range>();
                    traNameList = new List<string>();
                    tarContentDic = new Dictionary<string, string>();
                    paraCount = 0;
                    traRangeList = new List<Word.Range>();
                    paraIDList = new Dictionary<string, int>();
                    tarBkContentDic = new Dictionary<string, string>();
                    srcBookInfoList = new List<BookmarkInfo>();
                    progressBar1.Visible = true;
                    progressBar1.Maximum = 100;
                    progressBar1.Value = 1;
                    ExportTranslation.Message = MultiLanSwitchMana.GetALanguageText("稿件预处理中，请稍后...");
                    LabMessage.Text = ExportTranslation.Message;
                    button1.Enabled = false;
                    // A slower 500 ms tick is used while the export runs.
                    timer1.Interval = 500;
                    timer1.Enabled = true;
                    this.Refresh();

                    Word.Bookmarks aBookMarks = wordExportForm.wordDocument.Bookmarks;
                    if (wordExportForm.wordDocument == null)
                    {
                        Msg.ShowMsgBoxBySys("系统提示", "Word稿件加载失败，请确认稿件的路径及格式是否正确！", MsgType.Error, true, this);
                        IsWorking = false;
                        this.Close();
                        return;
                    }
                    // A document with no bookmarks has nothing to export: the bar is filled, the
                    // timer stopped and the form closed.
                    if (aBookMarks.Count == 0)
                    {
                        progressBar1.Visible = true;
                        progressBar1.Value = progressBar1.Maximum;
                        this.timer1.Enabled = false;
                        IsWorking = false;
                        Msg.ShowMsgBoxBySys("系统提示", "稿件中没有发现需要处理的内容，处理结束！", MsgType.Warning, true, this);
                        this.Close();
                        return;
                    }

                    // List numbering in the working copy is turned into literal text before any
                    // bookmark is changed.
                    if (wordExportForm.wordDocument.Lists.Count > 0)
                    {
                        // Counted down: a converted list leaves the collection.
                        object missing = Word.WdNumberType.wdNumberAllNumbers;
                        for (int i = wordExportForm.wordDocument.Lists.Count; i >= 1; i--)
                        {
                            wordExportForm.wordDocument.Lists[i].ConvertNumbersToText(ref missing);
                        }
                    }

                    // From here on btnCancel_Click requests a stop through needStop instead of
                    // just hiding the form.
                    IsBegin = true;
                    if (this.RabPara.Checked)
                    {
                        // Each mode runs on a background thread, which does not keep the process
                        // alive and leaves the UI thread free for timer1_Tick and the cancel
                        // button.
                        Thread t = new Thread(new ThreadStart(this.SetPara));
                        t.IsBackground = true;
                        t.Start();
                    }
                    else if (this.RabSent.Checked)
                    {
                        Thread t = new Thread(new ThreadStart(this.SetSent));
                        t.IsBackground = true;
                        t.Start();
                    }
                    else if (this.RabOlneyTar.Checked)
                    {
                        Thread t = new Thread(new ThreadStart(this.ClearSourceText));
                        t.IsBackground = true;
                        t.Start();
                    }
                }

            }
            else
            {
                // Only reached when none of the three radio buttons is checked.
                Msg.ShowMsgBoxBySys("系统提示", "请先选择导出文件格式！", MsgType.Warning, true, this);
            }

        }
        /// <summary>
        /// 取消导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Close is cancelled and turned into Hide by ExportTranslation_FormClosing.
            this.Close();
        }

        /// <summary>
        /// Sets the phase total; a non-zero value switches timer1_Tick from creeping the bar to
        /// showing workCount against this total.
        /// </summary>
        private void StatusInit(int countNum)
        {
            bookmarksCount = countNum;
            this.corpusCount = bookmarksCount.ToString();
        }

        /// <summary>
        /// 段段模式-稿件导出
        /// </summary>
        /// <returns></returns>
        public static bool SetPara(ExportForm wordExportForm, ref Word.Bookmarks bms)
        {
            // Sequential paragraph-mode export over the given collection: source bookmarks go to
            // ParaBookMarkRange4Name, which writes their paragraph's translation below it, and any
            // remaining target bookmarks are deleted. Its signature matches WordDelegate.
            string bkName = "";
            try
            {
                ExportTranslation.Message = MultiLanSwitchMana.GetALanguageText("稿件导出处理中，请稍后...");
                Instance.StatusInit(bms.Count);
                int iTempUndoClear = 1;
                foreach (Word.Bookmark myBookMark1 in bms)
                {
                    try
                    {
                        // A null or unreadable bookmark is counted as done and skipped, so the
                        // progress total still adds up.
                        if (myBookMark1 == null)
                        {
                            ExportTranslation.workCount++;
                            continue;
                        }
                        bkName = myBookMark1.Name;
                    }
                    catch
                    {
                        ExportTranslation.workCount++;
                        continue;
                    }
                    #region 段段模式
                    // IndexOf == 0 means the name starts with the prefix; names with neither
                    // prefix are left untouched.
                    if (bkName.IndexOf("myBookMark_Src") == 0)
                    {
                        if (!ExportTranslation.ParaBookMarkRange4Name(myBookMark1, wordExportForm))
                        {
                            if (!wordExportForm.isClose)
                            {
                                Msg.ShowMsgBoxBySys("系统提示", MultiLanSwitchMana.GetALanguageText("段段模式导出异常，（书签编号：“") + bkName + MultiLanSwitchMana.GetALanguageText("”），请稍后重试！"), MsgType.Warning, true);
                            }
                            // The first source bookmark that fails aborts the export without
                            // saving.
                            return false;
                        }
                    }
                    #endregion
                    else
                    {
                        if (bkName.IndexOf("myBookMark_Tar") == 0)
                        {
                            myBookMark1.Delete();
                            ExportTranslation.workCount++;
                        }
                    }
                    // The counter starts at 1, so Word's undo list is emptied after the first 400
                    // bookmarks and then after every 401 more, keeping it from growing with each
                    // edit; bookmarks skipped by continue do not count.
                    iTempUndoClear++;
                    if (iTempUndoClear > 400)
                    {
                        wordExportForm.wordDocument.UndoClear();
                        iTempUndoClear = 0;
                    }
                }
                wordExportForm.wordDocument.UndoClear();
                // The undo list is emptied once more, and the result of
                // ConvertToolsManage.SaveFile becomes the method's result.
                return ConvertToolsManage.SaveFile(wordExportForm);
            }
            catch
            {
                if (!wordExportForm.isClose)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "段段模式导出异常，请稍后重试！", MsgType.Warning, true);
                }
                return false;
            }
        }

        public void SetPara()
        {
            try
            {
                // allBks is replaced for this run before the collector threads start.
                allBks = new List<Word.Bookmark>();
                Word.Bookmarks aBookMarks = wordExportForm.wordDocument.Bookmarks;
                ExportTranslation.Message = MultiLanSwitchMana.GetALanguageText("正在收集所有需要处理的内容...");

                Instance.StatusInit(aBookMarks.Count);
                // Phase 1: one collector thread per batch over the working copy's bookmarks; the
                // loop below waits until thCount reaches 0 before the lists are read.
                loopCount = GetThreadCount(aBookMarks.Count);
                for (int i = 0; i < loopCount; i++)
                {
                    Thread t = new Thread(new ParameterizedThreadStart(GetAllBookmarksForPara));
                    t.IsBackground = true;
                    t.Start(i * preMissionCount);
                }
                // Busy-waits in 1 ms steps until every worker of the phase has decremented
                // thCount.
                while (thCount != 0)
                {
                    Thread.Sleep(1);
                }

                Message = MultiLanSwitchMana.GetALanguageText("正在整理译文信息，请稍后...");

                BookmarkInfo bkInfo = new BookmarkInfo();
                // Sorting by ParaID puts all target records of one paragraph next to each other,
                // which the grouping loop below relies on.
                var rs = new Reverser<BookmarkInfo>(bkInfo.GetType(), "ParaID", ReverserInfo.Direction.Positive);
                tarBookInfoList.Sort(rs);

                // An empty tarBookInfoList makes this index throw, and the outer catch reports the
                // export as cancelled through WordBSucc(false).
                string key = tarBookInfoList[0].BookmarkName, tmpStr = "";
                int tmpIndex = tarBookInfoList[0].ParaID,
                    count = 0;

                List<BookmarkInfo> items = new List<BookmarkInfo>();

                // Groups runs of equal ParaID. With ParaIDs [1,1,2]: records a and b join items,
                // then c flushes [a,b] into tarContentDic and, being the last record with a new
                // ParaID, is added on its own below. With [1,2,2]: b flushes [a]; c joins b, count
                // reaches 3, and the fall-through flushes [b,c].
                foreach (BookmarkInfo bki in tarBookInfoList)
                {
                    if (needStop)
                    {
                        break;
                    }
                    if (bki.ParaID == tmpIndex)
                    {
                        items.Add(bki);
                        count++;
                        // The last record of a same-ParaID run does not continue, so it falls
                        // through and its group is flushed after the loop would otherwise have
                        // ended.
                        if (count < tarBookInfoList.Count)
                        {
                            continue;
                        }
                    }

                    // Within a group the pieces are put back in document order by bkStartIndex
                    // before their texts are joined and passed through GetClearupString.
                    rs = new Reverser<BookmarkInfo>(bkInfo.GetType(), "bkStartIndex", ReverserInfo.Direction.Positive);
                    items.Sort(rs);
                    foreach (BookmarkInfo info in items)
                        tmpStr += info.Text;
                    tmpStr = ConvertToolsManage.GetClearupString(tmpStr);
                    // Keyed by the first record's name turned into the matching source bookmark
                    // name; a second group producing the same key makes Add throw and ends the run
                    // through the outer catch.
                    tarContentDic.Add(items[0].BookmarkName.Replace("myBookMark_Tar", "myBookMark_Src"), tmpStr);
                    tmpStr = "";
                    items = new List<BookmarkInfo>();
                    items.Add(bki);
                    count++;

                    // A final record whose ParaID differs from the group before it is added here
                    // with its raw Text, since the loop ends before it could be flushed as a
                    // group.
                    if (count == tarBookInfoList.Count && bki.ParaID != tmpIndex)
                    {
                        tarContentDic.Add(bki.BookmarkName.Replace("myBookMark_Tar", "myBookMark_Src"), bki.Text);
                    }
                    tmpIndex = bki.ParaID;
                }

                // Phase 2 counts the source and target bookmark lists against one bar and one
                // label total.
                InitProBarCtrl(srcBookMarkList.Count + tarBookMarkList.Count);

                ExportTranslation.workCount = 0;

                Message = MultiLanSwitchMana.GetALanguageText("正在清理书签内容，请稍后...");

                Instance.StatusInit(srcBookMarkList.Count + tarBookMarkList.Count);
                // Target bookmark text is emptied first; then DealSrcBookmarks processes the
                // sources, using tarContentDic from the grouping above to decide which sources get
                // an insertion point.
                loopCount = GetThreadCount(tarBookMarkList.Count);
                for (int i = 0; i < loopCount; i++)
                {
                    Thread t = new Thread(new ParameterizedThreadStart(DeleteTarBookmarks));
                    t.IsBackground = true;
                    t.Start(i * preMissionCount);
                }
                while (thCount != 0)
                {
                    Thread.Sleep(1);
                }

                // DealSrcBookmarks records insertion points in tarStringPosition and removes the
                // source bookmarks while keeping their text.
                loopCount = GetThreadCount(srcBookMarkList.Count);
                for (int i = 0; i < loopCount; i++)
                {
                    Thread t = new Thread(new ParameterizedThreadStart(DealSrcBookmarks));
                    t.IsBackground = true;
                    t.Start(i * preMissionCount);
                }
                while (thCount != 0)
                {
                    Thread.Sleep(1);
                }

                InitProBarCtrl(allBks.Count);

                ExportTranslation.workCount = 0;

                Message = MultiLanSwitchMana.GetALanguageText("正在生成导出文档，请稍后...");

                Instance.StatusInit(this.tarContentDic.Count);
                // tarContentDic's keys are copied into traNameList so CompleteDDPutOut workers can
                // pick entries by index.
                foreach (string bookmarksName3 in this.tarContentDic.Keys)
                {
                    this.traNameList.Add(bookmarksName3);
                }

                // Phase 3 writes each translation at the insertion point recorded for its source
                // bookmark.
                loopCount = GetThreadCount(tarContentDic.Count);
                for (int i = 0; i < loopCount; i++)
                {
                    Thread t = new Thread(new ParameterizedThreadStart(CompleteDDPutOut));
                    t.IsBackground = true;
                    t.Start(i * preMissionCount);
                }
                while (thCount != 0)
                {
                    Thread.Sleep(1);
                }
                // Footer formatting runs only when UserTrans.WordsWithFooterInfoList has entries
                // and no stop was requested.
                if (UserTrans.WordsWithFooterInfoList.Count > 0 && !needStop)
                {
                    // Copied to a list so DealFooterInfoInEachRange workers can take their ranges
                    // by index.
                    foreach (Word.Range tarRange in tarStringPosition.Values)
                    {
                        traRangeList.Add(tarRange);
                    }

                    loopCount = GetThreadCount(tarStringPosition.Count);
                    for (int i = 0; i < loopCount; i++)
                    {
                        Thread t = new Thread(new ParameterizedThreadStart(DealFooterInfoInEachRange));
                        t.IsBackground = true;
                        t.Start(i * preMissionCount);
                    }
                    while (thCount != 0)
                    {
                        Thread.Sleep(1);
                    }
                }
                Message = MultiLanSwitchMana.GetALanguageText("稿件导出处理完毕，文档保存中...");
                // A stop request skips ConvertToolsManage.SaveFile and reports the export as
                // cancelled.
                if (!needStop)
                {
                    ConvertToolsManage.SaveFile(wordExportForm);
                    WordBSucc(true);
                }
                else
                {
                    WordBSucc(false);
                }
            }
            catch
            {
                // Any exception in the phases above, including one from GetThreadCount, ends the
                // run through WordBSucc(false) so the form is reset.
                WordBSucc(false);
            }
        }

        public void SetSent()
        {
            try
            {
                // allBks is replaced for this run before the collector threads start.
                allBks = new List<Word.Bookmark>();
                Word.Bookmarks aBookMarks = wordExportForm.wordDocument.Bookmarks;
                ExportTranslation.Message = MultiLanSwitchMana.GetALanguageText("正在收集所有需要处理的内容...");

                Instance.StatusInit(aBookMarks.Count);
                // Phase 1: collector threads for the table mode, waited on through thCount as in
                // the other modes.
                loopCount = GetThreadCount(aBookMarks.Count);
                for (int i = 0; i < loopCount; i++)
                {
                    Thread t = new Thread(new ParameterizedThreadStart(GetAllBookmarksForSent));
                    t.IsBackground = true;
                    t.Start(i * preMissionCount);
                }
                while (thCount != 0)
                {
                    Thread.Sleep(1);
                }

                Message = MultiLanSwitchMana.GetALanguageText("正在整理导出内容，请稍后...");
                InitProBarCtrl(allBks.Count);
                ExportTranslation.workCount = 0;

                Instance.StatusInit(allBks.Count);
                // Phase 2 empties the text under every bookmark in allBks, leaving the body
                // without that text before the table is added.
                loopCount = GetThreadCount(allBks.Count);
                for (int i = 0; i < loopCount; i++)
                {
                    Thread t = new Thread(new ParameterizedThreadStart(this.DeleteAllBookmarks));
                    t.IsBackground = true;
                    t.Start(i * preMissionCount);
                }
                while (thCount != 0)
                {
                    Thread.Sleep(1);
                }

                object missing = Missing.Value;
                // A collapsed range at position 0 marks the very start of the document.
                Word.Range range = wordExportForm.wordDocument.Content.Duplicate;
                range.SetRange(0, 0);
                // When position 0 lies inside a table, Selection.SplitTable is called before the
                // paragraph mark is inserted.
                if (range.Tables.Count > 0)
                {
                    wordExportForm.thisApplication.Selection.SplitTable();
                }
                // A paragraph mark is inserted at the start of the document, in front of the
                // existing content.
                range.InsertBefore("\r");
                // InsertBefore widens the old range to include the new mark, so a fresh collapsed
                // range at position 0 is taken for the table.
                range = wordExportForm.wordDocument.Content.Duplicate;
                range.SetRange(0, 0);
                wordExportForm.thisApplication.Selection.ClearFormatting();

                int cont = this.srcBookInfoList.Count;

                Message = MultiLanSwitchMana.GetALanguageText("正在填充表格数据，请稍后...");
                // One row per source record and two columns of 220 points each, with single-line
                // borders inside and out: source text on the left, translation on the right.
                newTable = wordExportForm.wordDocument.Tables.Add(range, cont, 2, ref missing, ref missing);
                newTable.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
                newTable.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
                newTable.Columns[1].Width = 220f;
                newTable.Columns[2].Width = 220f;

                InitProBarCtrl(cont);
                ExportTranslation.workCount = 0;
                Instance.StatusInit(cont);

                // Builds the name-to-text lookup used by FillTableRows; for a repeated name only
                // the first record's text is stored.
                foreach (BookmarkInfo bki in this.tarBookInfoList)
                {
                    if (!this.tarBkContentDic.ContainsKey(bki.BookmarkName))
                    {
                        this.tarBkContentDic.Add(bki.BookmarkName, bki.Text);
                    }
                }

                BookmarkInfo bkInfo = new BookmarkInfo();
                // Rows follow document order because srcBookInfoList is sorted by bkStartIndex
                // here, before any FillTableRows worker reads it.
                var rs = new Reverser<BookmarkInfo>(bkInfo.GetType(), "bkStartIndex", ReverserInfo.Direction.Positive);
                srcBookInfoList.Sort(rs);

                // Work is split by row count; with preMissionCount 20, the worker started at 40
                // fills rows 41 to 60 from entries 40 to 59.
                loopCount = GetThreadCount(this.newTable.Rows.Count);
                for (int i = 0; i < loopCount; i++)
                {
                    Thread t = new Thread(new ParameterizedThreadStart(FillTableRows));
                    t.IsBackground = true;
                    t.Start(i * preMissionCount);
                }
                while (thCount != 0)
                {
                    Thread.Sleep(1);
                }
                // The table is selected so the formatting below applies to all its cells at once,
                // including Hidden = 0 and no bold.
                this.newTable.Select();
                wordExportForm.thisApplication.Selection.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;
                wordExportForm.thisApplication.Selection.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphLeft;
                wordExportForm.thisApplication.Selection.ParagraphFormat.Shading.BackgroundPatternColor = Word.WdColor.wdColorAutomatic;
                wordExportForm.thisApplication.Selection.Font.Size = 8f;
                wordExportForm.thisApplication.Selection.Font.Shading.Texture = Word.WdTextureIndex.wdTextureNone;
                wordExportForm.thisApplication.Selection.Font.Bold = 0;
                wordExportForm.thisApplication.Selection.Font.Hidden = 0;
                wordExportForm.thisApplication.Selection.Shading.BackgroundPatternColor = Word.WdColor.wdColorAutomatic;

                // A stop request is checked only after the fill and formatting, and then skips the
                // save.
                if (needStop)
                {
                    WordBSucc(false);
                    return;
                }

                ConvertToolsManage.SaveFile(wordExportForm);
                WordBSucc(true);

            }
            catch
            {
                WordBSucc(false);
            }
        }

        /// <summary>
        /// 纯译文模式-稿件导出
        /// </summary>
        public void ClearSourceText()
        {
            // Translation-only export: source bookmark text is removed, and target bookmarks are
            // deleted with their text kept.
            IsWorking = true;
            try
            {
                Word.Bookmarks aBookMarks = wordExportForm.wordDocument.Bookmarks;
                ExportTranslation.Message = MultiLanSwitchMana.GetALanguageText("正在收集所有需要处理的内容...");

                Instance.StatusInit(aBookMarks.Count);
                // Phase 1: collector threads for translation-only mode, waited on through thCount.
                loopCount = GetThreadCount(aBookMarks.Count);
                for (int i = 0; i < loopCount; i++)
                {
                    Thread t = new Thread(new ParameterizedThreadStart(GetAllBookmarksForTar));
                    t.IsBackground = true;
                    t.Start(i * preMissionCount);
                }
                while (thCount != 0)
                {
                    Thread.Sleep(1);
                }

                Message = MultiLanSwitchMana.GetALanguageText("正在导出纯译文文档，请稍后...");
                InitProBarCtrl(srcBookMarkList.Count + tarBookMarkList.Count);
                ExportTranslation.workCount = 0;
                Instance.StatusInit(srcBookMarkList.Count + tarBookMarkList.Count);

                // Source bookmark text is emptied first, then the target bookmarks themselves are
                // removed; both phases count against the same progress total.
                loopCount = GetThreadCount(srcBookMarkList.Count);
                for (int i = 0; i < loopCount; i++)
                {
                    Thread t = new Thread(new ParameterizedThreadStart(DeleteSrcBookmarks));
                    t.IsBackground = true;
                    t.Start(i * preMissionCount);
                }

                while (thCount != 0)
                {
                    Thread.Sleep(1);
                }

                loopCount = GetThreadCount(tarBookMarkList.Count);
                for (int i = 0; i < loopCount; i++)
                {
                    Thread t = new Thread(new ParameterizedThreadStart(DealTarBookmarks));
                    t.IsBackground = true;
                    t.Start(i * preMissionCount);
                }

                while (thCount != 0)
                {
                    Thread.Sleep(1);
                }

                // A stop request skips ConvertToolsManage.SaveFile and reports the export as
                // cancelled.
                if (!needStop)
                {
                    ConvertToolsManage.SaveFile(wordExportForm);
                    WordBSucc(true);
                }
                else
                {
                    WordBSucc(false);
                }
            }
            catch
            {
                WordBSucc(false);
            }
        }

        /// <summary>
        /// 稿件处理完毕之后的操作
        /// </summary>
        /// <param name="bSucc"></param>
        private void WordBSucc(bool bSucc)
        {
            // Mode threads call this directly, so the call is re-sent to the UI thread with
            // Invoke, which blocks the mode thread until it has run.
            if (this.progressBar1.InvokeRequired)
            {
                ExportTranslation.wordComplete d = new ExportTranslation.wordComplete(this.WordBSucc);
                this.Invoke(d, new object[] { bSucc });
            }
            else
            {
                try
                {
                    // Stops the timer first so a late tick does not refill the bar or overwrite
                    // LabMessage after the final message.
                    this.timer1.Enabled = false;
                    this.progressBar1.Value = 0;
                    this.progressBar1.Visible = false;
                    if (bSucc)
                    {
                        ExportTranslation.Message = MultiLanSwitchMana.GetALanguageText("导出处理已结束！");
                        this.LabMessage.Text = ExportTranslation.Message;
                        Valdavia.Framework.Business.Msg.ShowMsgBox("稿件导出已完成！");
                    }
                    else
                    {
                        // Only a failed or cancelled run resets IsBegin.
                        IsBegin = false; 
                        Valdavia.Framework.Business.Msg.ShowMsgBox("稿件导出已取消！");
                    }
                    // IsWorking is cleared before Close so the Hide triggered by
                    // ExportTranslation_FormClosing reaches the cleanup in
                    // ExportTranslation_VisibleChanged, which closes the hidden Word copy.
                    IsWorking = false;
                    // Brings the user's Word window back to the front after the message box.
                    Globals.ThisAddIn.Application.Activate();
                    this.Close();
                }
                catch (Exception)
                {

                }
                finally
                {
                    // Runs even if the UI updates above throw, so the next run starts with a zero
                    // thread counter and fresh collections.
                    IsWorking = false;
                    thCount = 0;
                    preMissionCount = 0;

                    loopCount = 0;
                    srcBookMarkList = new List<Word.Bookmark>();
                    tarBookMarkList = new List<Word.Bookmark>();
                    tarBookInfoList = new List<BookmarkInfo>();
                    tarStringPosition = new Dictionary<string, Word.Range>();
                    traNameList = new List<string>();
                    tarContentDic = new Dictionary<string, string>();
                    paraCount = 0;
                    traRangeList = new List<Word.Range>();
                    paraIDList = new Dictionary<string, int>();
                    tarBkContentDic = new Dictionary<string, string>();
                    srcBookInfoList = new List<BookmarkInfo>();
                }
            }
        }
        /// <summary>
        /// 进度条初始化
        /// </summary>
        /// <param name="pBarMaxValue"></param>
        private void InitProBarCtrl(int pBarMaxValue)
        {
            // Mode threads call this between phases, so the call is re-sent to the UI thread with
            // Invoke.
            if (this.progressBar1.InvokeRequired)
            {
                ExportTranslation.InitPBar d = new ExportTranslation.InitPBar(this.InitProBarCtrl);
                this.Invoke(d, new object[] { pBarMaxValue });
            }
            else
            {
                try
                {
                    // timer1_Tick replaces a Maximum of exactly 100 with bookmarksCount plus 3%,
                    // so the value set here only stays when it is not 100.
                    this.progressBar1.Maximum = pBarMaxValue;
                    this.progressBar1.Value = 1;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 在源段落末尾另起一段写入译文
        /// </summary>
        /// <param name="_CurrSrcRange">源书签范围对象</param>
        /// <param name="tarText">译文字符串</param>
        public static void SaveTrans(Word.Range _CurrSrcRange, string tarText, ExportForm wordExportForm, int charStratIndex)
        {
            try
            {
                // Works on a copy so the caller's range keeps its bounds; GetClearupString is
                // applied to the translation text before insertion.
                Word.Range range = _CurrSrcRange.Duplicate;
                tarText = ConvertToolsManage.GetClearupString(tarText);
                // End-- steps back over the last paragraph's closing mark, and Start = End
                // collapses the range there, so the translation lands at the end of the last
                // paragraph but before its mark.
                range.End--;
                range.Start = range.End;
                // The inserted mark starts a new paragraph; the translation text is then appended
                // into it.
                range.Text = "\r";
                range.Text += tarText;
                Word.Range indentRange = range.Duplicate;
                // indentRange is a collapsed point just after the inserted "\r", at the start of the
                // new translation paragraph, where the indentation goes.
                indentRange.Start += 1;
                indentRange.End = indentRange.Start;
                Word.Range leadRange = null;
                try
                {
                    // The first source paragraph's full range, used to read the text that precedes
                    // the source bookmark.
                    leadRange = _CurrSrcRange.Paragraphs[1].Range.Duplicate;
                    // When the source text does not start the paragraph, the text in front of it
                    // becomes indentation for the translation: one tab for each tab up to the last
                    // tab, then one space per remaining character. A lead of "\t1. " gives one tab
                    // and three spaces.
                    if (charStratIndex != leadRange.Start)
                    {
                        leadRange.End = charStratIndex;
                        if (leadRange.Text != null)
                        {
                            string text = leadRange.Text;
                            string Interval = "";
                            while (text.IndexOf('\t') >= 0)
                            {
                                Interval += "\t";
                                text = text.Substring(text.IndexOf('\t') + 1);
                            }
                            if (text.Length > 0)
                                for (int i = 0; i < text.Length; i++)
                                    Interval += " ";
                            // The indentation is written at the start of the new translation
                            // paragraph; any failure here leaves the translation in place without
                            // indentation.
                            indentRange.Text = Interval;
                        }
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 清理书签
        /// </summary>
        /// <param name="bk"></param>
        /// <param name="wordExportForm"></param>
        /// <returns></returns>
        public static bool ParaBookMarkRange4Name(Word.Bookmark bk, ExportForm wordExportForm)
        {
            // Handles one source bookmark's paragraphs: source bookmarks there are unhidden and
            // removed, target bookmark texts are collected and deleted, and the joined translation
            // is written below through SaveTrans. Returns false only when an exception escapes.
            string tarContent, bkName = "";
            int srcStart = 0, loopCount = 0;
            try
            {
                // A bookmark whose range has no paragraphs needs no work and counts as success.
                if (bk.Range.Paragraphs.Count == 0)
                {
                    return true;
                }
                // The working range spans whole paragraphs, from the start of the bookmark's first
                // paragraph to the end of its last, so every bookmark in those paragraphs is
                // reached.
                Word.Range range = bk.Range.Paragraphs[1].Range.Duplicate;
                range.End = bk.Range.Paragraphs[bk.Range.Paragraphs.Count].Range.End;
                Word.Bookmarks bookMarks = range.Bookmarks;
                if (range != null)
                {
                    if (bookMarks.Count > 0)
                    {
                        tarContent = "";
                        foreach (Word.Bookmark tmpBk in bookMarks)
                        {
                            if (tmpBk != null)
                            {
                                // Only bookmarks that start inside that span are handled.
                                if (tmpBk.Start >= range.Start && tmpBk.Start < range.End)
                                {
                                    bkName = tmpBk.Name;
                                    if (bkName.IndexOf("myBookMark_Src") == 0)
                                    {
                                        // Hidden is reset everywhere except in the primary header
                                        // and footer stories; shading is reset in all of them.
                                        if (tmpBk.Range.StoryType != Word.WdStoryType.wdPrimaryHeaderStory && tmpBk.Range.StoryType != Word.WdStoryType.wdPrimaryFooterStory)
                                        {
                                            tmpBk.Range.Font.Hidden = 0;
                                        }
                                        tmpBk.Range.Shading.BackgroundPatternColor = Word.WdColor.wdColorAutomatic;
                                        // srcStart is taken only when the first bookmark handled
                                        // is a source bookmark; otherwise it stays 0 and is passed
                                        // to SaveTrans as is.
                                        if (loopCount == 0)
                                        {
                                            srcStart = tmpBk.Range.Start;
                                        }
                                        tmpBk.Delete();
                                    }
                                    else if (bkName.IndexOf("myBookMark_Tar") == 0)
                                    {
                                        // Target text is joined in the order the collection yields
                                        // the bookmarks, before WordOptFunc.DeleteTarBk removes
                                        // them.
                                        tarContent += tmpBk.Range.Text;
                                        WordOptFunc.DeleteTarBk("", tmpBk, ref bookMarks, false);
                                    }
                                    // Counts every handled bookmark of either kind toward the
                                    // shared progress.
                                    ExportTranslation.workCount++;
                                    loopCount++;
                                }
                            }
                        }
                        if (tarContent.Length > 0)
                        {
                            // Nothing is written when the paragraphs held no target text.
                            SaveTrans(range, tarContent, wordExportForm, srcStart);
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 清除原文导出
        /// </summary>
        /// <param name="bms"></param>
        /// <returns></returns>
        public static bool ClearSourceText(ExportForm wordExportForm, ref Word.Bookmarks bms)
        {
            // Sequential translation-only export that walks allBks; bms only sets the progress
            // total and is handed to WordOptFunc.DeleteSrcBk. Its signature matches WordDelegate.
            string bkName = "";
            try
            {
                ExportTranslation.Message = MultiLanSwitchMana.GetALanguageText("稿件导出处理中，请稍后...");
                Instance.StatusInit(bms.Count);
                int iTempUndoClear = 1;
                foreach (Word.Bookmark myBookMark1 in allBks)
                {
                    try
                    {
                        if (myBookMark1 == null)
                        {
                            ExportTranslation.workCount++;
                            continue;
                        }
                        bkName = myBookMark1.Name;
                    }
                    catch
                    {
                        ExportTranslation.workCount++;
                        continue;
                    }

                    try
                    {
                        if (bkName.IndexOf("myBookMark_Src") == 0)
                        {
                            // Source bookmarks go to WordOptFunc.DeleteSrcBk; all other bookmarks
                            // are deleted as bookmarks, leaving their text.
                            WordOptFunc.DeleteSrcBk("", myBookMark1, ref bms);
                        }
                        else
                        {
                            if (myBookMark1 != null)
                            {
                                myBookMark1.Delete();
                            }
                        }
                    }
                    catch
                    {
                        // While the form is open a failing bookmark aborts the export with a
                        // message; once isClose is set the error is passed over and the loop goes
                        // on.
                        if (!wordExportForm.isClose)
                        {
                            Msg.ShowMsgBoxBySys("系统提示", MultiLanSwitchMana.GetALanguageText("纯译文模式导出异常，（书签编号：“") + bkName + MultiLanSwitchMana.GetALanguageText("”），请稍后重试！"), MsgType.Warning, true);
                            return false;
                        }
                    }
                    ExportTranslation.workCount++;
                    iTempUndoClear++;
                    // Same undo-list cadence as the static SetPara: first after 400 bookmarks,
                    // then after every 401 more.
                    if (iTempUndoClear > 400)
                    {
                        wordExportForm.wordDocument.UndoClear();
                        iTempUndoClear = 0;
                    }
                }
                wordExportForm.wordDocument.UndoClear();
                // The final UndoClear runs before ConvertToolsManage.SaveFile, whose result is
                // returned.
                return ConvertToolsManage.SaveFile(wordExportForm);
            }
            catch
            {
                if (!wordExportForm.isClose)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "纯译文模式导出异常，请稍后重试！", MsgType.Warning, true);
                }
                return false;
            }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <returns></returns>
        private bool GetSaveFilePath(ExportForm wordExportForm)
        {
            // The chosen path is stored on ExportForm.saveFilePath; cancelling the dialog stores
            // an empty string and returns false.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            dlg.Filter = MultiLanSwitchMana.GetALanguageText("Word文件") + "(*.doc;*.doc)|*.doc;*.docx";
            dlg.CheckPathExists = true;
            dlg.AddExtension = true;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string ext = dlg.DefaultExt;
                // A name not ending in .doc gets .doc appended, e.g. report becomes report.doc.
                wordExportForm.saveFilePath = (!dlg.FileName.EndsWith(".doc")) ? (dlg.FileName + ".doc") : dlg.FileName;
                return true;
            }
            else
            {
                wordExportForm.saveFilePath = "";
                return false;
            }
        }

        /// <summary>
        /// 线程回调函数
        /// </summary>
        /// <param name="ar"></param>
        private void ProgressCompleted(IAsyncResult ar)
        {
            // Runs on the thread-pool thread that finished the async delegate.
            bool val = true;
            try
            {
                //判断线程
                if (ar.AsyncState.GetType().Name.Equals("InitDelegate"))
                {
                    // The type name of the async state decides which EndInvoke applies; EndInvoke
                    // also rethrows an exception from MyInitFun, which the empty catch below
                    // absorbs.
                    ExportTranslation.InitDelegate initDel = ar.AsyncState as ExportTranslation.InitDelegate;
                    val = initDel.EndInvoke(ar);
                    ExportTranslation.MyInvoke myInvoke = new ExportTranslation.MyInvoke(this.UpdateFormForInit);
                    // Invoke blocks this pool thread until UpdateFormForInit has run on the UI
                    // thread.
                    this.Invoke(myInvoke, new object[] { val });
                }
                else
                {
                    ExportTranslation.WordDelegate wordDel = ar.AsyncState as ExportTranslation.WordDelegate;
                    Word.Bookmarks bms = this.wordExportForm.wordDocument.Bookmarks;
                    // EndInvoke for a WordDelegate takes the ref argument, so the working
                    // document's current Bookmarks collection is passed in.
                    val = wordDel.EndInvoke(ref bms, ar);
                    ExportTranslation.MyInvoke myInvoke = new ExportTranslation.MyInvoke(this.UpdateFormForWork);
                    this.Invoke(myInvoke, new object[] { val });
                }
            }
            catch (Exception)
            {
            }

        }

        public void UpdateFormForInit(bool bSucc)
        {
            try
            {
                // A reported error closes the form; success enables the buttons; a quiet failure,
                // such as a closed form, changes nothing.
                if (!haveError)
                {
                    if (bSucc)
                    {
                        this.timer1.Enabled = false;
                        this.progressBar1.Value = 1;
                        this.progressBar1.Visible = false;
                        this.button1.Enabled = true;
                        this.btnCancel.Enabled = true;
                        ExportTranslation.Message = MultiLanSwitchMana.GetALanguageText("功能已就绪，请选择导出类型进行译后稿的导出！");
                        this.LabMessage.Text = ExportTranslation.Message;
                    }
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// 更新窗口信息
        /// </summary>
        /// <param name="bSucc"></param>
        public void UpdateFormForWork(bool bSucc)
        {
            // Stops the timer, hides the bar and closes the form whether or not the export
            // succeeded; only success shows the completion message.
            try
            {
                this.timer1.Enabled = false;
                this.progressBar1.Value = 1;
                this.progressBar1.Visible = false;
                if (bSucc)
                {
                    Message = MultiLanSwitchMana.GetALanguageText("导出处理已结束！");
                    this.LabMessage.Text = ExportTranslation.Message;
                    Msg.ShowMsgBoxBySys("系统提示", "稿件导出已完成！", MsgType.Info, true);
                }
                // IsWorking is cleared before Close so the resulting Hide runs the cleanup in
                // ExportTranslation_VisibleChanged.
                IsWorking = false;
                this.Close();
            }
            catch (Exception)
            {

            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Counted mode: bookmarksCount was set by StatusInit for the current phase.
            if (bookmarksCount > 0)
            {
                if (this.progressBar1.Maximum == 100)
                {
                    // A Maximum still at 100 is replaced by the total plus 3%, rounded by
                    // Convert.ToInt32: 500 bookmarks give 515, 1000 give 1030.
                    this.progressBar1.Maximum = bookmarksCount + Convert.ToInt32(bookmarksCount * 0.03);
                }
                if ((ExportTranslation.workCount) > this.progressBar1.Value && (ExportTranslation.workCount) <= this.progressBar1.Maximum)
                {
                    this.progressBar1.Value = ExportTranslation.workCount;
                }//注释掉此else if的性能应该会有一定提升，但其主要表现在进度框上，所以还是需要的。
                else if (ExportTranslation.workCount < 2 && this.progressBar1.Value > 1)
                {
                    // After a phase resets workCount to 0, this puts the bar back near the start.
                    this.progressBar1.Value = 1;
                }
                // Shows the current Message with "done / total", e.g. "... 120 / 500".
                this.LabMessage.Text = ExportTranslation.Message + " " + ExportTranslation.workCount.ToString() + " / " + this.corpusCount;
            }
            else
            {
                // Creeping mode: adds 1 per tick while the bar is more than 5 below Maximum, so
                // with Maximum 100 it stops at 95, about 9.4 s after starting from 1 at 100 ms
                // ticks.
                if (this.progressBar1.Value < this.progressBar1.Maximum && this.progressBar1.Maximum - this.progressBar1.Value > 5)
                {
                    this.progressBar1.Value = this.progressBar1.Value + 1;
                }
                this.LabMessage.Text = ExportTranslation.Message;
                
            }
        }
        
        /// <summary>
        /// 关闭窗口时中断上一个功能的处理线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportTranslation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is turned into hiding, so the single Instance and its fields stay alive; the
            // cleanup runs in ExportTranslation_VisibleChanged.
            this.Hide();
            e.Cancel = true; //阻止关闭事件 主要保持主程序与其他子程序打开的文件的联系//
        }

        /// <summary>
        /// 窗口隐藏或显示时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportTranslation_VisibleChanged(object sender, EventArgs e)
        {
            #region 中断正在处理的工作
            // Fires on both show and hide; while IsWorking is true it returns at once, so a
            // running init or export keeps its hidden Word copy.
            if (IsWorking)
                return;
            #endregion

            try
            {
                // isClose tells MyInitFun, OpenDocFromSteam and the static exports to stop
                // quietly; if wordExportForm is still null the exception lands in the catch below.
                wordExportForm.isClose = true;
                // Shuts the separate Word instance that holds the working copy, passing the copy's
                // path.
                ConvertToolsManage.CloseWord(wordExportForm.thisApplication, wordExportForm.workFilePath);
                // Makes the ribbon query the export button's state again.
                Globals.ThisAddIn.Ribbon.RibbonUI.InvalidateControl("btn_ExportTranslation");
                timer1.Enabled = false;

                // Restores the init-time bar and timer settings for the next MyInit.
                progressBar1.Maximum = 100;
                progressBar1.Value = 1;
                timer1.Interval = 100;
                ExportTranslation.Message = MultiLanSwitchMana.GetALanguageText("功能初始化中，请稍后...");
                this.LabMessage.Text = ExportTranslation.Message;
            }
            catch
            {
            }
            finally
            {
                // Cleared in finally, so the next run starts without a pending stop request.
                needStop = false;
            }
        }

        #endregion
        #region 多线程方法
        /// <summary>
        /// Picks the number of batches for a task size: above 2000 items 120, above 1000 50, above
        /// 800 40, above 500 30, above 300 20, above 200 10, above 100 5, above 3 3; 3 or fewer
        /// items give one batch per item, and 0 gives 0.
        /// </summary>
        private int GetMissionCount(int bmsCount)
        {
            if (bmsCount > 2000)
                return 120;
            if (bmsCount > 1000)
                return 50;
            if (bmsCount > 800)
                return 40;
            if (bmsCount > 500)
                return 30;
            if (bmsCount > 300)
                return 20;
            else if (bmsCount > 200)
                return 10;
            else if (bmsCount > 100)
                return 5;
            else if (bmsCount > 3)
                return 3;
            return bmsCount;
        }

        /// <summary>
        /// 清空译文书签内容线程方法
        /// </summary>
        /// <param name="startIndex"></param>
        private void DeleteTarBookmarks(Object startIndex)
        {
            // The start index is the worker's batch offset i * preMissionCount, boxed as object by
            // ParameterizedThreadStart.
            int index = (int)startIndex;

            for (int i = 0; i < preMissionCount; i++)
            {
                try
                {
                    if (needStop || index >= tarBookMarkList.Count)
                        break;

                    // Setting the range text to empty removes the target text under the bookmark.
                    tarBookMarkList[index].Range.Text = "";
                }
                catch
                {

                    continue;
                }
                finally
                {
                    // finally also runs on break and continue, so workCount and index advance on
                    // every pass, including the one that ends the loop.
                    workCount++;
                    index++;
                }
            }

            // Interlocked keeps concurrent decrements from losing a count, which the mode method's
            // wait on thCount depends on.
            Interlocked.Decrement(ref thCount);
        }

        /// <summary>
        /// 删除源书签线程方法
        /// </summary>
        /// <param name="startIndex"></param>
        private void DealSrcBookmarks(Object startIndex)
        {
            int index = (int)startIndex;

            for (int i = 0; i < preMissionCount; i++)
            {
                if (needStop || index >= srcBookMarkList.Count)
                    break;

                if (srcBookMarkList[index] != null)
                {
                    try
                    {
                        // Only sources that have a translation in tarContentDic get an insertion
                        // point.
                        if (tarContentDic.ContainsKey(srcBookMarkList[index].Name))
                        {
                            // The first paragraph's range stepped back one character and collapsed
                            // is the spot just before that paragraph's mark, where
                            // CompleteDDPutOut inserts the translation.
                            Word.Range range = srcBookMarkList[index].Range.Paragraphs.First.Range.Duplicate;
                            range.End -= 1;
                            range.Start = range.End;
                            // Several workers add to the same dictionary, so each Add is done
                            // under a lock on it.
                            lock (tarStringPosition) tarStringPosition.Add(srcBookMarkList[index].Name, range);
                        }
                        srcBookMarkList[index].Range.Font.Hidden = 0;
                        srcBookMarkList[index].Range.Shading.BackgroundPatternColor = Word.WdColor.wdColorWhite;
                        // Deleting the bookmark keeps its text; only the unhiding and white
                        // shading above change that text.
                        srcBookMarkList[index].Delete();
                        ExportTranslation.workCount++;
                        index++;
                    }
                    catch
                    {
                        ExportTranslation.workCount++;
                        index++;
                    }
                }
            }
            Interlocked.Decrement(ref thCount);
        }

        /// <summary>
        /// 删除源书签线程方法
        /// </summary>
        /// <param name="startIndex"></param>
        private void DeleteSrcBookmarks(Object startIndex)
        {
            int index = (int)startIndex;

            for (int i = 0; i < preMissionCount; i++)
            {
                try
                {
                    if (needStop || index >= srcBookMarkList.Count)
                        break;

                    // A null entry is skipped, and the finally still counts it and advances index.
                    if (srcBookMarkList[index] == null)
                    {
                        continue;
                    }

                    // Empties the source text under the bookmark, which is what makes the export
                    // translation-only.
                    srcBookMarkList[index].Range.Text = "";
                }
                catch
                {
                    continue;
                }
                finally
                {
                    workCount++;
                    index++;
                }
            }
            Interlocked.Decrement(ref thCount);
        }

        /// <summary>
        /// 删除译文书签线程方法
        /// </summary>
        /// <param name="startIndex"></param>
        private void DealTarBookmarks(Object startIndex)
        {
            int index = (int)startIndex;

            for (int i = 0; i < preMissionCount; i++)
            {
                if (needStop || index >= tarBookMarkList.Count)
                    break;

                if (tarBookMarkList[index] != null)
                {
                    try
                    {
                        // Delete removes only the bookmark; the translation text under it stays in
                        // the document.
                        tarBookMarkList[index].Delete();
                    }
                    catch
                    {
                        workCount++;
                        index++;
                        continue;
                    }
                    workCount++;
                    index++;
                }
            }
            Interlocked.Decrement(ref thCount);
        }

        /// <summary>
        /// 填充译文至每个源段落范围
        /// </summary>
        /// <param name="startIndex"></param>
        private void CompleteDDPutOut(Object startIndex)
        {
            var index = (int)startIndex;

            string traName = "";

            for (int i = 0; i < preMissionCount; i++)
            {
                if (needStop || index >= traNameList.Count)
                    break;

                traName = this.traNameList[index];
                                
                // Only names with both a translation and a recorded insertion point are written;
                // the rest are just counted.
                if (this.tarContentDic.ContainsKey(traName)
                    && this.tarStringPosition.ContainsKey(traName))
                {
                    Word.Range tarRange = this.tarStringPosition[traName];
                    // The mark starts a new paragraph after the source paragraph; assigning Text
                    // makes the range cover the inserted text, so the next line appends after the
                    // mark and the range ends up spanning both.
                    tarRange.Text = "\r";
                    tarRange.Text += this.tarContentDic[traName];
                }
                workCount++;
                index++;
            }
            Interlocked.Decrement(ref thCount);
        }
        
        /// <summary>
        /// 处理脚标域
        /// </summary>
        /// <param name="startIndex"></param>
        private void DealFooterInfoInEachRange(Object startIndex)
        {
            var index = (int)startIndex;

            for (int i = 0; i < preMissionCount; i++)
            {
                try
                {
                    // Stops at the end of the batch or on a stop request; the catch below advances
                    // index, so one failing range does not end the batch.
                    if (needStop || index > tarStringPosition.Count)
                        break;

                    DealFooterInfo(traRangeList[index]);
                    index++;
                }
                catch
                {
                    index++;
                }
            }
            Interlocked.Decrement(ref thCount);
        }

        /// <summary>
        /// Marks one character of every known word found in the range as superscript when its
        /// Offset is positive, otherwise as subscript. The passed range object is moved while it
        /// works.
        /// </summary>
        public static void DealFooterInfo(Word.Range range)
        {
            if (UserTrans.WordsWithFooterInfoList.Count < 1)
            {
                return;
            }
            // rangeStart is captured first because range.Start and range.End are moved for each
            // match below.
            int rangeStart = range.Start;
            // Matching runs on the lowercased text, so a WordText must be lowercase to be found.
            string text = range.Text.ToLower();
            List<FooterInfo> foundInfos = new List<FooterInfo>();
            foreach (FooterInfo footerInfo in UserTrans.WordsWithFooterInfoList)
            {
                if (text.IndexOf(footerInfo.WordText) != -1)
                {
                    foundInfos.Add(footerInfo);
                }
            }
            int searchFrom = 0;
            int matchIndex = 0;
            foreach (FooterInfo footerInfo in foundInfos)
            {
                searchFrom = 0;
                matchIndex = text.IndexOf(footerInfo.WordText, searchFrom);
                while (matchIndex != -1)
                {
                    // The formatted character sits footerInfo.Index characters into the match;
                    // e.g. text "h2o is water", WordText "h2o", Index 1 and Offset 0 make the "2"
                    // at rangeStart + 1 a subscript.
                    range.Start = rangeStart + matchIndex + footerInfo.Index;
                    range.End = range.Start + 1;
                    if (footerInfo.Offset > 0)
                    {
                        range.Font.Superscript = 1;
                    }
                    else
                    {
                        range.Font.Subscript = -1;
                    }
                    // Searching again from matchIndex + 1 also finds overlapping occurrences.
                    searchFrom = matchIndex + 1;
                    matchIndex = text.IndexOf(footerInfo.WordText, searchFrom);
                }
            }
        }

        /// <summary>
        /// 获取每个线程需要处理的任务数
        /// </summary>
        /// <param name="missionCount"></param>
        /// <returns></returns>
        private int GetThreadCount(int missionCount)
        {
            // Example: 1005 items give 50 batches of 20 (1005 / 50); the remainder 5 divided by 20
            // adds none, and 20 * 50 = 1000 < 1005 adds one, so 51 workers, the last handling 1000
            // to 1004. Seven items give 3 batches of 2 plus one for item 6, 4 workers. Zero items
            // divide by zero here, which the calling mode method's catch turns into
            // WordBSucc(false).
            thCount = GetMissionCount(missionCount);

            preMissionCount = (missionCount / thCount);
            thCount += (missionCount - preMissionCount * thCount) / preMissionCount;
            thCount = (preMissionCount * thCount) < missionCount ? thCount + 1 : thCount;
            return thCount;
        }

        /// <summary>
        /// 填充数据到行
        /// </summary>
        /// <param name="startIndex"></param>
        private void FillTableRows(Object startIndex)
        {
            try
            {
                var index = (int)startIndex;

                // Word table rows are 1-based, so batch offset s starts at row s + 1 and reads
                // srcBookInfoList entry s.
                index += 1;
                string tarText = "", srcText = "", bkName = "";

                for (int i = 0; i < preMissionCount; i++)
                {
                    // Stops at the end of the batch, past the last row or record, or on a stop
                    // request.
                    if (needStop || index > newTable.Rows.Count
                        || index-1 >= srcBookInfoList.Count)
                        break;

                    srcText = srcBookInfoList[index - 1].Text;
                    // The matching translation is found by turning the source bookmark name into
                    // the target name; a source without one gets an empty right-hand cell.
                    bkName = srcBookInfoList[index - 1].BookmarkName.Replace("myBookMark_Src", "myBookMark_Tar");
                    tarText = "";
                    if (tarBkContentDic.ContainsKey(bkName))
                    {
                        tarText = tarBkContentDic[bkName];
                    }
                    newTable.Rows[index].Cells[1].Range.Text = srcText;
                    newTable.Rows[index].Cells[2].Range.Text = tarText;
                    workCount++;
                    index++;
                }
                Interlocked.Decrement(ref thCount);
            }
            catch(Exception ex)
            {
                // thCount is decremented on failure too, so SetSent's wait still ends; the
                // exception text is then shown in a message box.
                Interlocked.Decrement(ref thCount);
                var str = ex.ToString();
                Msg.ShowMsgBox(str);
            }
        }

        private void DeleteAllBookmarks(Object startIndex)
        {
            int index = (int)startIndex;

            for (int i = 0; i < preMissionCount; i++)
            {
                try
                {
                    if (needStop || index >= allBks.Count)
                        break;
                    
                    // Empties the text under the bookmark; failures are skipped, and the finally
                    // still counts and advances.
                    allBks[index].Range.Text = "";
                }
                catch
                {

                    continue;
                }
                finally
                {
                    index = index + 1;
                    ExportTranslation.workCount++;
                }
            }
            Interlocked.Decrement(ref thCount);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Before any export has started, cancelling just hides the form, and the hide runs the
            // cleanup in ExportTranslation_VisibleChanged because IsWorking is false.
            if (!IsBegin)
            {
                IsWorking = false;
                this.Hide();
                return;
            }
            // During an export the workers notice needStop at their next item; the mode method
            // then skips the save and ends through WordBSucc(false).
            needStop = true;
            IsWorking = false;
        }
        #endregion
        #endregion
        /// <summary>
        /// Subscribed to button1.EnabledChanged by the designer; it has no body.
        /// </summary>
        private void button1_EnabledChanged(object sender, EventArgs e)
        {
        }
    }
}
