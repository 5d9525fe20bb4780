/*
 * Chooses which ControlInfo wrapper a control gets, or returns null for controls the language
 * switch should ignore.
 */
using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    public class CtrlInfoFactory
    {
        /// <summary>
        /// 根据不同的控件类型，生成不同的ControlInfo控件信息类
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static ControlInfo NewCtrlInfo(Control c)
        {
            // Panels, TabPages and forms get the plain wrapper here. ListBox and ComboBox need
            // list-aware wrappers that translate items, not Text. Any other type, such as a
            // TextBox, returns null, and FormInfo.AddOneControl drops those.
            if (c is System.Windows.Forms.Label
                || c is System.Windows.Forms.LinkLabel
                || c is System.Windows.Forms.Button
                || c is System.Windows.Forms.RadioButton
                || c is System.Windows.Forms.CheckBox
                || c is System.Windows.Forms.GroupBox
                || c is System.Windows.Forms.Form
                || c is System.Windows.Forms.TabControl
                || c is System.Windows.Forms.TabPage
                || c is System.Windows.Forms.Panel
                || c is System.Windows.Forms.TableLayoutPanel
                || c is System.Windows.Forms.FlowLayoutPanel)
            {
                return new NormalCtrlInfo(c);
            }
            else if (c is System.Windows.Forms.ListBox)
            {
                return new ListBoxCtrlInfo(c);
            }
            else if (c is System.Windows.Forms.ComboBox)
            {
                return new ComBoxCtrlInfo(c);
            }
            else
                return null;
        }
    }
}
