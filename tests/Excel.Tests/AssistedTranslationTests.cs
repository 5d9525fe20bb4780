/*
 * Tests for the assisted-translation window driven through a live Excel session. Each test builds
 * a workbook from generated text, opens the window on A1 and waits for it to settle. Assertions
 * then read the window's four text fields, the sheet's cells and the rows of TbTranslate in the
 * workbook's ".dat" SQLite file. The window, its helper forms and the session are singletons
 * shared by every test, so each test ends by closing all workbooks in Dispose. Helpers such as
 * Words, Settle and Shown are internal and also used by the auto-translate tests.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Valdavia.VstoAddIn.Vsto;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelTests
{
    // 辅助翻译 and 匹配句对比: the window shows the selected cell's segments with their best translation (local
    // memory, else machine translation); accepting writes the cell, saves its segments, adds them to the local memory
    // and moves to the next cell that needs translation.
    [Collection("Excel")]
    public class AssistedTranslationTests : IDisposable
    {
        public void Dispose()
        {
            Xl.CloseAll();
        }

        /// <summary>Text of its own each run (the local memory in the work folder keeps what earlier runs added).</summary>
        internal static string Words()
        {
            // Each of the first ten hex digits of a new GUID picks one of 16 characters, so digit
            // "a" picks the character at index 10, and every call yields a ten-character string
            // unlikely to be in the local memory already.
            return string.Concat(Guid.NewGuid().ToString("N").Substring(0, 10).Select(c => "甲乙丙丁戊己庚辛壬癸子丑寅卯辰巳"[Convert.ToInt32(c.ToString(), 16)]));
        }

        private static FrmPicWords Win { get { return FrmPicWords.Instance; } }

        /// <summary>Waits until the window has shown the translation of its segment.</summary>
        internal static void Settle()
        {
            // Polls at most 200 times, 25 ms apart (about 5 seconds), then returns even if the
            // window is still busy; the assertions that follow catch a translation that never
            // arrived.
            for (int i = 0; i < 200 && Xl.Ui(() => Win.IsBusy); i++) Thread.Sleep(25);
        }

        private static void Tool(Form f, string text)
        {
            // Searches every tool strip on the form and clicks the first item with that text;
            // First throws if no item has it.
            Xl.Find<ToolStrip>(f, t => true).SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == text).PerformClick();
        }

        internal static string Shown()
        {
            // The four fields are joined with "|" in a fixed order, because the tests match them
            // with regular expressions anchored on that order.
            return Xl.Ui(() => Win.rtbCarry.Text + "|" + Win.rtbResult.Text + "|" + Win.lblRate.Text + "|" + Win.lblLocalMachine.Text);
        }

        private static void StartAt(Excel.Workbook wb, string merge)
        {
            Xl.Ui(() =>
            {
                // The merge happens before the window opens, so the first cell it reads is already
                // merged.
                if (merge != null) ((Excel.Worksheet)wb.ActiveSheet).get_Range(merge).Merge();
                Xl.Session.Click("翻译助理");
                Xl.Session.Select("A1");
                Xl.Session.Click("辅助翻译");
            });
            Settle();
        }

        [Fact]
        public void AcceptWritesCellSavesSegmentsLearnsAndMovesToNextCell()
        {
            string s1 = Words(), s2 = Words();
            string file = Xl.NewBook(s1 + "。" + s2 + "。\t\n123\n" + s1 + "！");
            Excel.Workbook wb = Xl.Open(file);
            StartAt(wb, "A1:B1");
            Assert.Equal(MsoButtonState.msoButtonDown, Xl.Ui(() => Xl.Session.Button("辅助翻译").State));
            Assert.True(Xl.Ui(() => Win.Visible));
            // The first segment has no local match yet, so it is shown at 100% with the
            // machine-translation label.
            Assert.Matches("^" + s1 + "。\\|.+\\|100%\\|机器翻译$", Shown());

            // The user's own translation, accepted with Enter, then the machine translation of the second segment with 插入.
            Xl.Ui(() =>
            {
                Win.rtbResult.Text = "First one.";
                // OnKeyDown is protected, so it is invoked by reflection to press Enter in the
                // result box as a user would.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Win.rtbResult, new object[] { new KeyEventArgs(Keys.Enter) });
            });
            Settle();
            // The machine translation of the second segment is captured here so the cell and
            // database contents can be compared with it later.
            string mt = Xl.Ui(() => Win.rtbResult.Text);
            Assert.StartsWith(s2 + "。|", Shown());
            Xl.Ui(() => Tool(Win, "插入"));
            Settle();

            Xl.Ui(() =>
            {
                Excel.Worksheet ws = (Excel.Worksheet)wb.ActiveSheet;
                Assert.Equal("First one.\n" + mt, ws.get_Range("A1").Value2);
                Assert.Equal(true, ws.get_Range("A1:B1").MergeCells);
                Assert.Equal(2 * 14.0, ws.get_Range("A1").RowHeight); // a line of the merged area: its height (13) + 1
                // Accepting moves on to A3, passing over A2, which holds only 123.
                Assert.Equal("$A$3", Xl.App.ActiveCell.get_Address());
            });
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + file + ".dat"))
            {
                c.Open();
                SQLiteDataReader r = new SQLiteCommand("select CellAddr, Src, Tar from TbTranslate order by ID", c).ExecuteReader();
                // Reads exactly two rows in insertion order; Src and Tar are stored as UTF-8
                // blobs, and a missing row becomes "" so the array comparison fails.
                Assert.Equal(new[] { "$A$1|" + s1 + "。|First one.", "$A$1|" + s2 + "。|" + mt },
                    Enumerable.Range(0, 2).Select(i => r.Read() ? r[0] + "|" + Encoding.UTF8.GetString((byte[])r[1]) + "|" + Encoding.UTF8.GetString((byte[])r[2]) : "").ToArray());
            }
            // A3 is like the first segment: the local memory has learnt it.
            Assert.Matches("^" + s1 + "！\\|First one.\\|\\d\\d%\\|本地$", Shown());

            // Accepting in the last row says so.
            string message = null;
            // The click raises a message form; Xl.Answer answers it and keeps the text of its
            // txtDetailMsg box.
            Xl.Answer(() => Tool(Win, "插入"), Xl.Named("btnConfirm"), f => message = f.Controls.Find("txtDetailMsg", true).Single().Text);
            Assert.Equal("已经到了最后行!", message);
            Xl.Ui(() =>
            {
                Assert.Equal("First one.", ((Excel.Worksheet)wb.ActiveSheet).get_Range("A3").Value2);
                // A second click on the same button closes the window and releases the button.
                Xl.Session.Click("辅助翻译");
                Assert.False(Win.Visible);
                Assert.Equal(MsoButtonState.msoButtonUp, Xl.Session.Button("辅助翻译").State);
            });
        }
    
        // A term added from the window (添加术语) is the segment's first term: Alt+1 inserts its translation.
        [Fact]
        public void TermAddedFromTheWindowIsInsertedWithAlt1()
        {
            string s1 = Words();
            Excel.Workbook wb = Xl.Open(Xl.NewBook(s1 + "。\n123"));
            StartAt(wb, null);
            Xl.Ui(() =>
            {
                // The first four characters of the segment become the term's source; the target is
                // typed in the add-term form.
                Win.rtbCarry.Select(0, 4);
                Tool(Win, "添加术语");
                Xl.Find<TextBox>(FormAddTerm.Instance, t => t.Name == "moTar").Single().Text = "term";
                Xl.Find<Button>(FormAddTerm.Instance, b => b.Name == "btnOk").Single().PerformClick();
                FormAddTerm.Instance.Close();
                // Selecting A1 again makes the window read the segment anew, so the term just
                // added is among its terms.
                Xl.Session.Select("A1");
            });
            Settle();
            Xl.Ui(() =>
            {
                Win.rtbResult.Text = "";
                // The handler is called directly with Alt+1, which inserts the translation of the
                // segment's first term.
                Win.FrmPicWords_KeyDown(Win, new KeyEventArgs(Keys.Alt | Keys.D1));
                Assert.Equal("term", Win.rtbResult.Text);
            });
        }

        private static T Field<T>(object o, string name)
        {
            // GetField returns null for an unknown name, so a renamed field makes this throw
            // rather than return a default.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // 匹配句对比 shows the local memory's candidates for the segment; choosing one makes it the translation.
        [Fact]
        public void MatchingSentencesAreShownAndChosen()
        {
            string s1 = Words();
            // A2 differs from A1 only in its final mark, so once A1 is translated the local memory
            // offers A1's pair as a candidate for A2.
            Excel.Workbook wb = Xl.Open(Xl.NewBook(s1 + "。\n" + s1 + "！\n123"));
            StartAt(wb, null);
            Xl.Ui(() =>
            {
                Win.rtbResult.Text = "Mine.";
                Tool(Win, "插入");
            });
            Settle();
            Xl.Ui(() =>
            {
                Tool(Win, "匹配句对比");
                FrmMatchingSent frm = FrmMatchingSent.Instance;
                Assert.True(frm.Visible);
                Assert.Equal(s1 + "。", frm.rtbMatchingSent.Text);
                Assert.Equal("(1/1)", Field<Label>(frm, "lblDisplayNav").Text);
                Assert.Equal("Mine.", Field<RichTextBox>(frm, "rtbTransedSent").Text);
                Assert.Equal("本地", Field<ToolStripLabel>(frm, "tslblCorpusFrom").Text);
                Assert.Equal("Mine.", Win.rtbResult.Text);
                Assert.Equal(Field<ToolStripLabel>(frm, "tslblMatchRateValue").Text, Win.lblRate.Text);

                // 添加到语料库 (hidden on the bar by the form's designer) opens FormAddCorpora with the pair.
                typeof(FrmMatchingSent).GetMethod("tsBtnAddCorpus_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
                // The add-corpus form is prefilled with A2's source and the translation currently
                // shown.
                Assert.Equal(new[] { s1 + "！", "Mine." }, Xl.Find<TextBox>(FormAddCorpora.Instance, t => true).Select(t => t.Text));
                // Saving the same source with "Mine!" gives the memory a second candidate, so the
                // navigation below counts two.
                Xl.Find<TextBox>(FormAddCorpora.Instance, t => true).Last().Text = "Mine!";
                Xl.Find<Button>(FormAddCorpora.Instance, b => b.Text == "保存").Single().PerformClick();
                FormAddCorpora.Instance.Close();

                // The first click hides the open comparison form; the second reopens it with the
                // candidates read again.
                Tool(Win, "匹配句对比");
                Assert.False(frm.Visible);
                Tool(Win, "匹配句对比");
                Assert.Equal("(1/2)", Field<Label>(frm, "lblDisplayNav").Text);
                Assert.Equal(s1 + "！", frm.rtbMatchingSent.Text);
                // Ctrl+Right moves to the second candidate, and its translation replaces the one
                // in the result box.
                frm.FrmMatchingSent_KeyDown(frm, new KeyEventArgs(Keys.Control | Keys.Right));
                Assert.Equal("(2/2)", Field<Label>(frm, "lblDisplayNav").Text);
                Assert.Equal("Mine.", Win.rtbResult.Text);
                Tool(Win, "插入");
                Assert.Equal("Mine.", ((Excel.Worksheet)wb.ActiveSheet).get_Range("A2").Value2);
                frm.Hide();
            });
        }

        // The compare marks: Less and More spans are red and underlined; each Different span is replaced by one marked space.
        [Fact]
        public void CompareMarksLessMoreAndDifferentSpans()
        {
            // A negative start gives a diff with no positions; any other start gives one span of
            // two characters.
            Func<MatchCompareResult, int, MatchCompareDiff> diff = (r, start) => new MatchCompareDiff
            {
                MatchCompareResult = r,
                ListPos = start < 0 ? new System.Collections.Generic.List<MatchCompareDiff.Pos>() : new System.Collections.Generic.List<MatchCompareDiff.Pos> { new MatchCompareDiff.Pos { Start = start, Length = 2 } }
            };
            Xl.Ui(() =>
            {
                FrmMatchingSent frm = FrmMatchingSent.Instance;
                frm.SentenceContrasts = new System.Collections.Generic.List<SentenceContrast> { new SentenceContrast("abcdefgh", "abXYefZZ", 0.5, "t",
                    new System.Collections.Generic.List<MatchCompareDiff> { diff(MatchCompareResult.Less, 0), diff(MatchCompareResult.Different, 2), diff(MatchCompareResult.More, 6) },
                    Valdavia.Framework.Business.TUseTranslate.UseLocalMT, "", "", "") };
                RichTextBox rtb = frm.rtbMatchingSent;
                Func<int, bool> marked = i => { rtb.Select(i, 1); return rtb.SelectionColor == System.Drawing.Color.Red && rtb.SelectionFont.Underline; };
                // The Different span at 2 is shown as one space, so the text is one character
                // longer than "abXYefZZ".
                Assert.Equal("ab XYefZZ", rtb.Text.TrimEnd());
                // Index 2, the space itself, is not checked; because of that space, the More span
                // at 6 appears at 7 and 8.
                Assert.Equal(new[] { true, true, true, true, false, false, true, true }, new[] { 0, 1, 3, 4, 5, 6, 7, 8 }.Select(marked));
                // The match rate 0.5 of the chosen contrast is shown in the main window as 50%.
                Assert.Equal("50%", Win.lblRate.Text);
            });
        }
}
}
