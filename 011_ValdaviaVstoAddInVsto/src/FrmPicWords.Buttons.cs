/*
 * Handles the trial-translation form's clicks: inserting the translation into Word, closing the
 * window, toggling the config form and raising or lowering selected result text. picHide_Click
 * checks the markup, activates the Word document held in the add-in's work config, saves the
 * sentence with its superscript/subscript info, clears Word's undo history and then closes through
 * lbClose_Click. lbClose_Click uninstalls the add-in's activate event, reactivates Word, hides the
 * form, ends trial mode and refreshes the ribbon button, then installs the event again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class FrmPicWords : PicWordsWordBase
    {
        public void ImmChage()
        {
            IntPtr hIme = ImmGetContext(Handle);
            if (ImmGetOpenStatus(hIme))   //输入法已打开   
            {
                int iMode = 0, iSentence = 0;
                bool bSuccessed = ImmGetConversionStatus(hIme, ref iMode, ref iSentence);
                // Bit 8 is the IME full-shape conversion flag; the shape hotkey toggles, so it is
                // simulated only when that flag is set, leaving half-width mode unchanged.
                if (bSuccessed && (iMode & 8) > 0)  // 全角符号模式   
                {
                    ImmSimulateHotKey(Handle, IME_CHOTKEY_SHAPE_TOGGLE);//切换成半角符号   
                }
            }
        }

        //点击百分比查看正面匹配译文
        private void label1_Click(object sender, EventArgs e)
        {
            // The comparison opens only when the rate label holds a value, not empty or the "无"
            // placeholder; PerformClick reuses the toolbar button's handler.
            if (!string.IsNullOrEmpty(lblRate.Text)
                && lblRate.Text != "无")
            {
                tsBtnMatchCompare.PerformClick();
            }
        }

        //选中字符偏移多少个单位--下标--上标
        private void SelCharOffset( RichTextBox rtb , int fontSizeDecreased , int offsetChar)
        {
            // The selection shrinks by fontSizeDecreased points, e.g. a 10.5pt box with 2 gives
            // 8.5pt.
            var font = new Font(rtb.Font.FontFamily, rtb.Font.Size - fontSizeDecreased);
            rtb.SelectionFont = font;
            rtb.SelectionCharOffset = offsetChar;
            // Replacing the selection with its own text collapses the selection to its end, so the
            // resets below apply to text typed next, not to the raised or lowered text.
            rtb.SelectedText = rtb.SelectedText;
            rtb.SelectionCharOffset = 0;
            font = new Font(rtb.Font.FontFamily, rtb.Font.Size);
            rtb.SelectionFont = font;
        }

        //设为上标
        private void tsmiSuperScript_Click(object sender, EventArgs e)
        {
            // Raised 3 pixels and 2 points smaller; subscript below lowers by 2 pixels instead.
            SelCharOffset(rtbResult, 2, 3);
        }

        //设为下标
        private void tsmiSubScript_Click(object sender, EventArgs e)
        {
            SelCharOffset(rtbResult, 2, -2);
        }

        //还原
        private void tsmiResore_Click(object sender, EventArgs e)
        {
            // Zero shrink and zero offset bring the selection back to full size on the baseline.
            SelCharOffset(rtbResult, 0, 0);
        }

        //字体发生改变
        private void LabSentMessage_FontChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// 译文插回Word文档中
        /// </summary>
        private void picHide_Click(object sender, EventArgs e)
        {
            // Invalid markup stops here, before Word is activated or anything is saved.
            if( !CheckXmlText() )
            {
                //如果包含多了元素或者终止标签丢失
                return;
            }
            var doc = Globals.ThisAddIn.GetWorkConfig();
            try
            {
                doc.WordDocument.Application.Activate();
                doc.WordDocument.Activate();
            }
            catch
            {
            }
            if (null == doc) return;
                
            try
            {
                var tmtype = Translate.Instance.GetTmtype();
                var tmUserName = Translate.Instance.GetTmUserName();

                PubFunction.TestMsg("原文：" + rtbCarry.Text.Trim() );
                PubFunction.TestMsg("译文：" + rtbResult.Text.Trim());
                PubFunction.TestMsg("tmtype:" + tmtype);
                PubFunction.TestMsg("tmUserName:" + tmUserName);

                // Blank source or translation skips saving but still clears undo and closes.
                if (!string.IsNullOrEmpty(rtbCarry.Text.Trim()) && !string.IsNullOrEmpty(rtbResult.Text.Trim()))
                {
                    var isUseSubpscript = false;
                    // The ref flag and the returned list are both stored on the work config before
                    // SaveSent runs.
                    var subList = CheckSupbscriptInfo(rtbResult, ref isUseSubpscript);
                    doc.IsUseSubpscript = isUseSubpscript;
                    doc.SubpscriptList = subList;
                    SaveSent(doc, tmtype, tmUserName);
                }
            }
            catch ( Exception ex)
            {
                PubFunction.TestMsg(ex);
                Msg.ShowMsgBoxBySys("系统提示", "译文保存失败！", MsgType.Error, true, this);
                return;
            }
            // Skipped when saving failed, so the window stays open with the translation.
            doc.WordDocument.UndoClear();   //清空撤销记录

            // Null sender and arguments are enough because the close handler reads neither.
            lbClose_Click(null, null);
        }

        /// <summary>
        /// 关闭试译窗口
        /// </summary>
        private void lbClose_Click(object sender, EventArgs e)
        {
            var doc = Globals.ThisAddIn.GetWorkConfig();
            if (null == doc) return;

            // The activate event stays uninstalled while Word is reactivated and the form hidden,
            // and is installed again at the end.
            Globals.ThisAddIn.UnInstallActivateEvent();

            try
            {
                if (null != doc.WordDocument)
                {
                    doc.WordDocument.Application.Activate();
                    doc.WordDocument.Activate();
                }
            }
            catch
            {
            }

            this.preWord = "";
            ttCustom.Word = "";
            ttCustom.Hide();
            this.Hide();
            // Zero marks the document as no longer in trial-translation mode.
            doc.IsUseFlatWindow = 0;//取消试译状态
            Globals.ThisAddIn.Ribbon.BeginTransGetPressed(null);
            // Invalidating makes the ribbon query btn_BeginTran's callbacks again, so its pressed
            // state follows the ended trial.
            Globals.ThisAddIn.Ribbon.RibbonUI.InvalidateControl("btn_BeginTran");
            Globals.ThisAddIn.InstallActivateEvent();
        }

        /// <summary>
        /// 显示/隐藏译文配置界面
        /// </summary>
        private void lbConfig_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Acts as a toggle; Show(this) makes this form the config form's owner.
            if (FrmTranslationConfig.Instance.Visible == false)
            {
                FrmTranslationConfig.Instance.Show(this);
            }
            else
            {
                FrmTranslationConfig.Instance.Hide();
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
