/*
 * Saves a document's settings in the add-in's active workbook, on the worksheet
 * Sheet_Valdavia_TCAT_Info, and reads them back. Each setting uses a fixed row, with its label in
 * column A and its value in column B. The write methods fill these rows from a DocumentConfig or
 * from a single doc id. The read methods read column B back through the two private cell readers.
 * Writers and readers must use the same rows: row 9 holds DocID for both the single-id pair and
 * the full-config pair.
 */
using System;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Excel=Microsoft.Office.Interop.Excel;
using System.Management;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Stores a job's settings as label and value pairs on the worksheet named
    /// Sheet_Valdavia_TCAT_Info in the active workbook.
    /// </summary>
    public class DocumentConfigExtend
    {     
        /// <summary>
        /// 根据单元格地址获取单元格的整数
        /// </summary>
        private static int GetCellIntValue(Excel.Worksheet aWkSheet, string sCellAddr)
        {
            // Sentinel value returned when the cell is empty or cannot be parsed, so callers get
            // -123456789 rather than 0. For example, an empty B4 sets SrcLanID to -123456789.
            int iRet = -123456789;  
                     
            try
            {
                Excel.Range range = aWkSheet.get_Range(sCellAddr, System.Type.Missing);
                string sValue = "";
                if (range.Value2 != null)
                {
                    sValue = range.Value2.ToString();
                }
                if (sValue!=string.Empty)
                {
                    // A numeric cell comes back as a double, so 2 becomes "2" and parses. A value
                    // of 2.5 becomes "2.5", int.Parse throws, the catch shows a message, and the
                    // sentinel is returned.
                    iRet = int.Parse(sValue);
                }
            }
            catch (Exception ex)
            {
                FrmMsg.Show("读取单元格错误！", ex.ToString());
            }
            return iRet;
        }

        /// <summary>
        /// 根据单元格地址获取单元格的值
        /// </summary>
        private static string GetCellText(Excel.Worksheet aWkSheet, string sCellAddr)
        {
            string strRet = "";

            try
            {
                // Any error here, such as a bad address, is shown to the user and swallowed, so
                // the caller still gets the empty string.
                Excel.Range range = aWkSheet.get_Range(sCellAddr, System.Type.Missing);
                if (range.Value2 != null)
                {
                    // An empty cell has a null Value2 and yields "" rather than null.
                    strRet = range.Value2.ToString();
                }
            }
            catch (Exception ex)
            {
                FrmMsg.Show("读取单元格错误！", ex.ToString());
            }
            return strRet;
        }

        public static void WriteDocIdToTCATSheet(string docId)
        {
            try
            {
                Excel.Workbook wBook = Globals.ThisAddIn.ActivedWorkBook;
                // Throws if the workbook has no such sheet; the catch reports the error and
                // nothing is written.
                Excel.Worksheet wsRang = (Excel.Worksheet)(wBook.Sheets["Sheet_Valdavia_TCAT_Info"]);
                wsRang.Cells[9, 1] = "DocID";
                // Row 9 is the same cell that WriteConfigToTCATSheet fills from OwnDocID, so this
                // overwrites that value.
                wsRang.Cells[9, 2] = docId;
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        public static string ReadDocIdFromTCATSheet()
        {
            string strRet = string.Empty;
            try
            {
                Excel.Workbook wBook = Globals.ThisAddIn.ActivedWorkBook;
                Excel.Worksheet wsRang = (Excel.Worksheet)(wBook.Sheets["Sheet_Valdavia_TCAT_Info"]);
                // Returns string.Empty if the sheet is missing, because the exception is caught
                // after the report.
                strRet = GetCellText(wsRang, "B9");
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            return strRet;
        }

        /// <summary>
        /// 更新信息到Excel的TCAT信息页面
        /// </summary>
        public static void WriteConfigToTCATSheet(DocumentConfig doc)
        {
            try
            {
                Excel.Workbook wBook = Globals.ThisAddIn.ActivedWorkBook;
                Excel.Worksheet wsRang = (Excel.Worksheet)(wBook.Sheets["Sheet_Valdavia_TCAT_Info"]);
                // Rows 6 and 8 are skipped; the matching reader expects exactly these rows.
                wsRang.Cells[2, 1] = "HangYeID";
                wsRang.Cells[2, 2] = doc.HangYeID;
                wsRang.Cells[3, 1] = "HangYeName";
                wsRang.Cells[3, 2] = doc.HangYeName;
                wsRang.Cells[4, 1] = "SrcLanID";
                wsRang.Cells[4, 2] = doc.SrcLanID;
                wsRang.Cells[5, 1] = "TarLanID";
                wsRang.Cells[5, 2] = doc.TarLanID;
                wsRang.Cells[7, 1] = "BackupfilePath";
                wsRang.Cells[7, 2] = doc.BackupfilePath;
                wsRang.Cells[9, 1] = "DocID";
                wsRang.Cells[9, 2] = doc.OwnDocID;
            }
            catch (Exception ex)
            {
                FrmMsg.Show("写入单元格错误！", ex.ToString());
            }
        }
        

        /// <summary>
        /// 读取TCAT信息页面的信息
        /// </summary>
        public static void ReadConfigFromWorkBook(DocumentConfig doc)
        {
            try
            {
                Excel.Workbook wBook = Globals.ThisAddIn.ActivedWorkBook;
                Excel.Worksheet wsRang = (Excel.Worksheet)(wBook.Sheets["Sheet_Valdavia_TCAT_Info"]);
                // Each cell reader catches its own errors, so one bad cell does not stop the
                // others from being read. Only a failure to find the workbook or sheet reaches the
                // outer catch.
                doc.HangYeID = GetCellText(wsRang, "B2");
                doc.HangYeName = GetCellText(wsRang, "B3");
                doc.SrcLanID = GetCellIntValue(wsRang, "B4");
                doc.TarLanID = GetCellIntValue(wsRang, "B5");
                doc.BackupfilePath = GetCellText(wsRang, "B7");
                doc.OwnDocID = GetCellText(wsRang, "B9");
            }
            catch (Exception ex)
            {
                // Builds the failure message from translated texts, followed by the exception
                // details.
                Msg.ShowMsgBox(MultiLanSwitchMana.GetALanguageText("信息提示"), 
                    MultiLanSwitchMana.GetALanguageText("读取稿件配置信息失败！") + Environment.NewLine               
                    + MultiLanSwitchMana.GetALanguageText("详细信息：") + ex.ToString());
            }
        }

      
    }
}
