/*
 * Drives the ribbon's information buttons in a Word session and checks the windows they open.
 * Where a server is involved, a local CorpusServer is started and the pages it serves are checked
 * too. Page fetches a URL as UTF-8. LoggedGlossaryUrl reads the glossary URL back out of the day's
 * log. The last test switches the UI language to English, checks the choice in memory, in
 * SysConfig.ini and in the next session's ribbon, and switches back to Chinese in its finally
 * block.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;

namespace Word.Tests
{
    // The info windows of the ribbon: 查看项目术语, 查看项目质疑, 关于TCloud, 信息发布, 切换语种, 意见反馈.
    [Collection("Word")]
    public class InfoWindowTests
    {
        private static string Page(string url)
        {
            // A WebException is caught and its Message returned instead of failing the test. An
            // HTTP error such as 403 therefore ends up in the text the caller searches.
            try { return new WebClient { Encoding = Encoding.UTF8 }.DownloadString(url); }
            catch (WebException ex) { return ex.Message; }
        }

        // The URL the glossary page logged (Mono's WebBrowser keeps none; the log masks the session).
        private static string LoggedGlossaryUrl()
        {
            // The day's log file is named by the date in yyyyMMdd form.
            string log = PubFunction.WorkPath() + "Log/LogInfo/" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            // The file is opened with FileShare.ReadWrite so it can be read while the add-in may
            // still be writing to it. The last line holding the glossary-URL marker is taken, and
            // its text after the full-width colon, trimmed, is the URL.
            using (StreamReader r = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return r.ReadToEnd().Split('\n').Last(l => l.Contains("查看项目术语Url：")).Split('：')[1].Trim();
        }

        [Fact]
        public void ProjectTermsShowTheGlossaryPageOfTheConnectedTask()
        {
            using (CorpusServer server = new CorpusServer())
            {
                HostSession s = Ui.StartTCloud("Press the power button.");
                // Before a connection is made, the button only shows the standard-edition message.
                // Single requires that exactly one message is shown.
                Assert.Contains("您现在使用的是标准版，此功能不可用。如果需要使用此功能，请购买专业版。", Ui.Answer(() => s.Click("btn_Viewprojectterm")).Single());
                Ui.Connect(s, "test", "test");
                s.Click("btn_Viewprojectterm");
                Viewprojectterm page = Application.OpenForms.OfType<Viewprojectterm>().Single();
                Assert.True(page.Visible);
                string url = LoggedGlossaryUrl();
                // The session id appears in the log as ***, and the temp parameter at the end
                // varies, so only the URL's prefix is compared.
                Assert.StartsWith(server.Url + "/?do=glossary_pagelist&pid=ProjectID_test_1033_2052&tid=1001&sess=***&temp=", url);
                // Putting the real session id back returns the page with the glossary row. The
                // next line shows that an empty session id gets a 403 from the server.
                Assert.Contains("<td>device</td><td>设备</td>", Page(url.Replace("sess=***", "sess=" + SysConfig.Instance.WTMsessID)));
                Assert.Contains("403", Page(url.Replace("sess=***", "sess=")));
                // The glossary page is closed by hand because it is a separate open form that
                // closing the session does not touch here.
                page.Close();
                Ui.Close(s);
            }
        }

        [Fact]
        public void ProjectQueriesAnswerThatTheStandardEditionHasNone()
        {
            using (new CorpusServer())
            {
                HostSession s = Ui.StartTCloud("Some text.");
                Assert.Contains("您现在使用的是标准版，此功能不可用。如果需要使用此功能，请购买专业版。", Ui.Answer(() => s.Click("btn_ViewProjectQuestion")).Single());
                Ui.Close(s);
            }
        }

        [Fact]
        public void AboutShowsTheVersionAndHidesOnTheNextClick()
        {
            HostSession s = WordSessions.Start("Some text.");
            // The About button toggles one shared instance: the first click shows it and the
            // second click hides it.
            Assert.True(s.Click("btn_About"));
            Assert.True(AboutFormSimplified.Instance.Visible);
            Assert.Contains("版本：" + SysConfig.Instance.CurrVer, Ui.Texts(AboutFormSimplified.Instance));
            s.Click("btn_About");
            Assert.False(AboutFormSimplified.Instance.Visible);
            Ui.Close(s);
        }

        [Fact]
        public void ReleaseInfoAndFeedbackShowTheServersPagesFeedbackHidesOnTheNextClick()
        {
            using (CorpusServer server = new CorpusServer())
            {
                HostSession s = WordSessions.Start("Some text.");
                Assert.True(s.Click("btn_ReleaseInfo"));
                Assert.True(FormInfomation.Instance.Visible);
                Assert.Contains("TCloud 信息发布", Page(SysConfig.Instance.ShowInfoUrl));
                Assert.True(s.Click("btn_FeedBack"));
                Assert.True(FrmFeedBack.Instance.Visible);
                Assert.Contains("<form method='post'>", Page(SysConfig.Instance.FeedBackUrl));
                s.Click("btn_FeedBack");
                Assert.False(FrmFeedBack.Instance.Visible);
                // The release-info window is hidden directly, since only the feedback window is
                // checked for hiding on a second click.
                FormInfomation.Instance.Hide();
                Ui.Close(s);
            }
        }

        [Fact]
        public void SwitchingToEnglishTranslatesTheDialogsAndTheNextRibbon()
        {
            HostSession s = WordSessions.Start("Some text.");
            try
            {
                // The callback answers the language dialog by setting its combo box to 1033
                // (English).
                Ui.Answer(() => s.Click("btn_ChangeLang"), f => Ui.Find<ComboBox>(f).SelectedValue = "1033");
                Assert.Equal(1033, MultiLanSwitchMana.LanID);
                // The choice is also written to the Languagelocalization section of SysConfig.ini,
                // so it outlasts this session.
                Assert.Equal("1033", new Valdavia.Framework.Utility.IniFile(PubFunction.WorkPath() + "SysConfig.ini").IniReadValue("Languagelocalization", "LanguagelocalizationID"));
                // A form built after the switch takes its texts from the new language, so its
                // first text reads Properties.
                Assert.StartsWith("Properties|", Ui.Texts(new FormSetOption()));
                Ui.Close(s);
                // A fresh session is started so that the ribbon built at start-up can be checked
                // for the English label.
                s = WordSessions.Start("Some text.");
                Assert.Equal("Start TCloud", s.Label(s.CustomUI.Descendants().Single(e => (string)e.Attribute("id") == "btn_TransAssistant")));
            }
            finally
            {
                // Switching back to 2052 (Chinese) in finally keeps later tests on Chinese even if
                // an assertion fails. It acts on whichever session s holds at that moment.
                Ui.Answer(() => s.Click("btn_ChangeLang"), f => Ui.Find<ComboBox>(f).SelectedValue = "2052");
                Ui.Close(s);
            }
            // These checks run after the session is closed, proving that the static language state
            // returned to 2052 and that the text lookup gives back the Chinese text unchanged.
            Assert.Equal(2052, MultiLanSwitchMana.LanID);
            Assert.Equal("启动TCloud", MultiLanSwitchMana.GetALanguageText("启动TCloud"));
        }
    }
}
