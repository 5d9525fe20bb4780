// Stand-in for the programs that the add-ins start from the work folder (SyncEngineTPM.exe, NewSyncEngine.exe,
// CAM.EXE, proTQ.exe, TcatUpdate.exe, ImportCorpus.exe), which cannot be had: it appends
// "<time> <file> <arguments>" to WorkTemp/started.log beside it and shows which program it stands in for.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

static class StandIn
{
    [STAThread]
    static void Main(string[] args)
    {
        string file = Path.GetFileName(Application.ExecutablePath);
        string argText = string.Join(" ", args.Select(a => "\"" + a + "\""));
        string log = Path.Combine(Application.StartupPath, "WorkTemp");
        Directory.CreateDirectory(log);
        File.AppendAllText(Path.Combine(log, "started.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + file + " " + argText + Environment.NewLine);
        Form form = new Form { Text = file, Width = 480, Height = 160 };
        form.Controls.Add(new Label { Dock = DockStyle.Fill, Text = "替身程序（stand-in）：" + file + "\r\n参数：" + argText });
        Application.Run(form);
    }
}
