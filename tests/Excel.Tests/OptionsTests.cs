/*
 * Tests for the options dialog. The first test reads the values it loads, changes the language
 * pair, industry and two modes, and checks the saved result in the workbook's config,
 * SysConfig.ini and the assistant's behaviour, also after the workbook is reopened. Its finally
 * block sets the modes back for later tests. The second test checks that a pair with the same
 * language on both sides is refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.Vsto;
using Xunit;

namespace ExcelTests
{
    // 选项设置: the options dialog shows the workbook's language pair, industry and modes and saves what is chosen
    // (the language pair and industry into the workbook's config, the modes also into SysConfig.ini).
    [Collection("Excel")]
    public class OptionsTests : IDisposable
    {
        public void Dispose()
        {
            Xl.CloseAll();
        }

        /// <summary>
        /// Single fails the test if the name matches no combo box or more than one.
        /// </summary>
        private static ComboBox Combo(Form f, string name)
        {
            return Xl.Find<ComboBox>(f, c => c.Name == name).Single();
        }

        // The combo boxes of the 翻译设置 page: 翻译模式, 下一单元格, 写入方式.
        private static ComboBox[] Modes(Form f)
        {
            // Only the tab page's direct controls count, in their Controls order; index 0 is the
            // translation mode and index 1 the next-cell direction.
            return Xl.Find<TabPage>(f, p => p.Text == "翻译设置").Single().Controls.OfType<ComboBox>().ToArray();
        }

        [Fact]
        public void OptionsLoadAndSaveLanguagePairIndustryAndModes()
        {
            string file = Xl.NewBook("Source text.\tTarget");
            Xl.Open(file);
            Xl.Ui(() => Xl.Session.Click("翻译助理"));
            // The old document ID is kept to show that saving assigns a new one.
            string oldDocId = Xl.Ui(() => Xl.AddIn.DocumentConfig.OwnDocID), shown = null;
            try
            {
                Xl.Answer(() => Xl.Session.Click("选项设置"), Xl.Labelled("保存设置"), f =>
                {
                    // Records the loaded source, target and mode before any change.
                    shown = Combo(f, "cmbSourceLanguageId").SelectedValue + "/" + Combo(f, "cmbTargetLanguageId").SelectedValue + "/" + Modes(f)[0].SelectedIndex;
                    Combo(f, "cmbTargetLanguageId").SelectedValue = "1041";
                    Combo(f, "cbxIndustry").SelectedValue = "5";
                    Modes(f)[0].SelectedIndex = 1;
                    Modes(f)[1].SelectedIndex = 1;
                });
                Assert.Equal("2052/1033/0", shown);
                Xl.Ui(() =>
                {
                    DocumentConfig cfg = Xl.AddIn.DocumentConfig;
                    // Industry value 5 is saved together with its name.
                    Assert.Equal("2052/1041/5/法律", cfg.SrcLanID + "/" + cfg.TarLanID + "/" + cfg.HangYeID + "/" + cfg.HangYeName);
                    Assert.NotEqual(oldDocId, cfg.OwnDocID);
                    // Index 1 in the first two combo boxes maps to Assist and Line.
                    Assert.Equal(ExcelTransMode.Assist, cfg.TransModeForExcel);
                    Assert.Equal(TranslationRunningDirection.Line, cfg.TransRunningDirection);
                    IniFile ini = new IniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SysConfig.ini"));
                    // The mode is also written to the public SysConfig.ini as "1".
                    Assert.Equal("1", ini.IniReadValue("ExcelOptions", "TransMode"));
                    Xl.Session.Select("B1");
                    // With B1 selected, the assistant's only text box shows A1's text.
                    Assert.Equal("Source text.", Xl.Find<TextBox>(FormAssistant.Instance, c => true).Single().Text);
                });
                // The saved modes hold at the next start too, also in a new Excel (whose source reading starts in
                // source-sheet mode).
                Xl.CloseAll();
                // The mode is reset by hand, so the check after reopening shows that the saved
                // mode is applied again.
                Xl.Ui(() => ExcelSpirit.Instance.TransMode = ExcelTransMode.SrcTgt);
                Xl.Open(file);
                Xl.Ui(() =>
                {
                    Xl.Session.Click("翻译助理");
                    Xl.Session.Select("B1");
                    Assert.Equal("Source text.", Xl.Find<TextBox>(FormAssistant.Instance, c => true).Single().Text);
                });
            }
            finally
            {
                // Restores SrcTgt and Column, writes them and applies them, even when an assert
                // fails, so later tests start in those modes.
                Xl.Ui(() =>
                {
                    DocumentConfig cfg = Xl.AddIn.DocumentConfig;
                    cfg.TransModeForExcel = ExcelTransMode.SrcTgt;
                    cfg.TransRunningDirection = TranslationRunningDirection.Column;
                    cfg.WritePublicOptions();
                    BLLOperate.Instance.OnCallBackSaveOption();
                });
            }
        }

        // The same language on both sides is refused: the dialog stays open and the workbook keeps its pair.
        [Fact]
        public void SameSourceAndTargetLanguageIsRefused()
        {
            Xl.Open(Xl.NewBook("Source text."));
            Xl.Ui(() => Xl.Session.Click("翻译助理"));
            string message = null;
            Form options = null;
            Xl.Answer(() => Xl.Session.Click("选项设置"), f =>
            {
                if (f is FormSetOption)
                {
                    options = f;
                    // Sets the target to the language the source already holds.
                    Combo(f, "cmbTargetLanguageId").SelectedValue = "2052";
                    return Xl.Labelled("保存设置")(f);
                }
                // Records the message's caption and whether the options dialog was still open
                // behind it.
                message = f.Text + (options.Visible ? " over the options" : "");
                // Queued so the options dialog closes after the message's OK has run.
                options.BeginInvoke((MethodInvoker)options.Close);
                return Xl.Labelled("OK")(f);
            });
            Assert.Equal("系统提示 over the options", message);
            // The refused pair leaves the workbook's target language unchanged.
            Xl.Ui(() => Assert.Equal(1033, Xl.AddIn.DocumentConfig.TarLanID));
        }
    }
}
