/*
 * Small reusable dialog that edits the work configuration's translation unit, minimum match rate
 * and machine-translation fallback. The close button only hides it. Each time it becomes visible,
 * LoadConfig copies the configuration into the controls, and OK writes them back and saves them
 * with WritePublicOptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 译文配置：浮动翻译窗口所用文档的翻译单位（句子/段落）、最低匹配率和无匹配时是否用机器翻译
    /// </summary>
    public class FrmTranslationConfig : Form
    {
        private static FrmTranslationConfig _Instance;
        private readonly RadioButton rbSent = new RadioButton();
        private readonly RadioButton rbPara = new RadioButton();
        private readonly CheckBox cbMachine = new CheckBox();
        private readonly NumericUpDown numMatchRate = new NumericUpDown();
        private readonly Button btnOk = new Button();

        public static FrmTranslationConfig Instance
        {
            get
            {
                // A disposed form is replaced by a new one, so callers can always show Instance.
                if (_Instance == null || _Instance.IsDisposed)
                {
                    _Instance = new FrmTranslationConfig();
                }
                return _Instance;
            }
        }

        private FrmTranslationConfig()
        {
            Label lblUnit = new Label { Text = MultiLanSwitchMana.GetALanguageText("翻译单位："), Location = new Point(10, 14), AutoSize = true };
            rbSent.Text = MultiLanSwitchMana.GetALanguageText("句子");
            rbSent.SetBounds(90, 10, 60, 22);
            rbPara.Text = MultiLanSwitchMana.GetALanguageText("段落");
            rbPara.SetBounds(155, 10, 60, 22);
            Label lblRate = new Label { Text = MultiLanSwitchMana.GetALanguageText("匹配率："), Location = new Point(10, 44), AutoSize = true };
            numMatchRate.SetBounds(90, 40, 60, 22);
            numMatchRate.Minimum = 0;
            numMatchRate.Maximum = 100;
            cbMachine.Text = MultiLanSwitchMana.GetALanguageText("无匹配时使用机器翻译");
            cbMachine.SetBounds(10, 70, 200, 22);
            btnOk.Text = MultiLanSwitchMana.GetALanguageText("确定");
            btnOk.SetBounds(150, 100, 60, 24);
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { lblUnit, rbSent, rbPara, lblRate, numMatchRate, cbMachine, btnOk });
            ClientSize = new Size(225, 135);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = MultiLanSwitchMana.GetALanguageText("译文配置");
            // VisibleChanged also fires on hiding, so loading is limited to showing, and unsaved
            // edits are discarded on each reopen.
            VisibleChanged += delegate { if (Visible) LoadConfig(); };
            // Only a user close becomes a hide. Other close reasons, such as application shutdown,
            // still close the form.
            FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };
        }

        private void LoadConfig()
        {
            DocumentConfig config = Globals.ThisAddIn.GetWorkConfig();
            rbPara.Checked = config.TransMode == WdUnits.wdParagraph;
            // Any mode other than paragraph shows as sentence.
            rbSent.Checked = !rbPara.Checked;
            // Clamped because NumericUpDown rejects values outside its 0–100 range: 120 shows as
            // 100, and -5 shows as 0.
            numMatchRate.Value = Math.Max(0, Math.Min(100, config.MatchRate));
            cbMachine.Checked = config.UseTranslate == TUseTranslate.TransM;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DocumentConfig config = Globals.ThisAddIn.GetWorkConfig();
            config.TransMode = rbPara.Checked ? WdUnits.wdParagraph : WdUnits.wdSentence;
            config.MatchRate = (int)numMatchRate.Value;
            // An unchecked box always writes TransT, so any other stored UseTranslate value is
            // replaced on OK.
            config.UseTranslate = cbMachine.Checked ? TUseTranslate.TransM : TUseTranslate.TransT;
            config.WritePublicOptions();
            Hide();
        }
    }
}
