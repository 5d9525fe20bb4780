/*
 * Shows the current project's glossary in an embedded browser inside a sized, centred window. When
 * the form is first shown, it builds a page-list URL from the configured service address, the
 * active document's project, task and session IDs and a new GUID. It logs the URL with the session
 * value masked and navigates to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.VstoAddIn.Vsto.Properties;


namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Fun 查看项目术语
    /// </summary>
    public class Viewprojectterm : ImeForm
    {
        // Methods
        public Viewprojectterm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        public void SetPosition()
        {
            Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
            int iCxWidth = rectangle.Width;

            int iCyHeight = Screen.PrimaryScreen.WorkingArea.Height;

            base.Width = SysConfig.Instance.Viewprojectterm_width;
            base.Height = SysConfig.Instance.Viewprojectterm_height;

            // Centres on the primary screen's working area: a 1920-pixel-wide area with an
            // 800-pixel form gives Left 560.
            base.Left = (iCxWidth - base.Width) / 2;
            base.Top = (iCyHeight - base.Height) / 2;
        }

        /// <summary>
        /// 查看项目术语
        /// </summary>
        private void Viewprojectterm_Shown(object sender, EventArgs e)
        {
            try
            {                
                this.Text = Valdavia.Framework.Business.MultiLanSwitchMana.GetALanguageText("查看项目术语");

                DocumentConfig aDoc = Globals.ThisAddIn.GetWorkConfig();
                // Without a work configuration only the title is set, and no page is loaded.
                if (aDoc == null)
                {
                    return;
                }
                string url = SysConfig.Instance.Tcat2WSUrl + "/?do=glossary_pagelist";
                // The new GUID makes every request URL different, even for the same project and
                // task.
                url = url + "&pid=" + aDoc.ProjectID + "&tid=" + aDoc.TaskID + "&sess=" + aDoc.SessionID + "&temp=" + System.Guid.NewGuid().ToString();

                // Replaces everything after "sess=" up to the next "&" with "***", so neither the
                // log file nor the trace records the session value.
                string logUrl = Regex.Replace(url, "sess=[^&]*", "sess=***");
                Log.Instance.WriteToLog("查看项目术语Url", logUrl);
                PubFunction.TestMsg("查看项目术语Url:", logUrl);
                this.webBrowser1.Navigate(url);
            }
            catch (Exception ex)
            {
                
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanTop
            // 
            this.PanTop.Location = new System.Drawing.Point(1, 1);
            this.PanTop.Size = new System.Drawing.Size(290, 30);
            // 
            // panContent
            // 
            this.panContent.Controls.Add(this.webBrowser1);
            this.panContent.Size = new System.Drawing.Size(290, 233);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(290, 233);
            this.webBrowser1.TabIndex = 0;
            // 
            // Viewprojectterm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(196)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "Viewprojectterm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "查看项目术语";
            //缩小窗体需要的图片
            this.Icon = Valdavia.VstoAddIn.Vsto.Properties.Resources.tcat1;
            this.Shown += new System.EventHandler(this.Viewprojectterm_Shown);
            this.panContent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // Fields
        private IContainer components;
        private WebBrowser webBrowser1;
    }
}
