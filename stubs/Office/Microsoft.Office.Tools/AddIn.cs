// Stand-in for VSTO 3.0's Microsoft.Office.Tools (AddIn, CustomTaskPane, CustomTaskPaneCollection),
// which is not served here. A host program runs the start sequence and docks the panes that the
// add-in adds: it learns of them through CustomTaskPaneCollection.PaneAdded / PaneRemoved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Tools
{
    public class AddIn
    {
        public event EventHandler Startup;
        public event EventHandler Shutdown;

        /// <summary>
        /// The arguments are dropped, so no host object or runtime service reaches the add-in
        /// through them, unlike VSTO's AddIn, which takes its host from these arguments.
        /// </summary>
        protected AddIn(IHostItemProvider hostItemProvider, IRuntimeServiceProvider runtimeServiceProvider,
            string primaryCookie, object container, string identifier)
        {
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected virtual void OnStartup()
        {
            if (Startup != null) Startup(this, EventArgs.Empty);
        }

        public virtual void OnShutdown()
        {
            if (Shutdown != null) Shutdown(this, EventArgs.Empty);
        }

        /// <summary>The host asks the add-in for a service, e.g. Office.Core.IRibbonExtensibility.</summary>
        public object GetService(Guid serviceGuid)
        {
            return RequestService(serviceGuid);
        }

        protected virtual object RequestService(Guid serviceGuid)
        {
            return null;
        }
    }

    public class CustomTaskPane
    {
        private bool _visible;
        private int _width = 200;

        internal CustomTaskPane(UserControl control, string title, object window)
        {
            Control = control;
            Title = title;
            Window = window;
        }

        public UserControl Control { get; private set; }
        public string Title { get; set; }
        public object Window { get; private set; }
        public event EventHandler VisibleChanged;

        public int Width
        {
            get { return _width; }
            // Every set raises VisibleChanged, even when the width is unchanged or the pane stays
            // hidden; VSTO's CustomTaskPane raises VisibleChanged only when Visible changes.
            set { _width = value; if (VisibleChanged != null) VisibleChanged(this, EventArgs.Empty); }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (VisibleChanged != null) VisibleChanged(this, EventArgs.Empty);
            }
        }
    }

    public sealed class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>, IDisposable
    {
        /// <summary>Raised for the host program when an add-in adds or removes a pane.</summary>
        public static event Action<CustomTaskPane> PaneAdded;
        public static event Action<CustomTaskPane> PaneRemoved;

        private readonly List<CustomTaskPane> _panes = new List<CustomTaskPane>();

        public CustomTaskPaneCollection(IHostItemProvider hostItemProvider, IRuntimeServiceProvider runtimeServiceProvider,
            string primaryCookie, object container, string identifier)
        {
        }

        public int Count { get { return _panes.Count; } }
        public CustomTaskPane this[int index] { get { return _panes[index]; } }

        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            CustomTaskPane pane = new CustomTaskPane(control, title, window);
            _panes.Add(pane);
            if (PaneAdded != null) PaneAdded(pane);
            return pane;
        }

        public bool Remove(CustomTaskPane pane)
        {
            if (!_panes.Remove(pane)) return false;
            pane.Visible = false;
            if (PaneRemoved != null) PaneRemoved(pane);
            return true;
        }

        public void BeginInit() { }
        public void EndInit() { }

        public void Dispose()
        {
            foreach (CustomTaskPane pane in _panes.ToArray()) Remove(pane);
        }

        public IEnumerator<CustomTaskPane> GetEnumerator() { return _panes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    /// <summary>Stand-in: VSTO wrapped the Excel object for the en-US locale; here it is passed through.</summary>
    public static class ExcelLocale1033Proxy
    {
        public static object Wrap(Type type, object instance)
        {
            return instance;
        }
    }
}
