/*
 * Shows a web page in one reusable window whose size and address come from SysConfigBase.Current.
 * The browser starts loading in the constructor, so the page is fetched once for each created
 * window. A new window, with a new load, is made only after the previous one is disposed.
 */
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 意见反馈窗口：显示配置的反馈页面（[FeedBack] FeedBackUrl、Width、Height）
    /// </summary>
    public class FrmFeedBack : ImeForm
    {
        private static FrmFeedBack _Instance;
        private readonly WebBrowser webBrowser1 = new WebBrowser();

        public static FrmFeedBack Instance
        {
            get
            {
                if (_Instance == null || _Instance.IsDisposed)
                {
                    _Instance = new FrmFeedBack();
                }
                return _Instance;
            }
        }

        private FrmFeedBack()
        {
            SysConfigBase config = SysConfigBase.Current;
            Text = MultiLanSwitchMana.GetALanguageText("意见反馈");
            Size = new Size(config.FeedBackWidth, config.FeedBackHeight);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            webBrowser1.Dock = DockStyle.Fill;
            panContent.Controls.Add(webBrowser1);
            webBrowser1.Navigate(config.FeedBackUrl);
        }
    }
}
