/*
 * Maps a WinForms control to a ControlInfo wrapper by its runtime type: NormalCtrlInfo for labels,
 * buttons, check controls, forms and containers, ListBoxCtrlInfo or ComBoxCtrlInfo for the two
 * list controls, and null for anything else.
 */
using System.Windows.Forms;
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 控件信息工厂类
    /// </summary>
    public class CtrlInfoFactory
    {
        /// <summary>
        /// 由具体的控件创建一个NormalCtrlInfo
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static ControlInfo NewCtrlInfo(Control c)
        {
            // The is checks match derived types too, so a class derived from Button gets
            // NormalCtrlInfo and a CheckedListBox reaches the ListBox branch.
            if (c is Label || c is LinkLabel || c is Button || c is RadioButton || c is CheckBox || c is GroupBox || c is Form || c is TabControl || c is TabPage || c is Panel || c is TableLayoutPanel || c is FlowLayoutPanel)
            {
                return new NormalCtrlInfo(c);
            }
            else if (c is ListBox)
            {
                return new ListBoxCtrlInfo(c);
            }
            else if (c is ComboBox)
            {
                return new ComBoxCtrlInfo(c);
            }
            // Any other control, such as a TextBox, yields null, which callers must check.
            return null;
        }
    }
}
