/*
 * Checks the hot keys in a live Word session. Each test starts a session with TCloud running,
 * sends Ctrl+Shift shortcuts, and then checks either the ribbon and pane state or which helper
 * programs were started. The finally blocks kill any program the shortcuts may have started and
 * end the session, even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Valdavia.Framework.Business;
using WordHost;
using Xunit;

namespace Word.Tests
{
    // Hot keys: while TCloud runs, a shortcut of [FunctionShortcuts] runs its ribbon command (NewHotKey → the
    // dispatcher); in a document without TCloud only the commands that need no TCloud run.
    [Collection("Word")]
    public class HotKeyTests
    {
        [Fact]
        public void TheShortcutOfStartTCloudStopsIt()
        {
            HostSession s = TCloudSessions.Start("Text.\r");
            try
            {
                TCloudSessions.StartTCloud(s);
                // Once TCloud runs, Ctrl+Shift+A works as a toggle and stops it again. Afterwards
                // the start button is no longer pressed and the first pane is hidden.
                TCloudSessions.CtrlShift('a');
                Assert.False(s.IsPressed("btn_TransAssistant"));
                Assert.False(s.Panes[0].Visible);
            }
            finally
            {
                TCloudSessions.End(s);
            }
        }

        [Fact]
        public void InADocumentWithoutTCloudOnlyTheCommandsThatNeedNoTCloudRun()
        {
            HostSession s = TCloudSessions.Start("Text.\r");
            string log = Path.Combine(WordSessions.Folder, "WorkTemp", "started.log");
            try
            {
                TCloudSessions.StartTCloud(s);
                string other = Path.Combine(Path.GetTempPath(), "word-test-" + Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllText(other, "Other.\r");
                // Opening a second file makes it the active document, and TCloud has not been
                // started on it. The shortcuts below act on this document.
                s.Open(other);
                // Deleting the log first means that, if the log exists later, it was written by
                // one of these two shortcuts and not by an earlier test.
                File.Delete(log);
                TCloudSessions.CtrlShift('m');
                TCloudSessions.CtrlShift('k');
                // Polls up to 100 times with a 100 ms sleep, about ten seconds, for the log to
                // appear.
                for (int i = 0; i < 100 && !File.Exists(log); i++)
                    Thread.Sleep(100);
                // Each log line's third space-separated field is taken as the program name.
                // Exactly one line, naming proTQ.exe, is expected.
                Assert.Equal(new[] { "proTQ.exe" }, File.ReadAllLines(log).Select(l => l.Split(' ')[2]));
                // The extra half second gives a late start of MiteRia.exe time to show up before
                // the test asserts that it is not running.
                Thread.Sleep(500);
                Assert.Null(TCloudSessions.Running("MiteRia.exe"));
            }
            finally
            {
                PubFunction.KillExe("proTQ");
                PubFunction.KillExe("MiteRia");
                TCloudSessions.End(s);
            }
        }
    }
}
