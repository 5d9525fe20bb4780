// Stand-in for Word's Range, Selection, Font, Shading and the unit collections (Microsoft.Office.Interop.Word
// is not served here). A Range is a live [Start,End) span of a story; it moves with edits before it;
// an edit reads its span and changes the text under the document's lock, as Word runs one call at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        internal Story St;
        internal int s, e;
        internal bool cell;
        private Find find;
        private TextRetrievalMode mode;

        internal Range(Story st, int start, int end) { St = st; s = Math.Max(0, Math.Min(start, st.Len)); e = Math.Max(s, Math.Min(end, st.Len)); st.Track(this); }

        internal static int Int(object o, int dflt) { return o == null || o is Missing ? dflt : Convert.ToInt32(o); }

        public Document Document { get { return St.Doc; } }
        public int Start { get { return s; } set { s = Math.Max(0, Math.Min(value, St.Len)); if (e < s) e = s; } }
        public int End { get { return e; } set { e = Math.Max(0, Math.Min(value, St.Len)); if (s > e) s = e; } }
        /// <summary>
        /// Any story other than the main one is reported here as the comments story, while Word
        /// also reports header, footer, footnote and other story types.
        /// </summary>
        public WdStoryType StoryType { get { return St.Main ? WdStoryType.wdMainTextStory : WdStoryType.wdCommentsStory; } }

        public string Text
        {
            get
            {
                List<int> map;
                string t = e <= s ? "" : mode != null && mode.IncludeHiddenText ? St.Sub(s, e) : St.Visible(s, e, out map);
                return t.Length > 0 ? t : null;
            }
            set
            {
                lock (St.Doc.Sync)
                {
                    bool keep = cell && e - s >= 2 && St.T.ToString(e - 2, 2) == "\r\a";
                    St.Replace(s, keep ? e - 2 : e, value ?? "", this, null);
                    if (keep) e += 2;
                }
            }
        }

        public Range Duplicate { get { lock (St.Doc.Sync) return new Range(St, s, e) { mode = mode == null ? null : new TextRetrievalMode { IncludeHiddenText = mode.IncludeHiddenText } }; } }
        /// <summary>IncludeHiddenText: Text gives hidden text too, whatever the view shows.</summary>
        public TextRetrievalMode TextRetrievalMode { get { return mode ?? (mode = new TextRetrievalMode()); } set { mode = value; } }
        public void SetRange(int Start, int End) { s = Math.Max(0, Math.Min(Start, St.Len)); e = Math.Max(s, Math.Min(End, St.Len)); }
        public bool InRange(Range Range) { return Range.St == St && s >= Range.s && e <= Range.e; }
        public void Select() { if (St.Main && St.Doc.Win != null) St.Doc.Win.Selection.SetRange(s, e); }

        public void Collapse(ref object Direction)
        {
            if (Int(Direction, (int)WdCollapseDirection.wdCollapseStart) == (int)WdCollapseDirection.wdCollapseEnd) s = e; else e = s;
        }

        private static WdUnits Unit(object u, WdUnits dflt) { return u == null || u is Missing ? dflt : (WdUnits)Convert.ToInt32(u); }

        private int Step(WdUnits u, int p, int count)
        {
            for (int i = 0; i < Math.Abs(count); i++) p = count > 0 ? St.After(u, p) : St.Before(u, p);
            return p;
        }

        public int MoveStart(ref object Unit, ref object Count)
        {
            int old = s;
            Start = Step(Range.Unit(Unit, WdUnits.wdCharacter), s, Int(Count, 1));
            return s - old;
        }

        public int MoveEnd(ref object Unit, ref object Count)
        {
            int old = e;
            End = Step(Range.Unit(Unit, WdUnits.wdCharacter), e, Int(Count, 1));
            return e - old;
        }

        public int Expand(ref object Unit)
        {
            WdUnits u = Range.Unit(Unit, WdUnits.wdWord);
            int n = e - s;
            int a = St.Floor(u, s), b = s == e ? St.After(u, s) : St.Ceil(u, e);
            SetRange(a, b);
            return e - s - n;
        }

        public int StartOf(ref object Unit, ref object Extend)
        {
            int old = s;
            s = St.Floor(Range.Unit(Unit, WdUnits.wdWord), s);
            if (Int(Extend, 0) == (int)WdMovementType.wdMove) e = s;
            return s - old;
        }

        public int EndOf(ref object Unit, ref object Extend)
        {
            int old = e;
            WdUnits u = Range.Unit(Unit, WdUnits.wdWord);
            e = s == e ? St.After(u, e) : St.Ceil(u, e);
            if (Int(Extend, 0) == (int)WdMovementType.wdMove) s = e;
            return e - old;
        }

        public Range Next(ref object Unit, ref object Count)
        {
            WdUnits u = Range.Unit(Unit, WdUnits.wdCharacter);
            int a = s == e ? St.After(u, e) : St.Ceil(u, e);
            a = Step(u, a, Int(Count, 1) - 1);
            return a >= St.Len ? null : new Range(St, a, St.After(u, a));
        }

        public int Delete(ref object Unit, ref object Count)
        {
            if (e == s)
            {
                int n = Int(Count, 1);
                if (n > 0) e = Step(Range.Unit(Unit, WdUnits.wdCharacter), s, n); else s = Step(Range.Unit(Unit, WdUnits.wdCharacter), s, n);
                if (e == s) return 0;
            }
            St.Replace(s, e, "", this, null);
            // Returns 1 for any deletion, whatever the number of units removed, while Word returns
            // the number of units it deleted.
            return 1;
        }

        public void InsertBefore(string Text) { int a = s, b = e; St.Replace(a, a, Text, this, St.FmtFor(a, a)); s = a; e = b + Text.Length; }
        public void InsertAfter(string Text) { int a = s, b = e; St.Replace(b, b, Text, this, St.FmtFor(b, b)); s = a; }

        /// <summary>Process-local clipboard: text, formatting and the comments inside the copied span.</summary>
        public void Copy() { Clip.Copy(this); }

        /// <summary>Inserts the text of the XML and keeps its elements as XMLNodes over that text.</summary>
        public void InsertXML(string XML, ref object Transform) { XMLNode.Insert(this, XML); }

        public Find Find { get { return find ?? (find = new Find(this)); } }
        public Font Font { get { return new Font(this); } }
        public Shading Shading { get { return new Shading(this); } }
        /// <summary>
        /// Assigning ParagraphFormat is ignored in this stub, while Word applies the assigned
        /// paragraph formatting to the range.
        /// </summary>
        public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(this); } set { } }
        public ListFormat ListFormat { get { return new ListFormat(); } }

        public Paragraphs Paragraphs { get { return new Paragraphs(St.Units(WdUnits.wdParagraph, s, e).Select(u => new Paragraph(new Range(St, u[0], u[1])))); } }
        public Sentences Sentences { get { return new Sentences(St.Units(WdUnits.wdSentence, s, e).Select(u => new Range(St, u[0], u[1]))); } }
        public Words Words { get { return new Words(St.Units(WdUnits.wdWord, s, e).Select(u => new Range(St, u[0], u[1]))); } }
        public Characters Characters { get { return new Characters(Enumerable.Range(s, e - s).Select(i => new Range(St, i, i + 1))); } }
        public Bookmarks Bookmarks { get { return new Bookmarks(St.Doc, this); } }
        public Tables Tables { get { return new Tables(St.Doc, St.Doc.Tbls.Where(t => Hit(t.R))); } }
        public Fields Fields { get { return new Fields(Field.Scan(this)); } }
        public Revisions Revisions { get { return new Revisions(Revision.Scan(this)); } }
        /// <summary>Inline pictures: each '\x01' character of the story, as Word reports them in Range.Text.</summary>
        public InlineShapes InlineShapes { get { return new InlineShapes(Enumerable.Range(s, e - s).Where(i => St.T[i] == '\x01').Select(i => new InlineShape(new Range(St, i, i + 1)))); } }
        public XMLNodes XMLNodes { get { return new XMLNodes(St.Doc.Xml.Where(x => x.R.St == St && Hit(x.R)).OrderBy(x => x.R.s).ThenByDescending(x => x.R.e)); } }

        /// <summary>Whether the span r overlaps this range (an empty one counts when it touches it).</summary>
        internal bool Hit(Range r)
        {
            if (r.St != St) return false;
            return r.s == r.e || s == e ? r.s <= e && s <= r.e : r.s < e && s < r.e;
        }
    }

    public class Selection : Range
    {
        internal Selection(Story st) : base(st, 0, 0) { }

        public Range Range { get { return new Range(St, s, e); } }

        public int HomeKey(ref object Unit, ref object Extend)
        {
            int old = s;
            WdUnits u = Unit == null || Unit is Missing ? WdUnits.wdLine : (WdUnits)Convert.ToInt32(Unit);
            s = u == WdUnits.wdStory ? 0 : St.Floor(u, s);
            if (Int(Extend, 0) == (int)WdMovementType.wdMove) e = s;
            return s - old;
        }

        /// <summary>
        /// Does nothing in this stub, while Word's EscapeKey cancels a mode such as extend mode.
        /// </summary>
        public void EscapeKey() { }
        public void ClearFormatting() { St.Format(s, e, f => { Fmt d = Fmt.Default; d.Rev = f.Rev; return d; }); }
        /// <summary>
        /// Does nothing in this stub, while Word splits the table at the selection.
        /// </summary>
        public void SplitTable() { }
        /// <summary>
        /// Always an empty collection in this stub, while Word gives the table cells inside the
        /// selection.
        /// </summary>
        public Cells Cells { get { return new Cells(Enumerable.Empty<Cell>()); } }

        /// <summary>
        /// Only wdGoToBookmark moves the selection in this stub. For any other What, the selection
        /// stays where it is and is returned, while Word moves to the requested item.
        /// </summary>
        public Range GoTo(ref object What, ref object Which, ref object Count, ref object Name)
        {
            if (Int(What, 0) == (int)WdGoToItem.wdGoToBookmark)
            {
                string n = Convert.ToString(Name);
                Bookmark b = St.Doc.Bms.FirstOrDefault(x => string.Equals(x.Name, n, StringComparison.OrdinalIgnoreCase));
                if (b == null) throw new System.Runtime.InteropServices.COMException("The requested member of the collection does not exist.");
                SetRange(b.R.s, b.R.e);
            }
            return Range;
        }
    }

    public class Font
    {
        private readonly Range r;
        internal Font(Range r) { this.r = r; }

        private T Get<T>(Func<Fmt, T> g, T undefined)
        {
            Story st = r.St;
            if (st.Len == 0) return g(Fmt.Default);
            if (r.e == r.s) return g(st.F[r.s > 0 ? r.s - 1 : 0]);
            T v = g(st.F[r.s]);
            for (int i = r.s + 1; i < r.e; i++) if (!Equals(g(st.F[i]), v)) return undefined;
            return v;
        }

        /// <summary>Sets the value on every character; wdUndefined (a mixed value read back) changes nothing.</summary>
        private void Set(object value, Func<Fmt, Fmt> f) { if (!Equals(value, 9999999) && !Equals(value, 9999999f) && !Equals(value, "")) lock (r.St.Doc.Sync) r.St.Format(r.s, r.e, f); }

        public WdColor Color { get { return (WdColor)Get(f => f.Color, 9999999); } set { Set((int)value, f => { f.Color = (int)value; return f; }); } }
        public float Size { get { return Get(f => f.Size, 9999999f); } set { Set(value, f => { f.Size = value; return f; }); } }
        public string Name { get { return Get(f => f.Name, ""); } set { Set(value, f => { f.Name = value; return f; }); } }
        public int Bold { get { return Get(f => f.Bold, 9999999); } set { Set(value, f => { f.Bold = value != 0 ? -1 : 0; return f; }); } }
        public int Hidden { get { return Get(f => f.Hidden, 9999999); } set { Set(value, f => { f.Hidden = value != 0 ? -1 : 0; return f; }); } }
        public int Superscript { get { return Get(f => f.Sup, 9999999); } set { Set(value, f => { f.Sup = value != 0 ? -1 : 0; if (value != 0) f.Sub = 0; return f; }); } }
        public int Subscript { get { return Get(f => f.Sub, 9999999); } set { Set(value, f => { f.Sub = value != 0 ? -1 : 0; if (value != 0) f.Sup = 0; return f; }); } }
        public Shading Shading { get { return new Shading(r); } }
        internal WdColor Shade { get { return (WdColor)Get(f => f.Shade, 9999999); } }
        internal int Tex { get { return Get(f => f.Texture, 9999999); } }
    }

    public class TextRetrievalMode { public bool IncludeHiddenText { get; set; } }

    public class Shading
    {
        private readonly Range r;
        internal Shading(Range r) { this.r = r; }
        public WdColor BackgroundPatternColor { get { return r.Font.Shade; } set { if ((int)value != 9999999) lock (r.St.Doc.Sync) r.St.Format(r.s, r.e, f => { f.Shade = (int)value; return f; }); } }
        public WdTextureIndex Texture { get { return (WdTextureIndex)r.Font.Tex; } set { lock (r.St.Doc.Sync) r.St.Format(r.s, r.e, f => { f.Texture = (int)value; return f; }); } }
    }

    /// <summary>Paragraph alignment is not kept; paragraph shading is the characters' shading.</summary>
    public class ParagraphFormat
    {
        private readonly Range r;
        internal ParagraphFormat(Range r) { this.r = r; }
        public WdParagraphAlignment Alignment { get; set; }
        public ParagraphFormat Duplicate { get { return new ParagraphFormat(null) { Alignment = Alignment }; } }
        public Shading Shading { get { return new Shading(r); } }
    }

    public class ListFormat
    {
        /// <summary>
        /// Does nothing in this stub, while Word removes the numbers or bullets from the range.
        /// </summary>
        public void RemoveNumbers(ref object NumberType) { }
    }

    /// <summary>1-based collection as Word's are.</summary>
    public class Coll<T> : IEnumerable
    {
        internal readonly List<T> L;
        internal Coll(IEnumerable<T> items) { L = items.ToList(); }
        public int Count { get { return L.Count; } }
        public T this[int Index] { get { if (Index < 1 || Index > L.Count) throw new System.Runtime.InteropServices.COMException("The requested member of the collection does not exist."); return L[Index - 1]; } }
        public T First { get { return this[1]; } }
        public T Last { get { return this[L.Count]; } }
        public IEnumerator GetEnumerator() { return L.GetEnumerator(); }
    }

    public enum WdInlineShapeType { wdInlineShapeEmbeddedOLEObject = 1, wdInlineShapePicture = 3 }
    public class InlineShapes : Coll<InlineShape> { internal InlineShapes(IEnumerable<InlineShape> i) : base(i) { } }

    public class InlineShape
    {
        internal InlineShape(Range r) { Range = r; }
        public Range Range { get; private set; }
        /// <summary>
        /// Always reports a picture in this stub, while Word reports each shape's actual type, such
        /// as an embedded OLE object.
        /// </summary>
        public WdInlineShapeType Type { get { return WdInlineShapeType.wdInlineShapePicture; } }
    }

    public class Paragraphs : Coll<Paragraph> { internal Paragraphs(IEnumerable<Paragraph> i) : base(i) { } }
    public class Sentences : Coll<Range> { internal Sentences(IEnumerable<Range> i) : base(i) { } }
    public class Words : Coll<Range> { internal Words(IEnumerable<Range> i) : base(i) { } }
    public class Characters : Coll<Range> { internal Characters(IEnumerable<Range> i) : base(i) { } }

    public class Paragraph
    {
        private readonly Range r;
        internal Paragraph(Range r) { this.r = r; }
        public Range Range { get { return r.Duplicate; } }
        /// <summary>
        /// Assigning Format is ignored in this stub, while Word applies the assigned formatting to
        /// the paragraph.
        /// </summary>
        public ParagraphFormat Format { get { return new ParagraphFormat(r); } set { } }

        public Paragraph Next(ref object Count)
        {
            int a = r.e;
            for (int i = 1; i < Range.Int(Count, 1); i++) a = r.St.After(WdUnits.wdParagraph, a);
            return a >= r.St.Len ? null : new Paragraph(new Range(r.St, a, r.St.After(WdUnits.wdParagraph, a)));
        }
    }
}
