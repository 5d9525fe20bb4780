/*
 * Ribbon callback object. Office gets the ribbon XML from WordButtonEvent and calls these public
 * methods by the names given in that XML. Clicks are forwarded to WordButtonEvent by control id,
 * and pressed and enabled states are read back from configuration and the fields here. The stored
 * IRibbonUI is used to make Office query those states again.
 */
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Core;

namespace Valdavia.VstoAddIn.Vsto.WordBase.CommRibbonButtons
{
    /// <summary>
    /// Word功能区"TCloud"：按钮由WordButtonEvent给出，回调交给WordButtonEvent中对应的处理
    /// </summary>
    [ComVisible(true)]
    public class Ribbon_Net20 : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Stays false until EnableButtons(true), so at first only the ids WordButtonEvent reports
        /// as always enabled are usable.
        /// </summary>
        private bool enabled;

        public Office.IRibbonUI RibbonUI { get; private set; }

        /// <summary>
        /// 切换按钮的按下状态（窗体隐藏时由窗体复位）
        /// </summary>
        public bool _BatchReplacePressed;
        public bool _SubmitRevisedCorpusPressed;
        public bool _BatchLeakCheckPressed;

        public string GetCustomUI(string ribbonID)
        {
            return WordButtonEvent.Instance.GetRibbonXml();
        }

        public void Ribbon_Load(Office.IRibbonUI ribbonUI)
        {
            // Stored so later invalidations can run; calls made before this point skip
            // invalidation.
            RibbonUI = ribbonUI;
        }

        public void ButtonClick(Office.IRibbonControl control)
        {
            // Plain buttons always pass true as the pressed flag.
            WordButtonEvent.Instance.Execute(control.Id, true);
        }

        public void ToggleClick(Office.IRibbonControl control, bool pressed)
        {
            WordButtonEvent.Instance.Execute(control.Id, pressed);
            if (RibbonUI != null)
            {
                // Invalidating makes Office call GetPressed again for this toggle.
                RibbonUI.InvalidateControl(control.Id);
            }
        }

        public bool GetPressed(Office.IRibbonControl control)
        {
            // Unknown ids report not pressed.
            switch (control.Id)
            {
                case "btn_TransAssistant":
                    return Globals.ThisAddIn.GetWorkConfig().IsUseLeftPnl == 1;
                case "btn_LeakCheck":
                    return _BatchLeakCheckPressed;
                case "btn_BatchReplace":
                    return _BatchReplacePressed;
                case "btn_SubmitRevisedCorpus":
                    return _SubmitRevisedCorpusPressed;
                case "btn_ExportTranslation":
                    return ExportTranslation.Instance.Visible;
                default:
                    return false;
            }
        }

        /// <summary>
        /// "开始翻译"是否按下：浮动翻译窗口打开着
        /// </summary>
        public bool BeginTransGetPressed(Office.IRibbonControl control)
        {
            return Globals.ThisAddIn.GetWorkConfig().IsUseFlatWindow == 1;
        }

        public bool GetEnabled(Office.IRibbonControl control)
        {
            return enabled || WordButtonEvent.IsAlwaysEnabled(control.Id);
        }

        /// <summary>
        /// 启动TCloud后才可用的按钮
        /// </summary>
        public void EnableButtons(bool enable)
        {
            enabled = enable;
            if (RibbonUI != null)
            {
                // Invalidates the whole ribbon, so Office asks GetEnabled again for every control.
                RibbonUI.Invalidate();
            }
        }

        /// <summary>
        /// 关闭文档的翻译功能：停止预处理与批注，关闭它的浮动翻译窗口，释放快捷键，按钮不可用
        /// </summary>
        public void CloseTransFun(DocumentConfig aDocConfig)
        {
            if (aDocConfig == null)
            {
                return;
            }
            aDocConfig.IsUseLeftPnl = 0;
            aDocConfig.IsStopAutoTrans = 1;
            aDocConfig.IsStopFlagTerms = 1;
            // IsUseFlatWindow is checked before it is reset below. The shared window is hidden if
            // it serves this configuration or if this document had it open.
            if (FrmPicWords.Instance.DocConfig == aDocConfig || aDocConfig.IsUseFlatWindow == 1)
            {
                FrmPicWords.Instance.Hide();
            }
            aDocConfig.IsUseFlatWindow = 0;
            // Marks the assistant as stopped for the whole add-in, not only this document, then
            // frees the hotkey and disables the buttons.
            SysConfig.Instance.InUse = false;
            WordButtonEvent.Instance.ReleaseHotKey();
            EnableButtons(false);
        }
    }
}
