/*
 * Drives the assistant's side panel through its visible controls and, by reflection, through the
 * private list of marks in SidebarControlBase. StartOn opens a new workbook, presses 翻译助理 and
 * selects A1, so each test begins with the panel filled from the first cell. Search clicks 搜索 and
 * then hands over to Marks, which has every mark build its HTML and keys the result by the mark's
 * type name. The tests compare those HTML strings rather than a rendered page. Dispose calls
 * Xl.CloseAll after each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.VstoAddIn.Vsto;
using Xunit;

namespace ExcelTests
{
    // Side panel: the selected cell's sentences are searched; the marks (terms, meanings, examples) build their HTML
    // (Mono's WebBrowser shows no page, so the tests build each mark's HTML as the loaded page would have it built);
    // its options are saved; a mark's "add" opens the add-term or add-corpus window with its texts.
    [Collection("Excel")]
    public class SidePanelTests : IDisposable
    {
        public void Dispose()
        {
            Xl.CloseAll();
        }

        private static SidebarControl Sidebar
        {
            // Single throws when FormAssistant holds no SidebarControl or more than one, so a
            // missing panel fails the test at its first use.
            get { return Xl.Find<SidebarControl>(FormAssistant.Instance, c => true).Single(); }
        }

        private static Dictionary<string, string> Search()
        {
            // Clicks first, then reads the marks, so the returned HTML reflects the search just
            // run.
            Xl.Find<Button>(Sidebar, b => b.Text == "搜索").Single().PerformClick();
            return Marks();
        }

        private static Dictionary<string, string> Marks()
        {
            // The field is private, so it is read by reflection; if no field of that name exists,
            // GetField returns null and the GetValue call throws.
            var marks = (List<HtmlMarkBase>)typeof(SidebarControlBase).GetField("marks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Sidebar);
            // Keys are type names, so two marks of one type would make ToDictionary throw; tests
            // compare Keys with an array, which relies on the keys keeping the list's order.
            return marks.ToDictionary(m => m.GetType().Name, m =>
            {
                // InitHtml runs before Html is read; with no loaded page, this call is what builds
                // each mark's HTML.
                m.InitHtml();
                return m.Html;
            });
        }

        private static void StartOn(string text)
        {
            // In the text, a tab moves to the next cell of the row, so in the first test 'Other'
            // lands in B1 and stays out of A1's sentences.
            Xl.Open(Xl.NewBook(text));
            Xl.Ui(() =>
            {
                // The assistant is started before A1 is selected so that the selection reaches the
                // panel and fills it.
                Xl.Session.Click("翻译助理");
                Xl.Session.Select("A1");
            });
        }

        [Fact]
        public void SelectedCellIsSearchedAndMarksBuildTheirHtml()
        {
            StartOn("今天天气很好。这是一个测试。\tOther");
            Xl.Ui(() =>
            {
                SidebarControl bar = Sidebar;
                // A1's text appears as two items, one per sentence, in order; B1's text is not
                // among them.
                Assert.Equal(new object[] { "今天天气很好。", "这是一个测试。" }, Xl.Find<SidebarComboBox>(bar, c => true).Single().Items.Cast<object>());
                // The search box starts with the first sentence of the list.
                Assert.Equal("今天天气很好。", Xl.Find<TextBox>(bar, c => true).Single().Text);
                Dictionary<string, string> html = Search();
                // With the options as they stand, all three marks are present and in this order.
                Assert.Equal(new[] { "TermHtmlMark", "TranslateHtmlMark", "SentenceHtmlMark" }, html.Keys);
                Assert.Contains("机器翻译", html["TranslateHtmlMark"]);
                // The machine translation of 今天 appears as element text right after a tag.
                Assert.Contains(">today", html["TranslateHtmlMark"]);
                Assert.Contains("未找到匹配的术语译文", html["TermHtmlMark"]);
            });
        }

        // The page's "add" (window.external.AddMark) opens the add window with the mark's texts; what is saved there is
        // found by the next search.
        [Fact]
        public void MarkAddsTermAndCorpusFoundByTheNextSearch()
        {
            StartOn("你好世界。");
            Xl.Ui(() =>
            {
                Search();
                // ObjectForScripting is the object the page reaches as window.external, so calling
                // AddMark on it does what the page's add link would.
                HtmlBrsowerWriter page = (HtmlBrsowerWriter)Xl.Find<WebBrowser>(Sidebar, c => true).Single().ObjectForScripting;
                // The first argument picks the window: 0 opens the add-term window here, 1 the
                // add-corpus window below; the texts are URL-encoded as the page would pass them.
                page.AddMark("0", WebUtility.UrlEncode("世界"), WebUtility.UrlEncode("world"));
                Assert.True(FormAddTerm.Instance.Visible);
                Assert.Equal("世界", Xl.Find<Control>(FormAddTerm.Instance, c => c.Name == "moSrc").Single().Text);
                Xl.Find<Button>(FormAddTerm.Instance, b => b.Name == "btnOk").Single().PerformClick();
                // The label confirms the save before the window is closed.
                Assert.Equal("术语添加成功！", Xl.Find<Label>(FormAddTerm.Instance, c => c.Name == "lblInfo").Single().Text);
                FormAddTerm.Instance.Close();

                page.AddMark("1", WebUtility.UrlEncode("你好世界。"), WebUtility.UrlEncode("Hello, world."));
                Form corpus = FormAddCorpora.Instance;
                Assert.True(corpus.Visible);
                // The corpus window's text boxes hold the source and then the target.
                Assert.Equal(new[] { "你好世界。", "Hello, world." }, Xl.Find<TextBox>(corpus, c => true).Select(t => t.Text));
                Xl.Find<Button>(corpus, b => b.Text == "保存").Single().PerformClick();
                corpus.Close();

                Dictionary<string, string> html = Search();
                // The term saved above is found as element text in the term mark on the next
                // search.
                Assert.Contains(">world<", html["TermHtmlMark"]);
                Assert.Contains("Hello, world.", html["SentenceHtmlMark"]);
                // The saved sentence pair comes back labelled 本地例句.
                Assert.Contains("本地例句", html["SentenceHtmlMark"]);
            });
        }

        // The panel's options (NetResConfig) are written to SysConfig.ini and decide the marks and the automatic search.
        [Fact]
        public void OptionsAreSavedAndDecideTheMarks()
        {
            StartOn("你好世界。");
            try
            {
                Xl.Ui(() =>
                {
                    Xl.Find<Button>(Sidebar, b => b.Text == "选项").Single().PerformClick();
                    Form options = NetResConfig.Instance;
                    Assert.True(options.Visible);
                    Func<string, CheckBox> check = n => Xl.Find<CheckBox>(options, c => c.Name == n).Single();
                    Assert.True(check("cbsent").Checked);
                    check("cbsent").Checked = false;
                    check("cbTranslate").Checked = false;
                    check("cbAutoSearch").Checked = true;
                    // Picking rbtnBiYing is what makes MachineTranslation read back as 2 below.
                    Xl.Find<RadioButton>(options, c => c.Name == "rbtnBiYing").Single().Checked = true;
                    Xl.Find<Button>(options, b => b.Name == "btnOk").Single().PerformClick();
                    Assert.False(options.Visible);

                    // The file itself is read, which proves btnOk wrote the options to disk and
                    // not only to the in-memory config.
                    IniFile ini = new IniFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SysConfig.ini"));
                    // With cbsent and cbTranslate unticked, HtmlMark is saved as 1.
                    Assert.Equal("1", ini.IniReadValue("TranslationEngine", "HtmlMark"));
                    Assert.Equal("2", ini.IniReadValue("TranslationEngine", "MachineTranslation"));
                    // Selecting another cell and coming back makes the panel load A1 again; with
                    // automatic search on, the marks are rebuilt without a click and only
                    // TermHtmlMark is left.
                    Xl.Session.Select("B1");
                    Xl.Session.Select("A1");
                    Assert.Equal(new[] { "TermHtmlMark" }, Marks().Keys);
                });
            }
            finally
            {
                // Writes back HtmlMark 7, MachineTranslation 1 and automatic search off, whatever
                // the assertions did, so that later tests start from those values.
                Xl.Ui(() =>
                {
                    SysConfig.Instance.HtmlMark = 7;
                    SysConfig.Instance.MachineTranslation = 1;
                    SysConfig.Instance.IsAutoSearch = false;
                });
            }
        }
    }
}
