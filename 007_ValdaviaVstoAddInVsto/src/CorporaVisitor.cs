/*
 * Queries two HTTP services for translation help: the collaborative project server for sentence
 * matches, and a dictionary host for meanings. GetBestMatchFromNetCorpus relies on
 * GetMatchsFromNetCorpus. That method builds the query URL from the document's session, project,
 * task and match-rate settings, sends it through RequestTcat2Srv and deserializes the JSON reply
 * with Newtonsoft.Json. Only GetWTMmeaning catches exceptions; in the sentence-match methods any
 * exception from the request or from deserialization reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 协同翻译时访问项目服务器（Tcat2WSUrl，do=sentence_match）和MiniWtm词典
    /// </summary>
    public class CorporaVisitor
    {
        /// <summary>
        /// 请求服务器，返回应答文本（超时5秒）
        /// </summary>
        public string RequestTcat2Srv(string sUrl)
        {
            return HttpWeb.GetWebRequestString(sUrl, 5000);
        }

        private string BuildSentenceMatchUrl(string source, DocumentConfig aDoc)
        {
            string usertype = aDoc.UserType.Trim().ToLower();
            // An empty user type falls back to the role the add-in reports for this document:
            // RoleVisitorMode.PR gives pr, and any other mode gives tr.
            if (usertype == "") usertype = Globals.ThisAddIn.GetRoleVisitorModeOfTCloud(aDoc) == RoleVisitorMode.PR ? "pr" : "tr";
            StringBuilder sb = new StringBuilder(aDoc.Tcat2WSUrl);
            // Guarantees one slash before the query string, so a base of .../ws and a base of
            // .../ws/ both give .../ws/?do=sentence_match.
            if (!aDoc.Tcat2WSUrl.EndsWith("/")) sb.Append("/");
            sb.Append("?do=sentence_match");
            sb.Append("&sess=" + HttpUtility.UrlEncode(aDoc.SessionID));
            sb.Append("&pid=" + HttpUtility.UrlEncode(aDoc.ProjectID));
            sb.Append("&tid=" + aDoc.TaskID);
            // Line breaks are removed before encoding, so a multi-line source is sent as one
            // sentence.
            sb.Append("&s=" + HttpUtility.UrlEncode(source.Replace("\r", "").Replace("\n", "")));
            sb.Append("&mcid=0&mtid=0&mmid=0&nms=1&nmt=1&cnt=0&cnr=0");
            sb.Append("&mmr=" + aDoc.MatchRate);
            sb.Append("&usertype=" + usertype);
            return sb.ToString();
        }

        /// <summary>
        /// 项目服务器上的匹配句；只用审核过的语料，除非设置了使用未审核语料
        /// </summary>
        public List<MatchSent> GetMatchsFromNetCorpus(string source, DocumentConfig aDoc)
        {
            List<MatchSent> list = new List<MatchSent>();
            Corpora c = JsonConvert.DeserializeObject<Corpora>(RequestTcat2Srv(BuildSentenceMatchUrl(source, aDoc)));
            if (c != null && c.MatchSents != null)
            {
                // With AllCorpora the server's list is returned as it is; otherwise FindAll builds
                // a new list holding only entries whose Status is 1.
                list = SysConfig.Instance.UseUnofficial == CorporaVisitModel.AllCorpora ? c.MatchSents : c.MatchSents.FindAll(m => m.Status == 1);
            }
            PubFunction.TestMsg("MatchSentList:", list);
            return list;
        }

        /// <summary>
        /// 用项目服务器上匹配率最高的句子填写记录的译文
        /// </summary>
        public TransRecord GetBestMatchFromNetCorpus(DocumentConfig aDoc, TransRecord aRecord)
        {
            List<MatchSent> list = GetMatchsFromNetCorpus(aRecord.Source, aDoc);
            // Sorts by match rate in descending order, so list[0] is the best match; for example,
            // rates 85, 100, 70 become 100, 85, 70. If the best entry has an empty target, the
            // record is returned unchanged even when lower matches have text.
            list.Sort((a, b) => b.MatchRate.CompareTo(a.MatchRate));
            if (list.Count > 0 && !string.IsNullOrEmpty(list[0].Target))
            {
                aRecord.Target = list[0].Target;
                aRecord.UserName = list[0].Username;
                aRecord.AddTime = CommonHelper.ConvertIntDateTime(list[0].Addtime).ToString();
                aRecord.MatchRate = list[0].MatchRate;
                aRecord.Status = list[0].Status;
                aRecord.CorporaAccessType = CorporaAccessType.Orignal;
                aRecord.MatchType = TUseTranslate.SameSentence;
            }
            return aRecord;
        }

        /// <summary>
        /// MiniWtm词典释义；没有时为空列表
        /// </summary>
        public List<WTMmeaning> GetWTMmeaning(string srcText, string srcLanguage, string tarLanguage)
        {
            List<WTMmeaning> list = new List<WTMmeaning>();
            try
            {
                string url = "http://" + SysConfig.Instance.MiniWtmHost + "/api/dict_query.php?source=" + HttpUtility.UrlEncode(srcText)
                    + "&source_language_id=" + srcLanguage + "&target_language_id=" + tarLanguage;
                WTMmeaningJson wj = JsonConvert.DeserializeObject<WTMmeaningJson>(RequestTcat2Srv(url));
                // A null reply or a null list leaves the empty list in place, so this method never
                // returns null.
                if (wj != null && wj.WTMmeanings != null) list = wj.WTMmeanings;
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            return list;
        }
    }
}
