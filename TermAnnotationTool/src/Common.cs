/*
 * Static helpers for the term annotation tool, in three groups. Key=value ini files are read into
 * TMiniDict lists, and each line is split at its first '='. A native extraction library is loaded
 * at runtime and its exports are called through delegates: WTMSetParam loads it and keeps the
 * handle in hDLL, so it must run before WTMAnalyseTerms, WTMAskIsfinish and WTMGetAnalyseResult. A
 * remote XML service is reached through GetXMLDataFromUrl, which keeps a session cookie in a
 * static field. E7Login stores a token that the group and term queries append to their URLs, and
 * E7Cancellation clears it. Most failures are swallowed and come back as null, false or an empty
 * result.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Net;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using Valdavia.Framework.Business;

namespace TermAnnotationTool {
    public class Common {
        /// <summary>
        /// Returns the user profile folder, or the temp folder when that folder does not exist.
        /// When USERPROFILE is unset, GetEnvironmentVariable returns null and
        /// Directory.Exists(null) is false, so that case also falls back to the temp path.
        /// </summary>
        public static string GetSysPath()
        {
            string sRet = System.Environment.GetEnvironmentVariable("USERPROFILE");
            if (!Directory.Exists(sRet))
            {
                sRet = Path.GetTempPath();
            }
            return sRet;
        }

        /// <summary>
        /// 通过进程名称来终止程序运行。
        /// </summary>
        public static void KillExe(string sFileName)
        {
            // ProcessName carries no ".exe" extension, so sFileName must be passed without it. The
            // comparison is exact and case-sensitive. Only the first match is killed before
            // returning, and an exception from Kill reaches the caller.
            Process[] Processes = Process.GetProcesses();
            for (int i = 0; i < Processes.Length; i++)
            {
                if (Processes[i].ProcessName == sFileName)
                {
                    Processes[i].Kill();
                    return;
                }
            }
        }

        /// <summary>
        /// 加载术语提取参数文件。
        /// </summary>
        public static List<TMiniDict> LoadHangYe() 
        {
            // Returns null when the file is missing. If reading fails partway, the catch keeps
            // whatever was added so far, so the caller gets a partial list rather than null.
            List<TMiniDict> lstHangYeDict = null;
            try
            {
                lstHangYeDict = new List<TMiniDict>();
                // sysDebugPath is joined by plain concatenation, so it must already end with a
                // directory separator.
                String sPath = SelectTermForm.Instance.sysDebugPath + "HangYe.ini";
                if (!File.Exists(sPath))
                {
                    Msg.ShowMsgBoxBySys("错误提示", "文件 HangYe.ini 没有找到！", MsgType.MsgAppErr);
                    return null;
                }

                String[] sLines = File.ReadAllLines(sPath);
                int idx = -1;
                foreach (String sLineTmp in sLines)
                {
                    // The split is at the first '=', so "A=B=C" gives key "A" and value "B=C".
                    // Lines without '=' (blank lines, headers) are skipped.
                    idx = sLineTmp.IndexOf("=");
                    if (idx == -1)
                    {
                        continue;
                    }
                    // Only the left side is passed through the language switcher for display. The
                    // right side stays raw, because it is the value later matched by code.
                    TMiniDict miniDict = new TMiniDict(MultiLanSwitchMana.GetALanguageText(sLineTmp.Substring(0, idx)), sLineTmp.Substring(idx + 1, sLineTmp.Length - idx - 1));
                    lstHangYeDict.Add(miniDict);
                }
            }
            catch
            {
            }
            return lstHangYeDict;
        }


        /// <summary>
        /// 发送参数多WTM进行术语提取。
        /// </summary>
        private static int hDLL = 0;
        /// <summary>
        /// The delegate mirrors the native SetParam export; the source path goes across as a by-ref
        /// object.
        /// </summary>
        private delegate void SetParam(ref object srcTxtFile, int SrcLangID, int TarLangID, int TermLevel);//供调用的函数的用的函数的委托
        /// <summary>
        /// Each call loads the library again and overwrites hDLL. The other three WTM methods look
        /// up their exports through this handle, so they depend on this method having run first.
        /// </summary>
        public static void WTMSetParam()
        {
            //载入动态库
            hDLL = DllLoader.LoadLibrary(
                SelectTermForm.Instance.sysDebugPath + "GetWtmTerms.dll");
            //设定匹配的委托，并且获得函数的指针
            SetParam sSetParam = (SetParam)DllLoader.GetAddress(hDLL, "SetParam",
                typeof(SetParam));

            // GetAddress yields null when the export cannot be bound; the user is told and nothing
            // is called.
            if (sSetParam == null)
            {
                MessageBox.Show("Dll函数获取失败!");
                return;
            }

            // The path is boxed into an object because the delegate takes ref object. Any value
            // the native side writes back into it is not read afterwards.
            object srcTxtFile = SelectTermForm.Instance.srcTxtPath;
            int SrcLangID = SelectTermForm.Instance._srcLanID;
            int TarLangID = SelectTermForm.Instance._tarLanID;
            int TermLevel = SelectTermForm.Instance.termLevel;
            sSetParam(ref srcTxtFile, SrcLangID, TarLangID, TermLevel);
        }

        /// <summary>
        /// 调用WTM进行术语提取。
        /// </summary>
        private delegate void AnalyseTerms();//供调用的函数的用的函数的委托
        /// <summary>
        /// The export is looked up again from hDLL on every call, so it binds to whichever library
        /// WTMSetParam loaded last.
        /// </summary>
        public static void WTMAnalyseTerms()
        {
            AnalyseTerms sAnalyseTerms = (AnalyseTerms)DllLoader.GetAddress(hDLL, "AnalyseTerms",
                typeof(AnalyseTerms));
            if (sAnalyseTerms == null)
            {
                MessageBox.Show("Dll函数获取失败!");
                return;
            }
            sAnalyseTerms();
        }

        /// <summary>
        /// 检查是否WTM进行术语提取完成。
        /// </summary>
        private delegate int AskIsfinish();//供调用的函数的用的函数的委托
        /// <summary>
        /// Bound once, on the first WTMAskIsfinish call, and reused afterwards. It therefore keeps
        /// pointing into the library that hDLL held at that first call.
        /// </summary>
        private static AskIsfinish _skIsfinish = null;
        public static int WTMAskIsfinish()
        {
            // -1 is returned when the export cannot be bound; otherwise the native return value is
            // passed through unchanged.
            int ailfinish = -1;
            if (_skIsfinish == null)
            {
                _skIsfinish = (AskIsfinish)DllLoader.GetAddress(hDLL, "AskIsfinish",
                    typeof(AskIsfinish));
                if (_skIsfinish == null)
                {
                    MessageBox.Show("Dll函数获取失败!");
                    return -1;
                }
            }
            ailfinish = _skIsfinish();
            return ailfinish;
        }

        /// <summary>
        /// 获取WTM进行术语提取的结果，一般用于WTM DLL调用模式。
        /// </summary>
        private delegate bool GetAnalyseResult(ref object TermFileName);//供调用的函数的用的函数的委托
        /// <summary>
        /// The result file name comes back through the ref argument; false means either the export
        /// was missing or the native call returned false.
        /// </summary>
        public static bool WTMGetAnalyseResult(ref object TermFileName)
        {

            GetAnalyseResult sGetAnalyseResult = (GetAnalyseResult)DllLoader.GetAddress(hDLL, "GetAnalyseResult",
                typeof(GetAnalyseResult));
            if (sGetAnalyseResult == null)
            {
                MessageBox.Show("Dll函数获取失败!");
                return false;
            }
            return sGetAnalyseResult(ref TermFileName);
        }

        /// <summary>
        /// e7登陆。
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        private static string cookie = "";
        /// <summary>
        /// Filled by a successful E7Login and appended as the t= value to the group and term
        /// queries. It is emptied at the start of E7Login and by E7Cancellation, and the cookie
        /// field above holds the session cookie that GetXMLDataFromUrl manages.
        /// </summary>
        private static string tokenID = "";
        /// <summary>
        /// Used as the cookie domain and the Referer in GetXMLDataFromUrl, not as the request URL.
        /// </summary>
        private static string server = "http://www.termservice.example";

        public static bool E7Login(string userName, string password, out string errMessage)
        {
            // Clearing the token first ensures that a failed login leaves no earlier token behind.
            tokenID = "";
            errMessage = "E7登陆失败";

            try
            {
                // User name and password are URL-escaped. A new Guid makes every login URL
                // distinct.
                XmlDocument xmlDoc = GetXMLDataFromUrl("http://www.termservice.example/api.php?temp=" + Guid.NewGuid().ToString() + "&c=1001&i=1&u=" + Uri.EscapeDataString(userName) + "&p=" + Uri.EscapeDataString(password), true);

                // SelectSingleNode("Result") on the document matches only a root element named
                // Result.
                if (xmlDoc == null || xmlDoc.SelectSingleNode("Result") == null)
                {
                    return false;
                }

                XmlNodeList nodeList = xmlDoc.SelectSingleNode("Result").ChildNodes;

                if (nodeList == null || nodeList.Count == 0)
                {
                    return false;
                }

                // Only the first Login child decides the outcome. Status "1" stores its Token; any
                // other status returns the Error attribute text. A non-element child makes the
                // cast throw, and a missing attribute throws on .Value; both are reported as the
                // exception message below.
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlElement xmlNode = (XmlElement)nodeList.Item(i);
                    if (xmlNode != null && xmlNode.Name.Equals("Login"))
                    {
                        string status = xmlNode.Attributes["Status"].Value;

                        if (status.Equals("1"))
                        {
                            tokenID = xmlNode.Attributes["Token"].Value;
                            errMessage = "";
                            return true;
                        }
                        else
                        {
                            errMessage = xmlNode.Attributes["Error"].Value;
                            return false;
                        }
                    }
                }
            }
            catch
            {
                errMessage = "E7登陆异常";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取e7分组。
        /// </summary>
        public static void GetE7Group2(string srcLanguageId, string tarLanguageId, ref TreeNode treeNodeMyCommunity, ref TreeNode treeNodeFriends)
        {
            try
            {
                CookieContainer cookieContainer = new CookieContainer();
                //向服务器发送POST数据 
                HttpWebRequest webrequest = (HttpWebRequest)
                WebRequest.Create("http://www.termservice.example/api.php");
                string strRequestData = "c=1001&i=2&l=1033&p=2052&t=TOKEN_PLACEHOLDER";
                webrequest.ContentType = "application/x-www-form-urlencoded";
                webrequest.ContentLength = strRequestData.Length;
                webrequest.Method = "POST";
                webrequest.CookieContainer = cookieContainer;
                Stream newStream = webrequest.GetRequestStream();
                StreamWriter swrite = new StreamWriter(newStream, Encoding.Default);
                swrite.Write(strRequestData);
                swrite.Close();
                newStream.Close();

                //从服务器读取HTML 
                HttpWebResponse httpResponse = (HttpWebResponse)webrequest.GetResponse();
                httpResponse.Cookies = cookieContainer.GetCookies(webrequest.RequestUri);
                WebHeaderCollection webHeader = httpResponse.Headers;

                Stream s = httpResponse.GetResponseStream();
                StreamReader sRead = new StreamReader(s, Encoding.Default);
                string strResponseData = sRead.ReadToEnd();
                sRead.Close();
                s.Close();

            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills two tree branches from the reply. The children of each Self element become groups
        /// under treeNodeMyCommunity. Each Friend element becomes a user node under
        /// treeNodeFriends, with its own child groups beneath it. Example:
        /// &lt;Result&gt;&lt;Self&gt;&lt;G GroupID="7" GroupName="A"/&gt;&lt;/Self&gt;&lt;Friend
        /// UserID="3" UserName="B"&gt;&lt;G GroupID="9"
        /// GroupName="C"/&gt;&lt;/Friend&gt;&lt;/Result&gt; puts "A" (key 7) under MyCommunity and
        /// "B" (key 3) under Friends, with "C" (key 9) as its child.
        /// </summary>
        public static void GetE7Group(string srcLanguageId, string tarLanguageId, ref TreeNode treeNodeMyCommunity, ref TreeNode treeNodeFriends)
        {
            try
            {
                // The language ids and the stored token are appended to the query as given.
                XmlDocument xmlDoc = GetXMLDataFromUrl("http://www.termservice.example/api.php?c=1001&i=2&l=" + srcLanguageId + "&p=" + tarLanguageId + "&t=" + tokenID, false);

                if (xmlDoc == null || xmlDoc.SelectSingleNode("Result") == null)
                {
                    return;
                }

                XmlNodeList nodeList = xmlDoc.SelectSingleNode("Result").ChildNodes;
                XmlNodeList childNodeList = null;
                XmlElement xmlNode = null;

                TreeNode node = null;
                TreeNode node1 = null;

                if (nodeList == null || nodeList.Count == 0)
                {
                    return;
                }

                for (int i = 0; i < nodeList.Count; i++)
                {
                    xmlNode = (XmlElement)nodeList.Item(i);
                    if (xmlNode != null && xmlNode.Name.Equals("Self"))
                    {
                        childNodeList = nodeList.Item(i).ChildNodes;
                        for (int j = 0; j < childNodeList.Count; j++)
                        {
                            xmlNode = (XmlElement)childNodeList.Item(j);
                            // The names of the inner elements are not checked; every child of Self
                            // is read as a group. The key is GroupID and the text is GroupName.
                            node = treeNodeMyCommunity.Nodes.Add(xmlNode.Attributes["GroupID"].Value, xmlNode.Attributes["GroupName"].Value, "");
                            node.ImageIndex = 1;
                            node.SelectedImageIndex = 1;
                        }
                    }
                    else if (xmlNode != null && xmlNode.Name.Equals("Friend"))
                    {
                        node = treeNodeFriends.Nodes.Add(xmlNode.Attributes["UserID"].Value, xmlNode.Attributes["UserName"].Value, "");
                        node.ImageIndex = 1;
                        node.SelectedImageIndex = 1;

                        childNodeList = nodeList.Item(i).ChildNodes;
                        for (int j = 0; j < childNodeList.Count; j++)
                        {
                            xmlNode = (XmlElement)childNodeList.Item(j);
                            node1 = node.Nodes.Add(xmlNode.Attributes["GroupID"].Value, xmlNode.Attributes["GroupName"].Value, "");
                            node1.ImageIndex = 1;
                            node1.SelectedImageIndex = 1;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Expects Result &gt; first child &gt; term elements; only the first child of Result is
        /// read. Each matching term is appended to termListMyCommunity and rowCount is raised by
        /// one. It returns false only when the reply or that structure is missing. Errors partway
        /// through are swallowed and return true, keeping the terms added so far.
        /// </summary>
        public static bool GetTermFromGroup(string groupId, string srcLanguageId, string tarLanguageId, ref ArrayList termListMyCommunity, ref int rowCount, string content)
        {
            try
            {
                XmlDocument xmlDoc = GetXMLDataFromUrl("http://www.termservice.example/api.php?c=1001&i=3&g=" + groupId + "&l=" + srcLanguageId + "&p=" + tarLanguageId + "&t=" + tokenID, false);

                if (xmlDoc == null || xmlDoc.SelectSingleNode("Result") == null)
                {
                    return false;
                }

                XmlNodeList nodeList = xmlDoc.SelectSingleNode("Result").ChildNodes;
                if (nodeList == null || nodeList.Count == 0 || nodeList[0]==null) return false;
                nodeList = nodeList[0].ChildNodes;
                XmlElement xmlNode = null;

                if (nodeList == null || nodeList.Count == 0)
                {
                    return false;
                }

                for (int i = 0; i < nodeList.Count; i++)
                {
                    xmlNode = (XmlElement)nodeList.Item(i);
                    string src = xmlNode.Attributes["Source"].Value;
                    // Keeps only terms whose Source occurs in content. With content "open the red
                    // valve", Source "valve" is kept and "pump" is skipped. An empty Source gives
                    // IndexOf 0, so it is always kept.
                    if (content.IndexOf(src) < 0)
                    {
                        continue;
                    }

                    TermRecord oneTermTmp = new TermRecord();
                    oneTermTmp.src = src;
                    oneTermTmp.tar = xmlNode.Attributes["Target"].Value;
                    // A non-numeric TermID throws FormatException here, which ends the loop
                    // through the catch.
                    oneTermTmp.id = Convert.ToInt32(xmlNode.Attributes["TermID"].Value);
                    oneTermTmp.IsTerm = true;
                    oneTermTmp.useful = true;
                    oneTermTmp.isNew = true;

                    //if not visible, not continue
                    if (SelectTermForm.Instance.isClose) return true;
                    // The isClose check above runs before each add, so closing the form stops the
                    // loop, keeps the terms gathered so far and still returns true.
                    termListMyCommunity.Add(oneTermTmp);
                    rowCount++;
                }
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// E7注销。
        /// </summary>
        /// <returns></returns>
        public static bool E7Cancellation()
        {
            // The token is cleared before the request, so it is gone even when logout fails.
            tokenID = "";
            try
            {
                XmlDocument xmlDoc = GetXMLDataFromUrl("http://www.termservice.example/api.php?c=1001&i=5", false);

                if (xmlDoc == null)
                {
                    return false;
                }

                XmlNode xmlNode = xmlDoc.SelectSingleNode("Result");

                // Here a reply with a Result root counts as failure. Only a parsed reply without
                // it clears the session cookie and returns true.
                if (xmlNode != null)
                {
                    return false;
                }
                else
                {
                    cookie = "";
                    tokenID = "";
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lazily filled by LoadLanguage on first lookup and never cleared. If SupportLan.ini is
        /// missing, it stays empty, so every later lookup retries the load and shows the message
        /// again.
        /// </summary>
        private static ArrayList _LanIDList = new ArrayList();
        /// <summary>
        /// A reverse lookup: finds the display text whose value equals sID. The loop does not stop
        /// at a match, so the last matching line wins; for "A=5" then "B=5", the id "5" returns
        /// "B". With no match the result is "".
        /// </summary>
        public static String GetLanTextFromID(String sID)
        {
            String sLanText = "";
            try
            {
                if (_LanIDList == null || _LanIDList.Count == 0)
                {
                    LoadLanguage();
                }

                foreach(TMiniDict dict in _LanIDList)
                {
                    if(dict.Value == sID)
                       sLanText = dict.Key;                
                }

            }
            catch
            {
            }
            return sLanText;
        }

        /// <summary>
        /// Parses the same way as LoadHangYe, appending to the shared cache. If reading fails
        /// partway, the entries already added stay cached and count as a loaded list.
        /// </summary>
        private static void LoadLanguage()
        {
            try
            {
                String sPath = SelectTermForm.Instance.sysDebugPath + "SupportLan.ini";
                if (!File.Exists(sPath))
                {
                    Msg.ShowMsgBoxBySys("错误提示", "文件 SupportLan.ini 没有找到！", MsgType.MsgAppErr);
                    return;
                }

                String[] sLines = File.ReadAllLines(sPath);
                int idx = -1; 
                foreach (String sLineTmp in sLines)
                {
                    idx = sLineTmp.IndexOf("=");
                    if (idx == -1) //not contain "="
                    {
                        continue;
                    }
                    TMiniDict MiniDictTmp = new TMiniDict(MultiLanSwitchMana.GetALanguageText(sLineTmp.Substring(0, idx)), sLineTmp.Substring(idx + 1, sLineTmp.Length - idx - 1));
                    _LanIDList.Add(MiniDictTmp);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the whole file with StreamReader's default UTF-8 decoding, which honours a byte
        /// order mark. A missing or unreadable file returns "", the same as an empty file.
        /// </summary>
        public static string GetTextFromFile(string filePath)
        {
            string outString = "";
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(filePath);
                outString = sr.ReadToEnd();
            }
            catch (Exception)
            {
                outString = "";
            }
            finally
            {
                if (sr != null)
                {
                    try
                    {
                        sr.Close();
                    }
                    catch
                    {
                    }
                }
            }
            return outString;
        }

        /// <summary>
        /// Sends a bodiless request and parses the reply as XML. Any failure returns null,
        /// including a WebException from GetResponse, a cookie parse error and malformed XML. The
        /// stream and response are closed in finally, and errors from those closes are ignored.
        /// </summary>
        public static XmlDocument GetXMLDataFromUrl(String url, bool checkData)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream responseStream = null;
            XmlDocument xmlDoc = null;

            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);

                if (cookie.Length > 0)
                {
                    CookieContainer cookieContainer = new CookieContainer();
                    // SetCookies parses the stored header text for the server URI; malformed text
                    // throws CookieException, which ends in the catch.
                    cookieContainer.SetCookies(new Uri(server), cookie);
                    request.CookieContainer = cookieContainer;
                }

                request.ContentType = "application/x-www-form-urlencoded";
                request.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*";
                request.Referer = server;
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; Maxthon; .NET CLR 1.1.4322)";
                request.Method = "Post";

                response = (HttpWebResponse)request.GetResponse();
                request.Timeout = 5000;
                if (cookie.Length == 0)
                {
                    // Headers.Get returns null when the header is absent, hence the ?? "". Several
                    // Set-Cookie headers come back comma-joined, a form SetCookies accepts. The
                    // nested call runs only once, because cookie is no longer empty when it
                    // starts; its result is not used.
                    cookie = response.Headers.Get("Set-Cookie") ?? "";
                    if (cookie.Length > 0)
                        GetXMLDataFromUrl(url, checkData);
                }

                responseStream = response.GetResponseStream();

                if (responseStream == null)
                    return null;

                int intCount = 0;
                byte[] checkText = new byte[1];

                string strText;

                // Skips leading spaces, CR and LF one byte at a time. A reply made only of those
                // bytes, or an empty reply, returns null.
                while (true)
                {
                    intCount = responseStream.Read(checkText, 0, 1);

                    if (intCount <= 0)
                        return null;

                    // A single byte is decoded on its own; a multi-byte lead byte decodes to a
                    // replacement character, which differs from the three whitespace strings and
                    // so ends the loop.
                    strText = Encoding.UTF8.GetString(checkText);
                    if (!strText.Equals(" ") && !strText.Equals("\r") && !strText.Equals("\n")) break;
                }

                byte[] buffer = new byte[1024];

                MemoryStream memStream = new MemoryStream();
                // The first non-whitespace byte was already consumed by the scan, so it is written
                // back before the rest of the stream is copied.
                memStream.Write(checkText, 0, 1);

                while (true)
                {
                    intCount = responseStream.Read(buffer, 0, buffer.Length);

                    if (intCount <= 0)
                        break;

                    memStream.Write(buffer, 0, intCount);
                }

                memStream.Flush();
                // Writing left the position at the end; rewinding lets Load read from the first
                // byte.
                memStream.Position = 0;

                xmlDoc = new XmlDocument();
                xmlDoc.Load(memStream);
            }
            catch
            {
                return null;
            }
            finally
            {
                if (responseStream != null)
                {
                    try
                    {
                        responseStream.Close();
                    }
                    catch
                    {
                    }
                }

                if (response != null)
                {
                    try
                    {
                        response.Close();
                    }
                    catch
                    {
                    }
                }
            }
            return xmlDoc;
        }
    }
}
