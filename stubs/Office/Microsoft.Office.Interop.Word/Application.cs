// Stand-in for Word's Application, Documents, Window and View (Microsoft.Office.Interop.Word is not
// served here). "new Application()" is a hidden instance with its own documents. The application
// events reach the add-in as Word's do; the host program raises the window events through the
// Raise* stand-in hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);
    public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);
    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);
    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_WindowDeactivateEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);
    public delegate void ApplicationEvents4_WindowBeforeDoubleClickEventHandler(Selection Sel, ref bool Cancel);

    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        event ApplicationEvents4_NewDocumentEventHandler NewDocument;
        event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;
        event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;
        event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
        event ApplicationEvents4_WindowBeforeDoubleClickEventHandler WindowBeforeDoubleClick;
    }

    public interface _Application
    {
        Selection Selection { get; }
    }

    public class Application : _Application, ApplicationEvents4_Event
    {
        private Document active;

        public Application()
        {
            Documents = new Documents(this);
            Options = new Options();
            NormalTemplate = new Template();
            XMLNamespaces = new XMLNamespaces();
            Caption = "Microsoft Word";
        }

        public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        public event ApplicationEvents4_NewDocumentEventHandler NewDocument;
        public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;
        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        public event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;
        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
        public event ApplicationEvents4_WindowBeforeDoubleClickEventHandler WindowBeforeDoubleClick;

        /// <summary>
        /// Always "12.0" in this stub, whereas Word reports the version of the running application.
        /// </summary>
        public string Version { get { return "12.0"; } }
        public bool Visible { get; set; }
        public string Caption { get; set; }
        public Documents Documents { get; private set; }
        public Options Options { get; private set; }
        public Template NormalTemplate { get; private set; }
        public XMLNamespaces XMLNamespaces { get; private set; }

        public Document ActiveDocument
        {
            get { if (active == null) throw new COMException("This command is not available because no document is open."); return active; }
        }

        public Window ActiveWindow { get { return ActiveDocument.ActiveWindow; } }
        public Selection Selection { get { return ActiveWindow.Selection; } }

        /// <summary>
        /// Does nothing in this stub, whereas Word activates its window.
        /// </summary>
        public void Activate() { }
        public void ShowMe() { }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // Closes each open document in turn and does nothing more, whereas Word's Quit also
            // ends the application.
            foreach (Document d in Documents.L.ToArray()) d.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }

        internal void Activate(Document d) { active = d; }

        internal void Add(Document d, bool isNew)
        {
            Documents.L.Add(d);
            active = d;
            if (isNew) { if (NewDocument != null) NewDocument(d); }
            else if (DocumentOpen != null) DocumentOpen(d);
        }

        internal void Remove(Document d)
        {
            Documents.L.Remove(d);
            if (active == d) active = Documents.L.LastOrDefault();
        }

        internal void OnBeforeSave(Document d, ref bool saveAsUI, ref bool cancel) { if (DocumentBeforeSave != null) DocumentBeforeSave(d, ref saveAsUI, ref cancel); }
        internal void OnBeforeClose(Document d, ref bool cancel) { if (DocumentBeforeClose != null) DocumentBeforeClose(d, ref cancel); }

        #region stand-in hooks for the host program

        public void RaiseWindowActivate(Document Doc) { active = Doc; if (WindowActivate != null) WindowActivate(Doc, Doc.ActiveWindow); }
        public void RaiseWindowDeactivate(Document Doc) { if (WindowDeactivate != null) WindowDeactivate(Doc, Doc.ActiveWindow); }
        public void RaiseWindowSelectionChange(Selection Sel) { if (WindowSelectionChange != null) WindowSelectionChange(Sel); }
        public bool RaiseWindowBeforeDoubleClick(Selection Sel) { bool cancel = false; if (WindowBeforeDoubleClick != null) WindowBeforeDoubleClick(Sel, ref cancel); return cancel; }

        /// <summary>Stand-in hook: the user closes the document. DocumentBeforeClose may cancel; then unsaved
        /// changes are saved if askSave answers true, dropped if false, and null cancels. True when closed.</summary>
        public bool CloseDocument(Document Doc, Func<Document, bool?> askSave)
        {
            bool cancel = false;
            OnBeforeClose(Doc, ref cancel);
            if (cancel) return false;
            if (!Doc.Saved && askSave != null)
            {
                bool? save = askSave(Doc);
                if (save == null) return false;
                if (save == true) { Doc.Save(); if (!Doc.Saved) return false; }
            }
            Remove(Doc);
            return true;
        }

        #endregion
    }

    public class ApplicationClass : Application { }

    public class Documents : IEnumerable
    {
        private readonly Application app;
        internal readonly List<Document> L = new List<Document>();
        private static int newCount;
        internal Documents(Application app) { this.app = app; }

        public int Count { get { return L.Count; } }
        public IEnumerator GetEnumerator() { return L.ToList().GetEnumerator(); }

        public Document Add() { object m = Type.Missing; return Add(ref m, ref m, ref m, ref m); }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            // Template, NewTemplate, DocumentType and Visible are ignored here, whereas Word bases
            // the new document on Template and uses the other arguments.
            Document d = new Document(app, "文档" + ++newCount, "\r");
            d.Saved = true;
            app.Add(d, true);
            return d;
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair)
        {
            // Every argument but FileName is ignored in this stub, so ReadOnly, the passwords,
            // Format, Encoding and the rest have none of the effect they have in Word.
            Document d = Document.Open(app, Convert.ToString(FileName));
            app.Add(d, false);
            return d;
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // DocumentDirection, NoEncodingDialog and XMLTransform are dropped here as well.
            return Open(ref FileName, ref ConfirmConversions, ref ReadOnly, ref AddToRecentFiles, ref PasswordDocument, ref PasswordTemplate,
                ref Revert, ref WritePasswordDocument, ref WritePasswordTemplate, ref Format, ref Encoding, ref Visible, ref OpenAndRepair);
        }
    }

    public class Window
    {
        internal Window(Document d)
        {
            Document = d;
            Selection = new Selection(d.Main);
            View = new View(d);
            ActivePane = new Pane(View);
        }

        public Document Document { get; private set; }
        public Selection Selection { get; private set; }
        public View View { get; private set; }
        public Pane ActivePane { get; private set; }
        /// <summary>
        /// Always a single pane here, whereas Word lists one pane for each part of a split window.
        /// </summary>
        public Panes Panes { get { return new Panes(new[] { ActivePane }); } }
    }

    public class Panes : Coll<Pane> { internal Panes(IEnumerable<Pane> p) : base(p) { } }

    public class Pane
    {
        internal Pane(View v) { View = v; }
        public View View { get; private set; }
        /// <summary>
        /// Does nothing in this stub, whereas Word closes the pane.
        /// </summary>
        public void Close() { }
    }

    /// <summary>View flags; a change refreshes the host's view (hidden text shown only with ShowHiddenText or ShowAll).</summary>
    public class View
    {
        private readonly Document d;
        private bool hidden, all, marks, ins = true;
        internal View(Document d) { this.d = d; Type = WdViewType.wdPrintView; }

        private void Set(ref bool f, bool v) { if (f != v) { f = v; d.Notify(false); } }
        public bool ShowHiddenText { get { return hidden; } set { Set(ref hidden, value); } }
        public bool ShowAll { get { return all; } set { Set(ref all, value); } }
        public bool ShowBookmarks { get { return marks; } set { Set(ref marks, value); } }
        public bool ShowInsertionsAndDeletions { get { return ins; } set { Set(ref ins, value); } }
        public WdRevisionsMode RevisionsMode { get; set; }
        public WdRevisionsView RevisionsView { get; set; }
        /// <summary>
        /// Always wdPaneNone, and setting it is ignored, whereas in Word setting it opens the named
        /// special pane, such as comments or footnotes.
        /// </summary>
        public WdSpecialPane SplitSpecial { get { return WdSpecialPane.wdPaneNone; } set { } }
        public WdViewType Type { get; set; }
        public WdSeekView SeekView { get; set; }
    }

    public class Options
    {
        public Options() { DeletedTextMark = WdDeletedTextMark.wdDeletedTextMarkStrikeThrough; }
        public WdDeletedTextMark DeletedTextMark { get; set; }
        public bool CheckSpellingAsYouType { get; set; }
        public bool CheckGrammarAsYouType { get; set; }
    }

    public class Template
    {
        public bool Saved { get; set; }
    }

    public class XMLNamespaces : Coll<XMLNamespace>
    {
        internal XMLNamespaces() : base(Enumerable.Empty<XMLNamespace>()) { }

        public XMLNamespace Add(string Path, ref object NamespaceURI, ref object Alias, bool InstallForAllUsers)
        {
            // Path, Alias and InstallForAllUsers are ignored, whereas Word adds the schema at Path
            // to its schema library.
            XMLNamespace n = new XMLNamespace { URI = Convert.ToString(NamespaceURI) };
            L.Add(n);
            return n;
        }
    }

    public class XMLNamespace
    {
        public string URI { get; internal set; }
        /// <summary>
        /// Only adds one to the document's XMLSchemaReferences.Count, whereas Word attaches the
        /// schema to the document.
        /// </summary>
        public void AttachToDocument(ref object Document) { ((Document)Document).XMLSchemaReferences.Count++; }
    }
}
