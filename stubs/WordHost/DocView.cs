// Stand-in for Word's document window: shows the Word stand-in's document in a RichTextBox and keeps
// both in step. Typing edits the document; edits the add-in makes through the interop redraw the view
// when they pause.
// Hidden text is left out unless the view shows it, deleted revisions are struck through, shading is
// painted behind the text after each paint (Mono's RichTextBox draws no background colours).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    internal sealed class DocView : RichTextBox
    {
        private Word.Document doc;
        private List<int> map = new List<int>();
        private List<Fmtd> fmts = new List<Fmtd>();
        private string shown = "", sig = "";
        private List<Tuple<int, int, Color>> shades = new List<Tuple<int, int, Color>>();
        private volatile bool dirty, changing;
        private bool rendering, selPending, justEdited;
        private int selS = -1, selE = -1, laidWidth;
        private Rectangle painting;
        private readonly Timer timer = new Timer { Interval = 150 };

        /// <summary>Raised when the user has moved the selection (the Word selection is already updated).</summary>
        public event Action UserSelectionChanged;

        public DocView()
        {
            HideSelection = false;
            WordWrap = true;
            DetectUrls = false;
            // Always shown: Mono hides a bar that it sets up while the window is disabled (a dialog is open), and a
            // bar that came and went would wrap the lines again.
            ScrollBars = RichTextBoxScrollBars.ForcedVertical;
            Font = new Font(FontFamily.GenericSansSerif, 10f);
            timer.Tick += (o, e) => Tick();
            timer.Start();
        }

        public void Bind(Word.Document d)
        {
            doc = d;
            d.Changed += (o, e) => dirty = changing = true;
            Render();
        }

        private static Color ToColor(int c) { return Color.FromArgb(c & 0xFF, (c >> 8) & 0xFF, (c >> 16) & 0xFF); }
        private static bool Auto(int c) { return c == (int)Word.WdColor.wdColorAutomatic || c < 0; }

        private void Render()
        {
            dirty = false;
            if (doc == null) return;
            Word.Fmt[] f;
            string t = doc.Snapshot(out f);
            Word.View v = doc.ActiveWindow.View;
            bool hidden = v.ShowHiddenText || v.ShowAll, del = doc.ShowRevisions && v.ShowInsertionsAndDeletions;
            HashSet<int> rowEnds = new HashSet<int>();
            foreach (Word.Table tb in doc.Tables) foreach (Word.Row r in tb.Rows) rowEnds.Add(r.Range.End - 2);
            StringBuilder sb = new StringBuilder(), runs = new StringBuilder();
            List<int> m = new List<int>();
            List<Fmtd> fm = new List<Fmtd>();
            for (int i = 0; i < t.Length; i++)
            {
                char c = t[i];
                if ((f[i].Hidden != 0 && !hidden) || (f[i].Rev == 2 && !del) || c == '\a') continue;
                if (c == '\r') c = i + 1 < t.Length && t[i + 1] == '\a' && !rowEnds.Contains(i) ? '\t' : '\n';
                else if (c == '\v' || c == '\f') c = '\n';
                else if (c < ' ' && c != '\t') continue;
                sb.Append(c);
                m.Add(i);
                fm.Add(new Fmtd { Color = Auto(f[i].Color) ? ForeColor : ToColor(f[i].Color), Bold = f[i].Bold != 0, Strike = f[i].Rev == 2, Shade = f[i].Shade });
            }
            for (int i = 0; i < fm.Count; i++) if (i == 0 || !fm[i].Same(fm[i - 1])) runs.Append(i).Append(fm[i]).Append(';');
            string s = sb.ToString(), old = shown;
            map = m;
            if (s == old && runs.ToString() == sig) { ShowSelection(); return; }
            // The span that changed: [p, old.Length - q) of the old text is [p, s.Length - q) of the new one.
            int p = 0, q = 0;
            while (p < old.Length && p < s.Length && old[p] == s[p] && fmts[p].Same(fm[p])) p++;
            while (q < old.Length - p && q < s.Length - p && old[old.Length - 1 - q] == s[s.Length - 1 - q] && fmts[old.Length - 1 - q].Same(fm[s.Length - 1 - q])) q++;
            rendering = true;
            shown = s;
            sig = runs.ToString();
            fmts = fm;
            shades = new List<Tuple<int, int, Color>>();
            for (int a = 0, b; a < fm.Count; a = b)
            {
                for (b = a + 1; b < fm.Count && fm[b].Same(fm[a]); b++) { }
                if (!Auto(fm[a].Shade)) shades.Add(Tuple.Create(a, b, ToColor(fm[a].Shade)));
            }
            if (s != old && Text == s)
            {
                // What the user typed is in the box already: only its formats are set.
                for (int a = p, b; a < s.Length - q; a = b)
                {
                    for (b = a + 1; b < s.Length - q && fm[b].Same(fm[a]); b++) { }
                    Format(a, b);
                }
                selS = -1;
                ShowSelection();
            }
            else
            {
                int top = GetCharIndexFromPosition(new Point(1, 1));
                Load(top <= p ? top : top >= old.Length - q ? top + s.Length - old.Length : p);
            }
            rendering = false;
        }

        /// <summary>Sets the whole text into the box with its runs' formats, with the character top on its first line.</summary>
        private void Load(int top)
        {
            rendering = true;
            laidWidth = Width;
            // The text and its runs' formats go in at once as RTF: the box lays out its text again for each
            // format set on a selection, which froze the window for minutes on a document of some pages.
            StringBuilder rtf = new StringBuilder(), colors = new StringBuilder();
            List<int> ones = new List<int>();
            for (int a = 0, n = 1; a < fmts.Count; n++)
            {
                int b = a + 1;
                while (b < fmts.Count && fmts[b].Same(fmts[a])) b++;
                colors.Append(@"\red").Append(fmts[a].Color.R).Append(@"\green").Append(fmts[a].Color.G).Append(@"\blue").Append(fmts[a].Color.B).Append(';');
                rtf.Append(@"\cf").Append(n).Append(fmts[a].Bold ? @"\b" : @"\b0").Append(fmts[a].Strike ? @"\strike " : @"\strike0 ");
                for (int i = a; i < b; i++)
                    rtf.Append(shown[i] == '\n' ? @"\par " : shown[i] == '\t' ? @"\tab " : shown[i] == '\\' || shown[i] == '{' || shown[i] == '}' ? "\\" + shown[i] : shown[i] > 126 ? @"\u" + (short)shown[i] + "?" : shown[i].ToString());
                if (b - a == 1) ones.Add(a);
                a = b;
            }
            Rtf = @"{\rtf1\ansi{\fonttbl{\f0 " + Font.Name + @";}}{\colortbl;" + colors + @"}\f0\fs" + Math.Round(Font.SizeInPoints * 2) + rtf + "}";
            // Mono's RTF reader keeps the format before a run of one character for it: those are set here.
            foreach (int a in ones) Format(a, a + 1);
            // The box scrolls a caret above its view to its top.
            if (top > 0) { Select(TextLength, 0); Select(top, 0); }
            selS = -1;
            ShowSelection();
            rendering = false;
            Invalidate();
        }

        /// <summary>Sets the colour and font of the box's characters [a, b) from the document's.</summary>
        private void Format(int a, int b)
        {
            // Each format set lays out the lines again: only what differs is set.
            Select(a, b - a);
            if (SelectionColor.ToArgb() != fmts[a].Color.ToArgb()) SelectionColor = fmts[a].Color;
            if (SelectionFont == null || SelectionFont.Style != fmts[a].Style) SelectionFont = new Font(Font, fmts[a].Style);
        }

        private struct Fmtd
        {
            public Color Color; public bool Bold, Strike; public int Shade;
            public bool Same(Fmtd o) { return Color == o.Color && Bold == o.Bold && Strike == o.Strike && Shade == o.Shade; }
            public FontStyle Style { get { return (Bold ? FontStyle.Bold : 0) | (Strike ? FontStyle.Strikeout : 0); } }
            public override string ToString() { return Color.ToArgb() + "," + Bold + "," + Strike + "," + Shade; }
        }

        private int Disp(int p) { int k = map.BinarySearch(p); return k >= 0 ? k : ~k; }
        private int DocPos(int k) { return k < map.Count ? map[k] : Math.Max(0, doc.Content.End - 1); }

        /// <summary>Shows the Word selection when the add-in (or an edit) has moved it.</summary>
        private void ShowSelection()
        {
            Word.Selection ws = doc.ActiveWindow.Selection;
            if (ws.Start == selS && ws.End == selE) return;
            selS = ws.Start; selE = ws.End;
            bool was = rendering;
            rendering = true;
            int a = Disp(selS);
            Select(a, Math.Max(0, Disp(selE) - a));
            rendering = was;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!rendering) Edit();
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!rendering) selPending = true;
        }

        /// <summary>Applies what the user typed or deleted to the document.</summary>
        private void Edit()
        {
            if (doc == null) return;
            string now = Text;
            if (now == shown) return;
            int p = 0, q = 0;
            while (p < now.Length && p < shown.Length && now[p] == shown[p]) p++;
            while (q < now.Length - p && q < shown.Length - p && now[now.Length - 1 - q] == shown[shown.Length - 1 - q]) q++;
            int a = DocPos(p), end = shown.Length - q, b = end > p ? map[end - 1] + 1 : a, last = doc.Content.End - 1;
            if (b > last) b = Math.Max(a, last);
            object oa = a, ob = b;
            Word.Range r = doc.Range(ref oa, ref ob);
            if ((r.Text ?? "").IndexOf('\a') >= 0) { sig = null; Render(); return; }
            Word.View v = doc.ActiveWindow.View;
            r.Text = now.Substring(p, now.Length - q - p).Replace('\n', '\r');
            if (r.End > r.Start && r.Font.Hidden != 0 && !v.ShowHiddenText && !v.ShowAll) r.Font.Hidden = 0;
            doc.ActiveWindow.Selection.SetRange(r.End, r.End);
            justEdited = true;
            Render();
        }

        private void Tick()
        {
            if (doc == null || rendering) return;
            // The view is set again when the changes pause: setting it after each change of a run took most of
            // the run's time, more with each sentence the document grew by.
            if (dirty && !changing) Render();
            changing = false;
            if (selPending && MouseButtons == MouseButtons.None)
            {
                selPending = false;
                int a = DocPos(SelectionStart), b = SelectionLength == 0 ? a : map[Math.Min(map.Count, SelectionStart + SelectionLength) - 1] + 1;
                Word.Selection ws = doc.ActiveWindow.Selection;
                bool moved = ws.Start != a || ws.End != b;
                ws.SetRange(a, b);
                selS = ws.Start; selE = ws.End;
                if (moved && !justEdited && UserSelectionChanged != null) UserSelectionChanged();
                justEdited = false;
            }
            else if (!selPending) ShowSelection();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Mono's box mixes up the formats of its lines when it wraps them again at another width (its next paint
            // throws): the text is set afresh at the new width instead.
            bool again = IsHandleCreated && Width != laidWidth && shown.Length > 0;
            int top = again ? GetCharIndexFromPosition(new Point(1, 1)) : 0;
            laidWidth = Width;
            if (again)
            {
                rendering = true;
                Clear();
                rendering = false;
            }
            base.OnSizeChanged(e);
            if (again) Load(top);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            painting = e.ClipRectangle;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x000F) painting = Rectangle.Empty;
            base.WndProc(ref m);
            if (m.Msg == 0x000F && shades.Count > 0 && !painting.IsEmpty) PaintShades(painting);
        }

        /// <summary>Paints the shading in the area that a paint has just drawn, and the text again over it; the
        /// selection keeps the box's colours.</summary>
        private void PaintShades(Rectangle clip)
        {
            int first = GetCharIndexFromPosition(new Point(0, clip.Top)), last = GetCharIndexFromPosition(new Point(Width, clip.Bottom)) + 1;
            int selA = SelectionStart, selB = selA + SelectionLength;
            using (Graphics g = CreateGraphics())
            {
                g.SetClip(clip);
                foreach (Tuple<int, int, Color> s in shades.Where(x => x.Item2 > first && x.Item1 < last))
                {
                    Fmtd f = fmts[s.Item1];
                    Color fore = !Enabled && f.Color.ToArgb() == SystemColors.WindowText.ToArgb() ? SystemColors.GrayText : f.Color;
                    using (Brush back = new SolidBrush(s.Item3), text = new SolidBrush(fore))
                    using (Font font = new Font(Font, f.Style))
                        for (int i = Math.Max(s.Item1, first), j; i < Math.Min(s.Item2, last); i = j)
                        {
                            // A piece on one line; a tab or paragraph end is a piece of its own.
                            Point p = GetPositionFromCharIndex(i);
                            bool sel = selA <= i && i < selB, mark = shown[i] < ' ';
                            for (j = i + 1; j < s.Item2 && !mark && shown[j] >= ' ' && (selA <= j && j < selB) == sel && GetPositionFromCharIndex(j).Y == p.Y; j++) { }
                            if (sel) continue;
                            Point n = GetPositionFromCharIndex(j);
                            string piece = mark ? "" : shown.Substring(i, j - i);
                            float w = n.Y == p.Y && n.X > p.X ? n.X - p.X : mark ? 6 : g.MeasureString(piece, font, PointF.Empty, StringFormat.GenericTypographic).Width;
                            g.FillRectangle(back, p.X, p.Y, w, Font.Height);
                            g.DrawString(piece, font, text, p.X, p.Y, StringFormat.GenericTypographic);
                        }
                }
            }
        }
    }
}
