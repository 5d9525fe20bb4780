/*
 * Builds the translation panel for the current Sentence from three background loaders: WTM
 * dictionary meanings, network word meanings and a machine translation. GetContentHtml takes a new
 * render id under renderLock, starts each loader with it, and waits up to five seconds for each
 * thread in turn. Each loader stores its fragment only if its id still matches lastRenderId. The
 * two dictionary fragments appear together under one dictionary header, and the machine
 * translation follows with its own header. A not-found line appears only when all three fragments
 * are empty.
 */
using System;
using Valdavia.Framework.Business;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Web;
using Valdavia.VstoAddIn.AddInBase;


namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 翻译
    /// </summary>
    public class TranslateHtmlMark : HtmlMarkLocalBase
    {
        private string WTMHtml;           //WTM词典
        private string WordHtml;          //网络翻译结果
        private string MachineTranslateHtml;      //机器翻译结果
        /// <summary>
        /// Raised once per GetContentHtml call; each loader compares its starting id with it inside
        /// renderLock before storing.
        /// </summary>
        private int lastRenderId;
        private readonly object renderLock = new object();

        /// <summary>
        /// 以html的方式获取内容
        /// </summary>
        /// <returns></returns>
        protected override string GetContentHtml()
        {
            StringBuilder sbHtml = new StringBuilder();
            sbHtml.Append("<ul>");

            // Reset before starting threads so stale results from an earlier selection are never
            // rendered; a thread of an earlier render writes nothing.
            int renderId;
            lock (renderLock)
            {
                renderId = ++lastRenderId;
                WTMHtml = WordHtml = MachineTranslateHtml = string.Empty;
            }
            Thread th1 = new Thread(new ParameterizedThreadStart(InitWTMHtml));
            th1.IsBackground = true;
            th1.Start(renderId);
            Thread th2 = new Thread(new ParameterizedThreadStart(InitWordHtml));
            th2.IsBackground = true;
            th2.Start(renderId);
            Thread th3 = new Thread(new ParameterizedThreadStart(InitMachineTranslateHtml));
            th3.IsBackground = true;
            th3.Start(renderId);

            // Each Join waits up to 5000 ms in sequence, so the total is at most about 15 seconds;
            // a loader still running after that contributes only what its field holds then,
            // normally the empty string set above.
            th1.Join(5000);
            th2.Join(5000);
            th3.Join(5000);

            // The dictionary header is shared, so it is written if either fragment has content;
            // WTM meanings always come before network meanings.
            if (!String.IsNullOrEmpty(WTMHtml) || !String.IsNullOrEmpty(WordHtml))
            {
                sbHtml.AppendFormat("<li class='lineBg'><span>{0}</span></li>", GetALanguageText("词典"));
                sbHtml.Append(WTMHtml);
                sbHtml.Append(WordHtml);
            }
            // MachineTranslateHtml already holds its own header, added by its loader.
            if (!String.IsNullOrEmpty(MachineTranslateHtml))
            {
                sbHtml.Append(MachineTranslateHtml);
            }
            // The machine loader writes its header before translating, so this line appears only
            // when that loader is switched off, throws or has not stored in time, and both
            // dictionary fragments are also empty.
            if (String.IsNullOrEmpty(WTMHtml) && String.IsNullOrEmpty(WordHtml) && String.IsNullOrEmpty(MachineTranslateHtml))
            {
                sbHtml.Append(GetALanguageText("<li class='PL17 targetGray'>未找到相关的释义</li>"));
            }
            sbHtml.Append("</ul>");
            return sbHtml.ToString();
        }


        private void InitWTMHtml(object obj)
        {
            try
            {
                StringBuilder sbHtml = new StringBuilder();
                // Language ids are passed here as strings, while TranslateSentence receives them
                // unconverted.
                List<WTMmeaning> wtmMeans = TranslateManager.Instance.GetWTMmeaning(this.Sentence,
                     this.DocConfig.SrcLanID.ToString(), this.DocConfig.TarLanID.ToString());
                if (wtmMeans.Count > 0)
                {
                    // Targets are joined with " | " and no trailing separator, so three meanings
                    // A, B and C give A | B | C, each in its own clickable span.
                    string splitTag = " | ";
                    sbHtml.Append("<li class='PL17'>");
                    for (int i = 0; i < wtmMeans.Count; i++)
                    {
                        sbHtml.Append("<span class='targetBlue' onclick='copyToClipboard(this);'>");
                        sbHtml.Append(HttpUtility.HtmlEncode(wtmMeans[i].Target));
                        sbHtml.Append("</span>");
                        if (i != wtmMeans.Count - 1)
                        {
                            sbHtml.Append(splitTag);
                        }
                    }
                    sbHtml.Append("</li>");
                    sbHtml.AppendFormat("<li class='PL17 targetGray'>{0}</li>", GetALanguageText("来源:公共库"));
                }
                lock (renderLock)
                {
                    if ((int)obj == lastRenderId)
                    {
                        WTMHtml = sbHtml.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("ERROR WTM词义 线程ID:" + Thread.CurrentThread.ManagedThreadId.ToString(), ex);
            }
        }

        private void InitWordHtml(object obj)
        {
            try
            {
                // When NetworkMeaning is 0 nothing is stored, leaving the empty string from the
                // reset.
                if (SysConfig.Instance.NetworkMeaning == 0)
                {
                    return;
                }
                StringBuilder sbHtml = new StringBuilder();
                NetWordMeaning netWordMeanList = TranslateManager.Instance.GetNetWord(this.Sentence, this.DocConfig);
                if (netWordMeanList != null && netWordMeanList.WordMean != null && netWordMeanList.WordMean.Count > 0)
                {
                    foreach (WordMeaning item in netWordMeanList.WordMean)
                    {
                        // Entries without meanings are skipped, but the source line after the loop
                        // is still added whenever WordMean has items, so the fragment can hold
                        // only that line.
                        if (item.Meaning != null && item.Meaning.Count > 0)
                        {
                            string splitTag = " | ";
                            // One line per entry: the Cixing text, then its meanings joined the
                            // same way as in InitWTMHtml.
                            sbHtml.AppendFormat("<li class='PL17'><span>{0} </span>", HttpUtility.HtmlEncode(item.Cixing));
                            for (int i = 0; i < item.Meaning.Count; i++)
                            {
                                sbHtml.Append("<span class='targetBlue' onclick='copyToClipboard(this);'>");
                                sbHtml.Append(HttpUtility.HtmlEncode(item.Meaning[i]));
                                sbHtml.Append("</span>");
                                if (i != item.Meaning.Count - 1)
                                {
                                    sbHtml.Append(splitTag);
                                }
                            }
                            sbHtml.Append("</li>");
                        }
                    }
                    sbHtml.AppendFormat("<li class='PL17 targetGray'>{0}</li>", HttpUtility.HtmlEncode(GetALanguageText("来源:" + netWordMeanList.Comefrom)));
                }
                lock (renderLock)
                {
                    if ((int)obj == lastRenderId)
                    {
                        WordHtml = sbHtml.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("ERROR 网络词义 线程ID:" + Thread.CurrentThread.ManagedThreadId.ToString(), ex);
            }
        }

        private void InitMachineTranslateHtml(object obj)
        {
            try
            {
                // Only -1 switches machine translation off; any other value runs it.
                if (SysConfig.Instance.MachineTranslation == -1)
                {
                    return;
                }
                StringBuilder sbHtml = new StringBuilder();
                // The header is written before the call, so any call that returns gives a
                // non-empty fragment, even when the translation itself is empty.
                sbHtml.AppendFormat("<li class='lineBg'><span>{0}</span></li>", GetALanguageText("机器翻译"));
                string translateStr = string.Empty;

                translateStr = TranslateManager.Instance.TranslateSentence(this.DocConfig.SrcLanID, this.DocConfig.TarLanID,
                    this.Sentence);
                sbHtml.AppendFormat("<li class='PL17'><span class='targetBlue' onclick='copyToClipboard(this);'>{0}</span></li>",
                    HttpUtility.HtmlEncode(translateStr));

                lock (renderLock)
                {
                    if ((int)obj == lastRenderId)
                    {
                        MachineTranslateHtml = sbHtml.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed call stores nothing, so neither the machine translation header nor its
                // text appears.
                PubFunction.TestMsg("ERROR 机器翻译 线程ID:" + Thread.CurrentThread.ManagedThreadId.ToString(), ex);
            }
        }

        /// <summary>
        /// 控件ID
        /// </summary>
        public override string HtmlMarkId
        {
            // Must match the id of the content div in GetHtmlTag.
            get { return "box2"; }
        }

        /// <summary>
        /// 获取标签格式
        /// </summary>
        /// <returns></returns>
        public override string GetHtmlTag()
        {
            return @"<div id='nav2' onclick=openShutManager('nav2','box2','navImg2') class='navHeader'>
                        <img id='navImg2' src='images/open.gif' />
                        @translate</div>
                    <div id='box2' class='navBox'>
                        <img src='images/load.gif' />
                    </div>";
        }
    }
}
