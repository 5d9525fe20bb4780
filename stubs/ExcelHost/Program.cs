// Stand-in for starting Excel 2003 with its add-in: mono ExcelHost.exe [workbook] [--addin <path>].
// The add-in (default: Valdavia.VstoAddIn.Excel.dll beside ExcelHost.exe) is loaded first, then the
// workbook is opened (a new one when none is named; a .txt becomes a one-sheet workbook).
using System;
using System.IO;
using System.Windows.Forms;

namespace ExcelHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            string book = null, addIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Valdavia.VstoAddIn.Excel.dll");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--addin" && i + 1 < args.Length) addIn = args[++i];
                else book = args[i];
            }
            Application.EnableVisualStyles();
            ExcelHostSession session = new ExcelHostSession();
            HostForm form = new HostForm(session);
            form.Shown += (s, e) =>
            {
                if (File.Exists(addIn)) HostForm.Try(() => session.LoadAddIn(addIn));
                else Console.Error.WriteLine("ExcelHost: no add-in at " + addIn);
                HostForm.Try(() => session.Open(book));
            };
            Application.Run(form);
        }
    }
}
