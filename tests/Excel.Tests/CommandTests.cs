/*
 * Tests that press the add-in's toolbar commands in the shared Excel session and check what each
 * one visibly does: windows shown and hidden, button states, messages in modal dialogs, programs
 * started with given arguments, and values saved to config. Each test opens a fresh workbook, runs
 * its steps on the UI thread through Xl.Ui, and answers dialogs through Xl.Answer. Started catches
 * a launched program by polling the process list, then kills it. Dispose closes every workbook
 * after each test, so the next test starts with none open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.VstoAddIn.Vsto;
using Xunit;

namespace ExcelTests
{
    // The toolbar's other commands: 添加术语, 语料管理, 关于TCloud, 信息发布, 查看项目术语, 查看项目质疑,
    // 预览机器译文, 切换语种, 意见反馈, Elp任务, and the local corpus example search.
    [Collection("Excel")]
    public class CommandTests : IDisposable
    {
        /// <summary>
        /// xUnit calls this after every test, so workbooks and a running assistant never carry over
        /// into the next test.
        /// </summary>
        public void Dispose()
        {
            Xl.CloseAll();
        }

        /// <summary>
        /// Single throws when no control or more than one control has the name, so a renamed or
        /// duplicated control fails at the lookup rather than at a later assert.
        /// </summary>
        private static T Part<T>(Control form, string name) where T : Control
        {
            return Xl.Find<T>(form, c => c.Name == name).Single();
        }

        private static string NewWord()
        {
            // Keeps only the letters a–f of a fresh GUID's hex digits, so "1a2b3c…" gives "wabc…";
            // the word is unlikely to be in the term base or corpus already, so a match can only
            // come from this test.
            return "w" + new string(Guid.NewGuid().ToString("N").Where(char.IsLetter).ToArray());
        }

        // The arguments of the work folder's program exe once it runs (null if not within 10 s); the program is then ended.
        private static string[] Started(string exe)
        {
            // Forward slashes and no trailing slash, so dir + "/" matches arguments written with
            // either separator.
            string dir = PubFunction.WorkPath().Replace('\\', '/').TrimEnd('/');
            // 100 passes with a 100 ms sleep in the increment make the 10 s limit; the sleep runs
            // between passes, not before the first.
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                foreach (Process p in Process.GetProcesses())
                {
                    string[] line;
                    // cmdline holds NUL-separated arguments ending in a NUL, so Split leaves one
                    // empty last element; processes that exit or cannot be read are skipped.
                    try { line = File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0'); } // ends with '\0'
                    catch (Exception) { continue; }
                    // EndsWith is case-sensitive, so exe must be passed with the case the program
                    // is started with.
                    int at = Array.FindIndex(line, a => a.Replace('\\', '/').StartsWith(dir + "/") && a.EndsWith(exe));
                    // Skips no match (-1) and a match at index 0, so only a process where the
                    // program path follows another argument counts.
                    if (at <= 0) continue;
                    p.Kill();
                    // Drops the program path and the trailing empty element: {host, dir/X.exe,
                    // "a.ini", ""} with at = 1 takes 4 - 1 - 2 = 1 item, {"a.ini"}.
                    return line.Skip(at + 1).Take(line.Length - at - 2).ToArray();
                }
            }
            return null;
        }

        [Fact]
        public void AddTermAsksForMissingFieldsAndSavesToTheLocalTermBase()
        {
            Xl.Open(Xl.NewBook("Press the button."));
            // The assistant is started first so the term command works on this workbook.
            Xl.Ui(() => { Xl.Session.Click("翻译助理"); Xl.Session.Click("添加术语"); });
            FormAddTerm frm = FormAddTerm.Instance;
            string said = null, word = NewWord();
            // With both fields empty, OK raises an FrmMsg; seen captures its DetailMsg before
            // btnConfirm dismisses it.
            Xl.Answer(() => Part<Button>(frm, "btnOk").PerformClick(), Xl.Named("btnConfirm"), f => said = ((FrmMsg)f).DetailMsg);
            Assert.Equal("请填写完整！", said);
            Xl.Ui(() =>
            {
                Assert.Equal("简体中文 -> English", Part<Label>(frm, "lbLanText").Text);
                Part<TextBox>(frm, "moSrc").Text = word;
                Part<TextBox>(frm, "moTar").Text = "按钮项";
                Part<Button>(frm, "btnOk").PerformClick();
                Assert.Equal("术语添加成功！", Part<Label>(frm, "lblInfo").Text);
                // A sentence that contains the new word must yield the saved pair, which shows the
                // term reached the local term base.
                Assert.Contains(ModuleAssist.Instance.GetTermAll("Press the " + word + ".", Xl.AddIn.DocumentConfig), t => t.Source == word && t.Target == "按钮项");
                frm.Close();
            });
        }

        // FrmPicWords' 查找本地库例句 hands its word to ReceiveData; the window's own search box finds the next word.
        [Fact]
        public void LocalCorpusSearchListsTheExamplesOfAWord()
        {
            Xl.Open(Xl.NewBook("Some text."));
            string word = NewWord();
            Xl.Ui(() =>
            {
                Xl.Session.Click("翻译助理");
                // Stores one sentence pair with the fresh word, so the search has exactly one
                // example to list.
                ModuleAssist.Instance.AppendSentence("桌上的 " + word + " 是红色的。", "The " + word + " on the table is red.");
                FrmLocalCorpusSearchNew frm = FrmLocalCorpusSearchNew.Instance;
                frm.ReceiveData(word);
                frm.Show();
                RichTextBox list = Part<RichTextBox>(frm, "rtbCorpusList");
                // Carriage returns are removed so the check holds for either line-ending style.
                Assert.StartsWith("ZH    桌上的 " + word + " 是红色的。\nEN    The " + word + " on the table is red.\n      Created on:", list.Text.Replace("\r", ""));
                // A second fresh word has no stored example.
                Part<TextBox>(frm, "tbKeys").Text = NewWord();
                Part<Button>(frm, "btnSearch").PerformClick();
                Assert.StartsWith("搜索不到例句", list.Text);
                Part<Button>(frm, "btnClose").PerformClick();
                // Closing only hides the window; the singleton instance stays.
                Assert.False(frm.Visible);
            });
        }

        [Fact]
        public void CorpusManagementStartsCamWithTheSyncParameters()
        {
            Xl.Open(Xl.NewBook("Some text."));
            Xl.Ui(() => Xl.Session.Click("语料管理"));
            // WorkPath ends with a separator, as the concatenation shows; Started returns null on
            // timeout, which fails the Equal.
            Assert.Equal(new[] { PubFunction.WorkPath() + "SyncParamFile.ini" }, Started("CAM.EXE"));
        }

        [Fact]
        public void PreviewStartsMiteRiaOnTheBackupOfTheWorkbook()
        {
            Xl.Open(Xl.NewBook("Hello world."));
            // The config is returned from the UI thread so its BackupfilePath can be compared
            // after the program starts.
            DocumentConfig cfg = Xl.Ui(() => { Xl.Session.Click("翻译助理"); Xl.Session.Click("预览机器译文"); return Xl.AddIn.DocumentConfig; });
            string work = PubFunction.WorkPath();
            // The last argument is the work folder without its trailing separator.
            Assert.Equal(new[] { "2052", "1033", cfg.BackupfilePath, MultiLanSwitchMana.LanID.ToString(), work.Substring(0, work.Length - 1) }, Started("MiteRia.exe"));
            // The backup file exists, so preview writes it before handing its path to the program.
            Assert.True(File.Exists(cfg.BackupfilePath));
        }

        // Each press shows the window, the next hides it; 关于TCloud and Elp任务 keep their button down while it shows.
        [Theory]
        [InlineData("关于TCloud", false)]
        [InlineData("意见反馈", false)]
        [InlineData("Elp任务", true)]
        public void WindowShowsAndHidesOnTheNextPress(string caption, bool startsProTQ)
        {
            Xl.Open(Xl.NewBook("Some text."));
            // The caption picks the form singleton to check.
            Func<Form> window = () => caption == "关于TCloud" ? AboutFormSimplified.Instance : caption == "意见反馈" ? (Form)FrmFeedBack.Instance : FormElpTask.Instance;
            Xl.Ui(() => Xl.Session.Click(caption));
            // Only the Elp任务 case starts a program, with one empty argument.
            if (startsProTQ) Assert.Equal(new[] { "" }, Started("proTQ.exe"));
            Xl.Ui(() =>
            {
                Assert.True(window().Visible);
                // 意见反馈 is not checked while shown; the up state after the second press is checked
                // for all three captions.
                if (caption != "意见反馈") Assert.Equal(MsoButtonState.msoButtonDown, Xl.Session.Button(caption).State);
                if (caption == "关于TCloud") Assert.Contains("版本：" + SysConfig.Instance.CurrVer, Xl.Find<Label>(window(), l => true).Select(l => l.Text));
                Xl.Session.Click(caption);
                Assert.False(window().Visible);
                Assert.Equal(MsoButtonState.msoButtonUp, Xl.Session.Button(caption).State);
            });
        }

        [Fact]
        public void ReleaseInfoShowsTheInfoPageAtTheConfiguredSize()
        {
            Xl.Open(Xl.NewBook("Some text."));
            Xl.Ui(() =>
            {
                Xl.Session.Click("信息发布");
                Assert.True(FormInfomation.Instance.Visible);
                // The window takes its size from SysConfig's FormInfoWidth and FormInfoHeight.
                Assert.Equal(new System.Drawing.Size(SysConfig.Instance.FormInfoWidth, SysConfig.Instance.FormInfoHeight), FormInfomation.Instance.Size);
                // Hidden directly, since the test does not press the button a second time.
                FormInfomation.Instance.Hide();
            });
        }

        // Standalone work has no project: the buttons stay disabled, and the commands answer that the edition lacks them.
        [Theory]
        [InlineData("查看项目术语")]
        [InlineData("查看项目质疑")]
        public void ProjectTermsAndQueriesAnswerThatTheStandardEditionHasNone(string caption)
        {
            Xl.Open(Xl.NewBook("Some text."));
            Xl.Ui(() => Xl.Session.Click("翻译助理"));
            // The button is disabled, so the command is called through CommandsBar.Instance
            // instead of a click.
            Assert.False(Xl.Ui(() => Xl.Session.Button(caption).Enabled));
            string said = null;
            Xl.Answer(caption == "查看项目术语" ? (Action)CommandsBar.Instance.ViewProjectTerm : CommandsBar.Instance.ViewProjectQuestion, Xl.Labelled("OK"),
                f => said = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
            Assert.Equal("您现在使用的是标准版，此功能不可用。如果需要使用此功能，请购买专业版。", said);
        }

        [Fact]
        public void SwitchingLanguageTranslatesTheFormsAndIsKept()
        {
            Xl.Open(Xl.NewBook("Some text."));
            // Builds an action that presses 切换语种, sets the dialog's only combo box to lan and
            // presses 确定 in the current language; the button text is looked up while the dialog is
            // answered, so it matches whichever language is active.
            Func<string, Action> choose = lan => () => Xl.Answer(() => Xl.Session.Click("切换语种"),
                f => { Xl.Find<ComboBox>(f, c => true).Single().SelectedValue = lan; return Xl.Labelled(MultiLanSwitchMana.GetALanguageText("确定"))(f); });
            try
            {
                choose("1033")();
                Assert.Equal(1033, MultiLanSwitchMana.LanID);
                // The choice is also written to SysConfig.ini, so it holds at the next start.
                Assert.Equal("1033", new Valdavia.Framework.Utility.IniFile(PubFunction.WorkPath() + "SysConfig.ini").IniReadValue("Languagelocalization", "LanguagelocalizationID"));
                // A form built after the switch takes the translated title.
                Assert.Equal("Export Translation", Xl.Ui(() => { using (FrmExportToExcel f = new FrmExportToExcel()) return f.Text; }));
            }
            finally
            {
                // Switches back even when an assert fails, so later tests see the first language.
                choose("2052")();
            }
            Assert.Equal(2052, MultiLanSwitchMana.LanID);
        }
    }
}
