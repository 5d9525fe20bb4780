// Stand-in for the Excel 2003 interop Workbook and Sheets (Microsoft.Office.Interop.Excel), which are
// not served here: an in-memory workbook of worksheets, opened from and saved to one UTF-8 JSON file
// (sheets in order with name, visibility, tab colour, cells by A1 address, merged areas, row heights
// and custom properties, plus the active sheet). A .txt file opens as a new one-sheet workbook (one
// line per row, tab-separated cells) that saves as JSON beside it under the same name with .xls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace Microsoft.Office.Interop.Excel
{
    internal class BookData
    {
        public string Active;
        public List<SheetData> Sheets = new List<SheetData>();
    }

    public class Workbook
    {
        private static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Formatting = Formatting.Indented
        };

        internal readonly List<Worksheet> List = new List<Worksheet>();
        internal Worksheet Active;
        private bool _saved = true;

        internal Workbook(Application app, string name, string path)
        {
            Application = app;
            Name = name;
            Path = path;
        }

        /// <summary>A new workbook with the given sheet names, or one read from a JSON or .txt file.</summary>
        internal static Workbook Create(Application app, string name, string[] sheets)
        {
            Workbook wb = new Workbook(app, name, "");
            foreach (string s in sheets) wb.List.Add(new Worksheet(wb, new SheetData { Name = s }));
            wb.Active = wb.List[0];
            return wb;
        }

        internal static Workbook Load(Application app, string file)
        {
            string dir = System.IO.Path.GetDirectoryName(file), text = File.ReadAllText(file);
            if (string.Equals(System.IO.Path.GetExtension(file), ".txt", StringComparison.OrdinalIgnoreCase))
            {
                string name = System.IO.Path.GetFileNameWithoutExtension(file);
                Workbook wb = Create(app, name + ".xls", new[] { name.Length > 31 ? name.Substring(0, 31) : name });
                wb.Path = dir;
                string[] lines = text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
                for (int r = 0; r < lines.Length; r++)
                {
                    string[] cells = lines[r].Split('\t');
                    for (int c = 0; c < cells.Length; c++) wb.Active.Put(r + 1, c + 1, d => d.V = A1.Coerce(cells[c], null));
                }
                return wb;
            }
            BookData data = JsonConvert.DeserializeObject<BookData>(text, Json);
            Workbook book = new Workbook(app, System.IO.Path.GetFileName(file), dir);
            foreach (SheetData s in data.Sheets)
            {
                foreach (CellData d in s.Cells.Values) if (d.V is long) d.V = (double)(long)d.V;
                book.List.Add(new Worksheet(book, s));
            }
            book.Active = book.List.Find(s => s.Name == data.Active && s.Visible == XlSheetVisibility.xlSheetVisible)
                ?? book.List.Find(s => s.Visible == XlSheetVisibility.xlSheetVisible);
            return book;
        }

        private void Write(string file)
        {
            BookData data = new BookData { Active = Active.Name, Sheets = List.ConvertAll(s => s.Data) };
            File.WriteAllText(file, JsonConvert.SerializeObject(data, Json));
        }

        public Application Application { get; private set; }
        public string Name { get; private set; }
        /// <summary>The folder of the file, "" while the workbook has never been saved.</summary>
        public string Path { get; private set; }
        public string FullName { get { return Path == "" ? Name : System.IO.Path.Combine(Path, Name); } }
        /// <summary>
        /// Returns FullName unchanged in this stub, whereas Excel gives the full name with URL
        /// encoding applied.
        /// </summary>
        public string FullNameURLEncoded { get { return FullName; } }
        public Sheets Sheets { get { return new Sheets(this); } }
        public Sheets Worksheets { get { return Sheets; } }
        public object ActiveSheet { get { return Active; } }

        public bool Saved
        {
            get { return _saved; }
            set { _saved = value; }
        }

        internal void Touch()
        {
            _saved = false;
            Application.OnChanged();
        }

        /// <summary>Writes the workbook to its file; one never saved goes to the current folder as Name.xls.</summary>
        public void Save()
        {
            if (Path == "")
            {
                Path = Directory.GetCurrentDirectory();
                if (!Name.Contains(".")) Name += ".xls";
            }
            Write(FullName);
            _saved = true;
            Application.OnChanged();
        }

        public void SaveCopyAs(object Filename)
        {
            Write((string)Filename);
        }

        /// <summary>Raises WorkbookBeforeClose (Cancel keeps it open), saves when SaveChanges is true or
        /// the host's save prompt says so, and closes.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // Filename and RouteWorkbook are ignored in this stub, whereas Excel saves the changes
            // under Filename when SaveChanges is true.
            if (!Application.OnBeforeClose(this)) return;
            if (SaveChanges is bool)
            {
                if ((bool)SaveChanges) Save();
            }
            else if (!_saved && Application.DisplayAlerts && Application.SavePrompt != null)
            {
                bool? answer = Application.SavePrompt(this);
                if (answer == null) return;
                if (answer == true) Save();
            }
            Application.Workbooks.Remove(this);
        }

        public void Activate()
        {
            Application.ActivateBook(this);
        }

        internal object SheetAfter(Worksheet ws)
        {
            int i = List.IndexOf(ws) + 1;
            return i < List.Count ? List[i] : null;
        }

        internal void CheckName(string name, Worksheet self)
        {
            if (string.IsNullOrEmpty(name) || name.Length > 31 || name.IndexOfAny(@":\/?*[]".ToCharArray()) >= 0
                || List.Exists(s => s != self && string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw new COMException("Cannot rename a sheet to the same name as another sheet, a referenced object library or a workbook referenced by Visual Basic.", unchecked((int)0x800A03EC));
        }

        private bool OthersVisible(Worksheet ws)
        {
            return List.Exists(s => s != ws && s.Visible == XlSheetVisibility.xlSheetVisible);
        }

        internal void SetVisible(Worksheet ws, XlSheetVisibility v)
        {
            if (v != XlSheetVisibility.xlSheetVisible && !OthersVisible(ws)) throw A1.Err();
            ws.Data.Visible = v;
            if (ws == Active && v != XlSheetVisibility.xlSheetVisible) ActivateNeighbour(ws);
            Touch();
        }

        private void ActivateNeighbour(Worksheet ws)
        {
            int i = List.IndexOf(ws);
            Worksheet next = List.Skip(i + 1).Concat(List.Take(i).Reverse())
                .FirstOrDefault(s => s != ws && s.Visible == XlSheetVisibility.xlSheetVisible);
            if (next != null) ActivateSheet(next);
        }

        /// <summary>A hidden sheet is not activated.</summary>
        internal void ActivateSheet(Worksheet ws)
        {
            if (ws.Visible != XlSheetVisibility.xlSheetVisible) return;
            if (Application.ActiveWorkbook != this) Activate();
            if (Active == ws) return;
            Active = ws;
            Application.OnSheetActivate(ws);
        }

        internal void Insert(Worksheet ws, Worksheet before, Worksheet after)
        {
            int at = after != null ? List.IndexOf(after) + 1 : before != null ? List.IndexOf(before) : List.IndexOf(Active);
            List.Insert(Math.Max(0, at), ws);
            Touch();
            ActivateSheet(ws);
        }

        /// <summary>The copy is named "Name (2)", "Name (3)", ... and becomes the active sheet.</summary>
        internal void CopySheet(Worksheet ws, Worksheet before, Worksheet after)
        {
            // With neither Before nor After given, this stub throws, while Excel copies the sheet
            // into a new workbook.
            if (before == null && after == null) throw A1.Err();
            SheetData data;
            lock (ws.Data) data = JsonConvert.DeserializeObject<SheetData>(JsonConvert.SerializeObject(ws.Data, Json), Json);
            string stem = ws.Name.Length > 26 ? ws.Name.Substring(0, 26) : ws.Name;
            int n = 2;
            while (List.Exists(s => string.Equals(s.Name, stem + " (" + n + ")", StringComparison.OrdinalIgnoreCase))) n++;
            data.Name = stem + " (" + n + ")";
            data.Visible = XlSheetVisibility.xlSheetVisible;
            Worksheet copy = new Worksheet(this, data);
            Insert(copy, before, after);
            if (ws.Visible != XlSheetVisibility.xlSheetVisible) copy.Visible = ws.Visible;
        }

        internal void DeleteSheet(Worksheet ws)
        {
            if (ws.Visible == XlSheetVisibility.xlSheetVisible && !OthersVisible(ws)) throw A1.Err();
            if (ws == Active) ActivateNeighbour(ws);
            List.Remove(ws);
            Touch();
        }

        internal Worksheet Find(object index)
        {
            Worksheet ws = index is string
                ? List.Find(s => string.Equals(s.Name, (string)index, StringComparison.OrdinalIgnoreCase))
                : Convert.ToInt32(index) >= 1 && Convert.ToInt32(index) <= List.Count ? List[Convert.ToInt32(index) - 1] : null;
            if (ws == null) throw new COMException("Invalid index.", unchecked((int)0x8002000B));
            return ws;
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook _wb;
        internal Sheets(Workbook wb) { _wb = wb; }

        public int Count { get { return _wb.List.Count; } }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public object this[object Index] { get { return _wb.Find(Index); } }
        public object get_Item(object Index) { return _wb.Find(Index); }

        /// <summary>Adds Count new sheets before Before, after After, or before the active sheet; the last one becomes active.</summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            Worksheet ws = null, after = After as Worksheet;
            // Type is ignored here, so only worksheets are added, whereas Excel's Sheets.Add can
            // also add chart sheets and other sheet types named by Type.
            for (int i = 0, n = A1.Given(Count) ? Convert.ToInt32(Count) : 1; i < n; i++)
            {
                int k = _wb.List.Count + 1;
                while (_wb.List.Exists(s => string.Equals(s.Name, "Sheet" + k, StringComparison.OrdinalIgnoreCase))) k++;
                ws = new Worksheet(_wb, new SheetData { Name = "Sheet" + k });
                _wb.Insert(ws, after == null ? (Before as Worksheet ?? _wb.Active) : null, after);
                if (after != null) after = ws;
            }
            return ws;
        }

        public IEnumerator GetEnumerator() { return _wb.List.ToArray().GetEnumerator(); }
    }
}
