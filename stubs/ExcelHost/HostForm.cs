// Stand-in for Excel 2003's main window: the active sheet as a grid (selection and typing go to the
// workbook model, changes the add-in makes are shown), tabs of the visible sheets, the command bars
// the add-in builds (menu bar and toolbars; caption, state and enabled shown, clicks raise Click) and
// the custom task panes it adds, docked at the right.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class HostForm : Form
    {
        private readonly ExcelHostSession _session;
        private readonly Excel.Application _app;
        private readonly MenuStrip _menu = new MenuStrip();
        private readonly ToolStrip _tabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        private readonly DataGridView _grid = new DataGridView();
        private readonly List<ToolStrip> _bars = new List<ToolStrip>();
        private readonly Dictionary<CustomTaskPane, Panel> _panes = new Dictionary<CustomTaskPane, Panel>();
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };
        private Excel.Worksheet _sheet;
        private string _barsKey, _tabsKey, _windowKey, _rowsKey;
        private int _pending;
        private bool _sync, _closed;

        public HostForm(ExcelHostSession session)
        {
            _session = session;
            _app = session.Application;
            Size = new Size(900, 600);
            _grid.Dock = DockStyle.Fill;
            _grid.AllowUserToAddRows = _grid.AllowUserToDeleteRows = _grid.AllowUserToResizeRows = false;
            _grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _grid.RowHeadersWidth = 50;
            _grid.CellValueChanged += (s, e) =>
            {
                if (!_sync && e.RowIndex >= 0) Try(() => Cell(e.RowIndex, e.ColumnIndex).Value2 = Convert.ToString(_grid[e.ColumnIndex, e.RowIndex].Value));
            };
            _grid.SelectionChanged += (s, e) => Try(GridSelected);
            _grid.RowPostPaint += (s, e) => TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), _grid.Font,
                new Rectangle(e.RowBounds.Left, e.RowBounds.Top, _grid.RowHeadersWidth - 4, e.RowBounds.Height), SystemColors.ControlText,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            Controls.Add(_grid);
            Controls.Add(_tabs);
            Controls.Add(_menu);
            MainMenuStrip = _menu;

            _app.Changed += OnChanged;
            _app.CommandBars.Changed += OnChanged;
            _app.SavePrompt = wb =>
            {
                DialogResult r = MessageBox.Show(this, "Do you want to save the changes you made to '" + wb.Name + "'?", "Microsoft Excel",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                return r == DialogResult.Yes ? true : r == DialogResult.No ? (bool?)false : null;
            };
            CustomTaskPaneCollection.PaneAdded += OnPaneAdded;
            CustomTaskPaneCollection.PaneRemoved += OnPaneRemoved;
            HandleCreated += (s, e) =>
            {
                _app.Hwnd = unchecked((int)Handle.ToInt64());
                _app.Left = Left * 0.75; _app.Top = Top * 0.75; _app.Width = Width * 0.75; _app.Height = Height * 0.75;
            };
            FormClosing += (s, e) =>
            {
                bool closed = true;
                Try(() => closed = _session.Close());
                e.Cancel = !closed;
                _closed = closed;
            };
            FormClosed += (s, e) =>
            {
                CustomTaskPaneCollection.PaneAdded -= OnPaneAdded;
                CustomTaskPaneCollection.PaneRemoved -= OnPaneRemoved;
            };
            // Changes are shown on a timer: a refresh posted for each change left Mono's X11 driver no gap to read input in.
            _timer.Tick += (s, e) =>
            {
                if (Interlocked.Exchange(ref _pending, 0) != 0) Try(RefreshAll);
                else if (RowsKey() != _rowsKey) Try(RefreshRows);
            };
            _timer.Start();
            Disposed += (s, e) => _timer.Dispose();
            Try(RefreshAll);
        }

        /// <summary>Runs a user action; what the add-in throws from its event handlers is logged, as Excel swallows it.</summary>
        public static void Try(Action action)
        {
            try { action(); }
            catch (Exception ex) { Console.Error.WriteLine("ExcelHost: " + ex); }
        }

        private void Ui(Action action)
        {
            if (IsDisposed || !IsHandleCreated) return;
            if (InvokeRequired) BeginInvoke(action); else action();
        }

        private void OnChanged(object sender, EventArgs e)
        {
            _pending = 1;
        }

        private Excel.Range Cell(int row, int col)
        {
            return (Excel.Range)_sheet.Cells[row + 1, col + 1];
        }

        private void RefreshAll()
        {
            _pending = 0;
            if (_closed) return;
            Excel.Workbook wb = _app.ActiveWorkbook;
            Excel.Worksheet sheet = wb == null ? null : (Excel.Worksheet)wb.ActiveSheet;
            if (sheet != _sheet) _grid.EndEdit(); // an open edit goes to the sheet it was made on
            _sheet = sheet;
            Text = "ExcelHost" + (wb == null ? "" : " - " + wb.Name);
            RefreshBars();
            RefreshTabs(wb);
            RefreshGrid();
            string win = _app.WindowState + "|" + _app.Left + "|" + _app.Top + "|" + _app.Width + "|" + _app.Height;
            if (win != _windowKey && _windowKey != null)
            {
                WindowState = _app.WindowState == Excel.XlWindowState.xlMaximized ? FormWindowState.Maximized
                    : _app.WindowState == Excel.XlWindowState.xlMinimized ? FormWindowState.Minimized : FormWindowState.Normal;
                if (WindowState == FormWindowState.Normal)
                    Bounds = new Rectangle((int)(_app.Left / 0.75), (int)(_app.Top / 0.75), (int)(_app.Width / 0.75), (int)(_app.Height / 0.75));
            }
            _windowKey = win;
        }

        private static void Key(StringBuilder sb, CommandBarControls controls)
        {
            foreach (CommandBarControl c in controls)
            {
                CommandBarButton b = c as CommandBarButton;
                sb.Append(c.Caption).Append('|').Append(c.Tag).Append('|').Append(c.Enabled).Append(c.Visible).Append(c.BeginGroup)
                    .Append(c.TooltipText).Append(b != null ? b.State.ToString() : "[").Append(';');
                if (b == null) { Key(sb, ((CommandBarPopup)c).Controls); sb.Append(']'); }
            }
        }

        private void RefreshBars()
        {
            StringBuilder sb = new StringBuilder();
            foreach (CommandBar bar in _app.CommandBars)
            {
                sb.Append(bar.Name).Append(bar.Visible).Append(bar.Position).Append('{');
                Key(sb, bar.Controls);
            }
            if (sb.ToString() == _barsKey) return;
            _barsKey = sb.ToString();
            SuspendLayout();
            _menu.Items.Clear();
            Fill(_menu.Items, _app.CommandBars.ActiveMenuBar.Controls, true);
            _menu.Visible = _menu.Items.Count > 0;
            foreach (ToolStrip t in _bars) { Controls.Remove(t); t.Dispose(); }
            _bars.Clear();
            foreach (CommandBar bar in _app.CommandBars)
            {
                // A floating bar (msoBarFloating) is docked at the top here, while Excel shows it
                // as a separate floating window.
                if (bar == _app.CommandBars.ActiveMenuBar || !bar.Visible) continue;
                ToolStrip strip = new ToolStrip
                {
                    Dock = bar.Position == MsoBarPosition.msoBarBottom ? DockStyle.Bottom : bar.Position == MsoBarPosition.msoBarLeft ? DockStyle.Left
                        : bar.Position == MsoBarPosition.msoBarRight ? DockStyle.Right : DockStyle.Top
                };
                Fill(strip.Items, bar.Controls, false);
                _bars.Add(strip);
                Controls.Add(strip);
            }
            Arrange();
            ResumeLayout();
        }

        private void Fill(ToolStripItemCollection items, CommandBarControls controls, bool menu)
        {
            foreach (CommandBarControl c in controls)
            {
                if (!c.Visible) continue;
                if (c.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                CommandBarButton b = c as CommandBarButton;
                ToolStripItem item;
                if (b == null)
                {
                    ToolStripDropDownItem drop = menu ? (ToolStripDropDownItem)new ToolStripMenuItem(c.Caption) : new ToolStripDropDownButton(c.Caption);
                    Fill(drop.DropDownItems, ((CommandBarPopup)c).Controls, true);
                    item = drop;
                }
                else
                {
                    bool down = b.State == MsoButtonState.msoButtonDown;
                    // Buttons show their caption text only; Excel draws a toolbar button's face
                    // icon according to its Style and FaceId, which this stub does not read.
                    item = menu ? (ToolStripItem)new ToolStripMenuItem(b.Caption) { Checked = down } : new ToolStripButton(b.Caption) { Checked = down };
                    item.Click += (s, e) => Try(b.Execute);
                }
                item.Enabled = c.Enabled;
                item.ToolTipText = c.TooltipText;
                items.Add(item);
            }
        }

        /// <summary>Docking order: menu bar on top, then the toolbars, the task panes, and the grid inside.</summary>
        private void Arrange()
        {
            foreach (Control c in _bars.Cast<Control>().Concat(_panes.Values)) c.BringToFront();
            _grid.BringToFront();
        }

        private void RefreshTabs(Excel.Workbook wb)
        {
            List<Excel.Worksheet> sheets = wb == null ? new List<Excel.Worksheet>()
                : wb.Sheets.Cast<Excel.Worksheet>().Where(s => s.Visible == Excel.XlSheetVisibility.xlSheetVisible).ToList();
            string key = string.Join("\t", sheets.Select(s => s.Name + (s == _sheet ? "*" : "")));
            if (key == _tabsKey) return;
            _tabsKey = key;
            _tabs.Items.Clear();
            foreach (Excel.Worksheet ws in sheets)
            {
                Excel.Worksheet sheet = ws;
                ToolStripButton tab = new ToolStripButton(ws.Name) { Checked = ws == _sheet };
                tab.Click += (s, e) => Try(sheet.Activate);
                _tabs.Items.Add(tab);
            }
        }

        private void RefreshGrid()
        {
            _sync = true;
            try
            {
                if (_sheet == null)
                {
                    _grid.RowCount = 0;
                    return;
                }
                Excel.Range used = _sheet.UsedRange, sel = (Excel.Range)_app.Selection;
                // Unlike Excel 2003, whose sheets always show 65,536 rows and 256 columns, the
                // grid covers only the used range and the selection plus 20 rows and 5 columns, at
                // least 50 by 15.
                int rows = Math.Max(Math.Max(used.Row + used.Rows.Count, sel.Row + sel.Rows.Count) + 20, 50);
                int cols = Math.Max(Math.Max(used.Column + used.Columns.Count, sel.Column + sel.Columns.Count) + 5, 15);
                if (_grid.ColumnCount != cols)
                {
                    _grid.ColumnCount = cols;
                    foreach (DataGridViewColumn col in _grid.Columns)
                    {
                        col.HeaderText = ((Excel.Range)_sheet.Cells[1, col.Index + 1]).get_Address(false, false).TrimEnd('1');
                        col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                }
                if (_grid.RowCount != rows) _grid.RowCount = rows;
                int[] box = GridBox();
                if (!_grid.IsCurrentCellInEditMode && (box == null || box[0] != sel.Row || box[1] != sel.Column
                    || box[2] != sel.Row + sel.Rows.Count - 1 || box[3] != sel.Column + sel.Columns.Count - 1))
                {
                    _grid.CurrentCell = _grid[sel.Column - 1, sel.Row - 1];
                    foreach (Excel.Range c in sel.Cells) _grid[c.Column - 1, c.Row - 1].Selected = true;
                }
                RefreshRows();
            }
            finally
            {
                _sync = false;
            }
        }

        private string RowsKey()
        {
            return _grid.VerticalScrollingOffset + "|" + _grid.DisplayedRowCount(true);
        }

        /// <summary>Reads the rows the grid shows; the others are read when they come into view.</summary>
        private void RefreshRows()
        {
            bool sync = _sync;
            _sync = true;
            try
            {
                // Mono leaves FirstDisplayedScrollingRowIndex at 0 when the grid scrolls to its current cell; scrolled to the
                // bottom, it shows the last rows that fit whole, from above the scroll offset.
                int first = 0;
                for (int y = _grid.VerticalScrollingOffset; first < _grid.RowCount - 1 && y >= _grid.Rows[first].Height; first++) y -= _grid.Rows[first].Height;
                first = Math.Min(first, _grid.RowCount - _grid.DisplayedRowCount(false));
                for (int r = first; r < _grid.RowCount && r <= first + _grid.DisplayedRowCount(true); r++)
                {
                    int h = (int)((double)Cell(r, 0).RowHeight / 0.75) + 5;
                    if (_grid.Rows[r].Height != h) _grid.Rows[r].Height = h;
                    for (int c = 0; c < _grid.ColumnCount; c++)
                    {
                        string text = Convert.ToString(Cell(r, c).Text);
                        if (!Equals(_grid[c, r].Value, text)) _grid[c, r].Value = text;
                    }
                }
                _rowsKey = RowsKey();
            }
            finally
            {
                _sync = sync;
            }
        }

        /// <summary>The grid's selected cells as {row1, col1, row2, col2}, 1-based.</summary>
        private int[] GridBox()
        {
            DataGridViewCell[] cells = _grid.SelectedCells.Cast<DataGridViewCell>().ToArray();
            if (cells.Length == 0) return null;
            return new[] { cells.Min(c => c.RowIndex) + 1, cells.Min(c => c.ColumnIndex) + 1, cells.Max(c => c.RowIndex) + 1, cells.Max(c => c.ColumnIndex) + 1 };
        }

        private void GridSelected()
        {
            int[] box = GridBox();
            if (_sync || _sheet == null || box == null) return;
            Excel.Range sel = (Excel.Range)_app.Selection;
            if (box[0] == sel.Row && box[1] == sel.Column && box[2] == sel.Row + sel.Rows.Count - 1 && box[3] == sel.Column + sel.Columns.Count - 1) return;
            _sheet.get_Range(Cell(box[0] - 1, box[1] - 1), Cell(box[2] - 1, box[3] - 1)).Select();
        }

        private void OnPaneAdded(CustomTaskPane pane)
        {
            Ui(() =>
            {
                // Each pane is docked at the right whatever its DockPosition says, while Office
                // docks a custom task pane where DockPosition puts it; width is read only when the
                // pane is added or its visibility changes.
                Panel host = new Panel { Dock = DockStyle.Right, Width = pane.Width, Visible = pane.Visible };
                pane.Control.Dock = DockStyle.Fill;
                host.Controls.Add(pane.Control);
                host.Controls.Add(new Label { Text = pane.Title, Dock = DockStyle.Top, Height = 20 });
                _panes[pane] = host;
                Controls.Add(host);
                Arrange();
                pane.VisibleChanged += (s, e) => Ui(() =>
                {
                    host.Visible = pane.Visible;
                    host.Width = pane.Width;
                });
            });
        }

        private void OnPaneRemoved(CustomTaskPane pane)
        {
            Ui(() =>
            {
                Panel host;
                if (!_panes.TryGetValue(pane, out host)) return;
                _panes.Remove(pane);
                Controls.Remove(host);
            });
        }
    }
}
