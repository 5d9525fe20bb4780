using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 透明按钮：不取得焦点，不画焦点框
    /// </summary>
    public class ButtonTransparent : Button
    {
        public ButtonTransparent()
        {
            SetStyle(ControlStyles.Selectable, false);
        }

        protected override bool ShowFocusCues
        {
            get { return false; }
        }
    }
}
