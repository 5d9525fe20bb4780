/*
 * Shows a small always-on-top about box with the application name in bold and a version line. A
 * single instance is created lazily and rebuilt after the previous one is disposed. Callers get
 * Instance and pass the version text through SetVersion.
 */
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 关于窗口（简版）：产品名称和版本
    /// </summary>
    public class AboutFormSimplified : ImeForm
    {
        private static AboutFormSimplified _Instance;
        private readonly Label lblProduct = new Label();
        private readonly Label lblVersion = new Label();

        public static AboutFormSimplified Instance
        {
            get
            {
                // A closed form is disposed, so the IsDisposed check lets the about box open again
                // after the user closes it.
                if (_Instance == null || _Instance.IsDisposed)
                {
                    _Instance = new AboutFormSimplified();
                }
                return _Instance;
            }
        }

        private AboutFormSimplified()
        {
            Text = MultiLanSwitchMana.GetALanguageText("关于") + AppConfig.Instance.AppName;
            Size = new Size(320, 160);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            lblProduct.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
            lblProduct.Text = AppConfig.Instance.AppName;
            lblProduct.SetBounds(20, 20, 260, 30);
            lblVersion.SetBounds(20, 60, 260, 20);
            panContent.Controls.AddRange(new Control[] { lblProduct, lblVersion });
        }

        public void SetVersion(string version)
        {
            lblVersion.Text = MultiLanSwitchMana.GetALanguageText("版本：") + version;
        }
    }
}
