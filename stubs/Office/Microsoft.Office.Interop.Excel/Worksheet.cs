// Stand-in for the Excel 2003 interop Worksheet, CustomProperties/CustomProperty and Tab
// (Microsoft.Office.Interop.Excel), which are not served here: one sheet of an in-memory workbook.
// SheetData is what the workbook file keeps of a sheet.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Microsoft.Office.Interop.Excel
{
    internal class CellData
    {
        public object V;
        public string Fmt;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public bool Wrap;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public double Size;
    }

    internal class PropData
    {
        public string Name;
        public object Value;
    }

    internal class SheetData
    {
        public string Name;
        [JsonConverter(typeof(StringEnumConverter))] public XlSheetVisibility Visible = XlSheetVisibility.xlSheetVisible;
        public int TabColor = (int)XlColorIndex.xlColorIndexNone;
        public Dictionary<string, CellData> Cells = new Dictionary<string, CellData>();
        public List<string> Merges = new List<string>();
        public Dictionary<int, double> Heights = new Dictionary<int, double>();
        public List<PropData> Props = new List<PropData>();
    }

    public class Worksheet
    {
        internal readonly SheetData Data;
        internal readonly Workbook Book;
        internal Range Selection;
        private static readonly CellData Empty = new CellData();

        internal Worksheet(Workbook book, SheetData data)
        {
            Book = book;
            Data = data;
            Selection = new Range(this, 1, 1, 1, 1);
        }

        public string Name
        {
            get { return Data.Name; }
            set { Book.CheckName(value, this); Data.Name = value; Book.Touch(); }
        }

        public XlSheetVisibility Visible
        {
            get { return Data.Visible; }
            set { Book.SetVisible(this, value); }
        }

        public CustomProperties CustomProperties { get { return new CustomProperties(this); } }
        public Tab Tab { get { return new Tab(this); } }
        public Range Cells { get { return new Range(this, 1, 1, A1.MaxRow, A1.MaxCol); } }
        public Range.Indexer Range { get { return new Range.Indexer(get_Range); } }
        public object Next { get { return Book.SheetAfter(this); } }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range r1 = Cell1 as Range;
            int[] a = r1 != null ? r1.Box : A1.Parse((string)Cell1);
            if (A1.Given(Cell2))
            {
                Range r2 = Cell2 as Range;
                int[] b = r2 != null ? r2.Box : A1.Parse((string)Cell2);
                a = new[] { Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[2], b[2]), Math.Max(a[3], b[3]) };
            }
            return new Range(this, a[0], a[1], a[2], a[3]);
        }

        /// <summary>From the first to the last cell that holds anything (value, format or merge); A1 when none.</summary>
        public Range UsedRange
        {
            get
            {
                int[] u = null;
                lock (Data)
                {
                    List<int[]> boxes = Data.Merges.ConvertAll(A1.Parse);
                    foreach (string key in Data.Cells.Keys) { int[] rc = A1.Cell(key); boxes.Add(new[] { rc[0], rc[1], rc[0], rc[1] }); }
                    foreach (int[] b in boxes)
                        u = u == null ? b : new[] { Math.Min(u[0], b[0]), Math.Min(u[1], b[1]), Math.Max(u[2], b[2]), Math.Max(u[3], b[3]) };
                }
                return u == null ? new Range(this, 1, 1, 1, 1) : new Range(this, u[0], u[1], u[2], u[3]);
            }
        }

        public void Copy(object Before = null, object After = null) { Book.CopySheet(this, Before as Worksheet, After as Worksheet); }
        /// <summary>
        /// Deletes at once in this stub, while Excel may first ask the user to confirm the deletion
        /// when Application.DisplayAlerts is true.
        /// </summary>
        public void Delete() { Book.DeleteSheet(this); }
        public void Activate() { Book.ActivateSheet(this); }

        internal CellData Cell(int r, int c)
        {
            CellData d;
            lock (Data) return Data.Cells.TryGetValue(A1.Key(r, c), out d) ? d : Empty;
        }

        internal void Put(int r, int c, Action<CellData> set)
        {
            string key = A1.Key(r, c);
            lock (Data)
            {
                CellData d;
                if (!Data.Cells.TryGetValue(key, out d)) d = new CellData();
                set(d);
                if (d.V == null && d.Fmt == null && !d.Wrap && d.Size == 0) Data.Cells.Remove(key);
                else Data.Cells[key] = d;
            }
        }

        internal int[] MergeAt(int r, int c)
        {
            lock (Data)
                foreach (string m in Data.Merges)
                {
                    int[] b = A1.Parse(m);
                    if (r >= b[0] && r <= b[2] && c >= b[1] && c <= b[3]) return b;
                }
            return null;
        }

        private static bool Meets(int[] a, int[] b) { return a[0] <= b[2] && b[0] <= a[2] && a[1] <= b[3] && b[1] <= a[3]; }

        /// <summary>The box grown until it holds every merged area it touches.</summary>
        internal int[] Expand(int[] box)
        {
            lock (Data)
                for (bool grown = true; grown; )
                {
                    grown = false;
                    foreach (string m in Data.Merges)
                    {
                        int[] b = A1.Parse(m);
                        if (!Meets(box, b) || (b[0] >= box[0] && b[1] >= box[1] && b[2] <= box[2] && b[3] <= box[3])) continue;
                        box = new[] { Math.Min(box[0], b[0]), Math.Min(box[1], b[1]), Math.Max(box[2], b[2]), Math.Max(box[3], b[3]) };
                        grown = true;
                    }
                }
            return box;
        }

        internal void Unmerge(int[] box)
        {
            lock (Data) Data.Merges.RemoveAll(m => Meets(box, A1.Parse(m)));
        }

        internal double RowHeight(int r)
        {
            double h;
            lock (Data) return Data.Heights.TryGetValue(r, out h) ? h : A1.RowHeight;
        }
    }

    public class CustomProperties : IEnumerable
    {
        private readonly Worksheet _ws;
        internal CustomProperties(Worksheet ws) { _ws = ws; }

        public CustomProperty Add(string Name, object Value)
        {
            PropData p = new PropData { Name = Name, Value = Value };
            _ws.Data.Props.Add(p);
            _ws.Book.Touch();
            return new CustomProperty(_ws, p);
        }

        public IEnumerator GetEnumerator()
        {
            return _ws.Data.Props.ConvertAll(p => new CustomProperty(_ws, p)).GetEnumerator();
        }
    }

    public class CustomProperty
    {
        private readonly Worksheet _ws;
        private readonly PropData _p;
        internal CustomProperty(Worksheet ws, PropData p) { _ws = ws; _p = p; }

        public string Name { get { return _p.Name; } }
        public object Value { get { return _p.Value; } set { _p.Value = value; _ws.Book.Touch(); } }

        public void Delete()
        {
            _ws.Data.Props.Remove(_p);
            _ws.Book.Touch();
        }
    }

    public class Tab
    {
        private readonly Worksheet _ws;
        internal Tab(Worksheet ws) { _ws = ws; }

        public object ColorIndex
        {
            get { return _ws.Data.TabColor; }
            set { _ws.Data.TabColor = Convert.ToInt32(value); _ws.Book.Touch(); }
        }
    }
}
