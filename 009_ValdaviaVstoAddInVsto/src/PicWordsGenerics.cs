/*
 * A generic form base that runs one translation lookup at a time on a BackgroundWorker and hands
 * the T result to a callback on the UI thread. Subclasses supply the actual lookup by overriding
 * an AsynGetRecord overload. Busy state is a counter: each started request raises it, and
 * completion, error or cancellation lowers it. IsBusyChanged fires only on the 0 -> 1 and 1 -> 0
 * steps. Only the worker stored in tmpWorker may deliver a result. Starting a new request cancels
 * the running one, and so does any edit of TarTextBox. Callbacks are marshalled with BeginInvoke,
 * so the form's handle must already exist.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using System.ComponentModel;
using System.Threading;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 简译界面
    /// </summary>
    public class PicWordsGenerics<T> : Form
        where T : ITransRecord
    {
        /// <summary>
        /// 当前是否忙碌状态发生 修改时 发生
        /// <para>以便理解的值：</para>
        ///  <para>true为忙碌</para>
        /// false 为空闲
        /// </summary>
        public event Action<bool> IsBusyChanged;
        /// <summary>
        /// Static, so it is shared by every form with the same T. Busy updates of all those forms
        /// are serialized on it.
        /// </summary>
        private static readonly object busyLockObject = new object();
        /// <summary>
        /// 线程忙碌数量
        /// </summary>
        private int BusyCount = 0;

        /// <summary>
        /// 当前是否忙碌
        /// </summary>
        public bool IsBusy
        {
            // Read without the lock. The setter is the only writer.
            get { return BusyCount > 0; }
            set
            {
                lock (busyLockObject)
                {
                    // Two overlapping requests go 0 -> 1 (raises true), 1 -> 2 (no event), 2 -> 1
                    // (no event), 1 -> 0 (raises false).
                    if (value)
                    {
                        BusyCount++;
                    }
                    else
                    {
                        if (BusyCount > 0)
                        {
                            BusyCount--;
                        }
                        else
                        {//界面繁忙数量为0时再去设置false不会有任何影响
                            return;
                        }
                    }

                    if (BusyCount == 0)
                    {//数量为0 则IsBusy为false
                        OnIsBusyChanged(false);
                    }
                    else if (BusyCount == 1)
                    {//开始为1是 IsBusy 则为true
                        OnIsBusyChanged(true);
                    }

                }
            }
        }



        /// <summary>
        /// 触发IsBusy改变后的事件             
        /// </summary>
        protected void OnIsBusyChanged(bool isbusy)
        {
            // The handler runs later on the UI thread. It receives IsBusy as it stands at that
            // moment, not the isbusy argument.
            if (IsBusyChanged != null)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    IsBusyChanged(this.IsBusy);

                }));
            }
        }

        /// <summary>
        /// 编辑框对象
        /// </summary>
        /// <returns></returns>
        public virtual RichTextBox TarTextBox { get { return _TarTextBox; } }
        /// <summary>
        /// 编辑框对象
        /// </summary>
        /// <returns></returns>
        public virtual RichTextBox SrcTextBox { get { return _SrcTextBox; } }
        /// <summary>
        /// These fields are private and never assigned in this class, so they stay null. A subclass
        /// must override the properties for edits to cancel requests.
        /// </summary>
        private RichTextBox _TarTextBox;
        private RichTextBox _SrcTextBox;

        /// <summary>
        /// 临时异步线程
        /// </summary>
        BackgroundWorker tmpWorker = null;
        /// <summary>
        /// 异步获取翻译值
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="resultAction"></param>
        public void AsynGetTransLate(string srcText, DocumentConfig aDocConfig, Action<T> resultAction)
        {
            // The running worker is cancelled and its busy count is released at once. Its
            // completion is ignored later because tmpWorker no longer points to it.
            if (tmpWorker != null && tmpWorker.IsBusy && !tmpWorker.CancellationPending)
            {
                tmpWorker.CancelAsync();
                IsBusy = false;//为空闲
            }

            // The previous handler is detached before a new one replaces it, so at most one is
            // attached to TarTextBox.
            lock (this)
            {
                if (resultTextChanged != null && TarTextBox != null)
                {
                    TarTextBox.TextChanged -= resultTextChanged;
                }
                resultTextChanged = null;
                // On the first edit of the target box the handler detaches itself and cancels the
                // current worker. Clearing tmpWorker makes that worker's completion return early
                // at 556.
                resultTextChanged = (s, e) =>
                {
                    if (TarTextBox != null)
                    {
                        TarTextBox.TextChanged -= resultTextChanged;
                    }
                    if (tmpWorker != null && tmpWorker.IsBusy && !tmpWorker.CancellationPending)
                    {
                        tmpWorker.CancelAsync();
                        IsBusy = false;//为空闲
                        tmpWorker = null;
                    }
                };
            }

            BackgroundWorker worker = new BackgroundWorker();
            // The new worker becomes current before it starts, so completions from any older
            // worker fail the check at 556.
            this.tmpWorker = worker;

            worker.WorkerSupportsCancellation = true;

            worker.DoWork += new DoWorkEventHandler((sender, e) =>
            {
                // During this pause a newer call or an edit can cancel the request before
                // AsynGetRecord runs.
                System.Threading.Thread.Sleep(100);
                BackgroundWorker wk = sender as BackgroundWorker;
                // A null srcText makes ToString throw inside DoWork. BackgroundWorker reports that
                // as ee.Error.
                string text = e.Argument.ToString();

                if (wk.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }


                // Runs on the worker thread, so an override must not touch controls.
                e.Result = this.AsynGetRecord(text, aDocConfig);

                // A cancel that arrives during the lookup discards the result.
                if (wk.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            });
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((sender, ee) =>
            {
                if (worker != tmpWorker)
                {
                    return;
                }
                if (ee.Error == null)
                {
                    if (!ee.Cancelled)
                    {
                        // The check is repeated inside the queued call because a newer request may
                        // start before it runs. Busy is released even when the result is skipped.
                        if (BusyCount > 0)
                        {
                            this.BeginInvoke(new MethodInvoker(() =>
                            {
                                if (BusyCount > 0 && worker == tmpWorker)
                                {
                                    if(resultAction!=null)
                                    resultAction.Invoke((T)ee.Result);
                                }
                                IsBusy = false;
                            }));
                        }
                    }
                }
                else
                {
                    // On error no result is delivered and the exception is not rethrown; only the
                    // busy count is released.
                    if (BusyCount > 0)
                    {
                        this.BeginInvoke(new MethodInvoker(() =>
                        {
                            IsBusy = false;
                        }));
                    }
                }
            });

            // The edit handler is attached before the worker starts.
            if (TarTextBox != null)
            {
                TarTextBox.TextChanged += resultTextChanged;
            }
            worker.RunWorkerAsync(srcText);

            // When called on the UI thread, the completion handlers run later on that thread, so
            // this increment is counted before they test BusyCount.
            IsBusy = true;
        }

        /// <summary>
        /// Shared by both request methods, so a call to either one replaces the other's handler.
        /// </summary>
        private EventHandler resultTextChanged;
        /// <summary>
        /// 异步获取翻译值
        /// </summary>
        /// <param name="resultAction"></param>
        public void AsynGetTransLateObj(T obj, DocumentConfig aDocConfig, Action<T> resultAction)
        {
            // Same flow as AsynGetTransLate, except the worker gets the T object and calls the
            // AsynGetRecord(T) overload.
            if (tmpWorker != null && tmpWorker.IsBusy && !tmpWorker.CancellationPending)
            {
                tmpWorker.CancelAsync();
                IsBusy = false;//为空闲
            }

            lock (this)
            {
                if (resultTextChanged != null && TarTextBox != null)
                {
                    TarTextBox.TextChanged -= resultTextChanged;
                }
                resultTextChanged = null;
                resultTextChanged = (s, e) =>
                {
                    if (TarTextBox != null)
                    {
                        TarTextBox.TextChanged -= resultTextChanged;
                    }
                    if (tmpWorker != null && tmpWorker.IsBusy && !tmpWorker.CancellationPending)
                    {
                        tmpWorker.CancelAsync();
                        IsBusy = false;//为空闲
                        tmpWorker = null;
                    }
                };
            }

            BackgroundWorker worker = new BackgroundWorker();
            this.tmpWorker = worker;

            worker.WorkerSupportsCancellation = true;

            worker.DoWork += new DoWorkEventHandler((sender, e) =>
            {
                System.Threading.Thread.Sleep(100);
                BackgroundWorker wk = sender as BackgroundWorker;

                if (wk.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // e.Argument is the obj passed to RunWorkerAsync at 698.
                e.Result = this.AsynGetRecord((T)e.Argument, aDocConfig);

                if (wk.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            });
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((sender, ee) =>
            {
                if (worker != tmpWorker)
                {
                    return;
                }
                if (ee.Error == null)
                {
                    if (!ee.Cancelled)
                    {
                        if (BusyCount > 0)
                        {
                            this.BeginInvoke(new MethodInvoker(() =>
                            {
                                if (BusyCount > 0 && worker == tmpWorker)
                                {
                                    if(resultAction!=null)
                                    resultAction.Invoke((T)ee.Result);
                                }
                                IsBusy = false;
                            }));
                        }
                    }
                }
                else
                {
                    if (BusyCount > 0)
                    {
                        this.BeginInvoke(new MethodInvoker(() =>
                        {
                            IsBusy = false;
                        }));
                    }
                }
            });

            if (TarTextBox != null)
            {
                TarTextBox.TextChanged += resultTextChanged;
            }
            worker.RunWorkerAsync(obj);

            IsBusy = true;
        }

        /// <summary>
        /// 异步查询实际响应方法
        /// 子类中重载此方法 以确保可以重载AsynGetTransLate
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        protected virtual T AsynGetRecord(string src, DocumentConfig aDocConfig)
        {
            // Without an override this throws on the worker thread. The request then ends through
            // the error path, which only clears busy and never calls resultAction.
            throw new ApplicationException("未实现AsynGetRecord");
        }
        /// <summary>
        /// 异步查询实际响应方法
        /// 子类中重载此方法 以确保可以重载AsynGetTransLate
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        protected virtual T AsynGetRecord(T obj, DocumentConfig aDocConfig)
        {
            // Same as the string overload: a subclass must override it for AsynGetTransLateObj to
            // deliver results.
            throw new ApplicationException("未实现AsynGetRecord");
        }
    }
}
