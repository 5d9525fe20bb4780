/*
 * Connects the translation form to the shared cache, the spreadsheet helper and the module
 * assistant. It also moves each UI change onto the form's thread. The loading methods take a
 * record from Cache.Instance, show it at once, and let a later callback or posted call redraw the
 * form. The Async helpers share one pattern: called off the form's thread, they post the work with
 * BeginInvoke and return without waiting; on that thread they run it directly.
 */
using System;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using System.Windows.Forms;
using System.Threading;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    public class PicWordsBLL
    {
        /// <summary>
        /// Created during type initialization; the class keeps no other state, so every caller of
        /// Instance shares this object.
        /// </summary>
        private static PicWordsBLL _instance = new PicWordsBLL();

        public static PicWordsBLL Instance
        {
            get
            {
                return _instance;
            }
        }

        public void FormPicWordsUpdater(FrmPicWords frmPicWords, TransRecord aRecord
            )
        {
            {
                frmPicWords.ShowTranslateForm(aRecord);
            }
        }

        /// <summary>
        /// Matches the (FrmPicWords, TransRecord) shape of FormPicWordsUpdateDelegate, so
        /// StartThreadAboutLoadDataNotifySearchPanel can post it to the form's thread.
        /// </summary>
        public void ControlUpdater(FrmPicWords frmPicWords, TransRecord aRecord
            )
        {
            frmPicWords.ShowTranslateForm(aRecord);
            FormAssistant.Instance.SetSearchText(aRecord.Source);
        }

        public void StartThreadAboutLoadData(FrmPicWords frmPicWords)
        {
            PubFunction.TestEnterMethod("PicWordsBLL.StartThreadAboutLoadData");
            TransRecord aRecord;
            // The record is read before AddRecNo runs, so the form first shows the record that was
            // current on entry.
            aRecord = Cache.Instance.GetCurrentTransRecord();
            Cache.Instance.AddRecNo();
            frmPicWords.ShowTranslateForm(aRecord);
            // Cleared after the first redraw, so anything ShowTranslateForm put in TarTextBox is
            // wiped until the callback below redraws the form.
            frmPicWords.TarTextBox.Clear();

            // Returns without waiting for the lookup, which is given this record and the current
            // DocumentConfig.
            frmPicWords.AsynGetTransLateObj(aRecord, Globals.ThisAddIn.DocumentConfig
                , delegate(TransRecord obj)
                {
                    //更新窗口
                    frmPicWords.ShowTranslateForm(obj);
                }
            );

            PubFunction.TestExitMethod("PicWordsBLL.StartThreadAboutLoadData");
        }

        public void StartThreadAboutLoadDataNotifySearchPanel(FrmPicWords frmPicWords)
        {
            PubFunction.TestEnterMethod("PicWordsBLL.StartThreadAboutLoadDataNotifySearchPanel");

            TransRecord aRecord;
            // Translate runs on the calling thread; only the form update is posted.
            aRecord = Cache.Instance.Translate();
            // BeginInvoke does not wait, so the exit trace can be logged before ControlUpdater has
            // run.
            frmPicWords.BeginInvoke(new FormPicWordsUpdateDelegate(
            ControlUpdater
            ), new object[] { frmPicWords, aRecord });

            PubFunction.TestExitMethod("PicWordsBLL.StartThreadAboutLoadDataNotifySearchPanel");

        }

        public void AsyncAppendSentence(FrmPicWords frmPicWords, string source, string target)
        {
            if (frmPicWords.InvokeRequired)
            {
                // The values are passed through the object array, so the posted call gets the
                // arguments given at call time.
                frmPicWords.BeginInvoke(new AppendSentenceDelegate(delegate(string src, string tar)
                    {
                        ModuleAssist.Instance.AppendSentence(src, tar);
                    }), new object[] { source, target });
            }
            else
            {
                ModuleAssist.Instance.AppendSentence(source, target);
            }
        }

        public void AsyncSave(FrmPicWords frmPicWords)
        {
            if (frmPicWords.InvokeRequired)
            {
                frmPicWords.BeginInvoke(new MethodInvoker(delegate
                {
                    Cache.Instance.Save();
                }));
            }
            else
            {
                Cache.Instance.Save();
            }
        }

        public void AsyncWriteCellText(FrmPicWords frmPicWords, string sCellText)
        {
            if (frmPicWords.InvokeRequired)
            {
                frmPicWords.BeginInvoke(new WriteCellTextDelegate(delegate(string sText)
                    {
                        ExcelSpirit.Instance.WriteCellText(sText);
                    }), new object[] { sCellText });
            }
            else
            {
                ExcelSpirit.Instance.WriteCellText(sCellText);
            }
        }

        public void AsyncMoveNextCell(FrmPicWords frmPicWords)
        {
            if (frmPicWords.InvokeRequired)
            {
                frmPicWords.BeginInvoke(new MethodInvoker(delegate
                {
                    // DocumentConfig is read when the posted call runs, not when AsyncMoveNextCell
                    // is called.
                    ExcelSpirit.Instance.MoveNextCell(Globals.ThisAddIn.DocumentConfig.TransRunningDirection);
                }));
            }
            else
            {
                ExcelSpirit.Instance.MoveNextCell(Globals.ThisAddIn.DocumentConfig.TransRunningDirection);
            }
        }

        public void AsyncDisplaySource(FrmPicWords frmPicWords, string source)
        {
            // Each call starts its own thread, which then posts the text change; calls made close
            // together can post in any order.
            Thread threadDisplaySource = new Thread(new ThreadStart(delegate()
                {
                    if (frmPicWords.InvokeRequired)
                    {
                        frmPicWords.BeginInvoke(new DisplayTextDelegate(
                            delegate(string src)
                            {
                                frmPicWords.rtbCarry.Text = src;
                                PubFunction.TestMsg("AsyncDisplaySource,rtbCarry.Text：" + src + " [" + DateTime.Now.ToString() + "] ");
                            }), new object[] { source });
                    }
                    else
                    {
                        frmPicWords.rtbCarry.Text = source;
                    }
                }));

            threadDisplaySource.Start();
        }

    }
}
