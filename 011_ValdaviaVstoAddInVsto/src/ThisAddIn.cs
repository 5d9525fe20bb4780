/*
 * Keeps per-window state for Word documents and drives the translation side panel and floating
 * form from Word events. Each document window gets a SidebarControl task pane in TranDisplayPanes,
 * paired with a DocumentConfig in DocConfigList that the sidebar holds. When GetCurrentConfig
 * finds no config, AddTaskPaneToWindow creates the pair. The new, open, activate,
 * selection-change, before-close and before-save handlers look up that config and pass work to the
 * FrmPicWords, Translate and UserTrans singletons. Lookups that receive a null document fall back
 * to activeDoc and then to Word's ActiveDocument. While searching, they drop entries whose
 * document window can no longer be read.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.Framework.Core;
using Valdavia.VstoAddIn.Vsto.WordBase.CommRibbonButtons;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    [ComVisible(false)]
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// Created on the first IRibbonExtensibility request in RequestService and reused after
        /// that, so the Ribbon property returns null until Word has asked for the ribbon.
        /// </summary>
        private Ribbon_Net20 ribbon;
        /// <summary>
        /// Starts as Anonymous and changes only through the RoleVisitorModeOfTCloud setter;
        /// GetRoleVisitMode works out a mode without writing it here.
        /// </summary>
        private RoleVisitorMode _RoleVisitorModeOfTCloud = RoleVisitorMode.Anonymous;
        /// <summary>
        /// Panes created by AddTaskPaneToWindow, matched to document windows by their Window.
        /// GetCurrentConfig, GetCurrentLeftPnl, AddTaskPaneToWindow and MakeTaskPaneDisplay drop
        /// stale entries from this list only; RemoveTaskPaneFromWindow also removes the pane from
        /// CustomTaskPanes.
        /// </summary>
        private List<Microsoft.Office.Tools.CustomTaskPane> TranDisplayPanes;
        /// <summary>
        /// Configs created by AddTaskPaneToWindow, each held by one sidebar through
        /// SidebarControl.DocConfig; entries leave on document close or when their document's
        /// window can no longer be read.
        /// </summary>
        private List<DocumentConfig> DocConfigList;
        /// <summary>
        /// The document that null-document lookups fall back to before Word's ActiveDocument. The
        /// new and open handlers set it, and the activate handler sets it or clears it to null for
        /// a document without the left panel.
        /// </summary>
        public Microsoft.Office.Interop.Word.Document activeDoc = null;
        /// <summary>
        /// Application_DocumentOpen registers the document only while this is false; when true,
        /// that open is skipped once and the flag goes back to false.
        /// </summary>
        private bool wordIsOpen = false;
        #region delegate to Word

        /// <summary>
        /// Type.Missing, the value that marks an omitted optional argument in Word interop calls.
        /// </summary>
        private object missing = System.Type.Missing;

        #endregion
        #region Word custom ribbon



        /// <summary>
        /// Null until RequestService has built the ribbon.
        /// </summary>
        public Ribbon_Net20 Ribbon
        {
            get
            {
                return ribbon;
            }
        }
        #endregion

        /// <summary>
        /// VSTO asks the add-in for services by GUID; the ribbon request always gets the same
        /// Ribbon_Net20 instance, built on the first call.
        /// </summary>
        protected override object RequestService(Guid serviceGuid)
        {
            // 将获取功能区的请求重定向到提供修补程序功能的功能区对象。
            if (serviceGuid == typeof(Microsoft.Office.Core.IRibbonExtensibility).GUID)
            {
                if (ribbon == null)
                {
                    ribbon = new Ribbon_Net20();
                }
                return ribbon;
            }

            // Any other service GUID is left to the base AddIn.
            return base.RequestService(serviceGuid);
        }

        /// <summary>
        /// Cancel arrives by reference, so a handler that ran earlier may already have stopped the
        /// save; the serializer state is written into the document only when the save will go
        /// ahead.
        /// </summary>
        private void Application_DocumentBeforeSave(Word.Document Doc, ref bool SaveAsUI, ref bool Cancel)
        {
            if (Cancel == false)
            {
                MifXmlManager.Instance.SaveSerializer(Doc);
            }
        }
       
        /// <summary>
        /// Ends the NewSyncEngine process when the add-in shuts down; any exception is swallowed so
        /// shutdown goes on.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            try
            {
                PubFunction.KillExe("NewSyncEngine");
            }
            catch
            {

            }
        }       
        /// <summary>
        /// Never null, because GetWorkConfig returns a fresh, unregistered DocumentConfig when
        /// nothing matches.
        /// </summary>
        public DocumentConfig DocumentConfig
        {
            get
            {
                return this.GetWorkConfig();
            }
        }
        public RoleVisitorMode RoleVisitorModeOfTCloud
        {
            get
            {
                return this._RoleVisitorModeOfTCloud;
            }
            set
            {
                this._RoleVisitorModeOfTCloud = value;
            }
        }
        /// <summary>
        /// Reads through Globals.ThisAddIn, which the designer's Initialize sets to this instance
        /// before any startup code runs.
        /// </summary>
        public Word.Document ThisDocument
        {
            get
            {
                return Globals.ThisAddIn.Application.ActiveDocument;
            }
        }
        public Word.Selection WSelection
        {
            get
            {
                return Globals.ThisAddIn.Application.Selection;
            }
        }
        public Word.Application WApp
        {
            get
            {
                return Globals.ThisAddIn.Application;
            }
        }
        #region Event From Word

        /// <summary>
        /// 新建文档
        /// </summary>
        /// <param name="Doc"></param>
        private void Application_NewDocumentEvent(Word.Document Doc)
        {
            // Registers a new document: it becomes activeDoc, gets a pane and config if it has
            // none, and starts Translate only when its config enables the left panel. All
            // exceptions are swallowed.
            PubFunction.TestMsg("Application_NewDocumentEvent");
            try
            {
                this.activeDoc = Doc;
                DocumentConfig config = this.GetCurrentConfig(Doc);
                if (config == null)
                {
                    this.AddTaskPaneToWindow(Doc);
                    // AddTaskPaneToWindow returns nothing, so the config is looked up again; it
                    // stays null if adding failed, because AddTaskPaneToWindow only logs that
                    // failure.
                    config = this.GetCurrentConfig(Doc);
                }
                // IsUseLeftPnl is an int flag in which 1 means the translation panel is enabled
                // for this document.
                if ((config != null) && (config.IsUseLeftPnl == 1))
                {
                    Translate.Instance.InitWithConfig(config);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 打开文档
        /// </summary>
        /// <param name="Doc"></param>
        public void Application_DocumentOpen(Word.Document Doc)
        {
            PubFunction.TestMsg("Application_DocumentOpen");
            PubFunction.TestEnterMethod("Application_DocumentOpen");
            try
            {
                // Runs on every open, before the wordIsOpen check, so serialized tags are loaded
                // even when registration is skipped.
                MifXmlManager.Instance.LoadSerializer(); // 开启文件是，先检查是否含有序列化之后的标签对
                if (!wordIsOpen)
                {
                    this.activeDoc = Doc;
                    string path = Doc.FullName;
                    DocumentConfig docConfig = this.GetCurrentConfig(Doc);
                    if (docConfig == null)
                    {
                        #region 非语帆插件打开时，把详情对照
                        this.AddTaskPaneToWindow(Doc);
                        docConfig = this.GetCurrentConfig(Doc);
                        #endregion
                    }
                    // Each document registered here starts with team work off. If
                    // AddTaskPaneToWindow could not add a config, docConfig is null at this point
                    // and the catch below logs the exception.
                    docConfig.TeamWorkBool = false;
                    // Returning here skips TestExitMethod, so the exit trace is written only when
                    // the open is skipped or throws.
                    return;
                }
                else
                {
                    wordIsOpen = false;
                }
            }
            catch (Exception exp)
            {
                PubFunction.TestMsg(exp);
            }
            PubFunction.TestExitMethod("Application_DocumentOpen");
        }
        /// <summary>
        /// 选择内容变更
        /// </summary>
        /// <param name="Sel"></param>

        private void Application_WindowSelectionChange(Word.Selection Sel)
        {
            try
            {
                // Takes the config that GetWorkConfig picks, which prefers the floating form's
                // config over the active document's config.
                DocumentConfig aDocConfig = this.GetWorkConfig();
                if (aDocConfig == null)
                {
                    return;
                }
                // Translation lookup runs only for documents with the panel enabled; for other
                // documents a selection change does nothing.
                if (aDocConfig.IsUseLeftPnl == 1)
                {
                    {
                        // The current sentence is added to history before the new selection is
                        // read.
                        FrmPicWords.Instance.AddHistorySent();
                        Microsoft.Office.Interop.Word.Range preCurRange = null;
                        try
                        {
                            // Duplicate gives an independent Range, so later moves of the
                            // selection do not change the stored position. If reading the range
                            // throws, the selection is moved to the start of the document
                            // (wdStory, wdMove) and read again; a second failure reaches the outer
                            // catch.
                            preCurRange = Sel.Range.Duplicate;
                        }
                        catch
                        {
                            object unit = Word.WdUnits.wdStory;
                            object extend = Word.WdMovementType.wdMove;
                            Globals.ThisAddIn.WSelection.HomeKey(ref unit, ref extend);
                            preCurRange = Sel.Range.Duplicate;
                        }
                        UserTrans.Instance.CurrPosRange = preCurRange;
                        string srcText = "";
                        TTransInfo tTransInfo = new TTransInfo(true);
                        // Read before OpenTranslate so that the early-return test below can
                        // compare the previous sentence with the new one.
                        string preSrcText = UserTrans.Instance.CurrSrcRangeText;
                        #region 取原文的内容
                        // OpenTranslate fills srcText and tTransInfo by reference; when it returns
                        // false, this selection change ends here.
                        if (UserTrans.Instance.OpenTranslate(ref srcText, ref tTransInfo, aDocConfig))
                        #region 非    Xml标签情况
                        {                            
                            Word.Selection oSelection = Globals.ThisAddIn.Application.ActiveWindow.Selection;
                            // With a real selection, the panel search uses the selected text; with
                            // only a caret (Start equals End), it uses the sentence text from
                            // OpenTranslate.
                            if (oSelection.Start != oSelection.End)
                            {
                                Translate.Instance.SetLeftPnlSearchText(oSelection.Text);
                            }
                            else
                            {
                                Translate.Instance.SetLeftPnlSearchText(srcText);
                            }
                            // Skips refilling when the caret moves inside the same sentence. This
                            // requires a previous sentence, the form's source box to match srcText
                            // after Word's manual line break (char 11) becomes " \n", an empty
                            // selection, and an unchanged sentence. For example, clicking twice
                            // inside "Hello." with nothing selected returns here on the second
                            // click.
                            if (!string.IsNullOrEmpty(preSrcText) && (FrmPicWords.Instance.SrcTextBox.Text.Trim().Replace(((char)11).ToString(), " \n") == srcText) && (string.IsNullOrEmpty(preCurRange.Text) && (srcText == preSrcText)))
                            {
                                return;
                            }
                            bool bNew = false;
                            #region  得到了选择

                            // For an untranslated sentence the form's history is tried first. A
                            // hit is HTML-decoded and shown as a Corpus result with match rate 0;
                            // a miss marks the sentence as new.
                            if (!tTransInfo.Transed)
                            {
                                string results = string.Empty;
                                if (FrmPicWords.Instance.TryGetHistoryResult(srcText, out results))
                                {
                                    tTransInfo.TarText = Helper.HtmlDecode(results);
                                    tTransInfo.TarType = TUseTranslate.Corpus;
                                    tTransInfo.MatchRate = 0d;
                                }
                                else
                                {
                                    #region 还没翻译过，
                                    PubFunction.TestMsg("没找到，说明是新句子,翻译并获取译文,进入 GetTransLateEx ");
                                    bNew = true;
                                    #endregion
                                }
                            }

                            #endregion

                            FrmPicWords.Instance.SetXmlText(tTransInfo.IsXmlText, tTransInfo.SrcXmlText);
                            if (!bNew)
                            {
                                // Known or cached sentences are shown at once, with term matches
                                // added from the term lookup.
                                tTransInfo.matchTerms = Translate.Instance.GetTerm(srcText, tTransInfo.matchTerms, aDocConfig);
                                this.FillRecord(srcText, tTransInfo, aDocConfig);
                            }
                            else
                            { 
                                // A new sentence is displayed only when the flat window is on;
                                // otherwise nothing is filled for it.
                                if (aDocConfig.IsUseFlatWindow == 1)
                                {
                                    // 异步查询，暂时放在一个黄色区域，查询完毕后替换相应内容 ,机翻先存起来，等查询术语库和翻译记忆库后，再判断怎么显示。
                                    tTransInfo.TarType = TUseTranslate.MachineTrans;
                                    FillRecord(srcText, tTransInfo, aDocConfig);//有可能还把机翻结果显示出来了
                                    // The callback captures srcText and aDocConfig and fills the
                                    // record again with the asynchronous result, replacing the
                                    // machine-translation record filled just above.
                                    FrmPicWords.Instance.AsynGetTransLate(srcText, aDocConfig, delegate(TTransInfo transInfo)
                                    {
                                        #region  priority level 2
                                        FillRecord(srcText, transInfo, aDocConfig);
                                        #endregion
                                    });
                                }
                            }
                        }
                        #endregion
                        #endregion
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Copies the translation info into a new TransRecord and always stores it on
        /// FrmPicWords.Record; the form is redrawn only when the config enables the flat window.
        /// </summary>
        private void FillRecord(string srcText, TTransInfo aTransInfo, DocumentConfig aDocConfig)
        {
            Helper.LogTransInfo("aTransInfo:", aTransInfo);
            TransRecord aRecord = new TransRecord();
            aRecord.Source = srcText;
            aRecord.Target = aTransInfo.TarText;
            aRecord.MatchRate = aTransInfo.MatchRate;
            aRecord.MatchType = aTransInfo.TarType;
            aRecord.matchSents = aTransInfo.matchSents;
            aRecord.locationSentsArrayList = aTransInfo.locationSentsArrayList;
            aRecord.addTime = aTransInfo.addTime;
            aRecord.addUser = aTransInfo.addUser;
            aRecord.auditStatus = aTransInfo.auditStatus;
            aRecord.Transed = aTransInfo.Transed;
            aRecord.matchTerms = aTransInfo.matchTerms;
            Helper.LogTransRecord("aRecord:", aRecord);
            FrmPicWords.Instance.Record = aRecord;
            if (aDocConfig.IsUseFlatWindow == 1)
            {
                FrmPicWords.Instance.UnInstallResultTextChageEvent();
                FrmPicWords.Instance.ShowTranslateForm(aRecord);
            }
        }
        private void Application_WindowBeforeDoubleClick(Word.Selection Sel, ref bool cancel)
        {
        }
        /// <summary>
        /// 激活文档，此时可能打开了两个文档，应该调用其中的一个进行处理
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="Wn"></param>
        private void Application_WindowActiveEvent(Word.Document Doc, Word.Window Wn)
        {
            // Handles a window activation, which may be one of several open documents. It makes
            // sure the document has a config, keeps activeDoc and the ribbon in step, then shows
            // or hides the floating form.
            DocumentConfig aDocConfig = null;
            try
            {
                aDocConfig = this.GetCurrentConfig(Doc);
                
                // The ribbon state and the active document are refreshed when the active document
                // changes, or when it is a document without the left panel (a newly opened one is
                // already activeDoc). activeDoc is cleared for documents without the left panel, so
                // later lookups with a null document fall back to Word's ActiveDocument.
                if (!Doc.Equals(this.activeDoc) || aDocConfig == null || aDocConfig.IsUseLeftPnl != 1)
                {
                    if (aDocConfig == null)
                    {
                        // A document seen for the first time gets its pane and config here. If
                        // adding fails, aDocConfig stays null and the IsUseLeftPnl read below
                        // throws into the logging catch.
                        this.AddTaskPaneToWindow(Doc);
                        aDocConfig = this.GetCurrentConfig(Doc);
                    }
                    if (aDocConfig.IsUseLeftPnl == 1)
                    {
                        this.activeDoc = Doc;
                    }
                    else
                    {
                        this.activeDoc = null;
                    }
                    // The ribbon buttons follow the settings of the config that just became
                    // active.
                    WordButtonEvent.Instance.RefreshRibbonStates(aDocConfig);
                }
                // The floating form is shown only while SysConfig is in use and this document
                // enables the flat window. Otherwise a visible form is hidden, so switching to a
                // plain document removes it.
                if (SysConfig.Instance.InUse && aDocConfig.IsUseFlatWindow == 1)
                {
                    // A hidden form is shown with the document's stored window handle; an already
                    // visible form gets a plain Show.
                    if (aDocConfig.documentIntPtr != null && !FrmPicWords.Instance.Visible)
                    {
                        FrmPicWords.Instance.Show(aDocConfig.documentIntPtr);
                    }
                    else
                    {
                        FrmPicWords.Instance.Show();
                    }
                }
                else
                {
                    if (FrmPicWords.Instance != null && FrmPicWords.Instance.Visible)
                    {
                        FrmPicWords.Instance.Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }
        private void Application_DeactivateEvent(Word.Document Doc, Word.Window Wn)
        {
        }

        /// <summary>
        /// Closing a document that has no config is left entirely to Word, and Cancel is not
        /// touched.
        /// </summary>
        private void Application_DocumentBeforeClose(Word.Document Doc, ref bool Cancel)
        {
            DocumentConfig aDocConfig = this.GetCurrentConfig(Doc);
            if (aDocConfig == null)
            {
                return;
            }

            // Cancel is reset to false, so a cancel set before this handler runs is overridden;
            // only the Cancel answer below sets it again.
            Cancel = false;
            bool bClose = true;
            try
            {
                // Auto translation is stopped before the prompt and stays stopped even if the user
                // then cancels the close.
                aDocConfig.IsStopAutoTrans = 1;
                if (aDocConfig.IsUseLeftPnl == 1 && !Doc.Saved)//语帆插件处理，Cancel标记是否取消关闭动作
                {
                    // Yes saves. No marks the document as saved, so Word closes it without its own
                    // save prompt. Cancel keeps it open and skips all cleanup below.
                    DialogResult qResult = Msg.ShowMsgBoxBySys("系统提示", MultiLanSwitchMana.GetALanguageText("是否保存对") + " “" + Doc.Name + "” " + MultiLanSwitchMana.GetALanguageText("的更改"), MsgType.YesNoCancel, false);
                    if (qResult == DialogResult.Yes)
                    {
                        Doc.Save();
                    }
                    else if (qResult == DialogResult.No)
                    {
                        Doc.Saved = true;
                    }
                    else if (qResult == DialogResult.Cancel)
                    {
                        bClose = false;
                        Cancel = true;
                    }
                }
            }
            catch
            {
            }

            // Cleanup runs only for panel documents that are really closing.
            if (bClose && aDocConfig.IsUseLeftPnl == 1)
            {
                try
                {
                    // View settings are kept as strings, and an empty string means nothing was
                    // recorded. Convert.ToBoolean accepts "True" or "False" and throws on other
                    // text, which the empty catch absorbs. The values go to the application's
                    // active window.
                    if (aDocConfig.showHiddenText.Length > 0)
                    {
                        Globals.ThisAddIn.Application.ActiveWindow.View.ShowHiddenText = System.Convert.ToBoolean(aDocConfig.showHiddenText);
                    }
                    if (aDocConfig.showBookmarks.Length > 0)
                    {
                        Globals.ThisAddIn.Application.ActiveWindow.View.ShowBookmarks = System.Convert.ToBoolean(aDocConfig.showBookmarks);
                    }
                }
                catch
                {
                }
                try
                {
                    // All steps share one try block, so if ending any of these processes throws,
                    // the config and pane removal after it is skipped for this close.
                    PubFunction.KillExe("SyncEngineTPM");
                    PubFunction.KillExe("MiteRia");
                    PubFunction.KillExe("CAM");
                    PubFunction.KillExe("TermAnnotationTool");
                    Ribbon.CloseTransFun(aDocConfig);
                    // The config leaves DocConfigList and the pane for the closing window leaves
                    // both pane collections; the floating form and the information form are then
                    // hidden.
                    DocConfigList.Remove(aDocConfig);
                    this.RemoveTaskPaneFromWindow(Doc.ActiveWindow);
                    if (FrmPicWords.Instance != null)
                    {
                        FrmPicWords.Instance.Hide();
                    }
                    if (FormInfomation.Instance != null)
                    {
                        FormInfomation.Instance.Hide();
                    }
                }
                catch
                {
                }
            }
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Sends a request to the ShowInfoUrl endpoint with a mac query built from
        /// CorporaVisitor.getHostIpName; any failure is ignored.
        /// </summary>
        private void StatisticsTCloudSum()
        {
            try
            {
                CorporaVisitor letv = new CorporaVisitor();
                letv.RequestTcat2Srv(SysConfig.Instance.ShowInfoUrl + "?mac=" + CorporaVisitor.getHostIpName(), 0);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Returns the ParamFile value from ForTeamWork.ini in the work path, but only if its
        /// Validity timestamp is less than one minute away from now in either direction. For
        /// example, with Validity 10:00:30, a call at 10:01:10 (40 s) returns the path and a call
        /// at 10:02:00 (90 s) returns null. A missing file, empty value or unparseable date also
        /// gives null.
        /// </summary>
        private string isTermWork()
        {
            try
            {
                string filePath =PubFunction.WorkPath()+ "ForTeamWork.ini";
                if (File.Exists(filePath))
                {
                    IniFile ini = new IniFile(filePath);
                    if (ini != null)
                    {
                        string validity = ini.IniReadValue("ParamInfo", "Validity");
                        string paramFile = ini.IniReadValue("ParamInfo", "ParamFile");
                        if (validity != null && validity.Length > 0)
                        {
                            DateTime date = Convert.ToDateTime(validity);
                            TimeSpan span = System.DateTime.Now.Subtract(date);
                            if (Math.Abs(span.TotalMinutes) < 1)
                            {
                                return paramFile;
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            return null;
        }
        /// <summary>
        ///读取"TCAT_TaskInfo.ini"文件，并根据该文件调用单词导入工具 
        /// 处理TCAT发布的任务。
        /// </summary>
        /// <param name="docFilePath">文档路径</param>
        /// <returns>有任务发布时，返回一个IniFile对象，没有任务则返回null</returns>
        private IniFile isTaskWork(string docFilePath)
        {
            try
            {
                // Slashes become backslashes before the folder is cut at the last backslash; for
                // example, "C:/jobs/a.docx" gives "C:\jobs\TCAT_TaskInfo.ini". A path with no
                // backslash makes Substring throw, and the method returns null.
                docFilePath = docFilePath.Replace("/", "\\");
                string strPath = docFilePath.Substring(0, docFilePath.LastIndexOf("\\"));
                string filePath = strPath + "\\TCAT_TaskInfo.ini";
                if (File.Exists(filePath))
                {
                    IniFile ini = new IniFile(filePath);
                    if (ini != null)
                    {
                        string taskID = ini.IniReadValue("TaskParam", "TaskID");
                        if (taskID != null && taskID.Length > 0)
                        {
                            // Only a non-empty TaskID launches ImportCorpus.exe with the ini path;
                            // the ini is returned after the launch.
                            PubFunction.ShellExec(PubFunction.WorkPath() + "ImportCorpus.exe", filePath);
                            return ini;
                        }
                    }
                }
            }
            catch
            {

            }
            return null;
        }
        /// <summary>
        /// Returns PR only when isTermWork yields an existing parameter file whose UserType is
        /// exactly "PR" (case-sensitive); in every other case it returns Anonymous. The stored
        /// RoleVisitorModeOfTCloud is not changed.
        /// </summary>
        public RoleVisitorMode GetRoleVisitMode()
        {
            RoleVisitorMode mode = RoleVisitorMode.Anonymous;
            string paramFile = isTermWork();
            if (!string.IsNullOrEmpty(paramFile) && (File.Exists(paramFile)))
            {
                IniFile ini = new IniFile(paramFile);
                string roleType = ini.IniReadValue("TeamWorkParams", "UserType");
                if (roleType.Equals("PR"))
                {
                    mode = RoleVisitorMode.PR;
                }
            }
            return mode;
        }
        
        /// <summary>
        /// 调用 Application_WindowSelectionChange
        /// </summary>
        public void OnWordSelectionEvent()
        {
            // Runs the selection handler directly while the selection and activation handlers are
            // unhooked. Selection moves made during the call, such as its HomeKey fallback,
            // therefore do not raise them again; they are hooked back afterwards.
            try
            {
                this.UnInstallSelectionChangeEvent();
                UnInstallActivateEvent();
                Application_WindowSelectionChange(Application.Selection);
                this.InstallSelectionChangeEvent();
                InstallActivateEvent();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 添加语帆插件界面
        /// </summary>
        /// <param name="doc"></param>
        public void AddTaskPaneToWindow(Word.Document doc)
        {
            // Ensures the document's active window has a SidebarControl pane. Panes are matched by
            // window and by control type name, and a pane whose window cannot be read counts as
            // stale. When no pane matches, a new config, sidebar and pane are created; when one
            // matches, nothing is created.
            Microsoft.Office.Tools.CustomTaskPane outTaskPane = null;
            Microsoft.Office.Tools.CustomTaskPane lastTaskPane = null;
            Word.Document aDoc = doc;
            // A null document falls back to activeDoc, then to Word's ActiveDocument.
            if (aDoc == null)
            {
                if (this.activeDoc == null)
                {
                    aDoc = Application.ActiveDocument;
                }
                else
                {
                    aDoc = this.activeDoc;
                }
            }
            try
            {
                foreach (Microsoft.Office.Tools.CustomTaskPane tanDisplayPane in TranDisplayPanes)
                {
                    try
                    {
                        // A pane on the right window with some other control type does not match,
                        // and the search goes on.
                        if (tanDisplayPane.Window.Equals(aDoc.ActiveWindow))
                        {
                            if (tanDisplayPane.Control.GetType().Name.Equals("SidebarControl"))
                            {
                                outTaskPane = tanDisplayPane;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the last pane that threw is kept, so at most one stale pane is
                        // cleaned up per call.
                        lastTaskPane = tanDisplayPane;
                        LogHelper.WriteLog("AddTaskPaneToWindow err Find ", ex);
                    }
                }
                if (lastTaskPane != null)
                {
                    try
                    {
                        if (lastTaskPane.Control.GetType().Name.Equals("SidebarControl"))
                        {
                            SidebarControl sidebar = (SidebarControl)(lastTaskPane.Control);
                            this.DocConfigList.Remove(sidebar.DocConfig);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog("AddTaskPaneToWindow err Remove", ex);
                    }
                    // The stale pane leaves TranDisplayPanes only; CustomTaskPanes is not changed
                    // here.
                    TranDisplayPanes.Remove(lastTaskPane);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("AddTaskPaneToWindow err ", ex);
            }
            if (outTaskPane == null)
            {
                try
                {
                    DocumentConfig aDocConfig = new DocumentConfig();//创建文档属性
                    aDocConfig.WordDocument = aDoc;
                    // The config is listed before the pane is created. If CustomTaskPanes.Add
                    // throws, this config stays in DocConfigList without a sidebar, and the
                    // exception is only logged.
                    this.DocConfigList.Add(aDocConfig);
                    SidebarControl oSidebar = new SidebarControl();
                    Microsoft.Office.Tools.CustomTaskPane aOutTaskPane = this.CustomTaskPanes.Add(oSidebar, "示例TCloud", aDoc.ActiveWindow);
                    TranDisplayPanes.Add(aOutTaskPane);
                    // The sidebar links the pane to its config and document; GetCurrentConfig and
                    // GetCurrentLeftPnl depend on these two references.
                    oSidebar.DocConfig = aDocConfig;
                    oSidebar.Document = aDoc;
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("AddTaskPaneToWindow err Add", ex);
                }
            }
        }
        /// <summary>
        /// 关闭文档时移除插件界面，以防下次不刷新
        /// </summary>
        /// <param name="Wn"></param>

        private void RemoveTaskPaneFromWindow(Word.Window Wn)
        {
            // Finds the pane by reference equality (==) on the window object and removes it from
            // both CustomTaskPanes and TranDisplayPanes; the matching config is not removed here.
            try
            {
                #region 如果关闭了文档则都移除 TaskPane
                Microsoft.Office.Tools.CustomTaskPane outTaskPane = null;
                foreach (Microsoft.Office.Tools.CustomTaskPane tanDisplayPane in TranDisplayPanes)
                {
                    if (tanDisplayPane.Window == Wn)
                    {
                        outTaskPane = tanDisplayPane;
                        break;
                    }
                }
                if (outTaskPane != null)
                {
                    this.CustomTaskPanes.Remove(outTaskPane);
                    TranDisplayPanes.Remove(outTaskPane);
                }

                #endregion
            }
            catch
            {
            }
        }
        /// <summary>
        /// 获取指定文档对应的config
        /// </summary>
        /// <param name="doc">文档</param>
        /// <returns></returns>
        public DocumentConfig GetCurrentConfig(Word.Document doc)
        {
            // Returns the config whose document window equals the target document's active window,
            // or null. The search stops at the first match, so stale entries after it are not
            // seen. A config whose window is null or cannot be read is stale, and the last stale
            // one is removed together with its pane.
            DocumentConfig outConfig = null;
            DocumentConfig lastConfig = null;
            Word.Document aDoc = doc;
            if (aDoc == null)
            {
                if (this.activeDoc == null)
                {
                    aDoc = Application.ActiveDocument;
                }
                else
                {
                    aDoc = this.activeDoc;
                }
            }
            try
            {
                foreach (DocumentConfig config in DocConfigList)
                {
                    try
                    {
                        if (config.WordDocument.ActiveWindow == null)
                        {
                            lastConfig = config;
                        }
                        else
                        {
                            try
                            {
                                // A failed comparison is only logged and does not make the config
                                // stale.
                                if (config.WordDocument.ActiveWindow.Equals(aDoc.ActiveWindow))
                                {
                                    outConfig = config;
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                LogHelper.WriteLog("GetCurrentConfig err Find ", ex);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        lastConfig = config;
                        LogHelper.WriteLog("GetCurrentConfig err other", ex);
                    }
                }
                if (lastConfig != null)
                {
                    try
                    {
                        SidebarControl sidebar = null;
                        Microsoft.Office.Tools.CustomTaskPane tanp = null;
                        // The loop does not stop at a match, so the last pane holding the stale
                        // config is the one removed.
                        foreach (Microsoft.Office.Tools.CustomTaskPane tan in TranDisplayPanes)
                        {
                            if (tan.Control.GetType().Name.Equals("SidebarControl"))
                            {
                                sidebar = (SidebarControl)tan.Control;
                                if (sidebar.DocConfig.Equals(lastConfig))
                                {
                                    tanp = tan;
                                }
                            }
                        }
                        if (tanp != null)
                        {
                            TranDisplayPanes.Remove(tanp);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog("GetCurrentConfig err Remove", ex);
                    }
                    // The stale config is removed even if finding its pane failed.
                    DocConfigList.Remove(lastConfig);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("GetCurrentConfig err", ex);
            }
            return outConfig;
        }
        /// <summary>
        /// 得到当前工作用的配置，先查询对
        /// </summary>
        /// <returns></returns>
        public DocumentConfig GetWorkConfig()
        {
            // Prefers the floating form's config, then the current document's config. Otherwise it
            // returns a new DocumentConfig that is not added to DocConfigList, so changes made to
            // it are not kept.
            DocumentConfig aConfig = null;
            try
            {
                aConfig = FrmPicWords.Instance.DocConfig;
                if (aConfig == null)
                {
                    aConfig = this.GetCurrentConfig(null);
                }
            }
            catch
            {
            }
            if (aConfig == null)
            {
                aConfig = new DocumentConfig();
            }
            return aConfig;
        }

        /// <summary>
        /// Finds the pane of Word's active document window by reference equality, sets its width to
        /// 310, then sets its visibility. A failed width change does not stop the visibility
        /// change.
        /// </summary>
        public void MakeTaskPaneDisplay(bool bVisible, int panType)
        {
            Microsoft.Office.Tools.CustomTaskPane outTaskPane = null;
            Microsoft.Office.Tools.CustomTaskPane outTaskPane1 = null;
            try
            {
                foreach (Microsoft.Office.Tools.CustomTaskPane tanDisplayPane in TranDisplayPanes)
                {
                    try
                    {
                        if (tanDisplayPane.Window == Application.ActiveDocument.ActiveWindow)
                        {
                            outTaskPane = tanDisplayPane;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        outTaskPane1 = tanDisplayPane;
                        LogHelper.WriteLog("MakeTaskPaneDisplay err Find", ex);
                    }
                }
                // A pane whose window could not be read is dropped from the list. When no pane
                // failed, outTaskPane1 is null and List.Remove(null) just returns false.
                TranDisplayPanes.Remove(outTaskPane1);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("MakeTaskPaneDisplay err", ex);
            }
            if (outTaskPane != null)
            {
                #region
                try
                {
                    outTaskPane.Width = 310;
                }
                catch
                {
                }
                outTaskPane.Visible = bVisible;
                #endregion
            }
        }
        /// <summary>
        /// A null doc falls back to activeDoc, then to Word's ActiveDocument. A failure while
        /// reading a sidebar's document, including a COMException, or a sidebar with no window,
        /// marks it as closed, and it is removed with its config.
        /// </summary>
        public SidebarControl GetCurrentLeftPnl(Word.Document doc)
        {
            // Only the last stale pane found is removed in one call, from TranDisplayPanes but not
            // from CustomTaskPanes. Stale panes after the matching one are not checked, because
            // the loop breaks on a match.
            SidebarControl outSidebar = null;
            Microsoft.Office.Tools.CustomTaskPane outTaskPane1 = null;
            DocumentConfig docConfig1 = null;
            try
            {
                Word.Document aDoc = doc;
                if (aDoc == null)
                {
                    if (this.activeDoc == null)
                    {
                        aDoc = Application.ActiveDocument;
                    }
                    else
                    {
                        aDoc = this.activeDoc;
                    }
                }
                SidebarControl sidebar = null;
                foreach (Microsoft.Office.Tools.CustomTaskPane tan in TranDisplayPanes)
                {
                    if (tan.Control.GetType().Name.Equals("SidebarControl"))
                    {
                        sidebar = (SidebarControl)tan.Control;
                        try
                        {
                            if (sidebar.Document.ActiveWindow == null)
                            {
                                outTaskPane1 = tan;
                                docConfig1 = sidebar.DocConfig;
                                // A sidebar whose document no longer has a window is skipped, and
                                // matching goes on with the next pane.
                                continue;
                            }
                            else
                            {
                                try
                                {
                                    if (sidebar.Document.ActiveWindow.Equals(aDoc.ActiveWindow))
                                    {
                                        outSidebar = sidebar;
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.WriteLog("GetCurrentLeftPnl err Find", ex);
                                }
                            }
                        }
                        catch (COMException)
                        {
                            outTaskPane1 = tan;
                            docConfig1 = sidebar.DocConfig;
                        }
                        catch (Exception ex)
                        {
                            outTaskPane1 = tan;
                            docConfig1 = sidebar.DocConfig;
                            LogHelper.WriteLog("GetCurrentLeftPnl err", ex);
                        }
                    }
                }
                if (outTaskPane1 != null)
                {
                    try
                    {
                        if (docConfig1 != null)
                        {
                            DocConfigList.Remove(docConfig1);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog("GetCurrentLeftPnl err Remove", ex);
                    }
                    TranDisplayPanes.Remove(outTaskPane1);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("GetCurrentLeftPnl err", ex);
            }
            return outSidebar;
        }
        #endregion
        #region VSTO generated code

        /// <summary>
        /// The designer's FinishInitialization calls this only when CheckVersion passes: Word's
        /// version must start with a number above 11. For example, "16.0" gives 16.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(this.ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(this.ThisAddIn_Shutdown);
        }
        #endregion


    }
}
