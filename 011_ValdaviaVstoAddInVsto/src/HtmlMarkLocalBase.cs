/*
 * Builds a mark's HTML on a background thread and writes it into the matching element of a
 * WinForms HTML document. SetHtml passes the mark to the worker, which runs InitHtml. The
 * completion handler injects the result only when the mark's Sentence still equals the sentence
 * given to SetHtml, so results for an outdated sentence are dropped. DocConfig casts CurrentConfig
 * to DocumentConfig, and GetALanguageText forwards to MultiLanSwitchMana.
 */
using System;
using System.ComponentModel;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// wrod下复杂样式获取HTML格式的基类
    /// </summary>
    public abstract class HtmlMarkLocalBase : HtmlMarkBase
    {
        public string GetALanguageText(string str)
        {
            return MultiLanSwitchMana.GetALanguageText(str);
        }
        /// <summary>
        /// 当前配置
        /// </summary>
        public DocumentConfig DocConfig
        {
            get { return (DocumentConfig)this.CurrentConfig; }
        }

        public override void SetHtml(HtmlMarkBase mark, System.Windows.Forms.HtmlDocument htmlDoc, string CurrentSentence)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += delegate(object ss, DoWorkEventArgs ee)
            {
                HtmlMarkBase mk = ee.Argument as HtmlMarkBase;
                mk.InitHtml();
                ee.Result = mk;
                if (mk.Sentence != CurrentSentence)
                {
                    ((BackgroundWorker)ss).CancelAsync();
                }
            };
            worker.RunWorkerCompleted += delegate(object ss, RunWorkerCompletedEventArgs ee)
            {
                // Any exception here is swallowed. That includes reading Result when DoWork threw,
                // and a null mark. In either case the page is simply left unchanged.
                try
                {
                    HtmlMarkBase mk = ee.Result as HtmlMarkBase;
                    // This sentence check is what discards work started for a sentence that is no
                    // longer current.
                    if (!ee.Cancelled && mk.Sentence == CurrentSentence)
                    {
                        // The element is looked up by the mark's HtmlMarkId, and a missing element
                        // is skipped silently.
                        System.Windows.Forms.HtmlElement ele = htmlDoc.All[mk.HtmlMarkId];
                        if (ele != null)
                        {
                            ele.InnerHtml = mk.Html;
                        }
                    }
                }
                catch (Exception)
                {
                }
            };
            worker.RunWorkerAsync(mark);
        }
    }
}
