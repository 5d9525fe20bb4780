/*
 * Tests that ribbon buttons start their program from the work folder with the expected command
 * line, and that PubFunction.KillExe ends every running process of a name.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Word.Tests
{
    // 翻译任务, 用户库管理, 检查更新: the ribbon starts the program of the work folder with its arguments; PubFunction.KillExe,
    // which closing a document runs, ends every program of the name.
    [Collection("Word")]
    public class ProgramJobsTests
    {
        /// <summary>
        /// Each row gives the button, the program's name, and the tail of its command line, where
        /// {0} stands for the work path.
        /// </summary>
        [Theory]
        [InlineData("btn_ELPAssistant", "proTQ", "proTQ.exe \"\"")]
        [InlineData("btn_CAM", "CAM", "CAM.EXE \"{0}SyncParamFile.ini\"")]
        [InlineData("btn_CheckUpdates", "TcatUpdate", "TcatUpdate.exe \"Word2007\"")]
        public void TheRibbonStartsTheProgramWithItsArguments(string button, string program, string started)
        {
            WordHost.HostSession s = WordSessions.Start("Some text.");
            Programs.Clear();
            Assert.True(s.Click(button));
            // CAM's executable is named CAM.EXE in upper case, so its name is chosen separately
            // from the others.
            Assert.EndsWith(string.Format(started, Valdavia.Framework.Business.PubFunction.WorkPath()), Programs.WaitFor(program == "CAM" ? "CAM.EXE" : program + ".exe"));
            Programs.Kill(program);
            Ui.Close(s);
        }

        [Fact]
        public void KillExeEndsEveryProcessOfTheName()
        {
            // A copy of /bin/sleep under a random eight-letter name gives processes that no other
            // program shares a name with.
            string name = "kill" + Guid.NewGuid().ToString("N").Substring(0, 8), exe = Path.Combine(Path.GetTempPath(), name);
            File.Copy("/bin/sleep", exe);
            Process[] running = { Process.Start(exe, "60"), Process.Start(exe, "60") };
            // Waits up to 100 × 50 ms = 5 s for both copies to show up under the name before
            // killing.
            for (int i = 0; i < 100 && Process.GetProcessesByName(name).Length < 2; i++) System.Threading.Thread.Sleep(50);
            Valdavia.Framework.Business.PubFunction.KillExe(name);
            Assert.All(running, p => Assert.True(p.WaitForExit(5000)));
            File.Delete(exe);
        }
    }
}
