using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 内容面板
    /// </summary>
    public class ContentPanel : Panel
    {
    }
}
