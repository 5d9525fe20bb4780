/*
 * Base for owner-drawn list subitems: MyValue stores the subitem's value, which starts as the
 * empty string, and each subclass implements DoDraw to paint from x and return the next drawing
 * position.
 */
using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 自绘子项基类：MyValue为子项的值，DoDraw从x处开始绘制并返回下一个绘制位置
    /// </summary>
    public abstract class EXListViewSubItemAB : ListViewItem.ListViewSubItem
    {
        private string _value = "";

        public string MyValue
        {
            get { return _value; }
            set { _value = value; }
        }

        public abstract int DoDraw(DrawListViewSubItemEventArgs e, int x, EXColumnHeader ch);
    }
}
