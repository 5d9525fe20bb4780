/*
 * Runs a translation quality check over the active Word document and shows the findings in a paged
 * grid, one row per translation unit. btnSearch_Click builds or reuses a CheckError engine and
 * collects units from the document. It keeps the full result in _listWordTranslateUnitsAll and
 * narrows it by the ticked error types into _listWordTranslateUnitsClone; GoToPage then copies a
 * 20-item slice into ListWordTranslateUnits, which GenerateRows binds to the grid. Toggling a type
 * checkbox re-filters the stored result without rerunning the check, and clicking a row jumps Word
 * to the unit's source bookmark. The export button writes the whole filtered list to an .xls file
 * on a background worker, and most UI updates check InvokeRequired and marshal through
 * BeginInvoke.
 */
using Microsoft.Office.Interop.Word;
using ProgressControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.Framework.Core;
using Valdavia.VstoAddIn.AddInBase;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class FrmErrorCheck : ImeForm
    {
        private static FrmErrorCheck _instance;
        private static object _lock = new object();

        /// <summary>
        /// Creates the form on first access and returns that same object afterwards;
        /// FrmErrorCheck_FormClosing cancels closing and hides the form, so the instance and its
        /// last results survive between showings.
        /// </summary>
        public static FrmErrorCheck Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FrmErrorCheck();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Check engine shared by every run. It is created and loaded with terms on the first
        /// check, and uninstalled and set back to null after a failed check or when the form is
        /// closed, so the next check builds it again.
        /// </summary>
        private CheckError _CheckError;
        /// <summary>
        /// Normally holds only the current page, the slice of _listWordTranslateUnitsClone that
        /// GenerateRows binds to the grid. Right after a check it briefly holds the unfiltered
        /// result, until GoToPage overwrites it.
        /// </summary>
        private List<WordTranslateUnitEx> _listWordTranslateUnits = new List<WordTranslateUnitEx>();
        public List<WordTranslateUnitEx> ListWordTranslateUnits
        {
            get { return _listWordTranslateUnits; }
            set { _listWordTranslateUnits = value; }
        }
        /// <summary>
        /// Rows per page. Total pages are rounded up: 45 findings give 45 / 20 = 2 with remainder
        /// 5, so 3 pages, while 40 give exactly 2 and 0 give 0.
        /// </summary>
        private int pageSize = 20;
        private int totalPageOfError = 0;
        /// <summary>
        /// 1-based page on screen; the navigation handlers keep it within 1..totalPageOfError.
        /// </summary>
        private int currentPageOfError = 1;
        /// <summary>
        /// Findings of the ticked error types; paging and the Excel export both read from this
        /// list.
        /// </summary>
        private List<WordTranslateUnitEx> _listWordTranslateUnitsClone = new List<WordTranslateUnitEx>();
        /// <summary>
        /// Everything the last check returned, kept so a checkbox change can re-filter without
        /// scanning the document again.
        /// </summary>
        private List<WordTranslateUnitEx> _listWordTranslateUnitsAll = new List<WordTranslateUnitEx>();

        /// <summary>
        /// Document the last check or filter change ran against; GotoBookmark moves the selection
        /// in this document's application.
        /// </summary>
        private Document _curWordDoc;

        public Action<int, string> ProgressChanged;
        /// <summary>
        /// Called with the worker's completion arguments after every Excel export, on success and
        /// on failure, once the form's own message has been shown.
        /// </summary>
        public Action<RunWorkerCompletedEventArgs> WorkerCompleted;

        /// <summary>
        /// Signature of a loader run asynchronously; LoadProgressCompleted expects the delegate
        /// itself as the async state and reads its bool result.
        /// </summary>
        public delegate bool LoadDataDelegate();

        public FrmErrorCheck()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finishes the progress display: localized completion text, 100 percent, animation
        /// stopped, indicator hidden. The same steps run directly or through BeginInvoke depending
        /// on the calling thread.
        /// </summary>
        private void Completed()
        {
            if (this.progressIndicator1.InvokeRequired)
            {
                this.progressIndicator1.BeginInvoke((MethodInvoker)delegate
                {
                    this.progressIndicator1.Text = MultiLanSwitchMana.GetALanguageText("完成");
                    this.progressIndicator1.Percentage = 100f;
                    this.progressIndicator1.Stop();
                    this.progressIndicator1.Visible = false;
                });
            }
            else
            {
                this.progressIndicator1.Text = MultiLanSwitchMana.GetALanguageText("完成");
                this.progressIndicator1.Percentage = 100f;
                this.progressIndicator1.Stop();
                this.progressIndicator1.Visible = false;
            }
        }
        /// <summary>
        /// The async state must be the LoadDataDelegate that was started, so EndInvoke can collect
        /// its result. An exception thrown by the loader resurfaces at EndInvoke and is reported
        /// rather than propagated. The indicator is hidden only when the loader returned true; on
        /// false it stays as it was.
        /// </summary>
        private void LoadProgressCompleted(IAsyncResult ar)
        {
            try
            {
                var del = ar.AsyncState as LoadDataDelegate;
                var result = del.EndInvoke(ar);
                if (result)
                {
                    if (this.progressIndicator1.InvokeRequired)
                    {
                        this.progressIndicator1.BeginInvoke((MethodInvoker)delegate
                        {
                            this.progressIndicator1.Text = MultiLanSwitchMana.GetALanguageText("完成");
                            this.progressIndicator1.Percentage = 100f;
                            this.progressIndicator1.Stop();
                            this.progressIndicator1.Visible = false;
                        });
                    }
                    else
                    {
                        this.progressIndicator1.Text = MultiLanSwitchMana.GetALanguageText("完成");
                        this.progressIndicator1.Percentage = 100f;
                        this.progressIndicator1.Stop();
                        this.progressIndicator1.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// Maps each ticked checkbox to its error type in the fixed order Term, DateTime,
        /// Punctuation, Unit, which is also the order in which Filter joins messages. All four
        /// ticked gives a count of 4, which btnSearch_Click treats as no filtering; none ticked
        /// gives an empty list.
        /// </summary>
        private List<ErrorCheckType> GetErrorCheckType()
        {
            List<ErrorCheckType> errorTypes = new List<ErrorCheckType>();
            if (ckbTerm.Checked)
            {
                errorTypes.Add(ErrorCheckType.Term);
            }
            if (ckbDateTime.Checked)
            {
                errorTypes.Add(ErrorCheckType.DateTime);
            }
            if (ckbPunctuation.Checked)
            {
                errorTypes.Add(ErrorCheckType.Punctuation);
            }
            if (ckbUnit.Checked)
            {
                errorTypes.Add(ErrorCheckType.Unit);
            }
            return errorTypes;
        }
        /// <summary>
        /// Shared handler for all four type checkboxes. It re-filters the stored result with the
        /// new selection and returns to page 1. Before any check has run the stored list is empty,
        /// so only the progress indicator appears and is then finished.
        /// </summary>
        private void type_checkedChanged(object sender, EventArgs e)
        {
            try
            {
                NotifyProgressIndicator(0, "错误检查开始");
                if (this.lblMsg.InvokeRequired)
                {
                    this.lblMsg.BeginInvoke((MethodInvoker)delegate
                    {
                        this.lblMsg.Visible = false;
                    });
                }
                else
                {
                    this.lblMsg.Visible = false;
                }

                // The animation is started only when not already running, so repeated toggles do
                // not restart it.
                if (!this.progressIndicator1.Visible)
                {
                    this.progressIndicator1.Visible = true;
                    this.progressIndicator1.Start();
                }
                NotifyProgressIndicator(5, "获取参数");

                // Prefers the document recorded in DocumentConfig and falls back to ThisDocument;
                // the result also becomes the target of later bookmark jumps.
                var docConfig = Globals.ThisAddIn.DocumentConfig;
                var doc = docConfig.WordDocument != null ? docConfig.WordDocument : Globals.ThisAddIn.ThisDocument;
                _curWordDoc = doc;

                List<ErrorCheckType> errorTypes = GetErrorCheckType();

                // Unlike btnSearch_Click, this path runs Filter even when all four types are
                // ticked, so the items are always renumbered here.
                if (_listWordTranslateUnitsAll != null && _listWordTranslateUnitsAll.Count > 0)
                {
                    _listWordTranslateUnitsClone = Filter(_listWordTranslateUnitsAll, errorTypes);

                    if (_listWordTranslateUnitsClone.Count % pageSize == 0)
                    {
                        totalPageOfError = _listWordTranslateUnitsClone.Count / pageSize;
                    }
                    else
                    {
                        totalPageOfError = (_listWordTranslateUnitsClone.Count / pageSize) + 1;
                    }

                    currentPageOfError = 1;
                    GoToPage(1);
                }
                Completed();
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// Keeps the units that have a non-empty message for at least one selected type. It then
        /// numbers the kept units 1, 2, 3 in list order and sets CheckResult to their selected
        /// messages, each followed by a newline. With Term and Unit selected and messages "A" and
        /// "B", CheckResult is "A\nB\n". An empty type list keeps nothing. GoToPage relies on
        /// OrderNo matching each item's 1-based position, which this numbering gives.
        /// </summary>
        public List<WordTranslateUnitEx> Filter(List<WordTranslateUnitEx> listWordTranslateUnitsAll, List<ErrorCheckType> errorTypes)
        {
            List<WordTranslateUnitEx> cloneListWordTranslateUnits = listWordTranslateUnitsAll;

            // FindAll builds a new list, so the argument list keeps its length and order.
            cloneListWordTranslateUnits = cloneListWordTranslateUnits.FindAll(delegate (WordTranslateUnitEx wtu)
            {
                bool isHasError = false;
                foreach (var errorType in errorTypes)
                {
                    if (!string.IsNullOrEmpty(wtu.DictResult[errorType]))
                    {
                        isHasError = true;
                        break;
                    }
                }
                return isHasError;
            });
            //重新对错误翻译单元编号，并合并错误
            int no = 0;
            // The captured counter is declared per call, so numbering restarts at 1 every time.
            cloneListWordTranslateUnits = cloneListWordTranslateUnits.ConvertAll<WordTranslateUnitEx>(delegate (WordTranslateUnitEx transUnit)
            {
                string checkResult = "";
                foreach (var errorType in errorTypes)
                {
                    if (!string.IsNullOrEmpty(transUnit.DictResult[errorType]))
                    {
                        checkResult += transUnit.DictResult[errorType] + "\n";
                    }
                }
                transUnit.CheckResult = checkResult;
                transUnit.OrderNo = ++no;
                return transUnit;
            });
            return cloneListWordTranslateUnits;
        }

        /// <summary>
        /// Renumbers entries of the form "n.原文：" or "n.译文：". The text is split before each
        /// number-and-dot that is followed by one of those labels, blank pieces are dropped, and
        /// the rest are joined with fresh numbers from 1. For example "3.原文：a 7.译文：b" splits into
        /// "", "原文：a " and "译文：b" and becomes "1.原文：a 2.译文：b". An ArgumentException, including the
        /// ArgumentNullException raised for null input, leaves the result empty.
        /// </summary>
        private string Renubering(string s)
        {
            string rtVal = "";
            string[] srcList = null;
            try
            {
                // The lookahead keeps the label at the start of the following piece; only the
                // digits and the dot are removed.
                srcList = Regex.Split(s, @"\d+\.(?=[原译]文：)", RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
            }
            catch (ArgumentException)
            {
                // Syntax error in the regular expression
            }
            if (srcList != null && srcList.Length > 0)
            {
                int i = 0;
                foreach (var item in srcList)
                {
                    if (item != "" && item.Trim() != "")
                    {
                        rtVal += (++i) + "." + item;
                    }
                }
            }
            return rtVal;
        }

        /// <summary>
        /// Runs a full check in a fixed order. It disables the controls, adjusts the Word view,
        /// prepares the engine, collects and filters units, shows page 1, then restores the view
        /// and re-enables the controls. On any exception the catch block uninstalls the engine,
        /// re-enables the controls, finishes the indicator and restores the view.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Starting both at true means that, if the check fails before the view settings are
            // read, the catch block does not try to restore them.
            bool old = true;
            bool old2 = true;
            try
            {
                if (this.lblMsg.InvokeRequired)
                {
                    this.lblMsg.BeginInvoke((MethodInvoker)delegate
                    {
                        this.lblMsg.Visible = false;
                    });
                }
                else
                {
                    this.lblMsg.Visible = false;
                }

                if (!this.progressIndicator1.Visible)
                {
                    this.progressIndicator1.Visible = true;
                    this.progressIndicator1.Start();
                }
                NotifyProgressIndicator(0, "错误检查开始");

                if (this.btnSearch.InvokeRequired)
                {
                    this.btnSearch.BeginInvoke((MethodInvoker)delegate
                    {
                        this.btnSearch.Text = "重新检查";
                    });
                }
                else
                {
                    this.btnSearch.Text = "重新检查";
                }
                // Disabling the search row and the pager stops a second check or a page change
                // from starting while NotifyProgressIndicator pumps messages with DoEvents during
                // this run.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        this.panel1.Enabled = false;
                        this.pnlBottom.Enabled = false;
                    });
                }
                else
                {
                    this.panel1.Enabled = false;
                    this.pnlBottom.Enabled = false;
                }

                // ShowAll and ShowHiddenText are switched on only for the duration of the check
                // and set back afterwards. If they were already on, they are left alone in both
                // places.
                old = Globals.ThisAddIn.Application.ActiveWindow.View.ShowAll;
                old2 = Globals.ThisAddIn.Application.ActiveWindow.View.ShowHiddenText;
                if (!old)
                    Globals.ThisAddIn.Application.ActiveWindow.View.ShowAll = true;
                if (!old2)
                    Globals.ThisAddIn.Application.ActiveWindow.View.ShowHiddenText = true;
                string dbfile = System.IO.Path.Combine(PubFunction.WorkPath(), "pubdata.mdb");
                var docConfig = Globals.ThisAddIn.DocumentConfig;
                var doc = docConfig.WordDocument != null ? docConfig.WordDocument : Globals.ThisAddIn.ThisDocument;
                _curWordDoc = doc;

                NotifyProgressIndicator(5, "初始化检查引擎");
                //加载错误检查模块
                if (_CheckError == null)
                {
                    // Building the engine costs a term export and load, so it happens only when no
                    // engine exists; later checks reuse the loaded terms.
                    _CheckError = new CheckError();
                    //传入字典术语文件;
                    NotifyProgressIndicator(10, "设置参数");
                    // A new GUID gives each export its own file name, so repeated exports do not
                    // overwrite one another.
                    var tmpTermFilePath = PubFunction.WorkPath() + @"WorkTemp\backupfile\" + Guid.NewGuid().ToString() + ".txt";
                    // Terms for the document's source language, target language and HangYeID go to
                    // the temporary file. AddTermFromFile loads that file only after SetLanID has
                    // given the engine the same language pair and pubdata.mdb.
                    Translate.myWattUnicode.ExportTerm(docConfig.SrcLanID, docConfig.TarLanID, docConfig.HangYeID, tmpTermFilePath);
                    _CheckError.SetLanID(dbfile, docConfig.SrcLanID, docConfig.TarLanID);
                    _CheckError.AddTermFromFile(tmpTermFilePath);
                }

                try
                {
                    // Walks the document with the engine, passing the form as well. A failure is
                    // reported here and rethrown, so the outer catch still cleans up.
                    _listWordTranslateUnits = WordManager.GetTextSurroundByBookmarkNew(doc, _CheckError,this);
                }
                catch (Exception ex)
                {
                    PubFunction.TestMsg(ex);
                    throw ex;
                }

                _listWordTranslateUnitsAll = _listWordTranslateUnits;

                List<ErrorCheckType> errorTypes = GetErrorCheckType();

                // With all four types ticked the list is used as returned, so entries keep the
                // OrderNo and CheckResult set by GetTextSurroundByBookmarkNew instead of being
                // renumbered by Filter.
                if (errorTypes.Count == 4)
                {
                    _listWordTranslateUnitsClone = _listWordTranslateUnits;
                }
                else if (_listWordTranslateUnits != null && _listWordTranslateUnits.Count > 0)
                {
                    _listWordTranslateUnitsClone = Filter(_listWordTranslateUnits, errorTypes);
                }
                else
                {
                    _listWordTranslateUnitsClone = new List<WordTranslateUnitEx>();
                }

                // Same ceiling division as in type_checkedChanged: 41 findings give 2 full pages
                // plus 1, so 3.
                if (_listWordTranslateUnitsClone.Count % pageSize == 0)
                {
                    totalPageOfError = _listWordTranslateUnitsClone.Count / pageSize;
                }
                else
                {
                    totalPageOfError = (_listWordTranslateUnitsClone.Count / pageSize) + 1;
                }
                NotifyProgressIndicator(95, "计算显示数据");
                currentPageOfError = 1;
                // Always resets to the first page, because the old page number may exceed the new
                // page count.
                GoToPage(1);
                if (!old)
                    Globals.ThisAddIn.Application.ActiveWindow.View.ShowAll = old;
                if (!old2)
                    Globals.ThisAddIn.Application.ActiveWindow.View.ShowHiddenText = old2;


                Completed();

                if (this.InvokeRequired)
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        this.panel1.Enabled = true;
                        this.pnlBottom.Enabled = true;
                    });
                }
                else
                {
                    this.panel1.Enabled = true;
                    this.pnlBottom.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Unloading the engine here forces the next check to rebuild it from a fresh term
                // export.
                if (_CheckError != null)
                {
                    _CheckError.Uninstall();
                    _CheckError = null;
                }
                PubFunction.TestMsg(ex);
                this.panel1.Enabled = true;
                this.pnlBottom.Enabled = true;
                Completed();
                if (!old)
                    Globals.ThisAddIn.Application.ActiveWindow.View.ShowAll = old;
                if (!old2)
                    Globals.ThisAddIn.Application.ActiveWindow.View.ShowHiddenText = old2;
            }
        }

        /// <summary>
        /// Rebuilds the grid on the UI thread. When called from another thread, the rebuild is
        /// queued with BeginInvoke and runs later, so it reads ListWordTranslateUnits as it is at
        /// that time.
        /// </summary>
        public void FillDataGrid()
        {
            try
            {
                if (this.dgvCheckResult.InvokeRequired)
                {
                    this.dgvCheckResult.BeginInvoke((MethodInvoker)delegate
                    {
                        GenerateRows();
                    });
                }
                else
                {
                    GenerateRows();
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// Drops the old binding, columns and rows, defines six named text columns mapped to
        /// WordTranslateUnitEx properties, binds the current page and adds the link column. Because
        /// the whole column set is rebuilt on every page change, link colors changed by clicks do
        /// not carry over to the next page.
        /// </summary>
        private void GenerateRows()
        {
            if (dgvCheckResult.DataSource != null)
            {
                dgvCheckResult.DataSource = null;
            }
            dgvCheckResult.Columns.Clear();
            dgvCheckResult.Rows.Clear();

            // Index access is valid here only because the columns were just cleared and are added
            // in order 0 to 5.
            dgvCheckResult.Columns.Add("OrderNo", "序号");
            dgvCheckResult.Columns[0].DataPropertyName = "OrderNo";

            dgvCheckResult.Columns.Add("OriginalText", "原文");
            dgvCheckResult.Columns[1].DataPropertyName = "OriginalText";

            dgvCheckResult.Columns.Add("TargetText", "译文");
            dgvCheckResult.Columns[2].DataPropertyName = "TargetText";

            dgvCheckResult.Columns.Add("CheckResult", "结果");
            dgvCheckResult.Columns[3].DataPropertyName = "CheckResult";

            dgvCheckResult.Columns.Add("SrcBookmark", "原文标签");
            dgvCheckResult.Columns[4].DataPropertyName = "SrcBookmark";
            // SrcBookmark stays bound though hidden, because the click handlers read the bookmark
            // name from this cell.
            dgvCheckResult.Columns[4].Visible = false;

            dgvCheckResult.Columns.Add("DictResult", "结果字典");
            dgvCheckResult.Columns[5].DataPropertyName = "DictResult";
            dgvCheckResult.Columns[5].Visible = false;


            ////定义连接列         
            dgvCheckResult.DataSource = ListWordTranslateUnits;
            // This insert at position 0 shifts every earlier column one place right, so the
            // styling below finds columns by name rather than by index.
            DataGridViewLinkColumn link = new DataGridViewLinkColumn();
            ////插入一列（先插入：Mono的链接列只在属于表格后才能设置其链接属性）
            dgvCheckResult.Columns.Insert(0, link);
            link.Name = "Operate";
            // With UseColumnTextForLinkValue every row shows this same text rather than a bound
            // value.
            link.Text = "翻译";
            link.HeaderText = "操作";
            ////文本列内容
            link.UseColumnTextForLinkValue = true;
            // dgvCheckResult_CellLeave restores this same color after a click has turned a link
            // white.
            link.LinkColor = Color.FromArgb(0, 102, 153);
            link.VisitedLinkColor = Color.FromArgb(74, 107, 130);
            link.ActiveLinkColor = Color.Red;
            // With tracking off a clicked link never switches to VisitedLinkColor; the click
            // handlers set the color themselves.
            link.TrackVisitedState = false;

            dgvCheckResult.AllowUserToAddRows = false;//不自动添加新行

            ////表头居中
            dgvCheckResult.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvCheckResult.ColumnHeadersHeight = 18;

            dgvCheckResult.Columns["Operate"].FillWeight = 7;//定义列的宽度比例.也可以设置它的Width

            dgvCheckResult.Columns["Operate"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;//内容居中
            dgvCheckResult.Columns["Operate"].DefaultCellStyle.Padding = new Padding(0, 5, 0, 0);

            dgvCheckResult.Columns["OrderNo"].FillWeight = 7;//定义列的宽度比例.也可以设置它的Width
            dgvCheckResult.Columns["OrderNo"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;//内容居中
            dgvCheckResult.Columns["OrderNo"].DefaultCellStyle.Padding = new Padding(5, 5, 5, 5);

            dgvCheckResult.Columns["OriginalText"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            dgvCheckResult.Columns["OriginalText"].DefaultCellStyle.Padding = new Padding(5, 5, 5, 5);
            dgvCheckResult.Columns["OriginalText"].FillWeight = 24;

            dgvCheckResult.Columns["TargetText"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            dgvCheckResult.Columns["TargetText"].DefaultCellStyle.Padding = new Padding(5, 5, 5, 5);
            dgvCheckResult.Columns["TargetText"].FillWeight = 24;

            dgvCheckResult.Columns["CheckResult"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            dgvCheckResult.Columns["CheckResult"].DefaultCellStyle.Padding = new Padding(5, 5, 5, 5);
            // In Fill mode, set in FrmErrorCheck_Load, the visible weights 7, 7, 24, 24 and 38 add
            // up to 100, so CheckResult takes 38 percent of the width and each text column 24.
            dgvCheckResult.Columns["CheckResult"].FillWeight = 38;
        }

        /// <summary>
        /// Copies one page from _listWordTranslateUnitsClone into ListWordTranslateUnits, rebinds
        /// the grid and shows the pager only when the page has items. It then writes
        /// "current/total" and enables the navigation buttons for the page's position. The slice
        /// comes from the page argument, while the label and button states use currentPageOfError,
        /// so callers set that field first.
        /// </summary>
        public void GoToPage(int page)
        {
            // For page 3 with 20 per page, startNum = 41 and endNum = 60, both 1-based.
            int startNum = ((page - 1) * pageSize) + 1;
            int endNum = startNum + (pageSize - 1);
            // A full page fits, so exactly 20 items are taken, starting at index startNum - 1.
            if (endNum <= _listWordTranslateUnitsClone.Count)
            {
                ListWordTranslateUnits = _listWordTranslateUnitsClone.GetRange(startNum - 1, pageSize);
            }
            else
            {
                // Last, partial page: takes every item numbered from startNum on, relying on
                // OrderNo equalling the 1-based position. With 45 findings and page 3 this gives
                // items 41 to 45.
                ListWordTranslateUnits = _listWordTranslateUnitsClone.FindAll
                    (
                        delegate (WordTranslateUnitEx wtu)
                        {
                            return wtu.OrderNo >= startNum;
                        }
                    );
            }
            FillDataGrid();
            if (this.pnlBottom.InvokeRequired)
            {
                this.pnlBottom.BeginInvoke((MethodInvoker)delegate
                {
                    // An empty page hides the whole bottom bar, the export and navigation buttons
                    // included.
                    if (ListWordTranslateUnits != null && ListWordTranslateUnits.Count > 0)
                    {
                        this.pnlBottom.Visible = true;
                    }
                    else
                    {
                        this.pnlBottom.Visible = false;
                    }
                });
            }
            else
            {
                if (ListWordTranslateUnits != null && ListWordTranslateUnits.Count > 0)
                {
                    this.pnlBottom.Visible = true;
                }
                else
                {
                    this.pnlBottom.Visible = false;
                }
            }

            if (this.lblCurrentInfo.InvokeRequired)
            {
                this.lblCurrentInfo.BeginInvoke((MethodInvoker)delegate
                {
                    this.lblCurrentInfo.Text = currentPageOfError + "/" + totalPageOfError;
                });
            }
            else
            {
                this.lblCurrentInfo.Text = currentPageOfError + "/" + totalPageOfError;
            }

            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate
                {
                    // The first page disables First and Previous, and with only one page Next and
                    // Last as well. A middle page enables all four, and the last page disables
                    // Next and Last. For 3 pages: page 1 leaves Next and Last on, page 2 all on,
                    // page 3 First and Previous on.
                    if (currentPageOfError == 1)
                    {
                        this.btnFirst.Enabled = false;
                        this.btnPrevious.Enabled = false;
                        this.btnNext.Enabled = true;
                        this.btnLast.Enabled = true;
                        if (totalPageOfError == 1)
                        {
                            this.btnNext.Enabled = false;
                            this.btnLast.Enabled = false;
                        }
                    }
                    else if ((currentPageOfError > 1) && (currentPageOfError < totalPageOfError))
                    {
                        this.btnFirst.Enabled = true;
                        this.btnPrevious.Enabled = true;
                        this.btnNext.Enabled = true;
                        this.btnLast.Enabled = true;
                    }
                    else if (currentPageOfError == totalPageOfError)
                    {
                        this.btnFirst.Enabled = true;
                        this.btnPrevious.Enabled = true;
                        this.btnNext.Enabled = false;
                        this.btnLast.Enabled = false;
                    }
                });
            }
            else
            {
                if (currentPageOfError == 1)
                {
                    this.btnFirst.Enabled = false;
                    this.btnPrevious.Enabled = false;
                    this.btnNext.Enabled = true;
                    this.btnLast.Enabled = true;
                    if (totalPageOfError == 1)
                    {
                        this.btnNext.Enabled = false;
                        this.btnLast.Enabled = false;
                    }
                }
                else if ((currentPageOfError > 1) && (currentPageOfError < totalPageOfError))
                {
                    this.btnFirst.Enabled = true;
                    this.btnPrevious.Enabled = true;
                    this.btnNext.Enabled = true;
                    this.btnLast.Enabled = true;
                }
                else if (currentPageOfError == totalPageOfError)
                {
                    this.btnFirst.Enabled = true;
                    this.btnPrevious.Enabled = true;
                    this.btnNext.Enabled = false;
                    this.btnLast.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Sets the indicator's percentage and, when text is non-empty, its localized text; an
        /// empty string keeps the current text. DoEvents then processes pending messages so the
        /// change paints even while the caller keeps the UI thread busy, which also lets queued
        /// clicks run.
        /// </summary>
        public void NotifyProgressIndicator(int p, string text)
        {
            if (this.progressIndicator1.InvokeRequired)
            {
                this.progressIndicator1.BeginInvoke((MethodInvoker)delegate
                {
                    if (text != "")
                    {
                        this.progressIndicator1.Text = MultiLanSwitchMana.GetALanguageText(text);
                    }
                    this.progressIndicator1.Percentage = p;
                });
            }
            else
            {
                if (text != "")
                {
                    this.progressIndicator1.Text = MultiLanSwitchMana.GetALanguageText(text);
                }
                this.progressIndicator1.Percentage = p;
            }
            System.Windows.Forms.Application.DoEvents();
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            currentPageOfError = 1;
            GoToPage(currentPageOfError);
        }

        /// <summary>
        /// Steps back one page, never below 1.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            currentPageOfError--;
            if (currentPageOfError <= 1)
            {
                currentPageOfError = 1;
            }
            GoToPage(currentPageOfError);
        }

        /// <summary>
        /// Steps forward one page, capped at totalPageOfError.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            currentPageOfError++;
            if (currentPageOfError >= totalPageOfError)
            {
                currentPageOfError = totalPageOfError;
            }
            GoToPage(currentPageOfError);
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            // When the count is not a multiple of 20, GoToPage takes the last page from its
            // partial-page branch.
            currentPageOfError = totalPageOfError;
            GoToPage(currentPageOfError);
        }

        /// <summary>
        /// A double-click on any data cell other than the link shows the row's fields through
        /// TestMsg, then moves Word to the row's source bookmark. Values come from CurrentRow, not
        /// from e.RowIndex; header double-clicks (row -1) are ignored.
        /// </summary>
        private void dgvCheckResult_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            // The link column is served by dgvCheckResult_CellContentClick, so double-clicks on it
            // do nothing here.
            if (dgvCheckResult.Columns[e.ColumnIndex].Name != "Operate")
            {
                string no = dgvCheckResult.CurrentRow.Cells["OrderNo"].Value.ToString();
                string srcText = dgvCheckResult.CurrentRow.Cells["OriginalText"].Value.ToString();
                string tarText = dgvCheckResult.CurrentRow.Cells["TargetText"].Value.ToString();
                string rstText = dgvCheckResult.CurrentRow.Cells["CheckResult"].Value.ToString();
                string srcBookmark = dgvCheckResult.CurrentRow.Cells["SrcBookmark"].Value.ToString();
                PubFunction.TestMsg(string.Format("{0}:{1},{2},{3},{4}", no, srcText, tarText, rstText, srcBookmark));
                GotoBookmarkOptimized(srcBookmark);
            }
        }

        /// <summary>
        /// Moves the Word selection to the named bookmark of _curWordDoc, then brings Word forward
        /// with ShowMe and Activate. The COM optional arguments are passed by reference as
        /// Type.Missing. Nothing happens before a check or filter change has set _curWordDoc, and
        /// failures are reported, not thrown.
        /// </summary>
        private void GotoBookmark(string srcBookmark)
        {
            try
            {
                if (_curWordDoc != null)
                {
                    object type = WdGoToItem.wdGoToBookmark;
                    object missing = Type.Missing;
                    object wt = missing;
                    object text = srcBookmark;
                    _curWordDoc.Application.Selection.GoTo(ref type, ref missing, ref wt, ref text);
                    _curWordDoc.Application.ShowMe();
                    _curWordDoc.Application.Activate();
                }
            }
            catch (System.Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// Searches the document from its beginning and succeeds only on a match outside every
        /// bookmark; a match inside a bookmark is skipped by searching on from that bookmark's end.
        /// wSelection is passed by reference and ends on the last match found; when null, the
        /// add-in's selection is used.
        /// </summary>
        private static bool FindInWord(string text, ref Selection wSelection)
        {
            bool isSuc = false;

            if (wSelection == null)
            {
                wSelection = Globals.ThisAddIn.WSelection;
            }

            wSelection.EscapeKey();
            WordHelper.GoToTheBeginning(wSelection);

            // Word's Find accepts at most 255 characters, so longer text is searched by its first
            // 255 only.
            if (text.Length > 255)
            {
                text = text.Substring(0, 255);
            }
            bool r = WordHelper.FindInSelection(wSelection, text);
            Bookmark bkm = null;
            bool isInBookmark = SelectionInOneBookmark(wSelection, out bkm);

            if (r && !isInBookmark)
            {
                isSuc = true;
            }
            else
            {
                while (r && isInBookmark)   //如果搜索当前位置能找到，但是当前位置是在某个Bookmark中时，文档中的查询必须继续
                {
                    // Selecting the bookmark's range and collapsing to its end makes the next
                    // search start after the bookmark. The loop therefore moves forward and stops
                    // when nothing more is found or a match lies outside bookmarks.
                    bkm.Range.Select();

                    wSelection = Globals.ThisAddIn.WSelection;
                    object actionWdCollapseDirection = WdCollapseDirection.wdCollapseEnd;
                    wSelection.Collapse(ref actionWdCollapseDirection);
                    r = WordHelper.FindInSelection(wSelection, text);
                    isInBookmark = SelectionInOneBookmark(wSelection, out bkm);
                }
                // Here r is false when nothing was found or every match was inside a bookmark, and
                // then the result is false.
                isSuc = r;
            }

            return isSuc;
        }

        /// <summary>
        /// Marks the clicked link cell white; dgvCheckResult_CellLeave sets it back to the column's
        /// link color when the current cell moves away.
        /// </summary>
        private void dgvCheckResult_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            if (dgvCheckResult.Columns[e.ColumnIndex].Name == "Operate")
            {
                DataGridViewLinkCell dgvlc = dgvCheckResult.Rows[e.RowIndex].Cells["Operate"] as DataGridViewLinkCell;
                dgvlc.LinkColor = Color.White;
            }
        }

        /// <summary>
        /// Clicking the link text marks it white, moves Word to the row's source bookmark, then
        /// repositions the floating windows with ReLocate.
        /// </summary>
        private void dgvCheckResult_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            if (dgvCheckResult.Columns[e.ColumnIndex].Name == "Operate")
            {
                DataGridViewLinkCell dgvlc = dgvCheckResult.Rows[e.RowIndex].Cells["Operate"] as DataGridViewLinkCell;
                dgvlc.LinkColor = Color.White;
                string srcBookmark = dgvCheckResult.Rows[e.RowIndex].Cells["SrcBookmark"].Value.ToString();
                PubFunction.TestMsg(string.Format("{0}", srcBookmark));
                GotoBookmarkOptimized(srcBookmark);
                ReLocate();
            }
        }

        /// <summary>
        /// Places FrmPicWords below the document window when its handle is known, with that window
        /// as owner, or else as a topmost window. It then puts this form to the right of
        /// FrmPicWords with their bottom edges aligned: if FrmPicWords has Right 800 and Bottom 900
        /// and this form is 410 high, this form moves to (800, 490). Finally IsUseFlatWindow is set
        /// to 1 and the add-in's selection handler is raised. Without a document configuration
        /// nothing happens.
        /// </summary>
        public void ReLocate()
        {
            var docConfig = Globals.ThisAddIn.DocumentConfig;
            if (docConfig == null)
            {
                return;
            }
            // A zero handle means no document window is known, so FrmPicWords cannot be placed
            // relative to one.
            if (docConfig.documentIntPtr.Handle != IntPtr.Zero)
            {
                FrmPicWords.Instance.StartPosition = FormStartPosition.Manual;
                var bottomPoint = FrmPicWords.Instance.GetLocationBottom(docConfig.documentIntPtr.Handle);
                FrmPicWords.Instance.Left = bottomPoint.X;
                FrmPicWords.Instance.Top = bottomPoint.Y;
                if (!FrmPicWords.Instance.Visible)
                {
                    FrmPicWords.Instance.Show(docConfig.documentIntPtr);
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
            int x = FrmPicWords.Instance.Right;
            int y = FrmPicWords.Instance.Bottom - this.Height;
            this.Location = new System.Drawing.Point(x, y);
            docConfig.IsUseFlatWindow = 1;

            Globals.ThisAddIn.OnWordSelectionEvent();
        }

        /// <summary>
        /// Grid settings make columns fill the width and rows grow to their wrapped content, and
        /// forbid editing and multiple selection.
        /// </summary>
        private void FrmErrorCheck_Load(object sender, EventArgs e)
        {
            this.dgvCheckResult.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCheckResult.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            //可换行
            this.dgvCheckResult.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvCheckResult.BorderStyle = BorderStyle.None;
            this.dgvCheckResult.ReadOnly = true;//不可编辑
            this.dgvCheckResult.MultiSelect = false;//单选

            // After reparenting, the indicator moves with the grid, and its designer Location
            // (251, 125) is read relative to the grid rather than panContent.
            progressIndicator1.Parent = this.dgvCheckResult;

            this.lblMsg.Text = "请点击\"检查\"按钮进行翻译质量检查。";
            // Centers the hint over the grid using the label's auto-sized width. With the grid at
            // (8, 38) and 584 by 308, a label 200 wide and 12 high lands at x = 8 + 292 - 100 =
            // 200 and y = 38 + 154 - 6 = 186.
            int x = this.dgvCheckResult.Location.X + this.dgvCheckResult.Width / 2 - this.lblMsg.Width / 2;
            int y = this.dgvCheckResult.Location.Y + this.dgvCheckResult.Height / 2 - this.lblMsg.Height / 2;
            this.lblMsg.Location = new System.Drawing.Point(x, y);
            this.lblMsg.Visible = true;
        }

        /// <summary>
        /// Exports every finding of the filtered list to an .xls file chosen by the user.
        /// OfficeExporterExtend writes the file on a BackgroundWorker and is handed the worker so
        /// it can report progress.
        /// </summary>
        private void btnExportExcel_Click(object sender, EventArgs e)
        {
            saveFileDialog.Filter = "Execl files (*.xls)|*.xls";
            saveFileDialog.FilterIndex = 0;
            //保存对话框是否记忆上次打开的目录             
            saveFileDialog.RestoreDirectory = true;
            //设置保存文件名的对话框标题  
            saveFileDialog.Title = "Export Excel File";
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.AddExtension = true;
            //按下确定选择的按钮  
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The table is built here on the UI thread, so the worker never touches the bound
                // list. It holds every finding of the filtered list, not only the page shown.
                DataTable dt = Helper.ListToDataTable(_listWordTranslateUnitsClone);
                string saveFileName = saveFileDialog.FileName;
                // A name without ".xls" gets it appended, so "report" becomes "report.xls". The
                // check is case-sensitive, so "report.XLS" becomes "report.XLS.xls".
                if (!saveFileName.EndsWith(".xls"))
                {
                    saveFileName = saveFileName + ".xls";
                }

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                worker.WorkerReportsProgress = true;
                // define the event handler for doing the actual work
                worker.DoWork += new DoWorkEventHandler(
                    delegate (object sender2, DoWorkEventArgs e2)
                    {
                        OfficeExporterExtend exporter = new OfficeExporterExtend();
                        exporter.DataTabletoExcel(worker, dt, saveFileName);
                    }
                );
                // ProgressChanged and RunWorkerCompleted are raised on the thread that started the
                // worker, here the UI thread, so the InvokeRequired checks take the direct branch.
                worker.ProgressChanged += new ProgressChangedEventHandler
                (
                    delegate (object sender2, ProgressChangedEventArgs e2)
                    {
                        if (this.progressIndicator1.InvokeRequired)
                        {
                            this.progressIndicator1.BeginInvoke((MethodInvoker)delegate
                            {
                                if (!this.progressIndicator1.Visible)
                                {
                                    this.progressIndicator1.Visible = true;
                                    this.progressIndicator1.Start();
                                }
                            });
                        }
                        else
                        {
                            if (!this.progressIndicator1.Visible)
                            {
                                this.progressIndicator1.Visible = true;
                                this.progressIndicator1.Start();
                            }
                        }
                        // The first report starts the indicator, and each report then sets its
                        // percentage and text. UserState must be non-null, because it is turned
                        // into that text.
                        NotifyProgressIndicator(e2.ProgressPercentage, e2.UserState.ToString());
                    });
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    delegate (object sender2, RunWorkerCompletedEventArgs e2)
                    {
                        // Success is judged by the file existing. The indicator is then hidden, a
                        // message is shown and Explorer opens. With no error but no file at the
                        // path, no message appears and the indicator is left as it is.
                        if (e2.Error == null)
                        {
                            if (File.Exists(saveFileName))
                            {
                                if (this.progressIndicator1.InvokeRequired)
                                {
                                    this.progressIndicator1.BeginInvoke((MethodInvoker)delegate
                                    {
                                        if (this.progressIndicator1.Visible)
                                        {
                                            this.progressIndicator1.Stop();
                                            this.progressIndicator1.Visible = false;
                                        }
                                    });
                                }
                                else
                                {
                                    if (this.progressIndicator1.Visible)
                                    {
                                        this.progressIndicator1.Stop();
                                        this.progressIndicator1.Visible = false;
                                    }
                                }

                                Msg.ShowMsgBoxBySys("系统提示", "导出成功!", MsgType.Ask, true, this);
                                // The "/select," argument makes Explorer open the containing
                                // folder with the file highlighted.
                                Process.Start("Explorer", "/select," + saveFileName);
                            }
                        }
                        else
                        {
                            Msg.ShowMsgBoxBySys("系统提示", "导出失败!", MsgType.Warming, true, this);
                            if (this.progressIndicator1.InvokeRequired)
                            {
                                this.progressIndicator1.BeginInvoke((MethodInvoker)delegate
                                {
                                    if (this.progressIndicator1.Visible)
                                    {
                                        this.progressIndicator1.Stop();
                                        this.progressIndicator1.Visible = false;
                                    }
                                });
                            }
                            else
                            {
                                if (this.progressIndicator1.Visible)
                                {
                                    this.progressIndicator1.Stop();
                                    this.progressIndicator1.Visible = false;
                                }
                            }
                            PubFunction.TestMsg("导出失败:" + e2.Error.Message);
                        }

                        // The external callback runs last, whether the export succeeded or failed.
                        if (WorkerCompleted != null)
                        {
                            WorkerCompleted(e2);
                        }
                    }
                );
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Restores the normal link color when the current cell leaves a link cell, undoing the
        /// white set by the click handlers; the null check covers a cell that is not a link cell.
        /// </summary>
        private void dgvCheckResult_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            //切换单元格，令上一个超链接文本始终显示蓝色
            if (dgvCheckResult.Columns[e.ColumnIndex].Name == "Operate")
            {
                DataGridViewLinkCell dgvlc = dgvCheckResult.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewLinkCell;
                if (dgvlc != null)
                {
                    dgvlc.LinkColor = Color.FromArgb(0, 102, 153);
                }
            }
        }

        /// <summary>
        /// Unloads the engine but cancels the close and hides the form instead, so Instance keeps
        /// returning the same live form and the next check rebuilds the engine.
        /// </summary>
        private void FrmErrorCheck_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (_CheckError != null)
                {
                    _CheckError.Uninstall();
                    _CheckError = null;
                }
                Hide();
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// When the form reappears with the indicator still visible at 100 percent, the indicator
        /// is hidden and stopped.
        /// </summary>
        private void FrmErrorCheck_VisibleChanged(object sender, EventArgs e)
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
