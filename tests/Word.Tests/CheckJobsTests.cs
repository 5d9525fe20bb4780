/*
 * Drives the Word add-in's leak check and error check end to end. A document is started and some
 * sentences translated, and the check window lists what it finds. Its grid handlers are called by
 * reflection to select a row's text in the document or open it in FrmPicWords. Export saves the
 * list as .xls and waits for the log line showing that Explorer was asked to select the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;

namespace Word.Tests
{
    // 漏译检查, 错误检查.
    [Collection("Word")]
    public class CheckJobsTests
    {
        /// <summary>
        /// Programs started from the work folder append lines to this log; with no log, nothing has
        /// been started yet, so "" is returned.
        /// </summary>
        private static string ExplorerLog()
        {
            string log = Path.Combine(WordSessions.Folder, "WorkTemp", "started.log");
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        // Exports to a name without ".xls" (the code adds it); the file's text, and whether the file was then shown in
        // Explorer.
        private static string Export(Button exportButton, out bool shown)
        {
            string file = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
            Assert.Equal(new[] { "导出成功!" }, TCloudDoc.Export(exportButton, file));
            string line = "Explorer \"/select," + file + ".xls\"";
            // The Explorer line may come only after the export returns, so the log is polled for
            // it; shown reads it once more and stays false if it never came.
            TCloudDoc.Pump(() => ExplorerLog().Contains(line));
            shown = ExplorerLog().Contains(line);
            // The text is HTML-decoded so that entities in the file match the plain sentences the
            // callers look for.
            return WebUtility.HtmlDecode(File.ReadAllText(file + ".xls"));
        }

        [Fact]
        public void LeakCheck_AWebAddressAloneNeedsNoTranslation()
        {
            // A web address alone counts as nothing to translate, while the same address inside a
            // sentence does not stop that sentence from needing translation.
            Assert.False(WordManager.NeedTrans("www.example.com/index.html"));
            Assert.True(WordManager.NeedTrans("See www.example.com for more."));
        }

        [Fact]
        public void LeakCheck_ListsUntranslatedSentences_RowSelectsIt_LinkTranslatesIt_ExportWritesXls()
        {
            string word = TCloudDoc.NewWord();
            // The fresh word is in the second sentence and only the first gets translated, so the
            // leak check must list exactly the other two, in document order.
            HostSession s = TCloudDoc.Start("The first line is done. The " + word + " waits here.\r\nThe last one waits too.\r\n");
            TCloudDoc.Translate(s, "first", "第一行完成了。");
            s.Click("btn_LeakCheck");
            FrmLeakCheck2 frm = FrmLeakCheck2.Instance;
            Assert.Equal(new[] { "The " + word + " waits here.", "The last one waits too." }, frm.ListLosts.Select(t => t.Text));

            DataGridView grid = TCloudDoc.Field<DataGridView>(frm, "dgvCheckResult");
            // Row 1 is the second untranslated sentence, so a double-click on it must select "The
            // last one waits too." in the document.
            TCloudDoc.Call(frm, "dgvCheckResult_CellDoubleClick", grid, new DataGridViewCellEventArgs(grid.Columns["Text"].Index, 1));
            Assert.Equal("The last one waits too.", s.Document.ActiveWindow.Selection.Text);
            // The Operate link on row 0 opens FrmPicWords on that sentence; the form fills later,
            // so it is pumped until its source holds the fresh word.
            TCloudDoc.Call(frm, "dgvCheckResult_CellContentClick", grid, new DataGridViewCellEventArgs(grid.Columns["Operate"].Index, 0));
            TCloudDoc.Pump(() => FrmPicWords.Instance.SrcTextBox.Text.Contains(word));
            Assert.True(FrmPicWords.Instance.Visible);
            Assert.Equal("The " + word + " waits here.", FrmPicWords.Instance.SrcTextBox.Text);

            bool shown;
            Assert.Contains("The " + word + " waits here.", Export(TCloudDoc.Field<Button>(frm, "btnExportExcel"), out shown));
            Assert.True(shown);
            s.Click("btn_LeakCheck");
            FrmPicWords.Instance.Hide();
            TCloudDoc.Close(s);
        }

        [Fact]
        public void ErrorCheck_ListsFindingsByType_FiltersThem_RowGoesToPair_LinkTranslatesIt_ExportWritesXls()
        {
            // Each translation keeps or breaks one rule: 3 becomes 4, km becomes 英里, and the third
            // is right. So the search lists only the first two sentences, one with a number
            // finding and one with a unit finding.
            HostSession s = TCloudDoc.Start("I bought 3 apples. It is 5 km away. The sky is blue.\r\n");
            TCloudDoc.Translate(s, "bought", "我买了4个苹果。");
            TCloudDoc.Translate(s, "away", "它在5英里外。");
            TCloudDoc.Translate(s, "sky", "天是蓝的。");
            s.Click("btn_ErrorCheck");
            FrmErrorCheck frm = FrmErrorCheck.Instance;
            TCloudDoc.Field<Button>(frm, "btnSearch").PerformClick();
            Assert.Equal(new[] { "I bought 3 apples.", "It is 5 km away." }, frm.ListWordTranslateUnits.Select(u => u.OriginalText));
            Assert.Contains("原文中的数字或日期“3”在译文中没有对应", frm.ListWordTranslateUnits[0].DictResult[ErrorCheckType.DateTime]);
            Assert.Contains("原文中的单位“km”在译文中没有对应", frm.ListWordTranslateUnits[1].DictResult[ErrorCheckType.Unit]);

            // Unticking the unit type hides the second sentence, which its unit finding alone
            // keeps in the list, while the first stays for its number finding.
            TCloudDoc.Field<CheckBox>(frm, "ckbUnit").Checked = false;
            Assert.Equal(new[] { "I bought 3 apples." }, frm.ListWordTranslateUnits.Select(u => u.OriginalText));
            TCloudDoc.Field<CheckBox>(frm, "ckbUnit").Checked = true;

            DataGridView grid = TCloudDoc.Field<DataGridView>(frm, "dgvCheckResult");
            grid.CurrentCell = grid.Rows[1].Cells["OriginalText"];
            TCloudDoc.Call(frm, "dgvCheckResult_CellDoubleClick", grid, new DataGridViewCellEventArgs(grid.Columns["OriginalText"].Index, 1));
            Assert.Equal("It is 5 km away.", s.Document.ActiveWindow.Selection.Text);
            TCloudDoc.Call(frm, "dgvCheckResult_CellContentClick", grid, new DataGridViewCellEventArgs(grid.Columns["Operate"].Index, 0));
            TCloudDoc.Pump(() => FrmPicWords.Instance.SrcTextBox.Text == "I bought 3 apples.");
            Assert.True(FrmPicWords.Instance.Visible);
            Assert.Equal("我买了4个苹果。", FrmPicWords.Instance.TarTextBox.Text);

            // One finding a page: the export, made on page 2, still holds both.
            typeof(FrmErrorCheck).GetField("pageSize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(frm, 1);
            frm.GoToPage(2);
            bool shown;
            string xls = Export(TCloudDoc.Field<Button>(frm, "btnExportExcel"), out shown);
            Assert.Contains("译文中的数字或日期“4”在原文中没有对应", xls);
            Assert.Contains("原文中的单位“km”在译文中没有对应", xls);
            Assert.True(shown);
            frm.Close();
            FrmPicWords.Instance.Hide();
            TCloudDoc.Close(s);
        }
    }
}
