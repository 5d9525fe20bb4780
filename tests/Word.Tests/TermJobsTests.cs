/*
 * Each test opens a session with TCloudDoc.Start on a text that holds a word from
 * TCloudDoc.NewWord, and drives the add-in through its button names with s.Click. It reaches form
 * controls by their field names through TCloudDoc.Field and checks the message texts that
 * TCloudDoc.Messages returns. The AddTerm helper adds a term the way a user does and returns the
 * form's note, so the flagging and deleting tests can start from a known term. Every test ends
 * with TCloudDoc.Close.
 */
using System.Linq;
using System.Windows.Forms;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;
using W = Microsoft.Office.Interop.Word;

namespace Word.Tests
{
    // 添加术语, 批注术语, 删除批注.
    [Collection("Word")]
    public class TermJobsTests
    {
        // Selects word, opens 添加术语 and saves word=tar; the form's note after saving.
        private static string AddTerm(HostSession s, string word, string tar)
        {
            // The term is selected by the start and end offsets of its first occurrence in
            // Content.Text.
            int at = s.Document.Content.Text.IndexOf(word);
            s.Select(at, at + word.Length);
            s.Click("btn_AddTerm");
            FormAddTerm frm = FormAddTerm.Instance;
            // The target is typed before OK is clicked, so the save sees a complete pair.
            TCloudDoc.Field<TextBox>(frm, "moTar").Text = tar;
            TCloudDoc.Field<Button>(frm, "btnOk").PerformClick();
            // The note is read after the click and before Close, while the form still holds it.
            string info = TCloudDoc.Field<Label>(frm, "lblInfo").Text;
            frm.Close();
            // An empty selection at 0 is left behind, so the next button does not act on the
            // term's selection.
            s.Select(0, 0);
            return info;
        }

        [Fact]
        public void AddTerm_OpensWithLanguagesAndSelection_SavedTermIsFoundInSentences()
        {
            string word = TCloudDoc.NewWord();
            HostSession s = TCloudDoc.Start("We check the " + word + " today.\r\n");
            int at = s.Document.Content.Text.IndexOf(word);
            s.Select(at, at + word.Length);
            s.Click("btn_AddTerm");
            FormAddTerm frm = FormAddTerm.Instance;
            // Only the form's state on opening is checked here; the form is closed and then opened
            // again by AddTerm.
            Assert.True(frm.Visible);
            Assert.Equal("English -> 简体中文", TCloudDoc.Field<Label>(frm, "lbLanText").Text);
            Assert.Equal(word, TCloudDoc.Field<TextBox>(frm, "moSrc").Text);
            frm.Close();

            Assert.Equal("术语添加成功！", AddTerm(s, word, "检验项"));
            DocumentConfig config = ((ThisAddIn)s.AddIn).GetWorkConfig();
            // The lookup runs on a different sentence that holds the word, under the document's
            // own config, so it finds the pair only if the save reached a term library.
            Assert.Contains(Translate.Instance.GetTermDistinguishUserAndPublicLib("Another " + word + " is here.", null, config),
                t => t.Source == word && t.Target == "检验项");
            TCloudDoc.Close(s);
        }

        [Fact]
        public void AddTerm_WithoutTranslation_AsksToFillIn()
        {
            string word = TCloudDoc.NewWord();
            HostSession s = TCloudDoc.Start("The " + word + " stays.\r\n");
            int at = s.Document.Content.Text.IndexOf(word);
            s.Select(at, at + word.Length);
            s.Click("btn_AddTerm");
            FormAddTerm frm = FormAddTerm.Instance;
            // OK with moTar left empty shows exactly one message and nothing else.
            Assert.Equal(new[] { "请填写完整！" }, TCloudDoc.Messages(() => TCloudDoc.Field<Button>(frm, "btnOk").PerformClick()));
            frm.Close();
            TCloudDoc.Close(s);
        }

        [Fact]
        public void FlagTerms_CommentsEveryOccurrenceOfATermOfTheDocumentsIndustry()
        {
            string word = TCloudDoc.NewWord();
            // The word occurs once in the first paragraph and twice in the second, three times in
            // all.
            HostSession s = TCloudDoc.Start("The " + word + " is red.\r\nA " + word + " and one more " + word + ".\r\n");
            AddTerm(s, word, "标记项");
            Assert.Equal(new[] { "术语批注完成！" }, TCloudDoc.Messages(() => s.Click("btn_FlagTerms")));
            // A term comment's text is the source, a tab, then the target, so the expected count
            // is 3.
            Assert.Equal(3, s.Document.Comments.Cast<W.Comment>().Count(c => c.Range.Text == word + "\t标记项"));
            TCloudDoc.Close(s);
        }

        [Fact]
        public void FlagTerms_InASelection_CommentsATermThatFollowsOneOccurringTwice()
        {
            string a = "a" + TCloudDoc.NewWord(), b = "z" + TCloudDoc.NewWord(); // terms are flagged in order of source
            HostSession s = TCloudDoc.Start("Start. The " + a + " and " + a + " meet the " + b + "\r\nAfter.\r\n");
            AddTerm(s, a, "甲项");
            AddTerm(s, b, "乙项");
            string text = s.Document.Content.Text;
            // The selection runs from "The " through the end of b, leaving out "Start." and
            // "After.": it holds a twice and b once.
            s.Select(text.IndexOf("The "), text.IndexOf(b) + b.Length);
            Assert.Equal(new[] { "术语批注完成！" }, TCloudDoc.Messages(() => s.Click("btn_FlagTerms")));
            Assert.Equal(2, s.Document.Comments.Cast<W.Comment>().Count(c => c.Range.Text == a + "\t甲项"));
            Assert.Equal(1, s.Document.Comments.Cast<W.Comment>().Count(c => c.Range.Text == b + "\t乙项"));
            TCloudDoc.Close(s);
        }

        [Fact]
        public void DelTermFlag_RemovesAllComments()
        {
            string word = TCloudDoc.NewWord();
            HostSession s = TCloudDoc.Start("The " + word + " is red.\r\n");
            AddTerm(s, word, "删除项");
            // The flagging message is not checked here; it only has to leave comments to delete.
            TCloudDoc.Messages(() => s.Click("btn_FlagTerms"));
            Assert.NotEqual(0, s.Document.Comments.Count);
            Assert.Equal(new[] { "术语批注删除完成！" }, TCloudDoc.Messages(() => s.Click("btn_DelTermFlag")));
            Assert.Equal(0, s.Document.Comments.Count);
            // Only the comments go; the text comes back as it was, with Word ending the paragraph
            // in \r.
            Assert.Equal("The " + word + " is red.\r", s.Document.Content.Text);
            TCloudDoc.Close(s);
        }
    }
}
