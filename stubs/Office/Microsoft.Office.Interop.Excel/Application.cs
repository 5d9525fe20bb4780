// Stand-in for the Excel 2003 interop Application and Workbooks (Microsoft.Office.Interop.Excel), which
// are not served here: Excel 11.0 holding in-memory workbooks. Opening, activating, selecting, editing
// and closing through these members raise the application events as Excel does, so a host program
// raises them by doing what the user did. Members marked "stand-in hook" are for the host only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlReferenceStyle { xlA1 = 1 }
    public enum XlSheetVisibility { xlSheetHidden = 0, xlSheetVeryHidden = 2, xlSheetVisible = -1 }
    public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143 }
    public enum XlColorIndex { xlColorIndexNone = -4142 }

    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);
    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);
    public delegate void AppEvents_SheetChangeEventHandler(object Sh, Range Target);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);

    public class Application
    {
        private XlWindowState _state = XlWindowState.xlNormal;
        private double _top, _left, _width = 600, _height = 450;
        internal int BookCount;

        public Application()
        {
            Workbooks = new Workbooks(this);
            CommandBars = new CommandBars("Worksheet Menu Bar");
            DisplayAlerts = true;
        }

        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_SheetActivateEventHandler SheetActivate;
        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        public event AppEvents_SheetChangeEventHandler SheetChange;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;

        /// <summary>Stand-in hook: raised after anything in the application's workbooks or window changed.</summary>
        public event EventHandler Changed;

        /// <summary>Stand-in hook: Excel's "save changes?" prompt when an unsaved workbook closes
        /// (true save, false discard, null cancel). Without it changes are discarded.</summary>
        public Func<Workbook, bool?> SavePrompt;

        public string Version { get { return "11.0"; } }
        public Workbooks Workbooks { get; private set; }
        public CommandBars CommandBars { get; private set; }
        public Workbook ActiveWorkbook { get; private set; }
        public bool DisplayAlerts { get; set; }
        public bool Visible { get; set; }
        /// <summary>The main window's handle; the setter is a stand-in hook for the host.</summary>
        public int Hwnd { get; set; }

        public object ActiveSheet { get { return ActiveWorkbook == null ? null : ActiveWorkbook.Active; } }
        public Sheets Sheets { get { return ActiveWorkbook == null ? null : ActiveWorkbook.Sheets; } }

        public object Selection
        {
            get { return ActiveWorkbook == null ? null : ActiveWorkbook.Active.Selection; }
        }

        public Range ActiveCell
        {
            get
            {
                if (ActiveWorkbook == null) return null;
                Range s = ActiveWorkbook.Active.Selection;
                // This stub always gives the top-left cell of the selection, while in Excel the
                // active cell can sit anywhere inside the selection.
                return (Range)s[1, 1];
            }
        }

        public XlWindowState WindowState { get { return _state; } set { _state = value; OnChanged(); } }
        public double Top { get { return _top; } set { _top = value; OnChanged(); } }
        public double Left { get { return _left; } set { _left = value; OnChanged(); } }
        public double Width { get { return _width; } set { _width = value; OnChanged(); } }
        public double Height { get { return _height; } set { _height = value; OnChanged(); } }

        public void Quit()
        {
            // Quit here only closes each workbook and leaves the application running, unlike
            // Excel, which exits.
            foreach (Workbook wb in Workbooks) wb.Close();
        }

        internal void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        internal void ActivateBook(Workbook wb)
        {
            if (ActiveWorkbook == wb) return;
            ActiveWorkbook = wb;
            OnChanged();
            if (wb != null && WorkbookActivate != null) WorkbookActivate(wb);
        }

        internal void OnOpen(Workbook wb, bool opened)
        {
            ActiveWorkbook = wb;
            OnChanged();
            if (opened && WorkbookOpen != null) WorkbookOpen(wb);
            if (WorkbookActivate != null) WorkbookActivate(wb);
        }

        internal void OnSheetActivate(Worksheet ws)
        {
            OnChanged();
            if (SheetActivate != null) SheetActivate(ws);
        }

        internal void OnSelectionChange(Worksheet ws, Range target)
        {
            OnChanged();
            if (SheetSelectionChange != null) SheetSelectionChange(ws, target);
        }

        internal void OnSheetChange(Worksheet ws, Range target)
        {
            if (SheetChange != null) SheetChange(ws, target);
        }

        internal bool OnBeforeClose(Workbook wb)
        {
            bool cancel = false;
            if (WorkbookBeforeClose != null) WorkbookBeforeClose(wb, ref cancel);
            return !cancel;
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly Application _app;
        private readonly List<Workbook> _books = new List<Workbook>();

        internal Workbooks(Application app) { _app = app; }

        public int Count { get { return _books.Count; } }

        /// <summary>A new workbook Book1, Book2, ... with three sheets; it becomes the active one.</summary>
        public Workbook Add(object Template = null)
        {
            // Template is ignored in this stub and each new book gets three sheets, whereas Excel
            // builds the book from the given template file or sheet type.
            Workbook wb = Workbook.Create(_app, "Book" + (++_app.BookCount), new[] { "Sheet1", "Sheet2", "Sheet3" });
            _books.Add(wb);
            _app.OnOpen(wb, false);
            return wb;
        }

        /// <summary>Opens a workbook file (an open one is only activated) and raises WorkbookOpen and WorkbookActivate.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null)
        {
            // Only Filename is used here; ReadOnly, Password, Format, Delimiter and the other
            // arguments are ignored, whereas Excel applies them.
            string file = Path.GetFullPath(Path.DirectorySeparatorChar == '/' ? Filename.Replace('\\', '/') : Filename);
            if (!File.Exists(file)) throw new COMException("'" + Filename + "' could not be found.", unchecked((int)0x800A03EC));
            string full = string.Equals(Path.GetExtension(file), ".txt", StringComparison.OrdinalIgnoreCase) ? Path.ChangeExtension(file, ".xls") : file;
            Workbook wb = _books.Find(b => b.FullName == full);
            if (wb != null)
            {
                wb.Activate();
                return wb;
            }
            wb = Workbook.Load(_app, file);
            _books.Add(wb);
            _app.OnOpen(wb, true);
            return wb;
        }

        internal void Remove(Workbook wb)
        {
            _books.Remove(wb);
            if (_app.ActiveWorkbook == wb) _app.ActivateBook(_books.Count > 0 ? _books[_books.Count - 1] : null);
            _app.OnChanged();
        }

        public IEnumerator GetEnumerator() { return _books.ToArray().GetEnumerator(); }
    }
}
