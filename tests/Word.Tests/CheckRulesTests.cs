using System;
using System.Linq;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;
using W = Microsoft.Office.Interop.Word;

namespace Word.Tests
{
    // The rule under 漏译检查 (what counts as untranslated).
    [Collection("Word")]
    public class CheckRulesTests
    {
        private static W.Range Range(W.Document doc, int start, int end)
        {
            // Range takes its bounds by ref as objects.
            object a = start, b = end;
            return doc.Range(ref a, ref b);
        }

        [Fact]
        public void ExtractsText_ListsTextOutsideTranslationPairsThatNeedsTranslating()
        {
            HostSession s = WordSessions.Start("Old part new part.\r2024-05-06.\rLast.\r");
            W.Document doc = s.Document;
            // "Old part" is characters 0 to 8 and becomes the source of pair 1.
            object src = Range(doc, 0, 8);
            doc.Bookmarks.Add("myBookMark_Src1", ref src);
            // An empty range at 8, filled with the target, so "Old part" counts as translated.
            W.Range tar = Range(doc, 8, 8);
            tar.Text = "旧部分";
            object oTar = tar;
            doc.Bookmarks.Add("myBookMark_Tar1", ref oTar);
            object m = Type.Missing;
            int last = doc.Content.Text.IndexOf("Last");
            // The table replaces "Last."; its text is reported with WoType Table.
            doc.Tables.Add(Range(doc, last, last + 5), 1, 1, ref m, ref m).Cell(1, 1).Range.Text = "In a cell.";

            // Reset so the IDs of the found items start at 1.
            WordManager.id = 0;
            var found = WordManager.ExtractsText(doc, FrmLeakCheck2.Instance);
            // Only text outside pairs that needs translating is listed: the numeric second line is
            // not.
            Assert.Equal(new[] { "new part.", "In a cell." }, found.Select(t => t.Text));
            Assert.Equal(new[] { WordObjectFrom.Word, WordObjectFrom.Table }, found.Select(t => t.WoType).ToArray());
            Assert.Equal(new[] { 1, 2 }, found.Select(t => t.ID));
            TCloudDoc.Close(s);
        }
    }
}
