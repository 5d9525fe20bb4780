// Stand-in for Excel 2003 itself (EXCEL.EXE with the VSTO runtime loading an application add-in):
// the Excel object model of the interop stand-in plus one add-in started with the VSTO sequence its
// generated ThisAddIn code expects. Tests drive it through this class without the window; HostForm
// shows it to a user.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class ExcelHostSession : IRuntimeServiceProvider, IHostItemProvider, ICachedDataProvider
    {
        public ExcelHostSession()
        {
            Application = new Excel.Application();
        }

        public Excel.Application Application { get; private set; }
        /// <summary>The add-in's startup object (its ThisAddIn), null until LoadAddIn.</summary>
        public IStartup AddIn { get; private set; }

        /// <summary>Loads the add-in, then opens the workbook (a new one when null), as Excel does on start. Without
        /// HostForm the main window is a hidden form, so that the add-in's windows can take it as their owner.</summary>
        public static ExcelHostSession Start(string workbook, string addInPath)
        {
            ExcelHostSession session = new ExcelHostSession();
            session.Application.Hwnd = unchecked((int)new Form { ShowInTaskbar = false }.Handle.ToInt64());
            session.LoadAddIn(addInPath);
            session.Open(workbook);
            return session;
        }

        /// <summary>Finds the class marked StartupObject that implements IStartup, constructs it with this
        /// session as its IRuntimeServiceProvider and runs Initialize, FinishInitialization, InitializeDataBindings.</summary>
        public void LoadAddIn(string path)
        {
            Assembly asm = Assembly.LoadFrom(path);
            Type[] types;
            try { types = asm.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            Type type = types.First(t => typeof(IStartup).IsAssignableFrom(t) && t.IsDefined(typeof(StartupObjectAttribute), false));
            IStartup addIn = (IStartup)Activator.CreateInstance(type, (IRuntimeServiceProvider)this);
            addIn.Initialize();
            addIn.FinishInitialization();
            addIn.InitializeDataBindings();
            AddIn = addIn;
        }

        public Excel.Workbook Open(string path)
        {
            return string.IsNullOrEmpty(path) ? Application.Workbooks.Add() : Application.Workbooks.Open(path);
        }

        /// <summary>The first visible command-bar button (menus included) on a visible bar whose caption, without '&amp;', or tag is the text.</summary>
        public CommandBarButton Button(string captionOrTag)
        {
            foreach (CommandBar bar in Application.CommandBars)
            {
                if (!bar.Visible) continue;
                CommandBarButton b = Find(bar.Controls, captionOrTag);
                if (b != null) return b;
            }
            throw new ArgumentException("No command-bar button " + captionOrTag);
        }

        private static CommandBarButton Find(CommandBarControls controls, string text)
        {
            foreach (CommandBarControl c in controls)
            {
                if (!c.Visible) continue;
                CommandBarPopup popup = c as CommandBarPopup;
                CommandBarButton b = popup != null ? Find(popup.Controls, text) : (CommandBarButton)c;
                if (b != null && (popup != null || b.Caption.Replace("&", "") == text || b.Tag == text)) return b;
            }
            return null;
        }

        /// <summary>A user's click: raises the button's Click (and that of the buttons sharing its tag).</summary>
        public void Click(string captionOrTag)
        {
            CommandBarButton b = Button(captionOrTag);
            if (!b.Enabled) throw new InvalidOperationException("Button is disabled: " + captionOrTag);
            b.Execute();
        }

        /// <summary>A user's selection of cells on the active sheet, e.g. "B3" or "A1:C2"; raises SheetSelectionChange.</summary>
        public void Select(string address)
        {
            ((Excel.Worksheet)Application.ActiveSheet).get_Range(address).Select();
        }

        /// <summary>A user's typing into a cell of the active sheet; raises SheetChange.</summary>
        public void Type(string address, string text)
        {
            ((Excel.Worksheet)Application.ActiveSheet).get_Range(address).Value2 = text;
        }

        /// <summary>Excel's exit: closes each workbook (WorkbookBeforeClose; Cancel stops the exit and gives
        /// false), then shuts the add-in down.</summary>
        public bool Close()
        {
            foreach (Excel.Workbook wb in Application.Workbooks)
            {
                wb.Close();
                if (Application.Workbooks.Cast<Excel.Workbook>().Contains(wb)) return false;
            }
            if (AddIn != null) AddIn.OnShutdown();
            AddIn = null;
            return true;
        }

        object IRuntimeServiceProvider.GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) || serviceType == typeof(ICachedDataProvider) ? this : null;
        }

        void IHostItemProvider.GetHostObject(string primaryType, string primaryCookie, out object hostObject)
        {
            if (primaryType != typeof(Excel.Application).FullName) throw new ArgumentException("No host object " + primaryType);
            hostObject = Application;
        }

        bool ICachedDataProvider.IsCacheInitialized { get { return false; } }
        void ICachedDataProvider.FillCachedData(object hostItem) { }
        void ICachedDataProvider.StartCaching(object hostItem, string dataItem) { }
        void ICachedDataProvider.StopCaching(object hostItem, string dataItem) { }
        bool ICachedDataProvider.IsCached(object hostItem, string dataItem) { return false; }
        bool ICachedDataProvider.NeedsFill(object hostItem, string dataItem) { return false; }
    }
}
