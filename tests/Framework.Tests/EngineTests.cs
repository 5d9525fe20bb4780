using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Valdavia.Framework.Business;
using Xunit;

namespace Framework.Tests
{
    // The engine replacements (stubs/engines) as the add-ins reach them: the framework wrappers load them from
    // PubFunction.WorkPath() with DllLoader, and the callers read the results as 011/Translate.cs does.
    public class EngineTests : IDisposable
    {
        private delegate void TTranslateWord(int aSrcLangID, int aTarLangID, ref object aTxt, ref object result);

        private readonly string dir = Path.Combine(Path.GetTempPath(), "EngineTests" + Guid.NewGuid().ToString("N"));

        public EngineTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        private string WinPath(string name) { return (dir + "/" + name).Replace('/', '\\'); }

        private static void Append(MatchSentence tm, string src, string tar, int srcLan, int tarLan, string tmType)
        {
            MatchSentRec msr = new MatchSentRec();
            msr.ProjectID = tm.CodeBytes("TCAT_Single_Project", 128);
            msr.DocID = tm.CodeBytes("", 256);
            msr.UserID = tm.CodeBytes("tester", 128);
            msr.Src = tm.CodeBytes(src, 4096);
            msr.Tar = tm.CodeBytes(tar, 4096);
            msr.SrcLangID = srcLan;
            msr.TarLangID = tarLan;
            if (tmType != null)
                msr.TMType = tm.CodeBytes(tmType, 32);
            Assert.True(tm.AppendSentence(msr));
        }

        [Fact]
        public void TranslationMemoryMatchesByRateAndFindsSentencesOfAWord()
        {
            MatchSentence tm = new MatchSentence();
            Assert.True(tm.OpenDB(PubFunction.WorkPath() + "sqlite3.dll", WinPath(@"data\wstdb.db3"), WinPath(@"data\wstdb.idx.db3")));
            Assert.True(tm.SetInfo("", "", "", 1033, 2052));
            Append(tm, "The cat sat on the red mat.", "猫坐在红垫子上。", 1033, 2052, null);
            Append(tm, "The dog sat on the red mat.", "狗坐在红垫子上。", 1033, 2052, "prjnew");
            Append(tm, "Every category has a name.", "每个类别都有名称。", 1033, 2052, "prjnew");
            Append(tm, "我们明天去北京。", "We will go to Beijing tomorrow.", 2052, 1033, "prjself");

            Assert.Equal(2, tm.GetMatchSentence("The cat sat on the red mat.", 70, 5));
            MatchSentRec rec = new MatchSentRec();
            tm.GetSentArrByIndexEx(0, ref rec);
            Assert.Equal("猫坐在红垫子上。", StrFunction.UTF8BytesToStr(rec.Tar));
            Assert.Equal(1.0, rec.MatchRate);
            tm.GetSentArrByIndexEx(1, ref rec);
            Assert.Equal("The dog sat on the red mat.", StrFunction.UTF8BytesToStr(rec.Src));
            Assert.Equal(0.875, rec.MatchRate, 6);
            Assert.Equal("prjnew", StrFunction.UTF8BytesToStr(rec.TMType));
            Assert.Equal(1, tm.GetMatchSentence("The cat sat on the red mat.", 90, 5));
            Assert.Equal(1, tm.GetMatchSentence("The cat sat on the red mat.", 70, 1));

            Assert.True(tm.SetInfo("", "", "", 2052, 1033));
            Assert.Equal(1, tm.GetMatchSentence("我们今天去北京。", 80, 5));
            Assert.True(tm.GetSentArrByIndex(0, out rec));
            Assert.Equal("We will go to Beijing tomorrow.", StrFunction.UTF8BytesToStr(rec.Tar));
            Assert.Equal(0.875, rec.MatchRate, 6);
            Assert.Equal(0, tm.GetMatchSentence("我们今天去北京。", 90, 5));

            Assert.True(tm.SetInfo("", "", "", 1033, 2052));
            string ids = "";
            Assert.True(tm.SearchWordInSentence(30, "CAT", ref ids));
            SQLiteHelperCls sqlhelp = new SQLiteHelperCls();
            sqlhelp.connectionString = "Data Source=" + Path.Combine(dir, "data", "wstdb.db3");
            List<string> found = new List<string>();
            using (System.Data.SQLite.SQLiteDataReader reader = sqlhelp.ExecuteReader("select SrcLangID,TarLangID,Src,Tar,AddUserID,AddTime from sentence where LSID in (" + ids + ")"))
            {
                while (reader.Read())
                {
                    found.Add(Encoding.UTF8.GetString((byte[])reader["Src"]) + "|" + reader["AddUserID"] + "|" + reader["SrcLangID"]);
                    Assert.InRange(Convert.ToDouble(reader["AddTime"]), (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds - 600, double.MaxValue);
                }
            }
            Assert.Equal(new[] { "The cat sat on the red mat.|tester|1033" }, found);
        }

        [Fact]
        public void TermBaseFindsWholeTermsAsJsonExportsThemAndSplitsSentences()
        {
            WattUnicode watt = new WattUnicode();
            watt.SetPrjInfo(PubFunction.WorkPath(), WinPath(@"data\wstdb.dat"), 1033, 2052, "P1", "", "", "", "", 0);
            Assert.True(watt.AddTerm("translation memory", "翻译记忆", "3", "TCAT_Single_Project", "tester"));
            Assert.True(watt.AddTerm("cat", "猫", "", "TCAT_Single_Project", "tester"));
            Assert.False(watt.AddTerm("dog", " ", "", "TCAT_Single_Project", "tester"));

            string json = "";
            watt.GetTerms("Every category of the Translation Memory is saved.", ref json);
            LocalTerm localTerm = JsonConvert.DeserializeObject<LocalTerm>(json);
            MatchTerm term = Assert.Single(localTerm.Terms);
            Assert.Equal("translation memory", term.Source);
            Assert.Equal("翻译记忆", term.Target);
            Assert.Equal("3", term.SpecilatyId);
            Assert.Equal("tester", term.Username);
            Assert.False(term.AuditTag);
            watt.GetTerms("No term here.", ref json);
            Assert.Equal("", json);

            string termFile = WinPath(@"WorkTemp\backupfile\terms.txt");
            Assert.True(watt.ExportTerm(1033, 2052, "-1", termFile));
            Assert.Equal(new[] { "cat=猫", "translation memory=翻译记忆" }, File.ReadAllLines(Path.Combine(dir, "WorkTemp", "backupfile", "terms.txt")));
            Assert.True(watt.ExportTerm(1033, 2052, "5", termFile));
            Assert.Equal(new[] { "cat=猫" }, File.ReadAllLines(Path.Combine(dir, "WorkTemp", "backupfile", "terms.txt")));

            string text = "Dr. Smith paid 3.5 dollars. Is it cheap?  Yes!\r好的。我们走吧！\vLast one", positions = "", sentences = "";
            watt.WrapSentencePos(text, ref positions);
            Assert.Equal("1=27\r\n29=12\r\n43=4\r\n48=3\r\n51=5\r\n57=8", positions);
            watt.WrapSentence(text, ref sentences);
            Assert.Equal("Dr. Smith paid 3.5 dollars.\r\nIs it cheap?\r\nYes!\r\n好的。\r\n我们走吧！\r\nLast one", sentences);
            watt.Uninstall();
        }

        [Fact]
        public void WebServiceStandInsTranslateLookUpAndBindOnlyTheirExports()
        {
            Assert.Equal("猫坐在红色的垫子.%%你好Bob",
                MTEngine_Factory.Instance.TranslateBy(MachineTranslationType.Google, 1033, 2052, "The cat sat on the red mat. %% Hello Bob"));
            Assert.Equal("we tomorrow go Beijing", MTEngine_Factory.Instance.TranslateBy(MachineTranslationType.Youdao, 2052, 1033, "我们明天去北京"));

            NetWordMeaning meaning = JsonConvert.DeserializeObject<NetWordMeaning>(
                new NetWord().GetWordJson(NetWord.NetWordType.YouDao, 1033, 2052, "Book"));
            Assert.Equal("YouDao", meaning.Comefrom);
            Assert.Equal(new[] { "n.", "v." }, meaning.WordMean.ConvertAll(m => m.Cixing));
            Assert.Equal(new[] { "书", "书籍" }, meaning.WordMean[0].Meaning);
            Assert.Equal("", new NetWord().GetWordJson(NetWord.NetWordType.iciba, 1033, 2052, "unknownword"));

            NetSentenceExample examples = JsonConvert.DeserializeObject<NetSentenceExample>(
                new NetSentence().GetSentenceJson(NetSentence.NetSentenceType.jukuu, 1033, 2052, "cat"));
            Assert.Equal("jukuu", examples.Comefrom);
            Assert.Equal(new[] { "猫坐在垫子上。", "我非常喜欢我的猫。" }, examples.Examples.ConvertAll(e => e.Tar));

            int google = DllLoader.LoadLibrary(PubFunction.WorkPath() + @"TranslateEngine\Google.dll");
            Assert.NotEqual(0, google);
            Assert.Null(DllLoader.GetAddress(google, "TranslateWord", typeof(TTranslateWord)));
            Assert.Equal(0, DllLoader.LoadLibrary(PubFunction.WorkPath() + @"TranslateEngine\WorldLingo.dll"));
        }

        [Fact]
        public void NetVisitGetsTheBodyOfAUrlWithoutScheme()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                Thread server = new Thread(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes("术语:" + context.Request.RawUrl);
                    context.Response.ContentType = "text/plain; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                server.Start();
                string path = "/api/tcat_terms.php?text=" + PubFunction.GetUrlEncode("机器") + "&srclang=2052&tgtlang=1033";
                string result = "";
                NetVisit.Instance.GetHttpData("127.0.0.1:" + port + path, ref result);
                server.Join();
                Assert.Equal("术语:" + path, result, ignoreCase: true);
            }
        }
    }
}
