/*
 * A single topmost window without a taskbar entry that shows the configured info page in a
 * WebBrowser. Callers take it from Instance, call LoadInfomation to size it and navigate from
 * SysConfigBase.Current, then SetPosition to place it.
 */
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.AddInBase
{
    /// <summary>
    /// 信息发布窗口：显示配置的信息页面（[Infomation] ShowInfoUrl、Width、Height），停靠在屏幕右下角
    /// </summary>
    public class FormInfomation : ImeForm
    {
        private static FormInfomation _Instance;
        private WebBrowser webBrowser1;

        public static FormInfomation Instance
        {
            get
            {
                // A form closed after Show is disposed, so the next access builds a fresh form and
                // browser instead of returning the dead one.
                if (_Instance == null || _Instance.IsDisposed)
                {
                    _Instance = new FormInfomation();
                }
                return _Instance;
            }
        }

        private FormInfomation()
        {
            webBrowser1 = new WebBrowser();
            webBrowser1.Dock = DockStyle.Fill;
            panContent.Controls.Add(webBrowser1);
            ShowInTaskbar = false;
            TopMost = true;
            Text = MultiLanSwitchMana.GetALanguageText("信息发布");
        }

        /// <summary>
        /// 载入信息页面
        /// </summary>
        public void LoadInfomation()
        {
            SysConfigBase config = SysConfigBase.Current;
            Size = new Size(config.FormInfoWidth, config.FormInfoHeight);
            webBrowser1.Navigate(config.ShowInfoUrl);
        }

        /// <summary>
        /// 停靠在屏幕工作区右下角
        /// </summary>
        public void SetPosition()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // Uses the current Width and Height, so call it after LoadInfomation has sized the
            // form; a 1920x1040 work area and a 300x200 form give location (1620, 840).
            Location = new Point(area.Right - Width, area.Bottom - Height);
        }
    }
}
