using System;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 导出译后稿窗口（X12，另行实现）
    /// </summary>
    public class FrmExportToExcel : Valdavia.Framework.Business.ImeForm
    {
        public static void ShowExport()
        {
            throw new NotImplementedException("FrmExportToExcel.ShowExport");
        }
    }
}
