/*
 * Builds the HTML for a translation panel for the current Sentence by starting three background
 * threads, one for each source of meanings, and stitching their fragments into one list. Each call
 * to GetContentHtml takes a new render number under renderLock and clears the three shared
 * fragment fields. Each worker builds its fragment privately and stores it under the same lock
 * only if its render number is still the latest, so a thread from an earlier call cannot overwrite
 * a newer render. GetContentHtml waits a bounded time for each thread, then assembles whatever
 * fragments are present.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Supplies the content and the container markup for the panel whose element id is box2.
    /// </summary>
    public class TranslateHtmlMark : HtmlMarkLocalBase
    {
        private string WTMHtml;
        /// <summary>
        /// Counts renders; a worker keeps its result only while its render number still equals this
        /// value.
        /// </summary>
        private int lastRenderId;
        /// <summary>
        /// Guards lastRenderId and the three fragment fields between the UI call and the worker
        /// threads.
        /// </summary>
        private readonly object renderLock = new object();
        private string WordHtml;
        private string MachineTranslateHtml;

        protected override string GetContentHtml()
        {
            StringBuilder sbHtml = new StringBuilder();
            sbHtml.Append("<ul>");

            int renderId;
            lock (renderLock)
            {
                // The first call yields renderId 1, the next 2, so workers still running from call
                // 1 drop their results once call 2 starts.
                renderId = ++lastRenderId;
                WTMHtml = WordHtml = MachineTranslateHtml = string.Empty;
            }

            Thread thTranslate = new Thread(new ParameterizedThreadStart(InitWTMHtml));
            thTranslate.IsBackground = true;
            thTranslate.Start(renderId);

            Thread thWord = new Thread(new ParameterizedThreadStart(InitWordHtml));
            thWord.IsBackground = true;
            thWord.Start(renderId);

            Thread thMachine = new Thread(new ParameterizedThreadStart(InitMachineTranslateHtml));
            thMachine.IsBackground = true;
            thMachine.Start(renderId);

            // Each Join waits at most 5000 ms from the moment it is called, and the threads run in
            // parallel, so the total wait is at most about 15 seconds; a fragment that finishes
            // after its wait may be left out of this page.
            thTranslate.Join(5000);
            thWord.Join(5000);
            thMachine.Join(5000);

            // One shared heading is placed above both dictionary fragments, and only when at least
            // one of them has content.
            if (!string.IsNullOrEmpty(WTMHtml) || !string.IsNullOrEmpty(WordHtml))
            {
                sbHtml.AppendFormat("<li class='lineBg'><span>{0}</span></li>", GetALanguageText("词典"));
                sbHtml.Append(WTMHtml);
                sbHtml.Append(WordHtml);
            }

            if (!string.IsNullOrEmpty(MachineTranslateHtml))
            {
                sbHtml.Append(MachineTranslateHtml);
            }

            // When every source produced nothing, a single gray placeholder line is shown instead.
            if (string.IsNullOrEmpty(WTMHtml) && string.IsNullOrEmpty(WordHtml) && string.IsNullOrEmpty(MachineTranslateHtml))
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

                // Language IDs are passed as strings here, while the machine translation call
                // takes them directly.
                List<WTMmeaning> wtmList = TranslateManager.Instance.GetWTMmeaning(Sentence, DocConfig.SrcLanID.ToString(), DocConfig.TarLanID.ToString());
                if (wtmList.Count > 0)
                {
                    // Targets A, B and C come out as A | B | C; the check below keeps a separator
                    // off the end.
                    string strSem = " | ";
                    sbHtml.Append("<li class='PL17'>");
                    for (int i = 0; i < wtmList.Count; i++)
                    {
                        sbHtml.Append("<span class='targetBlue' onclick='copyToClipboard(this);'>");
                        sbHtml.Append(WebUtility.HtmlEncode(wtmList[i].Target));
                        sbHtml.Append("</span>");
                        if (i != (wtmList.Count - 1))
                        {
                            sbHtml.Append(strSem);
                        }
                    }
                    sbHtml.Append("</li>");

                    sbHtml.AppendFormat("<li class='PL17 targetGray'>{0}</li>", GetALanguageText("来源:公共库"));
                }

                // A result is stored only if no newer render has begun since this thread started.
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
                // A failure is only logged, so WTMHtml keeps the empty value set at render start.
                PubFunction.TestMsg("ERROR WTM词义 线程ID:" + Thread.CurrentThread.ManagedThreadId.ToString(), ex);
            }
        }

        private void InitWordHtml(object obj)
        {
            try
            {
                // A NetworkMeaning setting of 0 turns this source off, leaving WordHtml empty.
                if (SysConfig.Instance.NetworkMeaning == 0)
                {
                    return;
                }

                StringBuilder sbHtml = new StringBuilder();

                NetWordMeaning netWord = TranslateManager.Instance.GetNetWord(Sentence, DocConfig);
                if (netWord != null && netWord.WordMean != null && netWord.WordMean.Count > 0)
                {
                    foreach (WordMeaning word in netWord.WordMean)
                    {
                        // A part of speech with a null or empty meaning list gets no line at all.
                        if (word.Meaning != null && word.Meaning.Count > 0)
                        {
                            string strSem = " | ";
                            // Each line starts with the Cixing text, then the meanings joined by "
                            // | ".
                            sbHtml.AppendFormat("<li class='PL17'><span>{0} </span>", WebUtility.HtmlEncode(word.Cixing));

                            for (int i = 0; i < word.Meaning.Count; i++)
                            {
                                sbHtml.Append("<span class='targetBlue' onclick='copyToClipboard(this);'>");
                                sbHtml.Append(WebUtility.HtmlEncode(word.Meaning[i]));
                                sbHtml.Append("</span>");
                                if (i != (word.Meaning.Count - 1))
                                {
                                    sbHtml.Append(strSem);
                                }
                            }

                            sbHtml.Append("</li>");
                        }
                    }

                    // The source line is added once, after every meaning line, whenever WordMean
                    // has entries.
                    sbHtml.AppendFormat("<li class='PL17 targetGray'>{0}</li>", WebUtility.HtmlEncode(GetALanguageText("来源:" + netWord.Comefrom)));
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
                // A MachineTranslation setting of -1 turns this source off; any other value lets
                // it run.
                if (SysConfig.Instance.MachineTranslation == -1)
                {
                    return;
                }

                StringBuilder sbHtml = new StringBuilder();

                // Unlike the dictionary sources, this fragment carries its own heading, so the
                // heading is present whenever the fragment is stored.
                sbHtml.AppendFormat("<li class='lineBg'><span>{0}</span></li>", GetALanguageText("机器翻译"));

                string strTran = string.Empty;
                strTran = TranslateManager.Instance.TranslateSentence(DocConfig.SrcLanID, DocConfig.TarLanID, Sentence);
                // The translated text is HTML-encoded and made clickable for copying, like the
                // dictionary entries.
                sbHtml.AppendFormat("<li class='PL17'><span class='targetBlue' onclick='copyToClipboard(this);'>{0}</span></li>", WebUtility.HtmlEncode(strTran));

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
                PubFunction.TestMsg("ERROR 机器翻译 线程ID:" + Thread.CurrentThread.ManagedThreadId.ToString(), ex);
            }
        }

        public override string HtmlMarkId
        {
            // Must match the id of the box div in GetHtmlTag.
            get { return "box2"; }
        }

        public override string GetHtmlTag()
        {
            // Clicking the nav2 header calls openShutManager with the header, box and image ids;
            // the box first shows only a loading image.
            return @"<div id='nav2' onclick=openShutManager('nav2','box2','navImg2') class='navHeader'>
                        <img id='navImg2' src='images/open.gif' />
                        @translate</div>
                    <div id='box2' class='navBox'>
                        <img src='images/load.gif' />
                    </div>";
        }
    }
}
