/*
 * Each test opens a Translating session in a using block, so Dispose hides the add-in's windows
 * and closes the document without saving. The Pair helper builds in the document the state of an
 * already translated sentence, so a test can start from translated pairs without running a
 * translation. The other checks call Translate.Instance and UserTrans.Instance directly with the
 * session's Config.
 */
using System.Collections;
using System.Linq;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.Vsto;
using Xunit;
using W = Microsoft.Office.Interop.Word;

namespace Word.Tests
{
    // The rules under translating a document: how a source and its target are paired by bookmarks and numbered,
    // how the local memory rates a fuzzy match against the document's threshold, how sentences are cut with
    // their positions, and how going on to the next sentence skips translated ones.
    [Collection("Word")]
    public class TranslationRuleTests
    {
        /// <summary>Makes the text at start a translated pair numbered n as the add-in leaves one: hidden source,
        /// target after it, bookmarks myBookMark_Src{n} and myBookMark_Tar{n}.</summary>
        private static void Pair(Translating t, string source, string target, int n)
        {
            // The offsets are boxed as object because Document.Range takes ref object. For "Hello
            // there." and "你好。" they are a=0, b=12 and e=15.
            object a = t.Full().IndexOf(source), b = (int)a + source.Length, e = (int)b + target.Length;
            // tar is an empty range at b; setting its Text inserts the target right after the
            // source.
            W.Range src = t.S.Document.Range(ref a, ref b), tar = t.S.Document.Range(ref b, ref b);
            tar.Text = target;
            // -1 is Word's true for Font.Hidden.
            src.Font.Hidden = -1;
            // The target's bookmark range is built anew from b to e, over the inserted text.
            object os = src, ot = t.S.Document.Range(ref b, ref e);
            t.S.Document.Bookmarks.Add("myBookMark_Src" + n, ref os);
            t.S.Document.Bookmarks.Add("myBookMark_Tar" + n, ref ot);
        }

        [Fact]
        public void APairIsFoundFromItsSourceOrTargetAndANewOneIsNumberedAfterTheHighest()
        {
            using (Translating t = new Translating("Hello there. I have a book.\r\n"))
            {
                Pair(t, "Hello there.", "你好。", 7);
                t.Cursor("there");
                // The cursor in either the source or the target of pair 7 counts; in the
                // untranslated sentence it does not.
                Assert.True(Translate.Instance.IsModified());
                t.Cursor("你好");
                Assert.True(Translate.Instance.IsModified());
                t.Cursor("book");
                Assert.False(Translate.Instance.IsModified());

                Translating.Answer(() => t.S.Click("btn_AutoStartTrans"));
                Assert.Equal(new[] { "myBookMark_Src7 0-12", "myBookMark_Src8 16-30", "myBookMark_Tar7 12-15", "myBookMark_Tar8 30-34" }, t.Bookmarks());
            }
        }

        [Fact]
        public void AFuzzyMatchRatesTheWordsKeptAndMustReachTheDocumentsMatchRate()
        {
            using (Translating t = new Translating("The cat is on the table.\r\n"))
            {
                Translate.Instance.AppendSentence("The cat is on the table.", "猫在桌子上。", t.Config);
                ArrayList same = Translate.Instance.GetLocalMatchSentTrans("The cat is on the table.", t.Config);
                ArrayList near = Translate.Instance.GetLocalMatchSentTrans("The dog is on the table.", t.Config);
                // An identical sentence rates 1.0.
                Assert.Equal(1.0, ((MatchSentRecordForUser)same[0]).machRate);
                Assert.Equal("猫在桌子上。", ((MatchSentRecordForUser)near[0]).tar);
                // One word changed in the sentence rates 6/7, checked to six decimals.
                Assert.Equal(6 / 7.0, ((MatchSentRecordForUser)near[0]).machRate, 6);
                Assert.Empty(Translate.Instance.GetLocalMatchSentTrans("A dog is on the bed.", t.Config));

                t.Config.MatchRate = 90;
                // At a MatchRate of 90, 6/7 ≈ 0.857 falls below the threshold, so the same near
                // sentence gives no match.
                Assert.Empty(Translate.Instance.GetLocalMatchSentTrans("The dog is on the table.", t.Config));
            }
        }

        [Fact]
        public void SentencesAreCutWithTheirPositionsAndTheOneAtTheCursorIsTaken()
        {
            using (Translating t = new Translating("Intro.\r\nDr. Smith came at 3.5 pm. It rained! 下雨了。好。\r\n"))
            {
                StringList cut = Translate.Instance.WrapSentencePos("Dr. Smith came at 3.5 pm. It rained! 下雨了。好。");
                // Each entry is a 1-based start, "=", then a length. "Dr. Smith came at 3.5 pm."
                // is 25 characters from 1, so "Dr." and "3.5" do not end a sentence. "It rained!"
                // starts at 27, and the Chinese sentences are cut at "。".
                Assert.Equal(new[] { "1=25", "27=10", "38=4", "42=2" }, Enumerable.Range(0, cut.Count()).Select(i => cut[i]).ToArray());

                object at = t.Full().IndexOf("rained");
                // A collapsed range inside "rained" is widened to its whole sentence.
                W.Range sentence = UserTrans.Instance.SplitAndGetASrcRange(t.S.Document.Range(ref at, ref at), null, false, true);
                Assert.Equal("It rained!", sentence.Text);
                // The sentence's Start is a position in the full document, counted past "Intro."
                // and its paragraph mark.
                Assert.Equal(t.Full().IndexOf("It rained!"), sentence.Start);
            }
        }

        [Fact]
        public void GoingOnToTheNextSentenceSkipsTranslatedOnes()
        {
            using (Translating t = new Translating("First one here. Second one here. Third one here.\r\n"))
            {
                Pair(t, "First one here.", "第一。", 1);
                Pair(t, "Second one here.", "第二。", 2);
                object at = t.Full().IndexOf(" Second");
                // The position is set on CurrPosRange directly, not through the selection: the
                // space before "Second" lies inside translated text.
                UserTrans.Instance.CurrPosRange = t.S.Document.Range(ref at, ref at);
                string src = "";
                TTransInfo info = new TTransInfo(true);
                bool lookUp;
                Assert.True(UserTrans.Instance.NextSentTranslate(ref src, ref info, t.Config, false, out lookUp));
                Assert.Equal("Third one here.", src);
                Assert.True(lookUp);
                // Besides returning the source and setting lookUp, the call selects the third
                // sentence in the document.
                Assert.Equal("Third one here.", t.S.Document.ActiveWindow.Selection.Text);
            }
        }
    }
}
