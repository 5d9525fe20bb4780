// Stand-in for Word's bookmarks, comments, tables, fields, revisions and XML nodes
// (Microsoft.Office.Interop.Word is not served here), kept as live spans of the document's text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>A document's bookmarks (sorted by name), or those of a range (sorted by position).</summary>
    public class Bookmarks : IEnumerable
    {
        private readonly Document d;
        private readonly Range within;
        internal Bookmarks(Document d, Range within) { this.d = d; this.within = within; }

        private List<Bookmark> Items
        {
            get
            {
                IEnumerable<Bookmark> l;
                lock (d.Sync) l = d.Bms.ToArray();
                return within == null ? l.OrderBy(b => b.Name, StringComparer.OrdinalIgnoreCase).ToList() : l.Where(b => within.Hit(b.R)).OrderBy(b => b.R.s).ToList();
            }
        }

        public int Count { get { return Items.Count; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
        public bool Exists(string Name) { return Find(Name) != null; }
        public Bookmark this[object Index] { get { return get_Item(ref Index); } }

        public Bookmark get_Item(ref object Index)
        {
            Bookmark b = Index is int ? Items.ElementAtOrDefault((int)Index - 1) : Find(Convert.ToString(Index));
            if (b == null) throw new COMException("The requested member of the collection does not exist.");
            return b;
        }

        private Bookmark Find(string name)
        {
            // Names are unique: no sorting is needed (sorting all of them at each look-up slowed every sentence of a run).
            lock (d.Sync) return d.Bms.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase) && (within == null || within.Hit(b.R)));
        }

        public Bookmark Add(string Name, ref object Range)
        {
            if (Name == null || !Regex.IsMatch(Name, @"^[\p{L}_][\p{L}\p{N}_]{0,39}$")) throw new COMException("Bad bookmark name.");
            Range r = Range as Range ?? d.Win.Selection;
            Bookmark bm;
            lock (d.Sync)
            {
                d.Bms.RemoveAll(b => string.Equals(b.Name, Name, StringComparison.OrdinalIgnoreCase));
                bm = new Bookmark(Name, new Range(d.Main, r.s, r.e));
                d.Bms.Add(bm);
            }
            d.Notify(true);
            return bm;
        }
    }

    public class Bookmark
    {
        internal readonly Range R;
        internal Bookmark(string name, Range r) { Name = name; R = r; }
        public string Name { get; private set; }
        public Range Range { get { return R.Duplicate; } }
        public int Start { get { return R.s; } set { R.Start = value; } }
        public int End { get { return R.e; } set { R.End = value; } }
        public WdStoryType StoryType { get { return R.StoryType; } }
        public void Select() { R.Select(); }
        public void Delete() { lock (R.St.Doc.Sync) R.St.Doc.Bms.Remove(this); R.St.Doc.Notify(true); }
    }

    /// <summary>Comments (sorted by position); each has its reference mark "\x05" in the text after its scope.</summary>
    public class Comments : Coll<Comment>
    {
        private readonly Document d;
        internal Comments(Document d) : base(d.Cms.OrderBy(c => c.Mark.s)) { this.d = d; }

        public Comment Add(Range Range, ref object Text)
        {
            int at = Range.e;
            d.Main.Replace(at, at, "\x05", null, null);
            Comment c = new Comment(d, Range.s, at, Text == null || Text is Missing ? "" : Convert.ToString(Text));
            d.Cms.Add(c);
            return c;
        }
    }

    public class Comment
    {
        internal readonly Range Mark, Scope;
        internal readonly Story Body;
        internal Comment(Document d, int scopeStart, int mark, string text)
        {
            Mark = new Range(d.Main, mark, mark + 1);
            Scope = new Range(d.Main, scopeStart, mark);
            Body = new Story(d, false, text ?? "");
        }

        public Range Range { get { return new Range(Body, 0, Body.Len); } }

        public void Delete()
        {
            Document d = Mark.St.Doc;
            d.Cms.Remove(this);
            if (Mark.e > Mark.s && d.Main.T[Mark.s] == '\x05') d.Main.Replace(Mark.s, Mark.e, "", null, null);
            d.Notify(true);
        }
    }

    public class Tables : Coll<Table>
    {
        private readonly Document d;
        internal Tables(Document d, IEnumerable<Table> t) : base(t.OrderBy(x => x.R.s)) { this.d = d; }

        public Table Add(Range Range, int NumRows, int NumColumns, ref object DefaultTableBehavior, ref object AutoFitBehavior)
        {
            Story st = d.Main;
            Range at = Range.Duplicate;
            st.Replace(at.s, at.e, "", at, null);
            int p = at.s;
            string pre = p > 0 && st.T[p - 1] != '\r' && st.T[p - 1] != '\a' ? "\r" : "";
            string row = string.Concat(Enumerable.Repeat("\r\a", NumColumns + 1));
            string text = pre + string.Concat(Enumerable.Repeat(row, NumRows));
            st.Replace(p, p, text, at, Fmt.Default);
            Table t = new Table(new Range(st, at.s + pre.Length, at.e), NumColumns);
            if (t.R.e == st.Len) st.Replace(st.Len, st.Len, "\r", null, Fmt.Default);
            d.Tbls.Add(t);
            return t;
        }
    }

    /// <summary>A table's text is, per row, each cell's text + "\r\a" and then the row end "\r\a".</summary>
    public class Table
    {
        internal readonly Range R;
        internal readonly int Cols;
        internal Table(Range r, int cols) { R = r; Cols = cols; Borders = new Borders(); }

        /// <summary>Start positions of each cell/row-end segment and the end after its "\r\a".</summary>
        internal List<int[]> Segments()
        {
            List<int[]> l = new List<int[]>();
            lock (R.St.Doc.Sync)
            {
                string t = R.St.Sub(R.s, R.e);
                int a = 0;
                for (int i = t.IndexOf("\r\a"); i >= 0; i = t.IndexOf("\r\a", a)) { l.Add(new[] { R.s + a, R.s + i + 2 }); a = i + 2; }
            }
            return l;
        }

        public Rows Rows { get { return new Rows(this); } }
        /// <summary>
        /// Builds new Column objects on each call, so a Width set on one is not kept, unlike Word,
        /// where setting it resizes the column.
        /// </summary>
        public Columns Columns { get { return new Columns(Enumerable.Range(0, Cols).Select(i => new Column())); } }
        public Borders Borders { get; private set; }
        public Range Range { get { return R.Duplicate; } }
        public void Select() { R.Select(); }

        public Cell Cell(int Row, int Column)
        {
            lock (R.St.Doc.Sync) return CellAt(Row, Column);
        }

        private Cell CellAt(int Row, int Column)
        {
            List<int[]> g = Segments();
            int i = (Row - 1) * (Cols + 1) + Column - 1;
            if (Row < 1 || Column < 1 || Column > Cols || i >= g.Count) throw new COMException("The requested member of the collection does not exist.");
            return new Cell(new Range(R.St, g[i][0], g[i][1]) { cell = true });
        }

        public void Delete()
        {
            Document d = R.St.Doc;
            d.Tbls.Remove(this);
            d.Main.Replace(R.s, R.e, "", null, null);
        }
    }

    public class Rows : Coll<Row>
    {
        private readonly Table t;
        internal Rows(Table t) : base(Enumerable.Range(1, t.Segments().Count / (t.Cols + 1)).Select(i => new Row(t, i))) { this.t = t; }

        public Row Add(ref object BeforeRow)
        {
            lock (t.R.St.Doc.Sync) return AddRow(BeforeRow as Row);
        }

        private Row AddRow(Row before)
        {
            int p = before != null ? t.Cell(before.Index, 1).Range.Start : t.R.e;
            t.R.St.Replace(p, p, string.Concat(Enumerable.Repeat("\r\a", t.Cols + 1)), null, Fmt.Default);
            if (before == null) t.R.e += 2 * (t.Cols + 1);
            return new Row(t, before != null ? before.Index : Count + 1);
        }
    }

    public class Row
    {
        private readonly Table t;
        internal Row(Table t, int index) { this.t = t; Index = index; }
        public int Index { get; private set; }
        /// <summary>
        /// Each call gives a new Cells, so a VerticalAlignment set on it is lost, unlike Word,
        /// which applies it to the row's cells.
        /// </summary>
        public Cells Cells { get { return new Cells(Enumerable.Range(1, t.Cols).Select(c => t.Cell(Index, c))); } }
        public Range Range { get { int a = t.Cell(Index, 1).Range.Start; return new Range(t.R.St, a, t.Cell(Index, t.Cols).Range.End + 2); } }
    }

    public class Cells : Coll<Cell>
    {
        internal Cells(IEnumerable<Cell> c) : base(c) { }
        public WdCellVerticalAlignment VerticalAlignment { get; set; }
    }

    public class Cell
    {
        private readonly Range r;
        internal Cell(Range r) { this.r = r; }
        public Range Range { get { lock (r.St.Doc.Sync) return new Range(r.St, r.s, r.e) { cell = true }; } }
    }

    public class Columns : Coll<Column> { internal Columns(IEnumerable<Column> c) : base(c) { } }
    public class Column { public float Width { get; set; } }

    public class Borders
    {
        public WdLineStyle OutsideLineStyle { get; set; }
        public WdLineStyle InsideLineStyle { get; set; }
    }

    public class Fields : Coll<Field> { internal Fields(IEnumerable<Field> f) : base(f) { } }

    /// <summary>A field as Word keeps it in the text: "\x13" code "\x14" result "\x15".</summary>
    public class Field
    {
        private readonly Range r;
        internal Field(Range r) { this.r = r; }

        internal static IEnumerable<Field> Scan(Range within)
        {
            string t = within.St.Sub(0, within.St.Len);
            Stack<int> open = new Stack<int>();
            List<Field> l = new List<Field>();
            for (int i = 0; i < t.Length; i++)
            {
                if (t[i] == '\x13') open.Push(i);
                else if (t[i] == '\x15' && open.Count > 0) { int a = open.Pop(); if (a >= within.s && a < Math.Max(within.e, within.s + 1)) l.Add(new Field(new Range(within.St, a, i + 1))); }
            }
            return l.OrderBy(f => f.r.s);
        }

        /// <summary>
        /// Only HYPERLINK and TOC codes are told apart; every other field gives wdFieldEmpty,
        /// unlike Word, which reports each field's own type, such as that of a PAGE field.
        /// </summary>
        public WdFieldType Type
        {
            get
            {
                string code = r.St.Sub(r.s + 1, r.e).Split('\x14', '\x15')[0].Trim().ToUpperInvariant();
                return code.StartsWith("HYPERLINK") ? WdFieldType.wdFieldHyperlink : code.StartsWith("TOC") ? WdFieldType.wdFieldTOC : WdFieldType.wdFieldEmpty;
            }
        }

        public void Delete() { r.St.Replace(r.s, r.e, "", null, null); }
    }

    public class Revisions : Coll<Revision> { internal Revisions(IEnumerable<Revision> r) : base(r) { } }

    /// <summary>A run of characters inserted or deleted while TrackRevisions was on.</summary>
    public class Revision
    {
        internal Revision(Range r, WdRevisionType t) { Range = r; Type = t; }
        public Range Range { get; private set; }
        public WdRevisionType Type { get; private set; }

        internal static IEnumerable<Revision> Scan(Range within)
        {
            Story st = within.St;
            List<Revision> l = new List<Revision>();
            for (int i = 0; i < st.Len; i++)
            {
                int rev = st.F[i].Rev;
                if (rev == 0) continue;
                int j = i;
                while (j < st.Len && st.F[j].Rev == rev) j++;
                Range r = new Range(st, i, j);
                if (within.Hit(r)) l.Add(new Revision(r, (WdRevisionType)rev));
                i = j - 1;
            }
            return l;
        }
    }

    public class XMLNodes : Coll<XMLNode> { internal XMLNodes(IEnumerable<XMLNode> n) : base(n) { } }

    /// <summary>An XML element inserted by Range.InsertXML, kept over its text; attributes are nodes without a range.</summary>
    public class XMLNode
    {
        internal Range R;
        internal XMLNode Parent;
        internal readonly List<XMLNode> Attrs = new List<XMLNode>();
        internal string Value;

        public string BaseName { get; internal set; }
        public WdXMLNodeType NodeType { get { return R == null ? WdXMLNodeType.wdXMLNodeAttribute : WdXMLNodeType.wdXMLNodeElement; } }
        public Range Range { get { return R == null ? null : R.Duplicate; } }
        public string Text { get { return R == null ? Value : R.Text; } }
        public bool HasChildNodes { get { return R != null && R.St.Doc.Xml.Any(x => x.Parent == this); } }
        public XMLNodes Attributes { get { return new XMLNodes(Attrs); } }

        internal static void Insert(Range r, string xml)
        {
            XElement root = XElement.Parse(xml, LoadOptions.PreserveWhitespace);
            Story st = r.St;
            st.Replace(r.s, r.e, "", r, null);
            int start = r.s, p = r.s;
            List<XMLNode> made = new List<XMLNode>();
            Walk(st, root, null, ref p, made);
            st.Doc.Xml.AddRange(made);
            r.SetRange(start, p);
        }

        private static void Walk(Story st, XElement el, XMLNode parent, ref int p, List<XMLNode> made)
        {
            int a = p;
            XMLNode n = new XMLNode { BaseName = el.Name.LocalName, Parent = parent };
            foreach (XAttribute at in el.Attributes().Where(x => !x.IsNamespaceDeclaration)) n.Attrs.Add(new XMLNode { BaseName = at.Name.LocalName, Value = at.Value });
            foreach (XNode c in el.Nodes())
            {
                XText tx = c as XText;
                if (tx != null && tx.Value.Length > 0) { Range at = new Range(st, p, p); st.Replace(p, p, tx.Value, at, null); p = at.e; }
                else if (c is XElement) Walk(st, (XElement)c, n, ref p, made);
            }
            n.R = new Range(st, a, p);
            made.Add(n);
        }
    }

    public class Lists : Coll<List> { internal Lists() : base(Enumerable.Empty<List>()) { } }
    /// <summary>
    /// ConvertNumbersToText does nothing here, unlike Word, which turns the list's numbers and
    /// bullets into plain text.
    /// </summary>
    public class List { public void ConvertNumbersToText(ref object NumberType) { } }
    public class ListParagraphs : Coll<Paragraph> { internal ListParagraphs() : base(Enumerable.Empty<Paragraph>()) { } }
}
