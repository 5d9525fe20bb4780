// Stand-in for Word as the host of a VSTO 3.0 add-in: runs the add-in's start sequence against the
// Word stand-in, serves the host objects, reads its ribbon XML and calls the ribbon callbacks by
// name, keeps the task panes it adds, and closes the document and the add-in as Word does.
// Used by the WordHost window and, without a window, by tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    public sealed class HostSession : IRuntimeServiceProvider, IHostItemProvider, ICachedDataProvider, IRibbonUI
    {
        private readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();

        public HostSession()
        {
            Application = new Word.Application { Visible = true };
            CustomTaskPaneCollection.PaneAdded += Added;
            CustomTaskPaneCollection.PaneRemoved += Removed;
        }

        private void Added(CustomTaskPane p) { if (Document == null || p.Window == Document.ActiveWindow) panes.Add(p); }
        private void Removed(CustomTaskPane p) { panes.Remove(p); }

        public Word.Application Application { get; private set; }
        public Word.Document Document { get; private set; }
        /// <summary>The add-in's ThisAddIn (IStartup and Microsoft.Office.Tools.AddIn); null without an add-in.</summary>
        public IStartup AddIn { get; private set; }
        /// <summary>What the add-in returned for IRibbonExtensibility, and its GetCustomUI XML.</summary>
        public object Ribbon { get; private set; }
        public XElement CustomUI { get; private set; }
        /// <summary>Task panes the add-in added for windows of this application.</summary>
        public IList<CustomTaskPane> Panes { get { return panes; } }
        /// <summary>Raised when the add-in calls IRibbonUI.Invalidate/InvalidateControl (argument: control id, or null for all).</summary>
        public event Action<string> RibbonInvalidated;

        /// <summary>Loads the add-in, runs its start sequence, and opens the document (a new one when null).</summary>
        public static HostSession Start(string document, string addInPath)
        {
            HostSession s = new HostSession();
            s.LoadAddIn(addInPath);
            s.Open(document);
            return s;
        }

        public void LoadAddIn(string path)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            // The add-in's folder on PATH, as Windows' own folder is: programs it starts by bare name (Explorer) are found there.
            Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            AppDomain.CurrentDomain.AssemblyResolve += (o, e) =>
            {
                string f = Path.Combine(dir, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(f) ? Assembly.LoadFrom(f) : null;
            };
            Assembly asm = Assembly.LoadFrom(path);
            Type[] types;
            try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
            Type start = types.First(t => typeof(IStartup).IsAssignableFrom(t) && t.IsDefined(typeof(StartupObjectAttribute), false));
            AddIn = (IStartup)Activator.CreateInstance(start, new object[] { this });
            AddIn.Initialize();
            AddIn.FinishInitialization();
            AddIn.InitializeDataBindings();
            Microsoft.Office.Tools.AddIn a = AddIn as Microsoft.Office.Tools.AddIn;
            Ribbon = a == null ? null : a.GetService(typeof(IRibbonExtensibility).GUID);
            IRibbonExtensibility rx = Ribbon as IRibbonExtensibility;
            string xml = rx == null ? null : rx.GetCustomUI("Microsoft.Word.Document");
            if (string.IsNullOrEmpty(xml)) return;
            CustomUI = XElement.Parse(xml);
            string onLoad = (string)CustomUI.Attribute("onLoad");
            if (onLoad != null) Invoke(onLoad, this);
        }

        /// <summary>Opens the file (a new document when null) as Word does: DocumentOpen/NewDocument, then WindowActivate.</summary>
        public Word.Document Open(string path)
        {
            object m = Type.Missing, f = path;
            Document = path == null ? Application.Documents.Add()
                : Application.Documents.Open(ref f, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            Application.RaiseWindowActivate(Document);
            return Document;
        }

        /// <summary>Selects [start,end) of the document as the user would, raising WindowSelectionChange.</summary>
        public void Select(int start, int end)
        {
            Document.ActiveWindow.Selection.SetRange(start, end);
            Application.RaiseWindowSelectionChange(Document.ActiveWindow.Selection);
        }

        /// <summary>Closes the document as the user would (DocumentBeforeClose; unsaved changes are kept only if
        /// askSave answers true, null cancels) and shuts the add-in down. False when the close was cancelled.</summary>
        public bool Close(Func<Word.Document, bool?> askSave = null)
        {
            if (Document != null && !Application.CloseDocument(Document, askSave)) return false;
            Document = null;
            if (AddIn != null) AddIn.OnShutdown();
            AddIn = null;
            CustomTaskPaneCollection.PaneAdded -= Added;
            CustomTaskPaneCollection.PaneRemoved -= Removed;
            return true;
        }

        #region ribbon

        private XElement Control(string id)
        {
            XElement e = CustomUI == null ? null : CustomUI.Descendants().FirstOrDefault(x => (string)x.Attribute("id") == id);
            if (e == null) throw new ArgumentException("No ribbon control " + id);
            return e;
        }

        /// <summary>Clicks a button (onAction) or flips a toggle button (onAction with the new state). False when disabled.</summary>
        public bool Click(string id)
        {
            XElement e = Control(id);
            if (!IsEnabled(id)) return false;
            string action = (string)e.Attribute("onAction");
            if (action == null) return false;
            if (e.Name.LocalName == "toggleButton" || e.Name.LocalName == "checkBox") Invoke(action, Ctl(e), !IsPressed(id));
            else Invoke(action, Ctl(e));
            return true;
        }

        public bool IsPressed(string id) { return Get(Control(id), "getPressed", false); }
        public bool IsEnabled(string id) { return Get(Control(id), "getEnabled", "enabled", true); }
        public bool IsVisible(XElement e) { return Get(e, "getVisible", "visible", true); }
        public string Label(XElement e) { return Get(e, "getLabel", "label", (string)e.Attribute("id") ?? ""); }

        /// <summary>The control's image from getImage or loadImage; anything that is not an Image gives null.</summary>
        public System.Drawing.Image Image(XElement e)
        {
            object img = null;
            if (e.Attribute("getImage") != null) img = Invoke((string)e.Attribute("getImage"), Ctl(e));
            else if (e.Attribute("image") != null && CustomUI.Attribute("loadImage") != null) img = Invoke((string)CustomUI.Attribute("loadImage"), (string)e.Attribute("image"));
            return img as System.Drawing.Image;
        }

        private T Get<T>(XElement e, string callback, T dflt) { return Get(e, callback, null, dflt); }

        private T Get<T>(XElement e, string callback, string attr, T dflt)
        {
            string cb = (string)e.Attribute(callback);
            if (cb != null) return (T)Convert.ChangeType(Invoke(cb, Ctl(e)), typeof(T));
            string v = attr == null ? null : (string)e.Attribute(attr);
            return v == null ? dflt : (T)Convert.ChangeType(v, typeof(T));
        }

        /// <summary>Calls the ribbon object's callback method by name (the add-in's exception is rethrown as is).</summary>
        private object Invoke(string name, params object[] args)
        {
            MethodInfo m = Ribbon.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (m == null) throw new MissingMethodException(Ribbon.GetType().FullName, name);
            try { return m.Invoke(Ribbon, args); }
            catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
        }

        void IRibbonUI.Invalidate() { if (RibbonInvalidated != null) RibbonInvalidated(null); }
        void IRibbonUI.InvalidateControl(string ControlID) { if (RibbonInvalidated != null) RibbonInvalidated(ControlID); }

        /// <summary>The control as the callbacks get it; its Context is the active document window, as in Word.</summary>
        private IRibbonControl Ctl(XElement e) { return new RibbonControl { Id = (string)e.Attribute("id"), Tag = (string)e.Attribute("tag") ?? "", Context = Document == null ? null : Document.ActiveWindow }; }

        private sealed class RibbonControl : IRibbonControl
        {
            public string Id { get; set; }
            public string Tag { get; set; }
            public object Context { get; set; }
        }

        #endregion

        #region host services for the VSTO runtime

        object IRuntimeServiceProvider.GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) || serviceType == typeof(ICachedDataProvider) ? this : null;
        }

        void IHostItemProvider.GetHostObject(string primaryType, string primaryCookie, out object hostObject)
        {
            hostObject = primaryType == "Microsoft.Office.Interop.Word.Application" ? Application : null;
        }

        bool ICachedDataProvider.IsCacheInitialized { get { return false; } }
        void ICachedDataProvider.FillCachedData(object hostItem) { }
        void ICachedDataProvider.StartCaching(object hostItem, string dataItem) { }
        void ICachedDataProvider.StopCaching(object hostItem, string dataItem) { }
        bool ICachedDataProvider.IsCached(object hostItem, string dataItem) { return false; }
        bool ICachedDataProvider.NeedsFill(object hostItem, string dataItem) { return false; }

        #endregion
    }
}
