/*
 * A Button that never draws the focus rectangle, because ShowFocusCues always reports false.
 */
using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 透明按钮：不画焦点框（快捷键经 PerformClick 按它，所以它须可选）
    /// </summary>
    public class ButtonTransparent : Button
    {
        protected override bool ShowFocusCues
        {
            get { return false; }
        }
    }
}
