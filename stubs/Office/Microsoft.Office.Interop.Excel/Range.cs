// Stand-in for the Excel 2003 interop Range and Font (Microsoft.Office.Interop.Excel), which are not
// served here: a rectangle of cells on an in-memory Worksheet. Values are kept as Excel keeps them
// (numbers as double, text typed into a General cell that reads as a number becomes one, formulas
// are kept as given and not calculated); merged areas, row heights, wrap, font size and number
// format are kept per cell. Indexed properties (Cells[r,c], Offset[r,c], Range[a,b]) go through
// Range.Indexer or the default indexer, as C# sees them on the real interop types.
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    internal static class A1
    {
        public const int MaxRow = 65536, MaxCol = 256;
        public const double RowHeight = 12.75;

        public static string Col(int c)
        {
            string s = "";
            for (; c > 0; c = (c - 1) / 26) s = (char)('A' + (c - 1) % 26) + s;
            return s;
        }

        public static string Key(int r, int c) { return Col(c) + r; }

        public static string Of(int[] b) { return b[0] == b[2] && b[1] == b[3] ? Key(b[0], b[1]) : Key(b[0], b[1]) + ":" + Key(b[2], b[3]); }

        /// <summary>"A1", "$A$1", "a1:B2" to {row1, col1, row2, col2}.</summary>
        public static int[] Parse(string address)
        {
            string[] parts = address.Replace("$", "").Trim().ToUpperInvariant().Split(':');
            int[] a = Cell(parts[0]), b = parts.Length == 2 ? Cell(parts[1]) : a;
            if (parts.Length > 2) throw Err();
            return new[] { Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[0], b[0]), Math.Max(a[1], b[1]) };
        }

        public static int[] Cell(string s)
        {
            int i = 0, c = 0, r;
            while (i < s.Length && s[i] >= 'A' && s[i] <= 'Z') c = c * 26 + s[i++] - 'A' + 1;
            if (i == 0 || c > MaxCol || !int.TryParse(s.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out r) || r < 1 || r > MaxRow)
                throw Err();
            return new[] { r, c };
        }

        public static COMException Err()
        {
            return new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
        }

        /// <summary>What Excel stores for a value put into a cell of the given number format.</summary>
        public static object Coerce(object v, string format)
        {
            double d;
            string s = v as string;
            if (s != null)
            {
                if (s.Length == 0) return null;
                // Only invariant-culture numbers are recognised here, so typed text such as 12%,
                // 1/2/2003 or $5 stays text, whereas Excel stores a number or date for it.
                if (format != "@" && !s.StartsWith("=") && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                    && !double.IsNaN(d) && !double.IsInfinity(d)) return d;
                return s;
            }
            if (v is int || v is long || v is short || v is byte || v is float || v is decimal) return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            return v is DBNull ? null : v;
        }

        /// <summary>The text Excel shows for a stored value (General format).</summary>
        public static string Show(object v)
        {
            if (v == null) return "";
            if (v is double) return ((double)v).ToString("G10", CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public static bool Given(object o) { return o != null && !(o is System.Reflection.Missing); }
    }

    public class Range : IEnumerable
    {
        private readonly Worksheet _ws;
        private readonly int _r1, _c1, _r2, _c2, _view; // _view: 0 cells, 1 rows, 2 columns (for Count)

        internal Range(Worksheet ws, int r1, int c1, int r2, int c2, int view = 0)
        {
            _ws = ws; _r1 = r1; _c1 = c1; _r2 = r2; _c2 = c2; _view = view;
        }

        /// <summary>An indexed property of the interop types (Offset[r,c], Worksheet.Range[a,b]).</summary>
        public sealed class Indexer
        {
            private readonly Func<object, object, Range> _get;
            internal Indexer(Func<object, object, Range> get) { _get = get; }
            public Range this[object a, object b = null] { get { return _get(a, b); } }
        }

        internal int[] Box { get { return new[] { _r1, _c1, _r2, _c2 }; } }

        public Worksheet Worksheet { get { return _ws; } }
        public int Row { get { return _r1; } }
        public int Column { get { return _c1; } }
        public int Count { get { return _view == 1 ? _r2 - _r1 + 1 : _view == 2 ? _c2 - _c1 + 1 : (_r2 - _r1 + 1) * (_c2 - _c1 + 1); } }
        public Range Cells { get { return new Range(_ws, _r1, _c1, _r2, _c2); } }
        public Range Rows { get { return new Range(_ws, _r1, _c1, _r2, _c2, 1); } }
        public Range Columns { get { return new Range(_ws, _r1, _c1, _r2, _c2, 2); } }
        public Font Font { get { return new Font(this); } }

        /// <summary>Cells[row, column], relative to this range's top-left cell; setting it sets the cell's value.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            // Both indexes must convert to integers in this stub, whereas Excel's Cells also takes
            // a column letter such as "B".
            get { return At(_r1 + Convert.ToInt32(RowIndex) - 1, _c1 + Convert.ToInt32(ColumnIndex) - 1); }
            set { ((Range)this[RowIndex, ColumnIndex]).Value2 = value; }
        }

        public Indexer Offset { get { return new Indexer(get_Offset); } }

        public Range get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int dr = A1.Given(RowOffset) ? Convert.ToInt32(RowOffset) : 0, dc = A1.Given(ColumnOffset) ? Convert.ToInt32(ColumnOffset) : 0;
            if (_r1 + dr < 1 || _c1 + dc < 1 || _r2 + dr > A1.MaxRow || _c2 + dc > A1.MaxCol) throw A1.Err();
            return new Range(_ws, _r1 + dr, _c1 + dc, _r2 + dr, _c2 + dc);
        }

        private Range At(int r, int c)
        {
            if (r < 1 || c < 1 || r > A1.MaxRow || c > A1.MaxCol) throw A1.Err();
            return new Range(_ws, r, c, r, c);
        }

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null)
        {
            // External and RelativeTo are ignored here, so no workbook or sheet prefix is ever
            // added, unlike Excel with External true.
            bool ra = !(RowAbsolute is bool) || (bool)RowAbsolute, ca = !(ColumnAbsolute is bool) || (bool)ColumnAbsolute;
            Func<int, int, string> cell = (r, c) => (ca ? "$" : "") + A1.Col(c) + (ra ? "$" : "") + r;
            string a = cell(_r1, _c1);
            return _r1 == _r2 && _c1 == _c2 ? a : a + ":" + cell(_r2, _c2);
        }

        /// <summary>Each cell that holds its own value: cells merged into another's area are left out.</summary>
        private void Each(Action<int, int> act)
        {
            for (int r = _r1; r <= _r2; r++)
                for (int c = _c1; c <= _c2; c++)
                {
                    int[] m = _ws.MergeAt(r, c);
                    if (m == null || (m[0] == r && m[1] == c)) act(r, c);
                }
        }

        private void Put(Action<CellData> set, bool change)
        {
            Each((r, c) => _ws.Put(r, c, set));
            _ws.Book.Touch();
            if (change) _ws.Book.Application.OnSheetChange(_ws, this);
        }

        public object Value2
        {
            get
            {
                if (_r1 == _r2 && _c1 == _c2) return _ws.Cell(_r1, _c1).V;
                Array a = Array.CreateInstance(typeof(object), new[] { _r2 - _r1 + 1, _c2 - _c1 + 1 }, new[] { 1, 1 });
                for (int r = _r1; r <= _r2; r++)
                    for (int c = _c1; c <= _c2; c++) a.SetValue(_ws.Cell(r, c).V, r - _r1 + 1, c - _c1 + 1);
                return a;
            }
            set { Put(d => d.V = A1.Coerce(value, d.Fmt), true); }
        }

        /// <summary>The shown text; null when the cells of the range show different texts.</summary>
        public object Text
        {
            get
            {
                string t = null;
                bool mixed = false;
                Each((r, c) =>
                {
                    string s = A1.Show(_ws.Cell(r, c).V);
                    if (t == null) t = s; else if (t != s) mixed = true;
                });
                return mixed ? null : t;
            }
        }

        public object FormulaR1C1
        {
            // Only the top-left cell is read, and a formula comes back as it was given, not
            // converted to R1C1; Excel gives an array for a multi-cell range.
            get { return A1.Show(_ws.Cell(_r1, _c1).V); }
            set { Value2 = value; }
        }

        public object NumberFormat
        {
            // Reads the top-left cell only, whereas Excel gives null when the formats of the cells
            // differ.
            get { return _ws.Cell(_r1, _c1).Fmt ?? "General"; }
            set { string f = Convert.ToString(value); Put(d => d.Fmt = f == "General" ? null : f, false); }
        }

        public object WrapText
        {
            // Reads the top-left cell only, whereas Excel gives null when the cells differ in
            // wrapping.
            get { return _ws.Cell(_r1, _c1).Wrap; }
            set { bool w = Convert.ToBoolean(value); Put(d => d.Wrap = w, false); }
        }

        public object MergeCells
        {
            get
            {
                int merged = 0;
                for (int r = _r1; r <= _r2; r++)
                    for (int c = _c1; c <= _c2; c++) if (_ws.MergeAt(r, c) != null) merged++;
                return merged == 0 ? false : merged == (_r2 - _r1 + 1) * (_c2 - _c1 + 1) ? (object)true : DBNull.Value;
            }
            set { if (Convert.ToBoolean(value)) Merge(); else UnMerge(); }
        }

        public Range MergeArea
        {
            get
            {
                int[] m = _ws.MergeAt(_r1, _c1);
                return m == null ? Cells : new Range(_ws, m[0], m[1], m[2], m[3]);
            }
        }

        /// <summary>Joins the range (each row of it when Across) into one cell: only the top-left value stays.</summary>
        public void Merge(object Across = null)
        {
            int[] b = _ws.Expand(Box);
            _ws.Unmerge(b);
            bool across = Across is bool && (bool)Across;
            for (int r = b[0]; r <= (across ? b[2] : b[0]); r++)
            {
                int[] m = { r, b[1], across ? r : b[2], b[3] };
                if (m[0] == m[2] && m[1] == m[3]) continue;
                for (int rr = m[0]; rr <= m[2]; rr++)
                    for (int c = m[1]; c <= m[3]; c++)
                        if (rr != m[0] || c != m[1]) _ws.Put(rr, c, d => d.V = null);
                lock (_ws.Data) _ws.Data.Merges.Add(A1.Of(m));
            }
            _ws.Book.Touch();
        }

        public void UnMerge()
        {
            _ws.Unmerge(Box);
            _ws.Book.Touch();
        }

        /// <summary>Points; DBNull when the rows of the range differ in height.</summary>
        public object RowHeight
        {
            get
            {
                double h = _ws.RowHeight(_r1);
                for (int r = _r1 + 1; r <= _r2; r++) if (_ws.RowHeight(r) != h) return DBNull.Value;
                return h;
            }
            set
            {
                double h = Convert.ToDouble(value);
                lock (_ws.Data) for (int r = _r1; r <= _r2; r++) _ws.Data.Heights[r] = h;
                _ws.Book.Touch();
            }
        }

        public object Height
        {
            get
            {
                double h = 0;
                for (int r = _r1; r <= _r2; r++) h += _ws.RowHeight(r);
                return h;
            }
        }

        /// <summary>Sets each row's height to its tallest unmerged cell (lines of wrapped text times the font's line height).</summary>
        public object AutoFit()
        {
            // On Columns this stub does nothing and returns true, unlike Excel, which fits the
            // column widths.
            if (_view == 2) return true;
            lock (_ws.Data)
            {
                for (int r = _r1; r <= _r2; r++) _ws.Data.Heights.Remove(r);
                foreach (var kv in _ws.Data.Cells)
                {
                    int[] rc = A1.Cell(kv.Key);
                    if (rc[0] < _r1 || rc[0] > _r2 || rc[1] < _c1 || rc[1] > _c2 || _ws.MergeAt(rc[0], rc[1]) != null) continue;
                    // Only explicit line breaks count as lines here; Excel also wraps at the
                    // column width and measures the font.
                    int lines = kv.Value.Wrap ? A1.Show(kv.Value.V).Split('\n').Length : 1;
                    double h = lines * (kv.Value.Size > 0 ? kv.Value.Size : 10) * 1.275;
                    if (h > _ws.RowHeight(rc[0])) _ws.Data.Heights[rc[0]] = h;
                }
            }
            _ws.Book.Touch();
            return true;
        }

        /// <summary>Selects the range (grown to whole merged areas) on the active sheet and raises SheetSelectionChange.</summary>
        public object Select()
        {
            if (_ws.Book.Application.ActiveSheet != _ws) throw A1.Err();
            int[] b = _ws.Expand(Box);
            _ws.Selection = new Range(_ws, b[0], b[1], b[2], b[3]);
            _ws.Book.Application.OnSelectionChange(_ws, _ws.Selection);
            return true;
        }

        /// <summary>
        /// Activate here reselects the whole range; in Excel, activating a cell inside the current
        /// selection only moves the active cell.
        /// </summary>
        public object Activate() { return Select(); }

        public IEnumerator GetEnumerator()
        {
            // This always yields single cells, even for Rows or Columns, whereas Excel yields
            // whole rows or columns.
            for (int r = _r1; r <= _r2; r++)
                for (int c = _c1; c <= _c2; c++) yield return new Range(_ws, r, c, r, c);
        }
    }

    public class Font
    {
        private readonly Range _range;
        internal Font(Range range) { _range = range; }

        public object Size
        {
            // Reads the top-left cell only, whereas Excel gives null when the sizes differ.
            get { double s = _range.Worksheet.Cell(_range.Row, _range.Column).Size; return s > 0 ? s : 10.0; }
            set
            {
                double s = Convert.ToDouble(value);
                foreach (Range c in _range) c.Worksheet.Put(c.Row, c.Column, d => d.Size = s);
                _range.Worksheet.Book.Touch();
            }
        }
    }
}
