/*
 * Wraps labels, buttons, containers and forms, and keeps ControlInfo's text translation and
 * auto-sizing exactly as they are.
 */
using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    public class NormalCtrlInfo : ControlInfo
    {
        public NormalCtrlInfo(System.Windows.Forms.Control c)
            : base(c)
        {
        }

        /// <summary>
        /// 刷新窗体上的指定控件的Text值
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
        }
    }
}
