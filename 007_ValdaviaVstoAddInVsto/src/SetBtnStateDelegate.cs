using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 设置工具条按钮状态事件
    /// </summary>
    /// <param name="buttonTitles"></param>
    /// <param name="theState"></param>
    public delegate void SetBtnStateDelegate(List<string> buttonTitles, MsoButtonState theState);
}
