using Xunit;

namespace Word.Tests
{
    // 翻译任务, 用户库管理, 检查更新: the ribbon starts the program of the work folder with its arguments.
    [Collection("Word")]
    public class ProgramJobsTests
    {
        [Theory]
        [InlineData("btn_ELPAssistant", "proTQ", "proTQ.exe \"\"")]
        [InlineData("btn_CAM", "CAM", "CAM.EXE \"{0}SyncParamFile.ini\"")]
        [InlineData("btn_CheckUpdates", "TcatUpdate", "TcatUpdate.exe \"Word2007\"")]
        public void TheRibbonStartsTheProgramWithItsArguments(string button, string program, string started)
        {
            WordHost.HostSession s = WordSessions.Start("Some text.");
            Programs.Clear();
            Assert.True(s.Click(button));
            Assert.EndsWith(string.Format(started, Valdavia.Framework.Business.PubFunction.WorkPath()), Programs.WaitFor(program == "CAM" ? "CAM.EXE" : program + ".exe"));
            Programs.Kill(program);
            Ui.Close(s);
        }
    }
}
