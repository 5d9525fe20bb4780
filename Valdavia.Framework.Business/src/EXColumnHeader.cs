using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 可自绘子项的列表列头
    /// </summary>
    public class EXColumnHeader : ColumnHeader
    {
    }
}
