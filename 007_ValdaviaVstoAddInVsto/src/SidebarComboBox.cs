using System.Windows.Forms;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 侧边栏的句段下拉框：只能从单元格的句段中选择
    /// </summary>
    public class SidebarComboBox : ComboBox
    {
        public SidebarComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }
}
