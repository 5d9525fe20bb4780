/*
 * Follows the add-in's reaction to workbook events as seen from outside. It checks which workbooks
 * it tracks in ListWorkbook, which start mode each DocumentConfig gets, what the assistant's
 * search box shows after a selection, and how the toolbar buttons change. Config looks a workbook
 * up by its Wb and fails when it is not tracked. The start-mode tests write ForTeamWork.ini in the
 * base directory and TCAT_TaskInfo.ini beside the book before opening it, because the mode is set
 * when the workbook opens. Dispose calls Xl.CloseAll after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Valdavia.VstoAddIn.Vsto;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelTests
{
    // Workbook events: open (the start mode), activate (the bar and the source sheet follow the workbook), sheet
    // switch, and the add-in's own save prompt on close.
    [Collection("Excel")]
    public class WorkbookEventTests : IDisposable
    {
        public void Dispose()
        {
            Xl.CloseAll();
        }

        private static string SearchText()
        {
            // The assistant's single text box holds the sentence taken from the selected cell.
            return Xl.Find<TextBox>(FormAssistant.Instance, c => true).Single().Text;
        }

        private static DocumentConfig Config(Excel.Workbook wb)
        {
            // Single throws when the workbook is not in ListWorkbook or is in it twice.
            return Xl.AddIn.ListWorkbook.Single(w => w.Wb == wb).DocConfig;
        }

        [Fact]
        public void OpenTracksWorkbookAndActivateSwitchesBarAndSource()
        {
            Excel.Workbook a = Xl.Open(Xl.NewBook("Alpha text."));
            Xl.Ui(() =>
            {
                // A plain new workbook with no ini files opens in StandAlone mode.
                Assert.Equal(ManuscriptStartupMode.StandAlone, Config(a).StartupMode);
                Xl.Session.Click("翻译助理");
                Xl.Session.Select("A1");
                Assert.Equal("Alpha text.", SearchText());
            });
            Excel.Workbook b = Xl.Open(Xl.NewBook("Beta text."));
            Xl.Ui(() =>
            {
                // Both workbooks are tracked, though only the first has been started.
                Assert.Equal(2, Xl.AddIn.ListWorkbook.Count);
                // The options button follows the active workbook: off for b, on again once a is
                // active.
                Assert.False(Xl.Session.Button("选项设置").Enabled);
                a.Activate();
                Assert.True(Xl.Session.Button("选项设置").Enabled);
                // This press stops the assistant on a; Saved is set so Close brings up no save
                // prompt, and the next press, with b now active, starts b.
                Xl.Session.Click("翻译助理");
                a.Saved = true;
                a.Close();
                Xl.Session.Click("翻译助理");
                Xl.Session.Select("A1");
                // The search box now takes its text from b.
                Assert.Equal("Beta text.", SearchText());
            });
        }

        // Switching sheets moves the panel to the new sheet's source; while auto-translation runs, it also ends it with a warning.
        [Fact]
        public void SheetSwitchFollowsSourceAndEndsAutoTranslation()
        {
            Excel.Workbook wb = Xl.Open(Xl.NewBook("First sheet.", "Second sheet."));
            Xl.Ui(() =>
            {
                Xl.Session.Click("翻译助理");
                Xl.Session.Select("A1");
                Assert.Equal("First sheet.", SearchText());
                ((Excel.Worksheet)wb.Sheets["Sheet2"]).Activate();
                Xl.Session.Select("A1");
                Assert.Equal("Second sheet.", SearchText());
                // Sets the static flag that the sheet switch below reacts to; the switch clears
                // it.
                MenuAndToolBar._isStopAutoTrans = true;
            });
            string warning = null;
            // Activating Sheet1 raises the warning, whose text is read before btnConfirm is
            // clicked.
            Xl.Answer(() => ((Excel.Worksheet)wb.Sheets["Sheet1"]).Activate(), Xl.Named("btnConfirm"), f => warning = f.Controls.Find("txtDetailMsg", true).Single().Text);
            Assert.Equal("自动翻译没有暂停或者结束前请不要切换页面！", warning);
            Xl.Ui(() =>
            {
                Assert.False(MenuAndToolBar._isStopAutoTrans);
                // The 自动翻译 button is visible again after the switch ends the run.
                Assert.True(Xl.Session.Button("自动翻译").Visible);
            });
        }

        // Closing an unsaved workbook asks the add-in's question: Yes saves, No discards, Cancel keeps it open.
        [Fact]
        public void ClosePromptSavesDiscardsOrCancels()
        {
            string first = Xl.NewBook("Text."), second = Xl.NewBook("Text.");
            Excel.Workbook wb = Xl.Open(first);
            // The typed change leaves the workbook unsaved, so closing it asks.
            Xl.Ui(() => Xl.Session.Type("B1", "changed"));
            // Cancel leaves the workbook open and still tracked.
            Xl.Answer(() => wb.Close(), Xl.Labelled("Cancel"));
            Xl.Ui(() =>
            {
                Assert.Contains(wb, Xl.App.Workbooks.Cast<Excel.Workbook>());
                Assert.Single(Xl.AddIn.ListWorkbook);
            });
            // No closes without saving: the workbook leaves ListWorkbook and the file on disk
            // lacks the change.
            Xl.Answer(() => wb.Close(), Xl.Labelled("No"));
            Xl.Ui(() => Assert.Empty(Xl.AddIn.ListWorkbook));
            Assert.DoesNotContain("changed", File.ReadAllText(first));

            wb = Xl.Open(second);
            Xl.Ui(() => Xl.Session.Type("B1", "changed"));
            // Yes saves before closing, so the second file holds the typed text and no workbook
            // remains open.
            Xl.Answer(() => wb.Close(), Xl.Labelled("Yes"));
            Xl.Ui(() => Assert.Empty(Xl.App.Workbooks.Cast<Excel.Workbook>()));
            Assert.Contains("changed", File.ReadAllText(second));
        }

        // ForTeamWork.ini stamped within a minute of the open means a team task opened at once (its parameters come from
        // its ParamFile); an older stamp lets the TCAT_TaskInfo.ini beside the workbook decide. Team modes enable the
        // project term and question buttons.
        [Fact]
        public void StartModeFollowsForTeamWorkValidity()
        {
            // ForTeamWork.ini is read from the base directory; the finally block deletes it so
            // that later opens are not team tasks.
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ForTeamWork.ini");
            string book = Xl.NewBook("Text."), dir = Path.GetDirectoryName(book), param = Path.Combine(dir, "param.ini");
            // param.ini holds the five team values checked in the first open.
            File.WriteAllText(param, "[TeamWorkParams]\nProjectID=P1\nOwnDocID=D1\nSrcLanguageID=1033\nTarLanguageID=2052\nUserType=PR\n");
            try
            {
                // Stamped with the current time, so the open falls within the minute.
                File.WriteAllText(ini, "[ParamInfo]\nValidity=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\nParamFile=" + param + "\n");
                Excel.Workbook wb = Xl.Open(book);
                Xl.Ui(() =>
                {
                    DocumentConfig cfg = Config(wb);
                    Assert.Equal(ManuscriptStartupMode.TWImmediateOpen, cfg.StartupMode);
                    Assert.True(cfg.TeamWorkBool);
                    // All five values come from ParamFile, not from any ini beside the book.
                    Assert.Equal("P1/D1/1033/2052/PR", cfg.ProjectID + "/" + cfg.OwnDocID + "/" + cfg.SrcLanID + "/" + cfg.TarLanID + "/" + cfg.UserType);
                    Assert.True(Xl.Session.Button("查看项目术语").Enabled);
                });
                Xl.CloseAll();

                // A stamp five minutes old is outside the minute, so ParamFile is passed over and
                // TCAT_TaskInfo.ini gives P2 and target 1041 under NormalOpen.
                File.WriteAllText(ini, "[ParamInfo]\nValidity=" + DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-dd HH:mm:ss") + "\nParamFile=" + param + "\n");
                File.WriteAllText(Path.Combine(dir, "TCAT_TaskInfo.ini"), "[TaskParam]\nIsTeamWork=1\nProjectID=P2\nSrcLanID=2052\nTarLanID=1041\n");
                wb = Xl.Open(book);
                Xl.Ui(() =>
                {
                    DocumentConfig cfg = Config(wb);
                    Assert.Equal(ManuscriptStartupMode.NormalOpen, cfg.StartupMode);
                    Assert.Equal("P2/1041", cfg.ProjectID + "/" + cfg.TarLanID);
                });
                Xl.CloseAll();

                // With ForTeamWork.ini gone, the mode is StandAlone even though TCAT_TaskInfo.ini
                // with IsTeamWork=1 is still beside the book.
                File.Delete(ini);
                wb = Xl.Open(book);
                Xl.Ui(() =>
                {
                    Assert.Equal(ManuscriptStartupMode.StandAlone, Config(wb).StartupMode);
                    Assert.False(Xl.Session.Button("查看项目术语").Enabled);
                });
            }
            finally
            {
                // File.Delete does not throw for a missing file, so this also runs after the try
                // has deleted it.
                File.Delete(ini);
            }
        }

        // A workbook named as TermFile or SentFile in the TCAT_TaskInfo.ini of its parent folder was opened by the import
        // tool: the add-in leaves it alone.
        [Fact]
        public void WorkbookOfTheImportToolIsNotTracked()
        {
            // The book is moved into the factbase subfolder so that its path relative to dir
            // matches TermFile.
            string book = Xl.NewBook("Text."), dir = Path.GetDirectoryName(book), sub = Path.Combine(dir, "factbase");
            Directory.CreateDirectory(sub);
            File.Move(book, Path.Combine(sub, "book.xls"));
            // The ini sits in the parent folder, one level above the book.
            File.WriteAllText(Path.Combine(dir, "TCAT_TaskInfo.ini"), "[TaskParam]\nTermFile=factbase\\book.xls\nSentFile=factbase\\sent.xls\n");
            Xl.Open(Path.Combine(sub, "book.xls"));
            // The add-in does not add the import tool's workbook to ListWorkbook.
            Xl.Ui(() => Assert.Empty(Xl.AddIn.ListWorkbook));
        }
    }
}
