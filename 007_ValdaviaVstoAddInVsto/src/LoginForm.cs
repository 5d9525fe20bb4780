/*
 * Collects a user name and password, prefilled by the caller, and checks them by requesting a
 * session ID from the login URL. Callers read IsLogined after the form closes to learn whether
 * login succeeded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 启动翻译助理前的登录（[showenabled] ShowLoginForm=1）：在 [LoginDomain] HostUrl 的服务器上验证用户名和密码
    /// </summary>
    public class LoginForm : ImeForm
    {
        private readonly TextBox tbUser = new TextBox();
        private readonly TextBox tbPwd = new TextBox();
        private readonly Button btnLogin = new Button();
        private readonly Label lblInfo = new Label();

        /// <summary>
        /// Set only on a successful login; closing the window any other way leaves it false.
        /// </summary>
        public bool IsLogined { get; private set; }

        public LoginForm(string user, string pwd)
        {
            Text = MultiLanSwitchMana.GetALanguageText("登录");
            Size = new Size(320, 200);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Label lblUser = new Label { Text = MultiLanSwitchMana.GetALanguageText("用户名："), Bounds = new Rectangle(20, 20, 70, 20) };
            Label lblPwd = new Label { Text = MultiLanSwitchMana.GetALanguageText("密  码："), Bounds = new Rectangle(20, 52, 70, 20) };
            tbUser.SetBounds(95, 18, 190, 22);
            tbPwd.SetBounds(95, 50, 190, 22);
            tbPwd.PasswordChar = '*';
            tbUser.Text = user;
            tbPwd.Text = pwd;
            lblInfo.SetBounds(20, 84, 265, 20);
            lblInfo.ForeColor = Color.Red;
            btnLogin.Text = MultiLanSwitchMana.GetALanguageText("登录");
            btnLogin.SetBounds(195, 110, 90, 26);
            btnLogin.Click += btnLogin_Click;
            // Pressing Enter in either box clicks Login.
            AcceptButton = btnLogin;
            panContent.Controls.AddRange(new Control[] { lblUser, tbUser, lblPwd, tbPwd, lblInfo, btnLogin });
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The user name is trimmed but the password is used as typed, so spaces in it count.
            string user = tbUser.Text.Trim();
            if (user == "" || tbPwd.Text == "")
            {
                lblInfo.Text = MultiLanSwitchMana.GetALanguageText("用户名和密码不能为空！");
                return;
            }
            // Host and service path are joined with no separator, so one of them must supply the
            // slash.
            string url = SysConfig.Instance.LoginHostUrl + SysConfig.Instance.StandAloneLoginSrvUrl;
            string sessionId = CorporaVisitorByStandAloneForTY.Instance.GetSessionId(url, user, tbPwd.Text);
            // A null or empty session ID counts as wrong credentials, and the form stays open for
            // another try.
            if (string.IsNullOrEmpty(sessionId))
            {
                lblInfo.Text = MultiLanSwitchMana.GetALanguageText("用户名或密码错误！");
                return;
            }
            // Only the user name is kept; the session ID is not stored here.
            SysConfig.Instance.UserName = user;
            IsLogined = true;
            Close();
        }
    }
}
