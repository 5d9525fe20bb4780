/*
 * Export tests fill TbTranslate for two sheets and export the workbook in both modes. Export
 * answers the chain of modal dialogs the command opens (the export form, the save dialog and the
 * final message) and returns that message. The copies are then read in a separate Excel, and the
 * open workbook is checked to be unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.Vsto;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelTests
{
    // 导出译后稿: the workbook is copied to the chosen file and the copy's cells get the translations of TbTranslate,
    // in place of the source or after it; the workbook itself stays as it is.
    [Collection("Excel")]
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// Runs after each test and closes every workbook without saving.
        /// </summary>
        public void Dispose()
        {
            Xl.CloseAll();
        }

        // Presses 导出译后稿, picks the mode, saves as path; the message shown at the end.
        private static string Export(string mode, string path)
        {
            string said = null;
            // One answer function serves every dialog in the order they appear and tells them
            // apart by type.
            Xl.Answer(() => Xl.Session.Click("导出译后稿"), f =>
            {
                if (f is FrmExportToExcel)
                {
                    Xl.Find<RadioButton>(f, r => r.Text == mode).Single().Checked = true;
                    return Xl.Labelled("导 出")(f);
                }
                if (f.GetType().Name == "DialogForm")
                {
                    // The exact type check leaves out ComboBox subclasses; the second plain combo
                    // box takes the file name, so this depends on the dialog's control order.
                    Xl.Find<ComboBox>(f, c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = path;
                    return Xl.Labelled("Save")(f);
                }
                // Any other dialog is taken to be the closing FrmMsg.
                said = ((FrmMsg)f).DetailMsg;
                return Xl.Named("btnConfirm")(f);
            });
            return said;
        }

        private static string Cell(Excel.Workbook wb, string sheet, string addr)
        {
            // An empty cell gives "" through Convert.ToString.
            return Convert.ToString(((Excel.Worksheet)wb.Sheets[sheet]).get_Range(addr).Value2);
        }

        [Fact]
        public void ExportWritesTranslationsIntoACopyReplacingOrAfterTheSource()
        {
            string file = Xl.NewBook("Hello world. Good day.\tKeep me.", "Second sheet");
            Excel.Workbook wb = Xl.Open(file);
            Xl.Ui(() =>
            {
                Xl.Session.Click("翻译助理");
                // The sheet IDs are read after the assistant starts, and the records below are
                // keyed to them.
                string first = Xl.Prop((Excel.Worksheet)wb.Sheets["Sheet1"], "SelfID"), second = Xl.Prop((Excel.Worksheet)wb.Sheets["Sheet2"], "SelfID");
                string err;
                // Sheet1's A1 gets two sentences ordered by AddTime 1 and 2, the second with an
                // empty target; Sheet2's A1 gets one.
                TranslateBLL.Instance.BatchAddRecord(new List<Translate>
                {
                    new Translate { SheetID = first, CellAddr = "$A$1", Src = "Hello world.", Tar = "你好，世界。", AddTime = 1 },
                    new Translate { SheetID = first, CellAddr = "$A$1", Src = "Good day.", Tar = "", AddTime = 2 },
                    new Translate { SheetID = second, CellAddr = "$A$1", Src = "Second sheet", Tar = "第二张表", AddTime = 3 },
                }, out err);
                Assert.Equal("", err);
            });
            string replaced = Path.Combine(Path.GetDirectoryName(file), "replaced.xls"), added = Path.Combine(Path.GetDirectoryName(file), "added.xls");

            Assert.Equal("导出成功!", Export("替换原文", replaced));
            Assert.Equal("导出成功!", Export("原文后追加译文", added));

            string n = Environment.NewLine;
            // A separate Excel opens the copies, outside the add-in's session.
            Excel.Application app = new Excel.Application();
            Excel.Workbook copy = app.Workbooks.Open(replaced);
            // Replace mode puts each sentence's translation in its place and keeps the source
            // where the target is empty, each sentence ending in a newline; B1 has no records and
            // keeps its text.
            Assert.Equal("你好，世界。" + n + "Good day." + n, Cell(copy, "Sheet1", "A1"));
            Assert.Equal("Keep me.", Cell(copy, "Sheet1", "B1"));
            Assert.Equal("第二张表", Cell(copy, "Sheet2", "A1"));
            copy = app.Workbooks.Open(added);
            // Append mode writes the source then its translation; "Good day." has no translation
            // and appears once. Sheet2's single sentence ends without a newline.
            Assert.Equal("Hello world." + n + "你好，世界。" + n + "Good day." + n, Cell(copy, "Sheet1", "A1"));
            Assert.Equal("Second sheet" + n + "第二张表", Cell(copy, "Sheet2", "A1"));
            Xl.Ui(() => Assert.Equal("Hello world. Good day.", Cell(wb, "Sheet1", "A1")));
        }
    }
}
