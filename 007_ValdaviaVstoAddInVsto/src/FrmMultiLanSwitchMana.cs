/*
 * The constructor fills a drop-down list with LanguageCode items, showing Name and using LanID as
 * the value, and preselects the current language. btnOk_Click parses the chosen ID, applies it and
 * saves it, and closes only on success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 切换界面语言：从多语言数据库支持的语言中选择，设置 MultiLanSwitchMana.LanID 并刷新已注册的窗体，
    /// 选择存入 [Languagelocalization] LanguagelocalizationID。没有多语言数据库时只有简体中文可选。
    /// </summary>
    public class FrmMultiLanSwitchMana : ImeForm
    {
        private readonly ComboBox cboLanguage = new ComboBox();
        private readonly Button btnOk = new Button();

        public FrmMultiLanSwitchMana()
        {
            Text = MultiLanSwitchMana.GetALanguageText("切换语种");
            Size = new Size(300, 150);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            List<LanguageCode> codes;
            try
            {
                codes = MultiLanSwitchMana.Instance.GetActiveLanguageCodes();
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("读取界面语言列表失败", ex);
                // If the list cannot be read, a single entry with ID 2052 is used so the form
                // still opens.
                codes = new List<LanguageCode> { new LanguageCode("2052", MultiLanSwitchMana.GetALanguageText("简体中文")) };
            }
            cboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cboLanguage.SetBounds(20, 20, 240, 22);
            cboLanguage.DisplayMember = "Name";
            cboLanguage.ValueMember = "LanID";
            cboLanguage.DataSource = codes;
            // The live LanID wins when it is positive; otherwise the saved setting is used. For
            // example, LanID 0 with a saved 1033 preselects the entry whose LanID is 1033. With no
            // match, the bound list keeps its first item selected.
            string current = MultiLanSwitchMana.LanID > 0 ? MultiLanSwitchMana.LanID.ToString() : SysConfigBase.Current.LanguagelocalizationID;
            LanguageCode selected = codes.Find(c => c.LanID == current);
            if (selected != null) cboLanguage.SelectedItem = selected;
            btnOk.Text = MultiLanSwitchMana.GetALanguageText("确定");
            btnOk.SetBounds(170, 60, 90, 26);
            btnOk.Click += btnOk_Click;
            panContent.Controls.AddRange(new Control[] { cboLanguage, btnOk });
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            LanguageCode code = (LanguageCode)cboLanguage.SelectedItem;
            try
            {
                // int.Parse throws on a non-numeric ID. Any failure here skips saving the setting
                // and leaves the form open with an error box. LanID may already be changed if
                // RefreshLanguage is what failed.
                MultiLanSwitchMana.LanID = int.Parse(code.LanID);
                MultiLanSwitchMana.RefreshLanguage();
                SysConfigBase.Current.LanguagelocalizationID = code.LanID;
                Close();
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("切换界面语言失败", ex);
                Msg.ShowMsgBox("系统提示", "没有找到界面语言数据，无法切换语种！", MsgType.Error);
            }
        }
    }
}
