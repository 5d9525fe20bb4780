/*
 * Exposes the Excel application window of a workbook as an IWin32Window, so WinForms dialogs can
 * use Excel as their owner; the handle is read on each access.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Excel主窗口（XLMAIN）作为插件窗体的父窗口
    /// </summary>
    public class ExcelWin32Window : IWin32Window
    {
        private readonly Excel.Workbook _wb;

        public ExcelWin32Window(Excel.Workbook wb)
        {
            _wb = wb;
        }

        public IntPtr Handle
        {
            get { return new IntPtr(_wb.Application.Hwnd); }
        }
    }
}
