using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 按钮基类
    /// </summary>
    public class ButtonEx : Button
    {
    }
}
