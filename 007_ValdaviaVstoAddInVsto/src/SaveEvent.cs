using System.Collections.Generic;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 从译文编辑区域保存信息到原文区域
    /// </summary>
    /// <param name="listTranslate"></param>
    public delegate void SaveEvent(List<Translate> listTranslate);
}
