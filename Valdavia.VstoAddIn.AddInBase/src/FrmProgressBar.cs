/*
 * A small topmost dialog whose bar advances by the given step and wraps, since the total amount of
 * work is unknown. A value of 100 or more fills the bar and closes the form. Each update pumps
 * messages with Application.DoEvents so the window keeps responding while the caller works on the
 * UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.AddInBase
{
    /// <summary>
    /// 处理进度条：总量未知时每步前进并循环，到100时充满并关闭；更新时处理界面消息，使处理中仍可操作（如停止）
    /// </summary>
    public class FrmProgressBar : Form
    {
        private ProgressBar progressBar1;
        private Label lblInfo;

        public FrmProgressBar()
        {
            progressBar1 = new ProgressBar();
            lblInfo = new Label();
            lblInfo.Text = MultiLanSwitchMana.GetALanguageText("正在处理，请稍候...");
            lblInfo.SetBounds(12, 10, 300, 18);
            progressBar1.SetBounds(12, 32, 300, 20);
            progressBar1.Maximum = 100;
            Controls.Add(lblInfo);
            Controls.Add(progressBar1);
            ClientSize = new Size(324, 64);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            Text = AppConfig.Instance.AppName;
        }

        /// <summary>
        /// 前进value步；value达到100时充满并关闭
        /// </summary>
        public void renewPbValue(int value)
        {
            // Calls from another thread are marshalled with Invoke, which blocks the caller until
            // the update has run.
            if (InvokeRequired)
            {
                Invoke(new Action<int>(renewPbValue), value);
                return;
            }
            // After the closing call the form is disposed, and later calls do nothing.
            if (IsDisposed)
            {
                return;
            }
            if (value >= progressBar1.Maximum)
            {
                progressBar1.Value = progressBar1.Maximum;
                Application.DoEvents();
                Close();
                return;
            }
            // Steps wrap modulo Maximum: at 90, a step of 15 gives 105 % 100 = 5.
            progressBar1.Value = (progressBar1.Value + value) % progressBar1.Maximum;
            Application.DoEvents();
        }
    }
}
