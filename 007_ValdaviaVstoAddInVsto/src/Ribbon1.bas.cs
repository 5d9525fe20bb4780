/*
 * Drives the ribbon and toolbar commands of an Excel translation add-in through one lazily created
 * CommandsBar instance. StartAssistant is a toggle: while the document config's IsUseLeftPnl is 0
 * it picks the workbook to translate, prepares its local .dat database, info sheet, options and
 * backup text, then shows the task pane and sets the flag to 1; the next call hides the pane,
 * pop-up window and hot keys and sets it back to 0. The other commands open or toggle helper forms
 * or launch external programs from the work folder, mostly reading the shared DocumentConfig held
 * by Globals.ThisAddIn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.AddInBase;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using IWin32Window = System.Windows.Forms.IWin32Window;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;

namespace Valdavia.VstoAddIn.Vsto
{
    public class CommandsBar
    {
        #region 声明全局变量及其初始
        /// <summary>
        /// Created anew each time the assistant opens and disposed when it closes, so the key
        /// handlers are only wired while the task pane is shown.
        /// </summary>
        private NewHotKey newHotKey;
        /// <summary>
        /// Kept for the life of the instance, so after one successful login the login dialog is not
        /// shown again on later clicks.
        /// </summary>
        private Boolean IsLogined = false;
        /// <summary>
        /// Cleared only after a start made while SysConfig reports a network connection, so offline
        /// starts do not use up the one-time information window.
        /// </summary>
        private bool _FirstStart = true;
        #endregion
        #region 调用其他的应用程序
        /// <summary>
        /// Runs TcatUpdate.exe from the work folder with the argument "Excel2003"; the path is
        /// built by plain concatenation, so WorkPath is expected to end with a separator.
        /// </summary>
        private void Call_OtherTools()
        {
            //调用TcatUpdate.exe 应用程序
            var strFileName = PubFunction.WorkPath() + "TcatUpdate.exe";
            PubFunction.ShellExec(strFileName, "Excel2003");
        }
        #endregion

        private static CommandsBar _instance;

        /// <summary>
        /// Lazily creates the single instance on first access and returns the same object on every
        /// later call.
        /// </summary>
        public static CommandsBar Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CommandsBar();
                }
                return _instance;
            }
        }

        #region 程序入口函数
        /// <summary>
        /// 程序入口
        /// </summary>
        /// <param name="bSuccess"></param>
        public void StartAssistant(ref bool bSuccess)
        {
            #region 检查本地云文件是否加载成功
            // A failed configuration load ends the start with bSuccess false before any login or
            // workbook work is done.
            if (SysConfig.Instance.IsInitError)
            {
                bSuccess = false;
                Msg.ShowMsgBoxBySys("系统提示", "TCloud配置文件加载失败！请重新安装修复此问题！", MsgType.Error, true);//加载文件失败
                return;
            }
            #endregion

            #region 在线登录的时候，登录
            // When login is required and the dialog is cancelled or fails, the method returns
            // without changing bSuccess, leaving the caller's value as it was.
            if (SysConfig.Instance.ShowLoginForm == 1)  //需要登录，才启翻译助理
            {
                if (!IsLogined)
                {
                    var nLoginForm = new LoginForm(SysConfig.Instance.LoginUser, SysConfig.Instance.LoginPwd);
                    nLoginForm.ShowDialog();
                    IsLogined = nLoginForm.IsLogined;
                }
                if (!IsLogined) return;
            }
            #endregion
            #region 主要函数进入
            try
            {
                // Set false before any work so that an early return or an exception caught below
                // reports failure; only the open branch sets it true at the end.
                bSuccess = false;
                BLLOperate.Instance.CheckEnvironment();
                List<WorkbookAid> listWorkbook = Globals.ThisAddIn.ListWorkbook;
                #region 译稿为空/只有一篇的处理
                // A single open workbook is always marked translatable; with no workbooks in the
                // list, no workbook is marked here.
                if (listWorkbook.Count == 1)
                {
                    var wbAid = listWorkbook[0];
                    if (!wbAid.CanBeTranslate)
                        wbAid.CanBeTranslate = true;
                }
                    //处理多文档
                else if (listWorkbook.Count >= 2)
                {
                    // With two or more workbooks: if exactly one is already being translated and
                    // the active workbook is a different listed one, the user is told to close the
                    // others and the start stops; otherwise the active workbook becomes the one to
                    // translate.
                    var TrueAid = listWorkbook.FindAll(wbAid => wbAid.CanBeTranslate);
                    if (TrueAid.Count == 1)
                    {
                        WorkbookAid Aid = listWorkbook.Find(wbAid => wbAid.Wb == Globals.ThisAddIn.Application.ActiveWorkbook);
                        if (Aid != null && !Aid.CanBeTranslate)
                        {
                            //再次提示
                            Msg.ShowMsgBox("翻译助理提示",
                                MultiLanSwitchMana.GetALanguageText("您已经在翻译稿件 ") + TrueAid[0].Wb.FullNameURLEncoded +
                                Environment.NewLine +
                                MultiLanSwitchMana.GetALanguageText("您不能同时翻译两篇或两篇以上的稿件，请先关闭另外的Excel ，重新点击翻译助理！"),
                                MsgType.Information, ButtonVisible.OK);
                            return;
                        }
                    }
                        //已经存在一篇在翻译，然后再次点击某个窗口的翻译助理，需要给用户以提示
                    else
                    {
                        // In the zero-or-several-translatable case the user confirms the active
                        // workbook, unless team work is reported; answering No stops the start.
                        if (!Globals.ThisAddIn.IsTeamWork(null))
                        {
                            DialogResult rs = Msg.ShowMsgBox("翻译助理提示",
                                MultiLanSwitchMana.GetALanguageText("您选择了稿件 ") +
                                Globals.ThisAddIn.Application.ActiveWorkbook.FullNameURLEncoded + Environment.NewLine +
                                MultiLanSwitchMana.GetALanguageText("确认使用该稿件翻译？"), MsgType.Ask);
                            if (rs == DialogResult.No)
                                return;
                        }
                        WorkbookAid Aid = listWorkbook.Find(wbAid => wbAid.Wb == Globals.ThisAddIn.Application.ActiveWorkbook);
                        if (Aid != null && !Aid.CanBeTranslate)
                            Aid.CanBeTranslate = true;
                    }
                }
                #endregion

                ExcelHelper.LogWorkbookAid("确定翻译稿件后的listWorkbook:", listWorkbook);
                // A missing document config ends the start silently, with bSuccess still false.
                DocumentConfig nDocConfig = Globals.ThisAddIn.DocumentConfig;
                if (nDocConfig == null) return;

                Workbook wbk = Globals.ThisAddIn.ActivedWorkBook;
                // Wraps the workbook window as an owner so the pop-up forms shown later stay
                // attached to this Excel window.
                nDocConfig.win32Window = new ExcelWin32Window(wbk);
                #region 点击翻译助理图标以后的入口函数

                // IsUseLeftPnl 0 means the pane is closed, so this branch opens and sets up the
                // assistant; the else branch closes it.
                if (nDocConfig.IsUseLeftPnl == 0)
                {
                    nDocConfig.ReadPublicOptions();
                    BLLOperate.Instance.OnCallBackSaveOption();

                    #region 创建本地数据库文件，并打开
                    //如果是在某个目录下的文件，则创建在该目录下，否则放在"我的文档目录下"
                    var transDbFile = string.Empty;
                    // The database sits next to the workbook as its full name plus ".dat", e.g.
                    // C:\Docs\a.xlsx gives C:\Docs\a.xlsx.dat; an unsaved workbook has an empty
                    // Path, so the file goes to the My Documents folder instead.
                    if (!string.IsNullOrEmpty(wbk.Path)) transDbFile = wbk.Path + "\\" + wbk.Name + ".dat";
                    else
                    {
                        var personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        transDbFile = System.IO.Path.Combine(personal, wbk.Name + ".dat");
                    }

                    PubFunction.TestMsg("启动翻译助理,数据验证开始.");
                    // A new file gets a fresh database; an existing one is kept and cleaned of
                    // records that do not belong to this workbook.
                    if (!System.IO.File.Exists(transDbFile))
                    {
                        PubFunction.TestMsg("启动翻译助理 数据库文件 " + transDbFile + " 不存在", "创建全新的数据库及表");
                        BLLOperate.Instance.OpenTransDB(transDbFile);
                    }//如果DAT文件存在，
                    else
                    {
                        PubFunction.TestMsg("启动翻译助理 数据库文件 " + transDbFile + " 存在", "删除掉非该译稿的数据");
                        BLLOperate.Instance.RemoveInvalidateRecords(transDbFile);
                    }
                    PubFunction.TestMsg("启动翻译助理,数据验证结束！");
                    nDocConfig.TransDBFile = transDbFile;
                    #endregion
                    #region 修改行业文件

                    // Only in stand-alone mode with SystemVer "TYZJ" is the industry list fetched
                    // and HangYe.ini rewritten; the list is reloaded afterwards even when nothing
                    // was written.
                    if (Globals.ThisAddIn.IsStandAlone(nDocConfig) && SysConfig.Instance.SystemVer == "TYZJ")
                    {
                        //取行业列表
                        var vHangyelist = CorporaVisitorByStandAloneForTY.Instance.GetHangyeList();
                        if (vHangyelist != null && vHangyelist.Count > 0)
                        {
                            var strHangyes = Path.Combine(PubFunction.WorkPath(), "HangYe.ini");
                            //覆盖行业文件
                            if (File.Exists(strHangyes))
                            {
                                // Each industry becomes one "Name=Id" line, written as UTF-16
                                // text; the file is overwritten only if it already exists.
                                var lstHangyes = vHangyelist.ConvertAll(speci => (speci.Name + "=" + speci.Id));
                                File.WriteAllLines(strHangyes, lstHangyes.ToArray(), Encoding.Unicode);
                                PubFunction.TestMsg("覆写 " + strHangyes);
                            }
                        }
                        SysConfig.Instance.LoadHangYe();
                    }
                    #endregion
                    #region 选项设置
                    // A workbook without the info sheet is treated as a new manuscript: the source
                    // and format sheets are copied, the info sheet is added, and a new document ID
                    // is generated.
                    if (!BLLOperate.Instance.WorksheetExists("Sheet_Valdavia_TCAT_Info"))
                    {
                        //译文为空时，才复制 源文、格式 两个页面
                        BLLOperate.Instance.CopySheetsNew();
                        BLLOperate.Instance.AddTCATSheet();
                        //启动翻译助理后，所在的页面停留在【译文】Sheet
                        BLLOperate.Instance.ActiveFirstSheet();
                        //只有是自己创建的译稿，才为其产生OwnDocId
                        nDocConfig.OwnDocID = Guid.NewGuid().ToString();
                        // The options dialog opens right away only when the startup mode is
                        // StartWhenNew.
                        if (nDocConfig.StartupMode == ManuscriptStartupMode.StartWhenNew)
                        {
                            FormSetOption formtmp = new FormSetOption(BLLOperate.Instance.OnCallBackSaveOption);
                            formtmp.LoadOption();
                            formtmp.ShowDialog();
                        }

                        if (nDocConfig.IsAutoBackupFile)
                        {
                            // Backs up the workbook file when auto backup is enabled, only on this
                            // first-time setup path.
                            FileHelper.BackUpFile(Globals.ThisAddIn.ActivedWorkBook.FullName);
                        }
                    }
                    else
                    {
                        // An existing info sheet supplies the saved settings; if either language
                        // ID comes back as -123456789, both IDs are reset to 2052 and 1033 and the
                        // info sheet is rebuilt.
                        DocumentConfigExtend.ReadConfigFromWorkBook(nDocConfig);
                        if (nDocConfig.SrcLanID == -123456789 || nDocConfig.TarLanID == -123456789)
                        {
                            nDocConfig.SrcLanID = 2052;
                            nDocConfig.TarLanID = 1033;
                            var sheet = (Worksheet)Globals.ThisAddIn.Application.Sheets["Sheet_Valdavia_TCAT_Info"];
                            if (sheet != null)
                            {
                                // Alerts are turned off so Excel deletes the sheet without its
                                // confirmation prompt, then turned back on before the sheet is
                                // recreated.
                                Globals.ThisAddIn.Application.DisplayAlerts = false;
                                sheet.Delete();
                                Globals.ThisAddIn.Application.DisplayAlerts = true;
                                BLLOperate.Instance.AddTCATSheet();
                                BLLOperate.Instance.ActiveFirstSheet();
                                //展开的时候，弹出确认对话框
                                if (!Globals.ThisAddIn.IsTeamWork(nDocConfig))
                                {
                                    // Outside team work the user reviews the options; they are
                                    // written to the public options and the info sheet, and the
                                    // workbook is saved so the rebuilt sheet is kept.
                                    FormSetOption formtmp = new FormSetOption(BLLOperate.Instance.OnCallBackSaveOption);
                                    formtmp.LoadOption();
                                    formtmp.ShowDialog();
                                    //被修改后，会影响下面的任务条窗体
                                    nDocConfig.WritePublicOptions();
                                    DocumentConfigExtend.WriteConfigToTCATSheet(nDocConfig);
                                    //设置完个性化选项以后，保存文件
                                    WorkbookAid wbAid = new WorkbookAid();
                                    wbAid.SaveWorkbook(wbk);
                                }
                            }
                        }
                    }
                    #endregion

                    #region 生成ownDocID、负责人ID、获取当前译稿的名字
                    if (nDocConfig.StartupMode == ManuscriptStartupMode.StartWhenNew)
                    {
                        var bolNullFlag = string.IsNullOrEmpty(nDocConfig.OwnDocID);
                        // Checks that the ID has the 8-4-4-4-12 shape of a Guid, ignoring case;
                        // Guid.ToString() output matches this pattern.
                        var bolMatchFlag = Regex.IsMatch(nDocConfig.OwnDocID,
                            @"\b[A-F0-9]{8}(?:-[A-F0-9]{4}){3}-[A-Z0-9]{12}\b", RegexOptions.IgnoreCase);
                        if (bolNullFlag || !bolMatchFlag)
                        {
                            // A missing or malformed ID is replaced, written to the info sheet,
                            // and read back so the config holds exactly what the sheet stores.
                            nDocConfig.OwnDocID = Guid.NewGuid().ToString();
                            DocumentConfigExtend.WriteDocIdToTCATSheet(nDocConfig.OwnDocID);
                            nDocConfig.OwnDocID = DocumentConfigExtend.ReadDocIdFromTCATSheet();
                        }

                        if (nDocConfig.HangYeID == "")
                        {
                            // An empty industry ID falls back to the value of the first entry in
                            // the loaded industry list.
                            nDocConfig.HangYeID = ((TMiniDict)SysConfig.Instance.HangYeList[0]).Value;
                        }
                        nDocConfig.CurDocName = Globals.ThisAddIn.ActivedWorkBook.Name;
                        var userName = SysConfig.Instance.StandAloneUser;
                        var password = SysConfig.Instance.StandAlonePassword;
                        var key = string.Empty;
                        //mode  联网/标准版 
                        if (SysConfig.Instance.IsConnectedWTM)
                        {
                            // Built from the current UserID before it is overwritten below, e.g.
                            // user "amy" with IDs 2052 and 1033 gives "ProjectID_amy_2052_1033";
                            // the task ID is then looked up with this project ID set.
                            nDocConfig.ProjectID = "ProjectID_" + BusinessHelper.GetUserNameFromUserId(nDocConfig.UserID) + "_" + nDocConfig.SrcLanID + "_" + nDocConfig.TarLanID;
                            nDocConfig.TaskID = CorporaVisitorByStandAloneForTY.Instance.GetTaskIDWTM(nDocConfig);
                            nDocConfig.UserID = SysConfig.Instance.StandAloneUser;

                            // Team work parameters are made only after UserID has been replaced
                            // with the stand-alone user, and the sync process starts only when
                            // AllowStartSync is 1.
                            Globals.ThisAddIn.MakeTeamWorkParams(nDocConfig);
                            if (SysConfig.Instance.AllowStartSync == 1)
                            {
                                Globals.ThisAddIn.StartSyncEngineTPMProcess(nDocConfig);
                            }
                        }
                    }
                    #endregion

                    #region 产生Transn格式文本
                    try
                    {
                        // A backup text export is made only when no backup path is recorded or the
                        // recorded file no longer exists.
                        if (string.IsNullOrEmpty(nDocConfig.BackupfilePath) ||
                            nDocConfig.BackupfilePath.Length == 0 ||
                            !File.Exists(nDocConfig.BackupfilePath))
                        {
                            var strFolderName = Path.Combine(PubFunction.WorkPath(), @"WorkTemp\backupfile");
                            if (!Directory.Exists(strFolderName))
                            {
                                Directory.CreateDirectory(strFolderName);
                            }
                            // Each export gets a new Guid-named .txt file under
                            // WorkTemp\backupfile in the work folder, so earlier backups are never
                            // overwritten.
                            var outFile = Path.Combine(strFolderName, Guid.NewGuid() + ".txt");

                            //备份背后的理由是，防止WTM 服务器出现了有些稿件任务无法分配的情况，
                            //导致后来的人无法获取该译稿的分包情况，那么，他们就可以导出该备份文件，自己分析分包情况
                            var transList = ExcelSpirit.Instance.GetSrcSheetList();
                            var bolFlag = ExcelEdit.Instance.ExcelSaveToText(transList, outFile);
                            // The path is stored only when the export reports success;
                            // PreViewMTTranslate later passes this path to the preview program.
                            if (bolFlag)
                            {
                                PubFunction.TestMsg("备份文件已产生：", outFile);
                                nDocConfig.BackupfilePath = outFile;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed export is only logged, so the assistant still opens without a
                        // backup file.
                        PubFunction.TestMsg(ex.ToString());
                    }
                    #endregion

                    // Project info and the language labels are refreshed only when this document's
                    // language pair differs from the one last used by the add-in.
                    if (nDocConfig.SrcLanID != SysConfig.Instance.CurrSrcLanID ||
                        nDocConfig.TarLanID != SysConfig.Instance.CurrTarLanID)
                    {
                        ModuleAssist.Instance.SetPrjInfo();
                        SysConfig.Instance.CurrSrcLanID = nDocConfig.SrcLanID;
                        SysConfig.Instance.CurrTarLanID = nDocConfig.TarLanID;
                        var srcLan = SysConfig.Instance.GetLanTextFromID(nDocConfig.SrcLanID.ToString());
                        var tarLan = SysConfig.Instance.GetLanTextFromID(nDocConfig.TarLanID.ToString());
                        FormAssistant.Instance.SetLanInfo(srcLan, tarLan);
                    }

                    #region 产生关于软件的提示信息
                    if (_FirstStart && SysConfig.Instance.IsConnectedNet)
                    {
                        if (SysConfig.Instance.Infomationshow_enabled == 1 &&
                            SysConfig.Instance.ShowInfoUrl.Trim() != "")
                        {
                            FormInfomation.Instance.LoadInfomation();
                            // The information window is shown before SetPosition is called, in
                            // line with the note below about showing it before other forms are
                            // disabled.
                            FormInfomation.Instance.Show();
                            //窗体要在禁用窗体之前显示
                            FormInfomation.Instance.SetPosition();
                        }
                        _FirstStart = false;

                    }
                    #endregion

                    #region 翻译记忆动态匹配窗体
                    // The matching window follows the saved IsUseFlatWindow setting, shown owned
                    // by the Excel window or hidden.
                    if (nDocConfig.IsUseFlatWindow == (int)YesOrNo.Yes)
                    {
                        if (FrmPicWords.Instance != null)
                        {
                            FrmPicWords.Instance.Show(nDocConfig.win32Window);
                        }
                    }
                    else
                    {
                        if (FrmPicWords.Instance != null)
                        {
                            FrmPicWords.Instance.Hide();
                        }
                    }
                    #endregion

                    #region 因窗体隐藏或者调用论坛网页，导致软件热键失效，在此更正
                    // Re-registers the hot keys on each open and routes key down and key up to the
                    // business layer handlers.
                    newHotKey = new NewHotKey();
                    newHotKey.OnKeyDownEvent += new KeyEventHandler(BLLOperate.Instance.OnKeyDownEventHandler);
                    newHotKey.OnKeyUpEvent += new KeyEventHandler(BLLOperate.Instance.OnKeyUpEventHandler);
                    #endregion

                    //启动时，保存文件，写入DocumentConfig的表头信息
                    DocumentConfigExtend.WriteConfigToTCATSheet(nDocConfig);
                    // Saves the workbook so the info sheet header written just above is kept in
                    // the file.
                    WorkbookAid wbAid1 = new WorkbookAid();
                    wbAid1.SaveWorkbook(wbk);

                    // The pane is shown before IsUseLeftPnl is set to 1 and saved, so the next
                    // call takes the close branch.
                    BLLOperate.Instance.MakeTaskPaneDisplay(true);
                    nDocConfig.IsUseLeftPnl = 1;
                    nDocConfig.WritePublicOptions();
                    bSuccess = true;
                }
                else if (nDocConfig.IsUseLeftPnl == 1)
                {
                    // Closing path: the flag is reset, then the pane, the matching window and the
                    // hot keys are released; bSuccess false tells the caller the assistant is now
                    // off.
                    nDocConfig.IsUseLeftPnl = 0;
                    BLLOperate.Instance.MakeTaskPaneDisplay(false);

                    #region 隐藏所有的弹出窗体
                    if (FrmPicWords.Instance != null
                        && FrmPicWords.Instance.Visible)
                    {
                        FrmPicWords.Instance.Hide();
                    }
                    #endregion
                    #region 释放热键
                    if (newHotKey != null)
                    {
                        newHotKey.Dispose();
                    }
                    #endregion

                    bSuccess = false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any error during setup or teardown is only logged; bSuccess keeps whatever value
                // it had when the error occurred.
                PubFunction.TestMsg(ex);
            }
            #endregion
        }
        #endregion

        #region 设置选项
        /// <summary>
        /// 设置选项：主要应用于翻译助理初始的时候
        /// </summary>
        public void SetOption(DocumentConfig aDocConfig)
        {
            try
            {
                // The options dialog is modal, so the public options are written and the project
                // info refreshed only after it closes.
                FormSetOption frmSetOption = new FormSetOption(BLLOperate.Instance.OnCallBackSaveOption);
                frmSetOption.LoadOption();
                frmSetOption.ShowDialog();
                //被修改后，会影响下面的任务条窗体
                aDocConfig.WritePublicOptions();
                ModuleAssist.Instance.SetPrjInfo();
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
                // Errors are logged and reported in a short message box instead of being passed to
                // the caller.
                FrmMsg.Show("选项设置出错啦!");
            }
        }
        #endregion

        #region 辅助翻译
        /// <summary>
        /// 辅助翻译
        /// </summary>
        public ButtonStates AssistedTranslate()
        {
            ButtonStates pressedState = ButtonStates.UP;

            var docconfig = Globals.ThisAddIn.DocumentConfig;
            // Toggles the matching window by the IsUseFlatWindow flag and returns DOWN when it is
            // now shown, UP when hidden; a flag value that is neither Yes nor No changes nothing
            // and returns UP.
            if (docconfig.IsUseFlatWindow == (int)YesOrNo.No)
            {
                docconfig.IsUseFlatWindow = (int)YesOrNo.Yes;
                FrmPicWords.Instance.SrcTextBox.Clear();
                FrmPicWords.Instance.TarTextBox.Clear();

                FrmPicWords.Instance.StartPosition = FormStartPosition.Manual;

                // The window is placed at a point computed from the Excel window handle, after
                // StartPosition is set to Manual so the Left and Top values are used.
                POINT loc = FrmPicWords.Instance.GetLocationBottom(docconfig.win32Window.Handle);

                FrmPicWords.Instance.Left = loc.X;
                FrmPicWords.Instance.Top = loc.Y;

                FrmPicWords.Instance.Show(docconfig.win32Window);

                pressedState = ButtonStates.DOWN;

                // Fires the selection handler with the active sheet and cell so the newly shown
                // window is filled at once, without waiting for the next selection change.
                Globals.ThisAddIn.OnSheetSelectionChange(Globals.ThisAddIn.Application.ActiveSheet,
                    Globals.ThisAddIn.Application.ActiveCell);
            }
            else if (docconfig.IsUseFlatWindow == (int)YesOrNo.Yes)
            {
                FrmPicWords.Instance.Hide();
                pressedState = ButtonStates.UP;
                docconfig.IsUseFlatWindow = (int)YesOrNo.No;
            }
            return pressedState;
        }
        #endregion

        #region 添加译员自定义术语
        /// <summary>
        /// 添加译员自定义术语
        /// </summary>
        public ButtonStates AddTerm()
        {
            ButtonStates pressedState = ButtonStates.UP;

            var docconfig = Globals.ThisAddIn.DocumentConfig;
            // A hidden term form is shown owned by the Excel window and reported as DOWN; a
            // visible one is only brought to the front and reported as UP.
            if (!FormAddTerm.Instance.Visible)
            {
                FormAddTerm.Instance.Show(docconfig.win32Window);
                pressedState = ButtonStates.DOWN;
            }
            else
            {
                FormAddTerm.Instance.BringToFront();
                pressedState = ButtonStates.UP;
            }
            return pressedState;
        }
        /// <summary>  
        /// 上传语料管理
        /// </summary> 
        public void CorpusManage()
        {
            var docConfig = Globals.ThisAddIn.DocumentConfig;
            #region 语料管理
            // Launches CAM.EXE from the work folder, passing the path of SyncParamFile.ini as its
            // argument.
            var strFileName = PubFunction.WorkPath() + "CAM.EXE";
            var ini = PubFunction.WorkPath() + "SyncParamFile.ini";

            PubFunction.ShellExec(strFileName, ini);
            #endregion
        }

        #endregion

        #region 帮助说明
        /// <summary>
        /// 帮助说明
        /// </summary>
        public void HelpInfo()
        {
            var gnr = PubFunction.WorkPath() + "Help_TCloud.chm";
            // The help file is opened only when this check returns false.
            var isFailed = PubFunction.IsExsitsExe("hh", "TCloud", "TCloud");
            if (!isFailed)
            {
                PubFunction.ShellExec(gnr, "");
            }
        }

        #endregion

        #region 关于TCAD
        /// <summary>
        /// 关于TCAT
        /// </summary>
        public void AboutTCAT()
        {
            // Toggles the about form and sets the matching toolbar button, found by its caption,
            // to down when shown and up when hidden.
            var tmp = AboutFormSimplified.Instance;
            if (!tmp.Visible)
            {
                MenuAndToolBar.Instance.SetBtnState(new List<string>() { MenuAndToolBar.Instance._captionOfAboutTCAT }
                        , MsoButtonState.msoButtonDown);
                tmp.SetVersion(SysConfig.Instance.CurrVer);
                tmp.Show();
            }
            else
            {
                MenuAndToolBar.Instance.SetBtnState(new List<string>() { MenuAndToolBar.Instance._captionOfAboutTCAT }
                        , MsoButtonState.msoButtonUp);
                tmp.Hide();
            }
        }
        #endregion

        #region 版本信息
        /// <summary>
        /// 版本信息
        /// </summary>
        public void ReleaseInfo()
        {
            FormInfomation.Instance.LoadInfomation();
            // The form is registered for UI language switching before it is shown, and positioned
            // after Show, as in the start-up path.
            MultiLanSwitchMana.RegistryInstance(FormInfomation.Instance);
            FormInfomation.Instance.Show();
            FormInfomation.Instance.SetPosition();
        }
        #endregion

        #region 查看项目术语
        /// <summary>
        /// 查看项目术语
        /// </summary>
        public void ViewProjectTerm()
        {
            // Shows a fixed warning that the feature is not available in this edition; no document
            // state is read or changed.
            Msg.ShowMsgBoxBySys("提示", "您现在使用的是标准版，此功能不可用。如果需要使用此功能，请购买专业版。", MsgType.Warning, true);
        }
        #endregion

        #region 查看项目疑问
        /// <summary>
        /// 查看项目疑问
        /// </summary>
        public void ViewProjectQuestion()
        {
            // Shows the same fixed edition warning as ViewProjectTerm.
            Msg.ShowMsgBoxBySys("提示", "您现在使用的是标准版，此功能不可用。如果需要使用此功能，请购买专业版。", MsgType.Warning, true);
        }
        #endregion

        #region 导出Transn文件或Excel文件
        public void ExportToExcelFile()
        {
            FrmExportToExcel.ShowExport();
        }
        #endregion

        #region 预览机器翻译效果
        /// <summary>   
        /// 预览CEE稿件
        /// </summary>
        public void PreViewMTTranslate()
        {
            try
            {
                DocumentConfig doc = Globals.ThisAddIn.DocumentConfig;
                var strDir = PubFunction.WorkPath();
                // Drops the last character of the work path, its trailing separator, so the folder
                // can be passed as the last argument.
                strDir = strDir.Substring(0, strDir.Length - 1);
                // Five values are joined with quote-space-quote separators: source ID, target ID,
                // backup text path, UI language ID and the work folder.
                var strArgs = doc.SrcLanID + "\" \"" + doc.TarLanID + "\" \"" + doc.BackupfilePath + "\" \"" + MultiLanSwitchMana.LanID + "\" \"" + strDir;
                var strFileName = PubFunction.WorkPath() + "\\MiteRia.exe";
                PubFunction.TestMsg(string.Format("预览机器译文:{0},\n{1}", strArgs, strFileName));
                PubFunction.ShellExec(strFileName, strArgs);
            }
            catch (Exception ex)
            {
                // Launch errors are only logged, so the ribbon command never throws.
                PubFunction.TestMsg("预览机器译文", ex.ToString());
            }

        }
        #endregion

        #region 设置界面语言类型
        public void ChangeUILanguage()
        {
            FrmMultiLanSwitchMana frmMultiLanSwitch = new FrmMultiLanSwitchMana();
            // The language dialog is modal; BringToFront runs only after it has closed.
            frmMultiLanSwitch.ShowDialog();
            frmMultiLanSwitch.BringToFront();
        }
        #endregion

        #region 反馈
        public ButtonStates FeedBack()
        {
            ButtonStates btnState = ButtonStates.UP;
            // Toggles the feedback form and returns DOWN when it is now shown, UP when hidden.
            if (!FrmFeedBack.Instance.Visible)
            {
                btnState = ButtonStates.DOWN;
                FrmFeedBack.Instance.Show();
            }
            else
            {
                btnState = ButtonStates.UP;
                FrmFeedBack.Instance.Hide();
            }
            return btnState;
        }
        #endregion
    }
}
