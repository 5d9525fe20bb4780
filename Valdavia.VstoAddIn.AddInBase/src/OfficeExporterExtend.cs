/*
 * Writes a DataTable as a UTF-8 HTML table, header row of column names then one row per data row,
 * for Excel or Word to open. Both public methods share WriteTable and differ only in the content
 * type placed in the meta tag. The whole document is built in memory before one write.
 */
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace Valdavia.VstoAddIn.AddInBase
{
    /// <summary>
    /// Office导出器：把表格写成Excel和Word都能打开的HTML表格文件，逐行报告进度
    /// </summary>
    public class OfficeExporterExtend : IOfficeExporter
    {
        public bool DataTabletoExcel(BackgroundWorker worker, DataTable dt, string saveFileName)
        {
            return WriteTable(worker, dt, saveFileName, "application/vnd.ms-excel");
        }

        public bool DataTabletoWord(BackgroundWorker worker, DataTable dt, string saveFileName)
        {
            return WriteTable(worker, dt, saveFileName, "application/msword");
        }

        private bool WriteTable(BackgroundWorker worker, DataTable dt, string saveFileName, string contentType)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<html><head><meta http-equiv='Content-Type' content='{0}; charset=utf-8' /></head><body><table border='1'><tr>", contentType);
            foreach (DataColumn col in dt.Columns)
            {
                // Names and cells are HTML-encoded; Convert.ToString turns null and DBNull into
                // empty text.
                sb.AppendFormat("<th>{0}</th>", WebUtility.HtmlEncode(col.ColumnName));
            }
            sb.Append("</tr>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<tr>");
                foreach (object cell in dt.Rows[i].ItemArray)
                {
                    sb.AppendFormat("<td>{0}</td>", WebUtility.HtmlEncode(System.Convert.ToString(cell)));
                }
                sb.Append("</tr>");
                // ReportProgress throws unless WorkerReportsProgress is set, hence the check. For
                // 4 rows the reports are 25, 50, 75, 100 with states 1/4 to 4/4; an empty table
                // never enters the loop, so nothing divides by zero.
                if (worker != null && worker.WorkerReportsProgress)
                {
                    worker.ReportProgress((i + 1) * 100 / dt.Rows.Count, string.Format("{0}/{1}", i + 1, dt.Rows.Count));
                }
            }
            sb.Append("</table></body></html>");
            // UTF8Encoding(true) writes a byte-order mark; an existing file is overwritten.
            // Failures throw, so the method returns only true.
            File.WriteAllText(saveFileName, sb.ToString(), new UTF8Encoding(true));
            return true;
        }
    }
}
