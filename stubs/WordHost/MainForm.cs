// Stand-in for Word's main window (the program WordHost.exe): the add-in's ribbon built from its
// customUI XML, the document view, the add-in's task panes docked at the side, and Word's window
// and document events. Usage: mono WordHost.exe [document] [--addin <add-in dll>].
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Tools;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    internal sealed class MainForm : Form
    {
        private readonly HostSession s = new HostSession();
        private readonly DocView view = new DocView { Dock = DockStyle.Fill };
        private readonly TabControl ribbon = new TabControl { Dock = DockStyle.Top, Height = 92 };
        private readonly List<ToolStripItem> items = new List<ToolStripItem>();
        private readonly Dictionary<CustomTaskPane, Panel> docked = new Dictionary<CustomTaskPane, Panel>();
        private bool wasDeactivated;

        [STAThread]
        private static void Main(string[] args)
        {
            string doc = null, addIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Valdavia.VstoAddIn.Word.dll");
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--addin" && i + 1 < args.Length) addIn = args[++i]; else doc = args[i];
            Application.EnableVisualStyles();
            Application.Run(new MainForm(doc, addIn));
        }

        private MainForm(string doc, string addIn)
        {
            Size = new Size(1100, 760);
            Controls.Add(view);
            MenuStrip menu = new MenuStrip { Dock = DockStyle.Top };
            ToolStripMenuItem file = new ToolStripMenuItem("文件(&F)");
            file.DropDownItems.Add(new ToolStripMenuItem("保存(&S)", null, (o, e) => Guard(() => s.Document.Save())) { ShortcutKeys = Keys.Control | Keys.S });
            file.DropDownItems.Add(new ToolStripMenuItem("另存为(&A)...", null, (o, e) => Guard(SaveAs)));
            file.DropDownItems.Add(new ToolStripMenuItem("关闭(&C)", null, (o, e) => Close()));
            menu.Items.Add(file);
            Controls.Add(ribbon);
            Controls.Add(menu);
            MainMenuStrip = menu;

            CustomTaskPaneCollection.PaneAdded += Dock;
            CustomTaskPaneCollection.PaneRemoved += Undock;
            Word.Document.SaveAsUI = AskPath;
            s.RibbonInvalidated += id => { if (InvokeRequired) BeginInvoke((Action)RefreshRibbon); else RefreshRibbon(); };
            if (File.Exists(addIn))
            {
                try { s.LoadAddIn(addIn); BuildRibbon(); }
                catch (Exception ex) { Console.Error.WriteLine("WordHost: add-in " + addIn + " did not start: " + ex); }
            }
            else Console.Error.WriteLine("WordHost: no add-in at " + addIn);
            s.Open(doc);
            view.Bind(s.Document);
            new Timer { Interval = 500, Enabled = true }.Tick += (o, e) => Caption();
            foreach (CustomTaskPane p in s.Panes.ToList()) Dock(p);
            Caption();

            view.UserSelectionChanged += () => Guard(() => s.Application.RaiseWindowSelectionChange(s.Document.ActiveWindow.Selection));
            view.DoubleClick += (o, e) => Guard(() => s.Application.RaiseWindowBeforeDoubleClick(s.Document.ActiveWindow.Selection));
            Activated += (o, e) => { if (wasDeactivated && s.Document != null) Guard(() => s.Application.RaiseWindowActivate(s.Document)); };
            Deactivate += (o, e) => { wasDeactivated = true; if (s.Document != null) Guard(() => s.Application.RaiseWindowDeactivate(s.Document)); };
            FormClosing += (o, e) => e.Cancel = !s.Close(AskSave);
        }

        private void Caption() { if (s.Document != null) Text = s.Document.Name + (s.Document.Saved ? "" : " *") + " - Microsoft Word (WordHost)"; }

        private static void Guard(Action a)
        {
            try { a(); } catch (Exception ex) { Console.Error.WriteLine("WordHost: " + ex); }
        }

        private bool? AskSave(Word.Document d)
        {
            DialogResult r = MessageBox.Show(this, "是否保存对“" + d.Name + "”的更改？", "Microsoft Word", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            return r == DialogResult.Cancel ? (bool?)null : r == DialogResult.Yes;
        }

        private string AskPath(Word.Document d)
        {
            using (SaveFileDialog f = new SaveFileDialog { FileName = d.Name + ".docx", Filter = "Word 文档|*.docx;*.doc|纯文本|*.txt|所有文件|*.*" })
                return f.ShowDialog(this) == DialogResult.OK ? f.FileName : null;
        }

        private void SaveAs()
        {
            string path = Word.Document.SaveAsUI(s.Document);
            if (path == null) return;
            object p = path, m = Type.Missing;
            s.Document.SaveAs(ref p, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            Caption();
        }

        #region task panes

        private void Dock(CustomTaskPane p)
        {
            if (s.Document == null || p.Window != s.Document.ActiveWindow || docked.ContainsKey(p)) return;
            // Every pane is docked at the right at its own width, whatever its DockPosition says;
            // Word also docks panes at the left, top or bottom, or lets them float.
            Panel panel = new Panel { Dock = DockStyle.Right, Width = p.Width, Visible = p.Visible };
            p.Control.Dock = DockStyle.Fill;
            panel.Controls.Add(p.Control);
            panel.Controls.Add(new Label { Text = p.Title, Dock = DockStyle.Top, Height = 20, BackColor = SystemColors.ControlDark });
            Controls.Add(panel);
            panel.BringToFront();
            view.BringToFront();
            docked[p] = panel;
            p.VisibleChanged += (o, e) => { panel.Width = p.Width; panel.Visible = p.Visible; };
        }

        private void Undock(CustomTaskPane p)
        {
            Panel panel;
            if (!docked.TryGetValue(p, out panel)) return;
            docked.Remove(p);
            panel.Controls.Remove(p.Control);
            Controls.Remove(panel);
        }

        #endregion

        #region ribbon

        private void BuildRibbon()
        {
            if (s.CustomUI == null) return;
            // Each tab element becomes a new page here, even one with idMso, which in Word adds
            // its groups to Word's own built-in tab; Word's built-in tabs are not shown at all.
            foreach (XElement tab in s.CustomUI.Descendants().Where(x => x.Name.LocalName == "tab"))
            {
                TabPage page = new TabPage(s.Label(tab)) { Tag = tab };
                ToolStrip ts = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(24, 24) };
                foreach (XElement group in tab.Elements().Where(x => x.Name.LocalName == "group"))
                {
                    if (ts.Items.Count > 0) ts.Items.Add(new ToolStripSeparator());
                    ts.Items.Add(Track(new ToolStripLabel(s.Label(group)) { ForeColor = Color.DimGray, Tag = group }));
                    foreach (XElement c in group.Elements()) Add(ts.Items, c, false);
                }
                page.Controls.Add(ts);
                ribbon.TabPages.Add(page);
            }
            RefreshRibbon();
        }

        private ToolStripItem Track(ToolStripItem i) { items.Add(i); return i; }

        private void Add(ToolStripItemCollection to, XElement e, bool inMenu)
        {
            // Only the control kinds below are drawn; editBox, comboBox, dropDown and gallery
            // elements are skipped without notice, though Word shows them.
            switch (e.Name.LocalName)
            {
                case "button":
                case "toggleButton":
                case "checkBox":
                    // Every button shows its label above its image; the size, showLabel and
                    // showImage attributes, which Word honors, are not read.
                    ToolStripItem b = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton { TextImageRelation = TextImageRelation.ImageAboveText };
                    b.Tag = e;
                    b.Click += (o, a) => { Guard(() => s.Click((string)e.Attribute("id"))); RefreshRibbon(); };
                    to.Add(Track(b));
                    break;
                case "menu":
                case "splitButton":
                case "dynamicMenu":
                    XElement head = e.Name.LocalName == "splitButton" ? e.Elements().FirstOrDefault(x => x.Name.LocalName != "menu") ?? e : e;
                    ToolStripDropDownItem dd = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton { TextImageRelation = TextImageRelation.ImageAboveText };
                    dd.Tag = head;
                    // A dynamicMenu lists only the child elements written in the XML; Word fills
                    // it from its getContent callback, which is never called here.
                    foreach (XElement c in e.Elements().SelectMany(x => x.Name.LocalName == "menu" ? x.Elements() : new[] { x }).Where(x => x != head)) Add(dd.DropDownItems, c, true);
                    to.Add(Track(dd));
                    break;
                case "separator":
                case "menuSeparator":
                    to.Add(new ToolStripSeparator());
                    break;
                case "box":
                case "buttonGroup":
                    foreach (XElement c in e.Elements()) Add(to, c, inMenu);
                    break;
                case "labelControl":
                    to.Add(Track(new ToolStripLabel { Tag = e }));
                    break;
            }
        }

        /// <summary>Re-reads label, enabled, visible, pressed and image of every control (IRibbonUI.Invalidate).</summary>
        private void RefreshRibbon()
        {
            foreach (TabPage p in ribbon.TabPages) Guard(() => p.Text = s.Label((XElement)p.Tag));
            foreach (ToolStripItem i in items)
            {
                XElement e = (XElement)i.Tag;
                string id = (string)e.Attribute("id");
                Guard(() =>
                {
                    i.Text = s.Label(e);
                    i.Visible = s.IsVisible(e);
                    if (id == null || i is ToolStripLabel) return;
                    i.Enabled = s.IsEnabled(id);
                    ToolStripButton tb = i as ToolStripButton;
                    ToolStripMenuItem mi = i as ToolStripMenuItem;
                    bool toggle = e.Name.LocalName == "toggleButton" || e.Name.LocalName == "checkBox";
                    if (toggle && tb != null) tb.Checked = s.IsPressed(id);
                    if (toggle && mi != null) mi.Checked = s.IsPressed(id);
                    i.Image = s.Image(e);
                });
            }
        }

        #endregion
    }
}
