/*
 * Sends query-string requests as POST calls to a standalone corpus server, decodes each GB2312
 * text reply and maps the JSON with Newtonsoft.Json onto session, task, specialty and match
 * objects. LoginToWTM builds the login URL, gets a token through GetSessionId and RequestTcat2Srv,
 * and stores the session and user on the shared DocumentConfig. GetVisitWtmUrl and GetTaskIDWTM
 * later read those values back, so a login has to come first. SysConfig.Instance supplies the
 * network flag and the cached specialty version. Sentence lookups go through GetVisitWtmUrl, then
 * GetNetTranslate, then RequestTcat2Srv.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Has no instance fields, so every instance behaves the same. Lasting state lives on
    /// DocumentConfig and SysConfig.Instance. The constructor is public, so callers can create
    /// their own instances alongside the shared one, as LoginToWTM does.
    /// </summary>
    public class CorporaVisitorByStandAloneForTY
    {
        /// <summary>
        /// Backing field for Instance. It stays null until Instance is first read.
        /// </summary>
        private static CorporaVisitorByStandAloneForTY _instance;
        public CorporaVisitorByStandAloneForTY()
        {
        }
        public static CorporaVisitorByStandAloneForTY Instance
        {
            get
            {
                // The shared instance is created on the first read and returned unchanged on every
                // later read.
                if (_instance == null)
                {
                    _instance = new CorporaVisitorByStandAloneForTY();
                }

                return _instance;
            }
        }

        /// <summary>
        /// 请求前先判断当前Url或者域名能不能访问
        /// </summary>
        public string RequestTcat2Srv(string sUrl, ActionType actionType)
        {
            HttpWebRequest webRequest = null;
            HttpWebResponse webResponse = null;
            StreamReader sr = null;

            string retStr = string.Empty;
            try
            {
                // Reachability comes from the cached SysConfig flag, not from probing sUrl. A
                // false flag throws, so execution only reaches the request block when the flag was
                // true.
                bool bIsPing = true;

                #region 判断能否访问目标网站

                try
                {
                    bIsPing = SysConfig.Instance.IsConnectedNet;
                    if (bIsPing == false)
                    {
                        throw new Exception("网络不通！");
                    }
                }
                catch (Exception ex)
                {
                    // Every exception from the flag check propagates to the caller. Nothing is
                    // swallowed here.
                    throw ex;
                }

                #endregion

                if (bIsPing)
                {
                    webRequest = (HttpWebRequest)WebRequest.Create(sUrl);
                    // A null Proxy makes HttpWebRequest connect directly and ignore any system
                    // proxy setting.
                    webRequest.Proxy = null;
                    // The POST carries no body, so every parameter must already be in the query
                    // string of sUrl.
                    webRequest.Method = "POST";
                    // Corpus match lookups get 10000 ms. Every other action type gets 5000 ms.
                    if (actionType == ActionType.GetWTMCorpora)
                    {//以提高速度
                        webRequest.Timeout = 10 * 1000;
                    }
                    else
                    {
                        webRequest.Timeout = 5 * 1000;
                    }
                    // GetResponse throws WebException on a timeout or on an error status. That
                    // exception goes to the caller through the catch blocks below.
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                    var datastream = webResponse.GetResponseStream();
                    // The body is always decoded as GB2312, whatever charset the server declares.
                    sr = new System.IO.StreamReader(datastream, System.Text.Encoding.GetEncoding("GB2312"));
                    retStr = sr.ReadToEnd();//将流转换成字符串
                }
            }
            catch (WebException wex)
            {
                throw wex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success and on failure alike. It closes the reader first, then the
                // response, so the connection is released.
                if (sr != null) sr.Close();
                if (webResponse != null) webResponse.Close();
            }
            // Login URLs carry the user and password values, so for GetSessionID only a fixed
            // marker is logged in place of the URL.
            string logUrl = actionType == ActionType.GetSessionID ? "(login)" : sUrl;
            PubFunction.TestMsg("请求Url：" + logUrl + " \n 返回Json：" + retStr);
            return retStr;
        }

        /// <summary>
        /// Same flow as the overload above, but with a fixed 5000 ms timeout, and the full URL is
        /// always logged.
        /// </summary>
        public string RequestTcat2Srv(string sUrl)
        {
            HttpWebRequest webRequest = null;
            HttpWebResponse webResponse = null;
            StreamReader sr = null;

            string retStr = string.Empty;
            try
            {
                bool bIsPing = true;

                #region 判断能否访问目标网站

                try
                {
                    bIsPing = SysConfig.Instance.IsConnectedNet;
                    if (bIsPing == false)
                    {
                        throw new Exception("网络不通！");
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                #endregion

                if (bIsPing)
                {
                    webRequest = (HttpWebRequest)WebRequest.Create(sUrl);
                    webRequest.Proxy = null;
                    webRequest.Method = "POST";
                    webRequest.Timeout = 5 * 1000;
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                    var datastream = webResponse.GetResponseStream();
                    sr = new System.IO.StreamReader(datastream, System.Text.Encoding.GetEncoding("GB2312"));
                    retStr = sr.ReadToEnd();//将流转换成字符串
                }
            }
            catch (WebException wex)
            {
                throw wex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sr != null) sr.Close();
                if (webResponse != null) webResponse.Close();
            }
            PubFunction.TestMsg("请求Url：" + sUrl + " \n 返回Json：" + retStr);
            return retStr;
        }

        /// <summary>
        /// 构造文正草那棵访问路径 do=sentence_match
        /// </summary>
        public string GetVisitWtmUrl(string src, DocumentConfig aDoc)
        {
            // Fallback used when the document config has no user type set.
            string userType = "tr";
            StringBuilder url = new StringBuilder();
            url.Append(aDoc.StandAloneSrvHostUrl);//服务器路径
            // Adds a separator slash so the query starts after the host path. A host path without
            // a trailing slash gets one added before "?do=".
            if (!aDoc.StandAloneSrvHostUrl.EndsWith("/"))
            {
                url.Append("/");
            }
            url.Append("?do=sentence_match");
            // The session comes from the last login. If no login happened, an empty sess value is
            // sent.
            url.Append("&sess=" + aDoc.SessionID);//单机库登录访问路径
            // The values are joined without escaping, so the user name and language ids must be
            // URL-safe. Source language 1 and target language 2 give "ProjectID_<name>_1_2".
            url.Append("&pid=" + "ProjectID_" + BusinessHelper.GetUserNameFromUserId(aDoc.UserID) + "_" + aDoc.SrcLanID + "_" + aDoc.TarLanID);
            url.Append("&tid=" + aDoc.TaskID);//上传文档 那棵访问路径
            // Only the source text is escaped. A null source becomes an empty s parameter.
            url.Append("&s=" + Uri.EscapeDataString(src ?? string.Empty));//原文
            url.Append("&mcid=0"); //用户库id(从0开始(自备)
            url.Append("&mtid=0"); //术语库id
            url.Append("&mmid=0"); //记忆库id
            url.Append("&nms=1"); //输出记忆结果条数
            url.Append("&nmt=1"); //输出聚焦结果条数
            url.Append("&cnt=0"); //是否含客户术语
            url.Append("&cnr=0"); //是否为客户记忆打标签
            url.Append("&mmr=70");
            if (!string.IsNullOrEmpty(aDoc.UserType))
            {
                // Normalised before sending, so " RW " becomes "rw".
                userType = aDoc.UserType.Trim().ToLower();
            }
            url.Append("&usertype=" + userType);//tr or rw
            return url.ToString();
        }

        /// <summary>
        /// srv is copied verbatim and followed by "&amp;u=", so it must already hold the path and
        /// the start of a query. Null user or password values become empty parameters.
        /// </summary>
        public string GetVisitSessionIdUrl(string srv, string user, string pwd)
        {
            StringBuilder url = new StringBuilder();
            url.AppendFormat("{0}&u={1}&p={2}", srv, Uri.EscapeDataString(user ?? string.Empty), Uri.EscapeDataString(pwd ?? string.Empty));
            return url.ToString();
        }

        /// <summary>
        /// Returns the token or an empty string. The catch-all below means callers never see an
        /// exception from here.
        /// </summary>
        public string GetSessionId(string srv, string user, string pwd)
        {
            PubFunction.TestEnterMethod("TY,GetSessionId");
            string returnString = string.Empty;
            try
            {
                // An empty server string skips the request, and the result stays empty.
                if (srv != "")
                {
                    string requestUrlString = GetVisitSessionIdUrl(srv, user, pwd);
                    PubFunction.TestMsg("登录：" + srv + " user=" + user);
                    string reponse = RequestTcat2Srv(requestUrlString, ActionType.GetSessionID);
                    // If the reply maps to null, reading Result throws. The catch below turns that
                    // into an empty result.
                    StandAloneSession standAloneSession = Newtonsoft.Json.JsonConvert.DeserializeObject<StandAloneSession>(reponse);
                    if (standAloneSession.Result)
                    {
                        returnString = standAloneSession.Token;
                    }
                    else//不正确返回信息
                    {
                        // On failure the same reply is parsed again as an error object, only to
                        // log its message. The return value stays empty.
                        StandAloneVisitError standAloneError = Newtonsoft.Json.JsonConvert.DeserializeObject<StandAloneVisitError>(reponse);
                        if (standAloneError != null)
                        {
                            PubFunction.TestMsg("TY GetSessionId,error =" + standAloneError.Error);
                            returnString = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
                returnString = string.Empty;
            }
            // Logs only whether a token arrived, never the token itself.
            PubFunction.TestMsg("sessionId:" + (string.IsNullOrEmpty(returnString) ? "(none)" : "(received)"));
            PubFunction.TestExitMethod("TY,GetSessionId");
            return returnString;
        }


        #region 登陆获取sessionId

        /// <summary>
        /// Returns true only when a non-empty session token was received. As a side effect it sets
        /// SessionID, StandAloneUser and UserID on the add-in's DocumentConfig.
        /// </summary>
        public bool LoginToWTM(string host, string user, string pwd, out string sessID)
        {
            PubFunction.TestEnterMethod("TY,LoginToWTM");
            DocumentConfig aDoc = Globals.ThisAddIn.DocumentConfig;
            int nRet = 0;
            sessID = string.Empty;
            // A separate instance is used for the login. It holds no state, so the result matches
            // calling GetSessionId on this instance.
            CorporaVisitorByStandAloneForTY aDocSession = new CorporaVisitorByStandAloneForTY();
            string strSubFix = aDoc.StandAloneLoginSrvUrl;
            // Plain concatenation: the configured login suffix must supply the query start,
            // because GetVisitSessionIdUrl only appends "&u=...&p=...".
            string strLoginUrl = host + strSubFix;
            try
            {
                string sessionId = aDocSession.GetSessionId(strLoginUrl, user, pwd);//单机库登录
                sessID = sessionId;
                // Assigned even when empty, so a failed login clears any earlier session used by
                // later URLs.
                aDoc.SessionID = sessionId;//设置sessionId（更新构造访问单机库的路径）
                aDoc.StandAloneUser = user; //设置用户名

                // An empty token means the login failed. UserID is cleared so the document is no
                // longer tied to a user.
                if (string.IsNullOrEmpty(sessID))//登录失败 
                {
                    aDoc.UserID = "";
                    nRet = 0;
                }
                else
                {
                    aDoc.UserID = user; //设置该文档要操作的用户（非常关键）
                    nRet = 1;
                }
            }
            catch (Exception ex)
            {
                // Any exception during login also clears UserID and reports failure instead of
                // propagating.
                aDoc.UserID = "";
                nRet = 0;
                PubFunction.TestMsg(ex);
            }
            PubFunction.TestExitMethod("TY,LoginToWTM");
            return nRet == 1;
        }
        #endregion


        /// <summary>
        /// Creates a server project for the current document using the stored session. Returns the
        /// task id, or an empty string on any failure.
        /// </summary>
        public string GetTaskIDWTM(DocumentConfig aDoc)
        {
            PubFunction.TestEnterMethod("TY,GetTaskIDWTM");
            string taskID = string.Empty;
            try
            {
                StringBuilder url = new StringBuilder();
                // Unlike GetVisitWtmUrl, no slash is added after the host URL here.
                url.Append(aDoc.StandAloneSrvHostUrl); //构造路径
                url.Append("?do=project_createuserproject");
                url.Append("&pnm=" + Uri.EscapeDataString(aDoc.ProjectID ?? string.Empty));
                url.Append("&dnm=" + Uri.EscapeDataString(aDoc.CurDocName ?? string.Empty));
                url.Append("&did=" + Uri.EscapeDataString(aDoc.OwnDocID ?? string.Empty));
                // Language ids are appended without escaping. The name, document and specialty
                // values above are escaped, and null becomes empty.
                url.Append("&tlid=" + aDoc.TarLanID);
                url.Append("&slid=" + aDoc.SrcLanID);
                url.Append("&spid=" + Uri.EscapeDataString(aDoc.HangYeID ?? string.Empty));
                url.Append("&sess=" + Uri.EscapeDataString(aDoc.SessionID ?? string.Empty));//最关键的
                PubFunction.TestMsg("创建项目：" + url.ToString());
                string reponse = RequestTcat2Srv(url.ToString(), ActionType.GetTaskID);//获取该文档对应上传库库后的任务id
                StandAloneTask standAloneTask = Newtonsoft.Json.JsonConvert.DeserializeObject<StandAloneTask>(reponse);
                // A reply without a task id counts as failure and leaves taskID empty.
                if (standAloneTask != null && !string.IsNullOrEmpty(standAloneTask.TaskId))//结果返回正确
                {
                    taskID = standAloneTask.TaskId;
                }
                PubFunction.TestMsg("taskId:" + taskID);
                // Sits inside the try, so the exit trace is skipped when an exception is caught.
                PubFunction.TestExitMethod("TY,GetTaskIDWTM");
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }

            return taskID;
        }

        /// <summary>
        /// Fetches the specialty list, passing the cached version so the server can decide whether
        /// to resend the list. On error it returns an empty list.
        /// </summary>
        public List<Specialty> GetHangyeList()
        {
            PubFunction.TestEnterMethod("TY,GetHangyeList");
            List<Specialty> tSpecialtysList = new List<Specialty>();
            try
            {
                DocumentConfig aDoc = Globals.ThisAddIn.DocumentConfig;
                StringBuilder url = new StringBuilder();
                url.Append(aDoc.StandAloneSrvHostUrl); //构造路径
                url.Append("?do=config_getspecialty");
                url.Append("&ak=YOUR_APP_KEY");
                url.Append("&v=" + SysConfig.Instance.HangYeVer);//缓存的行业版本；服务器返回行业时，如果此参数为-1，则服务器直接不返回行业信息（不发送文本行业信息）
                PubFunction.TestMsg("获取体育项目列表：" + url.ToString());

                string reponse = RequestTcat2Srv(url.ToString(), ActionType.GetIndustryList);//"GetSpeciality"
                StandAloneHangye standAloneHangye = Newtonsoft.Json.JsonConvert.DeserializeObject<StandAloneHangye>(reponse);
                if (standAloneHangye != null && standAloneHangye.Result)//结果反回正确
                {
                    // The server's list replaces the empty default. If the reply reports success
                    // but has no list, null is returned.
                    tSpecialtysList = standAloneHangye.Specialtys;
                    if (standAloneHangye.Specialtys != null && standAloneHangye.Specialtys.Count > 0)
                    {
                        // The cached version advances only when a non-empty list arrived. An empty
                        // reply keeps the old version.
                        SysConfig.Instance.HangYeVer = standAloneHangye.Version;
                    }
                }
                // Logs the count whenever a list came back, even when Result was false.
                if (standAloneHangye != null && standAloneHangye.Specialtys != null)
                {
                    PubFunction.TestMsg("体育项目数量：" + standAloneHangye.Specialtys.Count);
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            PubFunction.TestExitMethod("TY,GetHangyeList");
            return tSpecialtysList;
        }


        //（获取匹配句、匹配术语） 
        public bool GetNetTranslate(string sUrl, ref List<StandAloneMatchSentTY> MatchSentList, ref List<StandAloneMatchTermTY> MatchTermList)
        {
            // Appends results to the caller's lists instead of replacing them. It returns true
            // whenever the request and parse succeed, even if the reply holds no matches.
            PubFunction.TestEnterMethod("单机连公共库,GetNetTranslate");
            bool ret = false;
            string reponse = string.Empty;
            try
            {
                // Uses the corpus action type, so this request gets the 10000 ms timeout.
                reponse = RequestTcat2Srv(sUrl, ActionType.GetWTMCorpora);
                PubFunction.TestMsg(string.Format("访问:{0},获取到json字符串{1}", sUrl, reponse));
                StandAloneCorporaTY standAloneMatches = Newtonsoft.Json.JsonConvert.DeserializeObject<StandAloneCorporaTY>(reponse);
                if (standAloneMatches != null && standAloneMatches.MatchSents != null)
                {
                    MatchSentList.AddRange(standAloneMatches.MatchSents);
                }
                if (standAloneMatches != null && standAloneMatches.MatchTerms != null)
                {
                    MatchTermList.AddRange(standAloneMatches.MatchTerms);
                }
                ret = true;
                PubFunction.TestMsg("MatchSentList:", MatchSentList);
                PubFunction.TestMsg("MatchTermList:", MatchTermList);
            }
            catch (Exception ex)
            {
                // Network and parse errors end here, so callers get false instead of an exception.
                ret = false;
                PubFunction.TestMsg(ex);
            }
            PubFunction.TestExitMethod("单机连公共库,GetNetTranslate");
            return ret;
        }
        /// <summary>
        /// 从网络获取最佳匹配结果(公共库)
        /// </summary>
        public TransRecord GetBestMatchFromNetCorpus(DocumentConfig aDoc, TransRecord aRecord)
        {
            // Updates aRecord in place and returns the same object. The record stays unchanged
            // unless the first sentence match has a non-empty target.
            PubFunction.TestEnterMethod("GetBestMatchFromNetCorpus");
            List<StandAloneMatchSentTY> MatchSentList = new List<StandAloneMatchSentTY>();
            List<StandAloneMatchTermTY> MatchTermList = new List<StandAloneMatchTermTY>();
            try
            {
                string requestUrl = GetVisitWtmUrl(aRecord.Source, aDoc);
                PubFunction.TestMsg(string.Format("原文：{0}，获取WtmUrl：{1}", aRecord.Source, requestUrl));
                bool ret = GetNetTranslate(requestUrl, ref MatchSentList, ref MatchTermList);
                // Only the first sentence match is used. An empty list or an empty first target
                // leaves the record as it was.
                if (ret && MatchSentList != null && MatchSentList.Count > 0 && !string.IsNullOrEmpty(MatchSentList[0].Target))
                {
                    aRecord.Target = MatchSentList[0].Target;
                    aRecord.UserName = MatchSentList[0].Username;
                    // The match's add time is passed through CommonHelper.ConvertIntDateTime and
                    // stored as text.
                    aRecord.AddTime = CommonHelper.ConvertIntDateTime(MatchSentList[0].Addtime).ToString();
                    aRecord.MatchRate = MatchSentList[0].MatchRate;
                    aRecord.Status = MatchSentList[0].Status;
                    // Marks the record as filled from a same-sentence match.
                    aRecord.CorporaAccessType = CorporaAccessType.Orignal;
                    aRecord.MatchType = TUseTranslate.SameSentence;
                }
            }
            catch (Exception ex)
            {
                // GetNetTranslate already catches request failures, so this mostly sees
                // URL-building errors, such as a null host URL in aDoc.
                throw ex;
            }
            ExcelHelper.LogTransRecord("TransRecord:", aRecord);

            PubFunction.TestExitMethod("GetBestMatchFromNetCorpus");
            return aRecord;
        }

        /// <summary>
        /// 访问任一单机库 取得匹配句
        /// </summary>
        /// <param name="Source">取匹配原文</param>
        public List<StandAloneMatchSentTY> GetMatchsFromNetCorpus(string Source, DocumentConfig aDoc)
        {
            // Returns every sentence match for Source, or an empty list when the lookup fails.
            // Term matches are collected but only logged.
            PubFunction.TestEnterMethod("TY,GetMatchsFromNetCorpus");
            List<StandAloneMatchSentTY> result = new List<StandAloneMatchSentTY>();
            List<StandAloneMatchSentTY> MatchSentList = new List<StandAloneMatchSentTY>();
            List<StandAloneMatchTermTY> MatchTermList = new List<StandAloneMatchTermTY>();
            try
            {
                string requestUrl = GetVisitWtmUrl(Source, aDoc);//获取构造访问单机库的路径
                PubFunction.TestMsg("获取匹配句：" + requestUrl);
                bool retStatus = GetNetTranslate(requestUrl, ref MatchSentList, ref MatchTermList);
                if (retStatus)
                {
                    // The result is the same list object as MatchSentList, not a copy.
                    result = MatchSentList;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Logs both lists even after a failed lookup, when they may be empty.
            PubFunction.TestMsg("matchSents 数量：" + result.Count);
            PubFunction.LogStandAloneMatchSentTY("matchSents:", MatchSentList);
            PubFunction.LogStandAloneMatchTermTY("matchTerms:", MatchTermList);
            PubFunction.TestExitMethod("TY,GetMatchsFromNetCorpus");
            return result;
        }
    }
}
