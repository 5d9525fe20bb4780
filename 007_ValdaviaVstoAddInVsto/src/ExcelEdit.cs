/*
 * Wraps one hidden, alert-free Excel instance and one workbook opened in it, shared through the
 * static Instance. OpenSilence must run first, because Wss and Save use _wb, which is null until
 * then. Close discards unsaved changes and quits the instance. ExcelSaveToText works only on the
 * worksheets it is given and does not use the hidden instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Valdavia.Framework.Business;
using Excel = Microsoft.Office.Interop.Excel;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 在后台（不显示的Excel实例中）打开、修改、保存工作簿，以及把原文表存成文本
    /// </summary>
    public class ExcelEdit
    {
        private static readonly ExcelEdit _Instance = new ExcelEdit();
        private Excel.Application _app;
        private Excel.Workbook _wb;

        private ExcelEdit()
        {
        }

        public static ExcelEdit Instance
        {
            get { return _Instance; }
        }

        /// <summary>
        /// 打开的工作簿的工作表
        /// </summary>
        public Excel.Sheets Wss
        {
            get { return _wb.Worksheets; }
        }

        /// <summary>
        /// 在不显示、不提示的Excel实例中打开工作簿
        /// </summary>
        public void OpenSilence(string fileName)
        {
            _app = new Excel.Application();
            _app.Visible = false;
            _app.DisplayAlerts = false;
            _wb = _app.Workbooks.Open(fileName);
        }

        public void Save()
        {
            _wb.Save();
        }

        /// <summary>
        /// 不保存地关闭工作簿并退出后台实例
        /// </summary>
        public void Close()
        {
            if (_wb != null) _wb.Close(false);
            if (_app != null) _app.Quit();
            // Clearing the fields lets a later OpenSilence start fresh and turns a repeated Close
            // into a no-op.
            _wb = null;
            _app = null;
        }

        /// <summary>
        /// 原文表的每个非空单元格写一行（单元格内的换行换成空格），CRLF分行，GB2312编码（MiteRia按此读取）
        /// </summary>
        public bool ExcelSaveToText(List<Excel.Worksheet> sheets, string outFile)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (Excel.Worksheet sheet in sheets)
                {
                    // Visits the UsedRange cells of each sheet in turn. Text is the displayed
                    // value, so numbers are written as they are formatted on screen.
                    foreach (Excel.Range cell in sheet.UsedRange.Cells)
                    {
                        // CRLF is replaced before lone LF and CR, so a Windows line break becomes
                        // one space rather than two.
                        string text = Convert.ToString(cell.Text).Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
                        if (text.Trim() != "") sb.Append(text).Append("\r\n");
                    }
                }
                File.WriteAllText(outFile, sb.ToString(), Encoding.GetEncoding("GB2312"));
                return true;
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("ExcelSaveToText", ex);
                return false;
            }
        }
    }
}
