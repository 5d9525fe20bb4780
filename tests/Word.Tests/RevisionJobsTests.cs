/*
 * Tests batch replace and revised-corpus submission on documents that TCloudDoc has started TCloud
 * on and translated pair by pair. Each target lies in a bookmark named myBookMark_TarN, and its
 * source lies in myBookMark_SrcN. Final reads a bookmark's text with deleted revisions hidden, so
 * the assertions see the text as revised. OpenBatchReplace and PreLoad open the two forms, and
 * PreLoad also waits for its form. Each test closes its form and closes the document with its
 * changes dropped.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;
using W = Microsoft.Office.Interop.Word;

namespace Word.Tests
{
    // 批量替换, 提交修订语料.
    [Collection("Word")]
    public class RevisionJobsTests
    {
        private static string Final(HostSession s, string bookmark)
        {
            // Hiding deleted text makes Range.Text leave out deleted revisions. The strike-through
            // mark is put back afterwards so later reads and tests see the usual setting.
            s.Application.Options.DeletedTextMark = W.WdDeletedTextMark.wdDeletedTextMarkHidden;
            string text = s.Document.Bookmarks[bookmark].Range.Text;
            s.Application.Options.DeletedTextMark = W.WdDeletedTextMark.wdDeletedTextMarkStrikeThrough;
            return text;
        }

        private static FrmSearchAndReplace OpenBatchReplace(HostSession s, string src, string tar, string newTar)
        {
            // The caret is put at the document start so that Find Next searches from the first
            // pair.
            s.Select(0, 0);
            s.Click("btn_BatchReplace");
            FrmSearchAndReplace frm = FrmSearchAndReplace.Instance;
            // The text boxes are private fields reached by reflection. They hold the source to
            // match, the target text to find, and its replacement.
            TCloudDoc.Field<TextBox>(frm, "tbSource").Text = src;
            TCloudDoc.Field<TextBox>(frm, "tbTransTar").Text = tar;
            TCloudDoc.Field<TextBox>(frm, "tbTransReplace").Text = newTar;
            return frm;
        }

        [Fact]
        public void BatchReplace_FindNextSelectsTarget_ReplaceAndReplaceAllReviseTargets()
        {
            HostSession s = TCloudDoc.Start("The red car is here. The red car left.\r\n");
            TCloudDoc.Translate(s, "here", "红色的车在这里。");
            TCloudDoc.Translate(s, "left", "红色的车走了。");
            FrmSearchAndReplace frm = OpenBatchReplace(s, "red car", "红色的车", "赤车");
            TCloudDoc.Field<Button>(frm, "btnFindNext").PerformClick();
            W.Range found = s.Document.ActiveWindow.Selection.Range;
            Assert.Equal("红色的车", found.Text);
            // The first match lies inside the first pair's target.
            Assert.True(found.InRange(s.Document.Bookmarks["myBookMark_Tar1"].Range));

            // Replace changes the selected match and moves the selection on to the next pair's
            // target, as the next assertion shows.
            TCloudDoc.Field<Button>(frm, "btnReplace").PerformClick();
            Assert.Equal("赤车在这里。", Final(s, "myBookMark_Tar1"));
            Assert.True(s.Document.ActiveWindow.Selection.Range.InRange(s.Document.Bookmarks["myBookMark_Tar2"].Range));
            Assert.Equal(new[] { "全部替换完成！" }, TCloudDoc.Messages(() => TCloudDoc.Field<Button>(frm, "btnReplaceAll").PerformClick()));
            Assert.Equal("赤车走了。", Final(s, "myBookMark_Tar2"));
            // The second target's replacement is kept as tracked revisions, two here, yet tracking
            // is off afterwards.
            Assert.Equal(2, s.Document.Bookmarks["myBookMark_Tar2"].Range.Revisions.Count);
            Assert.False(s.Document.TrackRevisions);
            frm.Close();
            TCloudDoc.Close(s);
        }

        [Fact]
        public void BatchReplace_WithoutSourceText_SaysItMustNotBeEmpty()
        {
            HostSession s = TCloudDoc.Start("The red car is here.\r\n");
            FrmSearchAndReplace frm = OpenBatchReplace(s, "", "红色的车", "赤车");
            // An empty source is refused with a message as soon as Find Next is pressed.
            Assert.Equal(new[] { "查找语料对的原文不能为空！" }, TCloudDoc.Messages(() => TCloudDoc.Field<Button>(frm, "btnFindNext").PerformClick()));
            frm.Close();
            TCloudDoc.Close(s);
        }

        [Fact]
        public void BatchReplace_ReplaceAll_ChangesOnlyPairsWhoseSourceMatches()
        {
            HostSession s = TCloudDoc.Start("The red car stops. The red bus stops.\r\n");
            TCloudDoc.Translate(s, "car", "红色的车停了。");
            TCloudDoc.Translate(s, "bus", "红色的公交车停了。");
            // The source filter "car" matches only the first pair, so 红色 is replaced in that
            // target alone, although the second target holds 红色 too. That second target is left
            // without any revision.
            FrmSearchAndReplace frm = OpenBatchReplace(s, "car", "红色", "赤色");
            TCloudDoc.Messages(() => TCloudDoc.Field<Button>(frm, "btnReplaceAll").PerformClick());
            Assert.Equal("赤色的车停了。", Final(s, "myBookMark_Tar1"));
            Assert.Equal("红色的公交车停了。", Final(s, "myBookMark_Tar2"));
            Assert.Equal(0, s.Document.Bookmarks["myBookMark_Tar2"].Range.Revisions.Count);
            frm.Close();
            TCloudDoc.Close(s);
        }

        private static FrmSubmitRevisionCorpus PreLoad(HostSession s)
        {
            s.Click("btn_SubmitRevisedCorpus");
            FrmSubmitRevisionCorpus frm = FrmSubmitRevisionCorpus.Instance;
            // Waits up to 250 pumps of about 20 ms, roughly five seconds, until loading ends.
            // Loading has ended when either Submit is enabled or the label says there is nothing
            // to submit.
            TCloudDoc.Pump(() => TCloudDoc.Field<Button>(frm, "btnSubmit").Enabled || TCloudDoc.Field<Label>(frm, "lblMsg").Text == "该稿件没有需要提交的审订语料！");
            return frm;
        }

        [Fact]
        public void SubmitRevisedCorpus_AppendsRevisedPairsToLocalMemory()
        {
            // A new word keeps the local memory, which outlives test runs, from already holding
            // this sentence from an earlier run.
            string word = TCloudDoc.NewWord();
            HostSession s = TCloudDoc.Start("The " + word + " is long.\r\n");
            TCloudDoc.Translate(s, word, "这个很长。");
            s.Document.TrackRevisions = true;
            W.Range tar = s.Document.Bookmarks["myBookMark_Tar1"].Range;
            // Offsets 2 to 3 of the target 这个很长。 cover 很. It is replaced by 非常 as a tracked
            // revision, so the revised target reads 这个非常长。.
            tar.SetRange(tar.Start + 2, tar.Start + 3);
            tar.Text = "非常";
            s.Document.TrackRevisions = false;

            FrmSubmitRevisionCorpus frm = PreLoad(s);
            Assert.True(TCloudDoc.Field<Button>(frm, "btnSubmit").Enabled);
            Assert.Equal(new[] { "语料提交完成！" }, TCloudDoc.Messages(() => TCloudDoc.Field<Button>(frm, "btnSubmit").PerformClick()));
            // A few more pumps let the submission's pending work run before the local memory is
            // searched.
            TCloudDoc.Pump(5);
            ArrayList found = Translate.Instance.GetLocalMatchSentTrans("The " + word + " is long.", ((ThisAddIn)s.AddIn).GetWorkConfig());
            Assert.Contains(found.Cast<MatchSentRecordForUser>(), r => r.src == "The " + word + " is long." && r.tar == "这个非常长。");
            Assert.False(frm.Visible);
            TCloudDoc.Close(s);
        }

        [Fact]
        public void SubmitRevisedCorpus_WithoutRevisions_SaysThereIsNothingToSubmit()
        {
            HostSession s = TCloudDoc.Start("The road is long.\r\n");
            TCloudDoc.Translate(s, "road", "路很长。");
            FrmSubmitRevisionCorpus frm = PreLoad(s);
            Assert.Equal("该稿件没有需要提交的审订语料！", TCloudDoc.Field<Label>(frm, "lblMsg").Text);
            Assert.False(TCloudDoc.Field<Button>(frm, "btnSubmit").Enabled);
            frm.Close();
            TCloudDoc.Close(s);
        }

        [Fact]
        public void SubmitRevisedCorpus_TakesPairsWithRevisionsInSourceOrTargetOnly()
        {
            HostSession s = TCloudDoc.Start("One apple. Two birds. Three cats. Four dogs.\r\n");
            TCloudDoc.Translate(s, "One", "一个苹果。");
            TCloudDoc.Translate(s, "Two", "两只鸟。");
            TCloudDoc.Translate(s, "Three", "三只猫。");
            s.Document.TrackRevisions = true;
            s.Document.Bookmarks["myBookMark_Tar2"].Range.Text = "二只鸟。";
            W.Range src3 = s.Document.Bookmarks["myBookMark_Src3"].Range;
            // Only the first five characters of the third source, "Three", are replaced, with
            // "THREE", as a tracked revision.
            src3.SetRange(src3.Start, src3.Start + 5);
            src3.Text = "THREE";
            // "Four dogs." was never translated, so it has no pair bookmarks; its tracked change
            // lies outside every pair.
            int four = s.Document.Content.Text.IndexOf("Four");
            object a = four, b = four + 4;
            s.Document.Range(ref a, ref b).Text = "FOUR";
            s.Document.TrackRevisions = false;

            FrmSubmitRevisionCorpus frm = PreLoad(s);
            // Only pair 2 (target revised) and pair 3 (source revised) qualify. Pair 1 has no
            // revision, and the changed "Four" lies in no pair.
            Assert.Equal(new[] { "myBookMark_Src2", "myBookMark_Src3" }, frm.ListValidateSrcBms.Select(bm => bm.Name));
            frm.Close();
            TCloudDoc.Close(s);
        }
    }
}
