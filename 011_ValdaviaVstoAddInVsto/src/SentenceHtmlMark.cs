/*
 * Builds the example-sentence panel for the current Sentence by running four loaders on background
 * threads: local corpus, WTM corpus, local TM examples and network examples. GetContentHtml raises
 * loadGeneration and clears the four fragment fields under htmlLock, passes that generation to
 * every thread, and waits up to five seconds for each one. Each loader builds its list items in a
 * local StringBuilder and stores them only if its generation is still current, so a late thread
 * from an earlier call cannot overwrite newer results. Items carry an @index placeholder, which
 * GetContentHtml turns into a running number after joining the fragments. GetHighlightKeyHtml
 * HTML-encodes each source text and marks where the Sentence occurs in it.
 */
using System;
using Valdavia.Framework.Business;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Text.RegularExpressions;
using System.Web;


namespace Valdavia.VstoAddIn.Vsto
{
    public class SentenceHtmlMark : HtmlMarkLocalBase
    {
        /// <summary>
        /// The four fragment fields are written only inside htmlLock, and only by a loader whose
        /// generation matches loadGeneration; an empty string means the source found nothing, was
        /// switched off, threw, or had not finished.
        /// </summary>
        private string LocalCorpusHtml;    //本地语料
        private string WTMCorpusHtml;      //WTM语料
        private string TMSentenceHtml;     //本地例句
        private string NetSentenceHtml;    //网络例句
        private readonly object htmlLock = new object();
        /// <summary>
        /// Raised once per GetContentHtml call; the value handed to each thread at start is the
        /// token that loader compares before storing its fragment.
        /// </summary>
        private int loadGeneration;

        /// <summary>
        /// 以html的方式获取内容
        /// </summary>
        /// <returns></returns>
        protected override string GetContentHtml()
        {
            StringBuilder sbHtml = new StringBuilder();
            sbHtml.Append("<ul>");

            int generation;
            lock (htmlLock)
            {
                // Clearing before any thread starts means a source that returns nothing or throws
                // shows as absent, instead of showing the previous sentence's results.
                generation = ++loadGeneration;
                LocalCorpusHtml = WTMCorpusHtml = TMSentenceHtml = NetSentenceHtml = string.Empty;
            }
            Thread th1 = new Thread(InitLocalCorpusHtml);
            th1.IsBackground = true;
            th1.Start(generation);
            Thread th2 = new Thread(InitWTMCorpusHtml);
            th2.IsBackground = true;
            th2.Start(generation);
            Thread th3 = new Thread(InitTMSentenceHtml);
            th3.IsBackground = true;
            th3.Start(generation);
            Thread th4 = new Thread(InitNetSentenceHtml);
            th4.IsBackground = true;
            th4.Start(generation);

            // The waits run one after another, each up to 5000 ms, so the worst case is about 20
            // seconds; a loader still running after that contributes only what its field holds at
            // concatenation, normally the empty string set above.
            th1.Join(5000);
            th2.Join(5000);
            th3.Join(5000);
            th4.Join(5000);

            // The concatenation order fixes the display order (local corpus, WTM corpus, local
            // examples, network examples), whatever order the threads finished in.
            string html = LocalCorpusHtml + WTMCorpusHtml + TMSentenceHtml + NetSentenceHtml;
            //由于采用并行方式，匹配率的标注需要再次标注
            if (!String.IsNullOrEmpty(html))
            {
                // The first loop records the offset of every @index placeholder in text order,
                // keyed 1..n, so every item across all four fragments gets one continuous
                // sequence.
                int index = 0;
                Dictionary<int, int> myDict = new Dictionary<int, int>();
                string fk = "@index";
                for (int i = 0; i < html.Length - fk.Length; i++)
                {
                    string st = html.Substring(i, fk.Length);
                    if (st == fk)
                    {
                        myDict.Add(++index, i);
                    }
                }

                // Replacement runs from the last placeholder back to the first so the recorded
                // offsets stay valid, because swapping the six-character @index for a shorter
                // number shifts only the text after it. With placeholders at 0 and 40, 2 goes in
                // at 40 first and then 1 at 0; in forward order the second offset would be 5
                // characters too far.
                for (int i = index; i > 0; i--)
                {
                    html = html.Remove(myDict[i], fk.Length);
                    html = html.Insert(myDict[i], i.ToString());
                }
            }
            else
            {
                // Reached when all four fragments are empty, including sources that timed out or
                // are switched off, and shows a single not-found line instead.
                html = GetALanguageText("<li class='PL17 targetGray'>未找到相关的语料或例句</li>");
            }

            sbHtml.Append(html);
            sbHtml.Append("</ul>");
            return sbHtml.ToString();
        }


        /// <summary>
        /// 初始化本地语料
        /// </summary>
        private void InitLocalCorpusHtml(object obj)
        {
            try
            {
                //匹配本地语料
                StringBuilder sbHtml = new StringBuilder();
                // Each match yields two list items: the numbered, highlighted source with a
                // clickable target, then a line with match rate and source label.
                List<MatchSentRecordForUser> list = TranslateManager.Instance.GetLocalMatchSentTrans(this.Sentence, this.DocConfig);
                foreach (MatchSentRecordForUser item in list)
                {
                    sbHtml.AppendFormat("<li class='PL5'>@index.&nbsp;{0}", GetHighlightKeyHtml(item.src));
                    sbHtml.AppendFormat("&nbsp;<span class='targetBlue' onclick='copyToClipboard(this);'>{0}</span></li>",
                        HttpUtility.HtmlEncode(item.tar));
                    // machRate is scaled and then truncated by the int cast, so 0.956 shows as
                    // 95%; the label order is rate label, rate, then source.
                    sbHtml.AppendFormat("<li class='PL17 targetGray'>{2}:{0}% &nbsp;&nbsp;&nbsp;{1}</li>",
                        (int)(item.machRate * 100), GetALanguageText("来源:本地语料库"), GetALanguageText("匹配率"));
                }
                lock (htmlLock)
                {
                    // (int)obj is the generation captured at thread start; a mismatch means a
                    // newer call has begun, so this result is dropped.
                    if ((int)obj == loadGeneration) LocalCorpusHtml = sbHtml.ToString();
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the field as it was cleared, so this source simply drops out
                // of the panel.
                PubFunction.TestMsg("ERROR 加载本地语料 线程ID:" + Thread.CurrentThread.ManagedThreadId.ToString(), ex);
            }
        }


        /// <summary>
        /// 初始化WTM语料
        /// </summary>
        private void InitWTMCorpusHtml(object obj)
        {
            try
            {
                //WTM语料
                StringBuilder sbHtml = new StringBuilder();
                // A null list is accepted here and gives an empty fragment.
                List<MatchSent> listSentence = TranslateManager.Instance.GetMatchsFromNetCorpus(this.Sentence, this.DocConfig);
                if (listSentence != null)
                {
                    foreach (MatchSent item in listSentence)
                    {
                        sbHtml.AppendFormat("<li class='PL5'>@index.&nbsp;{0}",
                            GetHighlightKeyHtml(item.Source));
                        sbHtml.AppendFormat("&nbsp;<span class='targetBlue' onclick='copyToClipboard(this);'>{0}</span></li>",
                            HttpUtility.HtmlEncode(item.Target));
                        // MatchRate is shown as given, without scaling. Source and target are
                        // URL-encoded because the onclick attribute is unquoted and its arguments
                        // sit in double quotes: URL encoding turns spaces into + and quotes into
                        // %22, so neither can end the attribute or the string early. The first
                        // argument is '1' here, while the term panel passes '0'.
                        sbHtml.AppendFormat(@"<li class='PL17 targetGray'>{2}:{0}% &nbsp;&nbsp;&nbsp;{1} <a href='javascript:void(0);'><img src='images/click.gif' onclick=AddMark('1',""{3}"",""{4}""); /></a></li>",
                            item.MatchRate, GetALanguageText("来源:传神语料库"), GetALanguageText("语料匹配"),
                            HttpUtility.UrlEncode(item.Source), HttpUtility.UrlEncode(item.Target));
                    }
                }
                lock (htmlLock)
                {
                    if ((int)obj == loadGeneration) WTMCorpusHtml = sbHtml.ToString();
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("ERROR 加载WTM语料 线程ID:" + Thread.CurrentThread.ManagedThreadId.ToString(), ex);
            }
        }


        /// <summary>
        /// 初始化TM例句
        /// </summary>
        private void InitTMSentenceHtml(object obj)
        {
            try
            {
                StringBuilder sbHtml = new StringBuilder();
                // GetLocalExample takes only the Sentence, not DocConfig.
                List<SentenceExample> listSentenceExamples = TranslateManager.Instance.GetLocalExample(this.Sentence);
                if (listSentenceExamples.Count > 0)
                {
                    foreach (SentenceExample item in listSentenceExamples)
                    {
                        sbHtml.AppendFormat("<li class='PL5'>@index.&nbsp;{0}", GetHighlightKeyHtml(item.Src));
                        sbHtml.AppendFormat("&nbsp;<span class='targetBlue' onclick='copyToClipboard(this);'>{0}</span></li>",
                            HttpUtility.HtmlEncode(item.Tar));
                        sbHtml.AppendFormat("<li class='PL17 targetGray'>{0}</li>", GetALanguageText("来源:本地例句"));
                    }
                }
                lock (htmlLock)
                {
                    if ((int)obj == loadGeneration) TMSentenceHtml = sbHtml.ToString();
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("ERROR 加载TM例句 线程ID:" + Thread.CurrentThread.ManagedThreadId.ToString(), ex);
            }
        }


        /// <summary>
        /// 初始化网络例句
        /// </summary>
        private void InitNetSentenceHtml(object obj)
        {
            try
            {
                // When ReferenceExample is 0 the loader stores nothing, and the field keeps the
                // empty string from the reset.
                if (SysConfig.Instance.ReferenceExample == 0)
                {
                    return;
                }
                StringBuilder sbHtml = new StringBuilder();
                NetSentenceExample netSentence = TranslateManager.Instance.GetNetSentence(this.Sentence, this.DocConfig);
                if (netSentence != null && netSentence.Examples != null && netSentence.Examples.Count > 0)
                {
                    foreach (SentenceExample item in netSentence.Examples)
                    {
                        sbHtml.AppendFormat("<li class='PL5'>@index.&nbsp;{0}", GetHighlightKeyHtml(item.Src));
                        sbHtml.AppendFormat("&nbsp;<span class='targetBlue' onclick='copyToClipboard(this);'>{0}</span></li>",
                            HttpUtility.HtmlEncode(item.Tar));
                        // Comefrom is joined into the label before GetALanguageText, and the
                        // result is HTML-encoded, unlike the fixed labels used by the other
                        // loaders.
                        sbHtml.AppendFormat("<li class='PL17 targetGray'>{0}</li>", HttpUtility.HtmlEncode(GetALanguageText("来源:" + netSentence.Comefrom)));
                    }
                }
                lock (htmlLock)
                {
                    if ((int)obj == loadGeneration) NetSentenceHtml = sbHtml.ToString();
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("ERROR 加载网络例句 线程ID:" + Thread.CurrentThread.ManagedThreadId.ToString(), ex);
            }
        }

        /// <summary>
        /// 重点匹配句子
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private string GetHighlightKeyHtml(string html)
        {
            // Walks the case-insensitive matches of the Sentence, taken literally through
            // Regex.Escape. It HTML-encodes the text between matches and wraps each match, in its
            // original casing, in a targetGreen span. For Sentence "ab" and source "xABy ab" the
            // result is x, then AB in a span, then "y ", then ab in a span.
            StringBuilder sb = new StringBuilder();
            int last = 0;
            foreach (Match match in Regex.Matches(html, Regex.Escape(this.Sentence), RegexOptions.IgnoreCase))
            {
                sb.Append(HttpUtility.HtmlEncode(html.Substring(last, match.Index - last)));
                sb.AppendFormat("<span class='targetGreen'>{0}</span>", HttpUtility.HtmlEncode(match.Value));
                last = match.Index + match.Length;
            }
            // Appends the tail after the last match, or the whole encoded text when nothing
            // matched.
            sb.Append(HttpUtility.HtmlEncode(html.Substring(last)));
            return sb.ToString();
        }

        /// <summary>
        /// 控件ID
        /// </summary>
        public override string HtmlMarkId
        {
            // Must equal the id of the content div in GetHtmlTag.
            get { return "box3"; }
        }

        /// <summary>
        /// 获取标签格式
        /// </summary>
        /// <returns></returns>
        public override string GetHtmlTag()
        {
            // The header toggles box3 through openShutManager and shows the literal token
            // @sentence as its text; the box starts with only a loading image.
            return @"<div id='nav3' onclick=openShutManager('nav3','box3','navImg3') class='navHeader'>
                        <img id='navImg3' src='images/open.gif' />
                        @sentence</div>
                    <div id='box3' class='navBox'>
                        <img src='images/load.gif' />
                    </div>";
        }
    }
}
