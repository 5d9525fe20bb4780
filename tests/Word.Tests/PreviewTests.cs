/*
 * Checks the machine-translation preview and the backup text it works from. The first test clicks
 * the preview button, polls the process list for MiteRia.exe, and compares its arguments and the
 * backup file's bytes with what is expected. The second test stops and restarts TCloud twice: the
 * backup path stays the same while the file exists, and it is replaced, and recorded in the
 * document's .ini, once the file has been deleted.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;

namespace Word.Tests
{
    // 预览机器译文: MiteRia.exe started with the five arguments (languages, the document's backup text, UI language,
    // work folder); the backup is the document's text, kept in the document's options and made again when it is gone.
    [Collection("Word")]
    public class PreviewTests
    {
        [Fact]
        public void PreviewStartsMiteRiaOnTheBackupOfTheDocument()
        {
            HostSession s = TCloudSessions.Start("The quick brown fox.\rIt jumps.\r");
            try
            {
                TCloudSessions.StartTCloud(s);
                DocumentConfig config = ((ThisAddIn)s.AddIn).GetCurrentConfig(s.Document);
                Assert.True(s.Click("btn_PreViewTranslate"));
                string[] args = null;
                // Polls up to 100 times, sleeping 100 ms after each try, until Running returns the
                // process's argument list.
                for (int i = 0; i < 100 && args == null; i++, Thread.Sleep(100))
                    args = TCloudSessions.Running("MiteRia.exe");
                string work = PubFunction.WorkPath();
                // The work path ends in a separator that is cut off, so the last argument is the
                // work folder without it.
                Assert.Equal(new[] { "1033", "2052", config.BackupfilePath, MultiLanSwitchMana.LanID.ToString(), work.Substring(0, work.Length - 1) }, args);
                // The backup is UTF-8 with a byte-order mark, and each paragraph mark \r in the
                // document is written as \r\n.
                Assert.Equal(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes("The quick brown fox.\r\nIt jumps.\r\n")), File.ReadAllBytes(config.BackupfilePath));
            }
            finally
            {
                PubFunction.KillExe("MiteRia");
                TCloudSessions.End(s);
            }
        }

        [Fact]
        public void AGoneBackupIsMadeAgainAtTheNextStartAndKeptInTheOptions()
        {
            HostSession s = TCloudSessions.Start("Text.\r");
            try
            {
                TCloudSessions.StartTCloud(s);
                DocumentConfig config = ((ThisAddIn)s.AddIn).GetCurrentConfig(s.Document);
                string first = config.BackupfilePath;
                // Two clicks stop TCloud and start it again. While the backup file exists, the
                // same path is kept.
                s.Click("btn_TransAssistant");
                s.Click("btn_TransAssistant");
                Assert.Equal(first, config.BackupfilePath);
                File.Delete(first);
                s.Click("btn_TransAssistant");
                s.Click("btn_TransAssistant");
                // After the deletion, the restart makes a new backup under a different path.
                Assert.NotEqual(first, config.BackupfilePath);
                Assert.True(File.Exists(config.BackupfilePath));
                string ini = s.Document.FullName + ".ini";
                // The options file is the document's full name plus .ini, and its key is read with
                // that path as the section name.
                Assert.Equal(config.BackupfilePath, new IniFile(ini).IniReadValue(ini, "BackupfilePath"));
            }
            finally
            {
                TCloudSessions.End(s);
            }
        }
    }
}
