/*
 * Runs the Excel add-in's lifecycle and tracks each open workbook together with its translation
 * configuration. When a workbook opens, ManuscriptStartup reads ForTeamWork.ini, the parameter
 * file it names, and the workbook folder's TCAT_TaskInfo.ini to pick a startup mode and fill a new
 * DocumentConfig, which is stored with the workbook in listWorkbook. The activation, selection,
 * sheet-switch and close handlers later find that entry through JudgmentWorkingbook and the
 * DocumentConfig property, and use it to drive ribbon buttons, side forms and caches. Shutdown
 * closes forms and stops the SyncEngineTPM process when the mode or a WTM connection calls for it.
 * The host calls Initialize, FinishInitialization and InitializeDataBindings in that order, and
 * each runs its body only when CheckVersion accepts the Excel version; that check is also what
 * decides whether ThisAddIn_Startup and ThisAddIn_Shutdown get attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Reflection;

using Microsoft.Office.Interop.Excel;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.AddInBase;
using System.IO;
using Newtonsoft.Json;

using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using System.Linq;
using Microsoft.Office.Tools.Excel;



namespace Valdavia.VstoAddIn.Vsto
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddIn, Microsoft.VisualStudio.Tools.Applications.Runtime.IStartup
    {
        /// <summary>
        /// Holds DocumentConfig objects keyed by BookName, which AddDocConfig fills and
        /// GetCurrentConfig searches. Entries are matched on the string Path + backslash + Name, so
        /// each such key has at most one entry.
        /// </summary>
        private ArrayList _DocConfigList = new ArrayList();
        /// <summary>
        /// Last resolved role. The RoleVisitorModeOfTCloud getter and GetRoleVisitorModeOfTCloud
        /// both overwrite it. It starts as TR, so an empty or unknown user type yields TR until a
        /// pr type has been seen.
        /// </summary>
        private RoleVisitorMode _RoleVisitorModeOfTCloud = RoleVisitorMode.TR;
        /// <summary>
        /// Last configuration returned by the DocumentConfig getter. It is kept across calls, so
        /// when the active workbook has no entry in listWorkbook the getter returns whatever this
        /// held before.
        /// </summary>
        internal DocumentConfig _DocumentConfig = null;
        /// <summary>
        /// One WorkbookAid per workbook opened through OnWorkBookOpen, matched by reference on Wb.
        /// OnWorkBookBeforeClose removes the entry, and JudgmentWorkingbook treats an empty list as
        /// its -1 case.
        /// </summary>
        private List<WorkbookAid> listWorkbook = new List<WorkbookAid>();
        /// <summary>
        /// Backing value of ActivedWorkBook. The getter recomputes it on each read, so a value
        /// assigned through the setter lasts only until the next get.
        /// </summary>
        private Excel.Workbook _ActivedWorkBook = null;

        /// <summary>
        /// Service provider handed to the constructor; Initialize asks it for the host item and
        /// cached data services.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Microsoft.VisualStudio.Tools.Applications.Runtime.IRuntimeServiceProvider RuntimeCallback;
        /// <summary>
        /// Host item service that Initialize uses to fetch the Excel Application object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider HostItemHost;
        /// <summary>
        /// Cached data service. InitializeCachedData tolerates null here, but StartCaching,
        /// StopCaching, IsCached and NeedsFill call it directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Microsoft.VisualStudio.Tools.Applications.Runtime.ICachedDataProvider DataHost;
        /// <summary>
        /// Set from the host in Initialize, then replaced in ThisAddIn_Startup by a wrapped proxy
        /// of itself, so all code running after startup talks to the wrapper.
        /// </summary>
        internal Microsoft.Office.Interop.Excel.Application Application;

        private static object _lockObj = new object();

        #region 属性
        /// <summary>
        /// The setter only seeds the backing field. Each get re-reads DocumentConfig.UserType,
        /// trimmed and lower-cased, so " PR " gives PR and "tr" gives TR. Any other text leaves the
        /// last stored mode in place.
        /// </summary>
        public RoleVisitorMode RoleVisitorModeOfTCloud
        {
            set { _RoleVisitorModeOfTCloud = value; }
            get
            {
                // DocumentConfig here is the property below, so the value comes from the active
                // workbook's entry or from that property's fallback.
                if (this.DocumentConfig != null && !string.IsNullOrEmpty(this.DocumentConfig.UserType))
                {
                    string userID = this.DocumentConfig.UserType.Trim().ToLower();
                    if (userID == "tr")
                    {

                        _RoleVisitorModeOfTCloud = RoleVisitorMode.TR;
                    }
                    else if (userID == "pr")
                    {
                        _RoleVisitorModeOfTCloud = RoleVisitorMode.PR;
                    }
                }

                return _RoleVisitorModeOfTCloud;
            }
        }

        /// <summary>
        /// 工作簿列表
        /// </summary>
        public List<WorkbookAid> ListWorkbook
        {
            get { return listWorkbook; }
            set { listWorkbook = value; }
        }

        /// <summary>
        /// 当前工作簿
        /// </summary>
        public Excel.Workbook ActivedWorkBook
        {
            // The first entry marked CanBeTranslate wins even when another workbook is active in
            // Excel; only when no entry is marked does Excel's active workbook become the result.
            // If the lookup throws, the error is logged and the previous value is returned.
            get
            {
                //之所以要轮询以支持处理多个工作簿，是因为在VBA“工具”->“宏”时，Active属性多一些处理
                try
                {
                    WorkbookAid foundWb = listWorkbook.Find(wbAid =>
                    {
                        return wbAid.CanBeTranslate == true; 
                    });

                    if (foundWb != null)
                    {
                        _ActivedWorkBook = foundWb.Wb;
                    }
                    else
                    {
                        _ActivedWorkBook = Globals.ThisAddIn.Application.ActiveWorkbook;
                    }
                }
                catch (Exception ex)
                {
                    PubFunction.TestMsg(ex);
                }
                return _ActivedWorkBook;
            }
            set { _ActivedWorkBook = value; }
        }

        /// <summary>
        /// 配置初始化
        /// </summary>
        public DocumentConfig DocumentConfig
        {
            // Looks up the entry whose workbook is Excel's active workbook and adopts that entry's
            // config. With no match, the previous _DocumentConfig stays. Only when _DocumentConfig
            // is still null is an empty DocumentConfig created, so the getter can return null only
            // when an exception occurs before any configuration was ever stored.
            get
            {
                try
                {
                    WorkbookAid foundWb = listWorkbook.Find(aid =>
                    {
                        return aid.Wb == Globals.ThisAddIn.Application.ActiveWorkbook;
                    });
                    if (foundWb != null)
                    {
                        _DocumentConfig = foundWb.DocConfig;
                    }
                    if (_DocumentConfig == null)
                    {
                        #region 这种就是属用户往工作簿里又丢入东西/粘贴东西, 启用了虚拟助手工具栏;不需要记录日志
                        // This fallback object is cached in _DocumentConfig, so later reads for
                        // other unmatched workbooks return the same instance.
                        _DocumentConfig = new DocumentConfig();
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    PubFunction.TestMsg(ex);
                }

                return _DocumentConfig;
            }
            set { _DocumentConfig = value; }
        }

        #endregion 属性

        /// 关闭服务端，如果是伪装打开的客户端那么服务端是没有启动的
        /// <summary>
        /// 程序关闭清理
        /// </summary>
        public void AddInShutDown()
        {
            // Forms are closed first, while DocumentConfig still reports which side panels are
            // enabled for the active workbook.
            CloseOpenedForms();

            SysConfig.Instance.UserName = "";
            // Passing null makes IsTeamWork check the active workbook's configuration, so the
            // process is killed when that workbook was opened in TWImmediateOpen or NormalOpen
            // mode.
            if (IsTeamWork(null))
            {
                PubFunction.KillExe("SyncEngineTPM");
            }
            // A stand-alone workbook also stops SyncEngineTPM, but only when the global
            // configuration reports a WTM connection.
            if (this.DocumentConfig != null)
            {
                if (this.DocumentConfig.StartupMode == ManuscriptStartupMode.StandAlone)
                {
                    if (SysConfig.Instance.IsConnectedWTM)
                    {
                        PubFunction.KillExe("SyncEngineTPM");
                    }
                }
            }
            MenuAndToolBar.Instance.DeleteCommandBar();
        }

        /// <summary>
        /// 统计TCloud使用    
        /// 原来调用的TCLoudSum.exe改为统计Tcloud Url
        /// </summary>
        private void StatisticsTCloudSum()
        {
            // Builds a usage URL from ShowInfoUrl, with the machine's MAC address as the mac query
            // value, and sends it through CorporaVisitor. Any failure is only logged, so it does
            // not reach the caller.
            try
            {
                CorporaVisitor cs = new CorporaVisitor();
                string sUrl = SysConfig.Instance.ShowInfoUrl + "?mac=" + CommonHelper.GetMacAddress();
                PubFunction.TestMsg("统计Tcloud使用:\n" + sUrl);
                cs.RequestTcat2Srv(sUrl);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

 

        /// <summary>
        /// Decides how a workbook was launched, fills aDocConfig to match, writes the result into
        /// aDocConfig.StartupMode and returns it. A Validity timestamp in ForTeamWork.ini within
        /// one minute of now, in either direction, means a teamwork task was just claimed;
        /// otherwise the workbook's own folder is checked for TCAT_TaskInfo.ini. With no
        /// ForTeamWork.ini, no Validity value, or a failure before the mode is chosen, the result
        /// is StandAlone.
        /// </summary>
        public ManuscriptStartupMode ManuscriptStartup(Excel.Workbook workbook, DocumentConfig aDocConfig)
        {
            ManuscriptStartupMode mode = ManuscriptStartupMode.StandAlone;
            // Records that a workbook open has gone through this method, which makes
            // IsCooperativeWork answer from StartupMode instead of re-reading the ini files.
            teamWorkMarkFromWbOpened = true;
            #region 判断是不是协同工作者
            try
            {
                // WorkPath() is concatenated without a separator, so it must already end with one
                // for this path to land inside the work folder.
                string tTaskInfoFile = PubFunction.WorkPath() + "ForTeamWork.ini";
                if (File.Exists(tTaskInfoFile))
                {
                    IniFile ini = new IniFile(tTaskInfoFile);

                    if (ini != null)
                    {
                        string validity = ini.IniReadValue("ParamInfo", "Validity");
                        string sParamFile = ini.IniReadValue("ParamInfo", "ParamFile");

                        // An empty or missing Validity skips every branch below, including the
                        // workbook-folder check, leaving the mode StandAlone.
                        if ((validity != null) && (validity.Length > 0))
                        {
                            #region "领取协同任务立即打开的情况，读取parameter参数文件加载语料。"
                            try
                            {
                                DateTime tParamValidity = Convert.ToDateTime(validity);
                                TimeSpan tDiffTimeSpan = DateTime.Now.Subtract(tParamValidity);

                                // Example: a Validity of 10:00:20 with the clock at 10:01:05 gives
                                // a difference of 0.75 minutes, under 1, so this is an immediate
                                // open. At 10:01:25 the difference is about 1.08, and the
                                // workbook-folder branch runs instead.
                                if (Math.Abs(tDiffTimeSpan.TotalMinutes) < 1)
                                {
                                    aDocConfig.TeamWorkBool = true;
                                    mode = ManuscriptStartupMode.TWImmediateOpen;
                                    // 准备Tcat2Server的Url
                                    aDocConfig.Tcat2WSUrl = SysConfig.Instance.Tcat2WSUrl;
                                    aDocConfig.Tcat2SvrNameCheckData = SysConfig.Instance.Tcat2SvrNameCheckData;
                                    aDocConfig.Tcat2SvrNameGetMatchSent = SysConfig.Instance.Tcat2SvrNameGetMatchSent; //20110126
                                    // When the named parameter file is missing, the mode stays
                                    // TWImmediateOpen, but the project, document, language and
                                    // user fields keep their defaults.
                                    if (File.Exists(sParamFile))
                                    {
                                        ini = new IniFile(sParamFile);
                                        aDocConfig.ProjectID = ini.IniReadValue("TeamWorkParams", "ProjectID");
                                        aDocConfig.OwnDocID = ini.IniReadValue("TeamWorkParams", "OwnDocID");
                                        aDocConfig.CurDocName = ini.IniReadValue("TeamWorkParams", "CurDocName");
                                        // A non-numeric language ID throws here and sends control
                                        // to the catch below.
                                        aDocConfig.SrcLanID = Convert.ToInt32(ini.IniReadValue("TeamWorkParams", "SrcLanguageID"));
                                        aDocConfig.TarLanID = Convert.ToInt32(ini.IniReadValue("TeamWorkParams", "TarLanguageID"));
                                        aDocConfig.HangYeID = ini.IniReadValue("TeamWorkParams", "HangYeID");
                                        aDocConfig.UserID = ini.IniReadValue("TeamWorkParams", "UserID");
                                        aDocConfig.UserType = ini.IniReadValue("TeamWorkParams", "UserType");
                                        aDocConfig.SessionID = ini.IniReadValue("TeamWorkParams", "SessionID");
                                        PubFunction.TestMsg("=====>aDocConfig.SessionID read:" + !string.IsNullOrEmpty(aDocConfig.SessionID));
                                        aDocConfig.TaskID = ini.IniReadValue("TeamWorkParams", "TaskID");
                                    }
                                }
                                else
                                {
                                    // With a null workbook the mode stays StandAlone and nothing
                                    // else is read.
                                    if (workbook != null)
                                    {
                                        #region 下载任务以普通模式打开的情况
                                        string sBookPath = workbook.Path;
                                        // The task file is looked up in the workbook's own folder,
                                        // whereas IsUseToolOpen looks in the parent folder.
                                        string tInfoFile = Path.Combine(sBookPath, "TCAT_TaskInfo.ini");

                                        if (File.Exists(tInfoFile))
                                        {
                                            ini = new IniFile(tInfoFile);
                                            string tIsTeamWork = ini.IniReadValue("TaskParam", "IsTeamWork");

                                            // Only the exact text 1, after trimming, counts as
                                            // teamwork. NormalOpen takes its server URL from the
                                            // task file rather than from SysConfig.
                                            if (tIsTeamWork.Trim().CompareTo("1") == 0)
                                            {
                                                aDocConfig.TeamWorkBool = true;
                                                mode = ManuscriptStartupMode.NormalOpen;
                                                aDocConfig.Tcat2WSUrl = ini.IniReadValue("TaskParam", "WTMUrl");
                                            }
                                            else
                                            {
                                                aDocConfig.TeamWorkBool = false;
                                                mode = ManuscriptStartupMode.NormalStandAlone;
                                            }

                                            aDocConfig.ProjectID = ini.IniReadValue("TaskParam", "ProjectID");
                                            // The document name is read under a key equal to the
                                            // workbook's full path, not under a fixed key.
                                            aDocConfig.CurDocName = ini.IniReadValue("TaskParam", workbook.FullName);
                                            aDocConfig.SrcLanID = Convert.ToInt32(ini.IniReadValue("TaskParam", "SrcLanID"));
                                            aDocConfig.TarLanID = Convert.ToInt32(ini.IniReadValue("TaskParam", "TarLanID"));
                                            aDocConfig.HangYeID = ini.IniReadValue("TaskParam", "HangYeID");

                                            aDocConfig.TaskID = ini.IniReadValue("TaskParam", "TaskID");
                                            // ImportCorpus.exe is handed the task file path as its
                                            // argument, in both the NormalOpen and
                                            // NormalStandAlone cases.
                                            string sImportExe = Path.Combine(PubFunction.WorkPath(), "ImportCorpus.exe");
                                            PubFunction.ShellExec(sImportExe, tInfoFile);
                                            PubFunction.TestMsg("调用ImportCorpus导入语料和术语！");
                                        }
                                        else
                                        {
                                            // A non-immediate open with no task file beside the
                                            // workbook is an ordinary stand-alone workbook.
                                            aDocConfig.TeamWorkBool = false;
                                            mode = ManuscriptStartupMode.StandAlone;
                                        }
                                        #endregion
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Any failure inside the teamwork branch, such as an unparseable
                                // Validity or language ID, falls back to stand-alone. Fields
                                // already copied into aDocConfig are not cleared.
                                aDocConfig.TeamWorkBool = false;
                                mode = ManuscriptStartupMode.StandAlone;
                            }
                            #endregion
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Failures outside the inner try leave mode at StandAlone, and the mode is still
                // written to aDocConfig below.
                PubFunction.TestMsg(ex.ToString());
            }
            #endregion
            PubFunction.TestMsg("ManuscriptStartup,DocConfig.TeamWorkBool:" + aDocConfig.TeamWorkBool);
            aDocConfig.StartupMode = mode;
            return mode;
        }



        //popen方式启动另一个进程
        public void StartSyncEngineTPMProcess(DocumentConfig aDocConfig)
        {
            // Any running SyncEngineTPM is killed before the new one is started. The engine
            // receives SyncParamFile.ini from the work folder, and that file holds whatever
            // MakeTeamWorkParams last wrote, so MakeTeamWorkParams has to run first for the
            // parameters to be current.
            PubFunction.TestEnterMethod("StartSyncEngineTPMProcess");
            string tParamDocName = Path.Combine(PubFunction.WorkPath(), "SyncParamFile.ini");   //20110928
            string tEXEFileName = Path.Combine(PubFunction.WorkPath(), "SyncEngineTPM.exe");   //SyncEngineTPM 是SyncEngineTPM编译链接生成的可执行文件

            PubFunction.KillExe("SyncEngineTPM");
            PubFunction.ShellExec(tEXEFileName, tParamDocName);
            PubFunction.TestExitMethod("StartSyncEngineTPMProcess");
        }

        //生成协同参数文件，供SyncEngineTPM进程调用
        public void MakeTeamWorkParams(DocumentConfig aDocConfig)
        {
            // Writes the same section and keys that ManuscriptStartup reads from the teamwork
            // parameter file. The target is SyncParamFile.ini, the file that
            // StartSyncEngineTPMProcess hands to SyncEngineTPM.
            string tParamDocName = Path.Combine(PubFunction.WorkPath(), "SyncParamFile.ini");   //20110928

            IniFile cIniFile = new IniFile(tParamDocName);

            cIniFile.IniWriteValue("TeamWorkParams", "ProjectID", aDocConfig.ProjectID);
            cIniFile.IniWriteValue("TeamWorkParams", "OwnDocID", aDocConfig.OwnDocID);
            cIniFile.IniWriteValue("TeamWorkParams", "CurDocName", aDocConfig.CurDocName);
            cIniFile.IniWriteValue("TeamWorkParams", "SrcLanguageID", aDocConfig.SrcLanID.ToString());
            cIniFile.IniWriteValue("TeamWorkParams", "TarLanguageID", aDocConfig.TarLanID.ToString());
            cIniFile.IniWriteValue("TeamWorkParams", "HangYeID", aDocConfig.HangYeID);
            // UserID and UserType ignore aDocConfig: the user comes from SysConfig.StandAloneUser,
            // and the type is always written as TR.
            cIniFile.IniWriteValue("TeamWorkParams", "UserID", SysConfig.Instance.StandAloneUser);
            cIniFile.IniWriteValue("TeamWorkParams", "UserType", "TR");
            cIniFile.IniWriteValue("TeamWorkParams", "SessionID", aDocConfig.SessionID);
            cIniFile.IniWriteValue("TeamWorkParams", "TaskID", aDocConfig.TaskID);
        }



        /// <summary>
        /// Reads the role straight from the teamwork parameter file named in ForTeamWork.ini,
        /// independent of any workbook. Only the exact, case-sensitive text PR gives PR; a missing
        /// file, an empty ParamFile or any other value gives TR. Unlike GetRoleVisitorModeOfTCloud,
        /// it neither trims, lower-cases nor stores the result.
        /// </summary>
        public RoleVisitorMode GetRoleVisitMode()
        {
            RoleVisitorMode mode = RoleVisitorMode.TR;

            string tTaskInfoFile = PubFunction.WorkPath() + "ForTeamWork.ini";
            if (File.Exists(tTaskInfoFile))
            {
                IniFile ini = new IniFile(tTaskInfoFile);
                if (ini != null)
                {
                    string sParamFile = ini.IniReadValue("ParamInfo", "ParamFile");
                    if (!string.IsNullOrEmpty(sParamFile) && File.Exists(sParamFile))
                    {
                        ini = new IniFile(sParamFile);
                        string tType = ini.IniReadValue("TeamWorkParams", "UserType");
                        if (tType.Equals("PR")) mode = RoleVisitorMode.PR;
                    }
                }
            }
            return mode;
        }

        /// <summary>
        /// Applies the same rule as the RoleVisitorModeOfTCloud getter, but to a given
        /// configuration. A trimmed, lower-cased tr or pr sets the shared field. Anything else, or
        /// a null config, returns the last stored mode, so a call here also changes what later
        /// calls return when they see an unrecognised type.
        /// </summary>
        public RoleVisitorMode GetRoleVisitorModeOfTCloud(DocumentConfig aConfig)
        {
            if (aConfig != null && !string.IsNullOrEmpty(aConfig.UserType))
            {
                string userID = aConfig.UserType.Trim().ToLower();

                if (userID == "tr")
                {
                    _RoleVisitorModeOfTCloud = RoleVisitorMode.TR;
                }
                else if (userID == "pr")
                {
                    _RoleVisitorModeOfTCloud = RoleVisitorMode.PR;
                }
            }
            return _RoleVisitorModeOfTCloud;
        }

        //是否用导入工具打开的翻译助理
        public bool IsUseToolOpen(Excel.Workbook Wb)
        {
            // Recognises a workbook opened by the import tool: its file name must equal the
            // TermFile or SentFile entry of TCAT_TaskInfo.ini in the parent of the workbook's
            // folder. Wb.Path is read before the try, so a failure there reaches the caller;
            // failures inside the try are logged and give false.
            bool Pass = false;
            string WorkingbookPath = Wb.Path;
            try
            {
                String fileName = Path.GetFileName(Wb.FullName);

                // A workbook that was never saved has an empty Path, fails the separator check and
                // counts as not opened by the tool. Example: C:\a\b splits into C:, a and b, which
                // is three parts, so the parent folder C:\a is searched.
                bool stepone = WorkingbookPath.Contains(Path.DirectorySeparatorChar.ToString());
                bool twopace = WorkingbookPath.Split(new string[] { Path.DirectorySeparatorChar.ToString() }, StringSplitOptions.RemoveEmptyEntries).Length >= 2;
                if (stepone)
                {
                    if (twopace)
                    {
                        string parentDirName = Directory.GetParent(WorkingbookPath).FullName;//获取父级的目录
                        //factbase\xxxx\xxxxx  不包括factbase theWorking

                        string WholeFileName = Path.Combine(parentDirName, "TCAT_TaskInfo.ini");
                        if (File.Exists(WholeFileName))
                        {
                            IniFile ini = new IniFile(WholeFileName);
                            string sTermFile = ini.IniReadValue("TaskParam", "TermFile");
                            string sSentFile = ini.IniReadValue("TaskParam", "SentFile");

                            //factbase\.xxxxx  取得10000.xxxxx
                            string sTermFileName = sTermFile.Substring(sTermFile.IndexOf(@"\") + 1);
                            // Both names keep only the text after the first backslash. With no
                            // backslash, IndexOf gives -1 and the whole entry is kept. Matching
                            // against the workbook's file name is exact and case-sensitive.
                            string sSentFileName = sSentFile.Substring(sSentFile.IndexOf(@"\") + 1);

                            PubFunction.TestMsg("fileName:" + fileName + ",sTermFileName: " + sTermFileName + ",sSentFileName: " + sSentFileName);

                            if (sTermFileName == fileName)
                            {
                                Pass = true;
                            }

                            if (sSentFileName == fileName)
                            {
                                Pass = true;
                            }
                        }
                    }
                }

            }
            catch (Exception Ex)
            {
                PubFunction.TestMsg(Ex);
                Pass = false;
            }
            return Pass;
        }

        /// <summary>
        /// A null argument means the active workbook's configuration. Only StandAlone itself
        /// returns true, so NormalStandAlone, TWImmediateOpen and NormalOpen all return false; as a
        /// result, IsStandAlone and IsTeamWork can both be false for the same configuration.
        /// </summary>
        public bool IsStandAlone(DocumentConfig dConfig)
        {
            DocumentConfig aDocConfig = null;
            if (dConfig == null)
            {
                aDocConfig = this.DocumentConfig;
            }
            else { aDocConfig = dConfig; }

            if (aDocConfig != null)
            {
                if (aDocConfig.StartupMode == ManuscriptStartupMode.StandAlone)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Teamwork means TWImmediateOpen or NormalOpen. NormalStandAlone, although it also came
        /// from a task file, counts as not teamwork.
        /// </summary>
        public bool IsTeamWork(DocumentConfig dConfig)
        {
            DocumentConfig aDocConfig = null;
            if (dConfig == null)
            {
                aDocConfig = this.DocumentConfig;
            }
            else
            {
                aDocConfig = dConfig;
            }


            if (aDocConfig != null)
            {
                if ((aDocConfig.StartupMode == ManuscriptStartupMode.TWImmediateOpen) || (aDocConfig.StartupMode == ManuscriptStartupMode.NormalOpen))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判断活动的窗口
        /// -1=翻译助理打开
        /// 0=不是Excel工作薄,或者没有开启翻译的工作薄
        /// 1=开启翻译的工作薄
        /// </summary>
        /// <returns></returns>
        public int JudgmentWorkingbook()
        {
            // An empty list gives -1 before any workbook is compared. Otherwise the result is 1
            // only when some entry is both marked CanBeTranslate and, by reference, the workbook
            // Excel reports as active; any other case gives 0.
            int flag = -1;
            if (listWorkbook.Count >= 1)
            {
                WorkbookAid foundWb = listWorkbook.Find(wbAid =>
                {
                    return wbAid.CanBeTranslate == true && wbAid.Wb == Globals.ThisAddIn.Application.ActiveWorkbook;
                });

                if (foundWb != null)
                {
                    flag = 1;
                }
                else
                {
                    flag = 0;
                }
            }
            else
            {
                flag = -1;
            }
            return flag;
        }

        /// <summary>
        /// Once a workbook open has run ManuscriptStartup, the answer comes from the active
        /// configuration's StartupMode through IsTeamWork. Before that, it repeats the ini checks:
        /// a Validity within one minute gives true, otherwise the ActivedWorkBook folder's
        /// TCAT_TaskInfo.ini must say IsTeamWork is 1. Any exception, including an unparseable
        /// date, is swallowed and the method returns false.
        /// </summary>
        public bool IsCooperativeWork()
        {
            bool bTeamWork = false;

            try
            {
                if (teamWorkMarkFromWbOpened)
                {
                    return IsTeamWork(null);
                }

                string tTaskInfoFile = PubFunction.WorkPath() + "ForTeamWork.ini";
                if (File.Exists(tTaskInfoFile))
                {
                    IniFile ini = new IniFile(tTaskInfoFile);
                    if (ini != null)
                    {
                        string validity = ini.IniReadValue("ParamInfo", "Validity");

                        if ((validity != null) && (validity.Length > 0))
                        {
                            DateTime tParamValidity = Convert.ToDateTime(validity);
                            TimeSpan tDiffTimeSpan = DateTime.Now.Subtract(tParamValidity);

                            if (Math.Abs(tDiffTimeSpan.TotalMinutes) < 1)
                            {
                                bTeamWork = true;
                            }
                            else
                            {
                                // ActivedWorkBook may pick a workbook marked CanBeTranslate rather
                                // than Excel's active one, so this checks that workbook's folder.
                                string sBookPath = ActivedWorkBook.Path;
                                string tInfoFile = Path.Combine(sBookPath, "TCAT_TaskInfo.ini");
                                if (File.Exists(tInfoFile))
                                {
                                    ini = new IniFile(tInfoFile);
                                    string tIsTeamWork = ini.IniReadValue("TaskParam", "IsTeamWork");
                                    if (tIsTeamWork.Trim().CompareTo("1") == 0) bTeamWork = true;
                                }
                            }

                        }
                    }
                }

            }
            catch
            {
            }
            return bTeamWork;
        }

        #region "处理窗口切换的时候，翻译助理的跳转处理 20120106"
        /// <summary>
        /// Searches _DocConfigList for the entry whose BookName equals ActivedWorkBook's path, a
        /// backslash and its name. The first match wins. When nothing matches or the list is empty,
        /// the method logs and returns null.
        /// </summary>
        public DocumentConfig GetCurrentConfig()
        {
            DocumentConfig foundConfig = null;
            string wpath = "----";
            foreach (DocumentConfig docConfig in _DocConfigList)
            {
                // The key is rebuilt on every pass by reading ActivedWorkBook, which itself
                // searches listWorkbook each time.
                wpath = Globals.ThisAddIn.ActivedWorkBook.Path + "\\" + Globals.ThisAddIn.ActivedWorkBook.Name;
                if (docConfig.BookName == wpath)
                {
                    foundConfig = docConfig;
                    break;
                }
            }
            if (foundConfig == null)
            {
                PubFunction.TestMsg("DocumentConfig文件 = null");
            }

            return foundConfig;
        }

        /// <summary>
        /// Adds a bare DocumentConfig carrying only BookName for a workbook that is not yet listed,
        /// so repeated calls for the same workbook leave one entry. For a workbook in a local
        /// folder the key equals its FullName; for an unsaved workbook Path is empty and the key is
        /// a backslash followed by the name.
        /// </summary>
        public void AddDocConfig(Excel.Workbook Wb)
        {
            if (Wb == null) return;
            DocumentConfig foundDocConfig = null;
            foreach (DocumentConfig docConfig in _DocConfigList)
            {
                if (docConfig.BookName == Wb.Path + "\\" + Wb.Name)
                {
                    foundDocConfig = docConfig;
                    break;
                }
            }
            if (foundDocConfig == null)
            {
                var docConfig = new DocumentConfig();
                docConfig.BookName = Wb.Path + "\\" + Wb.Name;
                _DocConfigList.Add(docConfig);
            }
        }


        #region "新开工作薄的时候，标注该工作薄是由翻译助理打开的还是 导入工具打开的。"
        /// <summary>
        /// False until ManuscriptStartup sets it. IsCooperativeWork uses it to choose between
        /// StartupMode and re-reading the ini files.
        /// </summary>
        private bool teamWorkMarkFromWbOpened;
        #endregion

        //工作薄打开
        void OnWorkBookOpen(Excel.Workbook Wb)
        {
            // Workbooks the import tool opened are skipped and are not added to listWorkbook here.
            // Others get a fresh DocumentConfig that ManuscriptStartup fills, stored with the
            // workbook in a new WorkbookAid together with the open time and a new GUID string. A
            // workbook already listed by reference is not added again, so its earlier
            // configuration stays in force.
            PubFunction.TestEnterMethod("OnWorkBookOpen");
            if (IsUseToolOpen(Wb))
            {
                PubFunction.TestMsg("导入工具打开稿件，跳过！");
                PubFunction.TestExitMethod("OnWorkBookOpen,JudgeWhetherImportToolOpen");
                return;
            }

            try
            {
                DocumentConfig aDocConfigCopy = new DocumentConfig();
                ManuscriptStartupMode mode = ManuscriptStartup(Wb, aDocConfigCopy);
                // BookName here is FullName, unlike the Path + backslash + Name key used by the
                // _DocConfigList methods.
                aDocConfigCopy.BookName = Wb.FullName;

                WorkbookAid foundWb = listWorkbook.Find(wb =>
                {
                    return wb.Wb == Wb;
                });
                if (foundWb == null)
                {

                    listWorkbook.Add(new WorkbookAid(Wb, DateTime.Now, false, Guid.NewGuid().ToString(), aDocConfigCopy));
                }

                // 单机翻译填充对应的翻译服务器信息
                ExcelHelper.LogDocumentConfig("After ManuscriptStartup", aDocConfigCopy);
                // Only plain StandAlone gets the server URLs from SysConfig. They are set after
                // the entry was added, on the same configuration object the WorkbookAid holds, so
                // the listed entry sees them.
                if (mode == ManuscriptStartupMode.StandAlone)
                {
                    aDocConfigCopy.StandAloneSrvHostUrl = SysConfig.Instance.Tcat2WSUrl;
                    aDocConfigCopy.StandAloneLoginSrvUrl = SysConfig.Instance.StandAloneLoginSrvUrl;
                    aDocConfigCopy.StandAloneWTMSrvUrl = SysConfig.Instance.Tcat2SvrNameGetMatchSent;
                }

                if (mode == ManuscriptStartupMode.TWImmediateOpen
                    || mode == ManuscriptStartupMode.NormalOpen
                    || mode == ManuscriptStartupMode.NormalStandAlone
                    )
                {
                    PubFunction.TestMsg("模拟翻译助理点击开始");
                    PubFunction.TestMsg("模拟翻译助理点击结束");
                }
                ExcelHelper.LogWorkbookAid("新开工作薄后的listWorkbook:", listWorkbook);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex.ToString());
            }
            PubFunction.TestExitMethod("OnWorkBookOpen");


            
        }

        //工作薄激活
        void OnWorkBookActive(Excel.Workbook Wb)
        {
            // Only an empty listWorkbook stops here. A workbook that is open but not marked
            // translatable (flag 0) still refreshes the ribbon and resets sheet state.
            PubFunction.TestEnterMethod("OnWorkBookActive");
            //判断当前活动的窗口
            int flag = JudgmentWorkingbook();
            if (flag == -1)
            {
                PubFunction.TestExitMethod("OnWorkBookActive，flag=-1");
                return;
            }

            try
            {
                ExcelHelper.LogWorkbook("激活稿件Workbook：", Wb);
                // DocumentConfig resolves to the active workbook's entry, or to the last one found
                // if none matches. That object drives both the ribbon refresh and the button state
                // below.
                DocumentConfig docConfig = this.DocumentConfig;
                MenuAndToolBar.Instance.RefreshRibbonStates(docConfig);
                ExcelHelper.LogDocumentConfig("激活稿件的DocConfig：", docConfig);
                // This assignment lasts only until ActivedWorkBook is next read, because its
                // getter recomputes the value from listWorkbook.
                Globals.ThisAddIn.ActivedWorkBook = Wb;
                // The sheet IDs and the current source sheet are cleared on each activation;
                // app_SheetActivate performs the same reset on a sheet switch.
                AutoTranslateCls.ActiveSheetID = "";
                ExcelSpirit.Instance.ActivedSheetID = "";
                ExcelSpirit.Instance.CurrentSrcSheet = null;

                // With no configuration the mode defaults to StandAlone. The project term and
                // question buttons are enabled only for TWImmediateOpen and NormalOpen; every
                // other mode disables them.
                ManuscriptStartupMode StartupMode = ManuscriptStartupMode.StandAlone;
                if (docConfig != null)
                {
                    StartupMode = docConfig.StartupMode;
                    PubFunction.TestMsg("读取工作薄的启动模式:" + StartupMode.ToString());
                }
                //双击Excel工作薄文件开启新的Excel实例或者使用Excel打开一个包含有多个工作薄的工作簿时，马上进行工作薄的激活时间判断，翻译助理都没有准备好，
                //不能使用是对的，应该禁用。点击开始才为进入可用状态；始化翻译助理和工作簿中数据的同步是比较费时的。
                if (StartupMode == ManuscriptStartupMode.TWImmediateOpen ||
                    StartupMode == ManuscriptStartupMode.NormalOpen
                    )
                    MenuAndToolBar.Instance.EnableButtons_(PubFunction.AddToList(
                                                           MenuAndToolBar.Instance._captionViewProjectTerm,
                                                           MenuAndToolBar.Instance._captionViewProjectQuestion), true);
                else
                    MenuAndToolBar.Instance.EnableButtons_(PubFunction.AddToList(
                                                          MenuAndToolBar.Instance._captionViewProjectTerm,
                                                          MenuAndToolBar.Instance._captionViewProjectQuestion), false);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex.ToString());
            }
            PubFunction.TestExitMethod("OnWorkBookActive");

          
        }


        //定义名字与Sh里面的WorkSheet_SelectionChange一致
        /// <summary>
        /// 点击单元格
        /// </summary>
        /// <param name="Sh">参数值</param>
        /// <param name="Target">单元格</param>
        public void OnSheetSelectionChange(object Sh, Excel.Range Target)
        {
            // Runs only for a translatable active workbook (flag 1) with the left panel enabled,
            // and then feeds search terms to the assistant form. Cached sentences from the
            // database are preferred; when ReadDataFromDB returns false, the selected cell's text
            // is split instead.
            PubFunction.TestEnterMethod("OnSheetSelectionChange");
            //判断当前活动的窗口
            int flag = JudgmentWorkingbook();
            if (flag == -1 || flag == 0)
            {
                PubFunction.TestExitMethod("OnSheetSelectionChange，当前工作薄不是翻译的工作薄");
                return;
            }

            try
            {
                #region 取依存字段
                DocumentConfig docConfig = this.DocumentConfig;
                // With IsUseLeftPnl at 0, none of the search or picture-word updates below run.
                if (docConfig.IsUseLeftPnl == 0)
                {
                    PubFunction.TestExitMethod("OnSheetSelectionChange，没有打开侧边栏");
                    return;
                }
                
                try
                {
                    // If reading Target.Text gives null or throws, the active cell is used
                    // instead, and whichever cell results becomes ExcelSpirit's current cell.
                    if (Target.Text == null)
                        Target = Globals.ThisAddIn.Application.ActiveCell;
                }
                catch (Exception)
                {
                    Target = Globals.ThisAddIn.Application.ActiveCell;
                }
                ExcelSpirit.Instance.CurrCell = Target;
                #endregion

                string[] sentences;
                #region 从数据库填充缓存
                // A true result with zero sentences leaves the search text as it was, and a true
                // result never falls through to the cell-text branch.
                bool bResult = Cache.Instance.ReadDataFromDB(out sentences,docConfig);
                if (bResult)
                {
                    if (sentences.Length == 0)
                    {
                    }
                    else
                    {
                        FormAssistant.Instance.SetSearchText(sentences);
                    }
                }
                #endregion 
                else
                {
                    #region 在活动单元格检索符合查询规则数据
                    string selectedCellText = ExcelSpirit.Instance.GetCellText();
                    // A non-empty cell sets the search only when splitting yields words, so the
                    // previous search survives a cell that splits into nothing. The picture-word
                    // cache is filled with the words whenever the flat window is on.
                    if (!String.IsNullOrEmpty(selectedCellText))
                    {
                        string[] words = ModuleAssist.Instance.SplitSentence(selectedCellText);
                        if (words.Length == 0)
                        {
                        }
                        else
                        {
                            //若没有取到数据，则不设置ListBoxTerm改变查询条件                            
                            FormAssistant.Instance.SetSearchText(words);
                        }

                        //图文互动的填充  
                        if (docConfig.IsUseFlatWindow == 1)
                        {
                            #region "2012-07-13 图文互动本地语料("
                            Cache.Instance.FillSentence(words);
                            #endregion
                        }
                    }
                    else
                    {
                        // An empty cell still calls SplitSentence and passes its result straight
                        // to the search box, even when that result is an empty array, unlike the
                        // non-empty branch.
                        string[] returnWords = ModuleAssist.Instance.SplitSentence(selectedCellText);
                        //每次焦点调整至有内容单元格
                        FormAssistant.Instance.SetSearchText(returnWords);
                    }
                    #endregion
                }

                #region "图文互动"
                // With the flat window on, the first cached record's source goes into the carry
                // box, or an empty cache clears that box. The result text and both labels are then
                // reset before StartThreadAboutLoadData is called for the form.
                if (docConfig.IsUseFlatWindow == 1)
                {
                    ArrayList SentList = Cache.Instance._TransRecArr;
                    if (SentList.Count > 0)
                    {
                        TransRecord transRecord = (TransRecord)SentList[0];
                        if (transRecord != null)
                        {
                            if (!String.IsNullOrEmpty(transRecord.Source))
                            {
                                FrmPicWords.Instance.rtbCarry.Text = transRecord.Source;
                            }
                        }
                    }
                    else
                    {
                        FrmPicWords.Instance.rtbCarry.Text = "";
                    }

                    FrmPicWords.Instance.rtbResult.Text = "";
                    FrmPicWords.Instance.lblRate.Text = MultiLanSwitchMana.GetALanguageText("无");
                    FrmPicWords.Instance.lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("暂无");

                    PicWordsBLL.Instance.StartThreadAboutLoadData(FrmPicWords.Instance);
                }
                #endregion
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            PubFunction.TestExitMethod("OnSheetSelectionChange");


            
        }

        /// <summary>
        /// 工作表发生切换
        /// </summary>
        /// <param name="Sh">参数</param>
        private void app_SheetActivate(object Sh)
        {
            //判断当前活动的窗口
            int flag = JudgmentWorkingbook();
            // Ignored unless the active workbook is translatable (flag 1). With the left panel on,
            // the sheet state is reset. While _isStopAutoTrans is true, the toolbar is also forced
            // to the Ended state and a warning is shown, owned by the configuration's window.
            if (flag == -1 || flag == 0)
            {
                return;
            }

            try
            {
                DocumentConfig docConfig = this.DocumentConfig;
                if (docConfig.IsUseLeftPnl == 1)
                {
                    AutoTranslateCls.ActiveSheetID = "";
                    ExcelSpirit.Instance.ActivedSheetID = "";
                    ExcelSpirit.Instance.CurrentSrcSheet = null;

                    if (MenuAndToolBar._isStopAutoTrans == true)
                    {
                        //切换工作表时工具条上的自动翻译按钮状态不准确，所以必须提示
                        MenuAndToolBar.Instance.TaskFinishedLite(TranslateState.Ended);
                        Msg.ShowMsgBox("自动翻译提示", "自动翻译没有暂停或者结束前请不要切换页面！", MsgType.Warn, ButtonVisible.Ok, docConfig.win32Window);
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex.ToString());
            }
        }


        //工作薄关闭前  
        void OnWorkBookBeforeClose(Excel.Workbook Wb, ref bool Cancel)
        {
            // Setting Cancel to true keeps the workbook open. For an unsaved workbook the add-in
            // shows its own prompt: Yes saves, No sets Saved so Excel closes without asking again,
            // and Cancel keeps both the workbook and its WorkbookAid. In every other case the
            // entry is removed from listWorkbook.
            PubFunction.TestEnterMethod("OnWorkBookBeforeClose");
            //点关闭执行的事件
            if (IsUseToolOpen(Wb))
            {
                PubFunction.TestMsg("导入工具关闭稿件，跳过！");
                PubFunction.TestExitMethod("OnWorkBookBeforeClose,导入工具关闭稿件跳过");
                return;
            };

            try
            {
                ExcelHelper.LogWorkbook("要关闭稿件:", Wb);
                if (!Wb.Saved)
                {
                    bool Pass = true;
                    //关闭单词编辑窗口，一边询问是否需要保存
                    if (FrmPicWords.Instance != null)
                        if (FrmPicWords.Instance.Visible)
                            FrmPicWords.Instance.Hide();

                    DialogResult result = Msg.ShowMsgBoxBySys("系统提示", MultiLanSwitchMana.GetALanguageText("是否保存对") + " “" + Wb.Name + "” " + MultiLanSwitchMana.GetALanguageText("的更改"), MsgType.Confirm);

                    if (result == DialogResult.Yes)
                    {
                        Wb.Save();
                    }
                    else if (result == DialogResult.No)
                    {
                        // Marking the workbook saved without saving discards the edits for this
                        // close, since Excel then sees no unsaved state to prompt about.
                        Wb.Saved = true;
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        Pass = false;
                        Cancel = true;
                    }

                    if (Pass == true)
                    {
                        WorkbookAid foundWb = listWorkbook.Find(wb =>
                        {
                            return wb.Wb == Wb;
                        });
                        if (foundWb != null)
                        {
                            listWorkbook.Remove(foundWb);
                        }
                    }
                }
                else
                {

                    WorkbookAid foundWb = listWorkbook.Find(wb =>
                    {
                        return wb.Wb == Wb;
                    });
                    if (foundWb != null)
                    {
                        listWorkbook.Remove(foundWb);
                    }
                }
                ExcelHelper.LogWorkbookAid("关闭工作薄后的listWorkbook:", listWorkbook);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex.ToString());
            }
            PubFunction.TestExitMethod("OnWorkBookBeforeClose");
        }

        #region 自定义对象使用的归还
        /// <summary>
        /// The three side forms are closed and disposed only when the active configuration enables
        /// them. The other forms are closed whenever their Instance is non-null, regardless of
        /// configuration. The flags come from Globals.ThisAddIn.DocumentConfig, so they reflect
        /// whichever workbook is active at the time.
        /// </summary>
        public void CloseOpenedForms()
        {
            DocumentConfig _docConfig = Globals.ThisAddIn.DocumentConfig;
            if (_docConfig != null)
            {
                if (_docConfig.IsUseLeftPnl == 1)
                {
                    if (FormAssistant.Instance != null)
                    {
                        FormAssistant.Instance.Close();
                        FormAssistant.Instance.Dispose();
                    }
                }
                if (_docConfig.IsUseFlatWindow == 1)
                {
                    if (FrmMatchingSent.Instance != null)
                    {
                        FrmMatchingSent.Instance.Close();
                        FrmMatchingSent.Instance.Dispose();
                    }
                }

                if (_docConfig.IsUseElpTaskPnl == 1)
                {
                    if (FormElpTask.Instance != null)
                    {
                        FormElpTask.Instance.Close();
                        FormElpTask.Instance.Dispose();
                    }
                }
            }
            if (AboutFormSimplified.Instance != null) AboutFormSimplified.Instance.Close();
            if (FrmFeedBack.Instance != null) FrmFeedBack.Instance.Close();
            if (FrmLocalCorpusSearchNew.Instance != null) FrmLocalCorpusSearchNew.Instance.Close();
            if (FormInfomation.Instance != null) FormInfomation.Instance.Close();
            if (FrmPicWords.Instance != null) FrmPicWords.Instance.Close();
            if (FrmViewProjectTerm.Instance != null) FrmViewProjectTerm.Instance.Close();
            if (FrmViewProjectQuestion.Instance != null) FrmViewProjectQuestion.Instance.Close();
            if (FrmAutoTransTooltip.Instance != null) FrmAutoTransTooltip.Instance.Close();
        }
        #endregion

        #region 全局异常捕获
        /// <summary>
        /// Only logs the event's text; it neither handles nor rethrows the exception.
        /// </summary>
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            PubFunction.TestMsg(e.ToString());
        }
        #endregion

        /// <summary>
        /// Wraps Application in ExcelLocale1033Proxy and stores the wrapper back in the same field,
        /// so the Globals.ThisAddIn.Application read next is the wrapped object handed to
        /// AddInStartup. Any failure is logged, so startup errors do not propagate to the host.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            PubFunction.TestEnterMethod("ThisAddIn_Startup");
            try
            {
                Application = (Microsoft.Office.Interop.Excel.Application)Microsoft.Office.Tools.Excel.ExcelLocale1033Proxy.Wrap(typeof(Microsoft.Office.Interop.Excel.Application), Application);
                Excel.Application tApplication = Globals.ThisAddIn.Application;
                AddInStartup(tApplication);
                PubFunction.TestMsg("工具条和菜单加载成功!");
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("出错了", ex);
            }


            
            PubFunction.TestExitMethod("ThisAddIn_Startup");
        }

        /// <summary>
        /// Wraps AddInShutDown so that a cleanup failure is logged instead of propagating to the
        /// host.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            PubFunction.TestEnterMethod("ThisAddIn_Shutdown");
            try
            {
                AddInShutDown();
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            PubFunction.TestExitMethod("ThisAddIn_Shutdown");
        }

        #region VSTO 设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InternalStartup()
        {
            // FinishInitialization calls this only when CheckVersion passes; otherwise neither
            // handler is attached through it.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
        #endregion
        #region 获取当前执行该代码库的工作簿
        /// <summary>
        /// Type.Missing, the value passed for omitted optional parameters in COM interop calls.
        /// </summary>
        private Object missing = System.Type.Missing;
        #endregion

        /// <summary>
        /// The base class receives the host item provider fetched from RuntimeCallback, along with
        /// the names AddIn and ThisAddIn. The callback itself is kept for Initialize.
        /// </summary>
        [DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never)]
        public ThisAddIn(Microsoft.VisualStudio.Tools.Applications.Runtime.IRuntimeServiceProvider RuntimeCallback) :
            base(((Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider)(RuntimeCallback.GetService(typeof(Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider)))), RuntimeCallback, "AddIn", null, "ThisAddIn")
        {
            this.RuntimeCallback = RuntimeCallback;
        }

        /// <summary>
        /// Resolves the host services and the Excel Application, and sets Globals.ThisAddIn, before
        /// the version check, so these are in place even when CheckVersion fails. Visual styles,
        /// cached data and BeginInit run only when the check passes.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        public void Initialize()
        {
            HostItemHost = ((Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider)(this.RuntimeCallback.GetService(typeof(Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider))));
            DataHost = ((Microsoft.VisualStudio.Tools.Applications.Runtime.ICachedDataProvider)(this.RuntimeCallback.GetService(typeof(Microsoft.VisualStudio.Tools.Applications.Runtime.ICachedDataProvider))));
            object application1;
            this.HostItemHost.GetHostObject("Microsoft.Office.Interop.Excel.Application", "Application", out application1);
            this.Application = ((Microsoft.Office.Interop.Excel.Application)(application1));
            // Every handler in this class reaches Application and the tracked workbook state
            // through Globals.ThisAddIn, so it has to point at this instance before any event
            // fires.
            Globals.ThisAddIn = this;
            // Modified: begin
            if (CheckVersion())
            {
                // Modified: end
                System.Windows.Forms.Application.EnableVisualStyles();
                this.InitializeCachedData();
                this.InitializeControls();
                this.InitializeComponents();
                this.InitializeData();
                this.BeginInitialization();
            }
        }

        /// <summary>
        /// 判断Excel版本，支持Excel2003
        /// 此函数是Excel2003 专用的，必须与Excel2003工程的同名函数一模一样。
        /// </summary>
        /// <returns></returns>
        private bool CheckVersion()
        {
            // Parses the first two characters of the version string. Example: 11.0 gives 11 and
            // returns true, while 16.0 gives 16 and returns false.
            if ((int.Parse(this.Application.Version.ToString().Substring(0, 2)) == 11))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 重置 <see cref="IStartup">IStartup</see> 对象以反映项目中的所有应用程序级 <see cref="NamedRange">命名区域</see>所引用的当前值。
        /// </summary>
        /// <remarks>
        /// <para>
        /// 可以使用此方法来刷新因外部数据操作而更改
        /// 应用程序级 <see cref="NamedRange">命名区域</see> 的真实性。
        /// </para>
        /// </remarks>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        public void FinishInitialization()
        {
            // Modified: begin
            if (CheckVersion())
            {
                // Modified: end
                this.InternalStartup();
                // OnStartup follows InternalStartup, so ThisAddIn_Startup is already attached when
                // it runs.
                this.OnStartup();
            }
        }

        /// <summary>
        /// 设置<see cref="IStartup">启动对象</see>的数据绑定属性。
        /// </summary>
        /// <remarks>
        /// <para>
        /// 在 <see cref="IStartup.Initialize">Initialize</see> 和 <see cref="IStartup.FinishInitialization">FinishInitialization</see> 之后立即调用此方法。
        /// </para>
        /// </remarks>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        public void InitializeDataBindings()
        {
            // Modified: begin
            if (CheckVersion())
            {
                // Modified: end
                this.BindToData();
                // BindToData is empty, so the work done here is EndInit, which pairs with the
                // BeginInit issued from Initialize.
                this.EndInitialization();
            }
        }


        /// <summary>
        /// 重写 <see cref="IStartup.OnShutdown">OnShutdown</see> 方法时请先调用
        /// 此基类方法。
        /// </summary>
        /// <remarks>
        /// <para>重写 <see cref="IStartup.OnShutdown">IStartup.OnShutdown</see> 时，必须
        /// 调用 <c><see cref="IStartup.OnShutdown">OnShutdown()</see></c> 基类方法。</para>
        /// </remarks>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        public override void OnShutdown()
        {
            // Modified: begin
            if (CheckVersion())
            {
                // Modified: end
                base.OnShutdown();
            }
        }

        /// <summary>
        /// Skips when there is no cached data service, and fills cached members only when the host
        /// reports the cache as already initialized.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        private void InitializeCachedData()
        {
            if ((this.DataHost == null))
            {
                return;
            }
            if (this.DataHost.IsCacheInitialized)
            {
                this.DataHost.FillCachedData(this);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        private void InitializeData()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        private void BindToData()
        {
        }

        /// <summary>
        /// This helper and the three below it hide the base members with new and forward to
        /// DataHost, which must be non-null by the time they are called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), DebuggerNonUserCode]
        private new void StartCaching(string MemberName)
        {
            this.DataHost.StartCaching(this, MemberName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced), DebuggerNonUserCode]
        private new void StopCaching(string MemberName)
        {
            this.DataHost.StopCaching(this, MemberName);
        }

        [DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Advanced)]
        private new bool IsCached(string MemberName)
        {
            return this.DataHost.IsCached(this, MemberName);
        }

        /// <summary>
        /// BeginInit here and EndInit in EndInitialization bracket the span from Initialize to
        /// InitializeDataBindings.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        private void BeginInitialization()
        {
            this.BeginInit();
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        private void EndInitialization()
        {
            this.EndInit();
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        private void InitializeControls()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        private void InitializeComponents()
        {
        }

        [DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Advanced)]
        private new bool NeedsFill(string MemberName)
        {
            return this.DataHost.NeedsFill(this, MemberName);
        }
        #endregion
    }
}
