/*
 * Checks what pressing 翻译助理 does to a workbook and to its companion database. It also covers what
 * a second press, a second start, a second workbook and an info sheet without a language pair lead
 * to. Sheet and Cell read the workbook through Excel interop, and Db opens the .dat file beside
 * the workbook as SQLite for one scalar query, so the tests can assert both the sheets and the
 * stored rows. Shown sheets and their hidden copies are paired through the custom properties
 * SelfID and ParentID read by Xl.Prop, not by name. Dispose calls Xl.CloseAll after each test.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;
using Valdavia.VstoAddIn.Vsto;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelTests
{
    // 翻译助理: the start makes the workbook translatable (hidden source copies, hidden info sheet, its .dat
    // database), shows the side panel and enables the bar; pressing again stops.
    [Collection("Excel")]
    public class StartTests : IDisposable
    {
        public void Dispose()
        {
            Xl.CloseAll();
        }

        private static Excel.Worksheet Sheet(Excel.Workbook wb, string name)
        {
            // Indexing Sheets by a name the workbook lacks throws a COM exception instead of
            // returning null.
            return (Excel.Worksheet)wb.Sheets[name];
        }

        private static object Cell(Excel.Worksheet ws, string addr)
        {
            // Value2 gives numbers as double, which is why the language IDs are compared with
            // 2052.0 and 1033.0.
            return ws.get_Range(addr).Value2;
        }

        private static object Db(string file, string sql)
        {
            // Each call opens and disposes its own connection, so the file is not held between
            // queries; ExecuteScalar returns the first column of the first row, a long for
            // count(*).
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + file))
            {
                c.Open();
                return new SQLiteCommand(sql, c).ExecuteScalar();
            }
        }

        [Fact]
        public void StartCopiesSheetsAddsInfoSheetAndDatabaseThenStops()
        {
            // The second text fills a second sheet, so the start has Sheet1 and Sheet2 to copy.
            string file = Xl.NewBook("Hello world. This is a test.\t数字 123", "Second sheet");
            Excel.Workbook wb = Xl.Open(file);
            Assert.False(Xl.Ui(() => Xl.Session.Button("选项设置").Enabled));
            Xl.Ui(() => Xl.Session.Click("翻译助理"));

            Xl.Ui(() =>
            {
                var sheets = Xl.Sheets(wb);
                // Five sheets: two shown, one hidden source copy of each, and the info sheet.
                Assert.Equal(5, sheets.Count);
                foreach (string name in new[] { "Sheet1", "Sheet2" })
                {
                    Excel.Worksheet shown = Sheet(wb, name);
                    Assert.Equal(Excel.XlSheetVisibility.xlSheetVisible, shown.Visible);
                    // The copy is the sheet whose SelfID equals the shown sheet's ParentID; Single
                    // fails if there is no such sheet or more than one.
                    Excel.Worksheet source = sheets.Single(s => Xl.Prop(s, "SelfID") == Xl.Prop(shown, "ParentID"));
                    Assert.Equal(Excel.XlSheetVisibility.xlSheetHidden, source.Visible);
                    Assert.StartsWith(name, source.Name);
                    // A source copy's own ParentID is a single space, which sets it apart from
                    // shown sheets and the info sheet.
                    Assert.Equal(" ", Xl.Prop(source, "ParentID"));
                    Assert.Equal(Cell(shown, "A1"), Cell(source, "A1"));
                }
                Excel.Worksheet info = Sheet(wb, "Sheet_Valdavia_TCAT_Info");
                Assert.Equal(Excel.XlSheetVisibility.xlSheetHidden, info.Visible);
                Assert.Equal("TCAT_Config", Xl.Prop(info, "ParentID"));
                // B4 and B5 hold the source and target language IDs; the options dialog in a later
                // test shows the same pair in that order.
                Assert.Equal(2052.0, Cell(info, "B4"));
                Assert.Equal(1033.0, Cell(info, "B5"));
                // B9 carries the same document ID as the add-in's DocumentConfig.
                Assert.Equal(Xl.AddIn.DocumentConfig.OwnDocID, Cell(info, "B9"));
                // The start leaves the workbook saved, so the file read below already holds the
                // info sheet.
                Assert.True(wb.Saved);
                Assert.True(FormAssistant.Instance.Visible);
                Assert.True(Xl.Session.Button("选项设置").Enabled);
                Assert.Equal(MsoButtonState.msoButtonDown, Xl.Session.Button("翻译助理").State);
            });
            Assert.Contains("Sheet_Valdavia_TCAT_Info", File.ReadAllText(file));
            // The .dat file exists beside the workbook with TbTranslate empty.
            Assert.Equal(0L, Db(file + ".dat", "select count(*) from TbTranslate"));

            // A second press of the same button stops the assistant and undoes the panel and
            // button state.
            Xl.Ui(() => Xl.Session.Click("翻译助理"));
            Xl.Ui(() =>
            {
                Assert.False(FormAssistant.Instance.Visible);
                Assert.False(Xl.Session.Button("选项设置").Enabled);
                Assert.Equal(0, Xl.AddIn.DocumentConfig.IsUseLeftPnl);
            });
        }

        // A workbook started before keeps its copies and document ID; its database loses the rows of sheets it no longer has.
        [Fact]
        public void SecondStartKeepsCopiesAndCleansDatabase()
        {
            string file = Xl.NewBook("Hello world.");
            Excel.Workbook wb = Xl.Open(file);
            Xl.Ui(() => Xl.Session.Click("翻译助理"));
            // The document ID and the sheet's SelfID are kept to compare after the workbook is
            // reopened.
            string docId = Xl.Ui(() => Xl.AddIn.DocumentConfig.OwnDocID);
            string sheetId = Xl.Ui(() => Xl.Prop(Sheet(wb, "Sheet1"), "SelfID"));
            // The workbook is closed before the rows are inserted, so the second start reads them
            // from the file.
            Xl.CloseAll();
            // One row belongs to the live sheet and one to the ID 'gone', which no sheet has.
            Db(file + ".dat", "insert into TbTranslate(SheetID, CellAddr, Src, Tar) values ('" + sheetId + "', '$A$1', 'a', 'b'), ('gone', '$A$1', 'c', 'd')");

            wb = Xl.Open(file);
            Xl.Ui(() => Xl.Session.Click("翻译助理"));
            Xl.Ui(() =>
            {
                // Still three sheets: the second start adds no further copy.
                Assert.Equal(3, wb.Sheets.Count);
                Assert.Equal(docId, Xl.AddIn.DocumentConfig.OwnDocID);
            });
            // Only the row whose SheetID matches a sheet in the workbook is left.
            Assert.Equal(1L, Db(file + ".dat", "select count(*) from TbTranslate"));
            Assert.Equal(sheetId, Db(file + ".dat", "select SheetID from TbTranslate"));
        }

        // One workbook is translated at a time: while another one is, the start on the active workbook is refused with a message.
        [Fact]
        public void SecondWorkbookIsRefusedWhileOneIsTranslated()
        {
            Xl.Open(Xl.NewBook("First."));
            Xl.Ui(() => Xl.Session.Click("翻译助理"));
            Excel.Workbook second = Xl.Open(Xl.NewBook("Second."));
            string message = null;
            // The refusal's message is read from txtDetailMsg before btnConfirm is clicked.
            Xl.Answer(() => Xl.Session.Click("翻译助理"), Xl.Named("btnConfirm"), f => message = f.Controls.Find("txtDetailMsg", true).Single().Text);
            Assert.Contains("您不能同时翻译两篇或两篇以上的稿件", message);
            Xl.Ui(() =>
            {
                // The refused workbook gains no copy or info sheet.
                Assert.Equal(1, Xl.Sheets(second).Count);
                Assert.Equal(0, Xl.AddIn.DocumentConfig.IsUseLeftPnl);
            });
        }

        // An info sheet without a language pair is rebuilt with 2052/1033 and the options dialog asks for the pair.
        [Fact]
        public void UnsetLanguagesRebuildInfoSheetAndAskForOptions()
        {
            string file = Xl.NewBook("Hello world.");
            Excel.Workbook wb = Xl.Open(file);
            string infoId = Xl.Ui(() =>
            {
                // Starting and stopping once creates the info sheet that is damaged next.
                Xl.Session.Click("翻译助理");
                Xl.Session.Click("翻译助理");
                Excel.Worksheet info = Sheet(wb, "Sheet_Valdavia_TCAT_Info");
                // Clearing B4 leaves the pair without a source language; B5 is changed as well so
                // the rebuild's 1033 shows it was rewritten.
                info.get_Range("B4").Value2 = null;
                info.get_Range("B5").Value2 = 1041;
                // The old SelfID is kept to show later that the sheet was replaced rather than
                // patched.
                return Xl.Prop(info, "SelfID");
            });
            string shownPair = null;
            // The options dialog is answered with 保存设置 after both language combo boxes are read.
            Xl.Answer(() => Xl.Session.Click("翻译助理"), Xl.Labelled("保存设置"),
                f => shownPair = Xl.Find<System.Windows.Forms.ComboBox>(f, c => c.Name == "cmbSourceLanguageId").Single().SelectedValue + "/"
                    + Xl.Find<System.Windows.Forms.ComboBox>(f, c => c.Name == "cmbTargetLanguageId").Single().SelectedValue);
            Assert.Equal("2052/1033", shownPair);
            Xl.Ui(() =>
            {
                Excel.Worksheet info = Sheet(wb, "Sheet_Valdavia_TCAT_Info");
                Assert.Equal(2052.0, Cell(info, "B4"));
                Assert.Equal(1033.0, Cell(info, "B5"));
                // A new SelfID with the TCAT_Config parent means a new info sheet took the old
                // one's place.
                Assert.NotEqual(infoId, Xl.Prop(info, "SelfID"));
                Assert.Equal("TCAT_Config", Xl.Prop(info, "ParentID"));
                // The rebuild adds no sheet, so the count stays at three.
                Assert.Equal(3, wb.Sheets.Count);
                // Once the options are saved, the start goes through and the panel is in use.
                Assert.Equal(1, Xl.AddIn.DocumentConfig.IsUseLeftPnl);
            });
        }
    }
}
