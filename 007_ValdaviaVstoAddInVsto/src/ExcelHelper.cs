/*
 * Writes debug messages through PubFunction.TestMsg about the add-in's document configuration,
 * translation records and workbooks, each prefixed with the caller's message. LogDocumentConfig
 * and LogWorkbook write null in place of a missing config or workbook.
 */
using System.Collections.Generic;
using Valdavia.Framework.Business;
using Excel = Microsoft.Office.Interop.Excel;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Excel插件的调试日志：配置、翻译记录、工作簿
    /// </summary>
    public static class ExcelHelper
    {
        public static void LogDocumentConfig(string msg, DocumentConfig aDocConfig)
        {
            if (aDocConfig == null) { PubFunction.TestMsg(msg + "null"); return; }
            PubFunction.TestMsg(msg + string.Format("BookName:{0},StartupMode:{1},TeamWork:{2},SrcLanID:{3},TarLanID:{4},HangYeID:{5},OwnDocID:{6},IsUseLeftPnl:{7},IsUseFlatWindow:{8},TransDBFile:{9}",
                aDocConfig.BookName, aDocConfig.StartupMode, aDocConfig.TeamWorkBool, aDocConfig.SrcLanID, aDocConfig.TarLanID,
                aDocConfig.HangYeID, aDocConfig.OwnDocID, aDocConfig.IsUseLeftPnl, aDocConfig.IsUseFlatWindow, aDocConfig.TransDBFile));
        }

        public static void LogTransRecord(string msg, TransRecord aRecord)
        {
            PubFunction.TestMsg(msg, aRecord);
        }

        public static void LogWorkbook(string msg, Excel.Workbook wb)
        {
            PubFunction.TestMsg(msg + (wb == null ? "null" : wb.FullName));
        }

        public static void LogWorkbookAid(string msg, List<WorkbookAid> listWorkbook)
        {
            foreach (WorkbookAid aid in listWorkbook)
            {
                // Each tracked workbook adds its own line, so one message lists all of them with
                // their Guid, path, open time and translate flag.
                msg += string.Format("\n[{0}] {1} 打开于{2} CanBeTranslate:{3}", aid.Guid, aid.Wb.FullName, aid.OpenTime, aid.CanBeTranslate);
            }
            PubFunction.TestMsg(msg);
        }
    }
}
