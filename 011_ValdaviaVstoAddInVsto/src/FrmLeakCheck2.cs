/*
 * Lists the sentences that WordManager.ExtractsText returns for the active Word document, shows
 * them 20 per page in a grid, and takes the user to each one in the document. LoadStart saves the
 * document, keeps every entry in _listLostClone, works out the page count and calls GoToPage.
 * GoToPage cuts one page into ListLosts, binds it through FillDataGrid and updates the pager. Grid
 * clicks look the row's ID up in the full list and select that text in Word; the Operate link also
 * opens the floating translation window. Export writes the full list to an .xls file on a
 * BackgroundWorker, and NotifyProgressIndicator drives the shared progress indicator for both the
 * extraction and the export.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using System.IO;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Valdavia.Framework.Business;
using Core = Valdavia.Framework.Core;
using ProgressControls;
using Valdavia.VstoAddIn.AddInBase;

#endregion

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 漏译检查窗体
    /// </summary>
    public partial class FrmLeakCheck2 : ImeForm
    {
        #region 变量
        /// <summary>
        /// Backing field for the lazily created single instance returned by Instance.
        /// </summary>
        private static FrmLeakCheck2 _instance;
        /// <summary>
        /// 单例化实例
        /// </summary>
        public static FrmLeakCheck2 Instance
        {
            get
            {
                if (_instance == null)
                {
                    // FrmLeakCheck_FormClosing cancels every close and only hides the form, so the
                    // instance created here is not disposed and is handed out again on later
                    // calls.
                    _instance = new FrmLeakCheck2();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Holds only the rows of the page on screen; GoToPage replaces it on every page change,
        /// and it is bound directly as the grid's DataSource.
        /// </summary>
        private List<TextEntity> _listLosts = new List<TextEntity>();
        public List<TextEntity> ListLosts
        {
            get { return _listLosts; }
            set { _listLosts = value; }
        }

        /// <summary>
        /// The complete extraction result. Paging, ID lookups in LocalRange and the Excel export
        /// all read this list, not the current page.
        /// </summary>
        private List<TextEntity> _listLostClone = new List<TextEntity>();
        private int pageSize = 20;//每页多少
        /// <summary>
        /// Set in LoadStart by rounding up Count / pageSize; it stays 0 when the extraction finds
        /// nothing.
        /// </summary>
        int totalPageOfLost = 0;//总页数
        /// <summary>
        /// 1-based. The navigation handlers clamp it before calling GoToPage, which also reads it
        /// to build the page label and the button states.
        /// </summary>
        int currentPageOfLost = 1;//当前页
        public Action<int, string> ProgressChanged;
        /// <summary>
        /// Called at the end of the export worker's RunWorkerCompleted handler with that handler's
        /// arguments, whether the export failed or not.
        /// </summary>
        public Action<RunWorkerCompletedEventArgs> WorkerCompleted;
        #endregion

        #region 构造函数
        public FrmLeakCheck2()
        {
            InitializeComponent();
        }

        private void FrmLeakCheck2_Load(object sender, EventArgs e)
        {
            // Fill mode spreads the columns by the FillWeight values set in FillDataGrid. Making
            // the progress indicator a child of the grid lets it draw on top of the grid.
            dgvCheckResult.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvCheckResult.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvCheckResult.BorderStyle = BorderStyle.None;
            dgvCheckResult.Height -= 13;
            // 设置是否可以编辑
            dgvCheckResult.ReadOnly = true;
            //单元格不可多选
            dgvCheckResult.MultiSelect = false;
            // 设置位置
            progressIndicator1.Parent = dgvCheckResult;
        } 
        #endregion

        #region 启动提取
        public void LoadStart()
        {
            // A hidden form does no extraction, and nothing on it is cleared.
            if (!Visible)
            {
                return;
            }
            // The grid must be unbound before Columns.Clear and Rows.Clear, because clearing the
            // rows of a data-bound DataGridView throws.
            if (dgvCheckResult.DataSource != null)
            {
                dgvCheckResult.DataSource = null;
            }
            dgvCheckResult.Columns.Clear();
            dgvCheckResult.Rows.Clear();
            _listLostClone.Clear();
            ListLosts.Clear();
            // Resets WordManager's shared id counter to 0 before the new extraction runs.
            WordManager.id = 0;
            // 隐藏带按钮带底部panel
            if (pnlBottom.Visible)
            {
                pnlBottom.Visible = false;
            }
            // Start() is called only when the indicator is hidden, so a run already in progress is
            // not started again.
            if (!progressIndicator1.Visible)
            {
                progressIndicator1.Visible = true;
                progressIndicator1.Start();
            }
            NotifyProgressIndicator(0, "漏译检查开始");
            Word.Document doc = null;
            // Uses the document held in DocumentConfig when one is set, and otherwise the add-in's
            // ThisDocument.
            DocumentConfig documentConfig = Globals.ThisAddIn.DocumentConfig;
            if (documentConfig.WordDocument != null)
            {
                doc = documentConfig.WordDocument;
            }
            else
            {
                doc = Globals.ThisAddIn.ThisDocument;
            }
            // The document is saved before any text is extracted.
            doc.Save();
            // Receives the form itself, so the extraction can report back to this form while it
            // runs.
            _listLostClone = WordManager.ExtractsText(doc,this);

            //计算总页数
            if (_listLostClone.Count % pageSize == 0)
            {
                totalPageOfLost = _listLostClone.Count / pageSize;
            }
            else
            {
                // Rounds up: 45 entries give 45 % 20 = 5, so 45 / 20 + 1 = 3 pages; 40 entries
                // give exactly 2.
                totalPageOfLost = _listLostClone.Count / pageSize + 1;
            }

            // Shows 99% while the first page is bound; the block below shows 100% and hides the
            // indicator.
            NotifyProgressIndicator(99, "更新界面数据");
            currentPageOfLost = 1;
            GoToPage(1, _listLostClone);

            // Every update to the indicator is marshalled to the thread that owns it, so LoadStart
            // can run on either thread.
            if (progressIndicator1.InvokeRequired)
            {
                progressIndicator1.BeginInvoke(new MethodInvoker(() =>
                {
                    progressIndicator1.Text = MultiLanSwitchMana.GetALanguageText("完成");
                    progressIndicator1.Percentage = 100;
                    progressIndicator1.Stop();
                    progressIndicator1.Visible = false;
                }));
            }
            else
            {
                progressIndicator1.Text = MultiLanSwitchMana.GetALanguageText("完成");
                progressIndicator1.Percentage = 100;
                progressIndicator1.Stop();
                progressIndicator1.Visible = false;
            }
        } 
        #endregion

        #region 填充数据
        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="listText"></param>
        public void FillDataGrid(List<TextEntity> listText)
        {
            // Bound columns cannot be cleared while a source is attached, so the grid is unbound
            // first, then every column and row is removed.
            if (dgvCheckResult.DataSource != null)
            {
                dgvCheckResult.DataSource = null;
            }
            dgvCheckResult.Columns.Clear();
            dgvCheckResult.Rows.Clear();

            // Binding the list generates one column per public property of TextEntity. The lookups
            // below by "Range", "WoType", "ID" and "Text" depend on those generated names.
            dgvCheckResult.DataSource = listText;

            // 插入操作列并命名
            DataGridViewLinkColumn operateColumn = new DataGridViewLinkColumn();
            // Appended after the bound columns so their indexes stay as generated. DisplayIndex
            // below moves it to the front on screen. (Inserted before its link settings: Mono's
            // link column sets them only once it belongs to a grid.)
            dgvCheckResult.Columns.Insert(dgvCheckResult.Columns.Count, operateColumn);
            // UseColumnTextForLinkValue puts the same Text value in every cell of this column. Its
            // LinkColor is the same value that dgvCheckResult_CellLeave restores.
            operateColumn.Name = "Operate";
            operateColumn.Text = "翻译";
            operateColumn.HeaderText = "操作";
            operateColumn.UseColumnTextForLinkValue = true;
            operateColumn.LinkColor = Color.FromArgb(0, 102, 153);
            operateColumn.VisitedLinkColor = Color.FromArgb(74, 107, 130);
            operateColumn.ActiveLinkColor = Color.Red;
            // With visited tracking off, a clicked link keeps LinkColor; CellClick and CellLeave
            // set that colour themselves.
            operateColumn.TrackVisitedState = false;

            dgvCheckResult.AllowUserToAddRows = false;

            // The Word Range object and the type field stay bound but are not shown to the user.
            dgvCheckResult.Columns["Range"].Visible = false;
            dgvCheckResult.Columns["WoType"].Visible = false;

            dgvCheckResult.Columns["ID"].HeaderText = "序号";
            dgvCheckResult.Columns["Text"].HeaderText = "遗漏的句子";
            dgvCheckResult.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // The Text column keeps the default weight of 100, so at weights 10 / 12 / 100 it
            // takes most of the width.
            dgvCheckResult.Columns["Operate"].FillWeight = 10f;
            dgvCheckResult.Columns["Operate"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvCheckResult.Columns["ID"].FillWeight = 12f;
            dgvCheckResult.Columns["ID"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvCheckResult.Columns["Text"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgvCheckResult.Columns["Text"].DefaultCellStyle.Padding = new Padding(10, 0, 10, 0);

            // 调整列的显示顺序
            dgvCheckResult.Columns["Operate"].DisplayIndex = 0;
            // Changes only the on-screen order; Columns indexes and cell lookups by name are not
            // affected.
            dgvCheckResult.Columns["ID"].DisplayIndex = 1;
            dgvCheckResult.Columns["Text"].DisplayIndex = 2;
        } 
        #endregion

        #region 切换页面
        /// <summary>
        /// 切换页面
        /// </summary>
        /// <param name="page">第几页</param>
        public void GoToPage( int page, List<TextEntity> listLostClone)
        {
            // Full pages are copied by position, while a short final page is selected by ID.
            // Example with 45 entries: page 2 gives startNum 21 and endNum 40, which is at most
            // 45, so GetRange(20, 20) is used. Page 3 gives startNum 41 and endNum 60, so it takes
            // the entries with ID of 41 or more.
            Valdavia.Framework.Business.PubFunction.TestEnterMethod("GoToPage");
            // startNum and endNum are 1-based positions; startNum - 1 converts the start back to a
            // 0-based index for GetRange.
            int startNum = (page - 1) * pageSize + 1;
            int endNum = startNum + (pageSize - 1);
            if (endNum <= listLostClone.Count)
            {
                ListLosts = listLostClone.GetRange((startNum - 1), pageSize);
            }
            else
            {
                ListLosts = listLostClone.FindAll(lost =>
                {
                    return (lost.ID >= startNum);
                });
            }

            // Rebinds the grid to the new page. The pager below reads currentPageOfLost, so
            // callers must set that field first.
            FillDataGrid(ListLosts);
            // 启用底部panel
            if (pnlBottom.InvokeRequired)
            {
                pnlBottom.BeginInvoke(new MethodInvoker(() =>
                {
                    // The whole pager and export bar stays hidden when the page is empty; for
                    // example, an extraction with no results gives 0 pages and hides it.
                    if (this.ListLosts != null && ListLosts.Count > 0)
                    {
                        pnlBottom.Visible = true;
                    }
                    else
                    {
                        pnlBottom.Visible = false;
                    }
                }));
            }
            else
            {
                if (this.ListLosts != null && ListLosts.Count > 0)
                {
                    pnlBottom.Visible = true;
                }
                else
                {
                    pnlBottom.Visible = false;
                }
            }

            if (lblCurrentInfo.InvokeRequired)
            {
                lblCurrentInfo.BeginInvoke(new MethodInvoker(() =>
                {
                     // Shows the page as current/total, for example "2/3".
                     lblCurrentInfo.Text = currentPageOfLost + "/" + totalPageOfLost;
                }));
            }
            else
            {
                lblCurrentInfo.Text = currentPageOfLost + "/" + totalPageOfLost;
            }

            // Page 1 of 1 disables all four buttons; page 1 of 3 enables only Next and Last; page
            // 2 of 3 enables all four; page 3 of 3 enables only First and Previous.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    if (currentPageOfLost == 1)
                    {
                        btnFirst.Enabled = false;
                        btnPrevious.Enabled = false;
                        btnNext.Enabled = true;
                        btnLast.Enabled = true;
                        if (totalPageOfLost == 1)
                        {
                            btnNext.Enabled = false;
                            btnLast.Enabled = false;
                        }
                    }
                    else if (currentPageOfLost > 1 && currentPageOfLost < totalPageOfLost)
                    {
                        btnFirst.Enabled = true;
                        btnPrevious.Enabled = true;
                        btnNext.Enabled = true;
                        btnLast.Enabled = true;
                    }
                    else if (currentPageOfLost == totalPageOfLost)
                    {
                        btnFirst.Enabled = true;
                        btnPrevious.Enabled = true;
                        btnNext.Enabled = false;
                        btnLast.Enabled = false;
                    }
                }));
            }
            else
            {
                // The same button-state rules as the marshalled branch above, applied directly on
                // the owning thread.
                if (currentPageOfLost == 1)
                {
                    btnFirst.Enabled = false;
                    btnPrevious.Enabled = false;
                    btnNext.Enabled = true;
                    btnLast.Enabled = true;
                    if (totalPageOfLost == 1)
                    {
                        btnNext.Enabled = false;
                        btnLast.Enabled = false;
                    }
                }
                else if (currentPageOfLost > 1 && currentPageOfLost < totalPageOfLost)
                {
                    btnFirst.Enabled = true;
                    btnPrevious.Enabled = true;
                    btnNext.Enabled = true;
                    btnLast.Enabled = true;
                }
                else if (currentPageOfLost == totalPageOfLost)
                {
                    btnFirst.Enabled = true;
                    btnPrevious.Enabled = true;
                    btnNext.Enabled = false;
                    btnLast.Enabled = false;
                }
            }
            Valdavia.Framework.Business.PubFunction.TestExitMethod("GoToPage");
        } 
        #endregion

        #region 通知进度条
        /// <summary>
        /// Can be called from any thread. If the indicator is hidden, it is shown and started again
        /// before the new percentage is set.
        /// </summary>
        public void NotifyProgressIndicator(int p, string text)
        {
            if (progressIndicator1.InvokeRequired)
            {
                progressIndicator1.BeginInvoke(new MethodInvoker(() =>
                {
                    if (!progressIndicator1.Visible)
                    {
                        progressIndicator1.Start();
                        progressIndicator1.Visible = true;
                    }
                    // An empty text keeps the current caption, and a non-empty one is translated
                    // through MultiLanSwitchMana before it is shown.
                    if (text != "")
                    {
                        progressIndicator1.Text = MultiLanSwitchMana.GetALanguageText(text);
                    }
                    progressIndicator1.Percentage = p;
                }));
            }
            else
            {
                if (!progressIndicator1.Visible)
                {
                    progressIndicator1.Start();
                    progressIndicator1.Visible = true;
                }
                if (text != "")
                {
                    progressIndicator1.Text = MultiLanSwitchMana.GetALanguageText(text);
                }
                progressIndicator1.Percentage = p;
            }
            // Processes pending window messages so the indicator can repaint while long work
            // continues on the UI thread; pending clicks are also handled here.
            System.Windows.Forms.Application.DoEvents();
        } 
        #endregion

        #region "页码控制按钮"
        /// <summary>
        /// 首页
        /// </summary>
        private void btnFirst_Click(object sender, EventArgs e)
        {
            currentPageOfLost = 1;
            GoToPage(currentPageOfLost, _listLostClone);
        }

        /// <summary>
        /// 上一页
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // Going back from page 1 gives 0, which is clamped to 1, so page 1 is reloaded.
            currentPageOfLost--;
            if (currentPageOfLost <= 1)
            {
                currentPageOfLost = 1;
            }
            GoToPage(currentPageOfLost, _listLostClone);
        }


        /// <summary>
        /// 下一页
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Going forward from page 3 of 3 gives 4, which is clamped back to 3.
            currentPageOfLost++;
            if (currentPageOfLost >= totalPageOfLost)
            {
                currentPageOfLost = totalPageOfLost;
            }
            GoToPage(currentPageOfLost, _listLostClone);
        }

        /// <summary>
        /// 尾页
        /// </summary>
        private void btnLast_Click(object sender, EventArgs e)
        {
            currentPageOfLost = totalPageOfLost;
            GoToPage(currentPageOfLost, _listLostClone);
        } 
        #endregion

        #region "定位文字"
        /// <summary>
        /// Header clicks have RowIndex -1 and are ignored. A double-click on the Operate column is
        /// handled by CellContentClick instead.
        /// </summary>
        private void dgvCheckResult_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            if (dgvCheckResult.Columns[e.ColumnIndex].Name != "Operate")
            {
                LocalRange(e);
            }
        }

        /// <summary>
        /// The grid holds only one page, so the row's ID is looked up in the full list to reach its
        /// TextEntity and Word Range.
        /// </summary>
        private void LocalRange(DataGridViewCellEventArgs e)
        {
            int id = Convert.ToInt32(dgvCheckResult.Rows[e.RowIndex].Cells["ID"].Value);
            if (_listLostClone != null && _listLostClone.Count > 0)
            {
                TextEntity text = _listLostClone.Find(te => te.ID == id);
                Word.Range range = text.Range;

                // Selecting the range moves Word to it. Collapsing the Range object leaves the
                // selection as it is, so the selection is reduced to the start point separately
                // below.
                range.Select();
                object wdCollapseStart = Word.WdCollapseDirection.wdCollapseStart;
                range.Collapse(ref wdCollapseStart);

                // Puts the caret at the start of the entry, so the search below begins there and
                // selects the match.
                if (Globals.ThisAddIn.WSelection.Start != Globals.ThisAddIn.WSelection.End)
                {
                    Globals.ThisAddIn.WSelection.Start = range.Start;
                    Globals.ThisAddIn.WSelection.End = range.Start;
                }

                // wdFindStop ends the search at the end of the document instead of wrapping back
                // to the top.
                object wrap = Word.WdFindWrap.wdFindStop;//待查到目标项时停止查找操作
                object find = true;//是否查找

                // Half-width and full-width forms of a character are treated as equal while
                // searching.
                Globals.ThisAddIn.WSelection.Find.MatchByte = false; //查找时不区分单双字节

                string textToFind = text.Text;
                if (!string.IsNullOrEmpty(textToFind))
                {
                    // Word's Find cannot search for text longer than 255 characters, so only the
                    // first 255 characters are searched for.
                    if (textToFind.Length > 255)
                    {
                        textToFind = textToFind.Substring(0, 255);
                    }
                }
                WordHelper.ExecuteFind(Globals.ThisAddIn.WSelection.Find, textToFind, wrap, find);
            }
        }

        /// <summary>
        /// A click on the 翻译 link turns that cell's link white, selects the entry in the document,
        /// then opens the floating translation window.
        /// </summary>
        private void dgvCheckResult_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            if (dgvCheckResult.Columns[e.ColumnIndex].Name == "Operate")
            {
                DataGridViewLinkCell cel = dgvCheckResult.Rows[e.RowIndex].Cells["Operate"] as DataGridViewLinkCell;
                cel.LinkColor = Color.White;
                LocalRange(e);
                PicWordShow();
            }
        } 
        #endregion

        /// <summary>
        /// 翻译浮动窗体显示
        /// </summary>
        public void PicWordShow()
        {
            // Does nothing when the add-in has no DocumentConfig. Otherwise it clears both text
            // boxes of FrmPicWords, shows the window, and places this form beside it.
            DocumentConfig documentConfig = Globals.ThisAddIn.DocumentConfig;
            if (documentConfig == null)
            {
                return;
            }
            FrmPicWords.Instance.SrcTextBox.Clear();
            FrmPicWords.Instance.TarTextBox.Clear();
            // With a known document window handle, FrmPicWords is placed at the point
            // GetLocationBottom computes and is shown owned by that window. Without a handle it is
            // made TopMost and shown with no owner.
            if (documentConfig.documentIntPtr.Handle != IntPtr.Zero)
            {
                FrmPicWords.Instance.StartPosition = FormStartPosition.Manual;
                POINT location = FrmPicWords.Instance.GetLocationBottom(documentConfig.documentIntPtr.Handle);
                FrmPicWords.Instance.Left = location.X;
                FrmPicWords.Instance.Top = location.Y;
                if (!FrmPicWords.Instance.Visible)
                {
                    FrmPicWords.Instance.Show(documentConfig.documentIntPtr);
                }
            }
            else
            {
                FrmPicWords.Instance.TopMost = true;
                if (!FrmPicWords.Instance.Visible)
                {
                    FrmPicWords.Instance.Show();
                }
            }
            // Puts this form's left edge at FrmPicWords' right edge and lines up their bottom
            // edges. For example, Right 900, Bottom 700 and Height 380 place this form at (900,
            // 320).
            int left = FrmPicWords.Instance.Right;
            int top = FrmPicWords.Instance.Bottom - Height;
            this.Location = new Point(left, top);

            // Sets IsUseFlatWindow and runs the add-in's selection handling for the text just
            // selected by LocalRange.
            documentConfig.IsUseFlatWindow = 1;
            Globals.ThisAddIn.OnWordSelectionEvent();
        }

        /// <summary>
        /// Whitens the link as soon as the cell is clicked; CellLeave restores the colour when
        /// focus moves on.
        /// </summary>
        private void dgvCheckResult_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return;
            if (dgvCheckResult.Columns[e.ColumnIndex].Name == "Operate")
            {
                DataGridViewLinkCell cel = dgvCheckResult.Rows[e.RowIndex].Cells["Operate"] as DataGridViewLinkCell;
                cel.LinkColor = Color.White;
            }
        }

        private void dgvCheckResult_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

          
            if (dgvCheckResult.Columns[e.ColumnIndex].Name == "Operate")
            {
                DataGridViewLinkCell cel = dgvCheckResult.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewLinkCell;
                // Restores the LinkColor given to the column in FillDataGrid.
                cel.LinkColor = Color.FromArgb(0, 102, 153);
            }
        }

        private void FrmLeakCheck_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            // The close is cancelled, so the singleton and its results survive until the form is
            // shown again.
            e.Cancel = true;
            Globals.ThisAddIn.Ribbon._BatchLeakCheckPressed = false;
            // Clears the ribbon toggle flag and invalidates btn_LeakCheck, so the ribbon redraws
            // the button as not pressed.
            Globals.ThisAddIn.Ribbon.RibbonUI.InvalidateControl("btn_LeakCheck");
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void btnExportExcel_Click(object sender, EventArgs e)
        {
            //设置保存文件对话框
            saveFileDialog.Filter = "Execl files (*.xls)|*.xls";
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.Title = "Export Excel File";
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.AddExtension = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Builds the table from the full result list, not just the page on screen, on the
                // UI thread before the worker starts.
                var dt = Helper.ListToDataTable(_listLostClone);

                //获得文件路径
                string saveFileName = saveFileDialog.FileName;
                // Adds ".xls" when the chosen name does not already end with it; the check is
                // case-sensitive.
                if (!saveFileName.EndsWith(".xls"))
                {
                    saveFileName += ".xls";
                }

                // A new worker is created for each export. Its ProgressChanged and
                // RunWorkerCompleted handlers run on the UI thread that calls RunWorkerAsync.
                BackgroundWorker worker = new BackgroundWorker();
                //允许取消
                worker.WorkerSupportsCancellation = true;
                //允许报告进度
                worker.WorkerReportsProgress = true;

                //进行真正工作的方法 后台线程
                worker.DoWork += (sender2, e2) =>
                {
                    OfficeExporterExtend officeExporterExtend = new OfficeExporterExtend();
                    // The worker is passed in so DataTabletoExcel can report progress through it.
                    officeExporterExtend.DataTabletoExcel(worker,dt, saveFileName);
                };
                //进度变更时的方法 主进度
                worker.ProgressChanged += (sender2, e2) =>
                {
                    // Each progress report must carry a UserState, which becomes the indicator
                    // caption.
                    NotifyProgressIndicator(e2.ProgressPercentage, e2.UserState.ToString());
                };
                //后台线程完成时的方法
                worker.RunWorkerCompleted += (sender2, e2) =>
                {
                    // Success is reported only when the worker threw nothing and the file exists.
                    // If the file is missing, the indicator is left as it is and no message is
                    // shown.
                    if (e2.Error == null)
                    {
                        if (File.Exists(saveFileName))
                        {
                            if (progressIndicator1.InvokeRequired)
                            {
                                progressIndicator1.BeginInvoke(new MethodInvoker(() =>
                                {
                                    if (progressIndicator1.Visible)
                                    {
                                        progressIndicator1.Stop();
                                        progressIndicator1.Visible = false;
                                    }
                                }));
                            }
                            else
                            {
                                if (progressIndicator1.Visible)
                                {
                                    progressIndicator1.Stop();
                                    progressIndicator1.Visible = false;
                                }
                            }
                            Msg.ShowMsgBoxBySys("系统提示", "导出成功!",
                            MsgType.INFO, true, this);
                            // Opens Explorer with the exported file selected.
                            Process.Start("Explorer", "/select," + saveFileName);
                        }
                    }
                    else
                    {
                        Msg.ShowMsgBoxBySys("系统提示", "导出失败!",
                            MsgType.ERROR, true, this);
                        if (progressIndicator1.InvokeRequired)
                        {
                            progressIndicator1.BeginInvoke(new MethodInvoker(() =>
                            {
                                if (progressIndicator1.Visible)
                                {
                                    progressIndicator1.Stop();
                                    progressIndicator1.Visible = false;
                                    
                                }
                            }));
                        }
                        else
                        {
                            if (progressIndicator1.Visible)
                            {
                                progressIndicator1.Stop();
                                progressIndicator1.Visible = false;
                            }
                        }
                        // Writes the exception message through PubFunction.TestMsg after the user
                        // has been told the export failed.
                        PubFunction.TestMsg("导出失败:" + e2.Error.Message);
                    }

                    if (WorkerCompleted != null)
                    {
                        WorkerCompleted(e2);
                    }
                };

                //运行后台线程
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// When the form is shown again, an indicator left visible at 100% from an earlier run is
        /// hidden and stopped.
        /// </summary>
        private void FrmLeakCheck2_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                if (this.progressIndicator1.Percentage == 100 && this.progressIndicator1.Visible)
                {
                    this.progressIndicator1.Visible = false;
                    this.progressIndicator1.Stop();
                }
            }
        }
    }
} 
