using System;
using System.Collections.Generic;
using Microsoft.Office.Core;
using Valdavia.Framework.Business;
using Excel = Microsoft.Office.Interop.Excel;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Excel 2003 的 TCloud 工具条：每个命令一个按钮（按钮的Tag是其中文标题），按钮状态随稿件配置刷新。
    /// 按钮的处理方法沿用功能区回调的名字，快捷键（BLLOperate.OnKeyDownEventHandler）经 ThisAddIn.Ribbon 调用同一批方法。
    /// </summary>
    public class MenuAndToolBar
    {
        private static MenuAndToolBar _Instance;
        /// <summary>
        /// 自动翻译正在进行
        /// </summary>
        public static bool _isStopAutoTrans = false;

        private const string BarName = "TCloud";
        public readonly string _captionOfTranslateAssistant = "翻译助理";
        public readonly string _captionOfSetOption = "选项设置";
        public readonly string _captionOfAssistedTranslate = "辅助翻译";
        public readonly string _captionOfAutoTranslate = "自动翻译";
        public readonly string _captionOfStopTranslate = "停止翻译";
        public readonly string _captionOfPreviewMachineTranslation = "预览机器译文";
        public readonly string _captionOfAddTerm = "添加术语";
        public readonly string _captionOfExportFile = "导出译后稿";
        public readonly string _captionOfCorpusManage = "语料管理";
        public readonly string _captionViewProjectTerm = "查看项目术语";
        public readonly string _captionViewProjectQuestion = "查看项目质疑";
        public readonly string _captionOfHelp = "帮助信息";
        public readonly string _captionOfAboutTCAT = "关于TCloud";
        public readonly string _captionOfReleaseInfo = "信息发布";
        public readonly string _captionOfChangeLanguage = "切换语种";
        public readonly string _captionOfFeedBack = "意见反馈";
        public readonly string _captionOfElpTask = "Elp任务";

        /// <summary>
        /// 快捷键的重入保护：选项对话框打开中、自动翻译进行中
        /// </summary>
        public bool setOptStage;
        public bool autoTransStage;

        private CommandBar _bar;
        private readonly Dictionary<string, CommandBarButton> _buttons = new Dictionary<string, CommandBarButton>();

        public static MenuAndToolBar Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new MenuAndToolBar();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// 翻译助理启动后才可用的按钮
        /// </summary>
        private List<string> StartedCaptions
        {
            get
            {
                return PubFunction.AddToList(_captionOfSetOption, _captionOfAssistedTranslate, _captionOfAutoTranslate, _captionOfStopTranslate,
                    _captionOfPreviewMachineTranslation, _captionOfAddTerm, _captionOfExportFile);
            }
        }

        #region 创建和删除工具条
        /// <summary>
        /// 在Excel中建立TCloud工具条（临时工具条，只有标题没有图标）
        /// </summary>
        public void CreateCommandBar(Excel.Application app)
        {
            SysConfig cfg = SysConfig.Instance;
            _bar = app.CommandBars.Add(BarName, MsoBarPosition.msoBarTop, false, true);
            AddButton(_captionOfTranslateAssistant, true, (c, p) => TranslateAssistant_Click(null, true));
            AddButton(_captionOfSetOption, true, (c, p) => Setting_Click(null, true));
            AddButton(_captionOfAssistedTranslate, true, (c, p) => AssistedTranslate_Click(null, true));
            AddButton(_captionOfAutoTranslate, true, (c, p) => AutoTranslate_Click(null, true));
            AddButton(_captionOfStopTranslate, false, (c, p) => AutoTranslate_Click(null, true));
            AddButton(_captionOfPreviewMachineTranslation, true, (c, p) => btn_ViewMTTranslate_Click(null, true));
            AddButton(_captionOfAddTerm, true, (c, p) => AddTerm_Click(null, true));
            AddButton(_captionOfExportFile, true, (c, p) => Btn_ExportFile_Click(null, true));
            AddButton(_captionOfCorpusManage, true, (c, p) => btn_CAM_Click(null, true));
            AddButton(_captionViewProjectTerm, cfg.ViewProjectTerm_enabled == 1, (c, p) => btnViewProjectTerm_Click(null, true));
            AddButton(_captionViewProjectQuestion, cfg.ViewProjectQuestion_enabled == 1, (c, p) => btnViewProjectQuestion_Click(null, true));
            AddButton(_captionOfHelp, cfg.Helpshow_enabled == 1, (c, p) => btn_Help_Click(null, true));
            AddButton(_captionOfAboutTCAT, cfg.SystemVer != "TYZJ", (c, p) => btn_About_Click(null, true));
            AddButton(_captionOfReleaseInfo, cfg.Infomationshow_enabled == 1, (c, p) => Btn_Info_Click(null, true));
            AddButton(_captionOfChangeLanguage, cfg.Languagelocalizationchage_enabled == 1, (c, p) => CommandsBar.Instance.ChangeUILanguage());
            AddButton(_captionOfFeedBack, cfg.FeedBackshow_enabled == 1, (c, p) => Btn_FeedBack_Click(null, true));
            AddButton(_captionOfElpTask, cfg.ELP_enabled == 1, (c, p) => ElpTask_Click());
            _buttons[_captionOfHelp].BeginGroup = true;
            EnableButtons_(PubFunction.AddToList(_captionViewProjectTerm, _captionViewProjectQuestion), false);
            RefreshRibbonStates(null);
            _bar.Visible = true;
        }

        private void AddButton(string caption, bool visible, Action<CommandBarButton, bool> action)
        {
            CommandBarButton btn = (CommandBarButton)_bar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            btn.Style = MsoButtonStyle.msoButtonCaption;
            btn.Caption = MultiLanSwitchMana.GetALanguageText(caption);
            btn.TooltipText = btn.Caption;
            btn.Tag = caption;
            btn.Visible = visible;
            btn.Click += (CommandBarButton ctrl, ref bool cancelDefault) =>
            {
                try
                {
                    action(ctrl, cancelDefault);
                }
                catch (Exception ex)
                {
                    PubFunction.TestMsg(caption, ex);
                }
            };
            _buttons[caption] = btn;
        }

        public void DeleteCommandBar()
        {
            if (_bar != null)
            {
                _bar.Delete();
                _bar = null;
                _buttons.Clear();
            }
        }
        #endregion

        #region 按钮状态
        public void EnableButtons_(List<string> captions, bool bEnable)
        {
            foreach (string caption in captions)
            {
                if (_buttons.ContainsKey(caption)) _buttons[caption].Enabled = bEnable;
            }
        }

        public void SetBtnState(List<string> captions, MsoButtonState theState)
        {
            foreach (string caption in captions)
            {
                if (_buttons.ContainsKey(caption)) _buttons[caption].State = theState;
            }
        }

        /// <summary>
        /// 按稿件配置刷新：翻译助理启动后各功能可用，翻译助理和辅助翻译按钮按下表示已开启
        /// </summary>
        public void RefreshRibbonStates(DocumentConfig aDocConfig)
        {
            bool started = aDocConfig != null && aDocConfig.IsUseLeftPnl == (int)YesOrNo.Yes;
            EnableButtons_(StartedCaptions, started);
            SetBtnState(PubFunction.AddToList(_captionOfTranslateAssistant), started ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp);
            SetBtnState(PubFunction.AddToList(_captionOfAssistedTranslate),
                started && aDocConfig.IsUseFlatWindow == (int)YesOrNo.Yes ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp);
        }

        /// <summary>
        /// 自动翻译与停止翻译按钮互换：隐藏一个，显示另一个
        /// </summary>
        private void ChangeButtonsIcon(string fromButtonTitle, string toButtonTitle, bool bEnable)
        {
            _buttons[fromButtonTitle].Visible = false;
            _buttons[toButtonTitle].Visible = true;
            _buttons[toButtonTitle].Enabled = bEnable;
        }

        /// <summary>
        /// 自动翻译结束（完成、停止或切换工作表）
        /// </summary>
        public void TaskFinishedLite(TranslateState state)
        {
            _isStopAutoTrans = false;
            autoTransStage = false;
            PubFunction.TestMsg("自动翻译状态：" + state);
            if (_buttons.Count > 0) ChangeButtonsIcon(_captionOfStopTranslate, _captionOfAutoTranslate, true);
        }
        #endregion

        #region 命令
        public void TranslateAssistant_Click(IRibbonControl control, bool pressed)
        {
            bool bSuccess = false;
            CommandsBar.Instance.StartAssistant(ref bSuccess);
            RefreshRibbonStates(Globals.ThisAddIn.DocumentConfig);
        }

        public void Setting_Click(IRibbonControl control, bool pressed)
        {
            setOptStage = true;
            try
            {
                CommandsBar.Instance.SetOption(Globals.ThisAddIn.DocumentConfig);
            }
            finally
            {
                setOptStage = false;
            }
        }

        public void AssistedTranslate_Click(IRibbonControl control, bool pressed)
        {
            ButtonStates state = CommandsBar.Instance.AssistedTranslate();
            SetBtnState(PubFunction.AddToList(_captionOfAssistedTranslate), state == ButtonStates.DOWN ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp);
        }

        /// <summary>
        /// 自动翻译当前工作表（后台进行）；进行中再按则停止
        /// </summary>
        public void AutoTranslate_Click(IRibbonControl control, bool pressed)
        {
            if (_isStopAutoTrans)
            {
                Globals.ThisAddIn.DocumentConfig.IsStopAutoTrans = true;
                return;
            }
            _isStopAutoTrans = true;
            autoTransStage = true;
            ChangeButtonsIcon(_captionOfAutoTranslate, _captionOfStopTranslate, true);
            AutoTransDelegate autoTrans = () =>
            {
                try
                {
                    AutoTranslateCls.AutoTranslateForSheet();
                }
                catch (Exception ex)
                {
                    // 例如中途切换了工作表（已提示），原表的单元格不能再选定：翻译到此结束
                    PubFunction.TestMsg(ex);
                }
                return TranslateState.Ended;
            };
            // A thread of its own, not the thread pool: a thread that opens a window (the run's FrmMsg) keeps WinForms'
            // synchronization context, and on a pool thread it would stall the web requests that run there later.
            new System.Threading.Thread(() => TaskFinishedLite(autoTrans())) { IsBackground = true }.Start();
        }

        public void btn_ViewMTTranslate_Click(IRibbonControl control, bool pressed)
        {
            CommandsBar.Instance.PreViewMTTranslate();
        }

        public void AddTerm_Click(IRibbonControl control, bool pressed)
        {
            CommandsBar.Instance.AddTerm();
        }

        public void Btn_ExportFile_Click(IRibbonControl control, bool pressed)
        {
            CommandsBar.Instance.ExportToExcelFile();
        }

        public void btn_CAM_Click(IRibbonControl control, bool pressed)
        {
            CommandsBar.Instance.CorpusManage();
        }

        public void btnViewProjectTerm_Click(IRibbonControl control, bool pressed)
        {
            CommandsBar.Instance.ViewProjectTerm();
        }

        public void btnViewProjectQuestion_Click(IRibbonControl control, bool pressed)
        {
            CommandsBar.Instance.ViewProjectQuestion();
        }

        public void btn_Help_Click(IRibbonControl control, bool pressed)
        {
            CommandsBar.Instance.HelpInfo();
        }

        public void btn_About_Click(IRibbonControl control, bool pressed)
        {
            CommandsBar.Instance.AboutTCAT();
        }

        public void Btn_FeedBack_Click(IRibbonControl control, bool pressed)
        {
            CommandsBar.Instance.FeedBack();
        }

        public void Btn_Info_Click(IRibbonControl control, bool pressed)
        {
            CommandsBar.Instance.ReleaseInfo();
        }

        /// <summary>
        /// 启动proTQ并显示ELP任务窗口；再按则隐藏
        /// </summary>
        private void ElpTask_Click()
        {
            DocumentConfig cfg = Globals.ThisAddIn.DocumentConfig;
            bool show = cfg.IsUseElpTaskPnl == (int)YesOrNo.No;
            if (show)
            {
                bool bSuccess = true;
                BLLOperate.Instance.StartElpTask(ref bSuccess);
            }
            BLLOperate.Instance.MakeElpTaskPanelDispay(show);
            SetBtnState(PubFunction.AddToList(_captionOfElpTask), show ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp);
        }
        #endregion
    }
}
