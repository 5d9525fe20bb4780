using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Valdavia.VstoAddIn.Vsto;
using Xunit;

namespace ExcelTests
{
    // 辅助翻译 with the corpus server: connected through the options dialog's connect page (AutoMatchWTM=1), with machine
    // translation not chosen (it would replace the server's match, as a local match would), the assisted translation
    // window shows the server's translation of a segment with its match rate and origin 公共库.
    // The server (TCloudServer.exe) runs on a free port with its own data; SysConfig.ini points at it until Dispose.
    [Collection("Excel")]
    public class ServerMatchTests : IDisposable
    {
        private readonly string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SysConfig.ini"), kept;
        private readonly string data = Path.Combine(Path.GetTempPath(), "tcloud-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;

        public ServerMatchTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" -port {1} -data \"{2}\"",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TCloudServer.exe"), port, data)) { UseShellExecute = false });
            for (int i = 0; i < 100 && !Listening(port); i++) Thread.Sleep(100);
            kept = File.ReadAllText(ini);
            File.WriteAllText(ini, Regex.Replace(kept, @"127\.0\.0\.1:\d+", "127.0.0.1:" + port));
            ReloadSysConfig();
        }

        private static bool Listening(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        private static void ReloadSysConfig()
        {
            Xl.Ui(() => typeof(SysConfig).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null));
        }

        public void Dispose()
        {
            Xl.CloseAll();
            File.WriteAllText(ini, kept);
            ReloadSysConfig();
            if (!server.HasExited) server.Kill();
            server.WaitForExit();
            Directory.Delete(data, true);
        }

        // 选项设置 → connect page: user and password, 连接; machine translation unticked; 保存设置. Returns the status label
        // and the message box texts.
        private static string Connect(string user, string password)
        {
            string texts = "";
            Xl.Answer(() => Xl.Session.Click("选项设置"), f => Xl.Labelled(f is FormSetOption ? "保存设置" : "OK")(f), f =>
            {
                if (!(f is FormSetOption))
                {
                    texts += "|" + string.Join("|", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f)));
                    return;
                }
                Xl.Find<TextBox>(f, t => t.Name == "tbStandAloneUser").Single().Text = user;
                Xl.Find<TextBox>(f, t => t.Name == "tbStandAlonePwd").Single().Text = password;
                Xl.Find<Button>(f, b => b.Name == "IbtAloneConnection").Single().PerformClick();
                Xl.Find<CheckBox>(f, c => c.Text == "如果本地与公共语料库没有匹配，显示机器翻译").Single().Checked = false;
                texts = Xl.Find<Label>(f, l => l.Name == "LabAloneStatus").Single().Text + texts;
            });
            return texts;
        }

        [Fact]
        public void ConnectedAssistedTranslationShowsTheServersMatch()
        {
            Xl.Open(Xl.NewBook(AssistedTranslationTests.Words() + "。\n欢迎使用翻译助手。\n123"));
            Xl.Ui(() => Xl.Session.Click("翻译助理"));

            // A wrong password: the login fails and says so.
            Assert.StartsWith("语料服务器连接失败！|用户登陆失败！|", Connect("test", "wrong").Replace("|系统提示", ""));
            Assert.False(Xl.Ui(() => SysConfig.Instance.IsConnectedWTM));

            Assert.Equal("语料服务器连接成功！", Connect("test", "test"));
            Assert.True(Xl.Ui(() => SysConfig.Instance.IsUseWTM));

            Xl.Ui(() =>
            {
                Xl.Session.Select("A2");
                Xl.Session.Click("辅助翻译");
            });
            AssistedTranslationTests.Settle();
            Assert.Equal("欢迎使用翻译助手。|Welcome to the translation assistant.|100%|公共库", AssistedTranslationTests.Shown());
        }

        // A segment holding "&", "+" or "#" reaches the server whole, read as the server reads a query.
        [Fact]
        public void SegmentWithAmpersandPlusAndHashReachesTheServerWhole()
        {
            string url = CorporaVisitorByStandAloneForTY.Instance.GetVisitWtmUrl("Tom & Jerry + C#", new DocumentConfig { StandAloneSrvHostUrl = "http://127.0.0.1/" });
            TCloudServer.Req req = new TCloudServer.Req();
            req.Parse(new Uri(url).Query.Substring(1));
            Assert.Equal("Tom & Jerry + C#", req["s"]);
        }
    }
}
