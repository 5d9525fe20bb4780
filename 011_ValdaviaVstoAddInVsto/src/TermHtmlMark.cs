/*
 * Builds the term panel synchronously from one GetTermAll call for the Sentence and DocConfig.
 * Each returned term becomes a numbered source line, a clickable target line and a line with
 * speciality and origin. Terms whose TermFrom is not TermComeFrom.System also get an AddMark
 * button after the target.
 */
using Valdavia.Framework.Business;
using System;
using System.Text;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 术语部分
    /// </summary>
    public class TermHtmlMark : HtmlMarkLocalBase
    {
        /// <summary>
        /// 以html的方式获取内容
        /// </summary>
        /// <returns></returns>
        protected override string GetContentHtml()
        {
            StringBuilder sbHtml = new StringBuilder();
            sbHtml.Append("<ul>");
            // term starts as the not-found message and is replaced only when at least one term
            // comes back, so an empty list, or an exception before the loop, keeps the message.
            string term = GetALanguageText("<li class='PL17 targetGray'>未找到匹配的术语译文</li>");   //术语
            try
            {
                var terms = TranslateManager.Instance.GetTermAll(Sentence,DocConfig);
                if (terms.Count > 0)
                {
                    term = string.Empty;
                    // Numbering starts at 1 because index is raised before formatting.
                    int index = 0;
                    foreach (MatchTerm item in terms)
                    {
                        index++;
                        // {9} receives addStr, so the button sits right after the target; every
                        // data field is HTML-encoded before it is inserted.
                        string str = @"<li class='PL5'>{0}.&nbsp;{1}:{2}</li>
                                      <li class='PL17'>{3}:<span class='targetBlue' onclick='copyToClipboard(this);'>{4}</span>
                                                    {9}</li>
                                      <li class='PL17 targetGray'>{5}:{6} &nbsp;&nbsp;&nbsp;{7}:{8}</li>";
                        string addStr = string.Empty;
                        if (item.TermFrom != TermComeFrom.System)
                        {
                            // URL-encoded so that spaces and double quotes cannot end the unquoted
                            // onclick attribute or its quoted arguments; the first argument is '0'
                            // here, while the sentence panel passes '1'.
                            string delButton = string.Format(@" <a href='javascript:void(0);'><img id='add' src='images/click.gif' onclick=AddMark('0',""{0}"",""{1}""); /></a>",
                                System.Web.HttpUtility.UrlEncode(item.Source), System.Web.HttpUtility.UrlEncode(item.Target));
                            addStr = delButton;
                        }
                        term += string.Format(str, index, GetALanguageText("原文"), System.Web.HttpUtility.HtmlEncode(item.Source),
                            GetALanguageText("译文"), System.Web.HttpUtility.HtmlEncode(item.Target),
                            GetALanguageText("行业"), System.Web.HttpUtility.HtmlEncode(item.Speciality),
                            GetALanguageText("来源"), System.Web.HttpUtility.HtmlEncode(item.SourceStr), addStr);

                    }
                }
            }
            catch (Exception ex)
            {
                // If a later term throws, the entries already appended stay and the not-found text
                // does not come back.
                PubFunction.TestMsg("ERROR 术语 线程ID:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString(), ex);
            }
            sbHtml.Append(term);
            sbHtml.Append("</ul>");
            return sbHtml.ToString();
        }

        /// <summary>
        /// 控件ID
        /// </summary>
        public override string HtmlMarkId
        {
            // Must match the id of the content div in GetHtmlTag.
            get { return "box1"; }
        }

        /// <summary>
        /// 获取标签格式
        /// </summary>
        /// <returns></returns>
        public override string GetHtmlTag()
        {
            return @"<div id='nav1' onclick=openShutManager('nav1','box1','navImg1') class='navHeader'>
                        <img id='navImg1' src='images/open.gif' />
                        @term</div>
                    <div id='box1' class='navBox'>
                        <img src='images/load.gif' />
                    </div>";
        }
    }
}
