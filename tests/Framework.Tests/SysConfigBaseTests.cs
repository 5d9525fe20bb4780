/*
 * Checks that a SysConfigBase subclass loads the shipped SysConfig.ini with its language and
 * industry lists. It also checks that setters write through to the file and survive a reload, and
 * how a bad value and a missing file are reported. The constructor keeps the file's bytes and
 * Dispose writes them back; xUnit builds a new instance for each test, so each test may rewrite or
 * delete the file. Dialogs.Answer clicks btnConfirm on each error dialog that a constructor or
 * setter shows, handing it to the test first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.AddInBase;
using Xunit;

namespace Framework.Tests
{
    // SysConfigBase reads PubFunction.WorkPath() + "SysConfig.ini" (here the shipped file laid out beside the tests,
    // put back after each test), SupportLan.ini and HangYe.ini when an add-in's SysConfig is built.
    [Collection("Dialogs")]
    public class SysConfigBaseTests : IDisposable
    {
        // The add-ins' SysConfig: a subclass that reads its own keys from the same open file last.
        private class Config : SysConfigBase
        {
            public string OwnKey;

            protected override void LoadMySysConfig(IniFile file)
            {
                OwnKey = file.IniReadValue("SysInfo", "systemVer");
            }
        }

        private readonly string iniPath = PubFunction.WorkPath() + "SysConfig.ini";
        private readonly byte[] shipped;

        /// <summary>
        /// Raw bytes are kept so that the restore gives back the file byte for byte, encoding
        /// included.
        /// </summary>
        public SysConfigBaseTests() { shipped = File.ReadAllBytes(iniPath); }

        public void Dispose() { File.WriteAllBytes(iniPath, shipped); }

        [Fact]
        public void LoadsTheShippedFileAndSettersWriteBack()
        {
            Config config = new Config();
            Assert.False(config.IsInitError);
            Assert.Equal("127.0.0.1:18080", config.MiniWtmHost);
            Assert.Equal(600, config.FormInfoWidth);
            Assert.Equal(30, config.MaxResult);
            Assert.False(config.IsAutoSearch);
            Assert.Equal(0, config.XMSourceLanguageID);
            Assert.Equal("me", config.UserName);
            Assert.Equal("TCloud", config.OwnKey);
            Assert.Equal("English", config.GetLanTextFromID("1033"));
            Assert.Equal("计算机", config.HangYeDict["4"]);

            config.UserName = "tester";
            config.IsAutoSearch = true;
            config.MachineTranslation = (int)MachineTranslationType.Youdao;
            config.XMTargetLanguageID = 2052;
            IniFile ini = new IniFile(iniPath);
            Assert.Equal("tester", ini.IniReadValue("SysInfo", "UserName"));
            Assert.Equal("True", ini.IniReadValue("TranslationEngine", "IsAutoSearch"));
            // E7User is checked after a direct write to the file, so this assertion holds only if
            // its getter reads the file at call time rather than a value loaded at construction.
            ini.IniWriteValue("E7login", "user", "e7user");
            Assert.Equal("e7user", config.E7User);
            // Passwords are kept encrypted in the file and read back as typed.
            config.StandAlonePassword = "pass word";
            config.E7Password = "e7 pass";
            Assert.DoesNotContain("pass", ini.IniReadValue("StandAloneDBVisit", "StandAlonePassword") + ini.IniReadValue("E7login", "pwd"));
            Assert.Equal("e7 pass", config.E7Password);

            Config reloaded = new Config();
            Assert.False(reloaded.IsInitError);
            Assert.Equal("tester", reloaded.UserName);
            Assert.True(reloaded.IsAutoSearch);
            // The reload reads the file again; 3 is the int that the Youdao setter stored.
            Assert.Equal(3, reloaded.MachineTranslation);
            Assert.Equal(2052, reloaded.XMTargetLanguageID);
            Assert.Equal("pass word", reloaded.StandAlonePassword);
        }

        [Fact]
        public void ANonNumericValueIsAnInitErrorAndAMissingFileOnlyAMessage()
        {
            // Only MaxResult turns non-numeric. The assertions below expect loading to stop at it:
            // MiniWtmHost, read earlier, is set, HtmlMark keeps its default 0, and the subclass
            // hook is never reached, so OwnKey stays null.
            File.WriteAllText(iniPath, File.ReadAllText(iniPath).Replace("MaxResult=30", "MaxResult=thirty"));
            Form shown = null;
            Config config = Dialogs.Answer(() => new Config(), Dialogs.Named("btnConfirm"), f => shown = f);
            Assert.True(config.IsInitError);
            Assert.Equal("TCloud初始化失败,请重新安装修复此问题.", Dialogs.Text(shown, "txtDetailMsg"));
            Assert.Equal("127.0.0.1:18080", config.MiniWtmHost);
            Assert.Equal(0, config.HtmlMark);
            Assert.Null(config.OwnKey);

            File.Delete(iniPath);
            config = Dialogs.Answer(() => new Config(), Dialogs.Named("btnConfirm"), f => shown = f);
            Assert.False(config.IsInitError);
            Assert.Equal("文件 SysConfig.ini 没有找到！", Dialogs.Text(shown, "txtDetailMsg"));
            Assert.Equal("错误消息", shown.Text);
            // With the file gone the setter's write fails and shows a dialog, yet the new value is
            // still returned from memory.
            Dialogs.Answer(() => config.UserName = "tester", Dialogs.Named("btnConfirm"), f => shown = f);
            Assert.Equal("UserName 写入配置文件 SysConfig.ini 失败!", Dialogs.Text(shown, "txtDetailMsg"));
            Assert.Equal("tester", config.UserName);
        }
    }
}
