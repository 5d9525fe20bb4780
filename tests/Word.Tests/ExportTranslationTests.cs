/*
 * Tests of exporting the translated draft: MakeTranslatedDocument builds a Word document with
 * source and translation bookmarks the way the add-in saves them, and Export runs the ribbon job
 * on it through the form and the save dialog. Export checks the job's common effects: the working
 * copy made and removed, the message, the button released and the host document's bookmarks kept.
 * It returns the written file for each test to check its layout. Every export works in a fresh
 * temp folder, and Export deletes that folder when it is done.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Framework.Tests;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;
using WordApi = Microsoft.Office.Interop.Word;

namespace Word.Tests
{
    // 导出译后稿 (btn_ExportTranslation): the saved document is copied, opened in a hidden Word, laid out as the user
    // chose (段段对照 / 并列对照 / 纯译文) and saved under the name typed into the save dialog; the copy is removed
    // when the window hides.
    [Collection("Word")]
    public class ExportTranslationTests
    {
        /// <summary>
        /// Each row holds a kind and a text: "S" is a source, "T" the translation of the last
        /// source, "" plain text left unbookmarked. There are three pairs, with an untranslated
        /// line between the second and third.
        /// </summary>
        private static readonly string[,] Translated = { { "S", "Hello world. " }, { "T", "你好世界。" }, { "S", "How are you?" },
            { "T", "你好吗？" }, { "", "\rUntranslated line.\r" }, { "S", "Good night." }, { "T", "晚安。" }, { "", "\r" } };

        // A translated document as UserTrans.SaveTrans leaves it: each source in myBookMark_Src{n}, hidden, its
        // translation right after it in myBookMark_Tar{n} ("t": a translation whose source is gone).
        private static string MakeTranslatedDocument(string dir, string[,] parts)
        {
            WordApi.Document d = new WordApi.Application().Documents.Add();
            // The whole text is written first, and bookmarks are then laid over it by cumulative
            // character offsets.
            string text = "";
            for (int i = 0; i < parts.GetLength(0); i++)
                text += parts[i, 1];
            d.Content.Text = text;
            int pos = 0, n = 0;
            for (int i = 0; i < parts.GetLength(0); i++)
            {
                // For example, "Hello world. " spans 0 to 13 and the next part "你好世界。" spans 13 to
                // 18, since pos moves on by each part's length.
                object start = pos, end = pos += parts[i, 1].Length;
                object range = d.Range(ref start, ref end);
                if (parts[i, 0] == "S")
                {
                    // "S" raises n and "T" reuses it, so a pair shares its number; "t" raises n as
                    // well, so a translation without a source gets its own number with no matching
                    // Src.
                    d.Bookmarks.Add("myBookMark_Src" + ++n, ref range);
                    ((WordApi.Range)range).Font.Hidden = 1;
                }
                else if (parts[i, 0] == "T")
                    d.Bookmarks.Add("myBookMark_Tar" + n, ref range);
                else if (parts[i, 0] == "t")
                    d.Bookmarks.Add("myBookMark_Tar" + ++n, ref range);
            }
            object file = Path.Combine(dir, "translated.doc"), m = Type.Missing;
            // SaveAs takes sixteen optional COM arguments, and every one after the file name is
            // passed as Missing.
            d.SaveAs(ref file, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            return (string)file;
        }

        // Runs the job with the layout's radio button checked and gives the written file as Word reads it back.
        private static WordApi.Document Export(string layout, string[,] parts = null)
        {
            parts = parts ?? Translated;
            string dir = FileJobSessions.NewFolder();
            string doc = MakeTranslatedDocument(dir, parts);
            HostSession host = FileJobSessions.Open(doc);
            try
            {
                Assert.True(host.Click("btn_ExportTranslation"));
                Assert.True(host.IsPressed("btn_ExportTranslation"));
                ExportTranslation form = ExportTranslation.Instance;
                Button export = (Button)form.Controls.Find("button1", true).Single();
                // The export button enables only once the job has prepared its working copy, so
                // the copy's existence is checked after that wait.
                Assert.True(FileJobSessions.Pump(() => export.Enabled));
                Assert.True(File.Exists(Path.Combine(dir, "translated_Transnexport.doc")));
                ((RadioButton)form.Controls.Find(layout, true).Single()).Checked = true;
                string said = "";
                // The click is run with dialogs answered: the save dialog gets dir/out, and the
                // texts of every dialog shown are collected until the form hides.
                Dialogs.Answer(() => { export.PerformClick(); return FileJobSessions.Pump(() => !form.Visible); },
                    FileJobSessions.Answer(Path.Combine(dir, "out"), f => said += FileJobSessions.Texts(f)));
                Assert.Contains("稿件导出已完成！", said);
                Assert.False(form.Visible);
                Assert.False(host.IsPressed("btn_ExportTranslation"));
                Assert.False(File.Exists(Path.Combine(dir, "translated_Transnexport.doc")));
                // The host document keeps one bookmark for each non-empty kind, six for the
                // default parts, so exporting leaves the source document as it was.
                Assert.Equal(Enumerable.Range(0, parts.GetLength(0)).Count(i => parts[i, 0] != ""), host.Document.Bookmarks.Count);
                object file = Path.Combine(dir, "out.doc"), m = Type.Missing;
                return new WordApi.Application().Documents.Open(ref file, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            }
            finally
            {
                // Closing and deleting run even when an assertion fails, so no Word document or
                // temp folder outlives the test.
                FileJobSessions.Close(host);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ParagraphLayoutPutsEachParagraphsTranslationAfterItsSource()
        {
            WordApi.Document d = Export("RabPara");
            // The first paragraph holds two pairs, so both of its sources come first and then both
            // translations; the untranslated line is kept as it stands.
            Assert.Equal("Hello world. How are you?\r你好世界。你好吗？\rUntranslated line.\rGood night.\r晚安。\r", d.Content.Text);
            Assert.Equal(0, d.Bookmarks.Count);
        }

        [Fact]
        public void SideBySideLayoutIsATableOfSourcesAndTranslationsInDocumentOrder()
        {
            WordApi.Document d = Export("RabSent");
            WordApi.Table t = d.Tables[1];
            Assert.Equal(3, t.Rows.Count);
            // Cell text ends with a paragraph mark and an end-of-cell mark, which are trimmed
            // before comparing.
            string[] cells = Enumerable.Range(1, 3).SelectMany(r => new[] { t.Cell(r, 1).Range.Text, t.Cell(r, 2).Range.Text }).Select(s => s.TrimEnd('\r', '\a')).ToArray();
            Assert.Equal(new[] { "Hello world. ", "你好世界。", "How are you?", "你好吗？", "Good night.", "晚安。" }, cells);
            Assert.Equal(0, d.Bookmarks.Count);
        }

        // Six items go two to a worker: a translation without its source, or a source without its translation, first in
        // its pair must not cost the second its translation.
        [Fact]
        public void AMissingSourceOrTranslationLeavesTheOtherRowsTheirOwn()
        {
            // Numbering comes out as: 零。 is Tar1 with no source, One. is Src2 and Tar2, Two. is
            // Src3 with no Tar3, and Three. to Six. are Src4 to Src7 with their translations.
            string[,] parts = { { "t", "零。" }, { "", "\r" }, { "S", "One." }, { "T", "一。" }, { "", "\r" }, { "S", "Two." }, { "", "\r" },
                { "S", "Three." }, { "T", "三。" }, { "", "\r" }, { "S", "Four." }, { "T", "四。" }, { "", "\r" }, { "S", "Five." }, { "T", "五。" }, { "", "\r" },
                { "S", "Six." }, { "T", "六。" }, { "", "\r" } };
            // The translation without a source is dropped and only its paragraph mark is left;
            // Two. keeps its place with nothing after it.
            Assert.Equal("\rOne.\r一。\rTwo.\rThree.\r三。\rFour.\r四。\rFive.\r五。\rSix.\r六。\r", Export("RabPara", parts).Content.Text);
            WordApi.Table t = Export("RabSent", parts).Tables[1];
            string[] cells = Enumerable.Range(1, t.Rows.Count).Select(r => t.Cell(r, 1).Range.Text.TrimEnd('\r', '\a') + "=" + t.Cell(r, 2).Range.Text.TrimEnd('\r', '\a')).ToArray();
            Assert.Equal(new[] { "One.=一。", "Two.=", "Three.=三。", "Four.=四。", "Five.=五。", "Six.=六。" }, cells);
        }

        [Fact]
        public void TranslationOnlyLayoutKeepsTheTranslations()
        {
            // Sources are removed and translations kept in place; the untranslated line stays.
            WordApi.Document d = Export("RabOlneyTar");
            Assert.Equal("你好世界。你好吗？\rUntranslated line.\r晚安。\r", d.Content.Text);
            Assert.Equal(0, d.Bookmarks.Count);
        }
    }
}
