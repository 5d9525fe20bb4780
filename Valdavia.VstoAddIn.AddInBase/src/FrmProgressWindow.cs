/*
 * A fixed progress window with no control box, showing a bar and a one-line description that is
 * cut with an ellipsis when too long. Callers show it, optionally with an owner, then feed it
 * ReportProgress.
 */
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.AddInBase
{
    /// <summary>
    /// 进度窗口：显示百分比与当前处理的说明
    /// </summary>
    public class FrmProgressWindow : Form
    {
        private ProgressBar progressBar1;
        private Label lblInfo;

        public FrmProgressWindow()
        {
            progressBar1 = new ProgressBar();
            lblInfo = new Label();
            lblInfo.SetBounds(12, 10, 360, 18);
            lblInfo.AutoEllipsis = true;
            progressBar1.SetBounds(12, 32, 360, 20);
            Controls.Add(lblInfo);
            Controls.Add(progressBar1);
            ClientSize = new Size(384, 64);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ControlBox = false;
            Text = AppConfig.Instance.AppName;
        }

        /// <summary>
        /// 所属窗口没有句柄（未找到）时不设所属窗口
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            // Being declared new, this runs only through a FrmProgressWindow reference; a caller
            // holding it as Form gets Form.Show(owner) with no handle check.
            if (owner == null || owner.Handle == System.IntPtr.Zero)
            {
                base.Show();
            }
            else
            {
                base.Show(owner);
            }
        }

        /// <summary>
        /// 报告进度（0-100）与说明
        /// </summary>
        public void ReportProgress(int currentProgress, string txtInfo)
        {
            // Clamped to 0..100 because ProgressBar.Value throws outside Minimum..Maximum: -5
            // shows 0, 130 shows 100.
            progressBar1.Value = System.Math.Max(0, System.Math.Min(100, currentProgress));
            lblInfo.Text = txtInfo;
        }
    }
}
