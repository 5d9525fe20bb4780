/*
 * Drives each translation job from the ribbon and checks the document and floating window that
 * result. Every test opens a Translating session on its own text, which resets the local memory
 * and term base and sets English to Chinese, so results depend only on what the test stores.
 * Ribbon clicks go through t.S.Click, and t.Source waits until the window shows a sentence and has
 * finished its lookup. The document is then read back through Shown (hidden text in brackets),
 * Bookmarks and Format. The window is one shared instance, so the "Word" collection runs these
 * tests one at a time, and each session hides the window when it is disposed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Valdavia.VstoAddIn.Vsto;
using Xunit;
using W = Microsoft.Office.Interop.Word;

namespace Word.Tests
{
    // The jobs that translate a document (开始翻译 and its floating window, 预处理, 停止预处理, 撤销译文, 清除原文, the
    // local corpus search window), each started from the ribbon of the stand-in Word on a document of the test.
    [Collection("Word")]
    public class TranslateDocumentTests
    {
        /// <summary>
        /// Three sentences in one paragraph, then a paragraph that holds only a number, so tests
        /// can check both splitting into sentences and skipping of number-only text.
        /// </summary>
        private const string Doc = "The cat is on the table. The dog is on the table. I have a book.\r\n3.14\r\n";

        /// <summary>
        /// Read again on each use rather than cached, so every test sees the single shared window
        /// instance.
        /// </summary>
        private static FrmPicWords Win { get { return Translating.Window; } }

        [Fact]
        public void BeginTranslateShowsTheSentenceAtTheCursorWithMachineTranslationTermsAndHistory()
        {
            using (Translating t = new Translating(Doc))
            {
                // The term must be stored before the window opens, so that the lookup for the
                // cursor sentence finds it and the source box can highlight "cat" in bold blue.
                Assert.True(Translate.Instance.AddTerm("cat", "猫", "1"));
                t.Cursor("cat");
                Assert.True(t.S.Click("btn_BeginTran"));
                Assert.True(t.S.IsPressed("btn_BeginTran") && Win.Visible);
                // No document window here: the window sits at the bottom of the screen, off the ribbon.
                Assert.Equal(Screen.PrimaryScreen.WorkingArea.Bottom - 24, Win.Bottom);
                Assert.Equal("The cat is on the table.", Translating.Source("The cat is on the table."));
                Assert.Equal("猫是在桌子.", Win.TarTextBox.Text);
                Assert.Equal("机器", Win.lblLocalMachine.Text);
                Assert.Equal("无", Win.lblRate.Text);
                Win.SrcTextBox.Select(Win.SrcTextBox.Text.IndexOf("cat"), 3);
                Assert.Equal(Color.Blue.ToArgb(), Win.SrcTextBox.SelectionColor.ToArgb());
                Assert.True(Win.SrcTextBox.SelectionFont.Bold);

                // A target edited by hand but never inserted is kept per sentence: going to "book"
                // and back to "cat" shows the edited text again, not a fresh lookup.
                Win.TarTextBox.Text = "猫在桌子上。";
                t.Cursor("book");
                Assert.Equal("I have a book.", Translating.Source("I have a book."));
                Assert.Equal("我有书.", Win.TarTextBox.Text);
                t.Cursor("cat");
                Assert.Equal("The cat is on the table.", Translating.Source("The cat is on the table."));
                Assert.Equal("猫在桌子上。", Win.TarTextBox.Text);

                // A paragraph of a number only is nothing to translate: the window stays as it was.
                t.Cursor("3.14", 1);
                // A condition that never holds makes Until simply pump window events for the full
                // second, giving the window time to react before the text is checked unchanged.
                Translating.Until(() => false, 1);
                Assert.Equal("The cat is on the table.", Win.SrcTextBox.Text);
            }
        }

        [Fact]
        public void InsertAfterQuestioningTheSentenceShowsTheTargetInGreen()
        {
            using (Translating t = new Translating(Doc))
            {
                t.Cursor("cat");
                t.S.Click("btn_BeginTran");
                Assert.Equal("The cat is on the table.", Translating.Source("The cat is on the table."));
                Win.TarTextBox.Text = "猫在桌子上。";
                // Marking the sentence as questioned makes the insert colour the written target
                // sea green, and the insert resets the mark to empty.
                Win.questionSrc = "The cat is on the table.";
                // picHide is the insert button: it writes the pair into the document and hides the
                // window.
                Translating.Part<Button>(Win, "picHide").PerformClick();
                Assert.Equal((int)W.WdColor.wdColorSeaGreen, t.Format("猫在").Color);
                Assert.Equal("", Win.questionSrc);
            }
        }

        [Fact]
        public void InsertWritesThePairStoresItAndEnterGoesOnToTheNextSentence()
        {
            using (Translating t = new Translating(Doc))
            {
                t.Cursor("cat");
                t.S.Click("btn_BeginTran");
                Assert.Equal("The cat is on the table.", Translating.Source("The cat is on the table."));
                Win.TarTextBox.Text = "猫在桌子上。";
                Translating.Part<Button>(Win, "picHide").PerformClick();

                Assert.False(Win.Visible || t.S.IsPressed("btn_BeginTran"));
                // The source stays in place but hidden (shown in brackets), and the target is
                // inserted directly after it, before the following space.
                Assert.Equal("[The cat is on the table.]猫在桌子上。 The dog is on the table. I have a book.¶3.14¶", t.Shown());
                // Offsets check out: "The cat is on the table." is 24 characters, so the source
                // covers 0-24, and the 6-character target follows at 24-30.
                Assert.Equal(new[] { "myBookMark_Src1 0-24", "myBookMark_Tar1 24-30" }, t.Bookmarks());
                Assert.Equal((int)W.WdColor.wdColorGray10, t.Format("The cat").Shade);
                Assert.Equal((int)W.WdColor.wdColorAutomatic, t.Format("猫在").Shade);
                Assert.Equal((int)W.WdColor.wdColorAutomatic, t.Format("猫在").Color);

                // The stored pair is the fuzzy match of the next sentence (6 of its 7 words).
                t.Cursor("dog");
                t.S.Click("btn_BeginTran");
                Assert.Equal("The dog is on the table.", Translating.Source("The dog is on the table."));
                Assert.Equal("猫在桌子上。", Win.TarTextBox.Text);
                Assert.Equal("用户库", Win.lblLocalMachine.Text);
                // The stored pair matches 6 of the 7 words, and 6/7 is 85.7%, which the label
                // shows as 85%.
                Assert.Equal("85%", Win.lblRate.Text);

                ContextMenuStrip next = Translating.Part<ContextMenuStrip>(Win, "cmsForNextButton");
                Translating.On(next, "OnItemClicked", new ToolStripItemClickedEventArgs(next.Items.Cast<ToolStripItem>().First(i => i.Name == "tsmiGotoNextByEnter")));
                Win.TarTextBox.Text = "狗在桌子上。";
                Translating.Key(Win.TarTextBox, Keys.Enter);
                Assert.Equal("I have a book.", Translating.Source("I have a book."));
                Assert.Equal("[The cat is on the table.]猫在桌子上。 [The dog is on the table.]狗在桌子上。 I have a book.¶3.14¶", t.Shown());

                // Inserting an empty translation writes nothing and closes the window.
                Win.TarTextBox.Text = "";
                Translating.Part<Button>(Win, "picHide").PerformClick();
                Assert.False(Win.Visible);
                // Four bookmarks means only the cat and dog pairs exist. An empty target adds no
                // third pair.
                Assert.Equal(4, t.Bookmarks().Length);

                // On a translated sentence the window shows its (hidden) source and target; inserting replaces the target.
                t.Cursor("猫在");
                t.S.Click("btn_BeginTran");
                Assert.Equal("The cat is on the table.", Translating.Source("The cat is on the table."));
                Assert.Equal("猫在桌子上。", Win.TarTextBox.Text);
                Win.TarTextBox.Text = "猫在桌上。";
                Translating.Part<Button>(Win, "picHide").PerformClick();
                Assert.StartsWith("[The cat is on the table.]猫在桌上。 [The dog", t.Shown());
                // In the list, index 2 is Tar1. The new target "猫在桌上。" has 5 characters, so the
                // range shrinks from 24-30 to 24-29, and the source bookmark stays unchanged.
                Assert.Equal("myBookMark_Tar1 24-29", t.Bookmarks()[2]);
            }
        }

        [Fact]
        public void FloatingWindowConfigZoomWordTipSearchAndClose()
        {
            using (Translating t = new Translating(Doc + "Here is a dog\r\n"))
            {
                Translate.Instance.AddTerm("cat", "猫", "1");
                Translate.Instance.AddTerm("dog", "狗", "1");
                t.Cursor("cat");
                t.S.Click("btn_BeginTran");
                Assert.Equal("The cat is on the table.", Translating.Source("The cat is on the table."));

                // The link opens the translation options form, which Dispose hides again.
                Translating.On(Translating.Part<LinkLabel>(Win, "lbConfig"), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));
                Assert.True(FrmTranslationConfig.Instance.Visible);

                int height = Win.Height;
                Translating.Key(Win.TarTextBox, Keys.Control | Keys.Alt | Keys.R);
                Translating.Key(Win.TarTextBox, Keys.Control | Keys.Alt | Keys.F);
                // The two shortcuts together make the window taller and set both text boxes to 12
                // pt.
                Assert.True(Win.Height > height);
                Assert.Equal(12f, Win.SrcTextBox.Font.Size);
                Assert.Equal(12f, Win.TarTextBox.Font.Size);

                // The mouse resting on a term shows its translations.
                Win.GetType().GetField("point", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(Win, Win.SrcTextBox.GetPositionFromCharIndex(Win.SrcTextBox.Text.IndexOf("cat") + 1));
                // The timer reads the private "point" field set just above, one character into
                // "cat", as the resting mouse position. Its tick then opens the tooltip for the
                // term under that point.
                Translating.On(Translating.Part<Timer>(Win, "timer1"), "OnTick", EventArgs.Empty);
                ParaphraseToolTip tip = Translating.Part<ParaphraseToolTip>(Win, "ttCustom");
                Assert.True(tip.Visible);
                Assert.Equal("cat", tip.Word);
                // A term that ends the sentence shows its translations too.
                t.Cursor("is a dog");
                Assert.Equal("Here is a dog", Translating.Source("Here is a dog"));
                // The same step for "dog", the last word of the sentence, checks that a term at
                // the very end is still found.
                Win.GetType().GetField("point", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(Win, Win.SrcTextBox.GetPositionFromCharIndex(Win.SrcTextBox.Text.IndexOf("dog") + 1));
                Translating.On(Translating.Part<Timer>(Win, "timer1"), "OnTick", EventArgs.Empty);
                Assert.Equal("dog", tip.Word);

                ToolStripMenuItem google = Translating.Part<ToolStripMenuItem>(Win, "tsmiSearchByGoogle");
                // With nothing in rtbInterChangeTemp, which holds the word to search for, the
                // search stops at a prompt. Once a word is placed there, the next click gets past
                // that prompt and on to the browser message.
                Assert.Equal(new[] { "请选取需要查找的词！" }, Translating.Answer(google.PerformClick));
                Translating.Part<RichTextBox>(Win, "rtbInterChangeTemp").Text = "table";
                Assert.Equal(new[] { "系统检测到没有安装浏览器，使用前请安装一个浏览器！" }, Translating.Answer(google.PerformClick));
                Translating.Part<ToolStripMenuItem>(Win, "tsmiSearchByLocal").PerformClick();
                Assert.True(FrmLocalCorpusSearchNew.Instance.Visible);
                // The local search receives the same word and shows it in its key box.
                Assert.Equal("table", Translating.Part<TextBox>(FrmLocalCorpusSearchNew.Instance, "tbKeys").Text);

                // Closing by the label hides the window and releases the ribbon toggle, just as an
                // insert does.
                Translating.On(Translating.Part<Label>(Win, "lbClose"), "OnClick", EventArgs.Empty);
                Assert.False(Win.Visible || t.S.IsPressed("btn_BeginTran"));
            }
        }

        [Fact]
        public void XmlSourceIsShownWithTagsRefusedWithoutThemAndWrittenBackAsXml()
        {
            using (Translating t = new Translating("Plain text here.\r\nX Y\r\n"))
            {
                // Type.Missing fills the optional argument of InsertXML. The numbers are character
                // positions: "Plain text here.\r" is 17 characters, so 17-18 is "X" and 19-20 is
                // "Y".
                object m = Type.Missing, a = 17, b = 18, c = 19, d = 20;
                // "Y" is replaced first, so that the later replacement of the earlier "X" does not
                // move positions that are still in use.
                t.S.Document.Range(ref c, ref d).InsertXML("<s n=\"2\">Wait a moment.</s>", ref m);
                t.S.Document.Range(ref a, ref b).InsertXML("<s n=\"1\">Press the red button now.</s>", ref m);
                t.Cursor("red");
                t.S.Click("btn_BeginTran");
                // Tags in the source appear as numbered placeholders {0}...{/0} around the text
                // they enclose.
                Assert.Equal("{0}Press the red button now.{/0}", Translating.Source("{0}Press the red button now.{/0}"));
                Assert.True(Translating.Part<Button>(Win, "btnInsertXml").Visible);
                Assert.Equal("{0}: <s>Press ...</s>", Translating.Part<ContextMenuStrip>(Win, "cmsXmlView").Items[0].Text);

                Win.TarTextBox.Text = "按下红色按钮。";
                // A target without the placeholders is refused with a message naming the missing
                // tag, and nothing is written, as the empty bookmark list confirms.
                Assert.Equal(new[] { "标签:{0}: <s>Press ...</s>未插入到文本框或插入位置出错." },
                    Translating.Answer(Translating.Part<Button>(Win, "picHide").PerformClick));
                Assert.Empty(t.Bookmarks());

                // Mono's RichTextBox drops the tags' braces in its RTF, so the tagged translation is saved as 插入 saves it.
                Valdavia.Framework.Business.TTransInfo info = new Valdavia.Framework.Business.TTransInfo(true) { TarText = Win.GetXmlText("{0}按下红色按钮。{/0}"), IsXmlText = true };
                Assert.Equal("<s n=\"1\">按下红色按钮。</s>", info.TarText);
                UserTrans.Instance.SaveTrans(info, false, t.Config, false, "prjnew");
                Assert.Equal("Plain text here.¶[Press the red button now.]按下红色按钮。 Wait a moment.¶", t.Shown());
                // Three s elements remain: the hidden source, the new target inside its own copy
                // of the tag, and the untouched second sentence.
                Assert.Equal(new[] { "s Press the red button now.", "s 按下红色按钮。", "s Wait a moment." },
                    t.S.Document.Content.XMLNodes.Cast<W.XMLNode>().Select(x => x.BaseName + " " + t.Full().Substring(x.Range.Start, x.Range.End - x.Range.Start)).ToArray());
            }
        }

        [Fact]
        public void XmlTagTextKeepsTheSpaceBetweenTagsAndALineBreakInsideAPairAndEscapesAttributes()
        {
            // Tags are numbered in their order of appearance, and the space between two tag pairs
            // is kept.
            Assert.Equal("{0}a{/0} {1}b{/1}", XmlRichTextBoxManager.GetXmlTagText("<b>a</b> <i>b</i>"));
            // The attribute keeps its escaped ampersand, and a line break inside the placeholder
            // pair survives into the XML text.
            Assert.Equal("<s t=\"x &amp; y\">一\n二</s>", XmlRichTextBoxManager.GetXmlTextByTagText("<s t=\"x &amp; y\">one</s>", "{0}一\n二{/0}"));
        }

        [Fact]
        public void ALookupThatEndedBeforeANewOneStartedDoesNotTakeTheNewOnesResult()
        {
            using (Translating t = new Translating(Doc))
            {
                t.Cursor("cat");
                t.S.Click("btn_BeginTran");
                Translating.Source("The cat is on the table.");
                string got = null;
                // The first callback would set got to a "cat ..." value. The test passes only if
                // that callback never overwrites the result of the later lookup.
                Win.AsynGetTransLate("The cat is on the table.", t.Config, r => got = "cat " + r.TarText);
                // Its lookup ends while the window's events wait, so its completion comes after the next start.
                System.Threading.Thread.Sleep(2000);
                Win.AsynGetTransLate("I have a book.", t.Config, r => got = "book " + r.TarText);
                Assert.True(Translating.Until(() => got == "book 我有书."), got);
                // Once the later lookup has delivered, the window must no longer report itself
                // busy.
                Assert.False(Win.IsBusy);
            }
        }

        [Fact]
        public void LocalCorpusSearchFindsClearsRestylesAndCloses()
        {
            using (Translating t = new Translating(Doc))
            {
                // The stored pair is what the search for "cat" lists, with EN and ZH lines
                // followed by a creation line.
                Translate.Instance.AppendSentence("The cat is on the table.", "猫在桌子上。", t.Config);
                FrmLocalCorpusSearchNew frm = FrmLocalCorpusSearchNew.Instance;
                frm.ReceiveData("cat");
                frm.Show();
                RichTextBox list = Translating.Part<RichTextBox>(frm, "rtbCorpusList");
                // Carriage returns are removed so the check does not depend on how the box ends
                // its lines.
                Assert.StartsWith("EN    The cat is on the table.\nZH    猫在桌子上。\n      Created on:", list.Text.Replace("\r", ""));

                Translating.Part<TextBox>(frm, "tbKeys").Text = "zebra";
                Translating.Part<Button>(frm, "btnSearch").PerformClick();
                // A key found in no stored sentence replaces the list with a single message.
                Assert.Equal("搜索不到例句！", list.Text);

                Translating.Part<TextBox>(frm, "tbKeys").Text = "table";
                Translating.Part<Button>(frm, "btnSearch").PerformClick();
                // The options dialog is filled by choosing "14" in the list box that offers it,
                // then confirmed. The list is then restyled to that size, as the check on its
                // first two characters shows.
                Translating.Answer(Translating.Part<Button>(frm, "btnOptions").PerformClick, "OK",
                    f => Ui.All(f).OfType<ListBox>().First(l => l.Items.Contains("14")).SelectedItem = "14");
                list.Select(0, 2);
                Assert.Equal(14f, list.SelectionFont.Size);

                Translating.Part<Button>(frm, "btnClear").PerformClick();
                Assert.Equal("", list.Text);
                Translating.Part<Button>(frm, "btnClose").PerformClick();
                Assert.False(frm.Visible);
            }
        }

        [Fact]
        public void PreTranslateGoesFromTheCursorAndSkipsTranslatedSentencesAndNumbers()
        {
            using (Translating t = new Translating("Skip this one. The cat is on the table.\r\n3.14\r\nI have a book.\r\n"))
            {
                t.Cursor("book");
                t.S.Click("btn_BeginTran");
                Assert.Equal("I have a book.", Translating.Source("I have a book."));
                Win.TarTextBox.Text = "我有一本书。";
                Translating.Part<Button>(Win, "picHide").PerformClick();

                t.Cursor("The cat");
                Assert.Equal(new[] { "自动翻译结束！" }, Translating.Answer(() => t.S.Click("btn_AutoStartTrans")));
                // The book pair keeps its hand-made target instead of being replaced by the
                // automatic one.
                Assert.Equal("Skip this one. [The cat is on the table.]猫是在桌子.¶3.14¶[I have a book.]我有一本书。¶", t.Shown());
                // Src1 and Tar1 are the book pair, written first. Its offsets moved by 6 when the
                // cat pair was inserted before it: the source went from 45-59 to 51-65. The cat
                // pair sits at 15-39 and 39-45, after the 15 characters of "Skip this one. ".
                Assert.Equal(new[] { "myBookMark_Src1 51-65", "myBookMark_Src2 15-39", "myBookMark_Tar1 65-71", "myBookMark_Tar2 39-45" }, t.Bookmarks());
                // When the job ends, the flag that stops pre-translation is left set.
                Assert.Equal(1, t.Config.IsStopAutoTrans);
            }
        }

        [Fact]
        public void StopPreTranslationEndsItAtTheNextSentence()
        {
            using (Translating t = new Translating("I have a book. The cat is on the table. This is a test.\r\n"))
            {
                t.Cursor("I have");
                // The user stops it while the first translation is being written.
                bool stopped = false;
                // The handler runs on every change to the document. The first bookmark appears
                // while the first pair is being written, which is the moment the stop is pressed.
                t.S.Document.Changed += delegate
                {
                    // The guard makes sure the stop is clicked only once, even though later writes
                    // raise Changed again.
                    if (!stopped && t.S.Document.Bookmarks.Count > 0) stopped = t.S.Click("btn_StopAutoTrans");
                };
                // A stopped job still ends with the same message, and only the sentence already in
                // progress is written.
                Assert.Equal(new[] { "自动翻译结束！" }, Translating.Answer(() => t.S.Click("btn_AutoStartTrans")));
                Assert.Equal("[I have a book.]我有书. The cat is on the table. This is a test.¶", t.Shown());
            }
        }

        [Fact]
        public void UndoTranslationAfterConfirmationRestoresTheSource()
        {
            using (Translating t = new Translating("The cat is on the table. I have a book.\r\n3.14\r\n"))
            {
                t.Cursor("The cat");
                Translating.Answer(() => t.S.Click("btn_AutoStartTrans"));
                string translated = "[The cat is on the table.]猫是在桌子. [I have a book.]我有书.¶3.14¶";
                Assert.Equal(translated, t.Shown());

                // Outside any pair there is nothing to undo: no question, no change.
                t.Cursor("3.14", 1);
                // With the cursor inside the number-only paragraph, no dialog appears at all.
                Assert.Empty(Translating.Answer(() => t.S.Click("btn_CancelTransed")));
                t.Cursor("我有");
                // Cancel on the question leaves the whole document unchanged.
                Assert.Equal(new[] { "您确定要撤销当前选择区域所做的翻译吗？" }, Translating.Answer(() => t.S.Click("btn_CancelTransed"), "Cancel"));
                Assert.Equal(translated, t.Shown());

                t.Cursor("我有");
                // Confirming removes the target, shows the source again without its shading, and
                // deletes that pair's bookmarks. The cat pair stays as it was.
                Translating.Answer(() => t.S.Click("btn_CancelTransed"), "OK");
                Assert.Equal("[The cat is on the table.]猫是在桌子. I have a book.¶3.14¶", t.Shown());
                Assert.Equal((int)W.WdColor.wdColorAutomatic, t.Format("I have").Shade);
                Assert.Equal(new[] { "myBookMark_Src1 0-24", "myBookMark_Tar1 24-30" }, t.Bookmarks());
            }
        }

        [Fact]
        public void ClearSourceRemovesEverySourceAndKeepsTheTargets()
        {
            using (Translating t = new Translating("The cat is on the table. I have a book.\r\n3.14\r\n"))
            {
                string text = t.Shown();
                // On a document with no pairs, the job still reports it is done and leaves the
                // text unchanged.
                Assert.Equal(new[] { "清除原文完毕!" }, Translating.Answer(() => t.S.Click("btn_ClearSrc")));
                Assert.Equal(text, t.Shown());

                t.Cursor("The cat");
                Translating.Answer(() => t.S.Click("btn_AutoStartTrans"));
                // Every hidden source and every bookmark is removed, so only the targets and the
                // untouched "3.14" remain.
                Assert.Equal(new[] { "清除原文完毕!" }, Translating.Answer(() => t.S.Click("btn_ClearSrc")));
                Assert.Equal("猫是在桌子. 我有书.¶3.14¶", t.Shown());
                Assert.Empty(t.Bookmarks());
            }
        }
    }
}
