/*
 * Drives the side pane that TCloud shows for the document. The first test puts the caret in the
 * first sentence, calls the page's scripting object as the page's add buttons would, saves a
 * corpus pair and a term through their forms, and then checks the marks. The second test changes
 * the pane's options and checks that they reach SysConfig and SysConfig.ini and decide which marks
 * and boxes the page gets. Marks rebuilds the pane's marks from its own list of mark types, and
 * Press clicks a form's button and looks for its success label.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;

namespace Word.Tests
{
    // Side pane: a selection's sentence is searched; the page's add buttons (window.external.AddMark) open the term
    // and corpus forms; the page is filled with the marks that SysConfig.HtmlMark chooses, each building its HTML
    // when the page has loaded (Mono's WebBrowser has no engine, so the marks' HTML is built here as the page would).
    [Collection("Word")]
    public class SidePaneTests
    {
        /// <summary>
        /// Marks uses this as the search text, so each test document must begin with this sentence.
        /// </summary>
        private const string Sentence = "The quick brown fox jumps over the lazy dog.";

        [Fact]
        public void ASelectedSentenceIsSearchedAndItsMarksShowWhatTheAddButtonsStored()
        {
            HostSession s = TCloudSessions.Start(Sentence + " It runs.\r");
            try
            {
                TCloudSessions.StartTCloud(s);
                // Offset 8 lies inside "quick". A caret with no extent is enough for the pane to
                // search the whole sentence around it.
                s.Select(8, 8);
                SidebarControl pane = ((ThisAddIn)s.AddIn).GetCurrentLeftPnl(s.Document);
                // The search box sits one level down among the pane's child controls, and Single
                // requires that there is exactly one.
                Assert.Equal(Sentence, pane.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<TextBox>()).Single().Text);

                HtmlBrsowerWriter page = (HtmlBrsowerWriter)pane.Controls.OfType<WebBrowser>().Single().ObjectForScripting;
                // The first argument picks the form: "1" opens the corpus form and "0" the term
                // form, as the assertions below show. Source and target are passed URL-encoded.
                page.AddMark("1", WebUtility.UrlEncode(Sentence), WebUtility.UrlEncode("敏捷的棕色狐狸跳过了懒狗。"));
                Assert.True(FormAddCorpora.Instance.Visible);
                Press(FormAddCorpora.Instance, "保存", "语料添加成功！");
                page.AddMark("0", WebUtility.UrlEncode("lazy dog"), WebUtility.UrlEncode("懒狗"));
                Assert.True(FormAddTerm.Instance.Visible);
                Assert.Equal("lazy dog", FormAddTerm.Instance.Controls.Find("moSrc", true)[0].Text);
                Press(FormAddTerm.Instance, "保存", "术语添加成功！");

                List<HtmlMarkBase> marks = Marks(pane);
                // The marks come in the order of GetExtendHtmlMarkBaseTypeList, so indexes 0, 1
                // and 2 below are the term, machine-translation and sentence marks.
                Assert.Equal(new[] { typeof(TermHtmlMark), typeof(TranslateHtmlMark), typeof(SentenceHtmlMark) }, marks.Select(m => m.GetType()));
                Assert.Contains("机器翻译", marks[1].Html);
                Assert.Contains("懒狗", marks[0].Html);
                Assert.Contains("敏捷的棕色狐狸跳过了懒狗。", marks[2].Html);
                // The corpus pair saved above comes back as a full match, shown as 100%.
                Assert.Contains(":100%", marks[2].Html);
            }
            finally
            {
                FormAddCorpora.Instance.Close();
                FormAddTerm.Instance.Close();
                TCloudSessions.End(s);
            }
        }

        [Fact]
        public void TheOptionsDialogSavesItsChoicesAndThePageShowsTheMarksOfHtmlMark()
        {
            HostSession s = TCloudSessions.Start(Sentence + "\r");
            SysConfig cfg = SysConfig.Instance;
            // The three settings are recorded so that finally can restore their values in memory
            // whatever the dialog changed.
            int[] was = { cfg.HtmlMark, cfg.MachineTranslation, cfg.ReferenceExample };
            using (TCloudSessions.KeepSysConfig())
            try
            {
                TCloudSessions.StartTCloud(s);
                s.Select(8, 8);
                SidebarControl pane = ((ThisAddIn)s.AddIn).GetCurrentLeftPnl(s.Document);
                pane.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "选项").PerformClick();
                NetResConfig options = NetResConfig.Instance;
                Assert.True(options.Visible);
                ((CheckBox)options.Controls.Find("cbTranslate", true)[0]).Checked = false;
                ((RadioButton)options.Controls.Find("rbtnBiYing", true)[0]).Checked = true;
                ((RadioButton)options.Controls.Find("rbSentNone", true)[0]).Checked = true;
                ((Button)options.Controls.Find("btnOk", true)[0]).PerformClick();
                Assert.False(options.Visible);
                // With machine translation unchecked, the BiYing engine chosen and no reference
                // sentences, the settings become HtmlMark 5, MachineTranslation 2 and
                // ReferenceExample 0. HtmlMark is also written to SysConfig.ini.
                Assert.Equal("5 2 0", cfg.HtmlMark + " " + cfg.MachineTranslation + " " + cfg.ReferenceExample);
                Assert.Equal("5", new IniFile(Path.Combine(WordSessions.Folder, "SysConfig.ini")).IniReadValue("TranslationEngine", "HtmlMark"));

                List<HtmlMarkBase> marks = Marks(pane);
                // With these settings only the term and sentence marks remain.
                Assert.Equal(new[] { typeof(TermHtmlMark), typeof(SentenceHtmlMark) }, marks.Select(m => m.GetType()));
                string html = new HtmlBrsowerWriter().Write(marks, pane);
                // Passing the HTML as the message prints the whole page if the check fails.
                Assert.True(html.Contains("id='box1'") && html.Contains("id='box3'") && !html.Contains("id='box2'"), html);
            }
            finally
            {
                cfg.HtmlMark = was[0];
                cfg.MachineTranslation = was[1];
                cfg.ReferenceExample = was[2];
                TCloudSessions.End(s);
            }
        }

        // The marks of the pane's page for its search text, with the HTML each writes into the page once loaded.
        private static List<HtmlMarkBase> Marks(SidebarControl pane)
        {
            List<HtmlMarkBase> marks = new List<HtmlMarkBase>();
            // The pane's type list decides which marks exist, so the marks follow the current
            // HtmlMark setting.
            foreach (Type type in pane.GetExtendHtmlMarkBaseTypeList())
            {
                // Each mark is created through its parameterless constructor, given the sentence
                // and the pane's config, and then builds its Html in InitHtml, as the page would
                // after loading.
                HtmlMarkBase mark = (HtmlMarkBase)Activator.CreateInstance(type);
                mark.Sentence = Sentence;
                mark.CurrentConfig = pane.CurrentConfig;
                mark.InitHtml();
                marks.Add(mark);
            }
            return marks;
        }

        private static void Press(Form form, string button, string done)
        {
            // Single requires exactly one button with that caption among all of the form's
            // controls.
            Ui.All(form).OfType<Button>().Single(b => b.Text == button).PerformClick();
            Assert.Contains(Ui.All(form), c => c is Label && c.Text == done);
        }
    }
}
