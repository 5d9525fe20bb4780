/*
 * Tests of the add-in connected to a corpus server that a CorpusServer helper runs for each test,
 * whose stored state (tasks, sessions, sentences) the tests read back from JSON files in its data
 * folder. Each test starts TCloud on a small document, connects through the options dialog, and
 * checks both the add-in's SysConfig and what the server stored. The tests cover the task and
 * SyncParamFile.ini written on connect, the sync engine started and stopped, lookups and confirmed
 * pairs going to the server, a refused login, one session surviving a restart of TCloud, the
 * document's match rate acting as a threshold, and an E7 login feeding term lookups.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;

namespace Word.Tests
{
    // The options dialog's connect page and what a connection gives: the server's session, task and corpus for the lookups, sentence_add
    // for confirmed pairs, the sync engine; and the rules beneath (refused login, one session, the match rate sent).
    [Collection("Word")]
    public class CorpusServerTests
    {
        /// <summary>
        /// The first sentence is exactly 44 characters long, so selecting 0 to 44 takes it whole
        /// and nothing of the second sentence.
        /// </summary>
        private const string Text = "Press the power button to start the machine. Second sentence here.";

        /// <summary>
        /// Parses a whole file of the server's data folder as a JSON array; it throws if the file
        /// is missing or does not hold an array.
        /// </summary>
        private static JArray Stored(CorpusServer server, string file)
        {
            return JArray.Parse(File.ReadAllText(Path.Combine(server.Data, file)));
        }

        [Fact]
        public void ConnectWritesTheTaskAndStartsTheSyncEngineDisconnectStopsIt()
        {
            // Only this test passes the AllowStartSync pair to the server, and only this test
            // expects the sync engine to start.
            using (CorpusServer server = new CorpusServer("AllowStartSync=0", "AllowStartSync=1"))
            {
                // The '&', '#' and spaces in the file name check that DocName reaches the stored
                // task exactly as the file name reads.
                string doc = Path.Combine(Path.GetTempPath(), "R&D #2 " + System.Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllText(doc, Text);
                HostSession s = TCloudSessions.Open(doc);
                Ui.Answer(() => s.Click("btn_TransAssistant"));
                // The record of started programs is cleared just before connecting, so WaitFor
                // below can only see a start caused by the connection.
                Programs.Clear();
                Ui.Connect(s, "test", "test");
                Assert.True(SysConfig.Instance.IsConnectedWTM);
                // Single fails unless exactly one task was stored for the connection.
                JObject task = (JObject)Stored(server, "projects.json").Single();
                Assert.Equal(Path.GetFileName(doc), (string)task["DocName"]);
                string ini = File.ReadAllText(Path.Combine(WordSessions.Folder, "SyncParamFile.ini"));
                Assert.Contains("SessionID=" + SysConfig.Instance.WTMsessID, ini);
                Assert.Contains("TaskID=" + task["TaskId"], ini);
                // The ProjectID written to the ini is the same string the server stored as the
                // task's Name.
                Assert.Contains("ProjectID=ProjectID_test_1033_2052", ini);
                Assert.Equal("ProjectID_test_1033_2052", (string)task["Name"]);
                Assert.EndsWith("SyncEngineTPM.exe \"" + PubFunction.WorkPath() + "SyncParamFile.ini\"", Programs.WaitFor("SyncEngineTPM.exe"));
                Assert.True(Programs.Running("SyncEngineTPM"));

                // Connecting with empty credentials and the last argument true disconnects, which
                // must also end the sync engine.
                Ui.Connect(s, "", "", true);
                Assert.False(SysConfig.Instance.IsConnectedWTM);
                Assert.True(Programs.Gone("SyncEngineTPM"));
                Ui.Close(s);
            }
        }

        [Fact]
        public void AWrongPasswordAnswersConnectionFailed()
        {
            using (CorpusServer server = new CorpusServer())
            {
                HostSession s = Ui.StartTCloud(Text);
                // A refused login shows both the login message and the connection message, leaves
                // the session ID empty and stores no session on the server.
                string texts = string.Join("\n", Ui.Connect(s, "test", "wrong"));
                Assert.Contains("用户登陆失败！", texts);
                Assert.Contains("语料服务器连接失败！", texts);
                Assert.False(SysConfig.Instance.IsConnectedWTM);
                Assert.Equal("", SysConfig.Instance.WTMsessID);
                Assert.Empty(Stored(server, "sessions.json"));
                Ui.Close(s);
            }
        }

        [Fact]
        public void ConnectedLookupsUseTheServerAndConfirmedPairsAreSentToIt()
        {
            using (CorpusServer server = new CorpusServer())
            {
                HostSession s = Ui.StartTCloud(Text);
                Ui.Connect(s, "test", "test");
                s.Click("btn_BeginTran");
                s.Select(0, 44);
                // Waits 1.5 s so the floating window can fetch the server's translation of the
                // selected sentence.
                Ui.Pump(1500);
                FrmPicWords w = FrmPicWords.Instance;
                Assert.Equal("按下电源按钮启动设备。", w.TarTextBox.Text);
                Assert.Equal(TUseTranslate.utgWTM, w.Record.MatchType);
                // The meaning list of "power button" has to show the server's public-library term,
                // so the term lookup also went to the server.
                TranslateHtmlMark meanings = new TranslateHtmlMark { Sentence = "power button", CurrentConfig = w.DocConfig };
                meanings.InitHtml();
                Assert.Contains("电源按钮</span></li><li class='PL17 targetGray'>来源:公共库", meanings.Html);

                // picHide_Click is private, so it is called by reflection; it confirms the pair,
                // which then has to reach the server's sentences.json under the logged-in user.
                typeof(FrmPicWords).GetMethod("picHide_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(w, new object[] { null, System.EventArgs.Empty });
                Ui.Pump(1500);
                JToken added = Stored(server, "sentences.json").Single(x => (string)x["Source"] == "Press the power button to start the machine.");
                Assert.Equal("按下电源按钮启动设备。", (string)added["Target"]);
                Assert.Equal("test", (string)added["User"]);
                Ui.Close(s);
            }
        }

        [Fact]
        public void AReplyWithSentencesAndNoTermListStillGivesTheSentences()
        {
            // Binding to port 0 gets a free port from the system; the probe is stopped again so
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using (HttpListener http = new HttpListener())
            {
                http.Prefixes.Add(url);
                http.Start();
                // Answers only the first request, with a reply that has match_sentence but no
                // term-list key; GetNetTranslate must still return true and fill the sentences.
                http.BeginGetContext(r =>
                {
                    HttpListenerResponse reply = http.EndGetContext(r).Response;
                    byte[] json = Encoding.UTF8.GetBytes("{\"result\":true,\"match_sentence\":[{\"Source\":\"a\",\"Target\":\"b\",\"Status\":1}]}");
                    reply.OutputStream.Write(json, 0, json.Length);
                    reply.Close();
                }, null);
                List<MatchSent> sents = new List<MatchSent>();
                List<MatchTerm> terms = new List<MatchTerm>();
                Assert.True(new CorporaVisitor().GetNetTranslate(url + "?do=sentence_match", ref sents, ref terms));
                Assert.Equal("b", sents.Single().Target);
            }
        }

        [Fact]
        public void StartingTCloudAgainKeepsTheSessionOfTheConnection()
        {
            using (CorpusServer server = new CorpusServer())
            {
                HostSession s = Ui.StartTCloud(Text);
                Ui.Connect(s, "test", "test");
                string session = SysConfig.Instance.WTMsessID;
                // Pressing the TCloud button twice more must neither open a second session nor
                // replace the token, and the server still keeps a single one.
                s.Click("btn_TransAssistant");
                s.Click("btn_TransAssistant");
                Assert.Equal(session, SysConfig.Instance.WTMsessID);
                Assert.Equal(session, (string)Stored(server, "sessions.json").Single()["Token"]);
                Assert.Equal(TUseTranslate.utgWTM, Translate.Instance.GetTransLateEx("Press the power button to start the machine.", ((ThisAddIn)s.AddIn).GetWorkConfig()).TarType);
                Ui.Close(s);
            }
        }

        [Fact]
        public void TheMatchRateOfTheDocumentIsTheServersThreshold()
        {
            using (CorpusServer server = new CorpusServer())
            {
                HostSession s = Ui.StartTCloud(Text);
                Ui.Connect(s, "test", "test");
                DocumentConfig config = ((ThisAddIn)s.AddIn).GetWorkConfig();
                config.MatchRate = 95;
                // The server's sentence scores 88: with the threshold at 95 it is rejected, and at
                // 85 it is accepted with its rate of 88 reported.
                Assert.NotEqual(TUseTranslate.utgWTM, Translate.Instance.GetTransLateEx("Press the power button to start the machine.", config).TarType);
                config.MatchRate = 85;
                TTransInfo found = Translate.Instance.GetTransLateEx("Press the power button to start the machine.", config);
                Assert.Equal(TUseTranslate.utgWTM, found.TarType);
                Assert.Equal(88, found.MatchRate);
                Ui.Close(s);
            }
        }

        // 010/E7Login (opened by no code of the add-in): login, or logout when logged in; the message it answers.
        private static string E7(string user, string password)
        {
            E7Login form = new E7Login();
            form.Show();
            Ui.Pump(200);
            Ui.Find<System.Windows.Forms.TextBox>(form, "tbE7User").Text = user;
            Ui.Find<System.Windows.Forms.TextBox>(form, "tbE7Pwd").Text = password;
            // Ui.Answer gathers the texts of the message boxes the login click shows, one per
            // line.
            string texts = string.Join("\n", Ui.Answer(() => Ui.Find<System.Windows.Forms.Button>(form, "BtnLogin").PerformClick()));
            form.Close();
            return texts;
        }

        [Fact]
        public void AnE7LoginGivesTheTermLookupTheE7TermsOfTheUserAndFriends()
        {
            using (CorpusServer server = new CorpusServer())
            {
                HostSession s = Ui.StartTCloud("The software has a safety switch.");
                DocumentConfig config = ((ThisAddIn)s.AddIn).GetWorkConfig();
                // A refused E7 login leaves TokenID empty, and a successful one sets it.
                Assert.Contains("E7登陆失败！", E7("test", "wrong"));
                Assert.Equal("", E7Manage.TokenID);
                Assert.Contains("E7登陆成功！", E7("test", "test"));
                Assert.NotEqual("", E7Manage.TokenID);
                // Only terms with TermFrom other are kept, which are the E7 terms; they must come
                // in the order they occur in the sentence.
                var terms = Translate.Instance.GetTermDistinguishUserAndPublicLib("The software has a safety switch.", null, config).Where(t => t.TermFrom == TermComeFrom.other);
                Assert.Equal(new[] { "software=软件", "safety switch=安全开关" }, terms.Select(t => t.Source + "=" + t.Target));
                // The same credentials a second time log out because the form is already logged
                // in, and TokenID is cleared again.
                Assert.Contains("E7登陆已注销！", E7("test", "test"));
                Assert.Equal("", E7Manage.TokenID);
                Ui.Close(s);
            }
        }
    }
}
