/*
 * Routes translation-memory, term-base and machine-translation lookups for the Word add-in through
 * one shared singleton. It also stores per-document settings, either as Word custom properties or
 * in a hidden sidecar .ini file. InitWithConfig must run first: it creates the four static engine
 * objects, opens the local sentence database, gives the term engine its project info and picks the
 * machine engine. GetTransLateEx then tries the online WTM service, then the local corpus, then
 * machine translation. The AppendSentence overloads and SentRecUsingByTLX write confirmed pairs
 * back, choosing identity fields by team-work or WTM connection state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Web;
using System.Text.RegularExpressions;
using Word = Microsoft.Office.Interop.Word;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Newtonsoft.Json;
using Valdavia.Framework.Core;
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Singleton service reached only through Instance. The engine fields are static and _DocConfig
    /// belongs to the single object, so all callers share the same engines and the configuration
    /// that was assigned most recently.
    /// </summary>
    public class Translate
    {
        /// <summary>
        /// Private so that _Instance stays the only object and no caller can hold a second one with
        /// its own _DocConfig.
        /// </summary>
        private Translate()
        {
        }

        public static Translate Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Created by the static initializer on first use of the type, so Instance never returns
        /// null.
        /// </summary>
        private static Translate _Instance = new Translate();

        /// <summary>
        /// Shared engine objects that stay null until InitWithConfig creates them; a method here
        /// that calls one of them before that raises NullReferenceException.
        /// </summary>
        public static MatchSentence myMatchSent;
        public static WattUnicode myWattUnicode;
        public static NetWord myNetWord;
        public static NetSentence myNetSentence;

        /// <summary>
        /// Created once for the life of the process and handed out by TransRgRec. Every caller
        /// receives the same record object, so a change made through one reference is seen through
        /// all of them.
        /// </summary>
        private static TTranRangeRec myTranRgRec = new TTranRangeRec();

        /// <summary>
        /// Holds the configuration last assigned by InitWithConfig, GetTransLateEx, the
        /// AppendSentence overloads, AddTerm or PutTermsToArrList. GetMachineTrans reads its
        /// language IDs from here rather than from its own parameter, so its result depends on
        /// which of those ran last.
        /// </summary>
        private DocumentConfig  _DocConfig;

        #region public Boolean AddZhiYi(string src, string tar)
        /// <summary>
        /// Reads project, document and user IDs from the active window's configuration and passes
        /// them with the pair to the shared WattUnicode engine. Returns false when there is no
        /// configuration or when the engine call throws; otherwise returns the engine's own result.
        /// </summary>
        public Boolean AddZhiYi(string src, string tar)
        {
            DocumentConfig aDocConfig = Globals.ThisAddIn.GetWorkConfig();
            if (aDocConfig == null)
            {
                return false;
            }
            string ProjectID = aDocConfig.ProjectID;
            string DocID = aDocConfig.OwnDocID;
            string UserID = aDocConfig.UserID;
            bool retBool = true;
            try
            {
                retBool = myWattUnicode.AddZhiYi(src, tar, ProjectID, DocID, UserID);
            }
            catch {
                retBool = false;
            }

            return retBool;
        }

        #endregion

        /// <summary>
        /// 获取本地VIP语料库中与搜索词完全匹配的
        /// </summary>
        public string GetLocalCorpusExamples(string sWord)
        {
            // SearchWordInSentence fills this string through its ref argument, limited to
            // SysConfig.Instance.MaxResult results. A failed search or an exception is only
            // logged, and the still-empty string is returned, so callers must handle an empty ID
            // list.
            string sIDList = string.Empty;
            try
            {

                bool searchState = myMatchSent.SearchWordInSentence(SysConfig.Instance.MaxResult, sWord, ref sIDList);
                if (!searchState)
                {
                    PubFunction.TestMsg("未查询到本地库中的例句Ids");
                }
            }
            catch (Exception e)
            {
                PubFunction.TestMsg(e);
            }
            return sIDList;
        }

        /// <summary>
        /// 获取本地语料库中带有搜索词的句对
        /// </summary>
        public List<SentenceExample> GetLocalExample(string sWord)
        {
            try
            {
                // Turns the ID list from GetLocalCorpusExamples into sentence pairs by querying
                // the SQLite file Data\wstdb.db3 under the work path directly. Each row becomes
                // one SentenceExample holding the decoded source and target.
                List<SentenceExample> listSentExample = new List<SentenceExample>();
                SQLiteHelperCls sqlhelp = new SQLiteHelperCls();
                // Goes through the singleton Instance, which is this same object, so the shared
                // engines and configuration apply.
                string ids = Translate.Instance.GetLocalCorpusExamples(sWord);
                // The pattern accepts only digits, commas, whitespace and hyphens, so only such a
                // list reaches the IN clause built below. For example "12, 57,903" passes, while a
                // list with letters or quotes returns the empty list at once.
                if (ids != null && !Regex.IsMatch(ids, @"^[0-9,\s\-]*$"))
                {
                    return listSentExample;
                }
                string strSql = "select Src,Tar from sentence where LSID in (" + ids + ")";
                string dbPath = System.IO.Path.Combine(PubFunction.WorkPath(), "Data\\" + "wstdb.db3");

                string connectionString = "Data Source=" + dbPath;
                //使用指定的连接字符串
                sqlhelp.connectionString = connectionString;
                //执行sql语句  
                System.Data.SQLite.SQLiteDataReader reader = sqlhelp.ExecuteReader(strSql);
                string vSrc = string.Empty, vTar = string.Empty;
                while (reader.Read())
                {
                    SentenceExample obj = new SentenceExample();
                    // Src and Tar are read as byte arrays and decoded as UTF-8. A column holding
                    // another type makes the cast throw, and the catch below rethrows that
                    // exception to the caller.
                    vSrc = Encoding.UTF8.GetString((byte[])reader["Src"]);
                    vTar = Encoding.UTF8.GetString((byte[])reader["Tar"]);
                    obj.Src = vSrc;
                    obj.Tar = vTar;
                    listSentExample.Add(obj);
                }

                // Closes the reader once all rows are read. An exception thrown earlier skips this
                // step and leaves through the catch, which rethrows it.
                if (!reader.IsClosed)
                {
                    reader.Close();
                }
                return listSentExample;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Prepares the engines for a document and must run before the lookup and append methods.
        /// It creates each missing engine, takes the passed configuration or falls back to the
        /// active window's, and starts the sync engine for team work. It then opens the local
        /// sentence and index databases, gives language and project IDs to the term engine and sets
        /// the machine engine. Every exception is swallowed, so a failure part-way leaves the later
        /// steps undone without any signal to the caller.
        /// </summary>
        public void InitWithConfig(DocumentConfig aDocConfig)
        {
            try
            {
                // The paths below are formed by plain concatenation, so this value needs a
                // trailing directory separator for them to land inside the work folder.
                string workPath = PubFunction.WorkPath();
                //工作目录
                if (myMatchSent == null)
                {
                    myMatchSent = new MatchSentence();
                }
                if (myWattUnicode == null)
                {
                    myWattUnicode = new WattUnicode();
                }
                if (myNetWord == null)
                {
                    myNetWord = new NetWord();
                }
                if (myNetSentence == null)
                {
                    myNetSentence = new NetSentence();
                }

                // A passed configuration wins. With none, the active window's configuration is
                // used; if that is also null, the method returns after creating the engines,
                // leaving the databases unopened and the machine engine unset.
                if (aDocConfig != null)
                {
                    _DocConfig = aDocConfig;
                }
                else
                {
                    //获取当前活动窗口的配置对象
                    _DocConfig = Globals.ThisAddIn.GetWorkConfig();
                    if (_DocConfig == null)
                    {
                        return;
                    }
                }

                if (_DocConfig.IsTeamWork == 1)
                {
                    //启动协作
                    string syncParam = workPath + "~SyncEngineParams.ini";
                    // Team work writes the project, a document ID, the user, user type TR and the
                    // language pair into ~SyncEngineParams.ini under the work path. It then starts
                    // NewSyncEngine.exe with that file's path as its argument.
                    IniFile aIni = new IniFile(syncParam);
                    aIni.IniWriteValue("WATTSyncEngineParams", "ProjectID", _DocConfig.XMID);
                    //生成DocID
                    Guid newGuid = Guid.NewGuid();
                    string strGuid = newGuid.ToString();
                    // The same new GUID is written as both DocID and OwnDocID, and a fresh one is
                    // generated on every call, so each initialisation hands the sync engine a
                    // different document ID.
                    aIni.IniWriteValue("WATTSyncEngineParams", "DocID", strGuid);
                    aIni.IniWriteValue("WATTSyncEngineParams", "OwnDocID", strGuid);
                    aIni.IniWriteValue("WATTSyncEngineParams", "UserID", SysConfig.Instance.UserName);
                    aIni.IniWriteValue("WATTSyncEngineParams", "UserType", "TR");
                    aIni.IniWriteValue("WATTSyncEngineParams", "SrcLanguageID", _DocConfig.SrcLanID.ToString());
                    aIni.IniWriteValue("WATTSyncEngineParams", "TarLanguageID", _DocConfig.TarLanID.ToString());

                    string syncExe = workPath + "NewSyncEngine.exe";

                    PubFunction.ShellExec(syncExe, syncParam);
                }
                else
                {
                    // Outside team work the project ID is forced to this fixed value.
                    // AppendSentence and AddTerm send XMID as the project when not connected, so
                    // all local records share this project.
                    _DocConfig.XMID = "TCAT_Single_Project";
                }

                string sqlite3Path = workPath + "sqlite3.dll";
                string dbPath = workPath + @"data\wstdb.db3";
                string indexPath = workPath + @"data\wstdb.idx.db3";

                // Opens the sentence database and its index file through the given sqlite3.dll.
                // The SetInfo call after it passes empty strings and only the language pair.
                myMatchSent.OpenDB(sqlite3Path, dbPath, indexPath);

                myMatchSent.SetInfo("", "", "", _DocConfig.SrcLanID, _DocConfig.TarLanID);

                // The same variable is reused for the term engine's data file wstdb.dat.
                // SetPrjInfo receives it with the work path, language pair and ProjectID; the
                // empty strings and final 0 are passed as they stand.
                dbPath = workPath + @"data\wstdb.dat";
                myWattUnicode.SetPrjInfo(workPath,
                    dbPath, _DocConfig.SrcLanID, _DocConfig.TarLanID,
                    _DocConfig.ProjectID, "", "", "", "", 0);


                // 机译引擎设置
                MatchinTranslate.Instance.SourceLanguageId = _DocConfig.SrcLanID;
                MatchinTranslate.Instance.TargetLanguageId = _DocConfig.TarLanID;
                // Maps MachineEngineNo 1 to 4 onto the engine list. Any other number leaves the
                // engine in place from a previous call or its default.
                switch (_DocConfig.MachineEngineNo)
                {
                    case 1:
                        MatchinTranslate.Instance.TranslationEngine = TranslationEngineList.Baidu;
                        break;
                    case 2:
                        MatchinTranslate.Instance.TranslationEngine = TranslationEngineList.S_DIC;
                        break;
                    case 3:
                        MatchinTranslate.Instance.TranslationEngine = TranslationEngineList.O_DIC;
                        break;
                    case 4:
                        MatchinTranslate.Instance.TranslationEngine = TranslationEngineList.B_DIC;
                        break;
                }
            }
            catch
            {

            }



        }


        /// <summary>
        /// 返回引擎记录的对象
        /// </summary>
        public TTranRangeRec TransRgRec
        {
            get
            {
                return myTranRgRec;
            }
        }
        /// <summary>
        /// 全文清除书签
        /// </summary>
        /// <param name="bms"></param>
        /// <returns></returns>
        public List<Word.Bookmark> ClearBookMark4NotTcat(ref Word.Bookmarks bms)
        {
            // Walks every bookmark and deletes those whose names contain neither myBookMark_Src
            // nor myBookMark_Tar anywhere, returning the pair bookmarks it kept. Any exception
            // ends the walk and returns only the bookmarks gathered up to that point.
            List<Word.Bookmark> tcatBookMarks = new List<Word.Bookmark>();
            try
            {

                foreach (Word.Bookmark bk in bms)
                {
                    if (bk.Name.IndexOf("myBookMark_Src") <= -1 && bk.Name.IndexOf("myBookMark_Tar") <= -1)
                    {
                        bk.Delete();
                    }
                    else
                    {
                        tcatBookMarks.Add(bk);
                    }
                }
            }
            catch { }

            return tcatBookMarks;
        }

        /// <summary>
        /// 通过原文书签名找对应的译文书签名
        /// </summary>
        /// <param name="SrcBk"></param>
        /// <returns></returns>
        private string SrcBk2TarBkName(Word.Bookmark SrcBk)
        {
            // Swaps the fixed 14-character prefix, so a source bookmark named myBookMark_Src37
            // yields myBookMark_Tar37. The prefix itself is not checked: any name of 14 or more
            // characters gets its first 14 replaced, and a shorter name makes Substring throw.
            string name;
            name = SrcBk.Name;
            int q1 = "myBookMark_Src".Length;
            int q2 = name.Length;
            name = "myBookMark_Tar" + name.Substring(q1, q2 - q1);
            return name;
        }
        /// <summary>
        /// 通过原文书签名找对应的译文书签名
        /// </summary>
        /// <param name="SrcBkName"></param>
        /// <returns></returns>
        private string SrcBkName2TarBkName(string SrcBkName)
        {
            // Same prefix swap as SrcBk2TarBkName, but starting from the name string, for callers
            // without a Bookmark object.
            string name;
            int q1 = "myBookMark_Src".Length;
            int q2 = SrcBkName.Length;
            name = "myBookMark_Tar" + SrcBkName.Substring(q1, q2 - q1);
            return name;
        }

        /// <summary>
        /// 设置侧边栏的搜索文本
        /// </summary>
        /// <param name="searchText"></param>
        public void SetLeftPnlSearchText(string searchText)
        {
            // Fetches the current left sidebar from the add-in, passing null, and hands it the
            // text to show in its search box.
            SidebarControl aPnlCtl = Globals.ThisAddIn.GetCurrentLeftPnl(null);
            aPnlCtl.SetSearchText(searchText);
        }

        /// <summary>
        /// 获取本地翻译语言
        /// </summary>
        /// <param name="SrcText"></param>
        /// <param name="aDocConfig"></param>
        /// <returns></returns>
        public TTransInfo GetLocalTransLate(string SrcText, DocumentConfig aDocConfig)
        {
            // Local-only counterpart of GetTransLateEx: it skips the online WTM service and
            // machine translation, and it does not store the configuration in _DocConfig. The
            // result starts as utgNo with rate 0 and changes only when the local corpus returns a
            // match.
            TTransInfo aTransInfo = new TTransInfo(true);

            //数字 正则表达式
            Regex nr = new Regex(@"(\d+\.)+(\d+)*|\d+|\(\d+\)\.?|\([a-z]\)|\uff08\d+\uff09");
            // Finds the first numbering-like token in the trimmed text. When that token is the
            // whole text, as for "3.1.2", "(4)", "(b)" or digits in full-width parentheses, the
            // segment counts as pure numbering and no lookup is made. For "Step 3" the match is
            // only "3", so lookup goes ahead.
            Match m = nr.Match(SrcText.Trim());
            string str = m.Groups[0].ToString();

            aTransInfo.TarType = TUseTranslate.utgNo;
            aTransInfo.MatchRate = 0.0;

            if (str != SrcText.Trim())
            {
                //先查询本地语料数据库
                ArrayList localSentList = GetLocalMatchSentTrans(SrcText.Trim(), aDocConfig);
                if (localSentList != null && localSentList.Count > 0)
                {
                    MatchSentRecordForUser localRecord = (MatchSentRecordForUser)localSentList[0];
                    aTransInfo.TarText = Helper.HtmlDecode(localRecord.tar);
                    aTransInfo.TarType = TUseTranslate.utgLocalCorpora;
                    // Only the first entry fills the result. Its rate is scaled by 100 and
                    // floored, so 0.876 becomes 87. The full list is still attached for callers
                    // that show alternatives.
                    aTransInfo.MatchRate = Math.Floor(localRecord.machRate * 100);
                    aTransInfo.locationSentsArrayList = localSentList;
                }

                // Caps the percentage so a stored rate above 1.0 never shows above 100.
                if (aTransInfo.MatchRate > 100.0)
                {
                    aTransInfo.MatchRate = 100;
                }
            }

            return aTransInfo;
        }

        /// <summary>
        /// 获取SrcText翻译句对
        /// </summary>
        /// <param name="SrcText">输入参数,带翻译字符串</param>
        /// <param name="aDocConfig">输入参数,文档配置</param>
        /// <returns></returns>
        public TTransInfo GetTransLateEx(string SrcText, DocumentConfig aDocConfig)
        {
            // Runs the full lookup for one segment. Pure numbering returns empty at once.
            // Otherwise the online WTM service is asked first when team work or IsUseWTM is on,
            // then the local corpus when nothing came back online, then machine translation if the
            // configuration allows it. Any exception is logged and the partly filled result is
            // returned instead of thrown.
            PubFunction.TestEnterMethod("GetTransLateEx");
            TTransInfo aTransInfo = new TTransInfo(true);
            try
            {
                // Stores the configuration in the shared field. GetMachineTrans, reached further
                // down, reads its language pair from _DocConfig and so depends on this assignment.
                _DocConfig = aDocConfig;

                //数字 正则表达式
                Regex nr = new Regex(@"(\d+\.)+(\d+)*|\d+|\(\d+\)\.?|\([a-z]\)|\uff08\d+\uff09");
                Match m = nr.Match(SrcText.Trim());
                string str = m.Groups[0].ToString();

                if (str == SrcText.Trim())
                {
                    aTransInfo.TarText = "";
                    aTransInfo.TarType = TUseTranslate.utgNo;
                    aTransInfo.MatchRate = 0.0;
                    return aTransInfo;
                }

                bool isMatchForTrans = false;

                //联网查询WTM 先查询服务器
                if (_DocConfig.TeamWorkBool || SysConfig.Instance.IsUseWTM)
                {
                    CorporaVisitor corpVisitor = new CorporaVisitor();
                    List<MatchSent> listSent = new List<MatchSent>();
                    List<MatchTerm> listTerm = new List<MatchTerm>();
                    string wtmUrl = string.Empty;
                    // Team-work documents use their own service URL and session ID; otherwise the
                    // global settings are used. GetWTMTranslate makes this same choice.
                    if (_DocConfig.TeamWorkBool)
                    {
                        wtmUrl = corpVisitor.GetWTMUrlForCollaborative(SrcText, _DocConfig, _DocConfig.Tcat2WSUrl, _DocConfig.SessionID);
                    }
                    else
                    {
                        wtmUrl = corpVisitor.GetWTMUrlForCollaborative(SrcText, _DocConfig, SysConfig.Instance.Tcat2WSUrl, SysConfig.Instance.WTMsessID);
                    }

                    LogHelper.WriteLog("获取WTM语料url:" + wtmUrl);
                    isMatchForTrans = corpVisitor.GetNetTranslate(wtmUrl, ref listSent, ref listTerm);//isMatchForTrans 后续判断是否获取网络资源，若获取，则不在查找本地语料
                    // Online terms are kept even when no sentence came back, so a segment can
                    // leave here with WTM terms and a translation from the local corpus or the
                    // machine engine.
                    if (listTerm != null && listTerm.Count > 0)
                    {
                        aTransInfo.matchTerms = listTerm;
                    }

                    // The list contents override GetNetTranslate's return value: a null or empty
                    // sentence list always falls through to the local corpus.
                    if (listSent == null || listSent.Count == 0)
                    {
                        //没有结果
                        isMatchForTrans = false;
                    }
                    else
                    {
                        // The first online sentence supplies the target and its metadata. Its rate
                        // is used as returned, unlike the local path, which scales a fraction by
                        // 100; the cap at the end still limits it to 100.
                        aTransInfo.TarText = listSent[0].Target;
                        aTransInfo.TarType = TUseTranslate.utgWTM;
                        aTransInfo.MatchRate = listSent[0].MatchRate;
                        aTransInfo.matchSents = listSent;

                        // Addtime is converted by Helper.ConvertIntDateTime before being stored as
                        // text, and modify starts at 0 for a freshly fetched WTM match.
                        aTransInfo.addTime = Helper.ConvertIntDateTime(listSent[0].Addtime).ToString();
                        aTransInfo.addUser = listSent[0].Username;
                        aTransInfo.auditStatus = listSent[0].AuditStatus;
                        aTransInfo.tmtype = listSent[0].Tmtype;
                        aTransInfo.modify = 0;
                        PubFunction.TestMsg("aTransInfo.tmtype:" + aTransInfo.tmtype);
                        PubFunction.TestMsg("aTransInfo.modify:" + aTransInfo.modify);
                    }
                }

                if (!isMatchForTrans)
                {
                    //没有获取到线上结果，则继续查询本地

                    //先查询本地语料数据库
                    ArrayList localSentList = GetLocalMatchSentTrans(SrcText.Trim(), _DocConfig);
                    // The local fallback follows the same rules as GetLocalTransLate: it takes the
                    // first entry and scales its rate, so 0.92 becomes 92, and a hit stops the
                    // cascade here.
                    if (localSentList != null && localSentList.Count > 0)
                    {
                        MatchSentRecordForUser localRecord = (MatchSentRecordForUser)localSentList[0];
                        aTransInfo.TarText = Helper.HtmlDecode(localRecord.tar);
                        aTransInfo.TarType = TUseTranslate.utgLocalCorpora;
                        aTransInfo.MatchRate = Math.Floor(localRecord.machRate * 100);
                        aTransInfo.locationSentsArrayList = localSentList;//本地语料

                        isMatchForTrans = true;
                    }
                }
                //线上和本地均没有结果时，按设置使用机器翻译
                if (!isMatchForTrans && _DocConfig.UseTranslate == TUseTranslate.utgMachine)
                {
                    // Machine translation runs only when UseTranslate is utgMachine and either the
                    // document's IsStopAutoTrans or the global AllowAutoTransUseMachine equals 1.
                    // Both flags are compared with 1 exactly.
                    if (_DocConfig.IsStopAutoTrans == 1 || SysConfig.Instance.AllowAutoTransUseMachine == 1)
                    {
                        //调用机器翻译接口
                        aTransInfo.TarText = GetMachineTrans(SrcText, _DocConfig);
                        // An empty or null machine result still counts as a match of type
                        // utgMachine with rate 0, so the reset below does not turn it back into
                        // utgNo.
                        if (aTransInfo.TarText == null || aTransInfo.TarText.Length == 0)
                        {
                            aTransInfo.TarText = "";
                        }
                        aTransInfo.TarType = TUseTranslate.utgMachine;
                        aTransInfo.MatchRate = 0;
                        isMatchForTrans = true;
                    }
                }
                // Reached when no step matched, including when the machine step was skipped. The
                // target, type and rate are reset, but any WTM terms attached earlier stay on the
                // result.
                if (!isMatchForTrans)
                {
                    aTransInfo.TarText = "";
                    aTransInfo.TarType = TUseTranslate.utgNo;
                    aTransInfo.MatchRate = 0;
                }

                if (aTransInfo.MatchRate > 100)
                {
                    aTransInfo.MatchRate = 100;
                }
            }
            catch (Exception e)
            {
                PubFunction.TestMsg(e);
            }
            PubFunction.TestExitMethod("GetTransLateEx");
            return aTransInfo;
        }

        /// <summary>
        /// 在语言对区域中显示 当前句子翻译的 原文和译文
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="tarText"></param>
        public void SetPnlLanInfo(string srcText, string tarText)
        {
            // Shows the source and target of the current pair in the language-pair area of the
            // current left sidebar.
            SidebarControl aPnlCtl = Globals.ThisAddIn.GetCurrentLeftPnl(null);
            aPnlCtl.SetLanInfo(srcText, tarText);
        }

        /// <summary>
        /// 清除范围内的源文本，用于程序改换为翻译文本后的
        /// </summary>
        public void ClearSourceText()
        {
            // Removes the translation bookmarks from the active document. A name starting with
            // myBookMark_Src goes to WordOptFunc.DeleteSrcBk, one starting with myBookMark_Tar is
            // simply deleted, and all others are left alone. A failure on one bookmark is
            // swallowed so the walk continues, and the completion message is shown even if some
            // deletions failed.
            Word.Bookmarks bms = Globals.ThisAddIn.Application.ActiveDocument.Bookmarks;
            //遍历所有书签，找到合适的书签后就应用
            try
            {
                foreach (Word.Bookmark bk in bms)
                {
                    string bkstr = bk.Name;
                    try
                    {
                        if (bkstr.IndexOf("myBookMark_Src") == 0)
                        {
                            WordOptFunc.DeleteSrcBk("", bk, ref bms);
                        }
                        else if (bkstr.IndexOf("myBookMark_Tar") == 0)
                        {
                            bk.Delete();
                        }
                    }
                    catch { }
                }
            }
            catch { }
            Msg.ShowMsgBoxBySys("系统提示", MultiLanSwitchMana.GetALanguageText("清除原文完毕") + "!", MsgType.mtInfo, false);
        }

        /// <summary>
        /// 翻译质量检查，当前返回空字符串
        /// </summary>
        /// <param name="SrcText"></param>
        /// <param name="TarText"></param>
        /// <returns></returns>
        public string CheckError(string SrcText, string TarText)
        {
            return "";
        }
        /// <summary>
        /// 追加句对的方法
        /// </summary>
        /// <param name="SrcText"></param>
        /// <param name="TarText"></param>
        /// <param name="docConfig"></param>
        public void AppendSentence(string SrcText, string TarText, DocumentConfig docConfig)
        {
            // Cleans both texts, packs them with identity and language IDs into a MatchSentRec and
            // appends it to the local sentence store, with LSID and SSID set to 0. A null
            // configuration falls back to Globals.ThisAddIn.DocumentConfig, and the result is also
            // stored in the shared _DocConfig field. This overload sets neither TMType nor Modify.
            PubFunction.TestEnterMethod("AppendSentence");
            _DocConfig = docConfig;
            if (_DocConfig == null)
            {
                _DocConfig = Globals.ThisAddIn.DocumentConfig;        
            }
            // 去掉一些特殊字符
            SrcText = PubFunction.GetClearupString(SrcText);
            TarText = PubFunction.GetClearupString(TarText);
            MatchSentRec msr = new MatchSentRec();

            msr.LSID = 0;
            msr.SSID = 0;
            // With team work or a live WTM connection, the record carries the document's
            // ProjectID, OwnDocID and UserID. Otherwise it carries XMID, an empty document ID and
            // the global user name. GetCurrentUserName and AddTerm follow the same rule.
            if (_DocConfig.TeamWorkBool || SysConfig.Instance.IsConnectedWTM)
            {
                msr.ProjectID = myMatchSent.CodeBytes(_DocConfig.ProjectID, 128);
                msr.DocID = myMatchSent.CodeBytes(_DocConfig.OwnDocID, 256);
                msr.UserID = myMatchSent.CodeBytes(_DocConfig.UserID, 128);
            }
            else
            {
                msr.ProjectID = myMatchSent.CodeBytes(_DocConfig.XMID, 128);
                msr.DocID = myMatchSent.CodeBytes("", 256);
                msr.UserID = myMatchSent.CodeBytes(SysConfig.Instance.UserName, 128);
            }
            // CodeBytes packs each value into a byte field of the given size: 128 for project and
            // user, 256 for the document and 4096 for each text.
            msr.Src = myMatchSent.CodeBytes(SrcText, 4096);
            msr.Tar = myMatchSent.CodeBytes(TarText, 4096);
            msr.SrcLangID = _DocConfig.SrcLanID;
            msr.TarLangID = _DocConfig.TarLanID;
            myMatchSent.AppendSentence(msr);
            PubFunction.TestExitMethod("AppendSentence");
        }

        /// <summary>
        /// Same as the three-argument overload, but it also stores the caller's modify value and TM
        /// type unchanged, the type in a 32-byte field.
        /// </summary>
        public void AppendSentence(string SrcText, string TarText, DocumentConfig docConfig, int modify, string tmType)
        {
            PubFunction.TestEnterMethod("AppendSentence");
            _DocConfig = docConfig;
            if (_DocConfig == null)
            {
                _DocConfig = Globals.ThisAddIn.DocumentConfig;
            }
            // 去掉一些特殊字符
            SrcText = PubFunction.GetClearupString(SrcText);
            TarText = PubFunction.GetClearupString(TarText);
            MatchSentRec msr = new MatchSentRec();

            msr.LSID = 0;
            msr.SSID = 0;
            if (_DocConfig.TeamWorkBool || SysConfig.Instance.IsConnectedWTM)
            {
                msr.ProjectID = myMatchSent.CodeBytes(_DocConfig.ProjectID, 128);
                msr.DocID = myMatchSent.CodeBytes(_DocConfig.OwnDocID, 256);
                msr.UserID = myMatchSent.CodeBytes(_DocConfig.UserID, 128);
            }
            else
            {
                msr.ProjectID = myMatchSent.CodeBytes(_DocConfig.XMID, 128);
                msr.DocID = myMatchSent.CodeBytes("", 256);
                msr.UserID = myMatchSent.CodeBytes(SysConfig.Instance.UserName, 128);
            }
            msr.Src = myMatchSent.CodeBytes(SrcText, 4096);
            msr.Tar = myMatchSent.CodeBytes(TarText, 4096);
            msr.SrcLangID = _DocConfig.SrcLanID;
            msr.TarLangID = _DocConfig.TarLanID;
            msr.Modify = modify;
            msr.TMType = myMatchSent.CodeBytes(tmType, 32);
            PubFunction.TestMsg(string.Format("modify:{0},tmtype:{1}", modify, tmType));
            myMatchSent.AppendSentence(msr);
            PubFunction.TestExitMethod("AppendSentence");
        }


        /// <summary>
        /// Overload for when the TM type must be worked out. SentRecUsingByTLX sets TMType and
        /// Modify, and the record is stored locally. With team work or a WTM connection, the
        /// cleaned pair is also sent online through CorporaVisitor.CallSentenceAdd with the
        /// caller's raw tmtype and bTransed.
        /// </summary>
        public void AppendSentence(string SrcText, string TarText, DocumentConfig docConfig, bool bModify, int bTransed, string tmtype,string tmUserName)
        {
            PubFunction.TestEnterMethod("AppendSentence");
            _DocConfig = docConfig;
            if (_DocConfig == null)
            {
                _DocConfig = Globals.ThisAddIn.DocumentConfig;
            }
            // 去掉一些特殊字符
            PubFunction.TestMsg(string.Format("SrcText:{0},TarText:{1}", SrcText, TarText));
            SrcText = PubFunction.GetClearupString(SrcText);
            TarText = PubFunction.GetClearupString(TarText);
            MatchSentRec msr = new MatchSentRec();

            msr.LSID = 0;
            msr.SSID = 0;
            if (_DocConfig.TeamWorkBool || SysConfig.Instance.IsConnectedWTM)
            {
                msr.ProjectID = myMatchSent.CodeBytes(_DocConfig.ProjectID, 128);
                msr.DocID = myMatchSent.CodeBytes(_DocConfig.OwnDocID, 256);
                msr.UserID = myMatchSent.CodeBytes(_DocConfig.UserID, 128);
            }
            else
            {
                msr.ProjectID = myMatchSent.CodeBytes(_DocConfig.XMID, 128);
                msr.DocID = myMatchSent.CodeBytes("", 256);
                msr.UserID = myMatchSent.CodeBytes(SysConfig.Instance.UserName, 128);
            }
            msr.Src = myMatchSent.CodeBytes(SrcText, 4096);
            msr.Tar = myMatchSent.CodeBytes(TarText, 4096);
            msr.SrcLangID = _DocConfig.SrcLanID;
            msr.TarLangID = _DocConfig.TarLanID;
            msr = SentRecUsingByTLX(msr, _DocConfig, TarText, bModify, bTransed, tmtype, tmUserName);
            myMatchSent.AppendSentence(msr);
            if (_DocConfig.TeamWorkBool || SysConfig.Instance.IsConnectedWTM)
            {
                new CorporaVisitor().CallSentenceAdd(_DocConfig, SrcText, TarText, tmtype, bTransed);
            }
            PubFunction.TestExitMethod("AppendSentence");
        }

        /// <summary>
        /// Derives the TM type stored with a pair and copies bTransed into Modify. Exceptions are
        /// logged, and the record is returned with whatever was set before the failure.
        /// </summary>
        public MatchSentRec SentRecUsingByTLX(MatchSentRec aSentRec, DocumentConfig docConfig, string tarText, bool bModify, int bTransed, string tmaType, string tmaUserName)
        {
            PubFunction.TestEnterMethod("SentRecUsingByTLX");
            try
            {
                string tmType = "";
                string tmtype = tmaType;
                string currentUserName = GetCurrentUserName(docConfig);
                PubFunction.TestMsg("获取的tmType:" + tmtype);
                PubFunction.TestMsg("获取的当前用户:" + currentUserName);


                // A user edit always yields prjnew. Without an edit and outside team work, prjnew
                // is used only when no TM user name came with the match; a named match leaves the
                // type empty.
                if (bModify)
                {
                    tmType = "prjnew"; //用户修改的，标识为prjnew
                }
                else
                {
                    string userName = tmaUserName;
                    PubFunction.TestMsg("获取的tmUserName:" + userName);

                    // In team work, wtm or prjwtm become prjwtm, and prjother stays prjother.
                    // prjnew or prjself become prjself when the match's user equals
                    // GetCurrentUserName, and prjother when not. Any other type leaves the field
                    // empty. For example, prjnew from user A, accepted by user B, is stored as
                    // prjother.
                    if (!docConfig.TeamWorkBool)
                    {
                        if (string.IsNullOrEmpty(userName))
                        {
                            tmType = "prjnew";
                        }
                    }
                    else
                    {
                        //将WTM认定为PRJWTM
                        if (tmtype == "wtm" || tmtype == "prjwtm")
                        {
                            tmType = "prjwtm";
                        }
                        else if (tmtype == "prjnew" || tmtype == "prjself")
                        {
                            if (currentUserName == userName)
                            {
                                tmType = "prjself";
                            }
                            else
                            {
                                tmType = "prjother";
                            }
                        }
                        else if (tmtype == "prjother")
                        {
                            tmType = "prjother";
                        }
                    }



                }

                // The empty string is encoded when no rule above applied. Modify takes bTransed,
                // not bModify; bModify only steers the choice of type.
                aSentRec.TMType = myMatchSent.CodeBytes(tmType, 32);
                aSentRec.Modify = bTransed;

                try
                {
                    PubFunction.TestMsg("TMType:", tmType);
                    PubFunction.TestMsg("原文是否翻译过(Modify):", aSentRec.Modify.ToString());
                    PubFunction.TestMsg("译文是否修改过(bModify):", bModify);
                }
                catch (Exception e)
                {
                    PubFunction.TestMsg(e);
                }
                Helper.LogMatchSentRec("MatchSentRec:", aSentRec);
            }
            catch (Exception e)
            {
                PubFunction.TestMsg(e);
            }
            PubFunction.TestExitMethod("SentRecUsingByTLX");
            return aSentRec;
        }

        /// <summary>
        /// Chooses the colour for a freshly placed translation, and only the tr and pr user types
        /// get colour. A user edit gives automatic colour. For WTM types a rate of 100 gives 50%
        /// gray; for the project types it stays automatic. Below 100, and for any other type,
        /// translateE gives blue while translateD stays automatic. aTransInfo is read for its rate
        /// with both tools, so it must not be null.
        /// </summary>
        public Word.WdColor GetTransColor2(DocumentConfig docConfig, TransTool transTool, TTransInfo aTransInfo, bool bModify, string tmaType)
        {
            PubFunction.TestEnterMethod("GetTransColor");
            Word.WdColor wdColorResult = Word.WdColor.wdColorAutomatic;
            string tmType = "";
            // translateD takes the type from the caller and translateE from the lookup result. Any
            // other tool leaves it empty and, failing the tool check below, returns automatic.
            if (transTool == TransTool.translateD)
            {
                tmType = tmaType;
            }
            else if (transTool == TransTool.translateE)
            {
                tmType = aTransInfo.tmtype;
            }

            // When the document has no user type, Helper.GetUserType derives one from
            // Globals.ThisAddIn.RoleVisitorModeOfTCloud. The comparison below is made in lower
            // case.
            string userType = docConfig.UserType.ToLower();
            if (string.IsNullOrEmpty(userType))
            {
                userType = Helper.GetUserType(Globals.ThisAddIn.RoleVisitorModeOfTCloud);
            }
            //非译员不做颜色处理
            if (userType == "tr" || userType == "pr")
            {
                if (transTool == TransTool.translateD || transTool == TransTool.translateE)
                {
                    PubFunction.TestMsg("译文是否修改过(bModify):", bModify.ToString());
                    if (bModify)
                    {
                        wdColorResult = Word.WdColor.wdColorAutomatic;
                    }
                    else
                    {
                        if (tmType == "wtm" || tmType == "prjwtm")
                        {
                            if (aTransInfo.MatchRate == 100)
                            {
                                wdColorResult = Word.WdColor.wdColorGray50;
                            }
                            else if (transTool == TransTool.translateE)
                            {
                                wdColorResult = Word.WdColor.wdColorBlue;
                            }
                            else
                            {
                                wdColorResult = Word.WdColor.wdColorAutomatic;
                            }
                        }
                        else if (tmType == "prjself" || tmType == "prjother" || tmType == "prjnew")
                        {
                            if (aTransInfo.MatchRate == 100)
                            {
                                wdColorResult = Word.WdColor.wdColorAutomatic;
                            }
                            else if (transTool == TransTool.translateE)
                            {
                                wdColorResult = Word.WdColor.wdColorBlue;
                            }
                            else
                            {
                                wdColorResult = Word.WdColor.wdColorAutomatic;
                            }
                        }
                        else if (transTool == TransTool.translateE)
                        {
                            if (aTransInfo.MatchRate != 100)
                            {
                                wdColorResult = Word.WdColor.wdColorBlue;
                            }
                        }
                    }
                }
            }
            PubFunction.TestMsg("tmType:" + tmType);
            PubFunction.TestMsg("matchRate:" + aTransInfo.MatchRate);
            PubFunction.TestMsg("wdColorResult:" + wdColorResult.ToString());
            PubFunction.TestExitMethod("GetTransColor");
            return wdColorResult;

        }


        /// <summary>
        /// Simpler colour rule that ignores the match rate. For tr and pr users, an unedited WTM
        /// type gets 20% gray and everything else stays automatic. aTransInfo is read only for
        /// translateE.
        /// </summary>
        public Word.WdColor GetTransColor(DocumentConfig docConfig, TransTool transTool, TTransInfo aTransInfo, bool bModify, string tmaType)
        {
            PubFunction.TestEnterMethod("GetTransColor");
            Word.WdColor wdColorResult = Word.WdColor.wdColorAutomatic;
            string tmType = "";
            if (transTool == TransTool.translateD)
            {
                tmType = tmaType;
            }
            else if (transTool == TransTool.translateE)
            {
                tmType = aTransInfo.tmtype;
            }

            string userType = docConfig.UserType.ToLower();
            if (string.IsNullOrEmpty(userType))
            {
                userType = Helper.GetUserType(Globals.ThisAddIn.RoleVisitorModeOfTCloud);
            }
            //非译员不做颜色处理
            if (userType == "tr" || userType == "pr")
            {
                if (transTool == TransTool.translateD || transTool == TransTool.translateE)
                {
                    PubFunction.TestMsg("译文是否修改过(bModify):", bModify.ToString());
                    if (bModify)
                    {
                        wdColorResult = Word.WdColor.wdColorAutomatic;
                    }
                    else
                    {
                        if (tmType == "wtm" || tmType == "prjwtm")
                        {
                            wdColorResult = Word.WdColor.wdColorGray20;
                        }
                        else if (tmType == "prjself" || tmType == "prjother" || tmType == "prjnew")
                        {
                            wdColorResult = Word.WdColor.wdColorAutomatic;

                        }
                    }
                }
            }
            PubFunction.TestMsg("tmType:" + tmType);
            PubFunction.TestMsg("wdColorResult:" + wdColorResult.ToString());
            PubFunction.TestExitMethod("GetTransColor");
            return wdColorResult;

        }

        /// <summary>
        /// 判断当前是否修改标志位
        /// </summary>
        /// <returns></returns>
        public bool IsModified()
        {
            // Reports whether the selection lies inside a paired source and target bookmark, as
            // found by WordOptFunc.GetTransBookMarkFromARange; both must be present for true. If
            // reading the selection range throws, the cursor moves to the start of the document
            // and the range is read again, so a call can move the user's cursor.
            Word.Selection aSelection = Globals.ThisAddIn.WSelection;
            Word.Range aRange = null;
            try
            {
                aRange = aSelection.Range;
                aRange = aRange.Duplicate;
            }
            catch
            {
                object theStoryUnit = Word.WdUnits.wdStory;
                object theHomeMoveType = Word.WdMovementType.wdMove;
                Globals.ThisAddIn.WSelection.HomeKey(ref theStoryUnit, ref theHomeMoveType);
                aRange = aSelection.Range;
                aRange = aRange.Duplicate;
            }
            Word.Bookmark SrcBk = null;
            Word.Bookmark TarBk = null;
            WordOptFunc.GetTransBookMarkFromARange(aRange, out SrcBk, out TarBk);
            if (SrcBk != null && TarBk != null)
                return true;
            return false;
        }

        /// <summary>
        /// Takes the TM type of the sentence shown in the matching window. No window, no current
        /// sentence, an empty type or prjunknow all give prjnew. The result is trimmed and
        /// lower-cased, so WTM comes back as wtm.
        /// </summary>
        public string GetTmtype()
        {
            string tmtype = "prjnew";
            if (FrmMatchingSent.Instance != null)
            {
                if (FrmMatchingSent.Instance.CurrentSentenceContrast != null)
                {
                    tmtype = FrmMatchingSent.Instance.CurrentSentenceContrast.MatchSent.Tmtype;
                    if (string.IsNullOrEmpty(tmtype))
                    {
                        tmtype = "prjnew";
                    }
                    else if (tmtype == "prjunknow")
                    {
                        tmtype = "prjnew";
                    }
                }
            }
            return tmtype.Trim().ToLower();
        }

        /// <summary>
        /// Returns the user name of the current match in the matching window, or an empty string
        /// when there is no window or no current sentence.
        /// </summary>
        public string GetTmUserName()
        {
            if (FrmMatchingSent.Instance != null)
            {
                if (FrmMatchingSent.Instance.CurrentSentenceContrast != null)
                {
                    return FrmMatchingSent.Instance.CurrentSentenceContrast.MatchSent.Username;
                }
            }
            return "";
        }

        /// <summary>
        /// Gives the identity compared with a match's user: the document's UserID with team work or
        /// a WTM connection, otherwise the global user name. This is the same rule the
        /// AppendSentence overloads use for the stored UserID.
        /// </summary>
        public string GetCurrentUserName(DocumentConfig docConfig)
        {
            if (docConfig.TeamWorkBool || SysConfig.Instance.IsConnectedWTM)
            {
                return docConfig.UserID;
            }
            else
            {
                return SysConfig.Instance.UserName;
            }
        }


        /// <summary>
        /// Asks the engine factory to translate with the globally selected engine. The language
        /// pair comes from the shared _DocConfig, not from docConfig, so _DocConfig must already be
        /// set, as GetTransLateEx does before calling.
        /// </summary>
        public string GetMachineTrans(string Srctext, DocumentConfig docConfig)
        {
            string tarStrMT = MTEngine_Factory.Instance.TranslateBy(SysConfig.Instance.MachineTranslation,
                                                               this._DocConfig.SrcLanID,
                                                               this._DocConfig.TarLanID,
                                                               Srctext);
            return tarStrMT;
        }


        /// <summary>
        /// 添加含有专业信息的词条
        /// </summary>
        /// <param name="sSrc">原词条</param>
        /// <param name="sTar">目标词</param>
        /// <param name="Speciality">专业信息</param>
        /// <returns></returns>
        public bool AddTerm(string sSrc, string sTar, string Speciality)
        {
            // Reloads the shared _DocConfig from the active window and returns false when there is
            // none. The project and user sent follow the AppendSentence rule: ProjectID and UserID
            // when connected, otherwise XMID and the global user name.
            _DocConfig = Globals.ThisAddIn.GetWorkConfig();
            if (_DocConfig == null)
            {
                return false;
            }
            if (_DocConfig.TeamWorkBool || SysConfig.Instance.IsConnectedWTM)
            {
                return myWattUnicode.AddTerm(sSrc, sTar, Speciality, _DocConfig.ProjectID, _DocConfig.UserID);
            }
            else
            {
                return myWattUnicode.AddTerm(sSrc, sTar, Speciality, _DocConfig.XMID, SysConfig.Instance.UserName);
            }
        }

        /// <summary>
        /// The engine writes the split result into a string through ref, and the method places it
        /// in a StringList through its Text property.
        /// </summary>
        public StringList WrapSentencePos(string src)
        {
            StringList res = new StringList();
            string res2 = "";
            myWattUnicode.WrapSentencePos(src, ref res2);
            res.Text = res2;
            return res;
        }

        /// <summary>
        /// Splits the engine's result on CRLF and keeps empty entries, so a result ending in CRLF
        /// gives a final empty element.
        /// </summary>
        public string[] SplitSentence(string src)
        {
            string res = "";
            myWattUnicode.WrapSentence(src, ref res);
            return Regex.Split(res, "\r\n");
        }

        /// <summary>
        /// 断句函数 返回字符串数组
        /// 添加了去除字符串两端空白字符（包括制表符、空格）
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public string[] SplitSentence2(string src)
        {
            // Trims the input first, then runs a multiline regex that removes whitespace matched
            // at line starts and ends. Empty entries are dropped when splitting on CRLF, unlike in
            // SplitSentence.
            string res = "";
            myWattUnicode.WrapSentence(src.Trim(), ref res);
            String aaa = System.Text.RegularExpressions.Regex.Replace(res, "^\\s*|\\s*$", "",
                System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);
            string[] splits = aaa.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            return splits;
        }
        /// <summary>
        /// Calls Uninstall on the shared static engine, which affects every user of Translate. The
        /// field keeps its object, so InitWithConfig does not create a new one.
        /// </summary>
        public void UninstallWattObj()
        {
            myWattUnicode.Uninstall();
        }

        /// <summary>
        /// 获取语料库中的匹配句对
        /// </summary>
        /// <param name="SrcText">原文字符串</param>
        /// <param name="aDocConfig">配置参数</param>
        /// <returns></returns>
        public ArrayList GetLocalMatchSentTrans(string SrcText, DocumentConfig aDocConfig)
        {
            // Asks the local store for matches using the configuration's MatchRate and the
            // constant 5. Each hit is then read by index into a MatchSentRecordForUser with UTF-8
            // decoded text and the raw rate. A failing search returns an empty list; errors while
            // reading entries are not caught.
            PubFunction.TestEnterMethod("GetLocalMatchSentTrans");
            ArrayList myArr = new ArrayList();
            int iCount = 0;
            MatchSentRec aRec = new MatchSentRec();
            try
            {
                iCount = myMatchSent.GetMatchSentence(SrcText, aDocConfig.MatchRate, 5);

            }
            catch (Exception e)
            {
                PubFunction.TestMsg("获取匹配句失败", e);
                return myArr;
            }
            PubFunction.TestMsg(string.Format("获取匹配句{0}条", iCount));
            if (iCount > 0)
            {
                for (int i = 0; i < iCount; i++)
                {
                    //获取匹配句对
                    myMatchSent.GetSentArrByIndexEx(i, ref aRec);
                    // aRec is reused for every index, and each entry takes decoded strings out of
                    // it, so later reads do not change the text of earlier entries.
                    MatchSentRecordForUser aData = new MatchSentRecordForUser();
                    aData.src = StrFunction.UTF8BytesToStr(aRec.Src);
                    aData.tar = StrFunction.UTF8BytesToStr(aRec.Tar);
                    aData.machRate = aRec.MatchRate;
                    myArr.Add(aData);
                }
            }
            PubFunction.TestExitMethod("GetLocalMatchSentTrans");
            return myArr;
        }

        /// <summary>
        /// Fills the two lists passed by ref from the online WTM service. It uses the document's
        /// URL and session for team work and the global ones otherwise, and discards the success
        /// flag from GetNetTranslate.
        /// </summary>
        public void GetWTMTranslate(string source, DocumentConfig aDocConfig, ref List<MatchTerm> matchTerms, ref List<MatchSent> listMatchSents)
        {
            CorporaVisitor corpVisitor = new CorporaVisitor();

            string wtmUrl = string.Empty;
            if (aDocConfig.TeamWorkBool)
            {
                wtmUrl = corpVisitor.GetWTMUrlForCollaborative(source, aDocConfig, aDocConfig.Tcat2WSUrl, aDocConfig.SessionID);
            }
            else
            {
                wtmUrl = corpVisitor.GetWTMUrlForCollaborative(source, aDocConfig, SysConfig.Instance.Tcat2WSUrl, SysConfig.Instance.WTMsessID);
            }

            //线上查询
            corpVisitor.GetNetTranslate(wtmUrl, ref listMatchSents, ref matchTerms);
        }


        /// <summary>
        /// Gathers terms into a dictionary keyed by Source|Target, local terms first, so each pair
        /// appears once and the first one seen wins. Local terms need AuditTag unless UseUnofficial
        /// is 1, while online terms are added without that filter. Speciality names are then filled
        /// in from HangYeDict by SpecilatyId.
        /// </summary>
        public List<MatchTerm> GetAllTerm(string SrcText, DocumentConfig aDocConfig)
        {
            Dictionary<string, MatchTerm> allTerm = new Dictionary<string, MatchTerm>();
            string dictionaryStr = "";
            myWattUnicode.GetTerms(SrcText, ref dictionaryStr);
            if (dictionaryStr.Length > 0)
            {
                LocalTerm localTerm = JsonConvert.DeserializeObject<LocalTerm>(dictionaryStr);
                if (localTerm.Terms != null)
                {
                    foreach (MatchTerm mt in localTerm.Terms)
                    {
                        // Example: local cat|gato and online cat|gato keep only the local object,
                        // while online cat|felino is added as a second entry.
                        string ttt = mt.Source + "|" + mt.Target;
                        if (SysConfig.Instance.UseUnofficial == 1)
                        {
                            if (!allTerm.ContainsKey(ttt))
                            {
                                allTerm.Add(ttt, mt);
                            }
                        }
                        else
                        {
                            if (mt.AuditTag)
                            {
                                if (!allTerm.ContainsKey(ttt))
                                {
                                    allTerm.Add(ttt, mt);
                                }
                            }
                        }
                    }
                }
            }
            List<MatchTerm> tempMatchTermList = new List<MatchTerm>();//词库中的词条
            List<MatchSent> listMatchSents = new List<MatchSent>();//句对 
            GetWTMTranslate(SrcText, aDocConfig, ref tempMatchTermList, ref listMatchSents);
            if (tempMatchTermList != null && tempMatchTermList.Count > 0)
            {
                foreach (MatchTerm mt in tempMatchTermList)
                {
                    string ttt = mt.Source + "|" + mt.Target;
                    if (!allTerm.ContainsKey(ttt))
                    {
                        allTerm.Add(ttt, mt);
                    }
                }
            }

            if (allTerm.Count > 0)
            {
                var dicHangYe = SysConfig.Instance.HangYeDict;
                List<MatchTerm> terms = new List<MatchTerm>();
                foreach (var item in allTerm.Values)
                {
                    if (dicHangYe.ContainsKey(item.SpecilatyId))
                    {
                        item.Speciality = dicHangYe[item.SpecilatyId];
                    }
                    terms.Add(item);
                }
                return terms;
            }
            // Reached only when the dictionary is empty, so this returns an empty list.
            return allTerm.Values.ToList();
        }


        
        /// <summary>
        /// 获取术语库中的译法
        /// 需要线上和线下的词条进行合并，线上词条是进行审核的词条，线下词条是未进行审核的词条，需要进行合并
        /// </summary>
        /// <param name="SrcText">源文本</param>
        /// <param name="matchTerms">线上词条</param>
        /// <param name="aDocConfig">上下文配置参数</param>
        /// <returns></returns>
        public List<MatchTerm> GetTerm(string SrcText, List<MatchTerm> matchTerms, DocumentConfig aDocConfig)
        {
            // Unlike GetAllTerm, duplicates here are compared ignoring case and surrounding
            // spaces, and only online terms are checked against the local list. Terms from
            // E7Manage are appended without any check. Errors are logged, and whatever was
            // gathered so far is returned.
            List<MatchTerm> localMatchTerms = new List<MatchTerm>();//词库中的词条
            try
            {
                string dictionaryStr = "";
                myWattUnicode.GetTerms(SrcText, ref dictionaryStr);
                LogHelper.DebugLog("Terms" + dictionaryStr.ToString());
                if (dictionaryStr.Length > 0)
                {
                    LocalTerm localTerm = JsonConvert.DeserializeObject<LocalTerm>(dictionaryStr);
                    localMatchTerms = localTerm.Terms;

                    //非公用版进行审核过滤
                    if (localMatchTerms != null && localMatchTerms.Count > 0)
                    {
                        // Unless UseUnofficial is 1, only terms with AuditTag set are kept. The
                        // speciality name of each is then looked up in HangYeDict by SpecilatyId.
                        if (SysConfig.Instance.UseUnofficial != 1)
                        {
                            localMatchTerms = localMatchTerms.FindAll((MatchTerm mt) => { return mt.AuditTag; });
                        }
                    }
                    if (localMatchTerms != null)
                    {
                        if (localMatchTerms.Count > 0)
                        {
                            var dicHangYe = SysConfig.Instance.HangYeDict;
                            localMatchTerms.ForEach(r => { if (dicHangYe.ContainsKey(r.SpecilatyId)) { r.Speciality = dicHangYe[r.SpecilatyId]; } });
                        }
                    }
                }

                //合并词条
                if (matchTerms != null && matchTerms.Count != 0)
                {
                    foreach (MatchTerm mt in matchTerms)
                    {
                        // Example: online " Cat " / "Gato" matches local "cat" / "gato" and is
                        // skipped, while "cat" / "felino" is added.
                        int tempIndex = localMatchTerms.FindIndex(delegate(MatchTerm mtInner)
                        {
                            return mt.Source.ToLower().Trim().Equals(mtInner.Source.ToLower().Trim())
                                && mt.Target.ToLower().Trim().Equals(mtInner.Target.ToLower().Trim());
                        });
                        if (tempIndex < 0)
                        {
                            localMatchTerms.Add(mt);
                        }
                    }
                }
                // E7 terms are fetched only when E7Manage has a non-empty TokenID, with the
                // language IDs passed as strings.
                if (E7Manage.TokenID.Length > 0)
                {
                    List<MatchTerm> mtlist = null;
                    mtlist = E7Manage.GetTermFromE7(SrcText, aDocConfig.SrcLanID.ToString(), aDocConfig.TarLanID.ToString());
                    if (mtlist != null && mtlist.Count > 0)
                    {
                        localMatchTerms.AddRange(mtlist);
                    }
                }
            }
            catch (Exception e)
            {
                PubFunction.TestMsg("获取术语(区分用户库和公共库 GetTermDistinguishUserAndPublicLib:", e);
            }
            return localMatchTerms;
        }


        /// <summary>
        /// Gathers terms as GetTerm does, but with no duplicate removal. Each term is tagged with
        /// its origin (local, wtm or other), so a pair held both locally and online appears twice
        /// with different tags.
        /// </summary>
        public List<MatchTerm> GetTermDistinguishUserAndPublicLib(string SrcText, List<MatchTerm> matchTerms, DocumentConfig aDocConfig)
        {
            PubFunction.TestEnterMethod("GetTermDistinguishUserAndPublicLib");
            List<MatchTerm> localMatchTerms = new List<MatchTerm>();//词库中的词条

            try
            {
                string dictionaryStr = "";
                myWattUnicode.GetTerms(SrcText, ref dictionaryStr);
                LogHelper.WriteLog("本地 Terms" + dictionaryStr.ToString());
                if (dictionaryStr.Length > 0)
                {
                    LocalTerm localTerm = JsonConvert.DeserializeObject<LocalTerm>(dictionaryStr);
                    localMatchTerms = localTerm.Terms;
                    #region 原一词一条
                    //非公用版进行审核过滤
                    if (localMatchTerms != null && localMatchTerms.Count > 0)
                    {
                        if (SysConfig.Instance.UseUnofficial != 1)
                        {
                            localMatchTerms = localMatchTerms.FindAll((MatchTerm mt) => { return mt.AuditTag; });
                        }
                    }
                    if (localMatchTerms != null)
                    {
                        if (localMatchTerms.Count > 0)
                        {
                            var dicHangYe = SysConfig.Instance.HangYeDict;
                            localMatchTerms.ForEach(r => { if (dicHangYe.ContainsKey(r.SpecilatyId)) { r.Speciality = dicHangYe[r.SpecilatyId]; } });
                        }

                    }
                    #endregion

                    // ConvertAll sets the tag on each object in place and returns a new list of
                    // the same objects.
                    localMatchTerms = localMatchTerms.ConvertAll(mt => { mt.TermFrom = TermComeFrom.local; return mt; });
                }

                //合并词条
                if (matchTerms != null && matchTerms.Count != 0)
                {
                    foreach (MatchTerm mt in matchTerms)
                    {
                        // The caller's online term objects are changed in place by this tag.
                        mt.TermFrom = TermComeFrom.wtm;
                        localMatchTerms.Add(mt);
                    }
                }
                if (E7Manage.TokenID.Length > 0)
                {
                    List<MatchTerm> mtlist = null;
                    mtlist = E7Manage.GetTermFromE7(SrcText, aDocConfig.SrcLanID.ToString(), aDocConfig.TarLanID.ToString());
                    if (mtlist != null && mtlist.Count > 0)
                    {
                        mtlist = mtlist.ConvertAll(mt => { mt.TermFrom = TermComeFrom.other; return mt; });
                        localMatchTerms.AddRange(mtlist);
                    }
                }
                PubFunction.TestMsg("allMatchTerms:", localMatchTerms);
                PubFunction.TestExitMethod("GetTermDistinguishUserAndPublicLib");
            }
            catch (Exception e)
            {
                PubFunction.TestMsg("获取术语(区分用户库和公共库 GetTermDistinguishUserAndPublicLib:", e);
            }
            return localMatchTerms;
        }

        /// <summary>
        /// 获取网络大词典（有道格式）查询结果
        /// </summary>
        /// <param name="srcText">源语言</param>
        /// <returns></returns>
        public NetWordMeaning GetNetWord(string srcText, DocumentConfig aDocConfig)
        {
            // Picks the lookup type from the NetworkMeaning setting, cast to NetWord.NetWordType,
            // and parses the JSON reply. An empty reply gives null, and a parse error gives null
            // after being logged.
            NetWordMeaning nwe = null;
            string netStr = myNetWord.GetWordJson((NetWord.NetWordType)SysConfig.Instance.NetworkMeaning, aDocConfig.SrcLanID,
                aDocConfig.TarLanID, srcText);
            if (netStr.Length > 0)
            {
                try
                {
                    nwe = JsonConvert.DeserializeObject<NetWordMeaning>(netStr);
                }
                catch (Exception e)
                {
                    PubFunction.TestMsg(e);
                }
            }
            return nwe;
        }
        /// <summary>
        /// 获取网络大例句库（有道格式）查询结果
        /// </summary>
        /// <param name="srcText">源语言</param>
        /// <returns></returns>
        public NetSentenceExample GetNetSentence(string srcText, DocumentConfig aDocConfig)
        {
            // Works like GetNetWord, with the type taken from ReferenceExample and cast to
            // NetSentence.NetSentenceType.
            NetSentenceExample nwe = null;
            string netStr = myNetSentence.GetSentenceJson((NetSentence.NetSentenceType)SysConfig.Instance.ReferenceExample,
                aDocConfig.SrcLanID, aDocConfig.TarLanID, srcText);
            if (netStr.Length > 0)
            {
                try
                {
                    nwe = JsonConvert.DeserializeObject<NetSentenceExample>(netStr);
                }
                catch (Exception e)
                {
                    PubFunction.TestMsg(e);
                }
            }
            return nwe;
        }

        /// <summary>
        /// Merges term lines of the form source=target1,target2 so each source appears once with
        /// all its targets. Keys come first from the sorted corpus list, then from local lines
        /// whose source is new. Lines with no '=' or an empty source are dropped, and duplicate
        /// targets are not removed.
        /// </summary>
        public string[] MergeLocalTermsIntoCorporaTerms(List<string> listCorporaTerms, string[] localTerms)
        {
            List<string> result = new List<string>();

            List<string> listLocalTerms = new List<string>();
            if (localTerms != null)
                listLocalTerms.AddRange(localTerms);

            #region 进行相同词条源文本的归并

            List<string> sourcekeys = new List<string>();
            // Sorts the caller's list in place, which also fixes the output order of the corpus
            // keys.
            listCorporaTerms.Sort();
            listCorporaTerms.ForEach(delegate(string term)
            {
                string sourceKey = string.Empty;
                if (term.Contains("="))
                {
                    sourceKey = term.Substring(0, term.IndexOf("="));
                }

                if (!string.IsNullOrEmpty(sourceKey) && !sourcekeys.Contains(sourceKey))
                {
                    sourcekeys.Add(sourceKey);
                }
            });
            listLocalTerms.ForEach(delegate(string term)
            {
                string sourceKey = string.Empty;
                if (term.Contains("="))
                {
                    sourceKey = term.Substring(0, term.IndexOf("="));
                }

                if (!string.IsNullOrEmpty(sourceKey) && !sourcekeys.Contains(sourceKey))
                {
                    sourcekeys.Add(sourceKey);
                }
            });

            sourcekeys.ForEach(delegate(string sourceKey)
            {
                List<string> cTerms = listCorporaTerms.FindAll((string corpTerm) =>
                {
                    string sourceKey2 = string.Empty;
                    if (corpTerm.Contains("="))
                    {
                        sourceKey2 = corpTerm.Substring(0, corpTerm.IndexOf("="));
                    }
                    return sourceKey.Equals(sourceKey2);
                });

                List<string> lcTerms = listLocalTerms.FindAll((string localTerm) =>
                {
                    string sourceKey3 = string.Empty;
                    if (localTerm.Contains("="))
                    {
                        sourceKey3 = localTerm.Substring(0, localTerm.IndexOf("="));
                    }
                    return sourceKey.Equals(sourceKey3);
                });

                // Example: corpus apple=A2,A3 and apple=A1 with local apple=A4 and pear=P give
                // apple=A1,A2,A3,A4, then pear=P.
                result.Add(MergeTwo(sourceKey, cTerms, lcTerms));
            });

            #endregion

            return result.ToArray();


        }

        /// <summary>
        /// Collects every target after the first '=' from the corpus lines, then from the local
        /// lines, splitting on commas and dropping empty pieces. They are joined back with commas
        /// after the key. A line ending in '=' adds an empty item, which shows as an extra comma.
        /// </summary>
        private string MergeTwo(string sourceKey, List<string> corpTerms, List<string> localTerms)
        {
            string resultStr = string.Empty;

            List<string> tarItems = new List<string>();

            corpTerms.ForEach((string t) =>
            {
                if (t.Contains("="))
                {
                    string temp = t.Substring(t.IndexOf("=") + 1);
                    if (temp.Contains(","))
                    {
                        tarItems.AddRange(temp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                    }
                    else
                    {
                        tarItems.Add(temp);
                    }
                }
            });
            localTerms.ForEach((string t) =>
            {

                if (t.Contains("="))
                {
                    string temp = t.Substring(t.IndexOf("=") + 1);
                    if (temp.Contains(","))
                    {
                        tarItems.AddRange(temp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                    }
                    else
                    {
                        tarItems.Add(temp);
                    }
                }
            });


            resultStr = string.Join(",", tarItems.ToArray());
            return sourceKey + "=" + resultStr;
        }

        /// <summary>
        /// Returns the full text of the active document's main content.
        /// </summary>
        public string GetWordContentText() {
            return Globals.ThisAddIn.Application.ActiveDocument.Content.Text;
        }

        /// <summary>
        /// 整理术语
        /// 将与word正文内容不相符的术语设置为无效词条 useful==false
        /// </summary>
        /// <param name="aTermList"></param>
        public void ClearUpTermList(ref ArrayList aTermList)
        {
            // Marks each record whose src does not occur in the document text as not useful.
            // Records stay in the list, and found ones keep their current flag. Every element must
            // be a TermRecord, or the cast throws.
            if (aTermList == null) { return; }
            string strWord = GetWordContentText();
            if (strWord == null)
            {
                Msg.ShowMsgBoxBySys("系统提示", MultiLanSwitchMana.GetALanguageText("没有获取到word的文本内容") + "!", MsgType.mtError, false);
                return;
            }
            for (int i = 0; i < aTermList.Count; i++)
            {
                TermRecord aTermRec = (TermRecord)aTermList[i];
                if (strWord.IndexOf(aTermRec.src) < 0)
                {
                    aTermRec.useful = false;
                }
            }
        }


        /// <summary>
        /// 将术语记录写到术语列表中
        /// </summary>
        /// <returns></returns>
        public ArrayList PutTermsToArrList()
        {
            // Exports the term base for the configured language pair and HangYeID to TermFile.txt
            // under the work path, then reads it back line by line. Returns an empty list when
            // there is no configuration and null when the export fails.
            ArrayList aTermList = new ArrayList();
            if (_DocConfig == null)
            {
                _DocConfig = Globals.ThisAddIn.GetWorkConfig();
                if (_DocConfig == null)
                {
                    return aTermList;
                }
            }

            string termFile = PubFunction.WorkPath() + "TermFile.txt";
            if (!myWattUnicode.ExportTerm(_DocConfig.SrcLanID, _DocConfig.TarLanID, _DocConfig.HangYeID,
                termFile))
            {
                return null;
            }
            StreamReader sr = new StreamReader(termFile);
            string line = "";
            while (line != null)
            {
                // IsStopFlagTerms is checked before every line. Once it equals 1 the read stops
                // and null is returned, dropping the records already read.
                if (_DocConfig.IsStopFlagTerms == 1)
                {
                    return null;
                }
                line = sr.ReadLine();
                if (line != null)
                {
                    TermRecord aRecord = new TermRecord();
                    // Only lines with exactly one '=' become records, each useful and marked as a
                    // term; a=b=c, or a line with no '=', is skipped.
                    string[] arrLine = line.Split(new char[] { '=' });
                    if (arrLine.Length == 2)
                    {
                        aRecord.src = arrLine[0];
                        aRecord.tar = arrLine[1];
                        aRecord.useful = true;
                        aRecord.IsTerm = true;
                        aTermList.Add(aRecord);
                    }
                }
            }
            sr.Close();
            return aTermList;
        }

        /// <summary>
        /// 从option记录语句中调取配置参数字符串
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="InputStr"></param>
        /// <returns></returns>
        private string GetOptionParam(string sKey, string InputStr)
        {
            // Returns the text between <key= and the next />, so key Mode in "<Mode=fast/>" gives
            // fast. With no match, Groups[1].Value is empty. The key goes into the pattern
            // unescaped.
            Regex r = new Regex("<" + sKey + "=(.*?)/>");
            return r.Match(InputStr).Groups[1].Value;
        }

        /// <summary>
        /// Loads stored settings into the configuration. Files whose extension after the last dot
        /// is not doc or docx use the sidecar &lt;full name&gt;.ini instead. For Word files the
        /// custom properties are copied into a dictionary, skipping a repeated name or a value
        /// whose ToString throws. Language and HangYe fields are taken only outside team work, and
        /// int.Parse on a non-numeric stored value throws out of this method.
        /// </summary>
        public bool ReadOptionFromDoc(ref DocumentConfig aDocConfig)
        {
            Dictionary<string, string> OptionDictionary = new Dictionary<string, string>();
            Word.Document aDocument = aDocConfig.WordDocument;
            // A name with no dot gives LastIndexOf -1, so the whole name is taken as the extension
            // and the .ini path is used.
            string fileExt = aDocument.FullName.Substring(aDocument.FullName.LastIndexOf(".") + 1);
            if (!fileExt.ToLower().Equals("doc") && !fileExt.ToLower().Equals("docx"))
            {
                string filePath = aDocument.FullName + ".ini";
                if (File.Exists(filePath) && ReadOptionFromFile(filePath, ref aDocConfig))
                {
                    return true;
                }
                return false;
            }
            Microsoft.Office.Core.DocumentProperties DocProperty = aDocument.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;
            foreach (Microsoft.Office.Core.DocumentProperty item in DocProperty)
            {
                try
                {
                    OptionDictionary.Add(item.Name, item.Value.ToString());
                }
                catch { }
            }

            if (OptionDictionary.Count == 0)
            {
                return false;
            }

            // A document without the ValdaviaFlag property is treated as having no stored
            // settings. WriteSpecialInfoToDoc is what sets that flag.
            if (!OptionDictionary.ContainsKey("ValdaviaFlag"))
            {
                return false;
            }
            if (!aDocConfig.TeamWorkBool)
            {
                if (OptionDictionary.ContainsKey("SrcLanID"))
                {
                    aDocConfig.SrcLanID = int.Parse(OptionDictionary["SrcLanID"]);
                }
                if (OptionDictionary.ContainsKey("TarLanID"))
                {
                    aDocConfig.TarLanID = int.Parse(OptionDictionary["TarLanID"]);
                }
                if (OptionDictionary.ContainsKey("HangYeID"))
                {
                    aDocConfig.HangYeID = OptionDictionary["HangYeID"];
                }
                if (OptionDictionary.ContainsKey("HangYeName"))
                {
                    aDocConfig.HangYeName = OptionDictionary["HangYeName"];
                }
            }

            if (OptionDictionary.ContainsKey("BackupfilePath"))
            {
                aDocConfig.BackupfilePath = OptionDictionary["BackupfilePath"];
            }
            if (OptionDictionary.ContainsKey("Tempcolprojectnumber"))
            {
                aDocConfig.Tempcolprojectnumber = OptionDictionary["Tempcolprojectnumber"];
            }
            if (OptionDictionary.ContainsKey("TeamOnLine"))
            {
                aDocConfig.TeamOnLine = int.Parse(OptionDictionary["TeamOnLine"]);
            }
            if (OptionDictionary.ContainsKey("SrcTxtFileName"))
            {
                aDocConfig.SrcTxtFile = OptionDictionary["SrcTxtFileName"];
            }
            if (OptionDictionary.ContainsKey("TarTxtFileName"))
            {
                aDocConfig.TarTxtFile = OptionDictionary["TarTxtFileName"];
            }
            if (OptionDictionary.ContainsKey("XMID"))
            {
                aDocConfig.XMID = OptionDictionary["XMID"];
            }
            if (OptionDictionary.ContainsKey("IsTeamWork"))
            {
                aDocConfig.IsTeamWork = int.Parse(OptionDictionary["IsTeamWork"]);
            }
            return true;

        }

        /// <summary>
        /// 从文件中读取配置信息
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="aDocConfig"></param>
        /// <returns></returns>
        public bool ReadOptionFromFile(string filePath, ref DocumentConfig aDocConfig)
        {
            // Reads the same keys WriteOptionToFile writes, with the file path itself as the
            // section name on both sides. Language and HangYe keys are read only outside team
            // work. Any failure, such as an empty numeric value, returns false after the earlier
            // fields have already been assigned.
            IniFile aIni = new IniFile(filePath);
            try
            {
                if (!aDocConfig.TeamWorkBool)
                {
                    aDocConfig.SrcLanID = int.Parse(aIni.IniReadValue(filePath, "SrcLanID"));
                    aDocConfig.TarLanID = int.Parse(aIni.IniReadValue(filePath, "TarLanID"));
                    aDocConfig.HangYeID = aIni.IniReadValue(filePath, "HangYeID");
                    aDocConfig.HangYeName = aIni.IniReadValue(filePath, "HangYeName");
                }
                aDocConfig.SrcTxtFile = aIni.IniReadValue(filePath, "SrcTxtFile");
                aDocConfig.TarTxtFile = aIni.IniReadValue(filePath, "TarTxtFile");
                aDocConfig.XMID = aIni.IniReadValue(filePath, "XMID");
                aDocConfig.BackupfilePath = aIni.IniReadValue(filePath, "BackupfilePath");
                aDocConfig.Tempcolprojectnumber = aIni.IniReadValue(filePath, "Tempcolprojectnumber");
                aDocConfig.IsTeamWork = int.Parse(aIni.IniReadValue(filePath, "IsTeamWork"));
                aDocConfig.TeamOnLine = int.Parse(aIni.IniReadValue(filePath, "TeamOnLine"));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the settings as new custom properties of the active document, or to the sidecar
        /// .ini for other extensions. Any exception from any Add ends the method silently and
        /// leaves the properties added so far. SrcTxtFileName, TarTxtFileName and ValdaviaFlag are
        /// written by WriteSpecialInfoToDoc instead.
        /// </summary>
        public void WriteOptionToDoc(DocumentConfig aDocConfig)
        {
            try
            {
                Word.Document aDocument = Globals.ThisAddIn.Application.ActiveDocument;
                string fileExt = aDocument.FullName.Substring(aDocument.FullName.LastIndexOf(".") + 1);
                if (!fileExt.ToLower().Equals("doc") && !fileExt.ToLower().Equals("docx"))
                {
                    string filePath = aDocument.FullName + ".ini";
                    WriteOptionToFile(filePath, aDocConfig);
                    return;
                }
                Microsoft.Office.Core.DocumentProperties DocProperty = aDocument.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;
                Object nothing = System.Type.Missing;
                DocProperty.Add("SrcLanID", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.SrcLanID.ToString(), nothing);
                DocProperty.Add("TarLanID", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.TarLanID.ToString(), nothing);
                DocProperty.Add("HangYeID", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.HangYeID, nothing);
                DocProperty.Add("HangYeName", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.HangYeName, nothing);
                DocProperty.Add("XMID", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.XMID, nothing);
                DocProperty.Add("IsTeamWork", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.IsTeamWork.ToString(), nothing);
                DocProperty.Add("BackupfilePath", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.BackupfilePath, nothing);
                DocProperty.Add("Tempcolprojectnumber", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.Tempcolprojectnumber, nothing);
                DocProperty.Add("TeamOnLine", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.TeamOnLine.ToString(), nothing);
                // Marks the document as changed so the added properties are part of its unsaved
                // state.
                aDocument.Saved = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the file as hidden if it is missing; a failure there is ignored and the writes
        /// are still attempted. Returns false only when writing throws.
        /// </summary>
        public bool WriteOptionToFile(string filePath, DocumentConfig aDocConfig)
        {
            if (!File.Exists(filePath))
            {
                try
                {
                    File.Create(filePath).Close();
                    File.SetAttributes(filePath, FileAttributes.Hidden);
                }
                catch { }
            }
            try
            {
                IniFile aIni = new IniFile(filePath);
                // The file path doubles as the section name, as in ReadOptionFromFile.
                aIni.IniWriteValue(filePath, "SrcLanID", aDocConfig.SrcLanID.ToString());
                aIni.IniWriteValue(filePath, "TarLanID", aDocConfig.TarLanID.ToString());
                aIni.IniWriteValue(filePath, "HangYeID", aDocConfig.HangYeID);
                aIni.IniWriteValue(filePath, "HangYeName", aDocConfig.HangYeName);
                aIni.IniWriteValue(filePath, "SrcTxtFile", aDocConfig.SrcTxtFile);
                aIni.IniWriteValue(filePath, "TarTxtFile", aDocConfig.TarTxtFile);
                aIni.IniWriteValue(filePath, "XMID", aDocConfig.XMID);
                aIni.IniWriteValue(filePath, "IsTeamWork", aDocConfig.IsTeamWork.ToString());
                aIni.IniWriteValue(filePath, "BackupfilePath", aDocConfig.BackupfilePath);
                aIni.IniWriteValue(filePath, "Tempcolprojectnumber", aDocConfig.Tempcolprojectnumber);
                aIni.IniWriteValue(filePath, "TeamOnLine", aDocConfig.TeamOnLine.ToString());
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Updates only properties that already exist under the known names and adds none, so
        /// WriteOptionToDoc must have run first for a value to be stored. Returns false when the
        /// document has no custom properties at all. Otherwise returns true, even if single updates
        /// failed and were skipped.
        /// </summary>
        public bool UpdateOptionToDoc(DocumentConfig aDocConfig)
        {
            Word.Document aDocument = Globals.ThisAddIn.Application.ActiveDocument;
            string fileExt = aDocument.FullName.Substring(aDocument.FullName.LastIndexOf(".") + 1);
            if (!fileExt.ToLower().Equals("doc") && !fileExt.ToLower().Equals("docx"))
            {
                string filePath = aDocument.FullName + ".ini";
                return WriteOptionToFile(filePath, aDocConfig);
            }
            Microsoft.Office.Core.DocumentProperties DocProperty = aDocument.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;
            if (DocProperty.Count == 0)
            {
                return false;
            }
            foreach (Microsoft.Office.Core.DocumentProperty item in DocProperty)
            {
                try
                {
                    if (item.Name == "SrcLanID")
                    {
                        item.Value = aDocConfig.SrcLanID.ToString();
                    }
                    else if (item.Name == "TarLanID")
                    {
                        item.Value = aDocConfig.TarLanID.ToString();
                    }
                    else if (item.Name == "HangYeID"){
                        item.Value = aDocConfig.HangYeID ;
                    }
                    else if (item.Name == "HangYeName")
                    {
                        item.Value = aDocConfig.HangYeName;
                    }
                    else if (item.Name == "XMID")
                    {
                        item.Value = aDocConfig.XMID;
                    }
                    else if (item.Name == "IsTeamWork")
                    {
                        item.Value = aDocConfig.IsTeamWork.ToString();
                    }
                    else if (item.Name == "BackupfilePath")
                    {
                        item.Value = aDocConfig.BackupfilePath;
                    }
                    else if (item.Name == "Tempcolprojectnumber")
                    {
                        item.Value = aDocConfig.Tempcolprojectnumber;
                    }
                    else if (item.Name == "TeamOnLine")
                    {
                        // TeamOnLine is assigned as an int here, while the other values use
                        // strings; ReadOptionFromDoc reads it back through ToString and int.Parse.
                        item.Value = aDocConfig.TeamOnLine;
                    }
                    // Runs for every property, matched or not, marking the document changed.
                    aDocument.Saved = false;
                }
                catch { continue; }
            }
            return true;
        }

        /// <summary>
        /// Stores the ValdaviaFlag marker and the source and target text file names as custom
        /// properties of a Word document. Other extensions get the full sidecar .ini write instead.
        /// The Add calls are not wrapped in try, so an exception from them reaches the caller.
        /// </summary>
        public void WriteSpecialInfoToDoc(DocumentConfig aDocConfig)
        {
            Word.Document aDocument = Globals.ThisAddIn.Application.ActiveDocument;
            string fileExt = aDocument.FullName.Substring(aDocument.FullName.LastIndexOf(".") + 1);
            if (!fileExt.ToLower().Equals("doc") && !fileExt.ToLower().Equals("docx"))
            {
                string filePath = aDocument.FullName + ".ini";
                WriteOptionToFile(filePath, aDocConfig);
                return;
            }
            Microsoft.Office.Core.DocumentProperties DocProperty = aDocument.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;
            Object nothing = System.Type.Missing;
            object ValdaviaDBFlag = "Valdavia_TCAT20_Word";
            DocProperty.Add("ValdaviaFlag", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, ValdaviaDBFlag, nothing);
            DocProperty.Add("SrcTxtFileName", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.SrcTxtFile, nothing);
            DocProperty.Add("TarTxtFileName", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, aDocConfig.TarTxtFile, nothing);
        }

        /// <summary>
        /// 提交单词后台上传
        /// </summary>
        /// <returns>搜索结果</returns>
        public string UploadSearchText(string sWord, int srcLanID, int tarLanID)
        {
            string result = "";
            try
            {
                // Builds the query from MiniWtmHost with the word URL-encoded and the two language
                // IDs. Any error is swallowed and the empty string returned, so an empty result
                // does not tell a failure from no data.
                string strURL = SysConfig.Instance.MiniWtmHost + string.Format("/api/tcat_terms.php?text={0}&srclang={1}&tgtlang={2}", PubFunction.GetUrlEncode(sWord), srcLanID, tarLanID);
                LogHelper.DebugLog("提交搜索词" + strURL);
                NetVisit.Instance.GetHttpData(strURL, ref result);
            }
            catch { }
            return result;
        }
    }
}
