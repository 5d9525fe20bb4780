/*
 * Shows a small E7 login dialog that also acts as a logout toggle, keyed on whether
 * E7Manage.TokenID is non-empty. Saved credentials flow from SysConfig.Instance into the text
 * boxes in the constructor and are rechecked when the form is shown. They are written back only
 * after E7Manage.E7Login succeeds.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Valdavia.VstoAddIn.AddInBase;
    using Valdavia.VstoAddIn.Vsto.Properties;
    using Valdavia.Framework.Business;
    using Valdavia.Framework.Utility;

    public class E7Login : ImeForm
    {
        private IContainer components;
        private GroupBox GbE7Login;
        private ImeButton BtnCancel;
        private Label label12;
        private Label label13;
        private TextBox tbE7User;
        private TextBox tbE7Pwd;
        private ImeButton BtnLogin;

        public E7Login()
        {
            this.InitializeComponent();
            this.GbE7Login.Text = MultiLanSwitchMana.GetALanguageText("E7登陆");
            this.BtnLogin.Text = MultiLanSwitchMana.GetALanguageText("连接");
            this.BtnCancel.Text = MultiLanSwitchMana.GetALanguageText("关闭");
            this.label12.Text = MultiLanSwitchMana.GetALanguageText("用户名：");
            this.label13.Text = MultiLanSwitchMana.GetALanguageText("密  码：");

            this.tbE7User.Text = SysConfig.Instance.E7User;
            this.tbE7Pwd.Text = SysConfig.Instance.E7Password;
            // A non-empty token means a session is already open, so the main button is relabelled
            // to act as disconnect.
            if (E7Manage.TokenID.Length > 0)
            {
                this.BtnLogin.Text = MultiLanSwitchMana.GetALanguageText("断开");
            }
        }

        private void BtnLogin_Click(object sender, EventArgs e)
        {
            // One button both connects and disconnects; with a live token it cancels the session
            // and closes without reading the text boxes.
            if (E7Manage.TokenID.Length > 0)
            {
                E7Manage.E7Cancellation();
                this.BtnLogin.Text = MultiLanSwitchMana.GetALanguageText("连接");
                Msg.ShowMsgBoxBySys("系统提示", "E7登陆已注销！", MsgType.Warning, true);
                this.Close();
            }
            else
            {
                // Input is trimmed before checking, so spaces alone count as empty, and the
                // trimmed values are what get sent and saved.
                if (this.tbE7User.Text.Trim().Length == 0)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "用户名不能为空！", MsgType.Warning, true);
                    return;
                }
                if (this.tbE7Pwd.Text.Trim().Length == 0)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "密码不能为空！", MsgType.Warning, true);
                    return;
                }

                string msgReturn = "";
                if (E7Manage.E7Login(this.tbE7User.Text.Trim(), this.tbE7Pwd.Text.Trim(), out msgReturn))
                {
                    // Credentials reach SysConfig only on success, so a failed attempt leaves the
                    // previously saved pair intact.
                    SysConfig.Instance.E7User = this.tbE7User.Text.Trim();
                    SysConfig.Instance.E7Password = this.tbE7Pwd.Text.Trim();
                    this.BtnLogin.Text = MultiLanSwitchMana.GetALanguageText("断开");
                    Msg.ShowMsgBoxBySys("系统提示", "E7登陆成功！", MsgType.Warning, true);
                    this.Close();
                }
                else
                {
                    Msg.ShowMsgBoxBySys("系统提示", "E7登陆失败！", MsgType.Warning, true);
                } 
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();            
        }

        private void E7Login_Shown(object sender, EventArgs e)
        {
            Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
            int width = rectangle.Width;

            // Keeps the dialog near the right edge; a 1920-pixel working area gives Left = 1920 -
            // 310 - 20 = 1590.
            base.Left = (width - 310) - 20;
            base.Top = 200;

            string text = SysConfig.Instance.E7User;
            string password = SysConfig.Instance.E7Password;
            // If the saved credentials changed after construction, any open session is cancelled
            // and the boxes are reloaded, so the dialog never shows a connected state for other
            // credentials.
            if (!text.Equals(this.tbE7User.Text) || !password.Equals(this.tbE7Pwd.Text))
            {
                E7Manage.E7Cancellation();
                this.BtnLogin.Text = MultiLanSwitchMana.GetALanguageText("连接");
                this.tbE7User.Text = text;
                this.tbE7Pwd.Text = password;
            }
        }

        private void panContent_MouseDown(object sender, MouseEventArgs e)
        {
            // Sending WM_SYSCOMMAND (0x112) with 0xF012 after releasing capture starts a window
            // move, so the captionless form can be dragged by its content panel.
            ReleaseCapture();
            SendMessage(base.Handle, 0x112, 0xF012, 0);
            base.Activate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// PanTop and panContent come from the ImeForm base; the captions set here are replaced by
        /// the constructor's localized text.
        /// </summary>
        private void InitializeComponent()
        {
            this.GbE7Login = new System.Windows.Forms.GroupBox();
            this.BtnLogin = new Valdavia.Framework.Business.ImeButton();
            this.BtnCancel = new Valdavia.Framework.Business.ImeButton();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tbE7User = new System.Windows.Forms.TextBox();
            this.tbE7Pwd = new System.Windows.Forms.TextBox();
            this.panContent.SuspendLayout();
            this.GbE7Login.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanTop
            // 
            this.PanTop.Size = new System.Drawing.Size(311, 30);
            // 
            // panContent
            // 
            this.panContent.Controls.Add(this.GbE7Login);
            this.panContent.Location = new System.Drawing.Point(3, 3);
            this.panContent.Size = new System.Drawing.Size(305, 161);
            this.panContent.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panContent_MouseDown);
            // 
            // GbE7Login
            // 
            this.GbE7Login.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GbE7Login.Controls.Add(this.BtnLogin);
            this.GbE7Login.Controls.Add(this.BtnCancel);
            this.GbE7Login.Controls.Add(this.label12);
            this.GbE7Login.Controls.Add(this.label13);
            this.GbE7Login.Controls.Add(this.tbE7User);
            this.GbE7Login.Controls.Add(this.tbE7Pwd);
            this.GbE7Login.ForeColor = System.Drawing.Color.Black;
            this.GbE7Login.Location = new System.Drawing.Point(11, 11);
            this.GbE7Login.Name = "GbE7Login";
            this.GbE7Login.Size = new System.Drawing.Size(287, 134);
            this.GbE7Login.TabIndex = 0;
            this.GbE7Login.TabStop = false;
            this.GbE7Login.Text = "E7登陆";
            // 
            // BtnLogin
            // 
            this.BtnLogin.BackgroundImage = global::Valdavia.VstoAddIn.Vsto.Properties.Resources.BtnNormal;
            this.BtnLogin.Location = new System.Drawing.Point(85, 101);
            this.BtnLogin.Name = "BtnLogin";
            this.BtnLogin.Size = new System.Drawing.Size(75, 23);
            this.BtnLogin.TabIndex = 115;
            this.BtnLogin.Text = "连接";
            this.BtnLogin.UseVisualStyleBackColor = true;
            this.BtnLogin.Click += new System.EventHandler(this.BtnLogin_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackgroundImage = global::Valdavia.VstoAddIn.Vsto.Properties.Resources.BtnNormal;
            this.BtnCancel.Location = new System.Drawing.Point(180, 101);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 115;
            this.BtnCancel.Text = "关闭";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.label12.Location = new System.Drawing.Point(8, 35);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 12);
            this.label12.TabIndex = 113;
            this.label12.Text = "用户名：";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.label13.Location = new System.Drawing.Point(8, 60);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 114;
            this.label13.Text = "密  码：";
            // 
            // tbE7User
            // 
            this.tbE7User.BackColor = System.Drawing.Color.White;
            this.tbE7User.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.tbE7User.Location = new System.Drawing.Point(147, 30);
            this.tbE7User.Name = "tbE7User";
            this.tbE7User.Size = new System.Drawing.Size(123, 21);
            this.tbE7User.TabIndex = 111;
            // 
            // tbE7Pwd
            // 
            this.tbE7Pwd.BackColor = System.Drawing.Color.White;
            this.tbE7Pwd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.tbE7Pwd.Location = new System.Drawing.Point(147, 57);
            this.tbE7Pwd.Name = "tbE7Pwd";
            this.tbE7Pwd.Size = new System.Drawing.Size(123, 21);
            this.tbE7Pwd.TabIndex = 112;
            this.tbE7Pwd.UseSystemPasswordChar = true;
            // 
            // E7Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.ClientSize = new System.Drawing.Size(311, 167);
            this.Icon = global::Valdavia.VstoAddIn.Vsto.Properties.Resources.tcat1;
            this.Name = "E7Login";
            this.ShowClose = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ShowMax = false;
            this.ShowMini = false;
            this.ShowTopTitle = false;
            this.Text = "E7Login";
            this.Shown += new System.EventHandler(this.E7Login_Shown);
            this.panContent.ResumeLayout(false);
            this.GbE7Login.ResumeLayout(false);
            this.GbE7Login.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
