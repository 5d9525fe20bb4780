/*
 * Builds the ribbon XML for the add-in's tab and runs the commands behind its controls.
 * GetRibbonXml emits plain buttons wired to ButtonClick and toggle buttons wired to ToggleClick,
 * all sharing GetEnabled. Execute maps each control id string to its handler and reports any
 * exception through PubFunction.TestMsg. TransAssistant prepares the document configuration, shows
 * the pane, sets IsUseLeftPnl to 1 and creates the hotkey hook. Its key handler maps shortcut
 * strings back to the same control ids and calls Execute. Until IsUseLeftPnl is 1, only the ids in
 * alwaysEnabled respond to shortcuts. Most handlers read their settings from
 * Globals.ThisAddIn.GetWorkConfig.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 功能区按钮的处理：每个标题一个处理方法，功能区和快捷键都经Execute按控件id调用
    /// </summary>
    internal partial class WordButtonEvent
    {
        /// <summary>
        /// 未启动TCloud时也可用的按钮
        /// </summary>
        private static readonly List<string> alwaysEnabled = new List<string> { "btn_TransAssistant", "btn_ELPAssistant", "btn_CAM", "btn_Help", "btn_CheckUpdates", "btn_ReleaseInfo", "btn_About", "btn_ChangeLang", "btn_FeedBack" };

        /// <summary>
        /// Exact, case-sensitive match on the control id. The key handler uses it to let these ids
        /// run before the pane is active.
        /// </summary>
        public static bool IsAlwaysEnabled(string controlId)
        {
            return alwaysEnabled.Contains(controlId);
        }

        #region 功能区

        /// <summary>
        /// 功能区XML：[showenabled]中关闭的功能不出现；切换按钮的状态由GetPressed给出
        /// </summary>
        public string GetRibbonXml()
        {
            // Feature flags read from SysConfig decide which controls appear. A hidden control is
            // absent from the XML entirely, not merely disabled.
            SysConfig cfg = SysConfig.Instance;
            StringBuilder sb = new StringBuilder();
            sb.Append("<customUI xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\" onLoad=\"Ribbon_Load\"><ribbon><tabs>");
            sb.AppendFormat("<tab id=\"tab_TCloud\" label=\"{0}\">", Label(c_MenuCaption));
            sb.AppendFormat("<group id=\"grp_Translate\" label=\"{0}\">", Label("翻译"));
            // Toggle has no visibility flag, so these toggles always appear. The optional toggles
            // below are wrapped in an if on their flag.
            Toggle(sb, "btn_TransAssistant", c_TransAssistant, "GetPressed");
            Button(sb, "btn_ELPAssistant", c_ELPAssistant, cfg.ELP_enabled);
            Button(sb, "btn_SetOption", c_SetOption, 1);
            Toggle(sb, "btn_BeginTran", c_StartTranslate, "BeginTransGetPressed");
            Button(sb, "btn_AutoStartTrans", c_AutoStartTrans, 1);
            Button(sb, "btn_StopAutoTrans", c_StopAutoTrans, 1);
            Button(sb, "btn_PreViewTranslate", c_PreViewTranslate, 1);
            Button(sb, "btn_CancelTransed", c_CancelTransed, cfg.CancelTransed_enabled);
            sb.AppendFormat("</group><group id=\"grp_Term\" label=\"{0}\">", Label("术语"));
            Button(sb, "btn_AddTerm", c_AddTerm, 1);
            Button(sb, "btn_FlagTerms", c_FlagTerms, 1);
            Button(sb, "btn_DelTermFlag", c_DelTermFlag, 1);
            Button(sb, "btn_ClearSrc", c_ClearSrc, cfg.ClearSrc_enabled);
            Button(sb, "btn_Viewprojectterm", c_Viewprojectterm, cfg.ViewProjectTerm_enabled);
            Button(sb, "btn_ViewProjectQuestion", c_ViewProjectQuestion, cfg.ViewProjectQuestion_enabled);
            sb.AppendFormat("</group><group id=\"grp_Check\" label=\"{0}\">", Label("检查与导出"));
            Toggle(sb, "btn_ExportTranslation", c_ExportTranslation, "GetPressed");
            Button(sb, "btn_CAM", c_CAM, 1);
            // Only a flag value of exactly 1 adds the control, both here and inside Button.
            if (cfg.CheckLeak_enabled == 1) Toggle(sb, "btn_LeakCheck", c_LeakCheck, "GetPressed");
            Button(sb, "btn_ErrorCheck", c_ErrorCheck, cfg.CheckError_enabled);
            if (cfg.BatchReplace_enabled == 1) Toggle(sb, "btn_BatchReplace", c_RiviserBatchReplacement, "GetPressed");
            if (cfg.SubmitCorpus_enabled == 1) Toggle(sb, "btn_SubmitRevisedCorpus", c_SubmitRevisedCorpus, "GetPressed");
            Button(sb, "btn_ImportMif", c_ImportMif, cfg.ImportMifXml_enabled);
            // The four MIF and XML import/export buttons share one flag, so they appear or
            // disappear together.
            Button(sb, "btn_ExportMif", c_ExportMif, cfg.ImportMifXml_enabled);
            Button(sb, "btn_ImportXml", c_ImportXml, cfg.ImportMifXml_enabled);
            Button(sb, "btn_ExportXml", c_ExportXml, cfg.ImportMifXml_enabled);
            sb.AppendFormat("</group><group id=\"grp_Help\" label=\"{0}\">", Label("帮助"));
            Button(sb, "btn_Help", c_Help, cfg.Helpshow_enabled);
            Button(sb, "btn_CheckUpdates", c_CheckUpdates, cfg.CheckUpdates_enabled);
            // The About button is shown for every SystemVer except that single value.
            Button(sb, "btn_About", c_About, cfg.SystemVer != "TYZJ" ? 1 : 0);
            Button(sb, "btn_ReleaseInfo", c_ReleaseInfo, cfg.Infomationshow_enabled);
            Button(sb, "btn_ChangeLang", c_ChangeLang, cfg.Languagelocalizationchage_enabled);
            Button(sb, "btn_FeedBack", c_FeedBack, cfg.FeedBackshow_enabled);
            sb.Append("</group></tab></tabs></ribbon></customUI>");
            return sb.ToString();
        }

        private static string Label(string caption)
        {
            // Localizes the caption, then XML-escapes it, so a caption containing &, <, > or
            // quotes cannot break the attribute. For example, A&B becomes A&amp;B.
            return SecurityElement.Escape(MultiLanSwitchMana.GetALanguageText(caption));
        }

        private static void Button(StringBuilder sb, string id, string caption, int shown)
        {
            // A value of 0, or any value other than 1, leaves the button out.
            if (shown == 1)
            {
                sb.AppendFormat("<button id=\"{0}\" label=\"{1}\" size=\"large\" onAction=\"ButtonClick\" getEnabled=\"GetEnabled\"/>", id, Label(caption));
            }
        }

        private static void Toggle(StringBuilder sb, string id, string caption, string getPressed)
        {
            // The getPressed name chooses which ribbon callback reports the toggle's state.
            // btn_BeginTran uses BeginTransGetPressed and the others use GetPressed.
            sb.AppendFormat("<toggleButton id=\"{0}\" label=\"{1}\" size=\"large\" onAction=\"ToggleClick\" getPressed=\"{2}\" getEnabled=\"GetEnabled\"/>", id, Label(caption), getPressed);
        }

        /// <summary>
        /// 执行控件id对应的功能（pressed为切换按钮的新状态）
        /// </summary>
        public void Execute(string controlId, bool pressed)
        {
            try
            {
                // An id with no case does nothing. pressed is used only by the toggle cases.
                switch (controlId)
                {
                    case "btn_TransAssistant": TransAssistant(); break;
                    case "btn_ELPAssistant": StartExe("proTQ.exe", ""); break;
                    case "btn_SetOption": SetOption(); break;
                    case "btn_BeginTran": StartTranslate(pressed); break;
                    case "btn_AutoStartTrans": AutoStartTrans(); break;
                    // Only raises the stop flag. AutoStartTrans resets it to 0 on its next run.
                    case "btn_StopAutoTrans": Globals.ThisAddIn.GetWorkConfig().IsStopAutoTrans = 1; break;
                    case "btn_PreViewTranslate": PreViewTranslate(); break;
                    case "btn_CancelTransed": FrmPicWords.Instance.CancelTranslation(); break;
                    case "btn_AddTerm": AddTerm(); break;
                    case "btn_FlagTerms": FlagTerms(); break;
                    case "btn_DelTermFlag": new ShuYuPiZhu().DeleteFlags(); break;
                    case "btn_ClearSrc": Translate.Instance.ClearSourceText(); break;
                    case "btn_Viewprojectterm": ViewProjectTerm(); break;
                    case "btn_ViewProjectQuestion": ShowStandardEdition(); break;
                    case "btn_ExportTranslation": ExportTranslationDraft(pressed); break;
                    case "btn_CAM": StartExe("CAM.EXE", PubFunction.WorkPath() + "SyncParamFile.ini"); break;
                    case "btn_LeakCheck": LeakCheck(pressed); break;
                    case "btn_ErrorCheck": ShowForm(FrmErrorCheck.Instance); break;
                    // ToggleForm returns pressed, which is kept as the ribbon's state for this
                    // toggle.
                    case "btn_BatchReplace": Globals.ThisAddIn.Ribbon._BatchReplacePressed = ToggleForm(FrmSearchAndReplace.Instance, pressed); break;
                    case "btn_SubmitRevisedCorpus": SubmitRevisedCorpus(pressed); break;
                    case "btn_ImportMif": MifXmlManager.Instance.OpenMif(); break;
                    case "btn_ExportMif": MifXmlManager.Instance.SaveMif(); break;
                    case "btn_ImportXml": MifXmlManager.Instance.OpenXml(); break;
                    case "btn_ExportXml": MifXmlManager.Instance.SaveXml(); break;
                    case "btn_Help": Help(); break;
                    case "btn_CheckUpdates": StartExe("TcatUpdate.exe", "Word2007"); break;
                    case "btn_ReleaseInfo": ReleaseInfo(); break;
                    case "btn_About": AboutTCloud(); break;
                    case "btn_ChangeLang": new FrmMultiLanSwitchMana().ShowDialog(); break;
                    case "btn_FeedBack": FeedBack(); break;
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        #endregion

        #region 处理

        /// <summary>
        /// 启动TCloud：启动时读取（首次时设置并写入）文档选项、加载引擎、显示侧边栏、建立快捷键；
        /// 显示隐藏文字（已译原文）和书签，原设置记入文档配置，关闭文档时恢复；再次点击时关闭
        /// </summary>
        private void TransAssistant()
        {
            // With no config for the current document, a pane is added and the lookup retried. If
            // there is still none, the command quits.
            DocumentConfig config = Globals.ThisAddIn.GetCurrentConfig(null);
            if (config == null)
            {
                Globals.ThisAddIn.AddTaskPaneToWindow(null);
                config = Globals.ThisAddIn.GetCurrentConfig(null);
                if (config == null)
                {
                    return;
                }
            }
            // A second click while the pane is active closes the feature and hides the pane.
            if (config.IsUseLeftPnl == 1)
            {
                Globals.ThisAddIn.Ribbon.CloseTransFun(config);
                Globals.ThisAddIn.MakeTaskPaneDisplay(false, 0);
                return;
            }
            if (SysConfig.Instance.IsInitError)
            {
                Msg.ShowMsgBoxBySys("系统提示", "TCloud配置文件加载失败！请重新安装修复此问题！", MsgType.Error, true);
                return;
            }
            if (config.WordDocument == null)
            {
                config.WordDocument = Globals.ThisAddIn.ThisDocument;
            }
            // The view's current settings are stored as strings before both are switched on, so
            // they can be put back later.
            config.documentIntPtr = new WordWin32Window(config.WordDocument);
            Microsoft.Office.Interop.Word.View view = config.WordDocument.ActiveWindow.View;
            config.showHiddenText = view.ShowHiddenText.ToString();
            config.showBookmarks = view.ShowBookmarks.ToString();
            view.ShowHiddenText = true;
            view.ShowBookmarks = true;
            SysConfig sys = SysConfig.Instance;
            // Standalone login is tried only when not yet connected, when connecting is allowed,
            // and when a standalone user name is stored.
            if (!sys.IsConnectedWTM && sys.AllowConnectWTM == 1 && sys.StandAloneUser.Length > 0)
            {
                loginResult = FormSetOption.StandAloneLogin(sys.StandAloneUser, sys.StandAlonePassword, ref config);
            }
            // False means the document holds no saved options. The dialog runs, then options and a
            // new backup are written.
            if (!Translate.Instance.ReadOptionFromDoc(ref config))
            {
                firstTCloud = true;
                using (FormSetOption frmSetOption = new FormSetOption())
                {
                    frmSetOption.LoadOption(config);
                    frmSetOption.ShowDialog(OwnerWindow(config));
                }
                config.WritePublicOptions();
                BackupDocument(ref config);
                Translate.Instance.WriteOptionToDoc(config);
                Translate.Instance.WriteSpecialInfoToDoc(config);
            }
            else if (BackupDocument(ref config))
            {
                Translate.Instance.UpdateOptionToDoc(config);
            }
            Translate.Instance.InitWithConfig(config);
            sys.CurrSrcLanID = config.SrcLanID;
            sys.CurrTarLanID = config.TarLanID;
            Globals.ThisAddIn.MakeTaskPaneDisplay(true, 0);
            Translate.Instance.SetPnlLanInfo(sys.GetLanTextFromID(config.SrcLanID.ToString()), sys.GetLanTextFromID(config.TarLanID.ToString()));
            // Set only after setup succeeds. From here on, every shortcut is accepted and the next
            // click takes the closing branch.
            config.IsUseLeftPnl = 1;
            sys.InUse = true;
            RefreshRibbonStates(config);
            // The old hook is released first, so restarting never leaves two hooks running.
            ReleaseHotKey();
            newHotKey = new NewHotKey();
            newHotKey.OnKeyDownEvent += OnKeyDownEventHandler;
            // Release info opens automatically only on the first start in this session, and only
            // when the network is up, the feature is enabled and the URL is non-blank.
            if (_FirstStart && sys.IsConnectedNet && sys.Infomationshow_enabled == 1 && sys.ShowInfoUrl.Trim() != "")
            {
                ReleaseInfo();
            }
            _FirstStart = false;
        }

        /// <summary>
        /// 原文备份为文本文件（预览机器译文用），已有且存在时沿用；新写了备份时为true
        /// </summary>
        private bool BackupDocument(ref DocumentConfig aDoc)
        {
            // An existing backup file is reused. A stored path whose file has been deleted gets a
            // fresh backup.
            if (!string.IsNullOrEmpty(aDoc.BackupfilePath) && File.Exists(aDoc.BackupfilePath))
            {
                return false;
            }
            string folder = Path.Combine(PubFunction.WorkPath(), @"WorkTemp\backupfile");
            Directory.CreateDirectory(folder);
            // Each new backup gets a GUID name, so separate documents never overwrite each other's
            // files.
            string outFile = Path.Combine(folder, Guid.NewGuid() + ".txt");
            // End-of-cell marks (\r\a) become \r first, then every \r becomes \r\n. For example,
            // "A\r\aB\r" is written as "A\r\nB\r\n".
            File.WriteAllText(outFile, aDoc.WordDocument.Content.Text.Replace("\r\a", "\r").Replace("\r", "\r\n"), Encoding.UTF8);
            aDoc.BackupfilePath = outFile;
            return true;
        }

        public void ReleaseHotKey()
        {
            // Nulling after Dispose lets this be called repeatedly without disposing twice.
            if (newHotKey != null)
            {
                newHotKey.Dispose();
                newHotKey = null;
            }
        }

        private void SetOption()
        {
            DocumentConfig config = Globals.ThisAddIn.GetWorkConfig();
            using (FormSetOption frmSetOption = new FormSetOption())
            {
                frmSetOption.LoadOption(config);
                frmSetOption.ShowDialog(OwnerWindow(config));
            }
            config.WritePublicOptions();
            // When UpdateOptionToDoc returns false, the options are written fresh. Neither runs
            // when no document is attached.
            if (config.WordDocument != null && !Translate.Instance.UpdateOptionToDoc(config))
            {
                Translate.Instance.WriteOptionToDoc(config);
            }
            // The translation engine and pane labels are refreshed only while the pane is active.
            if (config.IsUseLeftPnl == 1)
            {
                Translate.Instance.InitWithConfig(config);
                Translate.Instance.SetPnlLanInfo(SysConfig.Instance.GetLanTextFromID(config.SrcLanID.ToString()), SysConfig.Instance.GetLanTextFromID(config.TarLanID.ToString()));
            }
        }

        /// <summary>
        /// 开始翻译：浮动翻译窗口放在文档窗口底部并载入当前句
        /// </summary>
        private void StartTranslate(bool pressed)
        {
            DocumentConfig config = Globals.ThisAddIn.GetWorkConfig();
            FrmPicWords frm = FrmPicWords.Instance;
            // Un-pressing hides the floating window and clears the flag. The window is not
            // disposed.
            if (!pressed)
            {
                config.IsUseFlatWindow = 0;
                frm.Hide();
                return;
            }
            config.IsUseFlatWindow = 1;
            frm.DocConfig = config;
            frm.SrcTextBox.Clear();
            frm.TarTextBox.Clear();
            // Created here when missing, because this command can run before TransAssistant has
            // set it.
            if (config.documentIntPtr == null)
            {
                config.documentIntPtr = new WordWin32Window(config.WordDocument ?? Globals.ThisAddIn.ThisDocument);
            }
            // A zero handle means no document window was found, so the window is positioned on the
            // screen instead.
            if (config.documentIntPtr.Handle != IntPtr.Zero)
            {
                frm.StartPosition = FormStartPosition.Manual;
                POINT location = frm.GetLocationBottom(config.documentIntPtr.Handle);
                frm.Left = location.X;
                frm.Top = location.Y;
                if (!frm.Visible)
                {
                    frm.Show(config.documentIntPtr);
                }
            }
            else
            {
                // No document window found: the bottom of the screen's working area, centred, 24 pixels above
                // its edge as GetLocationBottom does in the window (else it would open over the ribbon).
                var area = Screen.PrimaryScreen.WorkingArea;
                frm.Left = area.Left + (area.Width - frm.Width) / 2;
                frm.Top = area.Bottom - frm.Height - 24;
                // In this branch the window has no owner, so TopMost keeps it above Word.
                frm.TopMost = true;
                if (!frm.Visible)
                {
                    frm.Show();
                }
            }
            // Loads the sentence at the current selection into the newly shown window.
            Globals.ThisAddIn.OnWordSelectionEvent();
        }

        /// <summary>
        /// 预处理：从光标处起自动翻译全文，进度条处理界面消息，"停止预处理"可随时停止
        /// </summary>
        private void AutoStartTrans()
        {
            DocumentConfig config = Globals.ThisAddIn.GetWorkConfig();
            // Reset before running, so an earlier stop request does not end this run at once.
            config.IsStopAutoTrans = 0;
            pbf = new FrmProgressBar();
            pbf.Show(OwnerWindow(config));
            // The progress form is passed to UserTrans through a static field.
            UserTrans.fpb = pbf;
            try
            {
                UserTrans.Instance.AutoTranslate();
            }
            finally
            {
                // The user may already have closed the form, so it is closed only if it is not yet
                // disposed.
                if (!pbf.IsDisposed)
                {
                    pbf.Close();
                }
            }
        }

        private void PreViewTranslate()
        {
            DocumentConfig doc = Globals.ThisAddIn.GetWorkConfig();
            string strDir = PubFunction.WorkPath();
            // WorkPath ends with a separator, since other callers append file names to it
            // directly. The last character is cut off.
            strDir = strDir.Substring(0, strDir.Length - 1);
            // The five values are joined with quote-space-quote separators, in this order: source
            // language id, target language id, backup path, UI language id and work directory.
            string strArgs = doc.SrcLanID + "\" \"" + doc.TarLanID + "\" \"" + doc.BackupfilePath + "\" \"" + MultiLanSwitchMana.LanID + "\" \"" + strDir;
            StartExe("MiteRia.exe", strArgs);
        }

        /// <summary>
        /// 添加术语：窗口显示语言对，选中的文字作为原文
        /// </summary>
        private void AddTerm()
        {
            DocumentConfig config = Globals.ThisAddIn.GetWorkConfig();
            FormAddTerm frm = FormAddTerm.Instance;
            if (!frm.Visible)
            {
                frm.Show(OwnerWindow(config));
            }
            frm.BringToFront();
            frm.SetLanText(config);
            // The source field is filled only when the selection is not empty.
            if (Globals.ThisAddIn.WSelection.Start != Globals.ThisAddIn.WSelection.End)
            {
                frm.SetSrcText(Helper.GetClearText(Globals.ThisAddIn.WSelection.Text));
            }
        }

        /// <summary>
        /// 批注术语：导出本地术语，去掉正文中没有的，在出现处加批注
        /// </summary>
        private void FlagTerms()
        {
            DocumentConfig config = Globals.ThisAddIn.GetWorkConfig();
            // Reset before flagging, so an earlier stop request does not cut this run short.
            config.IsStopFlagTerms = 0;
            ArrayList terms = Translate.Instance.PutTermsToArrList();
            // A null result means the term export failed. The user is told and nothing is flagged.
            if (terms == null)
            {
                Msg.ShowMsgBoxBySys(SysConfig.Instance.AppName, "术语导出失败！", MsgType.Error, true);
                return;
            }
            Translate.Instance.ClearUpTermList(ref terms);
            ShuYuPiZhu flagger = new ShuYuPiZhu();
            flagger.TermList = terms;
            flagger.FlagTerms();
            Msg.ShowMsgBoxBySys(SysConfig.Instance.AppName, "术语批注完成！", MsgType.Info, true);
        }

        /// <summary>
        /// 查看项目术语：只在协同翻译或连接公共库后可用
        /// </summary>
        private void ViewProjectTerm()
        {
            // Without team work and without a library connection, the standard edition message is
            // shown instead.
            if (!Globals.ThisAddIn.GetWorkConfig().TeamWorkBool && !SysConfig.Instance.IsConnectedWTM)
            {
                ShowStandardEdition();
                return;
            }
            Viewprojectterm frm = new Viewprojectterm();
            frm.SetPosition();
            frm.Show();
        }

        private void ShowStandardEdition()
        {
            Msg.ShowMsgBoxBySys("提示", "您现在使用的是标准版，此功能不可用。如果需要使用此功能，请购买专业版。", MsgType.Warning, true);
        }

        private void ExportTranslationDraft(bool pressed)
        {
            if (!pressed)
            {
                ExportTranslation.Instance.Hide();
                return;
            }
            // The window is shown before MyInit loads the current document into it.
            ExportTranslation.Instance.Show(OwnerWindow(Globals.ThisAddIn.GetWorkConfig()));
            ExportTranslation.Instance.MyInit(Globals.ThisAddIn.ThisDocument);
        }

        private void LeakCheck(bool pressed)
        {
            // The toggle state is stored on the ribbon. The check is loaded only when opening, not
            // when hiding.
            Globals.ThisAddIn.Ribbon._BatchLeakCheckPressed = ToggleForm(FrmLeakCheck2.Instance, pressed);
            if (pressed)
            {
                FrmLeakCheck2.Instance.LoadStart();
            }
        }

        private void SubmitRevisedCorpus(bool pressed)
        {
            // Same pattern as LeakCheck: the state is stored, and data is preloaded only when the
            // window opens.
            Globals.ThisAddIn.Ribbon._SubmitRevisedCorpusPressed = ToggleForm(FrmSubmitRevisionCorpus.Instance, pressed);
            if (pressed)
            {
                FrmSubmitRevisionCorpus.Instance.PreLoadRevisionCorpus();
            }
        }

        private static void ShowForm(Form frm)
        {
            // An already visible form is only brought to the front, not shown a second time.
            if (!frm.Visible)
            {
                frm.Show(OwnerWindow(Globals.ThisAddIn.GetWorkConfig()));
            }
            frm.BringToFront();
        }

        private static bool ToggleForm(Form frm, bool pressed)
        {
            if (pressed)
            {
                ShowForm(frm);
            }
            else
            {
                frm.Hide();
            }
            // Returns pressed unchanged, so callers can store it directly as the toggle's state.
            return pressed;
        }

        private void Help()
        {
            // The help file is opened only when PubFunction.IsExsitsExe returns false for these
            // arguments.
            if (!PubFunction.IsExsitsExe("hh", "TCloud", "TCloud"))
            {
                PubFunction.ShellExec(PubFunction.WorkPath() + "Help_TCloud.chm", "");
            }
        }

        private void ReleaseInfo()
        {
            FormInfomation.Instance.LoadInfomation();
            // The form is registered for language switching before it is shown, so its text
            // follows the chosen UI language.
            MultiLanSwitchMana.RegistryInstance(FormInfomation.Instance);
            FormInfomation.Instance.Show();
            FormInfomation.Instance.SetPosition();
        }

        /// <summary>
        /// 关于TCloud、意见反馈：窗口未显示时显示，已显示时隐藏
        /// </summary>
        private void AboutTCloud()
        {
            // Shared instance: each call flips it between shown and hidden.
            AboutFormSimplified frm = AboutFormSimplified.Instance;
            if (frm.Visible)
            {
                frm.Hide();
                return;
            }
            frm.SetVersion(SysConfig.Instance.CurrVer);
            frm.Show();
        }

        private void FeedBack()
        {
            if (FrmFeedBack.Instance.Visible)
            {
                FrmFeedBack.Instance.Hide();
            }
            else
            {
                FrmFeedBack.Instance.Show();
            }
        }

        /// <summary>
        /// 文档窗口作为所属窗口；没有找到文档窗口（句柄为0）时为null
        /// </summary>
        private static IWin32Window OwnerWindow(DocumentConfig config)
        {
            // Callers pass the result straight to Show or ShowDialog, where null opens the form
            // with no owner.
            return config.documentIntPtr != null && config.documentIntPtr.Handle != IntPtr.Zero ? config.documentIntPtr : null;
        }

        private static void StartExe(string exe, string args)
        {
            // Relies on WorkPath ending with a separator. The executable is expected in the work
            // directory.
            PubFunction.ShellExec(PubFunction.WorkPath() + exe, args);
        }

        #endregion

        #region 快捷键

        /// <summary>
        /// 功能快捷键：执行对应的按钮（只在按钮可用时），切换按钮换到另一状态
        /// </summary>
        private void OnKeyDownEventHandler(object sender, KeyEventArgs e)
        {
            KeyboardShortcutsHelper k = KeyboardShortcutsHelper.Instance;
            // Turns the key event into the same string format as the configured shortcut
            // properties.
            string pressed = k.OrganizeSysKeyboardShortcuts(e);
            // Rebuilt on each key press, so changes to the shortcut settings apply at once.
            string[,] map =
            {
                { k.TranslationAssistantShortcut, "btn_TransAssistant" }, { k.ToSetPropertiesShortcut, "btn_SetOption" },
                { k.AuxiliaryTranslationShortcut, "btn_BeginTran" }, { k.AutomaticTranslationShortcut, "btn_AutoStartTrans" },
                { k.PreviewTheMachineTranslationShortcut, "btn_PreViewTranslate" }, { k.AddTermsShortcut, "btn_AddTerm" },
                { k.NotationTermsShortcut, "btn_FlagTerms" }, { k.DeleteTermsShortcut, "btn_DelTermFlag" },
                { k.RemoveTheSourceShortcut, "btn_ClearSrc" }, { k.ExportTranslationDraftShortcut, "btn_ExportTranslation" },
                { k.CorpusManagementShortcut, "btn_CAM" }, { k.LowerErrorCheckShortcut, "btn_ErrorCheck" },
                { k.ViewProjectTermShortcut, "btn_Viewprojectterm" }, { k.ViewProjectQuestionedShortcut, "btn_ViewProjectQuestion" },
                { k.HelpInformationShortcut, "btn_Help" }, { k.BatchReplacementShortcut, "btn_BatchReplace" },
                { k.SubmitRevisedCorpusShortcut, "btn_SubmitRevisedCorpus" }, { k.ReleaseInfoShortcut, "btn_ReleaseInfo" },
                { k.ElpTaskShortcut, "btn_ELPAssistant" }, { k.AboutTCloudShortcut, "btn_About" }, { k.FeedbackShortcut, "btn_FeedBack" }
            };
            for (int i = 0; i < map.GetLength(0); i++)
            {
                // The first matching row wins. A key combination that matches no row leaves
                // e.Handled unset.
                if (pressed != map[i, 0])
                {
                    continue;
                }
                string id = map[i, 1];
                // Outside an active pane, only always-enabled ids run. Any other match is dropped,
                // and e.Handled stays unset.
                if (Globals.ThisAddIn.GetWorkConfig().IsUseLeftPnl == 1 || IsAlwaysEnabled(id))
                {
                    e.Handled = true;
                    ControlId control = new ControlId(id, Globals.ThisAddIn.ThisDocument);
                    // Passes the opposite of the toggle's current ribbon state, so the shortcut
                    // flips it. Plain buttons ignore this value.
                    Execute(id, !(id == "btn_BeginTran" ? Globals.ThisAddIn.Ribbon.BeginTransGetPressed(control) : Globals.ThisAddIn.Ribbon.GetPressed(control)));
                    if (Globals.ThisAddIn.Ribbon.RibbonUI != null)
                    {
                        // Makes the ribbon query this control's pressed and enabled state again,
                        // so the toggle shows the change made by the shortcut.
                        Globals.ThisAddIn.Ribbon.RibbonUI.InvalidateControl(id);
                    }
                }
                // Returns after the first match whether or not the command ran.
                return;
            }
        }

        /// <summary>
        /// 快捷键代替功能区传入的控件
        /// </summary>
        private class ControlId : Microsoft.Office.Core.IRibbonControl
        {
            /// <summary>
            /// Gives the pressed-state getters a control carrying the shortcut's id, with the
            /// current document as its context. Tag is always empty.
            /// </summary>
            public ControlId(string id, object context)
            {
                Id = id;
                Context = context;
            }

            public string Id { get; private set; }
            public object Context { get; private set; }
            public string Tag { get { return ""; } }
        }

        #endregion
    }
}
