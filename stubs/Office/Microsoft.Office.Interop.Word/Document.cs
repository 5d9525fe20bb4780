// Stand-in for Word's Document (Microsoft.Office.Interop.Word is not served here): an in-memory
// document opened from and saved to files. A .txt file is plain UTF-8 text; any other name is saved
// in the stand-in's own JSON format, which keeps the text, per-character formatting (and revision
// marks), bookmarks, comments, tables, XML nodes and custom document properties.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Core;
using Newtonsoft.Json;

namespace Microsoft.Office.Interop.Word
{
    public interface _Document
    {
        bool TrackRevisions { get; set; }
    }

    public class Document : _Document
    {
        internal readonly object Sync = new object();
        internal readonly Story Main;
        internal readonly Window Win;
        internal readonly List<Bookmark> Bms = new List<Bookmark>();
        internal readonly List<Comment> Cms = new List<Comment>();
        internal readonly List<Table> Tbls = new List<Table>();
        internal readonly List<XMLNode> Xml = new List<XMLNode>();
        private readonly DocumentProperties props = new DocumentProperties();
        private string propsSnap = "";
        private bool dirty;
        private readonly Application app;

        /// <summary>Stand-in hook: raised after every edit, formatting or view change (for the host's view).</summary>
        public event EventHandler Changed;

        internal Document(Application app, string fullName, string text)
        {
            this.app = app;
            FullName = fullName;
            Main = new Story(this, true, text);
            Win = new Window(this);
            ShowRevisions = true;
            XMLSchemaReferences = new XMLSchemaReferences();
        }

        /// <summary>Stand-in hook for the host's view: the text and each character's formatting.</summary>
        public string Snapshot(out Fmt[] formats)
        {
            lock (Sync) { formats = Main.F.ToArray(); return Main.T.ToString(); }
        }

        internal void OnChanged() { Notify(true); }

        internal void Notify(bool edit)
        {
            if (edit) dirty = true;
            EventHandler h = Changed;
            if (h != null) h(this, EventArgs.Empty);
        }

        internal void BeforeRemove(int a, int b)
        {
            Bms.RemoveAll(m => a <= m.R.s && m.R.e <= b && (m.R.s < m.R.e || (a < m.R.s && m.R.s < b)));
        }

        internal void AfterRemove()
        {
            Cms.RemoveAll(c => c.Mark.s == c.Mark.e);
            Tbls.RemoveAll(t => t.R.s == t.R.e);
        }

        public Application Application { get { return app; } }
        public string FullName { get; private set; }
        public string Name { get { return System.IO.Path.GetFileName(FullName); } }
        public string Path { get { return System.IO.Path.IsPathRooted(FullName) ? System.IO.Path.GetDirectoryName(FullName) : ""; } }
        public bool Saved { get { return !dirty && PropsText() == propsSnap; } set { dirty = !value; if (value) propsSnap = PropsText(); } }
        public bool TrackRevisions { get; set; }
        public bool ShowRevisions { get; set; }
        public Window ActiveWindow { get { return Win; } }
        public object CustomDocumentProperties { get { return props; } }
        public XMLSchemaReferences XMLSchemaReferences { get; private set; }

        public Range Content { get { return new Range(Main, 0, Main.Len); } }
        public Range Range(ref object Start, ref object End) { return new Range(Main, Microsoft.Office.Interop.Word.Range.Int(Start, 0), Microsoft.Office.Interop.Word.Range.Int(End, Main.Len)); }
        public Bookmarks Bookmarks { get { return new Bookmarks(this, null); } }
        public Comments Comments { get { return new Comments(this); } }
        public Tables Tables { get { return new Tables(this, Tbls); } }
        public Characters Characters { get { return Content.Characters; } }
        public Fields Fields { get { return Content.Fields; } }
        /// <summary>
        /// Always an empty collection in this stub, unlike Word, which lists the document's
        /// numbered and bulleted lists.
        /// </summary>
        public Lists Lists { get { return new Lists(); } }
        /// <summary>
        /// Always empty here, unlike Word, which gives every paragraph that belongs to a list.
        /// </summary>
        public ListParagraphs ListParagraphs { get { return new ListParagraphs(); } }

        /// <summary>
        /// Does nothing in this stub, unlike Word, which clears the document's list of actions that
        /// can be undone and redone.
        /// </summary>
        public void UndoClear() { }
        public void Activate() { app.Activate(this); }

        public void Save()
        {
            bool ui = !System.IO.Path.IsPathRooted(FullName), cancel = false;
            app.OnBeforeSave(this, ref ui, ref cancel);
            if (cancel) return;
            string path = FullName;
            if (ui) { path = SaveAsUI != null ? SaveAsUI(this) : null; if (path == null) return; }
            Write(path);
        }

        /// <summary>Stand-in hook: asks the host for a file name when a new document is saved (null: not saved).</summary>
        public static Func<Document, string> SaveAsUI;

        /// <summary>
        /// Only FileName is read here. FileFormat, the passwords, Encoding and the other options
        /// are ignored, and the format follows the file name instead (.txt as plain text, anything
        /// else as this stub's JSON), unlike Word, which writes the format FileFormat names.
        /// </summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            bool ui = false, cancel = false;
            app.OnBeforeSave(this, ref ui, ref cancel);
            if (cancel) return;
            Write(FileName == null || FileName is System.Reflection.Missing ? FullName : System.IO.Path.GetFullPath(FileName.ToString()));
        }

        /// <summary>
        /// Only wdSaveChanges saves. wdPromptToSaveChanges, used when SaveChanges is missing,
        /// closes without asking and without saving, unlike Word, which asks the user.
        /// OriginalFormat and RouteDocument are ignored.
        /// </summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            bool cancel = false;
            app.OnBeforeClose(this, ref cancel);
            if (cancel) throw new COMException("Command failed");
            int save = SaveChanges == null || SaveChanges is System.Reflection.Missing ? (int)WdSaveOptions.wdPromptToSaveChanges
                : SaveChanges is bool ? ((bool)SaveChanges ? -1 : 0) : Convert.ToInt32(SaveChanges);
            if (save == (int)WdSaveOptions.wdSaveChanges && !Saved) Save();
            app.Remove(this);
        }

        #region file

        /// <summary>
        /// Reads only plain text or this stub's JSON: any other file, a .docx among them, becomes
        /// its raw characters read as text, unlike Word, which parses its own file formats.
        /// </summary>
        internal static Document Open(Application app, string path)
        {
            path = System.IO.Path.GetFullPath(path);
            string text = File.ReadAllText(path);
            DocFile f = null;
            if (!path.EndsWith(".txt", StringComparison.OrdinalIgnoreCase) && text.StartsWith("{"))
                try { f = JsonConvert.DeserializeObject<DocFile>(text); } catch (JsonException) { }
            if (f == null || f.ValdaviaWordStandIn != 1)
            {
                text = text.Replace("\r\n", "\r").Replace('\n', '\r');
                Document plain = new Document(app, path, text.EndsWith("\r") ? text : text + "\r");
                plain.Saved = true;
                return plain;
            }
            Document d = new Document(app, path, f.Text);
            int p = 0;
            foreach (Run r in f.Runs) { for (int i = 0; i < r.N; i++) d.Main.F[p + i] = r.F; p += r.N; }
            foreach (Span b in f.Bookmarks) d.Bms.Add(new Bookmark(b.Name, new Range(d.Main, b.S, b.E)));
            foreach (Span c in f.Comments) d.Cms.Add(new Comment(d, c.S, c.E, c.Text));
            foreach (Span t in f.Tables) d.Tbls.Add(new Table(new Range(d.Main, t.S, t.E), t.N));
            foreach (Span x in f.Xml) d.Xml.Add(new XMLNode { BaseName = x.Name, R = new Range(d.Main, x.S, x.E) });
            for (int i = 0; i < f.Xml.Count; i++)
            {
                d.Xml[i].Parent = f.Xml[i].N >= 0 ? d.Xml[f.Xml[i].N] : null;
                foreach (string[] a in f.Xml[i].Attrs) d.Xml[i].Attrs.Add(new XMLNode { BaseName = a[0], Value = a[1] });
            }
            foreach (Span q in f.Properties) d.props.Add(q.Name, false, (MsoDocProperties)q.N, q.Text, null);
            d.TrackRevisions = f.TrackRevisions;
            d.Saved = true;
            return d;
        }

        private void Write(string path)
        {
            if (path.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
            {
                string t = Main.T.ToString().TrimEnd('\r').Replace("\r\a", "\t").Replace("\x05", "");
                File.WriteAllText(path, t.Replace("\r", "\r\n"), new UTF8Encoding(false));
            }
            else
            {
                DocFile f = new DocFile { ValdaviaWordStandIn = 1, Text = Main.T.ToString(), TrackRevisions = TrackRevisions };
                for (int i = 0; i < Main.Len; i++)
                {
                    if (f.Runs.Count > 0 && f.Runs[f.Runs.Count - 1].F.Same(Main.F[i])) f.Runs[f.Runs.Count - 1].N++;
                    else f.Runs.Add(new Run { N = 1, F = Main.F[i] });
                }
                f.Bookmarks = Bms.Select(b => new Span { Name = b.Name, S = b.R.s, E = b.R.e }).ToList();
                f.Comments = Cms.Select(c => new Span { S = c.Scope.s, E = c.Mark.s, Text = c.Body.T.ToString() }).ToList();
                f.Tables = Tbls.Select(t => new Span { S = t.R.s, E = t.R.e, N = t.Cols }).ToList();
                f.Xml = Xml.Select(x => new Span { Name = x.BaseName, S = x.R.s, E = x.R.e, N = Xml.IndexOf(x.Parent), Attrs = x.Attrs.Select(a => new[] { a.BaseName, a.Value }).ToList() }).ToList();
                foreach (DocumentProperty q in props) f.Properties.Add(new Span { Name = q.Name, N = (int)q.Type, Text = Convert.ToString(q.Value) });
                File.WriteAllText(path, JsonConvert.SerializeObject(f), new UTF8Encoding(false));
            }
            FullName = path;
            Saved = true;
            Notify(false);
        }

        private string PropsText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DocumentProperty q in props) sb.Append(q.Name).Append('\0').Append(q.Value).Append('\0');
            return sb.ToString();
        }

        private class DocFile
        {
            public int ValdaviaWordStandIn;
            public string Text;
            public bool TrackRevisions;
            public List<Run> Runs = new List<Run>();
            public List<Span> Bookmarks = new List<Span>(), Comments = new List<Span>(), Tables = new List<Span>(), Xml = new List<Span>(), Properties = new List<Span>();
        }

        private class Run { public int N; public Fmt F; }

        /// <summary>One saved item: bookmark (Name,S,E), comment (scope S, mark E, Text), table (S,E, N columns),
        /// XML node (Name,S,E, N parent index, Attrs), property (Name, N type, Text value).</summary>
        private class Span
        {
            public string Name, Text;
            public int S, E, N;
            public List<string[]> Attrs;
        }

        #endregion
    }

    public class XMLSchemaReferences
    {
        public int Count { get; internal set; }
        public bool AutomaticValidation { get; set; }
        public bool AllowSaveAsXMLWithoutValidation { get; set; }
        public bool HideValidationErrors { get; set; }
    }
}
