using System;
using Valdavia.Framework.Business;
using Excel = Microsoft.Office.Interop.Excel;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 插件跟踪的一个打开的工作簿及其配置
    /// </summary>
    public class WorkbookAid
    {
        public Excel.Workbook Wb;
        public DateTime OpenTime;
        public bool CanBeTranslate { get; set; }
        public string Guid;
        public DocumentConfig DocConfig;

        public WorkbookAid()
        {
        }

        public WorkbookAid(Excel.Workbook wb, DateTime openTime, bool canBeTranslate, string guid, DocumentConfig docConfig)
        {
            Wb = wb;
            OpenTime = openTime;
            CanBeTranslate = canBeTranslate;
            Guid = guid;
            DocConfig = docConfig;
        }

        /// <summary>
        /// 保存工作簿（不提示）
        /// </summary>
        public void SaveWorkbook(Excel.Workbook wb)
        {
            bool alerts = wb.Application.DisplayAlerts;
            try
            {
                wb.Application.DisplayAlerts = false;
                wb.Save();
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("保存工作簿失败：" + wb.FullName, ex);
            }
            finally
            {
                wb.Application.DisplayAlerts = alerts;
            }
        }
    }
}
