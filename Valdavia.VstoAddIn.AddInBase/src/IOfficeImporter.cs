/*
 * Declares a contract for reading an Excel or Word file, given by path, into a DataTable.
 */
using System;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using System.ComponentModel;

namespace Valdavia.VstoAddIn.AddInBase
{
    public interface IOfficeImporter
    {
        /// <summary>
        /// Each method also takes a BackgroundWorker, and the contract leaves its use to
        /// implementations.
        /// </summary>
        DataTable ExcelToDataTable(BackgroundWorker worker, String filePath);
        DataTable WordToDataTable(BackgroundWorker worker, String filePath);
    }
}
