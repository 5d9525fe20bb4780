/*
 * Runs a lookup for a source string or a record on a BackgroundWorker and hands the result to a
 * callback on the form's UI thread, while IsBusyChanged reports whether any request is pending.
 * Each new request cancels the worker that is still running, replaces the result box's TextChanged
 * handler, starts a fresh worker and raises a busy count. Completion handlers act only when their
 * worker is still the one held in tmpWorker, so a superseded run neither calls back nor lowers the
 * count a second time. A subclass supplies the actual lookup by overriding AsynGetRecord.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public class PicWordsGenerics<T> : Form where T : ITransRecord
    {
        #region Business

        /// <summary>
        /// Raised through BeginInvoke, so handlers run on the UI thread and receive IsBusy as it is
        /// when they run, not the value that triggered them.
        /// </summary>
        public event Action<bool> IsBusyChanged;
        /// <summary>
        /// Static, so count updates are serialized across every form of the same closed generic
        /// type, although each form keeps its own BusyCount.
        /// </summary>
        static readonly object busyLockObject = new object();
        int BusyCount = 0;
        /// <summary>
        /// 是否忙
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return BusyCount > 0;
            }
            // The event fires only on transitions. For example, two true sets make the count 2
            // with a single true event; one false set leaves 1 and raises nothing; a second drops
            // it to 0 and raises false. A false set at zero returns early, so the count never goes
            // negative.
            set
            {
                lock (busyLockObject)
                {
                    if (value)
                    {
                        BusyCount++;
                    }
                    else
                    {
                        if (BusyCount > 0) BusyCount--;
                        else return;
                    }
                    if (BusyCount == 0)
                    {
                        this.OnIsBusyChanged(false);
                    }
                    else if (BusyCount == 1)
                    {
                        this.OnIsBusyChanged(true);
                    }
                }
            }
        }

        protected void OnIsBusyChanged(bool isbusy)
        {
            // BeginInvoke needs the form's window handle to exist, so the busy state should only
            // change after the form is created.
            if (IsBusyChanged != null) this.BeginInvoke((MethodInvoker)(() => { IsBusyChanged(IsBusy); }));
        }

        #endregion

        #region 控件统一获取

        /// <summary>
        /// The properties are virtual so a subclass can supply its own boxes; every TarTextBox use
        /// below checks for null.
        /// </summary>
        RichTextBox _TarTextBox;

        /// <summary>
        /// 查询结果区
        /// </summary>
        public virtual RichTextBox TarTextBox
        {
            get { return _TarTextBox; }
        }


        RichTextBox _SrcTextBox;

        /// <summary>
        /// 查询输入框
        /// </summary>
        public virtual RichTextBox SrcTextBox
        {
            get { return _SrcTextBox; }
        }

        #endregion

        #region 异步后台获取数据

        /// <summary>
        /// Worker of the latest request; completion handlers compare their sender with it to tell
        /// whether their result still counts.
        /// </summary>
        BackgroundWorker tmpWorker;

        /// <summary>
        /// Handler on the result box for the current request; a change to the result text cancels a
        /// lookup that is still pending.
        /// </summary>
        EventHandler resultTextChanged;

        /// <summary>
        /// 异步操作加载变量
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="resultAction"></param>
        public void AsynGetTransLate(string srcText, DocumentConfig aDocConfig, Action<T> resultAction)
        {
            #region 异步
            if (tmpWorker != null)
            {
                // A lookup that is still running is cancelled and its count released here. Its
                // completion is then no longer tmpWorker and skips the second release.
                if (tmpWorker.IsBusy && !tmpWorker.CancellationPending)
                {
                    tmpWorker.CancelAsync();
                    this.IsBusy = false;
                }
            }
            // The previous request's handler is detached before the new one is built, so at most
            // one stays subscribed.
            lock (this)
            {
                if (resultTextChanged != null)
                {
                    if (this.TarTextBox != null)
                        this.TarTextBox.TextChanged -= resultTextChanged;
                }
                resultTextChanged = null;
                // On the first text change the handler removes itself; if the worker is still
                // running it cancels it, releases its count and clears tmpWorker so the completion
                // is ignored.
                this.resultTextChanged = (s, e) =>
                {
                    if (this.TarTextBox != null)
                        this.TarTextBox.TextChanged -= resultTextChanged;
                    if (tmpWorker != null)
                        if (tmpWorker.IsBusy && !tmpWorker.CancellationPending)
                        {
                            tmpWorker.CancelAsync();
                            this.IsBusy = false;
                            tmpWorker = null;
                        }
                };
            }

            BackgroundWorker bwork = new BackgroundWorker();
            bwork.WorkerSupportsCancellation = true;
            bwork.DoWork += (sender, e) =>
            {
                // The short pause lets an immediately following request cancel this one before the
                // lookup starts.
                Thread.Sleep(100);
                var b = sender as System.ComponentModel.BackgroundWorker;
                // A null srcText makes ToString throw here; the exception reaches
                // RunWorkerCompleted as ee.Error.
                var Argumentsrcobj = e.Argument.ToString();
                if (b.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                e.Result = this.AsynGetRecord(Argumentsrcobj, aDocConfig);
                // A cancel requested during the lookup marks the run cancelled, so its result is
                // dropped.
                if (b.CancellationPending)
                {
                    e.Cancel = true;
                }
            };
            bwork.RunWorkerCompleted += (sender, ee) =>
            {
                if (ee.Error == null)
                {
                    if (!ee.Cancelled && sender == tmpWorker)
                    {
                        if (this.BusyCount > 0)
                        {
                            // BusyCount is checked again inside the posted delegate because a text
                            // change or a newer request may have released the count meanwhile; the
                            // count is lowered whether or not the callback ran.
                            this.BeginInvoke((MethodInvoker)(() =>
                            {
                                if (this.BusyCount > 0)
                                    if (resultAction != null) resultAction((T)ee.Result);
                                this.IsBusy = false;
                            }));
                        }
                    }
                }
                else if (sender == tmpWorker && this.BusyCount > 0)
                {
                    this.BeginInvoke((MethodInvoker)(() => { this.IsBusy = false; }));
                }
            };

            // Set before the worker starts, so its completion sees itself as current unless a
            // later request replaces it.
            tmpWorker = bwork;

            if (this.TarTextBox != null)
                this.TarTextBox.TextChanged += resultTextChanged;
            bwork.RunWorkerAsync(srcText);
            this.IsBusy = true;
            #endregion
        }



        /// <summary>
        /// 异步操作加载变量
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="resultAction"></param>
        public void AsynGetTransLateObj(T obj, DocumentConfig aDocConfig, Action<T> resultAction)
        {
            #region 异步
            // Follows the same steps as AsynGetTransLate, but passes the record itself to the
            // worker and calls the record overload of AsynGetRecord.
            if (tmpWorker != null)
            {
                if (tmpWorker.IsBusy && !tmpWorker.CancellationPending)
                {
                    tmpWorker.CancelAsync();
                    this.IsBusy = false;
                }
            }
            lock (this)
            {
                if (resultTextChanged != null)
                {
                    if (this.TarTextBox != null)
                        this.TarTextBox.TextChanged -= resultTextChanged;
                }
                resultTextChanged = null;
                this.resultTextChanged = (s, e) =>
                {
                    if (this.TarTextBox != null)
                        this.TarTextBox.TextChanged -= resultTextChanged;
                    if (tmpWorker != null)
                        if (tmpWorker.IsBusy && !tmpWorker.CancellationPending)
                        {
                            tmpWorker.CancelAsync();
                            this.IsBusy = false;
                            tmpWorker = null;
                        }
                };
            }

            BackgroundWorker bwork = new BackgroundWorker();
            bwork.WorkerSupportsCancellation = true;
            bwork.DoWork += (sender, e) =>
            {
                Thread.Sleep(100);
                var b = sender as System.ComponentModel.BackgroundWorker;
                if (b.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // e.Argument is the obj passed to RunWorkerAsync, so the cast to T matches the
                // caller's type.
                e.Result = this.AsynGetRecord((T)e.Argument, aDocConfig);
                if (b.CancellationPending)
                {
                    e.Cancel = true;
                }
            };
            bwork.RunWorkerCompleted += (sender, ee) =>
            {
                if (ee.Error == null)
                {
                    if (!ee.Cancelled && sender == tmpWorker)
                    {
                        if (this.BusyCount > 0)
                        {
                            this.BeginInvoke((MethodInvoker)(() =>
                            {
                                if (this.BusyCount > 0)
                                    if (resultAction != null) resultAction((T)ee.Result);
                                this.IsBusy = false;
                            }));
                        }
                    }
                }
                else if (sender == tmpWorker && this.BusyCount > 0)
                {
                    this.BeginInvoke((MethodInvoker)(() => { this.IsBusy = false; }));
                }
            };

            tmpWorker = bwork;

            if (this.TarTextBox != null)
                this.TarTextBox.TextChanged += resultTextChanged;
            bwork.RunWorkerAsync(obj);
            this.IsBusy = true;
            #endregion
        }

        /// <summary>
        /// Runs on the worker thread, so an override must not touch controls; this base exception
        /// arrives as ee.Error, which only releases the busy count.
        /// </summary>
        protected virtual T AsynGetRecord(string src, DocumentConfig aDocConfig)
        {
            throw new ApplicationException("未实现AsynGetRecord");
        }

        protected virtual T AsynGetRecord(T obj, DocumentConfig aDocConfig)
        {
            throw new ApplicationException("未实现AsynGetRecord");
        }

        #endregion
    }
}
