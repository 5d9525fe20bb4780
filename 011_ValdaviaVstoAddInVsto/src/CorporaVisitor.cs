/*
 * Builds query URLs for a translation-memory web service, sends them as HTTP GET requests through
 * RequestTcat2Srv, and reads the JSON replies with Json.NET into session, corpus, dictionary,
 * specialty and task objects. The URL builders only join strings, so callers must pass the result
 * to a request method such as GetNetTranslate. SysConfig.Instance is the shared state: it supplies
 * the service URL, session id, dictionary host and the corpus filter mode, and it receives the
 * specialty list and its version. Except for CallSentenceAdd, the request methods catch exceptions
 * and return an empty string, an empty list or false instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.Framework.Business;
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;
using Newtonsoft.Json;
using System.Management;
using System.Windows.Forms;

namespace Valdavia.VstoAddIn.Vsto
{
    public class CorporaVisitor
    {
        #region 新词汇对话框弹出前调用增补语料
        /// <summary>
        /// Sends the new source and target pair as a sentence_add request with a 10-second timeout.
        /// The reply is only written to the test log and is never parsed, so the caller learns
        /// nothing about success. Exceptions from the request are not caught here.
        /// </summary>
        public void CallSentenceAdd(DocumentConfig aDoc, string source, string target, string tmtype, int modify)
        {
            PubFunction.TestEnterMethod("CallSentenceAdd");

            //新语料增补
            string sUrl = BuildSentenceAddUrl(aDoc.Tcat2WSUrl, aDoc.SessionID, aDoc.ProjectID, aDoc.TaskID, source, target, tmtype, modify);
            string sJson = RequestTcat2Srv(sUrl, 10000);

            PubFunction.TestMsg("sUrl:" + sUrl);
            PubFunction.TestMsg("sJson:" + sJson);
            PubFunction.TestExitMethod("CallSentenceAdd");
        }
        #endregion

        #region 获取WTM协同翻译Url

        /// <summary>
        /// 获取WTM的协同翻译url
        /// </summary>
        /// <param name="Source">翻译源文本</param>
        /// <param name="aDoc">DocumentConfig</param>
        /// <returns>执行后的url</returns>
        public string GetWTMUrlForCollaborative(string Source, DocumentConfig aDoc, string Tcat2WSUrl, string SessionID)
        {
            // The service URL and session id come from the parameters, not from aDoc, so a caller
            // can aim the same document at another server.
            string sUrl = string.Empty;
            string projectID = string.Empty;
            string taskID = string.Empty;
            string sMaxCmdID = string.Empty;
            string sMaxTermID = string.Empty;
            string sMaxMsgID = string.Empty;
            string sNewMatchSent = string.Empty;
            string sNewMatchTerm = string.Empty;
            string sCheckNewTerm = string.Empty;
            string sCheckNewReply = string.Empty;
            int iMatchRate = 70;

            projectID = aDoc.ProjectID;
            taskID = aDoc.TaskID;
            // Fixed request values: the three max-id counters start at "0", sentence and term
            // matching are switched on with "1", and the new-term and new-reply checks are off
            // with "0".
            sMaxCmdID = "0";
            sMaxTermID = "0";
            sMaxMsgID = "0";
            sNewMatchSent = "1";
            sNewMatchTerm = "1";
            sCheckNewTerm = "0";
            sCheckNewReply = "0";
            // The initial 70 is always replaced by the document's own match rate.
            iMatchRate = aDoc.MatchRate;

            // A blank user type on the document falls back to the role-based value from the
            // add-in, and the result is sent as the usertype parameter.
            string usertype = aDoc.UserType.Trim().ToLower();
            if (string.IsNullOrEmpty(usertype))
                usertype = Helper.GetUserType(Globals.ThisAddIn.RoleVisitorModeOfTCloud);

            sUrl = BuildWTMSrvUrl(Tcat2WSUrl, SessionID, projectID, taskID, Source,
                                    sMaxCmdID, sMaxTermID, sMaxMsgID, sNewMatchSent,
                                    sNewMatchTerm, sCheckNewTerm, sCheckNewReply, iMatchRate, usertype);

            return sUrl;
        }

        public string BuildWTMSrvUrl(
            string wsUrl, string source, string specialtyId, string customer,
            string level, string sourceLanguageId, string targetLanguageId,
            string miniMatchRate, string matchSentence, string matchGlossary,
            string sessionId)
        {
            // Builds a dictionary-style query. Only source and sessionId are URL-encoded, and the
            // other values are appended exactly as given.
            StringBuilder sb = new StringBuilder();
            sb.Append(wsUrl);

            // Adds a "?" unless wsUrl already ends with one. Every parameter that follows begins
            // with "&".
            if (!wsUrl.EndsWith("?"))
                sb.Append("?");

            sb.Append("&source=" + HttpUtility.UrlEncode(source));
            sb.Append("&specialty_id=" + specialtyId);
            sb.Append("&customer=" + customer);
            sb.Append("&level=" + level);
            sb.Append("&source_language_id=" + sourceLanguageId);
            sb.Append("&target_language_id=" + targetLanguageId);
            sb.Append("&mini_match_rate=" + miniMatchRate);
            sb.Append("&match_sentence=" + matchSentence);
            sb.Append("&match_glossary=" + matchGlossary);
            sb.Append("&sess=" + HttpUtility.UrlEncode(sessionId));

            return sb.ToString();
        }
        public string BuildWTMSrvUrl(string Tcat2WSUrl, string SessionID,
                                        string ProjectID, string TaskID, string Source,
                                        string MaxCmdID, string MaxTermID, string MaxMsgID,
                                        string NeedMatchSent, string NeedMatchTerm, string CheckNewTerm, string CheckNewReply, int matchRate)
        {
            // Builds a sentence_match URL. Line breaks are removed from the source before
            // encoding, so "a\r\nb" is sent as "ab". TaskID and the numeric flags are appended
            // without encoding.
            StringBuilder sb = new StringBuilder();
            sb.Append(Tcat2WSUrl);
            if (!Tcat2WSUrl.EndsWith("/"))
                sb.Append("/");
            sb.Append("?do=sentence_match");
            sb.Append("&sess=" + HttpUtility.UrlEncode(SessionID));
            sb.Append("&pid=" + HttpUtility.UrlEncode(ProjectID));
            sb.Append("&tid=" + TaskID);
            sb.Append("&s=" + HttpUtility.UrlEncode(Source.Replace("\r", "").Replace("\n", "")));
            sb.Append("&mcid=" + MaxCmdID);
            sb.Append("&mtid=" + MaxTermID);
            sb.Append("&mmid=" + MaxMsgID);
            sb.Append("&nms=" + NeedMatchSent);
            sb.Append("&nmt=" + NeedMatchTerm);
            sb.Append("&cnt=" + CheckNewTerm);
            sb.Append("&cnr=" + CheckNewReply);
            sb.Append("&mmr=" + matchRate.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// 增加usertype参数
        /// </summary>
        /// <param name="usertype"></param>
        /// <returns></returns>
        public string BuildWTMSrvUrl(string Tcat2WSUrl, string SessionID,
                                string ProjectID, string TaskID, string Source,
                                string MaxCmdID, string MaxTermID, string MaxMsgID,
                                string NeedMatchSent, string NeedMatchTerm, string CheckNewTerm, string CheckNewReply, int matchRate, string usertype)
        {
            // Produces the same URL as the 13-argument overload and then adds usertype as the last
            // parameter. GetWTMUrlForCollaborative uses this overload.
            StringBuilder sb = new StringBuilder();
            sb.Append(Tcat2WSUrl);
            if (!Tcat2WSUrl.EndsWith("/"))
                sb.Append("/");
            sb.Append("?do=sentence_match");
            sb.Append("&sess=" + HttpUtility.UrlEncode(SessionID));
            sb.Append("&pid=" + HttpUtility.UrlEncode(ProjectID));
            sb.Append("&tid=" + TaskID);
            sb.Append("&s=" + HttpUtility.UrlEncode(Source.Replace("\r", "").Replace("\n", "")));
            sb.Append("&mcid=" + MaxCmdID);
            sb.Append("&mtid=" + MaxTermID);
            sb.Append("&mmid=" + MaxMsgID);
            sb.Append("&nms=" + NeedMatchSent);
            sb.Append("&nmt=" + NeedMatchTerm);
            sb.Append("&cnt=" + CheckNewTerm);
            sb.Append("&cnr=" + CheckNewReply);
            sb.Append("&mmr=" + matchRate.ToString());
            sb.Append("&usertype=" + usertype);
            return sb.ToString();
        }

        //增加新增语料的Url
        public string BuildSentenceAddUrl(string Tcat2WSUrl, string SessionID,
                                           string ProjectID, string TaskID, string Source,
                                           string Target, string tmtype, int modify)
        {
            // Builds a sentence_add URL. The source has CR and LF removed like the match URLs so
            // that it matches the stored form. The target is only encoded, and modify is written
            // as its integer text.
            StringBuilder sb = new StringBuilder();
            sb.Append(Tcat2WSUrl);
            if (!Tcat2WSUrl.EndsWith("/"))
                sb.Append("/");
            sb.Append("?do=sentence_add");
            sb.Append("&sess=" + HttpUtility.UrlEncode(SessionID));
            sb.Append("&pid=" + HttpUtility.UrlEncode(ProjectID));
            sb.Append("&tid=" + TaskID);
            sb.Append("&s=" + HttpUtility.UrlEncode(Source.Replace("\r", "").Replace("\n", "")));
            sb.Append("&t=" + HttpUtility.UrlEncode(Target));
            sb.Append("&tmtype=" + tmtype);
            sb.Append("&modify=" + modify);

            return sb.ToString();
        }

        #endregion

        #region WebService 后台服务模式
        public string GetWTMSessionId(string srv, string user, string pwd)
        {
            string sSessionId = string.Empty;

            try
            {
                // The real URL carries the password. The logged copy is rebuilt with a mask in its
                // place, so the password is not written to the log.
                string url = GetVisitSessionIdUrl(srv, user, pwd);
                PubFunction.TestMsg(string.Format("sessionUrl：{0}", GetVisitSessionIdUrl(srv, user, "******")));
                string jsonText = RequestTcat2Srv(url, 0);
                PubFunction.TestMsg(string.Format("return Json：{0}", jsonText));
                // The reply is accepted only when Result is true and the token is non-empty. Any
                // failure, including a null token or JSON that does not parse, ends in the empty
                // catch block, and the caller then receives an empty string.
                StandAloneSession session = JsonConvert.DeserializeObject<StandAloneSession>(jsonText);
                if (session != null)
                {
                    if (session.Result && session.Token.Length > 0)
                    {
                        sSessionId = session.Token;
                    }
                }
            }
            catch (Exception)
            {
            }

            return sSessionId;
        }

        //获取session id
        public string GetVisitSessionIdUrl(string srv, string user, string pwd)
        {
            string sUrl = string.Empty;

            StringBuilder sb = new StringBuilder();

            // The user and password are URL-encoded. srv must already hold a "?" and its own
            // parameters, because "&u=" is appended directly.
            sb.AppendFormat("{0}&u={1}&p={2}", srv, Uri.EscapeDataString(user ?? string.Empty), Uri.EscapeDataString(pwd ?? string.Empty));

            sUrl = sb.ToString();

            return sUrl;
        }
        #endregion

        #region 消息通知
        /// <summary>
        /// 请求后台wtm服务器
        /// </summary>
        /// <param name="sUrl">执行url</param>
        /// <param name="timeout">持续时间</param>
        /// <returns>服务器返回消息</returns>
        public string RequestTcat2Srv(string sUrl, int timeout)
        {
            // Every service call in this class passes through here. The timeout is in the units
            // HttpWeb expects and is forwarded unchanged.
            return HttpWeb.GetWebRequestString(sUrl, timeout);
        }


        #endregion

        #region 获取WTM语料
        //返回值表示是否匹配到了有效语料
        public bool GetNetTranslate(string sUrl,
                                     ref List<MatchSent> MatchSentList,
                                     ref List<MatchTerm> MatchTermList)
        {
            // Appends matches to the caller's lists and does not clear them first. The return
            // value reflects only sentence matches, so a reply that has terms but no sentences
            // still returns false.
            PubFunction.TestEnterMethod("GetNetTranslate");

            bool hasCorpora = false;//是否匹配到了有效语料

            string sJson = string.Empty;
            List<string> msgList = new List<string>();

            try
            {
                PubFunction.TestMsg("访问wtm的Url:", sUrl);
                sJson = RequestTcat2Srv(sUrl, 5000);
                PubFunction.TestMsg("获取WTM语料返回Json:", sJson);
                // A reply that deserializes to null causes the access to c below to throw, and the
                // catch block then returns false.
                Corpora c = JsonConvert.DeserializeObject<Corpora>(sJson);

                if ((MatchSentList != null) && (c.MatchSents != null) && (c.MatchSents.Count > 0))
                {
                    // In any mode other than AllCorpora, only entries with Status 1 are kept. For
                    // example, statuses 1, 0 and 1 add two sentences and return true, while
                    // all-zero statuses add nothing and leave the result false.
                    if (SysConfig.Instance.UseUnofficial != CorporaVisitModel.AllCorpora)
                    {
                        // FindAll returns an empty list rather than null, so the Count check is
                        // what decides whether anything is added.
                        List<MatchSent> ms = c.MatchSents.FindAll(sm => sm.Status == 1);
                        if (ms != null && ms.Count > 0)
                        {
                            MatchSentList.AddRange(ms);
                            hasCorpora = true;
                        }
                    }
                    else
                    {
                        MatchSentList.AddRange(c.MatchSents);
                        hasCorpora = true;
                    }
                }

                // A reply with no term list leaves the caller's term list as it is.
                if (MatchTermList != null && c.MatchTerms != null)
                {
                    if (SysConfig.Instance.UseUnofficial != CorporaVisitModel.AllCorpora)
                    {
                        List<MatchTerm> mt = c.MatchTerms.FindAll(m => m.Status == 1);
                        if (mt != null && mt.Count > 0)
                        {
                            MatchTermList.AddRange(mt);
                        }
                    }
                    else
                    {
                        MatchTermList.AddRange(c.MatchTerms);
                    }

                    // Marks every term in the list as coming from the network, including any terms
                    // the caller had already placed in it before this call.
                    if (MatchTermList.Count > 0)
                    {
                        foreach (var item in MatchTermList)
                        {
                            item.TermFrom = TermComeFrom.Net;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Forces the result to false even when sentences were appended before the
                // exception, so the caller's list can hold entries while the method returns false.
                hasCorpora = false;

                LogHelper.WriteLog("获取WTM语料-报错", ex);
            }

            if (MatchSentList != null && MatchSentList.Count > 0)
            {
                PubFunction.TestMsg("MatchSentList:", MatchSentList);
            }
            if (MatchTermList != null && MatchTermList.Count > 0)
            {
                PubFunction.TestMsg("MatchTermList:", MatchTermList);
            }

            PubFunction.TestExitMethod("GetNetTranslate");

            return hasCorpora;
        }


        #endregion

        #region 获取辞典释义

        /// <summary>
        /// Queries the dictionary API over plain http on the configured host. The returned list is
        /// never null: it stays empty on error, on a null reply or when the reply has no meanings.
        /// </summary>
        public List<WTMmeaning> GetWTMmeaning(string srcText, string srcLanguage, string tarLanguage)
        {
            string sJson = string.Empty;
            List<WTMmeaning> wList = new List<WTMmeaning>();

            try
            {
                StringBuilder sb = new StringBuilder();
                // MiniWtmHost is used as the host part, so it must not include a scheme.
                sb.Append("http://" + SysConfig.Instance.MiniWtmHost);
                sb.Append("/api/dict_query.php?");
                sb.Append("source=" + HttpUtility.UrlEncode(srcText));
                sb.Append("&source_language_id=" + srcLanguage);
                sb.Append("&target_language_id=" + tarLanguage);
                sJson = RequestTcat2Srv(sb.ToString(), 5000);

                WTMmeaningJson wj = JsonConvert.DeserializeObject<WTMmeaningJson>(sJson);

                if (wj != null)
                {
                    if (wj.WTMmeanings != null && wj.WTMmeanings.Count > 0)
                    {
                        wList = wj.WTMmeanings;
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }

            return wList;
        }

        #endregion

        #region 获取行业信息
        /// <summary>
        /// Fetches the specialty list and sends the cached version as v. The local version and
        /// content are replaced only when the reply reports success with a non-empty list, and any
        /// error leaves the cached values as they were.
        /// </summary>
        public void GetHangyeList()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(SysConfig.Instance.Tcat2WSUrl);
                sb.Append("?do=config_getspecialty");
                sb.Append("&ak=TCLOUD");
                sb.Append("&v=" + SysConfig.Instance.HangYeVer); //缓存控制版本

                string sJson = RequestTcat2Srv(sb.ToString(), 0);
                StandAloneHangye hy = JsonConvert.DeserializeObject<StandAloneHangye>(sJson);
                if (hy != null)
                {
                    // If Specialtys is null, this check throws and the empty catch block ignores
                    // it.
                    if (hy.Specialtys.Count > 0 && hy.Result)
                    {
                        //更新本地行业版本文件
                        SysConfig.Instance.HangYeVer = hy.Version;
                        // The version is stored before the content. If SetHangyeContent throws,
                        // the new version is kept alongside the old content.
                        SysConfig.Instance.SetHangyeContent(hy.Specialtys);
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region 获取任务号

        /// <summary>
        /// WTM任务创建
        /// </summary>
        /// <param name="aDoc"></param>
        /// <returns></returns>
        public string GetTaskID_WTM(DocumentConfig aDoc)
        {
            // Creates the user project on the service and returns its task id, or an empty string
            // if the request fails or the reply has no id. The session comes from SysConfig, not
            // from the document.
            string sTaskID = "";
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(SysConfig.Instance.Tcat2WSUrl);
                sb.Append("?do=project_createuserproject");
                sb.Append("&pnm=" + HttpUtility.UrlEncode(aDoc.ProjectID));
                sb.Append("&dnm=" + HttpUtility.UrlEncode(aDoc.WordDocument.Name));
                sb.Append("&did=" + HttpUtility.UrlEncode(aDoc.OwnDocID));
                sb.Append("&tlid=" + aDoc.TarLanID.ToString());
                sb.Append("&slid=" + aDoc.SrcLanID.ToString());
                sb.Append("&spid=" + HttpUtility.UrlEncode(aDoc.HangYeID));
                sb.Append("&sess=" + HttpUtility.UrlEncode(SysConfig.Instance.WTMsessID));
                string jsonText = RequestTcat2Srv(sb.ToString(), 3000);

                StandAloneTask t = JsonConvert.DeserializeObject<StandAloneTask>(jsonText);
                if (t != null)
                {
                    // A null TaskId throws at Length, is caught, and gives the empty result.
                    if (t.TaskId.Length > 0)
                    {
                        sTaskID = t.TaskId;
                    }
                }
            }
            catch
            {
            }

            return sTaskID;
        }
        #endregion

        #region 获取Mac地址
        /*获取Mac地址*/
        public static string getHostIpName()
        {
            // Returns the MAC address of the first adapter that WMI reports as IP-enabled, in WMI
            // enumeration order, or an empty string if no adapter is enabled. The using block
            // disposes the management class even on the early return.
            using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
            {
                ManagementObjectCollection moc2 = mc.GetInstances();
                foreach (ManagementObject mo in moc2)
                {
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        return mo["MacAddress"].ToString();
                    }
                }
            }
            return "";
        }
        #endregion
    }
}
