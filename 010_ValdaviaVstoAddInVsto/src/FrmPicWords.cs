/*
 * Handles the translation panel shown over a Word document: switching the input method to
 * half-width, raising or lowering selected text in the result box, writing the source and
 * translation pair back to the active document, and closing the panel. Saving checks the XML text,
 * brings Word to the front, records the result box's superscript and subscript runs on the
 * document config, then calls SaveSent. After that it clears Word's undo stack and reuses the
 * close handler. Closing unhooks the add-in's activate events, reactivates the document, hides the
 * panel and tooltip, resets the panel flag, refreshes the ribbon, and hooks the events again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Microsoft.Office.Interop.Word;
using Valdavia.VstoAddIn.Vsto;


namespace Valdavia.VstoAddIn.Vsto
{
    public partial class FrmPicWords : PicWordsWordBase
    {
        #region 输入法属性切半角
        /// <summary>
        /// Only acts when the IME is open. Bit 8 of the conversion mode is the Win32 full-shape
        /// flag, so a set bit means full-width input, and the simulated shape hot key switches it
        /// to half-width.
        /// </summary>
        public void ImmChage()
        {
            IntPtr imc = ImmGetContext(this.Handle);
            if (ImmGetOpenStatus(imc))
            {
                int iMode = 0;
                int iSentence = 0;
                bool bSuccess = ImmGetConversionStatus(imc, ref iMode, ref iSentence);
                if (bSuccess && (iMode & 8) > 0)
                {
                    ImmSimulateHotKey(this.Handle, IME_CHOTKEY_SHAPE_TOGGLE);
                }
            }
        }
        #endregion

        private void label1_Click(object sender, EventArgs e)
        {
            // The match comparison runs only when a rate is shown and the label does not read "无"
            // (none).
            if (!string.IsNullOrEmpty(lblRate.Text) && !lblRate.Text.Equals("无"))
            {
                tsBtnMatchCompare.PerformClick();
            }
        }

        /// <summary>
        /// Shrinks the selection's font and shifts it vertically in pixels. Reassigning
        /// SelectedText re-inserts the selected text so that format is applied to it. Offset and
        /// font are then reset so later typing is normal. For example, superscript on a 12pt box
        /// gives 10pt text raised by 3 pixels.
        /// </summary>
        private void SelCharOffset(RichTextBox rtb, int fontSizeDecreased, int offsetChar)
        {
            System.Drawing.Font newFont = new System.Drawing.Font(rtb.Font.FontFamily, rtb.Font.Size - fontSizeDecreased);
            rtb.SelectionFont = newFont;
            rtb.SelectionCharOffset = offsetChar;
            rtb.SelectedText = rtb.SelectedText;
            rtb.SelectionCharOffset = 0;
            newFont = new System.Drawing.Font(rtb.Font.FontFamily, rtb.Font.Size);
            rtb.SelectionFont = newFont;
        }

        private void tsmiSuperScript_Click(object sender, EventArgs e)
        {
            SelCharOffset(rtbResult, 2, 3);
        }

        private void tsmiSubScript_Click(object sender, EventArgs e)
        {
            SelCharOffset(rtbResult, 2, -2);
        }

        private void tsmiResore_Click(object sender, EventArgs e)
        {
            // Passing 0 and 0 returns the selection to the box's own font size with no offset.
            SelCharOffset(rtbResult, 0, 0);
        }

        private void LabSentMessage_FontChanged(object sender, EventArgs e)
        {

        }

        private void picHide_Click(object sender, EventArgs e)
        {
            if (!CheckXmlText())
            {
                return;
            }
            DocumentConfig docConfig = Globals.ThisAddIn.GetWorkConfig();
            try
            {
                docConfig.WordDocument.Application.Activate();
                docConfig.WordDocument.Activate();
            }
            catch
            {
            }
            try
            {
                if (docConfig == null)
                {
                    return;
                }
                string tmType = Translate.Instance.GetTmtype();
                string tmUserName = Translate.Instance.GetTmUserName();
                PubFunction.TestMsg("原文：" + rtbCarry.Text.Trim());
                PubFunction.TestMsg("译文：" + rtbResult.Text.Trim());
                PubFunction.TestMsg("tmtype:" + tmType);
                PubFunction.TestMsg("tmUserName:" + tmUserName);
                // Saves only when both the source box and the result box hold non-blank text.
                if (!string.IsNullOrEmpty(rtbCarry.Text.Trim()) && !string.IsNullOrEmpty(rtbResult.Text.Trim()))
                {
                    bool isUseSubpscript = false;
                    // The sub/superscript runs and the flag are stored on the config before
                    // SaveSent, so saving can see them.
                    List<SupbscriptInfo> subpscriptList = CheckSupbscriptInfo(rtbResult, ref isUseSubpscript);
                    docConfig.IsUseSubpscript = isUseSubpscript;
                    docConfig.SubpscriptList = subpscriptList;

                    SaveSent(docConfig, tmType, tmUserName);
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            // Runs whether the save succeeded or threw, so the insertion cannot be undone in Word.
            docConfig.WordDocument.UndoClear();
            // The close handler ignores its arguments, so nulls are passed.
            lbClose_Click(null, null);
        }

        private void lbClose_Click(object sender, EventArgs e)
        {
            DocumentConfig docConfig = Globals.ThisAddIn.GetWorkConfig();
            if (docConfig == null)
            {
                return;
            }
            // Activate events are detached while Word is reactivated and the panel is hidden, and
            // reattached as the last step.
            Globals.ThisAddIn.UnInstallActivateEvent();
            try
            {
                if (docConfig.WordDocument != null)
                {
                    docConfig.WordDocument.Application.Activate();
                    docConfig.WordDocument.Activate();
                }
            }
            catch
            {
            }
            // Clears the remembered word and the tooltip's word so the next showing starts empty.
            preWord = "";
            ttCustom.Word = "";
            ttCustom.Hide();
            this.Hide();
            // The flag is reset before the ribbon refresh so the ribbon shows the panel as closed.
            docConfig.IsUseFlatWindow = 0;
            WordButtonEvent.Instance.RefreshRibbonStates(docConfig);
            Globals.ThisAddIn.InstallActivateEvent();
        }

        private void lbConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Toggles the configuration window, shown as owned by this form.
            if (!FrmTranslationConfig.Instance.Visible)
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
