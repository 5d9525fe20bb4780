// Stand-in for Word's document window: shows the Word stand-in's document in a RichTextBox and keeps
// both in step. Typing edits the document; edits the add-in makes through the interop redraw the view
// when they pause.
// Hidden text is left out unless the view shows it, deleted revisions are struck through, shading is
// painted over the text (Mono's RichTextBox draws no background colours).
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
        private string shown = "", sig = "";
        private List<Tuple<int, int, Color>> shades = new List<Tuple<int, int, Color>>();
        private volatile bool dirty, changing;
        private bool rendering, selPending, justEdited;
        private int selS = -1, selE = -1;
        private readonly Timer timer = new Timer { Interval = 150 };

        /// <summary>Raised when the user has moved the selection (the Word selection is already updated).</summary>
        public event Action UserSelectionChanged;

        public DocView()
        {
            HideSelection = false;
            WordWrap = true;
            DetectUrls = false;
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
            string s = sb.ToString();
            map = m;
            if (s == shown && runs.ToString() == sig) { ShowSelection(); return; }
            rendering = true;
            shown = s;
            sig = runs.ToString();
            shades = new List<Tuple<int, int, Color>>();
            // The text and its runs' formats go in at once as RTF: the box lays out its text again for each
            // format set on a selection, which froze the window for minutes on a document of some pages.
            StringBuilder rtf = new StringBuilder(), colors = new StringBuilder();
            List<int> ones = new List<int>();
            for (int a = 0, n = 1; a < fm.Count; n++)
            {
                int b = a + 1;
                while (b < fm.Count && fm[b].Same(fm[a])) b++;
                colors.Append(@"\red").Append(fm[a].Color.R).Append(@"\green").Append(fm[a].Color.G).Append(@"\blue").Append(fm[a].Color.B).Append(';');
                rtf.Append(@"\cf").Append(n).Append(fm[a].Bold ? @"\b" : @"\b0").Append(fm[a].Strike ? @"\strike " : @"\strike0 ");
                for (int i = a; i < b; i++)
                    rtf.Append(s[i] == '\n' ? @"\par " : s[i] == '\t' ? @"\tab " : s[i] == '\\' || s[i] == '{' || s[i] == '}' ? "\\" + s[i] : s[i] > 126 ? @"\u" + (short)s[i] + "?" : s[i].ToString());
                if (b - a == 1) ones.Add(a);
                if (!Auto(fm[a].Shade)) shades.Add(Tuple.Create(a, b, ToColor(fm[a].Shade)));
                a = b;
            }
            Rtf = @"{\rtf1\ansi{\fonttbl{\f0 " + Font.Name + @";}}{\colortbl;" + colors + @"}\f0\fs" + Math.Round(Font.SizeInPoints * 2) + rtf + "}";
            // Mono's RTF reader keeps the format before a run of one character for it: those are set here.
            foreach (int a in ones)
            {
                Select(a, 1);
                SelectionColor = fm[a].Color;
                SelectionFont = new Font(Font, (fm[a].Bold ? FontStyle.Bold : 0) | (fm[a].Strike ? FontStyle.Strikeout : 0));
            }
            selS = -1;
            ShowSelection();
            rendering = false;
            Invalidate();
        }

        private struct Fmtd
        {
            public Color Color; public bool Bold, Strike; public int Shade;
            public bool Same(Fmtd o) { return Color == o.Color && Bold == o.Bold && Strike == o.Strike && Shade == o.Shade; }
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
            if ((r.Text ?? "").IndexOf('\a') >= 0) { shown = null; Render(); return; }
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

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x000F && shades.Count > 0) PaintShades();
        }

        private void PaintShades()
        {
            int first = GetCharIndexFromPosition(Point.Empty), last = GetCharIndexFromPosition(new Point(Width, Height)) + 1;
            using (Graphics g = CreateGraphics())
                foreach (Tuple<int, int, Color> s in shades.Where(x => x.Item2 > first && x.Item1 < last))
                    using (Brush br = new SolidBrush(Color.FromArgb(90, s.Item3)))
                        for (int i = Math.Max(s.Item1, first); i < Math.Min(s.Item2, last); i++)
                        {
                            Point p = GetPositionFromCharIndex(i), n = GetPositionFromCharIndex(i + 1);
                            int w = n.Y == p.Y && n.X > p.X ? n.X - p.X : 6;
                            g.FillRectangle(br, p.X, p.Y, w, Font.Height);
                        }
        }
    }
}
