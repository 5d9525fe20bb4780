/*
 * A small dialog that saves one source and target sentence pair to the local corpus through
 * TranslateManager, using the current document's configuration. All controls are built in code in
 * the constructor. The static Instance property hands back one form until that form is disposed.
 * Saving requires both boxes to be non-blank, and the outcome appears in an inline label that is
 * cleared whenever either box is edited.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 添加语料：把一组原文、译文存入本地语料库
    /// </summary>
    public class FormAddCorpora : ContentForm
    {
        private static FormAddCorpora _Instance;
        private readonly Label lblSrc = new Label();
        private readonly Label lblTar = new Label();
        private readonly Label lblInfo = new Label();
        private readonly TextBox moSrc = new TextBox();
        private readonly TextBox moTar = new TextBox();
        private readonly Button btnOk = new Button();
        private readonly Button btnClose = new Button();

        /// <summary>
        /// Created on first access and again after it has been closed.
        /// </summary>
        public static FormAddCorpora Instance
        {
            get
            {
                if (_Instance == null || _Instance.IsDisposed)
                {
                    _Instance = new FormAddCorpora();
                }
                return _Instance;
            }
        }

        public FormAddCorpora()
        {
            lblSrc.Text = MultiLanSwitchMana.GetALanguageText("原文：");
            lblSrc.SetBounds(22, 12, 50, 14);
            lblTar.Text = MultiLanSwitchMana.GetALanguageText("译文：");
            lblTar.SetBounds(22, 72, 50, 14);
            moSrc.Multiline = moTar.Multiline = true;
            moSrc.ScrollBars = moTar.ScrollBars = ScrollBars.Vertical;
            moSrc.SetBounds(74, 8, 200, 52);
            moTar.SetBounds(74, 68, 200, 52);
            moSrc.TextChanged += moSrc_TextChanged;
            // Both boxes share one handler, so editing either one clears the previous save result.
            moTar.TextChanged += moSrc_TextChanged;
            lblInfo.SetBounds(74, 128, 200, 14);
            // parentPanel, panel1 and panContent are inherited from ContentForm, since this class
            // declares none of them.
            parentPanel.Controls.AddRange(new Control[] { lblSrc, moSrc, lblTar, moTar, lblInfo });
            panel1.Height = 150;
            btnOk.Text = MultiLanSwitchMana.GetALanguageText("保存");
            btnOk.SetBounds(160, 155, 60, 22);
            btnOk.Click += btnOk_Click;
            btnClose.Text = MultiLanSwitchMana.GetALanguageText("关闭");
            btnClose.SetBounds(230, 155, 60, 22);
            btnClose.Click += delegate { Close(); };
            panContent.Controls.Add(btnOk);
            panContent.Controls.Add(btnClose);
            ClientSize = new Size(316, 215);
            StartPosition = FormStartPosition.CenterScreen;
            Text = MultiLanSwitchMana.GetALanguageText("添加语料");
        }

        /// <summary>
        /// Setting Text raises TextChanged when the text differs, so any earlier status message is
        /// cleared as well.
        /// </summary>
        public void SetSrcTarText(string sText, string tText)
        {
            moSrc.Text = sText;
            moTar.Text = tText;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty. The error box is owned by this form, and
            // nothing is saved.
            if (moSrc.Text.Trim() == "" || moTar.Text.Trim() == "")
            {
                Msg.ShowMsgBoxTooltip("系统提示", "请填写完整！", MsgType.Error, ButtonVisible.Only_OK, this);
                return;
            }
            try
            {
                // Both texts are trimmed before saving. Any exception is reported through TestMsg
                // and shown as a red failure label instead of propagating.
                TranslateManager.Instance.AppendSentence(moSrc.Text.Trim(), moTar.Text.Trim(), Globals.ThisAddIn.DocumentConfig);
                lblInfo.Text = MultiLanSwitchMana.GetALanguageText("语料添加成功！");
                lblInfo.ForeColor = Color.FromArgb(102, 102, 102);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
                lblInfo.Text = MultiLanSwitchMana.GetALanguageText("语料添加失败！");
                lblInfo.ForeColor = Color.Red;
            }
        }

        private void moSrc_TextChanged(object sender, EventArgs e)
        {
            lblInfo.Text = "";
        }
    }
}
