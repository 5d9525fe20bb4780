/*
 * Automatically translates Excel cell text through the shared Cache object. Each source text is
 * split into sentences by ModuleAssist and loaded into Cache. Translate is then called until Eof
 * reports true, the result is saved and formatted with the document config's WriteExcelCellMode,
 * and it is written back to the sheet. There are three entry points: a downward column walk, a
 * single cell, and the whole used range of the active sheet. Rows in tbTranslate, keyed by sheet
 * ID and cell address, decide whether a cell is skipped or restored. The column and sheet loops
 * detach the add-in's selection event handlers while they select cells, and reattach them in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.Vsto;
using Excel = Microsoft.Office.Interop.Excel;

using System.Data;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Working members are static; Instance only provides one shared object, created on first read.
    /// </summary>
    public class AutoTranslateCls
    {
        public static Worksheet ws;

        private static AutoTranslateCls _Instance = null;

        public static List<Range> listUsedDivisionBlock = new List<Range>();

        private static DocumentConfig _docConfig;

        public static List<WorkSheetRecord> listWorksheetRecord = new List<WorkSheetRecord>();

        public static AutoTranslateCls Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new AutoTranslateCls();
				}
                return _Instance;
            }
        }

        /// <summary>
        /// 当前配置文件
        /// </summary>
        public static DocumentConfig CurrentConfig
        {
            get
            {

                // Reads the add-in's DocumentConfig on first access and keeps that reference for
                // every later call.
                if (_docConfig == null)
                {
                    _docConfig = Globals.ThisAddIn.DocumentConfig;
                }
                return _docConfig;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside the quoted SQL literal, for example it's
        /// becomes it''s; null becomes an empty string.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 是否已翻译过了
        /// </summary>
        /// <param name="sheetID"></param>
        /// <param name="cellAddr"></param>
        /// <returns></returns>
        public static bool HaveTranslated(string sheetID, string cellAddr)
        {
             // True as soon as any row exists for this sheet and address, even one whose Tar is
             // empty, unlike HaveTranslatedSuccessful.
             string strSql = "select id from tbTranslate where SheetID='" + SqlEscape(sheetID) + "' and CellAddr='" + SqlEscape(cellAddr) + "' limit 1";
            return TranslateBLL.Instance.FindARecord(strSql);
        }

        /// <summary>
        /// 是否已经成功翻译
        /// </summary>
        /// <param name="sheetID"></param>
        /// <param name="cellAddr"></param>
        /// <returns></returns>
        public static bool HaveTranslatedSuccessful(string sheetID, string cellAddr)
        {
            // Uses two counts. No row for the pair gives false. Otherwise any row with zero-length
            // Tar also gives false. For example, three rows with one empty Tar returns false. A
            // null count result is treated as zero.
            bool flag = true;
            string strSql = "select count(*) from TbTranslate where SheetID='" + SqlEscape(sheetID) + "' and CellAddr='" + SqlEscape(cellAddr) + "' ";
            object obj = TranslateBLL.Instance.GetSingle(strSql);
            int Fnd;
            if (obj != null)
            {
                Fnd = Convert.ToInt32(obj);
            }
            else
            {
                Fnd = 0;
            }
            //没有找到
            if (Fnd == 0)
            {
                flag = false;
            }
            else
            {
                strSql = "select count(*) from TbTranslate where SheetID='" + SqlEscape(sheetID) + "' and CellAddr='" + SqlEscape(cellAddr) + "' and  length(Tar)= 0 ";
                Fnd = 0;
                obj = TranslateBLL.Instance.GetSingle(strSql);
                if (obj != null)
                {
                    Fnd = Convert.ToInt32(obj);
                }

                //存在但是没有翻译文本
                if (Fnd > 0)
                {
                    flag = false;
                }
            }
            return flag;
        }


        /// <summary>
        /// 当前列自动列翻译内容，达到列连续输入原文
        /// 自动翻译效果。
        /// </summary>
        public static void AutoTranslateForCol()
        {
            // Walks down from the active cell, taking the source from the cell immediately to its
            // left. The walk ends at the first blank source or the first exception. Because the
            // column never changes, an active cell in column 1 ends the walk at once, before any
            // Offset to the left is attempted.
            DocumentConfig curConfig = Globals.ThisAddIn.DocumentConfig;
            Globals.ThisAddIn.UnInstallSelectEvent();
            try
            {
                string strSrcCellText = "";
                string strTarCellText = "";
                Range srcCell;
                Range aCell = Globals.ThisAddIn.Application.ActiveCell;
                while (true)
                {
                    if (aCell.Column == 1)
                    {
                        break;
                    }
                    // Target cells that already hold content are left as they are and passed over.
                    if (aCell.FormulaR1C1.ToString() != "")
                    {
                        aCell = aCell.Offset[1, 0];
                        continue;
                    }
                    try
                    {
                        srcCell = aCell.Offset[0, -1];
                        strSrcCellText = srcCell.FormulaR1C1.ToString();
                        // A formula source is copied unchanged in R1C1 notation, so relative
                        // references keep their offsets as a copy would.
                        if (strSrcCellText.StartsWith("=", StringComparison.Ordinal))
                        {
                            aCell.FormulaR1C1 = strSrcCellText;
                            aCell = aCell.Offset[1, 0];
                            continue;
                        }
                        // An empty or whitespace-only source marks the end of the column's data.
                        if (strSrcCellText.Trim() == "")
                        {
                            break;
                        }
                        // Text that NeedTrans rejects is copied across untranslated.
                        if (!strSrcCellText.NeedTrans())
                        {
                            aCell.FormulaR1C1 = strSrcCellText;
                            aCell = aCell.Offset[1, 0];
                            continue;
                        }
                        aCell.Select();
                        string[] split = ModuleAssist.Instance.SplitSentence(strSrcCellText);
                        Cache.Instance.FillSentence(split);
                        while (!Cache.Instance.Eof())
                        {
                            Cache.Instance.Translate();
                        }
                        // Saved with Save, without a sheet ID or cell address, unlike the
                        // single-cell and sheet paths.
                        Cache.Instance.Save();
                        strTarCellText = Cache.Instance.ValueFmt(curConfig.WriteExcelCellMode);
                        aCell.Value2 = strTarCellText;
                        aCell = aCell.Offset[1, 0];
                    }
                    catch
                    {

                        // Any failure while reading, translating or writing ends the walk; finally
                        // still reattaches the selection events.
                        break;
                    }
                }
            }
            finally
            {
                // Runs even after an exception, so the selection handlers are always restored.
                Globals.ThisAddIn.InstallSelectEvent();
            }
        }

        private static string GetAddress(Range cell)
        {
            // Absolute A1-style address, for example $B$3.
            return cell.get_Address(true, true, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
        }


        /// <summary>
        /// 当前工作簿当前工作表的sheetID
        /// </summary>
        private static string _activeSheetID = null;

        /// <summary>
        /// 当前工作簿当前工作表的sheetID
        /// </summary>
        public static string ActiveSheetID
        {
            get
            {
                // Fetched lazily and kept until the setter assigns a new value; setting null or
                // empty forces a fresh read on the next get.
                if (string.IsNullOrEmpty(_activeSheetID))
                {
                    _activeSheetID = ExcelSpirit.Instance.ActiveSheetID();
                }
                return _activeSheetID;
            }
            set
            {
                _activeSheetID = value;
            }
        }

        /// <summary>
        /// 达到选中单元格的效果
        /// </summary>
        /// <param name="aCell"></param>
        private static void HitCell(Excel.Range aCell)
        {
            aCell.Activate();
        }


        /// <summary>
        /// 自动翻译某一个单元格文本
        /// </summary>
        /// <param name="aCell">excel单元格对象</param>
        public static void BaseTransForSheet(Excel.Range aCell)
        {
            // Handles one cell. Text that NeedTrans rejects only activates the cell. A cell with a
            // successful earlier translation is restored from Cache.OnReadEvent instead of being
            // translated again. Otherwise it is translated and saved under the sheet ID and
            // address. The write is queued through the delegate's BeginInvoke, so it can happen
            // after this method returns.
            string[] split=null;
            string[] tarSplit;
            string tarText = string.Empty;
            string renderText = string.Empty;
            DocumentConfig curConfig = CurrentConfig;

            //得到当前工作簿当前工作表的sheetID
            string sheetID = ActiveSheetID;

            //得到单元格地址
            string cellAddr = ExcelSpirit.Instance.GetCellAddr(aCell);
            // The text is read back by address through ExcelSpirit rather than from aCell
            // directly.
            string srcText = ExcelSpirit.Instance.GetCellText(cellAddr);
            if (!srcText.NeedTrans())
            {
                PubFunction.TestMsg("Cell地址：" + cellAddr + "\r\n" + srcText + " 是非译元素跳过！ ");
                HitCell(aCell);
                return;
            }

            HitCell(aCell);
            // The cell's Text number format ("@") is switched to General before the translation is
            // written.
            if (Globals.ThisAddIn.Application.ActiveCell.NumberFormat.ToString().Equals("@"))
            {
                Globals.ThisAddIn.Application.ActiveCell.NumberFormat = "General";
            }

            //查看是否翻译过
            bool fnd = HaveTranslatedSuccessful(sheetID, cellAddr);
            if (fnd)
            {
                bool ok=false;
                // When OnReadEvent fails, nothing is written and the cell is still not translated
                // again.
                ok=Cache.Instance.OnReadEvent(sheetID,cellAddr,out split,out tarSplit);
                if(ok)
                {
                    Cache.Instance.FillSentence(split, tarSplit);
                    renderText = Cache.Instance.ValueFmt(curConfig.WriteExcelCellMode);
                    renderText = CommonHelper.HtmlDecode(renderText);
                    tarText = Cache.Instance.GetTarValues();
                    // Writes only when there are target values and the rendered text is not blank,
                    // so an empty result never overwrites the cell.
                    if (!string.IsNullOrEmpty(tarText)&& renderText.Trim() != "")
                    {
                        // The lambda captures aCell and renderText for the queued write.
                        MethodInvoker readWriter = () => ExcelSpirit.Instance.WriteCellText2(aCell, renderText);
                        readWriter.BeginInvoke(null, null);
                    }
                }
                return;
            }

            // Reached only when no successful translation is recorded for this cell.
            split = ModuleAssist.Instance.SplitSentence(srcText);
            Cache.Instance.FillSentence(split);

            //循环翻译
            while (!Cache.Instance.Eof())
            {
                Cache.Instance.Translate();
            }

            //保存
            Cache.Instance.SaveForAutoTrans(sheetID, cellAddr);

            renderText = Cache.Instance.ValueFmt(curConfig.WriteExcelCellMode);
            renderText = CommonHelper.HtmlDecode(renderText);
            tarText = Cache.Instance.GetTarValues();
            if (!string.IsNullOrEmpty(tarText) && renderText.Trim() != "")
            {
                MethodInvoker transWriter = () => ExcelSpirit.Instance.WriteCellText2(aCell, renderText);
                transWriter.BeginInvoke(null, null);
            }

            PubFunction.TestMsg("Cell 地址：" + cellAddr + "\r\n" + "原文：" + srcText + "\r\n" + "译文：" + aCell.Value2);
        }

        /// <summary>
        /// 对整个sheet进行自动翻译
        /// </summary>
        public static void AutoTranslateForSheet()
        {
            // Translates every cell in the active sheet's UsedRange, reading each source from the
            // same address on the sheet returned by GetSrcSheet. IsStopAutoTrans is checked before
            // each cell, so it can end the run early. Cells with any tbTranslate row are skipped,
            // including rows with an empty Tar.
            DocumentConfig curConfig = Globals.ThisAddIn.DocumentConfig;
            Globals.ThisAddIn.UnInstallSelectEvent();
            try
            {
                string strSrcText = "";
                string strTarCellText = "";

                // Read straight from ExcelSpirit, not through the cached ActiveSheetID property.
                string sheetID = ExcelSpirit.Instance.ActiveSheetID();
                string cellAddr = "";
                Microsoft.Office.Interop.Excel.Worksheet aSheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;

                //如果有源例，则我们需要
                Microsoft.Office.Interop.Excel.Worksheet srcAsheet = ExcelSpirit.Instance.GetSrcSheet(aSheet);

                //worksheet最后存放数据的单元格，条件是其中一个不为空即可，
                Range usedRange = aSheet.UsedRange;
                foreach (Range aCell in usedRange.Cells)
                {
                    if (curConfig.IsStopAutoTrans)
                    {
                        break;
                    }
                    aCell.Select();

                    //获取单元格的地址
                    cellAddr = ExcelSpirit.Instance.GetCellAddr(aCell);
                    PubFunction.TestMsg("cellAddr:", cellAddr);

                    // Same address on the source sheet, so source and target are matched cell for
                    // cell.
                    Excel.Range srcCell = (Excel.Range)srcAsheet.Range[cellAddr, Type.Missing];

                    try
                    {
                        strSrcText = srcCell.FormulaR1C1.ToString();
                    }
                    catch
                    {
                        // A source cell whose formula cannot be read is skipped, and the loop
                        // moves to the next cell.
                        continue;
                    }
                    PubFunction.TestMsg("srcText", strSrcText);
                    if (!strSrcText.NeedTrans())
                    {
                        PubFunction.TestMsg(strSrcText + " 是非译元素跳过！ ");
                        continue;
                    }

                    //如果翻译过，则跳过
                    if (HaveTranslated(sheetID, cellAddr))
                    {
                        PubFunction.TestMsg(cellAddr + " 已经翻译，跳过！ ");
                        continue;
                    }

                    string[] split = ModuleAssist.Instance.SplitSentence(strSrcText);
                    Cache.Instance.FillSentence(split);
                    while (!Cache.Instance.Eof())
                    {
                        Cache.Instance.Translate();
                    }

                    // Saved under the sheet ID and address, which is the key HaveTranslated looks
                    // up on later runs.
                    Cache.Instance.SaveForAutoTrans(sheetID, cellAddr);

                    strTarCellText = Cache.Instance.ValueFmt(curConfig.WriteExcelCellMode);
                    string tarText = Cache.Instance.GetTarValues();
                    // Same guard as the single-cell path: an empty translation leaves the target
                    // cell unchanged.
                    if (!string.IsNullOrEmpty(tarText)&& strTarCellText.Trim() != "")
                    {
                        aCell.Value2 = strTarCellText;
                    }
                    PubFunction.TestMsg("原文：" + strSrcText + " , 译文：" + aCell.Value2);
                }
            }
            finally
            {
                // Reset so that the next run does not stop at its first cell.
                curConfig.IsStopAutoTrans = false;
                Globals.ThisAddIn.InstallSelectEvent();

                // Shown after every run, including one that was stopped or ended by an exception.
                FrmMsg.Show("自动翻译完成！", MsgType.Ok, ButtonVisible.OkCancel);
            }
        }
    }
}
