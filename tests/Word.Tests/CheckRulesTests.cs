using System;
using System.IO;
using System.Linq;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;
using W = Microsoft.Office.Interop.Word;

namespace Word.Tests
{
    // The rules under 错误检查 (each check type of CheckError.dll with the shipped pubdata) and 漏译检查 (what counts
    // as untranslated).
    [Collection("Word")]
    public class CheckRulesTests
    {
        [Theory]
        [InlineData("The pump is red.", "泵是红的。", "0_术语“pump”的译文应为“水泵”")]
        [InlineData("It costs 1,000 yuan on March 5.", "3月6日花了1000元。", "1_原文中的数字或日期“5”在译文中没有对应")]
        [InlineData("Is it red?", "它是红的。", "2_句末标点不一致：原文“?”，译文“。”")]
        [InlineData("Press (OK) now.", "现在按（确定。", "2_标点“)”原文1个，译文0个")]
        [InlineData("It weighs 5 kg.", "它重5磅。", "3_原文中的单位“kg”在译文中没有对应")]
        public void CheckSentError_ReportsEachTypeOfErrorUnderItsType(string src, string tar, string finding)
        {
            string terms = Path.Combine(Path.GetTempPath(), "terms-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(terms, "pump=水泵\r\n");
            CheckError check = new CheckError();
            check.SetLanID(Path.Combine(WordSessions.Folder, "pubdata.mdb"), 1033, 2052);
            check.AddTermFromFile(terms);
            string[] lines = check.CheckSentError(src, tar, 1).Split(new[] { "\r\n" }, StringSplitOptions.None);
            Assert.Contains(finding, lines);
            Assert.All(lines, l => Assert.StartsWith(finding.Substring(0, 2), l));
            Assert.Equal("", check.CheckSentError("The water pump runs 5 km (fast)?", "水泵跑5公里（快）？", 1));
            check.Uninstall();
        }

        private static W.Range Range(W.Document doc, int start, int end)
        {
            object a = start, b = end;
            return doc.Range(ref a, ref b);
        }

        [Fact]
        public void ExtractsText_ListsTextOutsideTranslationPairsThatNeedsTranslating()
        {
            HostSession s = WordSessions.Start("Old part new part.\r2024-05-06.\rLast.\r");
            W.Document doc = s.Document;
            object src = Range(doc, 0, 8);
            doc.Bookmarks.Add("myBookMark_Src1", ref src);
            W.Range tar = Range(doc, 8, 8);
            tar.Text = "旧部分";
            object oTar = tar;
            doc.Bookmarks.Add("myBookMark_Tar1", ref oTar);
            object m = Type.Missing;
            int last = doc.Content.Text.IndexOf("Last");
            doc.Tables.Add(Range(doc, last, last + 5), 1, 1, ref m, ref m).Cell(1, 1).Range.Text = "In a cell.";

            WordManager.id = 0;
            var found = WordManager.ExtractsText(doc, FrmLeakCheck2.Instance);
            Assert.Equal(new[] { "new part.", "In a cell." }, found.Select(t => t.Text));
            Assert.Equal(new[] { WordObjectFrom.Word, WordObjectFrom.Table }, found.Select(t => t.WoType).ToArray());
            Assert.Equal(new[] { 1, 2 }, found.Select(t => t.ID));
            TCloudDoc.Close(s);
        }
    }
}
