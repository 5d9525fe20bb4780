// Stand-in for Word's Find/Replacement (Microsoft.Office.Interop.Word is not served here): Word's
// search syntax (^p ^t ^l ^m ^b ^g ^? ^# ^$ ^w ^nnn, wildcards) turned into a regular expression,
// searching within a range or on from it, with wrap, whole-word and replace one/all (^& ^c ^p ...).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public class Replacement
    {
        public string Text { get; set; }
        /// <summary>
        /// Empty in this stub, unlike Word, which clears any formatting set for the replacement
        /// text.
        /// </summary>
        public void ClearFormatting() { }
    }

    public class Find
    {
        private readonly Range owner;
        private int lastS = -1, lastE = -1;

        internal Find(Range owner) { this.owner = owner; Replacement = new Replacement(); Text = ""; Forward = true; }

        public string Text { get; set; }
        public Replacement Replacement { get; private set; }
        public bool Forward { get; set; }
        public bool Found { get; private set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool MatchWildcards { get; set; }
        public bool MatchByte { get; set; }
        public bool Format { get; set; }
        public WdFindWrap Wrap { get; set; }
        /// <summary>
        /// Empty here, unlike Word, which clears the formatting criteria of the search.
        /// </summary>
        public void ClearFormatting() { }

        private static bool Given(object o) { return o != null && !(o is Missing); }

        /// <summary>
        /// MatchSoundsLike, MatchAllWordForms, Format, MatchKashida, MatchDiacritics,
        /// MatchAlefHamza and MatchControl are ignored, as are the Format and MatchByte properties,
        /// unlike Word, which applies them to the search.
        /// </summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            if (Given(FindText)) Text = FindText.ToString();
            if (Given(MatchCase)) this.MatchCase = Convert.ToBoolean(MatchCase);
            if (Given(MatchWholeWord)) this.MatchWholeWord = Convert.ToBoolean(MatchWholeWord);
            if (Given(MatchWildcards)) this.MatchWildcards = Convert.ToBoolean(MatchWildcards);
            if (Given(Forward)) this.Forward = Convert.ToBoolean(Forward);
            if (Given(Wrap)) this.Wrap = (WdFindWrap)Convert.ToInt32(Wrap);
            if (Given(ReplaceWith)) Replacement.Text = ReplaceWith.ToString();
            WdReplace mode = Given(Replace) ? (WdReplace)Convert.ToInt32(Replace) : WdReplace.wdReplaceNone;
            Found = false;
            if (string.IsNullOrEmpty(Text)) return false;

            Story st = owner.St;
            Regex re = new Regex(Pattern(Text, this.MatchWildcards, this.MatchWholeWord), this.MatchCase || this.MatchWildcards ? RegexOptions.None : RegexOptions.IgnoreCase);
            List<int> map;
            string t = st.Visible(0, st.Len, out map);
            bool after = owner.s == lastS && owner.e == lastE;
            bool inside = owner.s < owner.e && (mode == WdReplace.wdReplaceAll || !after);
            int a = inside ? owner.s : (this.Forward ? owner.e : 0), b = inside ? owner.e : (this.Forward ? st.Len : owner.s);
            bool wrap = this.Wrap == WdFindWrap.wdFindContinue;

            if (mode == WdReplace.wdReplaceAll)
            {
                if (wrap && !inside) { a = 0; b = st.Len; }
                List<Hit> all = Matches(re, t, map, a, b).ToList();
                for (int i = all.Count - 1; i >= 0; i--) Put(st, all[i], null);
                return Found = all.Count > 0;
            }

            Hit m = Pick(Matches(re, t, map, a, b));
            if (m == null && wrap) m = Pick(this.Forward ? Matches(re, t, map, 0, a) : Matches(re, t, map, b, st.Len));
            if (m == null) return false;
            if (mode == WdReplace.wdReplaceOne) Put(st, m, owner);
            else owner.SetRange(m.S, m.E);
            lastS = owner.s; lastE = owner.e;
            return Found = true;
        }

        private class Hit { public int S, E; public Match M; }

        private Hit Pick(IEnumerable<Hit> ms) { return Forward ? ms.FirstOrDefault() : ms.LastOrDefault(); }

        /// <summary>Matches in the searched text (hidden text left out unless shown) that lie within [a,b) of the story.</summary>
        private static IEnumerable<Hit> Matches(Regex re, string t, List<int> map, int a, int b)
        {
            if (b <= a) yield break;
            foreach (Match m in re.Matches(t))
            {
                if (m.Length == 0) continue;
                int s = map == null ? m.Index : map[m.Index], e = map == null ? m.Index + m.Length : map[m.Index + m.Length - 1] + 1;
                if (s >= b) yield break;
                if (s >= a && e <= b) yield return new Hit { S = s, E = e, M = m };
            }
        }

        /// <summary>Replaces one match with the replacement text (its ^ codes expanded, ^c = the clipboard).</summary>
        private void Put(Story st, Hit h, Range self)
        {
            Match m = h.M;
            Fmt f = st.FmtFor(h.S, h.E);
            Range cur = new Range(st, h.S, h.E);
            st.Replace(cur.s, cur.e, "", cur, f);
            int start = cur.s, p = cur.s;
            string r = Replacement.Text ?? "";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < r.Length; i++)
            {
                char c = r[i];
                if (c == '\\' && MatchWildcards && i + 1 < r.Length && char.IsDigit(r[i + 1])) { sb.Append(m.Groups[r[++i] - '0'].Value); continue; }
                if (c != '^' || i + 1 >= r.Length) { sb.Append(c); continue; }
                char d = r[++i];
                if (d == 'c') { p = Ins(st, p, sb, f); p = Clip.InsertAt(st, p); }
                else if (d == '&') sb.Append(m.Value);
                else sb.Append(Code(d, r, ref i) ?? d.ToString());
            }
            p = Ins(st, p, sb, f);
            if (self != null) self.SetRange(start, p);
        }

        private static int Ins(Story st, int p, StringBuilder sb, Fmt f)
        {
            if (sb.Length == 0) return p;
            Range r = new Range(st, p, p);
            st.Replace(p, p, sb.ToString(), r, f);
            sb.Length = 0;
            return r.e;
        }

        private static string Code(char d, string s, ref int i)
        {
            switch (d)
            {
                case 'p': return "\r";
                case 't': return "\t";
                case 'l': return "\v";
                case 'm': case 'b': return "\f";
                case 'g': return "\x01";
                case '^': return "^";
            }
            if (!char.IsDigit(d)) return null;
            int j = i;
            while (j + 1 < s.Length && j - i < 4 && char.IsDigit(s[j + 1])) j++;
            string n = s.Substring(i, j - i + 1);
            i = j;
            return ((char)int.Parse(n)).ToString();
        }

        internal static string Pattern(string text, bool wild, bool whole)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '^' && i + 1 < text.Length)
                {
                    char d = text[++i];
                    string any = d == '?' ? "." : d == '#' ? "\\d" : d == '$' ? "\\p{L}" : d == 'w' ? "[ \\t\\u00A0\\u3000]+" : null;
                    sb.Append(any ?? Regex.Escape(Code(d, text, ref i) ?? d.ToString()));
                }
                else if (wild && c == '\\' && i + 1 < text.Length) sb.Append(Regex.Escape(text[++i].ToString()));
                else if (wild && c == '?') sb.Append('.');
                else if (wild && c == '*') sb.Append(".*?");
                else if (wild && c == '@') sb.Append('+');
                else if (wild && c == '<') sb.Append("\\b(?=\\w)");
                else if (wild && c == '>') sb.Append("\\b(?<=\\w)");
                else if (wild && (c == '[' || c == '{'))
                {
                    int j = text.IndexOf(c == '[' ? ']' : '}', i);
                    if (j < 0) j = text.Length - 1;
                    string g = text.Substring(i, j - i + 1);
                    sb.Append(c == '[' && g.StartsWith("[!") ? "[^" + g.Substring(2) : g);
                    i = j;
                }
                else if (wild && (c == '(' || c == ')')) sb.Append(c);
                else sb.Append(Regex.Escape(c.ToString()));
            }
            if (!whole || wild || text.Length == 0) return sb.ToString();
            return (Latin(text[0]) ? "(?<![\\w])" : "") + sb + (Latin(text[text.Length - 1]) ? "(?![\\w])" : "");
        }

        /// <summary>Whole words are matched only where a word of a spaced script begins or ends (as Word, which does
        /// not apply the option to East Asian text).</summary>
        private static bool Latin(char c)
        {
            return char.IsLetterOrDigit(c) && c < 0x2E80;
        }
    }

    /// <summary>Process-local clipboard of Range.Copy: text, per-character formatting and comments.</summary>
    internal static class Clip
    {
        /// <summary>
        /// Copy fills only these static fields, so nothing reaches the system clipboard and ^c
        /// inserts what they hold, unlike Word, whose Copy places the text on the clipboard and
        /// whose ^c inserts the clipboard's contents.
        /// </summary>
        private static string text;
        private static List<Fmt> fmts;
        private static List<Tuple<int, int, string>> notes;

        internal static void Copy(Range r)
        {
            text = r.St.Sub(r.s, r.e);
            fmts = r.St.F.GetRange(r.s, r.e - r.s);
            notes = r.St.Doc.Cms.Where(c => c.Mark.St == r.St && c.Mark.s >= r.s && c.Mark.s < r.e)
                .Select(c => Tuple.Create(c.Mark.s - r.s, Math.Max(c.Scope.s, r.s) - r.s, c.Body.T.ToString())).ToList();
        }

        internal static int InsertAt(Story st, int p)
        {
            if (string.IsNullOrEmpty(text)) return p;
            st.Replace(p, p, text, null, Fmt.Default);
            int rev = st.F[p].Rev, i = 0;
            st.Format(p, p + text.Length, f => { Fmt c = fmts[i++]; c.Rev = rev; return c; });
            foreach (Tuple<int, int, string> n in notes) st.Doc.Cms.Add(new Comment(st.Doc, p + n.Item2, p + n.Item1, n.Item3));
            st.Changed();
            return p + text.Length;
        }
    }
}
