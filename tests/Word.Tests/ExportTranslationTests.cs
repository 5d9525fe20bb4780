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
        // A translated document as UserTrans.SaveTrans leaves it: each source in myBookMark_Src{n}, hidden, its
        // translation right after it in myBookMark_Tar{n}.
        private static string MakeTranslatedDocument(string dir)
        {
            string[,] parts = { { "S", "Hello world. " }, { "T", "你好世界。" }, { "S", "How are you?" }, { "T", "你好吗？" },
                { "", "\rUntranslated line.\r" }, { "S", "Good night." }, { "T", "晚安。" }, { "", "\r" } };
            WordApi.Document d = new WordApi.Application().Documents.Add();
            string text = "";
            for (int i = 0; i < parts.GetLength(0); i++)
                text += parts[i, 1];
            d.Content.Text = text;
            int pos = 0, n = 0;
            for (int i = 0; i < parts.GetLength(0); i++)
            {
                object start = pos, end = pos += parts[i, 1].Length;
                object range = d.Range(ref start, ref end);
                if (parts[i, 0] == "S")
                {
                    d.Bookmarks.Add("myBookMark_Src" + ++n, ref range);
                    ((WordApi.Range)range).Font.Hidden = 1;
                }
                else if (parts[i, 0] == "T")
                    d.Bookmarks.Add("myBookMark_Tar" + n, ref range);
            }
            object file = Path.Combine(dir, "translated.doc"), m = Type.Missing;
            d.SaveAs(ref file, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            return (string)file;
        }

        // Runs the job with the layout's radio button checked and gives the written file as Word reads it back.
        private static WordApi.Document Export(string layout)
        {
            string dir = FileJobSessions.NewFolder();
            string doc = MakeTranslatedDocument(dir);
            HostSession host = FileJobSessions.Open(doc);
            try
            {
                Assert.True(host.Click("btn_ExportTranslation"));
                Assert.True(host.IsPressed("btn_ExportTranslation"));
                ExportTranslation form = ExportTranslation.Instance;
                Button export = (Button)form.Controls.Find("button1", true).Single();
                Assert.True(FileJobSessions.Pump(() => export.Enabled));
                Assert.True(File.Exists(Path.Combine(dir, "translated_Transnexport.doc")));
                ((RadioButton)form.Controls.Find(layout, true).Single()).Checked = true;
                string said = "";
                Dialogs.Answer(() => { export.PerformClick(); return FileJobSessions.Pump(() => !form.Visible); },
                    FileJobSessions.Answer(Path.Combine(dir, "out"), f => said += FileJobSessions.Texts(f)));
                Assert.Contains("稿件导出已完成！", said);
                Assert.False(form.Visible);
                Assert.False(host.IsPressed("btn_ExportTranslation"));
                Assert.False(File.Exists(Path.Combine(dir, "translated_Transnexport.doc")));
                Assert.Equal(6, host.Document.Bookmarks.Count);
                object file = Path.Combine(dir, "out.doc"), m = Type.Missing;
                return new WordApi.Application().Documents.Open(ref file, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            }
            finally
            {
                FileJobSessions.Close(host);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ParagraphLayoutPutsEachParagraphsTranslationAfterItsSource()
        {
            WordApi.Document d = Export("RabPara");
            Assert.Equal("Hello world. How are you?\r你好世界。你好吗？\rUntranslated line.\rGood night.\r晚安。\r", d.Content.Text);
            Assert.Equal(0, d.Bookmarks.Count);
        }

        [Fact]
        public void SideBySideLayoutIsATableOfSourcesAndTranslationsInDocumentOrder()
        {
            WordApi.Document d = Export("RabSent");
            WordApi.Table t = d.Tables[1];
            Assert.Equal(3, t.Rows.Count);
            string[] cells = Enumerable.Range(1, 3).SelectMany(r => new[] { t.Cell(r, 1).Range.Text, t.Cell(r, 2).Range.Text }).Select(s => s.TrimEnd('\r', '\a')).ToArray();
            Assert.Equal(new[] { "Hello world. ", "你好世界。", "How are you?", "你好吗？", "Good night.", "晚安。" }, cells);
            Assert.Equal(0, d.Bookmarks.Count);
        }

        [Fact]
        public void TranslationOnlyLayoutKeepsTheTranslations()
        {
            WordApi.Document d = Export("RabOlneyTar");
            Assert.Equal("你好世界。你好吗？\rUntranslated line.\r晚安。\r", d.Content.Text);
            Assert.Equal(0, d.Bookmarks.Count);
        }
    }
}
