using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace MiteRia.Tests
{
    // MiteRia's main form started with the five arguments the add-ins pass, on a backup file in
    // WorkTemp\backupfile. MainSysConfig.ini and SupportLan.ini live in Application.StartupPath (under
    // xunit that is the runner's folder); whatever stood there is put back afterwards.
    public class FrmMainTests : IDisposable
    {
        private readonly string work = Path.Combine(Path.GetTempPath(), "MiteRiaTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Dispose puts the current directory back, so starting the form cannot leave it changed
        /// for later tests.
        /// </summary>
        private readonly string cwd = Environment.CurrentDirectory;
        private readonly string iniPath = Path.Combine(Application.StartupPath, "MainSysConfig.ini");
        private readonly string lanPath = Path.Combine(Application.StartupPath, "SupportLan.ini");
        private readonly byte[] iniSaved, lanSaved;

        public FrmMainTests()
        {
            Directory.CreateDirectory(Path.Combine(work, "WorkTemp", "backupfile"));
            iniSaved = File.Exists(iniPath) ? File.ReadAllBytes(iniPath) : null;
            lanSaved = File.Exists(lanPath) ? File.ReadAllBytes(lanPath) : null;
            // Each test starts without MainSysConfig.ini: the first writes its own, the second
            // checks that the form creates one.
            File.Delete(iniPath);
            // One name=LanID pair per line.
            File.WriteAllText(lanPath, "简体中文=2052\r\n英语=1033\r\n");
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = cwd;
            Restore(iniPath, iniSaved);
            Restore(lanPath, lanSaved);
            Directory.Delete(work, true);
        }

        private static void Restore(string path, byte[] saved)
        {
            // A null snapshot means the file did not exist before, so it is deleted rather than
            // written.
            if (saved == null) File.Delete(path); else File.WriteAllBytes(path, saved);
        }

        private FrmMain Start(string text)
        {
            string backup = Path.Combine(work, "WorkTemp", "backupfile", Guid.NewGuid() + ".txt");
            // Written as GB2312, the encoding the first test names in fileType.
            File.WriteAllText(backup, text, Encoding.GetEncoding("GB2312"));
            // The backup must sit under work\WorkTemp\backupfile, and work is passed as the fifth
            // argument.
            FrmMain form = new FrmMain(new[] { "2052", "1033", backup.Replace('/', '\\'), "1033", work });
            form.Show();
            return form;
        }

        private static RichTextBox Pane(Form form, string name)
        {
            return (RichTextBox)form.Controls.Find(name, true)[0];
        }

        private static string Look(RichTextBox rtb, int index)
        {
            rtb.Select(index, 1);
            // One string holding font name, size, style and ARGB colour, so a mismatch shows all
            // four at once.
            return rtb.SelectionFont.Name + " " + rtb.SelectionFont.Size + " " + rtb.SelectionFont.Style + " " + rtb.SelectionColor.ToArgb();
        }

        private static string Look(Font font, Color color)
        {
            return font.Name + " " + font.Size + " " + font.Style + " " + color.ToArgb();
        }

        [Fact]
        public void ShowsEachSentenceWithItsTranslationInMainSysConfigFontsAndColours()
        {
            File.WriteAllText(iniPath, "[MainSysConfig]\r\nShowFont=DejaVu Serif;14;Italic\r\nSrcShowColor=-16776961\r\nTarShowColor=-16744448\r\n"
                + "SrcTextBgColor=-256\r\nTarTextBgColor=-3308225\r\nControlBgColor=-7876885\r\nControlSrcFontColor=-23296\r\nControlTarFontColor=-8388480\r\n"
                + "SelectFont=DejaVu Sans;12;Bold, Underline\r\nSelectColor=-65536\r\nfileType=GB2312\r\nRowNumForOne=2\r\nMtType=2\r\nLanID=2052\r\n");
            using (FrmMain form = Start("你好世界。这是一个新文件。\r\n\r\n今天天气很好！\r\n"))
            {
                RichTextBox src = Pane(form, "rtbSrc"), tar = Pane(form, "rtbTar");
                // Each sentence becomes its own numbered line; the blank input line yields none.
                Assert.Equal(new[] { "[1] 你好世界。", "[2] 这是一个新文件。", "[3] 今天天气很好！" }, src.Lines);
                Assert.Equal(new[] { "[1] hello world.", "[2] this is a new file.", "[3] today weather very good!" }, tar.Lines);
                Assert.Equal(Color.FromArgb(-7876885), form.BackColor);
                Assert.Equal(Color.FromArgb(-256), src.BackColor);
                Assert.Equal(Color.FromArgb(-3308225), tar.BackColor);
                Font showFont = new Font("DejaVu Serif", 14, FontStyle.Italic), selectFont = new Font("DejaVu Sans", 12, FontStyle.Bold | FontStyle.Underline);
                Assert.Equal(Look(showFont, Color.FromArgb(-23296)), Look(src, 0));
                Assert.Equal(Look(showFont, Color.FromArgb(-8388480)), Look(tar, 0));
                // RichTextBox lines end in a single "\n". Index 0 is "[" in the control colours,
                // index 4 is the first character of the selected sentence after "[1] ", and
                // Lines[0].Length + 5 skips "\n" and "[2] " to reach sentence two in ShowFont.
                Assert.Equal(Look(selectFont, Color.Red), Look(src, 4));
                Assert.Equal(Look(selectFont, Color.Red), Look(tar, 4));
                Assert.Equal(Look(showFont, Color.FromArgb(-16776961)), Look(src, src.Lines[0].Length + 5));
                Assert.Equal(Look(showFont, Color.FromArgb(-16744448)), Look(tar, tar.Lines[0].Length + 5));
            }
        }

        [Fact]
        public void MissingMainSysConfigIsCreatedAndTheDefaultsApply()
        {
            using (FrmMain form = Start("你好世界。\r\n"))
            {
                Assert.True(File.Exists(iniPath));
                RichTextBox src = Pane(form, "rtbSrc");
                Assert.Equal(new[] { "[1] 你好世界。" }, src.Lines);
                Assert.Equal(new[] { "[1] hello world." }, Pane(form, "rtbTar").Lines);
                // With no ini the defaults apply: this background, 宋体 10, and bold red for the
                // selected sentence.
                Assert.Equal(Color.FromArgb(248, 248, 234), src.BackColor);
                Assert.Equal(Look(new Font("宋体", 10), Color.FromArgb(96, 0, 96)), Look(src, 0));
                Assert.Equal(Look(new Font("宋体", 10, FontStyle.Bold), Color.Red), Look(src, 4));
            }
        }
    }
}
