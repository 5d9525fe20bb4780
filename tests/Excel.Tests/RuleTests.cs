using System.Linq;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.Vsto;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelTests
{
    // The rules beneath assisted and automatic translation.
    [Collection("Excel")]
    public class RuleTests
    {
        // A cell needs translation when it is no formula or blank and holds a letter (of any script).
        [Theory]
        [InlineData("123", false)]
        [InlineData("=A1+1", false)]
        [InlineData("中文", true)]
        public void NeedTrans(string text, bool need)
        {
            Assert.Equal(need, PubFunction.NeedTrans(text));
        }

        // The cell text from its segments: ReplaceWrite writes the targets (the source where there is none), CompareWrite
        // the source then the target; a line each, except after a segment that holds a line break.
        [Theory]
        [InlineData(WriteCellMode.ReplaceWrite, "A|B", "a|b", "a\nb")]
        [InlineData(WriteCellMode.ReplaceWrite, "A|B", "a|", "a\nB")]
        [InlineData(WriteCellMode.ReplaceWrite, "A\n|B", "a|b", "ab")]
        [InlineData(WriteCellMode.CompareWrite, "A|B", "a|b", "A\na\nB\nb")]
        [InlineData(WriteCellMode.CompareWrite, "A\n|B", "a|", "A\na\nB\n")]
        public void ValueFmt(WriteCellMode mode, string sources, string targets, string cell)
        {
            Xl.Ui(() =>
            {
                Cache.Instance.FillSentence(sources.Split('|'), targets.Split('|'));
                Assert.Equal(cell, Cache.Instance.ValueFmt(mode));
            });
        }

        // Segments with HTML tags are translated piece by piece between the tags and put back together around them.
        [Theory]
        [InlineData("<b>one</b> two", "one| two", "<b>ONE</b> TWO")]
        [InlineData("<p>a <i>b</i></p>", "a |b", "<p>A <i>B</i></p>")]
        [InlineData("x<br/>y", "x|y", "X<br/>Y")]
        [InlineData("<script>var a;</script>text", "text", "<script>var a;</script>TEXT")]
        public void HtmlSegmentsSplitAndRejoin(string source, string pieces, string restored)
        {
            HtmlTransBLL html = HtmlTransBLL.Instance;
            Assert.True(html.IsHtmlTxt(source));
            var split = html.SplitByHtmlMark(source);
            Assert.Equal(pieces, string.Join("|", split.Select(f => f.FilteredText)));
            TransRecord rec = new TransRecord { Source = source, HtmlCleanTarget = split.Select(f => new FilteredSource(f.FilteredText.ToUpper(), f.StartIdx, f.Length)).ToList() };
            Assert.Equal(restored, html.RestoreTranslation(rec));
            Assert.False(html.IsHtmlTxt("no tags, 1 < 2"));
        }

        // The whole way through the cache: the pieces get the machine translation, the tags stay.
        [Fact]
        public void HtmlSegmentIsTranslatedBetweenItsTags()
        {
            Xl.Open(Xl.NewBook("x"));
            try
            {
                Xl.Ui(() =>
                {
                    Xl.Session.Click("翻译助理");
                    Cache.Instance.FillSentence(new[] { "<b>天</b><i>今天</i>" });
                    TransRecord rec = Cache.Instance.Translate();
                    Assert.Equal("<b>day</b><i>today</i>", rec.Target);
                    Assert.Equal(TUseTranslate.MachTranslate, rec.MatchType);
                });
            }
            finally
            {
                Xl.CloseAll();
            }
        }

        // The next cell: down the column, along the line, or along the line and on to the next one; cells needing no
        // translation are passed over (the last used row or column is taken as it is).
        [Theory]
        [InlineData(TranslationRunningDirection.Column, "A1", "$A$3")]
        [InlineData(TranslationRunningDirection.Column, "B1", "$B$2")]
        [InlineData(TranslationRunningDirection.Column, "C1", "$C$3")]
        [InlineData(TranslationRunningDirection.Line, "A1", "$C$1")]
        [InlineData(TranslationRunningDirection.Line, "A2", "$B$2")]
        [InlineData(TranslationRunningDirection.FlowColumn, "A1", "$C$1")]
        [InlineData(TranslationRunningDirection.FlowColumn, "C1", "$B$2")]
        [InlineData(TranslationRunningDirection.FlowColumn, "C2", "$A$3")]
        public void MoveNextCell(TranslationRunningDirection direction, string from, string to)
        {
            Xl.Open(Xl.NewBook("一\t123\t二\n\t三\t=1\n四\t-\t五"));
            try
            {
                Xl.Ui(() =>
                {
                    Xl.Session.Click("翻译助理");
                    Xl.Session.Select(from);
                    ExcelSpirit.Instance.MoveNextCell(direction);
                    Assert.Equal(to, Xl.App.ActiveCell.get_Address());
                });
            }
            finally
            {
                Xl.CloseAll();
            }
        }
    }
}
