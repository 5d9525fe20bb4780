using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ExcelHost;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.Vsto;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelTests
{
    // 自动翻译 / 停止翻译: every cell of the active sheet that needs it is translated in the background, written by the
    // write mode and saved; 停止翻译 stops between cells; the run ends with "自动翻译完成！".
    [Collection("Excel")]
    public class AutoTranslateTests : IDisposable
    {
        public void Dispose()
        {
            Xl.CloseAll();
        }

        /// <summary>Clicks the button and answers the run's messages until it has ended; during the run, the user does
        /// what atCell says when the run selects that cell.</summary>
        private static List<string> Run(string atCell = null, Action act = null)
        {
            List<string> messages = new List<string>();
            Excel.AppEvents_SheetSelectionChangeEventHandler user = (sh, target) =>
            {
                if (target.get_Address() == atCell) Xl.Ui(act);
            };
            Xl.App.SheetSelectionChange += user;
            try
            {
                Xl.Answer(() =>
                {
                    Xl.Session.Click("自动翻译");
                    for (int i = 0; i < 1000 && !(messages.Contains("自动翻译完成！") && !MenuAndToolBar.Instance.autoTransStage); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    Thread.Sleep(100);
                }, Xl.Named("btnConfirm"), f => messages.Add(f.Controls.Find("txtDetailMsg", true).Single().Text));
            }
            finally
            {
                Xl.App.SheetSelectionChange -= user;
            }
            return messages;
        }

        private static string[] Rows(string file)
        {
            List<string> rows = new List<string>();
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + file + ".dat"))
            {
                c.Open();
                SQLiteDataReader r = new SQLiteCommand("select CellAddr, Tar from TbTranslate order by ID", c).ExecuteReader();
                while (r.Read()) rows.Add(r[0] + "|" + Encoding.UTF8.GetString((byte[])r[1]));
            }
            return rows.ToArray();
        }

        private static object Cell(Excel.Workbook wb, string addr)
        {
            return Xl.Ui(() => ((Excel.Worksheet)wb.ActiveSheet).get_Range(addr).Value2);
        }

        [Fact]
        public void TranslatesSheetStopsAndGoesOnWithTheRest()
        {
            string a1 = "天" + AssistedTranslationTests.Words() + "。天" + AssistedTranslationTests.Words() + "。", a2 = "天" + AssistedTranslationTests.Words() + "。";
            string b2 = "天" + AssistedTranslationTests.Words() + "。";
            string file = Xl.NewBook(a1 + "\t123\n" + a2 + "\t" + b2 + "\n\t-");
            Excel.Workbook wb = Xl.Open(file);
            Xl.Ui(() => Xl.Session.Click("翻译助理"));

            // 停止翻译 while A2 is translated: the run ends after it.
            Assert.Equal(new[] { "自动翻译完成！" }, Run("$A$2", () => Xl.Session.Click("停止翻译")));
            string[] rows = Rows(file);
            Assert.Equal(new[] { "$A$1", "$A$1", "$A$2" }, rows.Select(r => r.Split('|')[0]));
            Assert.All(rows, r => Assert.StartsWith("|day", r.Substring(4)));
            Assert.Equal(rows[0].Substring(5) + "\n" + rows[1].Substring(5), Cell(wb, "A1"));
            Assert.Equal(rows[2].Substring(5), Cell(wb, "A2"));
            Assert.Equal(b2, Cell(wb, "B2"));
            Assert.True(Xl.Ui(() => Xl.Session.Button("自动翻译").Visible));

            // The next run skips the cells done and writes source and translation (CompareWrite).
            Xl.AddIn.DocumentConfig.WriteExcelCellMode = WriteCellMode.CompareWrite;
            Assert.Equal(new[] { "自动翻译完成！" }, Run());
            rows = Rows(file);
            Assert.Equal(new[] { "$A$1", "$A$1", "$A$2", "$B$2" }, rows.Select(r => r.Split('|')[0]));
            Assert.Equal(b2 + "\n" + rows[3].Substring(5), Cell(wb, "B2"));
            Assert.Equal(123.0, Cell(wb, "B1"));
            Assert.Equal("-", Cell(wb, "B3"));
        }

        private static ToolStripButton Tab(Form host, string sheet)
        {
            return Xl.Find<ToolStrip>(host, t => true).SelectMany(t => t.Items.OfType<ToolStripButton>()).Single(b => b.Text == sheet);
        }

        // Switching sheets during the run (a click on the other sheet's tab in Excel's window) is warned of; the run ends
        // there (the cells of the sheet left cannot be selected) and the window goes on answering. An edit left open in
        // the grid when a tab is clicked goes to the sheet it was made on.
        [Fact]
        public void SwitchingSheetsDuringTheRunIsWarned()
        {
            Excel.Workbook wb = Xl.Open(Xl.NewBook(string.Join("\n", Enumerable.Range(0, 100).Select(i => "天" + AssistedTranslationTests.Words() + "。")), "Other"));
            int hwnd = Xl.App.Hwnd;
            HostForm host = Xl.Ui(() => new HostForm(Xl.Session));
            try
            {
                DataGridView grid = Xl.Ui(() =>
                {
                    host.Show();
                    Xl.Session.Click("翻译助理");
                    return Xl.Find<DataGridView>(host, g => true).Single();
                });
                // A1 of Sheet1 is being edited when Sheet2's tab is clicked; the edit does not end up in Sheet2.
                Xl.Ui(() =>
                {
                    grid.BeginEdit(false);
                    Tab(host, "Sheet2").PerformClick();
                });
                Xl.Ui(() => grid.EndEdit());
                Assert.Equal("Other", Cell(wb, "A1"));
                Xl.Ui(() => Tab(host, "Sheet1").PerformClick());

                // The click comes while the run goes on, as the user's does; both messages are open at once.
                Assert.Equal(new[] { "自动翻译完成！", "自动翻译没有暂停或者结束前请不要切换页面！" },
                    Run("$A$80", () => host.BeginInvoke((MethodInvoker)(() => Tab(host, "Sheet2").PerformClick()))).OrderBy(m => m.Length));
                Assert.True(Xl.Ui(() => Xl.Session.Button("自动翻译").Visible));
                Assert.Equal("Other", Xl.Ui(() => grid[0, 0].Value));
                Assert.StartsWith("天", (string)Xl.Ui(() => ((Excel.Worksheet)wb.Sheets["Sheet1"]).get_Range("A90").Value2));
            }
            finally
            {
                Xl.Ui(() =>
                {
                    host.Dispose();
                    Xl.App.SavePrompt = null;
                    Xl.App.Hwnd = hwnd;
                });
            }
        }
    }
}
