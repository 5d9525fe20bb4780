// Stand-in for Word's document storage (part of Microsoft.Office.Interop.Word, which is not served
// here): one story of text as Word exposes it ("\r" paragraph mark, "\r\a" cell/row end, "\v" line
// break, "\x05" comment mark), formatting kept per character, and the live positions of ranges,
// bookmarks, comments and tables that move with inserts and deletes as Word's do.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>Formatting of one character (colours are WdColor values). Rev: 1 inserted, 2 deleted revision.</summary>
    public struct Fmt
    {
        public int Color, Shade, Texture, Bold, Hidden, Sup, Sub, Rev;
        public float Size;
        public string Name;
        /// <summary>
        /// Fixed at automatic colour, 12 points and Times New Roman, so new stories and
        /// Selection.ClearFormatting use these values. Word takes these values from the document's
        /// styles.
        /// </summary>
        public static readonly Fmt Default = new Fmt { Color = (int)WdColor.wdColorAutomatic, Shade = (int)WdColor.wdColorAutomatic, Size = 12, Name = "Times New Roman" };
        public bool Same(Fmt o) { return Color == o.Color && Shade == o.Shade && Texture == o.Texture && Bold == o.Bold && Hidden == o.Hidden && Sup == o.Sup && Sub == o.Sub && Rev == o.Rev && Size == o.Size && Name == o.Name; }
    }

    internal sealed class Story
    {
        internal readonly Document Doc;
        internal readonly bool Main;
        internal readonly StringBuilder T = new StringBuilder();
        internal readonly List<Fmt> F = new List<Fmt>();
        private readonly List<WeakReference> trk = new List<WeakReference>();
        private int ver, cacheVer = -1;
        private readonly Dictionary<WdUnits, int[]> cache = new Dictionary<WdUnits, int[]>();

        internal Story(Document doc, bool main, string text) { Doc = doc; Main = main; Insert(0, text, Fmt.Default); }

        internal int Len { get { return T.Length; } }

        internal void Track(Range r)
        {
            lock (Doc.Sync)
            {
                if (trk.Count > 256 && trk.Count % 256 == 0) trk.RemoveAll(w => !w.IsAlive);
                trk.Add(new WeakReference(r));
            }
        }

        private IEnumerable<Range> Live()
        {
            foreach (WeakReference w in trk.ToArray()) { Range r = w.Target as Range; if (r != null) yield return r; }
        }

        internal string Sub(int a, int b) { lock (Doc.Sync) return T.ToString(a, b - a); }

        /// <summary>The text of [a,b) as Range.Text gives it: hidden text left out unless the view shows it, deleted
        /// revisions left out while Options.DeletedTextMark hides them (map: the position of each character returned,
        /// null when nothing was left out).</summary>
        internal string Visible(int a, int b, out List<int> map)
        {
            lock (Doc.Sync)
            {
                map = null;
                bool hidden = Main && !Doc.Win.View.ShowHiddenText && !Doc.Win.View.ShowAll;
                bool deleted = Main && Doc.Application.Options.DeletedTextMark == WdDeletedTextMark.wdDeletedTextMarkHidden;
                if (!hidden && !deleted) return T.ToString(a, b - a);
                StringBuilder sb = new StringBuilder();
                map = new List<int>();
                for (int i = a; i < b; i++) if (!(hidden && F[i].Hidden != 0) && !(deleted && F[i].Rev == 2)) { sb.Append(T[i]); map.Add(i); }
                return sb.ToString();
            }
        }

        internal Fmt FmtFor(int a, int b)
        {
            if (F.Count == 0) return Fmt.Default;
            Fmt f = F[b > a ? a : (a > 0 ? a - 1 : Math.Min(a, F.Count - 1))];
            f.Rev = 0;
            return f;
        }

        /// <summary>Replaces [a,b) by t; with revisions tracked the old text stays marked deleted.</summary>
        internal void Replace(int a, int b, string t, Range self, Fmt? fmt)
        {
            lock (Doc.Sync) Edit(a, b, t, self, fmt);
            Changed();
        }

        private void Edit(int a, int b, string t, Range self, Fmt? fmt)
        {
            t = t.Replace("\r\n", "\r").Replace('\n', '\r');
            Fmt f = fmt ?? FmtFor(a, b);
            if (Main && Doc.TrackRevisions)
            {
                for (int i = b - 1; i >= a; i--)
                {
                    if (F[i].Rev == 1) { Remove(i, i + 1); b--; }
                    else { Fmt x = F[i]; x.Rev = 2; F[i] = x; }
                }
                a = b;
                if (t.Length > 0) f.Rev = 1;
            }
            else Remove(a, b);
            Insert(a, t, f);
            if (self != null) { self.s = a; self.e = a + t.Length; }
        }

        internal void Remove(int a, int b)
        {
            if (b <= a) return;
            if (Main) Doc.BeforeRemove(a, b);
            T.Remove(a, b - a);
            F.RemoveRange(a, b - a);
            int n = b - a;
            foreach (Range r in Live())
            {
                r.s = r.s >= b ? r.s - n : (r.s > a ? a : r.s);
                r.e = r.e >= b ? r.e - n : (r.e > a ? a : r.e);
            }
            if (Main) Doc.AfterRemove();
        }

        internal void Insert(int p, string t, Fmt f)
        {
            if (string.IsNullOrEmpty(t)) return;
            T.Insert(p, t);
            Fmt[] fs = new Fmt[t.Length];
            for (int i = 0; i < fs.Length; i++) fs[i] = f;
            F.InsertRange(p, fs);
            foreach (Range r in Live())
            {
                if (r.s > p) r.s += t.Length;
                if (r.e > p) r.e += t.Length;
            }
        }

        internal void Format(int a, int b, Func<Fmt, Fmt> set)
        {
            lock (Doc.Sync) for (int i = a; i < b; i++) F[i] = set(F[i]);
            Changed();
        }

        internal void Changed()
        {
            ver++;
            Doc.OnChanged();
        }

        #region units

        /// <summary>Sorted unit boundaries of the story (0 and Len included).</summary>
        internal int[] Bounds(WdUnits u)
        {
            lock (Doc.Sync) return Scan(u);
        }

        private int[] Scan(WdUnits u)
        {
            if (cacheVer != ver) { cache.Clear(); cacheVer = ver; }
            int[] b;
            if (cache.TryGetValue(u, out b)) return b;
            List<int> l = new List<int> { 0 };
            string s = T.ToString();
            int n = s.Length;
            if (u == WdUnits.wdCharacter) for (int i = 1; i <= n; i++) l.Add(i);
            else if (u == WdUnits.wdParagraph || u == WdUnits.wdLine || u == WdUnits.wdSentence)
            {
                for (int i = 0; i < n; i++)
                {
                    char c = s[i];
                    if (c == '\r') { if (i + 1 < n && s[i + 1] == '\a') i++; l.Add(i + 1); }
                    else if (c == '\v' && u == WdUnits.wdLine) l.Add(i + 1);
                    else if (u == WdUnits.wdSentence && ".!?。！？…".IndexOf(c) >= 0)
                    {
                        int j = i + 1;
                        while (j < n && ".!?。！？…\"'”’)]）」』".IndexOf(s[j]) >= 0) j++;
                        int k = j;
                        while (k < n && (s[k] == ' ' || s[k] == '\t' || s[k] == '\u00A0' || s[k] == '\u3000')) k++;
                        if (c > 0x2000 || k > j || k == n || s[k] == '\r') { if (k < n && s[k] != '\r') l.Add(k); i = k - 1; }
                    }
                }
            }
            else if (u == WdUnits.wdWord)
            {
                int i = 0;
                while (i < n)
                {
                    char c = s[i];
                    if (c == '\r' && i + 1 < n && s[i + 1] == '\a') i += 2;
                    else if (c == '\r' || c == '\v' || c == '\f' || c == '\a') i++;
                    else
                    {
                        if (IsWordChar(c) && c < 0x2E80) while (i < n && IsWordChar(s[i]) && s[i] < 0x2E80) i++;
                        else i++;
                        while (i < n && (s[i] == ' ' || s[i] == '\u00A0')) i++;
                    }
                    l.Add(i);
                }
            }
            if (l[l.Count - 1] != n) l.Add(n);
            b = l.ToArray();
            cache[u] = b;
            return b;
        }

        private static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '\''; }

        internal int Floor(WdUnits u, int p) { int[] b = Bounds(u); int i = Array.BinarySearch(b, p); return i >= 0 ? b[i] : b[~i - 1]; }
        internal int After(WdUnits u, int p) { int[] b = Bounds(u); int i = Array.BinarySearch(b, p); i = i >= 0 ? i + 1 : ~i; return i < b.Length ? b[i] : Len; }
        internal int Before(WdUnits u, int p) { int[] b = Bounds(u); int i = Array.BinarySearch(b, p); i = i >= 0 ? i - 1 : ~i - 1; return i >= 0 ? b[i] : 0; }
        internal int Ceil(WdUnits u, int p) { int f = Floor(u, p); return f == p ? p : After(u, p); }

        /// <summary>The units [a,b) that overlap [s,e) (for an empty range, the one holding s).</summary>
        internal List<int[]> Units(WdUnits u, int s, int e)
        {
            List<int[]> r = new List<int[]>();
            if (Len == 0) return r;
            int a = Floor(u, Math.Min(s, Len - 1));
            while (a < Len && (a < e || r.Count == 0)) { int b = After(u, a); r.Add(new[] { a, b }); a = b; }
            return r;
        }

        #endregion
    }
}
