/*
 * Keeps track of a current cell in the add-in's active workbook. It reads the source text for that
 * cell, writes translated text back, and moves the selection to the next cell that
 * PubFunction.NeedTrans accepts. Worksheets are linked through custom properties: a sheet whose
 * ParentID equals another sheet's SelfID is the copy of that source sheet, and a sheet with a
 * blank ParentID counts as a source sheet. Setting CurrCell stores the cell's address and the last
 * used row and column of the active sheet. The GetCellText, WriteCellText and move methods read
 * that state later, so CurrCell must be set before they are called. TransMode chooses where source
 * text comes from: the same address on the linked source sheet (SrcTgt), or the cell to the left
 * (Assist).
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using Valdavia.Framework.Business;


namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Holds one shared selection state through Instance, so every caller reads and updates the
    /// same current cell, mode and sheet bounds.
    /// </summary>
    public class ExcelSpirit
    {
        #region 私有变量
        /// <summary>
        /// Linked source sheet of the active sheet, found on first read of CurrentSrcSheet and kept
        /// until the setter replaces it.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Worksheet _CurrentSrcSheet = null;
        /// <summary>
        /// Cell being translated; stays null until CurrCell is set, and the methods that use it
        /// directly throw before then.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range _CurrCell = null;
        private static ExcelSpirit _Instance;
        /// <summary>
        /// Cached SelfID of the active sheet; an empty value makes ActivedSheetID look it up again.
        /// </summary>
        private string _activeSheetID;
        /// <summary>
        /// Starts in SrcTgt mode, so source text comes from the linked sheet unless TransMode is
        /// set to Assist.
        /// </summary>
        private ExcelTransMode _TransMode = ExcelTransMode.SrcTgt;
        /// <summary>
        /// Absolute A1 address of the top-left cell of CurrCell, for example "$C$4" even when the
        /// range is "$C$4:$D$5".
        /// </summary>
        private string _CellAddr = "";
        /// <summary>
        /// Last used row of the active sheet (inclusive), recomputed each time CurrCell is set; the
        /// move methods stop scanning at it.
        /// </summary>
        private int _CurrSheetEndRow = 1;
        /// <summary>
        /// Last used column of the active sheet (inclusive), recomputed with the row bound; the
        /// horizontal and flow moves stop at it.
        /// </summary>
        private int _CurrSheetEndColumn = 1;
        #endregion

        #region 单例
        /// <summary>
        /// Creates the instance on first read and returns the same object afterwards.
        /// </summary>
        public static ExcelSpirit Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ExcelSpirit();
                }

                return _Instance;
            }
        }
        #endregion

        #region 公有属性
        public Microsoft.Office.Interop.Excel.Worksheet CurrentSrcSheet
        {
            get
            {
                // The lookup runs only while the cache is null. After a sheet is found it is
                // reused even when the user activates a different sheet, until the setter assigns
                // a new value.
                if (_CurrentSrcSheet == null)
                {
                    try
                    {
                        Excel.Workbook theWorkbook = Globals.ThisAddIn.ActivedWorkBook;
                        Microsoft.Office.Interop.Excel.Worksheet srcSheet = (Microsoft.Office.Interop.Excel.Worksheet)theWorkbook.ActiveSheet;
                        Microsoft.Office.Interop.Excel.Worksheet tarSheet = GetSrcSheet(srcSheet);
                        // On failure the message is shown and null is cached, so the next read
                        // searches again.
                        if (tarSheet == null)
                        {
                            FrmMsg.Show("查找原表失败！", ButtonVisible.OK);
                        }
                        _CurrentSrcSheet = tarSheet;
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from workbook access are logged, and the property then
                        // returns null because the cache was never filled.
                        PubFunction.TestMsg(ex);
                    }
                }
                return _CurrentSrcSheet;
            }
            set { _CurrentSrcSheet = value; }
        }

        public string ActivedSheetID
        {
            get
            {
                // An empty result (no SelfID or a failed read) is not treated as cached, so every
                // read retries until a SelfID is found.
                if (string.IsNullOrEmpty(_activeSheetID))
                {
                    _activeSheetID = ActiveSheetID();
                }
                return _activeSheetID;
            }
            set { _activeSheetID = value; }
        }

        /// <summary>
        /// Write-only; the mode is read only inside this class by the GetCellText overloads and
        /// GetCellTextOld.
        /// </summary>
        public ExcelTransMode TransMode
        {
            set { _TransMode = value; }
        }

        public Microsoft.Office.Interop.Excel.Range CurrCell
        {
            get { return _CurrCell; }
            // Besides storing the cell, this recomputes the used-range bounds of the active sheet.
            // Example: a used range starting at B3 with 10 rows and 4 columns gives end row
            // 3+10-1=12 and end column 2+4-1=5.
            set
            {
                _CurrCell = value;
                Worksheet sourceSheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.ActivedWorkBook.ActiveSheet;
                _CurrSheetEndRow = sourceSheet.UsedRange.Row + sourceSheet.UsedRange.Rows.Count - 1;
                _CurrSheetEndColumn = sourceSheet.UsedRange.Column + sourceSheet.UsedRange.Columns.Count - 1;
                // Cells indexes are relative to the used range, so this is its bottom-right cell;
                // its address is only logged.
                Microsoft.Office.Interop.Excel.Range lastCell = (Microsoft.Office.Interop.Excel.Range)sourceSheet.UsedRange.Cells[sourceSheet.UsedRange.Rows.Count, sourceSheet.UsedRange.Columns.Count];
                string lastCellAddr = Instance.GetCellAddr(lastCell);
                PubFunction.TestMsg(string.Format("_CurrSheetEndRow:{0},_CurrSheetEndColumn:{1},lastCellAddr:{2}",
                    _CurrSheetEndRow, _CurrSheetEndColumn, lastCellAddr));
                XlReferenceStyle refStyle = XlReferenceStyle.xlA1;
                // Absolute A1 address without the external workbook part; the text after a colon
                // is dropped below, so a merged or multi-cell range keeps only its top-left
                // address.
                string sCellAddr = _CurrCell.get_Address(true, true, refStyle, false, false);

                int pos = sCellAddr.IndexOf(":");
                if (pos >= 0)
                {
                    sCellAddr = sCellAddr.Substring(0, pos);
                }
                _CellAddr = sCellAddr;
            }
        }

        public string CellAddr
        {
            get { return _CellAddr; }
        }
        #endregion

        #region 公用方法
        #region 翻译文件
        /// <summary>
        /// Drops the first three characters of the name, so "ab_Data" gives "Data"; a name shorter
        /// than three characters throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetSrcSheetName(string tarSheetName)
        {
            string srcSheetName = tarSheetName.Substring(3);
            return srcSheetName;
        }

        /// <summary>
        /// Returns the value of the first custom property with exactly this name (case-sensitive)
        /// whose value is not null. Returns an empty string when no such property exists. Callers
        /// treat the empty string as "no link".
        /// </summary>
        private string GetSheetPropertyValue(Microsoft.Office.Interop.Excel.Worksheet aSheet, string propertyName)
        {
            string result = "";
            foreach (Excel.CustomProperty item in aSheet.CustomProperties)
            {
                if (item.Name == propertyName && item.Value != null)
                {
                    result = item.Value.ToString();
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads both names from the sheet named "Sheet_Valdavia_TCAT_Info"; indexing Sheets by a
        /// name that does not exist throws. A missing property gives an empty string.
        /// </summary>
        public void GetTransLateFileName(out string srcFile, out string tarFile)
        {
            Microsoft.Office.Interop.Excel.Worksheet tsheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.ActivedWorkBook.Sheets["Sheet_Valdavia_TCAT_Info"];
            srcFile = GetSheetPropertyValue(tsheet, "SrcFileName");
            tarFile = GetSheetPropertyValue(tsheet, "TarFileName");
        }

        /// <summary>
        /// Follows the link from a copy to its source: it reads tarSheet's ParentID and returns the
        /// first worksheet, in workbook order, whose SelfID equals it. Returns null when ParentID
        /// is empty or no sheet matches.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Worksheet GetSrcSheet(Microsoft.Office.Interop.Excel.Worksheet tarSheet)
        {
            Microsoft.Office.Interop.Excel.Worksheet SrcSheet = null;
            string parentID = GetSheetPropertyValue(tarSheet, "ParentID");
            string selfID = "";
            if (parentID == "")
            {
                return SrcSheet;
            }
            Microsoft.Office.Interop.Excel.Sheets aSheets = Globals.ThisAddIn.ActivedWorkBook.Worksheets;
            foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in aSheets)
            {
                selfID = GetSheetPropertyValue(sheet, "SelfID");
                if (selfID == parentID)
                {
                    SrcSheet = sheet;

                    break;
                }
            }
            return SrcSheet;
        }

        /// <summary>
        /// Writes one "SelfID=SheetName" line for each sheet with a non-blank ParentID, meaning
        /// each copy sheet. The file is written in UTF-16 and replaces any existing file. IO errors
        /// propagate; otherwise the method returns true.
        /// </summary>
        public bool SaveSheetsInfoToFile(string fileName)
        {
            Microsoft.Office.Interop.Excel.Sheets aSheets = Globals.ThisAddIn.ActivedWorkBook.Worksheets;
            string selfID = "";
            string parentID = "";
            string sheetName = "";
            List<string> infoList = new List<string>();
            foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in aSheets)
            {
                selfID = GetSheetPropertyValue(sheet, "SelfID");
                parentID = GetSheetPropertyValue(sheet, "ParentID");
                sheetName = sheet.Name;
                if (parentID.Trim() != "")
                {
                    infoList.Add(selfID + "=" + sheetName);
                }
            }
            System.IO.File.WriteAllLines(fileName, infoList.ToArray(), Encoding.Unicode);
            return true;
        }


        /// <summary>
        /// Reads Value2, the raw stored value rather than the displayed text. Returns an empty
        /// string for an empty cell, and also on error after showing a message.
        /// </summary>
        private string GetRangeText(Excel.Range aRange)
        {
            string result = "";
            try
            {
                if (aRange.Value2 != null)
                {
                    result = aRange.Value2.ToString();
                }
            }
            catch (Exception ex)
            {
                FrmMsg.Show("读取单元格错误！", ex.ToString(), MsgType.Err);
            }
            return result;
        }


        /// <summary>
        /// 获取单元格地址
        /// </summary>
        /// <param name="aCell">单元格</param>
        /// <returns>返回单元格地址</returns>
        public string GetCellAddr(Excel.Range aCell)
        {
            // Same trimming as the CurrCell setter; returns an empty string if reading the address
            // throws.
            string result = string.Empty;
            try
            {
                XlReferenceStyle refStyle = XlReferenceStyle.xlA1;
                result = aCell.get_Address(true, true, refStyle, false, false);

                int pos = result.IndexOf(":");
                if (pos >= 0)
                {
                    result = result.Substring(0, pos);
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            return result;
        }

        /// <summary>
        /// 获取当前活动工作表SelfID
        /// </summary>
        /// <returns>返回工作表ID</returns>
        public string ActiveSheetID()
        {
            // Returns an empty string when the active sheet has no SelfID or the read fails, which
            // ActivedSheetID treats as "not cached".
            string result = string.Empty;
            try
            {
                Worksheet sourceSheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.ActivedWorkBook.ActiveSheet;
                result = GetSheetPropertyValue(sourceSheet, "SelfID");
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            return result;
        }

        /// <summary>
        /// 获取工作表单元格原文
        /// </summary>
        /// <param name="aTarSheet">目标工作表</param>
        /// <param name="sAddr">目标单元格地址</param>
        /// <returns>返回单元格原文</returns>
        public string GetCellText(Microsoft.Office.Interop.Excel.Worksheet aTarSheet, string sAddr)
        {
            // Looks up the source sheet through aTarSheet's ParentID on every call instead of
            // using the CurrentSrcSheet cache. Both modes read from that source sheet, so without
            // a link SrcTgt shows a message and Assist returns an empty string.
            string sTxt = "";
            DocumentConfig cfg = Globals.ThisAddIn.DocumentConfig;
            Microsoft.Office.Interop.Excel.Worksheet sourceSheet = null;

            if (aTarSheet != null)
            {
                sourceSheet = GetSrcSheet(aTarSheet);
            }
            //处理合并的单元格
            int pos = sAddr.IndexOf(":");
            // A merged-range address such as "$B$2:$C$3" is cut to "$B$2", so the top-left cell of
            // the source is read.
            if (pos >= 0)
            {
                sAddr = sAddr.Substring(0, pos);
            }


            Microsoft.Office.Interop.Excel.Range srcRang = null;
            if (sourceSheet != null)
            {
                srcRang = sourceSheet.get_Range(sAddr, Type.Missing);
            }
            // 原文为text

            if (_TransMode == ExcelTransMode.SrcTgt)
            {
                if (sourceSheet == null)
                {
                    FrmMsg.Show("从备份表查找原表失败！", ButtonVisible.OK);
                    return sTxt;
                }
                // Text is the value as Excel displays it with the cell's number format, not the
                // stored value.
                return srcRang.Text.ToString();
            }
            else if (_TransMode == ExcelTransMode.Assist && srcRang != null)
            {
                // In Assist mode the text comes from the column to the left; column 1 has no left
                // neighbour, so the empty string is returned.
                int currColumn = srcRang.Column;
                if (currColumn > 1)
                {
                    Microsoft.Office.Interop.Excel.Range rangR = srcRang.get_Offset(0, -1);
                    return GetRangeText(rangR);
                }
            }
            return sTxt;
        }

        /// <summary>
        /// Works only in SrcTgt mode and returns an empty string in any other mode. It reads the
        /// cached CurrentSrcSheet. Any failure, including a null source sheet, is logged and
        /// rethrown to the caller.
        /// </summary>
        public string GetCellText(string cellAddress)
        {
            string sTxt = "";
            if (_TransMode == ExcelTransMode.SrcTgt)
            {

                try
                {
                    Microsoft.Office.Interop.Excel.Worksheet sourceSheet = CurrentSrcSheet;
                    int pos = cellAddress.IndexOf(":");
                    if (pos >= 0)
                    {
                        cellAddress = cellAddress.Substring(0, pos);
                    }
                    Microsoft.Office.Interop.Excel.Range srcRang = sourceSheet.get_Range(cellAddress, Type.Missing);

                    // 原文为text

                    sTxt = srcRang.Text.ToString();
                }
                catch (Exception ex)
                {
                    PubFunction.TestMsg(ex);
                    throw ex;
                }
            }
            return sTxt;
        }

        /// <summary>
        /// Same lookup as the parameterless overload, but for a given cell. In Assist mode it reads
        /// the left neighbour on the cell's own sheet. Exceptions are logged and an empty string is
        /// returned instead of propagating.
        /// </summary>
        public string GetCellText(Microsoft.Office.Interop.Excel.Range cell)
        {
            string sTxt = "";
            try
            {
                if (_TransMode == ExcelTransMode.SrcTgt)
                {
                    Microsoft.Office.Interop.Excel.Worksheet sourceSheet = CurrentSrcSheet;

                    XlReferenceStyle refStyle = XlReferenceStyle.xlA1;
                    string sCellAddr = cell.get_Address(true, true, refStyle, false, false);

                    int pos = sCellAddr.IndexOf(":");
                    if (pos >= 0)
                    {
                        sCellAddr = sCellAddr.Substring(0, pos);
                    }
                    if (sourceSheet != null)
                    {
                        Microsoft.Office.Interop.Excel.Range srcRang = sourceSheet.get_Range(sCellAddr, Type.Missing);
                        // 原文为text
                        sTxt = srcRang.Text.ToString();
                    }
                }
                else if (_TransMode == ExcelTransMode.Assist)
                {
                    int currColumn = cell.Column;
                    if (currColumn > 1)
                    {
                        Microsoft.Office.Interop.Excel.Range rangR = cell.get_Offset(0, -1);
                        sTxt = GetRangeText(rangR);
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("GetCellText发生异常", ex.ToString());
            }
            return sTxt;
        }

        /// <summary>
        /// Source text for _CurrCell. In SrcTgt mode it reads the same address on CurrentSrcSheet;
        /// in Assist mode it reads the cell to the left. Errors are logged and an empty string is
        /// returned, except as noted at the text-format check.
        /// </summary>
        public string GetCellText()
        {
            string sTxt = "";
            try
            {
                if (_TransMode == ExcelTransMode.SrcTgt)
                {
                    Microsoft.Office.Interop.Excel.Worksheet sourceSheet = CurrentSrcSheet;

                    XlReferenceStyle refStyle = XlReferenceStyle.xlA1;
                    string sCellAddr = _CurrCell.get_Address(true, true, refStyle, false, false);

                    int pos = sCellAddr.IndexOf(":");
                    if (pos >= 0)
                    {
                        sCellAddr = sCellAddr.Substring(0, pos);
                    }
                    if (sourceSheet != null)
                    {
                        Microsoft.Office.Interop.Excel.Range srcRang = sourceSheet.get_Range(sCellAddr, Type.Missing);
                        // 原文为text
                        sTxt = srcRang.Text.ToString();
                        // For a cell formatted as Text ("@"), the stored Value2 replaces the
                        // displayed text. If Value2 is null, ToString throws, the catch logs it,
                        // and the Text value read just before is returned.
                        if (srcRang.NumberFormat.ToString() == "@")
                        {
                            sTxt = srcRang.Value2.ToString();
                        }
                    }
                }
                else if (_TransMode == ExcelTransMode.Assist)
                {
                    int currColumn = _CurrCell.Column;
                    if (currColumn > 1)
                    {
                        Microsoft.Office.Interop.Excel.Range rangR = _CurrCell.get_Offset(0, -1);
                        sTxt = GetRangeText(rangR);
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("GetCellText发生异常", ex.ToString());
            }
            return sTxt;
        }

        /// <summary>
        /// In SrcTgt mode this returns _CurrCell's own displayed text when it has one, and goes to
        /// the linked source sheet only when that text is null. Assist mode reads the left
        /// neighbour, as in the other overloads.
        /// </summary>
        public string GetCellTextOld()
        {
            string sTxt = "";
            DocumentConfig cfg = Globals.ThisAddIn.DocumentConfig;
            if (_TransMode == ExcelTransMode.SrcTgt)
            {
                if (_CurrCell == null || _CurrCell.Text == null)
                {
                    PubFunction.TestMsg("test- GetCellText");
                    Microsoft.Office.Interop.Excel.Worksheet currSrcSheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.ActivedWorkBook.ActiveSheet;
                    Microsoft.Office.Interop.Excel.Worksheet sourceSheet = GetSrcSheet(currSrcSheet);
                    if (sourceSheet == null)
                    {
                        FrmMsg.Show("查找原表失败！", ButtonVisible.OK);
                        return sTxt;
                    }
                    XlReferenceStyle refStyle = XlReferenceStyle.xlA1;
                    string curCellAddr = _CurrCell.get_Address(true, true, refStyle, false, false);
                    int pos = curCellAddr.IndexOf(":");
                    if (pos >= 0)
                    {
                        curCellAddr = curCellAddr.Substring(0, pos);
                    }
                    Microsoft.Office.Interop.Excel.Range srcRang = sourceSheet.get_Range(curCellAddr, Type.Missing);
                    return srcRang.Text.ToString();
                }
                else
                {
                    return _CurrCell.Text.ToString();
                }
            }
            else if (_TransMode == ExcelTransMode.Assist)
            {
                int currColumn = _CurrCell.Column;
                if (currColumn > 1)
                {
                    Microsoft.Office.Interop.Excel.Range rangR = _CurrCell.get_Offset(0, -1);
                    return GetRangeText(rangR);
                }
            }
            return sTxt;
        }
        #endregion

        #region 写字符
        /// <summary>
        /// 计算预估平均字符高度
        /// </summary>
        private int CalcCharsAveHeight(Excel.Range currCell)
        {
            // Estimates a per-line height: the cell height divided by the number of non-empty
            // lines in its displayed text. It falls back to the font size when the estimate
            // differs from it by at least the font size, and adds 1. Example: font 11, height 60,
            // two lines gives 30; |30-11|/11 = 1, so 11 is used and 12 is returned. Height 30
            // gives 15; |15-11|/11 = 0 in integer division, so 16 is returned.
            int charsAveHeight = Convert.ToInt32(currCell.Font.Size);
            int currentCellHeight = Convert.ToInt32(currCell.Height);
            int lineCount = 1;
            string mergeAreaContent = currCell.Text.ToString();
            if (mergeAreaContent.Contains("\n"))
            {
                string[] values = mergeAreaContent.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length > 0)
                {
                    lineCount = values.Length;
                }
            }
            charsAveHeight = currentCellHeight / lineCount;

            // Skips the comparison when the font size rounds to 0, which would otherwise divide by
            // zero.
            if (Convert.ToInt32(currCell.Font.Size) != 0)
            {
                int result = Math.Abs(charsAveHeight - Convert.ToInt32(currCell.Font.Size)) / Convert.ToInt32(currCell.Font.Size);

                if (result >= 1)
                {
                    charsAveHeight = Convert.ToInt32(currCell.Font.Size);
                }
            }
            return charsAveHeight + 1;
        }


        /// <summary>
        /// 写单元格（指定单元格）
        /// </summary>
        /// <param name="aCell">目标单元格</param>
        /// <param name="sText">单元格内容</param>
        public void WriteCellText2(Excel.Range aCell, string sText)
        {
            // An empty sText writes nothing. For a merged cell, the text goes to the whole merge
            // area and the row height becomes the per-line estimate times the number of non-empty
            // lines (for example 3 lines × 16 = 48). Text made only of line breaks splits into no
            // entries, so nothing is written. A plain cell is autofitted.
            try
            {
                if (sText != string.Empty)
                {
                    //////// 如果是合并单元格 
                    Excel.Range mergeArea = null;
                    int charsAveHeight = 16;
                    if (Convert.ToBoolean(aCell.MergeCells))
                    {
                        mergeArea = aCell.MergeArea;
                        charsAveHeight = CalcCharsAveHeight(aCell);
                        if (sText.Contains("\n"))
                        {
                            string[] values = sText.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            if (values.Length > 0)
                            {
                                mergeArea.Value2 = sText;
                                mergeArea.WrapText = true;
                                mergeArea.RowHeight = charsAveHeight * values.Length;
                            }
                        }
                        else
                        {
                            mergeArea.Value2 = sText;
                            mergeArea.WrapText = true;
                            mergeArea.RowHeight = charsAveHeight;
                        }
                    }
                    else
                    {
                        aCell.Value2 =  sText; 
                        aCell.WrapText = true;
                        aCell.Rows.AutoFit();
                    }
                }
            }
            catch (Exception ex)
            {

                PubFunction.TestMsg(ex);
                throw ex;
            }

        }

        /// <summary>
        /// 写单元格（当前单元格）
        /// </summary>
        /// <param name="sText">单元格内容</param>
        public void WriteCellText(string sText)
        {
            // Alerts are turned off so Excel does not prompt when the merge area is unmerged and
            // merged again. The previous setting is restored on both the normal and the exception
            // path.
            bool enableAl = Globals.ThisAddIn.Application.DisplayAlerts;
            Globals.ThisAddIn.Application.DisplayAlerts = false;
            try
            {
                if (sText != string.Empty)
                {
                    bool WasInMergeArea = false;
                    Excel.Range mergeArea = null;

                    int charsAveHeight = 16;
                    //////// 如果是合并单元格 
                    if (Convert.ToBoolean(_CurrCell.MergeCells))
                    {
                        WasInMergeArea = true;
                    }
                    if (WasInMergeArea == true)
                    {
                        // Keeps the merge area so it can be merged again after writing; the
                        // address read has no kept result. If either call throws, the cell alone
                        // is used as the area to merge back.
                        try
                        {
                            mergeArea = _CurrCell.MergeArea;
                            _CurrCell.MergeArea.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                        }
                        catch (Exception)
                        {
                            mergeArea = _CurrCell;
                            _CurrCell.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                        }

                        // The area is unmerged before writing so the text and row height apply to
                        // _CurrCell alone. The line height is then estimated from the cell's own
                        // height after unmerging.
                        _CurrCell.MergeCells = false;
                        charsAveHeight = CalcCharsAveHeight(_CurrCell);

                    }
                    _CurrCell.Value2 =  sText; 

                    _CurrCell.WrapText = true;
                    if (WasInMergeArea == true)
                    {
                        if (sText.Contains("\n"))
                        {
                            string[] values = sText.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            if (values.Length > 0)
                            {
                                // RowHeight is compared only when Excel reports a single value for
                                // it. The computed height is applied only when it is larger; for
                                // example, 2 lines × 16 = 32 replaces a current 20, while a
                                // current 40 leads to AutoFit. Single-line text leaves the height
                                // unchanged.
                                if (_CurrCell.RowHeight != null && _CurrCell.RowHeight != DBNull.Value)
                                {
                                    int curRow = Convert.ToInt32(_CurrCell.RowHeight);
                                    int calRow = charsAveHeight * values.Length;
                                    if (calRow > curRow)
                                    {
                                        _CurrCell.RowHeight = calRow;
                                    }
                                    else
                                    {
                                        _CurrCell.Rows.AutoFit();
                                    }
                                }
                                else
                                {
                                    _CurrCell.Rows.AutoFit();
                                }
                            }
                        }
                        // Merges the original area back into one cell (Merge(false) does not merge
                        // row by row), so the sheet keeps the layout it had before the write.
                        mergeArea.Select();
                        mergeArea.Merge(false);
                        _CurrCell.MergeCells = true;
                    }
                    else
                    {
                        _CurrCell.Rows.AutoFit();
                    }


                }
                // Restores the user's alert setting on the normal path, including when sText was
                // empty.
                Globals.ThisAddIn.Application.DisplayAlerts = enableAl;
            }
            catch (Exception erro)
            {
                Globals.ThisAddIn.Application.DisplayAlerts = enableAl;
                throw erro;
            }
        } 
        #endregion

        #region 移动单元格
        /// <summary>
        /// Starts one row below _CurrCell and moves down while the row is before the last used row.
        /// It stops at the first cell whose R1C1 formula text NeedTrans accepts. If none is found,
        /// it returns the cell on the last used row without checking it. Example: current row 5,
        /// end row 8 checks rows 6 and 7, then returns row 8. It does not change the selection.
        /// </summary>
        public Excel.Range GetNextCell()
        {
            Excel.Range rang;

            string sTemp = "";

            try
            {
                rang = _CurrCell.get_Offset(1, 0);
                int iRow = rang.Row;
                while (iRow < _CurrSheetEndRow)
                {
                    PubFunction.TestMsg(string.Format("GetNextCell,Row:{0}/{1}", iRow, _CurrSheetEndRow));
                    sTemp = rang.FormulaR1C1.ToString();

                    if (PubFunction.NeedTrans(sTemp) == true)
                    {
                        break;
                    }
                    rang = rang.get_Offset(1, 0);
                    iRow = rang.Row;
                }
            }
            catch (Exception Exp)
            {
                throw Exp;
            }

            return rang;
        }


        /// <summary>
        /// 从左到右，从上到下
        /// </summary>
        /// <param name="transRunningDirection"></param>
        public void MoveNextCell(TranslationRunningDirection transRunningDirection)
        {
            // Column and Line scan down or right from _CurrCell up to the last used row or column,
            // and select the first cell NeedTrans accepts, or the boundary cell. FlowColumn scans
            // right and wraps to the next row. Any other direction selects nothing. Errors are
            // logged and rethrown.
            try
            {
                PubFunction.TestMsg("MoveNextCell start");

                string sTemp = "";
                Microsoft.Office.Interop.Excel.Range nextCell;
                if (transRunningDirection == TranslationRunningDirection.Column) //纵向下查找
                {
                    nextCell = _CurrCell.get_Offset(1, 0);
                    int iRow = nextCell.Row;
                    // When the next row is already past the used range, a message is shown, but
                    // that cell is still selected below.
                    if (iRow >= _CurrSheetEndRow+1)
                    {
                        Msg.ShowMsgBox("辅助翻译提示", "已经到了最后行!");
                    }
                    while (iRow < _CurrSheetEndRow)
                    {
                        sTemp = nextCell.Text.ToString();
                        // Text-formatted cells are tested on their stored value instead of their
                        // displayed text, matching GetCellText().
                        if (nextCell.NumberFormat.ToString() == "@" && nextCell.Value2 != null)
                        {
                            sTemp = nextCell.Value2.ToString();
                        }
                        if (PubFunction.NeedTrans(sTemp) == true)
                        {
                            break;
                        }
                        nextCell = nextCell.get_Offset(1, 0);
                        iRow = nextCell.Row;
                    }
                    nextCell.Select();
                }
                else if (transRunningDirection == TranslationRunningDirection.Line)//横向后查找
                {
                    nextCell = _CurrCell.get_Offset(0, 1);

                    int iColumn = nextCell.Column;
                    if (iColumn >= _CurrSheetEndColumn+1)
                    {
                        Msg.ShowMsgBox("辅助翻译提示", "已经到了最后列!");
                    }
                    while (iColumn < _CurrSheetEndColumn)
                    {
                        sTemp = nextCell.Text.ToString();
                        if (nextCell.NumberFormat.ToString() == "@" && nextCell.Value2 != null)
                        {
                            sTemp = nextCell.Value2.ToString();
                        }
                        if (PubFunction.NeedTrans(sTemp) == true)
                        {
                            break;
                        }
                        nextCell = nextCell.get_Offset(0, 1);
                        iColumn = nextCell.Column;
                    }
                    nextCell.Select();
                }
                else if(transRunningDirection == TranslationRunningDirection.FlowColumn)
                {
                    nextCell = _CurrCell.get_Offset(0,1);
                    MoveToNextCellFlow(nextCell);
                }
                PubFunction.TestMsg("MoveNextCell end");
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Scans right from nextCell like the Line direction, and selects the first cell NeedTrans
        /// accepts or the cell in the last used column. When nextCell is already past the last used
        /// column, it jumps to a cell on the next row and starts again from there. Errors are
        /// logged and not rethrown.
        /// </summary>
        public void MoveToNextCellFlow(Excel.Range nextCell)
        {   
            try
            {   
                int iColumn = nextCell.Column;
                if (iColumn >= _CurrSheetEndColumn + 1)
                {
                    PubFunction.TestMsg("已经到了最右列!");
                    try
                    {
                        // The jump is relative to _CurrCell, not to nextCell. A cell in the last
                        // used column c moves to column c-(c-1) = 1 of the next row. If the offset
                        // leaves the sheet, the catch uses column 1 of the next row on the active
                        // sheet.
                        nextCell = _CurrCell.get_Offset(1,((_CurrSheetEndColumn - 1) * -1));
                    }
                    catch (Exception ex)
                    {
                        PubFunction.TestMsg(ex);
                        nextCell = (Excel.Range)((Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet).Cells[_CurrCell.Row + 1, 1];
                    }
                    int length=1;
                    try
                    {
                        // While the candidate lies in the same merge area as the cell above it, a
                        // block already met in an earlier row, the candidate moves one column
                        // right. Example: end column 5 and current column 5 give column 1, then
                        // column 2 when length becomes 2. Unmerged cells have distinct merge
                        // areas, so the loop stops at once. An offset error, such as a row 1
                        // candidate with no cell above, also ends it through the catch.
                        while(true)
                        {
                            Excel.Range cloneCell = nextCell;
                            Excel.Range upCell = cloneCell.get_Offset(-1, 0);
                            PubFunction.TestMsg("cloneCell.MergeArea Address:",GetCellAddr(cloneCell.MergeArea));
                            PubFunction.TestMsg("upCell.MergeArea Address:",GetCellAddr(upCell.MergeArea));
                            if (GetCellAddr(cloneCell.MergeArea) == GetCellAddr(upCell.MergeArea))
                            {
                                length++;
                                nextCell = _CurrCell.get_Offset(1, ((_CurrSheetEndColumn - length)*-1));
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        PubFunction.TestMsg(ex);
                    }

                    int iRow = nextCell.Row;
                    // Past the last used row, only a message is shown; the recursive call still
                    // runs on that row.
                    if (iRow >= _CurrSheetEndRow+1)
                    {
                        Msg.ShowMsgBox("辅助翻译提示", "已经到了最后行!");
                        PubFunction.TestMsg("已经到了最下行！");
                    }
                    // The recursive call scans the wrapped row from its first candidate and selects
                    // the cell found. Each level wraps at most one row.
                    MoveToNextCellFlow(nextCell);
                    return;
                }
                string sTemp = "";
                while (iColumn < _CurrSheetEndColumn)
                {
                    sTemp = nextCell.Text.ToString();
                    if (nextCell.NumberFormat.ToString() == "@" && nextCell.Value2 != null)
                    {
                        sTemp = nextCell.Value2.ToString();
                    }
                    if (PubFunction.NeedTrans(sTemp) == true)
                    {
                        break;
                    }
                    nextCell = nextCell.get_Offset(0, 1);
                    iColumn = nextCell.Column;
                }
                nextCell.Select();

            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }


        /// <summary>
        /// Vertical-only version of the Column direction. It tests FormulaR1C1, which gives the
        /// formula text for a formula cell and the constant for other cells. It selects the first
        /// accepted cell below _CurrCell or the cell on the last used row, and rethrows errors.
        /// </summary>
        public void MoveNextCell()
        {
            try
            {   
                PubFunction.TestMsg("MoveNextCell start");
                string sTemp = "";
                Microsoft.Office.Interop.Excel.Range nextCell;
                nextCell = _CurrCell.get_Offset(1, 0);
                int iRow = nextCell.Row;
                if(iRow >=_CurrSheetEndRow+1)
                {
                    Msg.ShowMsgBox("辅助翻译提示", "已经到了最后!");
                }
                while (iRow < _CurrSheetEndRow)
                {
                    sTemp = nextCell.FormulaR1C1.ToString();
                    if (PubFunction.NeedTrans(sTemp) == true)
                    {
                        break;
                    }
                    nextCell = nextCell.get_Offset(1, 0);
                    iRow = nextCell.Row;
                }
                nextCell.Select();
                PubFunction.TestMsg("MoveNextCell end");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        } 
        #endregion

        #region 保存文档
        /// <summary>
        /// SaveCopyAs writes a copy to fileName while the open workbook keeps its own path and
        /// saved state. Failures propagate to the caller.
        /// </summary>
        public void SaveBookAs(string fileName)
        {
            try
            {
                Excel.Workbook wb = Globals.ThisAddIn.ActivedWorkBook;
                wb.SaveCopyAs(fileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        } 
        #endregion

        /// <summary>
        /// Returns every worksheet with a blank ParentID, in workbook order, whether or not any
        /// copy sheet links to it. This is the complement of the sheets listed by
        /// SaveSheetsInfoToFile.
        /// </summary>
        public List<Microsoft.Office.Interop.Excel.Worksheet> GetSrcSheetList()
        {
            string parentID = "";
            List<Microsoft.Office.Interop.Excel.Worksheet> srcSheetList = new List<Excel.Worksheet>();
            Microsoft.Office.Interop.Excel.Sheets aSheets = Globals.ThisAddIn.ActivedWorkBook.Worksheets;
            if (aSheets != null)
            {

                foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in aSheets)
                {
                    parentID = GetSheetPropertyValue(sheet, "ParentID");
                    if (parentID.Trim() == "")
                    {
                        srcSheetList.Add(sheet);
                    }
                }
            }
            return srcSheetList;
        }
        #endregion
    }
}
