using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ExcelHost;
using Valdavia.VstoAddIn.Vsto;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelTests
{
    // Tests that drive the add-in share its static state (Globals.ThisAddIn, SysConfig.Instance, the command bar,
    // the work folder's SysConfig.ini) and run one at a time.
    [CollectionDefinition("Excel", DisableParallelization = true)]
    public class ExcelCollection { }

    // The stand-in Excel with the add-in, started once for the test process (a VSTO add-in's Globals.ThisAddIn is set
    // once per AppDomain), on a thread of its own that runs the message loop, as Excel's UI thread does. Tests run
    // their steps on that thread through Ui.
    internal static class Xl
    {
        private static Form _ui;
        private static ExcelHostSession _session;

        private static readonly string Books = Path.Combine(Path.GetTempPath(), "xltest");

        static Xl()
        {
            if (Directory.Exists(Books)) Directory.Delete(Books, true);
        }

        public static ExcelHostSession Session
        {
            get
            {
                if (_ui == null) Start();
                return _session;
            }
        }

        /// <summary>Starts Excel with the add-in (it opens a new workbook, closed here, so each test opens its own).</summary>
        private static void Start()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread t = new Thread(() =>
            {
                _ui = new Form();
                IntPtr h = _ui.Handle;
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            ready.WaitOne();
            _session = Ui(() => ExcelHostSession.Start(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Valdavia.VstoAddIn.Excel.dll")));
            Ui(() => _session.Application.ActiveWorkbook.Close());
        }

        public static ThisAddIn AddIn { get { return (ThisAddIn)Session.AddIn; } }
        public static Excel.Application App { get { return Session.Application; } }

        public static T Ui<T>(Func<T> f)
        {
            T r = default(T);
            Exception err = null;
            if (_ui == null) Start();
            _ui.Invoke((MethodInvoker)(() =>
            {
                try { r = f(); }
                catch (Exception e) { err = e; }
            }));
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
            return r;
        }

        public static void Ui(Action a)
        {
            Ui(() => { a(); return 0; });
        }

        /// <summary>A workbook file in a new folder: one sheet per argument, rows split by '\n', cells by '\t'.</summary>
        public static string NewBook(params string[] sheets)
        {
            string dir = Path.Combine(Books, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "book.xls");
            Excel.Workbook wb = new Excel.Application().Workbooks.Add();
            for (int i = 0; i < sheets.Length; i++)
            {
                Excel.Worksheet ws = (Excel.Worksheet)wb.Sheets[i + 1];
                string[] rows = sheets[i].Split('\n');
                for (int r = 0; r < rows.Length; r++)
                {
                    string[] cells = rows[r].Split('\t');
                    for (int c = 0; c < cells.Length; c++) ws.Cells[r + 1, c + 1] = cells[c];
                }
            }
            while (wb.Sheets.Count > sheets.Length) ((Excel.Worksheet)wb.Sheets[wb.Sheets.Count]).Delete();
            wb.SaveCopyAs(file);
            return file;
        }

        public static Excel.Workbook Open(string file)
        {
            return Ui(() => Session.Open(file));
        }

        /// <summary>Stops the assistant where it runs and closes every workbook without the save prompt.</summary>
        public static void CloseAll()
        {
            Ui(() =>
            {
                foreach (Excel.Workbook wb in App.Workbooks)
                {
                    wb.Activate();
                    if (AddIn.DocumentConfig.IsUseLeftPnl == 1) Session.Click("翻译助理");
                    wb.Saved = true;
                    wb.Close();
                }
            });
        }

        public static List<Excel.Worksheet> Sheets(Excel.Workbook wb)
        {
            return wb.Sheets.Cast<Excel.Worksheet>().ToList();
        }

        public static string Prop(Excel.Worksheet ws, string name)
        {
            Excel.CustomProperty p = ws.CustomProperties.Cast<Excel.CustomProperty>().FirstOrDefault(c => c.Name == name);
            return p == null ? null : Convert.ToString(p.Value);
        }

        /// <summary>Runs act on the UI thread while each modal dialog it opens is answered by press (posted, so that a
        /// dialog opened by the answer is answered too). A dialog that press cannot answer is closed and the error thrown.</summary>
        public static void Answer(Action act, Func<Form, Button> press, Action<Form> seen = null)
        {
            Exception err = null;
            Ui(() =>
            {
                HashSet<Form> answered = new HashSet<Form>();
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += delegate
                    {
                        Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                        if (dialog == null) return;
                        answered.Add(dialog);
                        dialog.BeginInvoke((MethodInvoker)(() =>
                        {
                            try
                            {
                                Button button = press(dialog);
                                if (!button.CanSelect)
                                {
                                    answered.Remove(dialog); // a dialog opened over it is answered first
                                    return;
                                }
                                if (seen != null) seen(dialog);
                                button.PerformClick();
                            }
                            catch (Exception e)
                            {
                                err = err ?? e;
                                dialog.Close();
                            }
                        }));
                    };
                    timer.Start();
                    act();
                }
            });
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
        }

        public static Func<Form, Button> Named(string name)
        {
            return f => Find<Button>(f, b => b.Name == name).Single();
        }

        public static Func<Form, Button> Labelled(string text)
        {
            return f => Find<Button>(f, b => b.Text.Replace("&", "") == text).First();
        }

        public static IEnumerable<T> Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                T t = c as T;
                if (t != null && match(t)) yield return t;
                foreach (T d in Find(c, match)) yield return d;
            }
        }
    }
}
