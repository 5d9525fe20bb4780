/*
 * Presents a single reusable dialog that finds source and target bookmark pairs in the active Word
 * document, named myBookMark_Src and myBookMark_Tar with a shared number, whose ranges hold
 * tracked revisions, and passes each pair's text to Translate.Instance.AppendSentence.
 * PreLoadRevisionCorpus scans on a worker thread through ListBookmarks, ListSourceBms and
 * CheckRevisionCorpo, which stores the qualifying pairs in ListValidateSrcBms so the submit button
 * can be enabled. The button's handler repeats that scan on the UI thread, adjusts Word's revision
 * display, runs SubmitRevisionCorpo2 and then puts the display back. One progress bar serves every
 * stage through bands of 1-10, 10-20 and 20-100. Closing only hides the form, and each showing
 * clears the cached bookmark collection and resets the display.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 提交修订后的语料
    /// </summary>
    public partial class FrmSubmitRevisionCorpus : ImeForm
    {
        /// <summary>
        /// Sole instance handed out by Instance; because closing only hides the form, the same
        /// object and its cached fields live on between showings until the setter replaces it.
        /// </summary>
        private static FrmSubmitRevisionCorpus _instance;
        /// <summary>
        /// Read when the form is built and again each time it is shown; passed to every AppendSentence call.
        /// </summary>
        private DocumentConfig _DocConfig = Globals.ThisAddIn.GetWorkConfig();

        /// <summary>
        /// Filled only by a successful CheckRevisionCorpo; btnSubmit_Click reads it right after
        /// such a check, so it holds the pairs that passed the most recent successful check.
        /// </summary>
        List<Word.Bookmark> _listValidateSrcBms;

        public FrmSubmitRevisionCorpus()
        {
            InitializeComponent();
            this.FormClosed += FrmSubmitRevisionCorpus_FormClosed;
        }

        private void FrmSubmitRevisionCorpus_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// 合法的原文有序的列表
        /// </summary>
        public List<Word.Bookmark> ListValidateSrcBms
        {
            get { return _listValidateSrcBms; }
            set { _listValidateSrcBms = value; }
        }

        /// <summary>
        /// Form单例
        /// </summary>
        public static FrmSubmitRevisionCorpus Instance
        {
            get
            {
                // Created lazily on the first read, with no locking around the null test.
                if (_instance == null)
                {
                    _instance = new FrmSubmitRevisionCorpus();
                }
                return _instance;
            }
            // The setter lets callers drop or replace the instance; after setting null, the next
            // read builds a fresh form.
            set { _instance = value; }
        }


        /// <summary>
        /// Last sorted list produced by ListSourceBms, kept so the getter can still return the
        /// previous result when building a new one throws.
        /// </summary>
        List<Word.Bookmark> _listSourceBms;

        /// <summary>
        /// 获取原文的书签集合
        /// </summary>
        public List<Word.Bookmark> ListSourceBms
        {
            get 
            {
                // Reading ListBookmarks rebuilds the full bookmark list and drives progress
                // through the 1-10 band before filtering starts.
                var aa = ListBookmarks;
                try
                {
                    int i = 0;
                    int total = aa.Count;
                    // FindAll calls the predicate once per bookmark in order, so ++i counts from 1
                    // to total and the bar moves through the 10-20 band as the filter advances.
                    aa = aa.FindAll(bm =>
                    {
                        int pv = CalcProgressValue(10, ++i, total, 20); ;
                        PubFunction.TestMsg($"ListSourceBms, 10-20 =>{i},{total},{pv}");
                        NotifyProgress(pv);
                        return bm.Name.StartsWith("myBookMark_Src");
                    });

                    // The sort is numeric on the suffix, so myBookMark_Src2 comes before
                    // myBookMark_Src10, which an ordinal string sort would reverse. Replace
                    // removes every occurrence of the prefix, and a suffix that is not an integer
                    // makes Int32.Parse throw into the catch below.
                    aa.Sort((bm1,bm2)=>
                    {
                        int aaa1 = Int32.Parse(bm1.Name.Replace("myBookMark_Src", ""));
                        int aaa2 = Int32.Parse(bm2.Name.Replace("myBookMark_Src", ""));
                        return aaa1.CompareTo(aaa2);
                    });
                    // The field is updated only after both the filter and the sort complete.
                    _listSourceBms = aa ;
                }
                catch (Exception ex)
                {
                    // On failure the exception is logged and the getter returns the list stored
                    // earlier, which is null if no earlier read succeeded and nothing was set.
                    Valdavia.Framework.Business.PubFunction.TestMsg(ex);
                }
                return _listSourceBms; 
            }
            set { _listSourceBms = value; }
        }

        /// <summary>
        /// Overwritten with a new list on every read of ListBookmarks.
        /// </summary>
        List<Word.Bookmark> _listBookmarks;

        public List<Word.Bookmark> ListBookmarks
        {
            get 
            {
                // Each read allocates a new list and walks the whole Word collection again, so
                // repeated reads redo the COM enumeration and the 1-10 progress.
                _listBookmarks = new List<Word.Bookmark>();

                // total is taken before enumeration; with 4 bookmarks, i runs 1 to 4 and each
                // step's value is computed for the 1-10 band.
                int i = 0, total = ThisDocumentBookmarks.Count;
                foreach (Word.Bookmark bm in ThisDocumentBookmarks)
                {
                    int pv = CalcProgressValue(1, ++i, total, 10);
                    PubFunction.TestMsg($"ListBookmarks, 1-10 =>{i},{total},{pv}");
                    NotifyProgress(pv);
                    _listBookmarks.Add(bm);
                }
                
                return _listBookmarks; 
            }
        }

        /// <summary>
        /// 当前的Document中的BookMarks集合
        /// </summary>
        Word.Bookmarks _ThisDocumentBookmarks;

        /// <summary>
        /// 当前的Document中的BookMarks集合
        /// </summary>
        public Word.Bookmarks ThisDocumentBookmarks
        {
            get 
            {
                // The collection is cached on the first read. Because the form is a singleton,
                // showing it drops the cache, so each showing reads the active document's.
                if (_ThisDocumentBookmarks == null)
                {
                    _ThisDocumentBookmarks = Globals.ThisAddIn.ThisDocument.Bookmarks; ;
                }
                return _ThisDocumentBookmarks; 
            }
            set { _ThisDocumentBookmarks = value; }
        }

        /// <summary>
        /// 抽取并提交3.0下的修订句子
        /// </summary>
        private void ExtractRevisionCorpusCouple()
        {
            Word.WdDeletedTextMark deleteMarkNew = Word.WdDeletedTextMark.wdDeletedTextMarkStrikeThrough;
            if (Globals.ThisAddIn.Application.Version == "12.0" || Globals.ThisAddIn.Application.Version == "14.0")
            {
                deleteMarkNew = Globals.ThisAddIn.Application.Options.DeletedTextMark;
                Globals.ThisAddIn.Application.Options.DeletedTextMark = Word.WdDeletedTextMark.wdDeletedTextMarkHidden;
            }

            if (Globals.ThisAddIn.Application.Version == "12.0" || Globals.ThisAddIn.Application.Version == "14.0")
            {
                Globals.ThisAddIn.Application.Options.DeletedTextMark = deleteMarkNew;
            }
        }

        /// <summary>
        /// Plain percentage of p over total, truncated toward zero: 3 of 4 gives 75, 1 of 3 gives
        /// 33.
        /// </summary>
        private int CalcProgressValue(int p, int total)
        {
            return (int)((p * 1.0 / total) * 100);
        }

        /// <summary>
        /// Maps step i of total into the start-to-end band through Helper; callers pass 1-10 for
        /// listing bookmarks, 10-20 for filtering and checking, and 20-100 for submitting, so one
        /// bar covers the whole run.
        /// </summary>
        private int CalcProgressValue(int start, int i, int total, int end)
        {
            return Helper.CalcProgressValue(start, i, total, end);
        }

        /// <summary>
        /// Callable from any thread: when the caller is off the UI thread, each control is updated
        /// through a synchronous Invoke, so the method returns only after the UI has applied the
        /// value. pv must stay within the bar's range, which the designer leaves at the default
        /// 0-100, or setting Value throws.
        /// </summary>
        private void NotifyProgress(int pv)
        {
            if (this.prTransmit.InvokeRequired)
            {
                this.prTransmit.Invoke(new MethodInvoker(() =>
                {
                    this.prTransmit.Value = pv;
                }));
            }
            else
            {
                this.prTransmit.Value = pv;
            }

            if (this.lblProgressPercent.InvokeRequired)
            {
                this.lblProgressPercent.Invoke(new MethodInvoker(() =>
                {
                    this.lblProgressPercent.Text = pv + "%";
                }));
            }
            else
            {
                this.lblProgressPercent.Text = pv + "%";
            }

            // The message depends on the band: values 1-19 show the preprocessing notice, exactly
            // 20 shows the end notice, and values above 20 leave the text as it is.
            if (pv >= 1 && pv < 20)
            {
                if (this.lblMsg.InvokeRequired)
                {
                    this.lblMsg.Invoke(new MethodInvoker(() =>
                    {
                        this.lblMsg.Text = "审订语料预处理中，请稍候！";
                    }));
                }
                else
                {
                    this.lblMsg.Text = "审订语料预处理中，请稍候！";
                }
            }

            if (pv == 20)
            {
                if (this.lblMsg.InvokeRequired)
                {
                    this.lblMsg.Invoke(new MethodInvoker(() =>
                    {
                        this.lblMsg.Text = "审订语料预处理结束！";
                    }));
                }
                else
                {
                    this.lblMsg.Text = "审订语料预处理结束！";
                }
            }
            // DoEvents pumps the calling thread's message queue so that a UI-thread caller still
            // repaints while the long COM loops run.
            Application.DoEvents();
        }

        /// <summary>
        /// Returns true and stores the result in ListValidateSrcBms only when at least one source
        /// bookmark has an existing matching target and either range carries revisions; empty
        /// input, no matches or any exception give false and leave the stored list unchanged.
        /// </summary>
        private bool CheckRevisionCorpo(List<Word.Bookmark> listSrcBms)
        {
            PubFunction.TestEnterMethod("CheckRevisionCorpo");

            try
            {
                if (listSrcBms == null || listSrcBms.Count == 0)
                {
                    return false;
                }

                List<Word.Bookmark> listValidateSrcBms;
                {
                    int total = listSrcBms.Count;
                    int i = 0;
                    listValidateSrcBms = listSrcBms.FindAll(bmSrc =>
                    {
                        int pv = CalcProgressValue(10, ++i, total, 20);
                        PubFunction.TestMsg($"ListSourceBms, 10-20 =>{i},{total},{pv}");
                        NotifyProgress(pv);

                        // The target name is built from the parsed number, not the raw suffix:
                        // myBookMark_Src007 parses to 7 and looks up myBookMark_Tar7.
                        string bmTarStrictName = "myBookMark_Tar" + int.Parse(bmSrc.Name.Replace("myBookMark_Src", ""));
                        // The lookup goes against the cached Word collection rather than the list
                        // built earlier; a null result excludes the pair.
                        var bmTar = WordOptFunc.GetABookMarkFromNameSafelly(ThisDocumentBookmarks, bmTarStrictName);
                      
                        // A pair qualifies when the target exists and revisions sit in either
                        // range, so revisions only in the source still count.
                        var bValidateRevisionCorpo = (bmTar != null) && (bmTar.Range.Revisions.Count > 0 || bmSrc.Range.Revisions.Count > 0);
                        return bValidateRevisionCorpo;
                    });
                }

                if (listValidateSrcBms == null || listValidateSrcBms.Count == 0)
                {
                    return false;
                }
               
                // Stored only on success, for btnSubmit_Click to submit.
                ListValidateSrcBms = listValidateSrcBms;
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
                return false;
            }

            PubFunction.TestExitMethod("CheckRevisionCorpo");
            return true;
        }

        private void SubmitRevisionCorpo(List<Word.Bookmark> ListSourceBms)
        {
            int total = ListSourceBms.Count;
            int i = 0;
            ListSourceBms.ForEach(bmSrc =>
            {
                try
                {
                    i++;
                    var bmTar = ListBookmarks.Find(bm => { return bm.Name == ("myBookMark_Tar" + int.Parse(bmSrc.Name.Replace("myBookMark_Src", ""))); });

                    if (bmTar != null)
                    {
                        if (bmTar.Range.Revisions.Count > 0 || bmSrc.Range.Revisions.Count > 0)
                        {
                            string srcText = bmSrc.Range.Text;
                            string tarText = bmTar.Range.Text;
                            PubFunction.TestMsg($"获取修订后的原文：{srcText}，译文：{tarText}");

                            //记录新的译文
                            var appendSentenceDelegateAsync2 = new AppendSentenceDelegate(Translate.Instance.AppendSentence);
                            this.BeginInvoke(appendSentenceDelegateAsync2, new object[] { srcText.Trim(), tarText, _DocConfig, 1, "prjnew" });//修改添加
                        }
                    }

                    var pv = CalcProgressValue(i, total);
                    PubFunction.TestMsg($"pv:" + pv);
                    new MethodInvoker(delegate()
                    {
                        if (pv >= 0)
                        {
                            if (lblMsg.InvokeRequired)
                            {
                                lblMsg.BeginInvoke(new MethodInvoker(() =>
                                {
                                    this.lblMsg.Text = "正在提交语料，请稍候...";
                                    this.lblMsg.ForeColor = Color.Black;
                                }));
                            }
                            else
                            {
                                this.lblMsg.Text = "正在提交语料，请稍候...";
                                this.lblMsg.ForeColor = Color.Black;
                            }
                        }

                        if (this.prTransmit.InvokeRequired)
                        {
                            this.prTransmit.BeginInvoke(new MethodInvoker(() =>
                            {
                                this.prTransmit.Value = pv;
                            }));
                        }
                        else
                        {
                            this.prTransmit.Value = pv;
                        }

                        if (this.lblProgressPercent.InvokeRequired)
                        {
                            this.lblProgressPercent.BeginInvoke(new MethodInvoker(() =>
                            {
                                this.lblProgressPercent.Text = pv + "%";
                            }));
                        }
                        else
                        {
                            this.lblProgressPercent.Text = pv + "%";
                        }

                        if (pv == 100)
                        {
                            if (this.lblMsg.InvokeRequired)
                            {
                                this.lblMsg.BeginInvoke(new MethodInvoker(() =>
                                {
                                    this.lblMsg.Text = "语料提交完成！";
                                    this.lblMsg.ForeColor = Color.Black;
                                }));
                            }
                            else
                            {
                                this.lblMsg.Text = "语料提交完成！";
                                this.lblMsg.ForeColor = Color.Black;
                            }
                        }
                    }).BeginInvoke(null, null);

                    if (pv == 100)
                    {
                        DialogResult dr = Msg.ShowMsgBoxBySys("系统提示", "语料提交完成！", MsgType.YesNo, true, this);
                        if (dr == DialogResult.OK)
                        {
                            if (this.InvokeRequired)
                            {
                                this.BeginInvoke(new MethodInvoker(() => { this.Hide(); }));
                            }
                            else
                            {
                                this.Hide();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    PubFunction.TestMsg(ex);
                }
            });
        }

        /// <summary>
        /// Runs on the calling thread and walks the validated pairs in order, queuing one
        /// AppendSentence call per pair on the form's message queue and updating progress in the
        /// 20-100 band after each one. The queued calls run when a message pump processes them,
        /// such as the DoEvents inside each progress update.
        /// </summary>
        private void SubmitRevisionCorpo2(List<Word.Bookmark> listValidateSrcBms)
        {
            int total = listValidateSrcBms.Count;
            int i = 0;
            listValidateSrcBms.ForEach(bmSrc =>
            {
                i++;
                int pv = CalcProgressValue(20, i, total, 100);
                PubFunction.TestMsg($"SubmitRevisionCorpo2, 20-100 =>{i},{total},{pv}");

                // Range.Text is read while the Final revisions view and the hidden deleted-text
                // mark set up by btnSubmit_Click are in force.
                string srcText = bmSrc.Range.Text;
                string bmTarStrictName = "myBookMark_Tar" + int.Parse(bmSrc.Name.Replace("myBookMark_Src", ""));
                var bmTar = WordOptFunc.GetABookMarkFromNameSafelly(ThisDocumentBookmarks, bmTarStrictName);
                // Everything below, including the progress update and the completion prompt, sits
                // inside this branch, so a pair whose target is gone leaves the bar where it was
                // and, if that pair is last, brings no completion prompt.
                if (bmTar != null)
                {
                    string tarText = bmTar.Range.Text;
                    PubFunction.TestMsg($"获取修订后的原文：{srcText}，译文：{tarText}");

                    //记录新的译文
                    var appendSentenceDelegateAsync2 = new AppendSentenceDelegate(Translate.Instance.AppendSentence);
                    // BeginInvoke on the form posts the call and returns at once; the arguments
                    // are the trimmed source text, the untrimmed target text, the config read at
                    // the last showing, modify 1 and tmtype "prjnew", in the order
                    // AppendSentenceDelegate declares.
                    this.BeginInvoke(appendSentenceDelegateAsync2, new object[] { srcText.Trim(), tarText, _DocConfig, 1, "prjnew" });//修改添加

                    // The anonymous invoker runs synchronously through Invoke, so the label,
                    // percentage and bar are set before the next pair is read.
                    new MethodInvoker(delegate()
                    {
                        if (pv >= 0 && pv <= 100)
                        {
                            if (lblMsg.InvokeRequired)
                            {
                                lblMsg.BeginInvoke(new MethodInvoker(() =>
                                {
                                    this.lblMsg.Text = "正在提交语料，请稍候...";
                                    this.lblMsg.ForeColor = Color.Black;
                                }));
                            }
                            else
                            {
                                this.lblMsg.Text = "正在提交语料，请稍候...";
                                this.lblMsg.ForeColor = Color.Black;
                            }

                            if (this.lblProgressPercent.InvokeRequired)
                            {
                                this.lblProgressPercent.BeginInvoke(new MethodInvoker(() =>
                                {
                                    this.lblProgressPercent.Text = pv + "%";
                                }));
                            }
                            else
                            {
                                this.lblProgressPercent.Text = pv + "%";
                            }

                            if (this.prTransmit.InvokeRequired)
                            {
                                this.prTransmit.BeginInvoke(new MethodInvoker(() =>
                                {
                                    this.prTransmit.Value = pv;
                                }));
                            }
                            else
                            {
                                this.prTransmit.Value = pv;
                            }
                        }
                        // DoEvents here lets the queued AppendSentence calls and repaints run
                        // between pairs.
                        Application.DoEvents();
                    }).Invoke();

                    // Completion depends on pv reaching exactly 100, that is, on Helper mapping
                    // the last step to the end of the band.
                    if (pv == 100)
                    {
                        if (this.lblMsg.InvokeRequired)
                        {
                            this.lblMsg.BeginInvoke(new MethodInvoker(() =>
                            {
                                this.lblMsg.Text = "语料提交完成！";
                                this.lblMsg.ForeColor = Color.Black;
                            }));
                        }
                        else
                        {
                            this.lblMsg.Text = "语料提交完成！";
                            this.lblMsg.ForeColor = Color.Black;
                        }

                        // Hide runs only if the message box returns OK; any other result leaves
                        // the form on screen.
                        DialogResult dr = Msg.ShowMsgBoxBySys("系统提示", "语料提交完成！", MsgType.YesNo, true, this);
                        if (dr == DialogResult.OK)
                        {
                            if (this.InvokeRequired)
                            {
                                this.BeginInvoke(new MethodInvoker(() => { this.Hide(); }));
                            }
                            else
                            {
                                this.Hide();
                            }
                        }
                    }
                }
            });
        }

        private void PreLoadComplete(IAsyncResult ar)
        {
            if (ar.IsCompleted)
            {
                CheckRevisionCorpoDel del = ar.AsyncState as CheckRevisionCorpoDel;

                bool isOK = del.EndInvoke(ar);
                if (isOK)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.trmPreLoad.Enabled = false;

                        this.btnSubmit.Enabled = true;
                        this.btnSubmit.ForeColor = Color.Black;

                        this.lblMsg.Text = "审订语料预处理结束！";
                        this.lblMsg.ForeColor = Color.Black;

                        this.prTransmit.Value = 100;
                        this.lblProgressPercent.Text = "100%";
                    }));
                }
            }
        }

        /// <summary>
        /// 预加载修订语料
        /// </summary>
        public void PreLoadRevisionCorpus()
        {
            // The button stays disabled until the worker finds something to submit; if it finds
            // nothing, the button remains disabled and the red notice is replaced.
            this.btnSubmit.Enabled = false;
            this.btnSubmit.ForeColor = Color.Silver;
            this.lblMsg.Text = "审订语料预处理中，请稍候！";
            this.lblMsg.ForeColor = Color.Red;

            // Running on a new thread leaves the UI thread free while the Word bookmark and
            // revision reads in ListSourceBms and CheckRevisionCorpo happen here, and every UI
            // change from this thread goes through Invoke.
            new System.Threading.Thread(() =>
            {
                // Starting the bar at 1 makes NotifyProgress show the preprocessing notice before
                // the bookmark enumeration begins.
                NotifyProgress(1);

                var ListSourceBms = this.ListSourceBms;
                bool isOK = CheckRevisionCorpo(ListSourceBms);
                if (!isOK)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.trmPreLoad.Enabled = false;
                        this.lblMsg.Text = "该稿件没有需要提交的审订语料！";
                        this.lblMsg.ForeColor = Color.Red;
                    }));
                    return;
                }

                // 使用这种异步回调的方式会出现错误，因为对用MS的Interop无法使用异步调用，会出现：来自系统的死锁问题
                if (this.InvokeRequired)
                {
                    // Invoke is synchronous, so the worker ends only after the button is enabled
                    // and the bar shows 100%.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.trmPreLoad.Enabled = false;

                        this.btnSubmit.Enabled = true;
                        this.btnSubmit.ForeColor = Color.Black;

                        this.lblMsg.Text = "审订语料预处理结束！";
                        this.lblMsg.ForeColor = Color.Black;

                        this.prTransmit.Value = 100;
                        this.lblProgressPercent.Text = "100%";
                    }));
                }
                else
                {
                    // Reached only when this code runs on the thread that owns the form's handle.
                    this.btnSubmit.Enabled = true;
                    this.btnSubmit.ForeColor = Color.Black;

                    this.lblMsg.Text = "审订语料预处理结束！";
                    this.lblMsg.ForeColor = Color.Black;

                    this.prTransmit.Value = 100;
                    this.lblProgressPercent.Text = "100%";
                }
            }).Start();

            // Logged right after Start, which does not wait for the worker to make any progress.
            PubFunction.TestMsg("工作线程启动！");
        }

        /// <summary>
        /// The whole scan is repeated on the UI thread, so the pairs submitted reflect the document
        /// at click time rather than at preload, and progress runs through 1-20 again before
        /// submission.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            PubFunction.TestEnterMethod("提交审订语料");
            var ListSourceBms = this.ListSourceBms;

            bool isOK = CheckRevisionCorpo(ListSourceBms);
            if (!isOK)
            {
                this.lblMsg.Text = "该稿件没有需要提交的审订语料！";
                this.lblMsg.ForeColor = Color.Red;
                this.prTransmit.Value = 0;
                this.lblProgressPercent.Text = "0%";

                PubFunction.TestExitMethod("提交审订语料,没有要提交的语料");
                return;
            }


            // The view settings are captured first so they can be restored after submission;
            // tracking and showing revisions are both forced on when either one is off.
            bool isTrackRevisions = Globals.ThisAddIn.ThisDocument.TrackRevisions;
            bool isShowRevisions = Globals.ThisAddIn.ThisDocument.ShowRevisions;
            bool isShowInsertionsAndDeletions = Globals.ThisAddIn.WApp.ActiveWindow.View.ShowInsertionsAndDeletions;
            if (!isTrackRevisions || !isShowRevisions)
            {
                Globals.ThisAddIn.ThisDocument.TrackRevisions = true;
                Globals.ThisAddIn.ThisDocument.ShowRevisions = true;

                Globals.ThisAddIn.WApp.ActiveWindow.View.ShowInsertionsAndDeletions = true;
            }

            // 保存当前删除文字显示标记，提交完毕后，恢复原来的设置
            Word.WdDeletedTextMark deleteMarkOld = Globals.ThisAddIn.Application.Options.DeletedTextMark;
            Globals.ThisAddIn.Application.Options.DeletedTextMark = Word.WdDeletedTextMark.wdDeletedTextMarkHidden;

            Word.WdRevisionsView revisionsViewOld = Word.WdRevisionsView.wdRevisionsViewFinal;
            // The initial Final value is overwritten at once by the window's current view; only an
            // Original view is switched to Final here, and only in that case is it switched back
            // afterwards.
            revisionsViewOld = Globals.ThisAddIn.Application.ActiveWindow.View.RevisionsView;
            if (revisionsViewOld == Word.WdRevisionsView.wdRevisionsViewOriginal)
            {
                Globals.ThisAddIn.Application.ActiveWindow.View.RevisionsView = Word.WdRevisionsView.wdRevisionsViewFinal;
            }

            // Submission runs synchronously, so every restore step below happens after all pairs
            // have been processed.
            SubmitRevisionCorpo2(ListValidateSrcBms);

            if (revisionsViewOld == Word.WdRevisionsView.wdRevisionsViewOriginal)
            {
                Globals.ThisAddIn.Application.ActiveWindow.View.RevisionsView = revisionsViewOld;
            }
            Globals.ThisAddIn.Application.Options.DeletedTextMark = deleteMarkOld;

            // Tracking and showing revisions go back to their captured values whether or not they
            // were changed.
            Globals.ThisAddIn.ThisDocument.TrackRevisions = isTrackRevisions;
            Globals.ThisAddIn.ThisDocument.ShowRevisions = isShowRevisions;

            // The insertions-and-deletions view is set from the visitor mode rather than from
            // isShowInsertionsAndDeletions: off for SheetView, on for RevisedView, and left as it
            // is for any other mode.
            if (Globals.ThisAddIn.RoleVisitorModeOfTCloud == RoleVisitorMode.SheetView)
            {
                Globals.ThisAddIn.WApp.ActiveWindow.View.ShowInsertionsAndDeletions = false;
            }
            else if (Globals.ThisAddIn.RoleVisitorModeOfTCloud == RoleVisitorMode.RevisedView)
            {
                Globals.ThisAddIn.WApp.ActiveWindow.View.ShowInsertionsAndDeletions = true;
            }

            PubFunction.TestExitMethod("提交审订语料");
        }

        private void lblMsg_Click(object sender, EventArgs e)
        {

        }

        delegate bool CheckRevisionCorpoDel(List<Word.Bookmark> listSrcBms);
        /// <summary>
        /// Parameter order and types must match Translate.Instance.AppendSentence and the object[]
        /// passed to BeginInvoke, because Control.BeginInvoke binds those arguments at run time.
        /// </summary>
        delegate void AppendSentenceDelegate(string srcText, string tarText, DocumentConfig docConfig, int modify, string tmtype);

        private void FrmSubmitRevisionCorpus_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close request is cancelled and turned into Hide, whatever its CloseReason, so
            // the singleton keeps its state and VisibleChanged runs its hidden branch.
            e.Cancel = true; this.Hide();
        }

        /// <summary>
        /// Cycles the bar: the bar gets p before the increment and the label gets the value after
        /// it, so at p = 99 the bar shows 99, the label shows 100% and p wraps to 0, which keeps
        /// Value within 0-100.
        /// </summary>
        private void trmPreLoad_Tick(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    this.prTransmit.Value = p++;
                    this.lblProgressPercent.Text = p + "%";
                    if (p >= 100)
                    {
                        p = 0;
                    }
                }));
            }
            else
            {
                this.prTransmit.Value = p++;
                this.lblProgressPercent.Text = p + "%";
                if (p >= 100)
                {
                    p = 0;
                }
            }
        }

        /// <summary>
        /// Tick counter for trmPreLoad_Tick; VisibleChanged does not reset it, so it carries over
        /// between showings.
        /// </summary>
        int p;

        private void FrmSubmitRevisionCorpus_VisibleChanged(object sender, EventArgs e)
        {
            // Showing the form drops the bookmark cache, rereads the work config and zeroes the
            // progress display; the return limits the ribbon update below to hiding.
            if (this.Visible)
            {
                ThisDocumentBookmarks = null;
                _DocConfig = Globals.ThisAddIn.GetWorkConfig();
                this.lblMsg.Text = "";
                this.lblMsg.ForeColor = Color.Black;
                this.prTransmit.Value = 0;
                this.lblProgressPercent.Text = "0%";
                return;
            }
            // When the form is hidden, the ribbon's pressed flag is cleared and the control is
            // invalidated so Office queries its state again and shows it unpressed.
            Globals.ThisAddIn.Ribbon._SubmitRevisedCorpusPressed = false;
            Globals.ThisAddIn.Ribbon.RibbonUI.InvalidateControl("btn_SubmitRevisedCorpus");
        }



        delegate void ShowTranslateFormMore();
    }
}
