/*
 * Edits the active workbook's DocumentConfig on two tabs. LoadOption must run before the form is
 * shown, because it fills every control from the config. btnSaveOption_Click copies the values
 * back, calls the supplied callback and closes with OK. Combo boxes map to enums by index, so the
 * order of items in the constructor must match the enum values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Excel选项设置：语种与行业、连接公共库（基本设置），翻译方式、辅助翻译方向、写入方式、机器翻译和备份（翻译设置）。
    /// 保存时写入当前稿件的配置并调用保存回调。
    /// </summary>
    public class FormSetOption : ImeForm
    {
        private readonly SaveOptionEvent _onSaveOption;
        private readonly TabControl tabControl1 = new TabControl();
        private readonly OptLanguageControl optLanguageControl1 = new OptLanguageControl();
        private readonly OptConnectWTMControl optConnectWTMControl1 = new OptConnectWTMControl();
        private readonly ComboBox cboTransMode = new ComboBox();
        private readonly ComboBox cboDirection = new ComboBox();
        private readonly ComboBox cboWriteMode = new ComboBox();
        private readonly CheckBox cbUseMachine = new CheckBox();
        private readonly CheckBox cbIsAutoBackupFile = new CheckBox();
        private readonly CheckBox cbIsAutoSearch = new CheckBox();
        private readonly Button btnSaveOption = new Button();

        public FormSetOption(SaveOptionEvent onSaveOption)
        {
            _onSaveOption = onSaveOption;
            Text = MultiLanSwitchMana.GetALanguageText("设置属性");
            panContent.AutoSize = false;
            ClientSize = new Size(430, 560);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;

            TabPage tbTeamWork = new TabPage(MultiLanSwitchMana.GetALanguageText("基本设置"));
            optLanguageControl1.Dock = DockStyle.Top;
            optConnectWTMControl1.Dock = DockStyle.Top;
            // Docking takes the controls from the back of the collection first, so
            // optLanguageControl1, added last, sits at the top.
            tbTeamWork.Controls.Add(optConnectWTMControl1);
            tbTeamWork.Controls.Add(optLanguageControl1);
            // The connection control's login requests are handled by StandAloneLogin on this form.
            optConnectWTMControl1.StandAloneLoginEvent += StandAloneLogin;

            TabPage tbTransOption = new TabPage(MultiLanSwitchMana.GetALanguageText("翻译设置"));
            // The item position is the stored enum value: for the translation mode, index 0 is
            // SrcTgt and index 1 is Assist. The direction and write-mode lists follow their enums
            // in the same way.
            AddChoice(tbTransOption, 15, "翻译模式：", cboTransMode, "原文在隐藏的原文表", "原文在左侧一列");
            AddChoice(tbTransOption, 50, "下一单元格：", cboDirection, "向下", "向右", "向右，到最右列后换行");
            AddChoice(tbTransOption, 85, "写入方式：", cboWriteMode, "译文替换原文", "原文译文对照");
            cbUseMachine.Text = MultiLanSwitchMana.GetALanguageText("如果本地与公共语料库没有匹配，显示机器翻译");
            cbIsAutoBackupFile.Text = MultiLanSwitchMana.GetALanguageText("翻译前备份原稿");
            cbIsAutoSearch.Text = MultiLanSwitchMana.GetALanguageText("侧边栏自动搜索翻译");
            cbUseMachine.SetBounds(15, 125, 380, 22);
            cbIsAutoBackupFile.SetBounds(15, 155, 380, 22);
            cbIsAutoSearch.SetBounds(15, 185, 380, 22);
            tbTransOption.Controls.AddRange(new Control[] { cbUseMachine, cbIsAutoBackupFile, cbIsAutoSearch });

            tabControl1.TabPages.Add(tbTeamWork);
            tabControl1.TabPages.Add(tbTransOption);
            tabControl1.Dock = DockStyle.Fill;
            btnSaveOption.Text = MultiLanSwitchMana.GetALanguageText("保存设置");
            btnSaveOption.Dock = DockStyle.Bottom;
            btnSaveOption.Click += btnSaveOption_Click;
            panContent.Controls.Add(tabControl1);
            panContent.Controls.Add(btnSaveOption);
        }

        private static void AddChoice(TabPage page, int top, string label, ComboBox combo, params string[] items)
        {
            // The label sits 3 pixels lower than the combo so their text lines up; both the label
            // and the items pass through MultiLanSwitchMana for translation.
            Label lbl = new Label { Text = MultiLanSwitchMana.GetALanguageText(label), Bounds = new Rectangle(15, top + 3, 90, 20) };
            // DropDownList accepts no typed text, so the selection is either a listed item or
            // none.
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.SetBounds(110, top, 280, 22);
            foreach (string item in items) combo.Items.Add(MultiLanSwitchMana.GetALanguageText(item));
            page.Controls.Add(lbl);
            page.Controls.Add(combo);
        }

        /// <summary>
        /// 载入当前稿件的配置
        /// </summary>
        public void LoadOption()
        {
            DocumentConfig cfg = Globals.ThisAddIn.DocumentConfig;
            optLanguageControl1.LoadOption(cfg);
            optConnectWTMControl1.LoadOption(cfg);
            // In team work the connection control is hidden and the language control is disabled.
            optConnectWTMControl1.Visible = !cfg.TeamWorkBool;
            optLanguageControl1.Enabled = !cfg.TeamWorkBool;
            // Each stored enum value becomes the item index, so it must fall within the list. For
            // example, Assist (1) selects the second mode entry.
            cboTransMode.SelectedIndex = (int)cfg.TransModeForExcel;
            cboDirection.SelectedIndex = (int)cfg.TransRunningDirection;
            cboWriteMode.SelectedIndex = (int)cfg.WriteExcelCellMode;
            // Only MachTranslate checks the box. Any other UseTranslate value shows it unchecked,
            // and saving then stores UserDB.
            cbUseMachine.Checked = cfg.UseTranslate == TUseTranslate.MachTranslate;
            cbIsAutoBackupFile.Checked = cfg.IsAutoBackupFile;
            // Auto search is a global SysConfig setting, shared by all workbooks.
            cbIsAutoSearch.Checked = SysConfig.Instance.IsAutoSearch;
        }

        private void btnSaveOption_Click(object sender, EventArgs e)
        {
            DocumentConfig cfg = Globals.ThisAddIn.DocumentConfig;
            // If the language check fails, the form switches to the first tab and returns, so
            // nothing after this point is written.
            if (!optLanguageControl1.SaveOption(cfg))
            {
                tabControl1.SelectedIndex = 0;
                return;
            }
            if (optConnectWTMControl1.Visible) optConnectWTMControl1.SaveOption(cfg);
            cfg.TransModeForExcel = (ExcelTransMode)cboTransMode.SelectedIndex;
            cfg.TransRunningDirection = (TranslationRunningDirection)cboDirection.SelectedIndex;
            cfg.WriteExcelCellMode = (WriteCellMode)cboWriteMode.SelectedIndex;
            cfg.UseTranslate = cbUseMachine.Checked ? TUseTranslate.MachTranslate : TUseTranslate.UserDB;
            cfg.IsAutoBackupFile = cbIsAutoBackupFile.Checked;
            SysConfig.Instance.IsAutoSearch = cbIsAutoSearch.Checked;
            // The callback runs after every field is copied into cfg, so it sees the complete new
            // options; a null callback is skipped.
            if (_onSaveOption != null) _onSaveOption();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 登录单机公共库：成功后记住会话、用户名和密码
        /// </summary>
        private bool StandAloneLogin(string user, string pwd, string host)
        {
            string sessID;
            // The connected flag and session ID are stored even when login fails. The user name
            // and password are kept only on success.
            bool ok = CorporaVisitorByStandAloneForTY.Instance.LoginToWTM(host, user, pwd, out sessID);
            SysConfig.Instance.IsConnectedWTM = ok;
            SysConfig.Instance.WTMsessID = sessID;
            if (ok)
            {
                SysConfig.Instance.StandAloneUser = user;
                SysConfig.Instance.StandAlonePassword = pwd;
            }
            return ok;
        }
    }
}
