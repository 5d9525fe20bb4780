using System;
using System.IO;
using Valdavia.Framework.Utility;
using Xunit;

namespace Framework.Tests
{
    // IniFile through the Windows-API replacement (stubs/winapi), with Windows-style paths as the callers build them.
    public class IniFileTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "IniFileTests" + Guid.NewGuid().ToString("N"));

        public IniFileTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        private string WinPath(string name) { return (dir + "/" + name).Replace('/', '\\'); }

        [Fact]
        public void ReadsSectionsAndKeysCaseInsensitivelyWithDefaults()
        {
            File.WriteAllText(Path.Combine(dir, "SysConfig.ini"), "[Main]\r\n Server = 127.0.0.1 \r\nEmpty=\r\n[Other]\r\nServer=x\r\n");
            IniFile ini = new IniFile(WinPath("SYSCONFIG.INI"));
            Assert.Equal("127.0.0.1", ini.IniReadValue("main", "SERVER"));
            Assert.Equal("x", ini.IniReadValue("OTHER", "server"));
            Assert.Equal("", ini.IniReadValue("Main", "Empty"));
            Assert.Equal("", ini.IniReadValue("Main", "Missing"));
            Assert.Equal("", ini.IniReadValue("Missing", "Server"));
            Assert.Equal("", new IniFile(WinPath("none.ini")).IniReadValue("Main", "Server"));
        }

        [Fact]
        public void WritesBackKeepingTheRestOfTheFile()
        {
            IniFile ini = new IniFile(WinPath("New.ini"));
            ini.IniWriteValue("Lan", "Src", "简体中文");
            ini.IniWriteValue("Lan", "Tar", "English");
            ini.IniWriteValue("User", "Name", "a");
            ini.IniWriteValue("lan", "SRC", "日本語");
            Assert.Equal("[Lan]\r\nSrc=日本語\r\nTar=English\r\n[User]\r\nName=a\r\n", File.ReadAllText(Path.Combine(dir, "New.ini")));
            Assert.Equal("日本語", new IniFile(WinPath("new.INI")).IniReadValue("LAN", "src"));
        }

        [Fact]
        public void LongValuesAreCutToTheBuffer()
        {
            IniFile ini = new IniFile(WinPath("Long.ini"));
            ini.IniWriteValue("S", "K", new string('a', 300));
            Assert.Equal(new string('a', 254), ini.IniReadValue("S", "K"));
        }
    }
}
