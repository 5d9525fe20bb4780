/*
 * Shows a settings dialog that copies four SysConfig values and an auto-search flag onto check
 * boxes and radio buttons, and writes them back. One lazily created instance is shared, and
 * closing it only hides it, so the same form and its controls persist between openings. Each time
 * the form becomes visible, LoadStatus refills the controls from SysConfig, which drops edits left
 * unsaved from an earlier opening. The OK button calls Save and then Close. The reset link writes
 * defaults straight to SysConfig and then reloads the controls.
 */
using System;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.Vsto;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    public class NetResConfig : ContentForm
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards; because closing the window
        /// is cancelled and turned into a hide, the cached form stays usable across openings.
        /// </summary>
        private static NetResConfig _Instance = null;
        public static NetResConfig Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new NetResConfig();
                }
                return _Instance;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private AnimateButton btnOk;
        private Label label3;
        private Label label2;
        private Label label1;
        private Panel panel2;
        private RadioButton rbyoudao;
        private RadioButton rbtnAicibaDict;
        private RadioButton rbtnBJGCibaDict;
        private Panel panel3;
        private RadioButton rbtnGoogle;
        private RadioButton rbtnBiYing;
        private Panel panel4;
        private RadioButton rbyoudaosent;
        private RadioButton rbtnJukuExample;
        private RadioButton rbtnAicibaExample;
        private RadioButton rbtnQYCibaDict;
        private RadioButton rbQYCibasent;
        private Label label4;
        private CheckBox cbterm;
        private CheckBox cbsent;
        private CheckBox cbTranslate;
        private Panel panel5;
        private LinkLabel lbreset;
        private RadioButton rbtranslateNone;
        private RadioButton rbCibaNone;
        private RadioButton rbSentNone;
        private RadioButton rbtnYoudao;
        private CheckBox cbAutoSearch;

        public NetResConfig()
        {
            InitializeComponent();
            // Every close, including the one in btnOk_Click, passes through this handler and
            // becomes a hide.
            this.FormClosing += new FormClosingEventHandler(InstanceContentForm_FormClosing);
            // Reloading on each show, not once at construction, keeps the long-lived single
            // instance in step with SysConfig.
            this.VisibleChanged += new EventHandler(NetResConfig_VisibleChanged);
        }

        private void NetResConfig_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                LoadStatus();
            }
        }

        private void InstanceContentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            // Cancelling after hiding keeps the form from being disposed, so Instance can keep
            // returning it.
            e.Cancel = true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Save must come first: Close only hides the form, and the next show reloads from
            // SysConfig, so anything not saved here is lost.
            Save();
            this.Close();
        }

        /// <summary>
        /// HtmlMark is a bit set with 1 for cbterm, 2 for cbTranslate and 4 for cbsent; for
        /// example, 5 (binary 101) checks cbterm and cbsent and clears cbTranslate.
        /// </summary>
        private void LoadStatus()
        {
            int htmlMark = SysConfig.Instance.HtmlMark;
            if ((htmlMark & 1) > 0)
            {
                cbterm.Checked = true;
            }
            else
            {
                cbterm.Checked = false;
            }
            if ((htmlMark & 2) > 0)
            {
                cbTranslate.Checked = true;
            }
            else
            {
                cbTranslate.Checked = false;
            }
            if ((htmlMark & 4) > 0)
            {
                cbsent.Checked = true;
            }
            else
            {
                cbsent.Checked = false;
            }

            // A value outside the listed codes matches no branch and leaves whichever radio button
            // was checked before unchanged.
            int netWorkMeaning = SysConfig.Instance.NetworkMeaning;
            if (netWorkMeaning == 2)
            {
                rbtnAicibaDict.Checked = true;
            }
            else if (netWorkMeaning == 3)
            {
                rbtnBJGCibaDict.Checked = true;
            }
            else if (netWorkMeaning == 1)
            {
                rbyoudao.Checked = true;
            }
            else if (netWorkMeaning == 4)
            {
                rbtnQYCibaDict.Checked = true;
            }
            else if (netWorkMeaning == 0)
            {
                rbCibaNone.Checked = true;
            }


            // This group uses -1 for its none option, while the other two groups use 0, so a 0
            // here selects nothing.
            int machineTranslation = SysConfig.Instance.MachineTranslation;
            if (machineTranslation == 1)
            {
                rbtnGoogle.Checked = true;
            }
            else if (machineTranslation == 2)
            {
                rbtnBiYing.Checked = true;
            }
            else if (machineTranslation == 3)
            {
                rbtnYoudao.Checked = true;
            }
            else if (machineTranslation == -1)
            {
                rbtranslateNone.Checked = true;
            }

            int referenceExample = SysConfig.Instance.ReferenceExample;
            if (referenceExample == 3)
            {
                rbtnJukuExample.Checked = true;
            }
            else if (referenceExample == 2)
            {
                rbtnAicibaExample.Checked = true;
            }
            else if (referenceExample == 1)
            {
                rbyoudaosent.Checked = true;
            }
            else if (referenceExample == 4)
            {
                rbQYCibasent.Checked = true;
            }
            else if (referenceExample == 0)
            {
                rbSentNone.Checked = true;
            }

            cbAutoSearch.Checked = SysConfig.Instance.IsAutoSearch;
        }

        /// <summary>
        /// Reverses LoadStatus using the same codes.
        /// </summary>
        private void Save()
        {
            int ci = cbterm.Checked ? 1 : 0;
            int ce = cbTranslate.Checked ? 2 : 0;
            int cs = cbsent.Checked ? 4 : 0;
            // The three flags are separate bits, so OR adds them; with all three checked the
            // result is 1|2|4 = 7.
            int ex = ci | ce | cs;
            SysConfig.Instance.HtmlMark = ex;

            // If no button in a group is checked, that group's stored value is left as it was.
            if (rbtnAicibaDict.Checked)
            {
                SysConfig.Instance.NetworkMeaning = 2;
            }
            else if (rbtnBJGCibaDict.Checked)
            {
                SysConfig.Instance.NetworkMeaning = 3;
            }
            else if (rbyoudao.Checked)
            {
                SysConfig.Instance.NetworkMeaning = 1;
            }
            else if (rbtnQYCibaDict.Checked)
            {
                SysConfig.Instance.NetworkMeaning = 4;
            }
            else if (rbCibaNone.Checked)
            {
                SysConfig.Instance.NetworkMeaning = 0;
            }

            if (rbtnGoogle.Checked)
            {
                SysConfig.Instance.MachineTranslation = 1;
            }
            else if (rbtnBiYing.Checked)
            {
                SysConfig.Instance.MachineTranslation = 2;
            }
            else if (rbtnYoudao.Checked)
            {
                SysConfig.Instance.MachineTranslation = 3;
            }
            else if (rbtranslateNone.Checked)
            {
                SysConfig.Instance.MachineTranslation = -1;
            }

            if (rbtnJukuExample.Checked)
            {
                SysConfig.Instance.ReferenceExample = 3;
            }
            else if (rbtnAicibaExample.Checked)
            {
                SysConfig.Instance.ReferenceExample = 2;
            }
            else if (rbyoudaosent.Checked)
            {
                SysConfig.Instance.ReferenceExample = 1;
            }
            else if (rbQYCibasent.Checked)
            {
                SysConfig.Instance.ReferenceExample = 4;
            }
            else if (rbSentNone.Checked)
            {
                SysConfig.Instance.ReferenceExample = 0;
            }

            SysConfig.Instance.IsAutoSearch = cbAutoSearch.Checked;
        }

        /// <summary>
        /// Defaults go to SysConfig at once, without Save or the OK button; IsAutoSearch is not
        /// reset.
        /// </summary>
        private void lbreset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (Msg.ShowMsgBoxBySys("系统提示", "是否确定恢复到默认值?",
                MsgType.OkCancel, true, this) == DialogResult.OK)
            {
                SysConfig.Instance.HtmlMark = 7;//恢复术语、释义、例句
                SysConfig.Instance.MachineTranslation = 1;//恢复谷歌翻译
                SysConfig.Instance.NetworkMeaning = 1;//恢复有道
                SysConfig.Instance.ReferenceExample = 1;//恢复有道
                // This overwrites every control from SysConfig, which also discards other unsaved
                // edits, the auto-search box included.
                LoadStatus();
            }
        }

        /// <summary>
        /// Releases the designer component container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each radio group sits in its own panel (panel2, panel3, panel4) because WinForms makes
        /// radio buttons exclusive within a container. The check boxes carry Tag values 1, 2 and 4
        /// that match the HtmlMark bits, but LoadStatus and Save use the constants directly.
        /// parentPanel, panel1, PanTop and panContent are not declared here and come from
        /// ContentForm.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetResConfig));
            this.btnOk = new AnimateButton();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.panel2 = new Panel();
            this.rbCibaNone = new RadioButton();
            this.rbtnQYCibaDict = new RadioButton();
            this.rbyoudao = new RadioButton();
            this.rbtnAicibaDict = new RadioButton();
            this.rbtnBJGCibaDict = new RadioButton();
            this.panel3 = new Panel();
            this.rbtnYoudao = new RadioButton();
            this.rbtranslateNone = new RadioButton();
            this.rbtnGoogle = new RadioButton();
            this.rbtnBiYing = new RadioButton();
            this.panel4 = new Panel();
            this.rbSentNone = new RadioButton();
            this.rbQYCibasent = new RadioButton();
            this.rbyoudaosent = new RadioButton();
            this.rbtnJukuExample = new RadioButton();
            this.rbtnAicibaExample = new RadioButton();
            this.label4 = new Label();
            this.cbterm = new CheckBox();
            this.cbTranslate = new CheckBox();
            this.cbsent = new CheckBox();
            this.panel5 = new Panel();
            this.lbreset = new LinkLabel();
            this.cbAutoSearch = new CheckBox();
            this.parentPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panContent.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // parentPanel
            // 
            this.parentPanel.Controls.Add(this.label4);
            this.parentPanel.Controls.Add(this.label3);
            this.parentPanel.Controls.Add(this.label1);
            this.parentPanel.Controls.Add(this.panel2);
            this.parentPanel.Controls.Add(this.panel3);
            this.parentPanel.Controls.Add(this.panel4);
            this.parentPanel.Controls.Add(this.label2);
            this.parentPanel.Controls.Add(this.panel5);
            this.parentPanel.Size = new System.Drawing.Size(510, 192);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(530, 192);
            // 
            // PanTop
            // 
            this.PanTop.Location = new System.Drawing.Point(2, 2);
            this.PanTop.Size = new System.Drawing.Size(530, 30);
            // 
            // panContent
            // 
            this.panContent.Controls.Add(this.cbAutoSearch);
            this.panContent.Controls.Add(this.lbreset);
            this.panContent.Controls.Add(this.btnOk);
            this.panContent.Location = new System.Drawing.Point(2, 31);
            this.panContent.Size = new System.Drawing.Size(530, 222);
            this.panContent.Controls.SetChildIndex(this.btnOk, 0);
            this.panContent.Controls.SetChildIndex(this.lbreset, 0);
            this.panContent.Controls.SetChildIndex(this.cbAutoSearch, 0);
            this.panContent.Controls.SetChildIndex(this.panel1, 0);
            // 
            // btnOk
            // 
            this.btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOk.BackgroundImage")));
            this.btnOk.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.IgnoreClickEnabledChanage = false;
            this.btnOk.Location = new System.Drawing.Point(455, 195);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(65, 22);
            this.btnOk.TabIndex = 11;
            this.btnOk.TabStop = false;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 154);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "例句资源接口：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 91);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 12);
            this.label2.TabIndex = 18;
            this.label2.Text = "机器翻译资源接口：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 123);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = "词库资源接口：";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbCibaNone);
            this.panel2.Controls.Add(this.rbtnQYCibaDict);
            this.panel2.Controls.Add(this.rbyoudao);
            this.panel2.Controls.Add(this.rbtnAicibaDict);
            this.panel2.Controls.Add(this.rbtnBJGCibaDict);
            this.panel2.Location = new System.Drawing.Point(130, 114);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(375, 31);
            this.panel2.TabIndex = 20;
            // 
            // rbCibaNone
            // 
            this.rbCibaNone.AutoSize = true;
            this.rbCibaNone.Location = new System.Drawing.Point(325, 7);
            this.rbCibaNone.Name = "rbCibaNone";
            this.rbCibaNone.Size = new System.Drawing.Size(35, 16);
            this.rbCibaNone.TabIndex = 7;
            this.rbCibaNone.TabStop = true;
            this.rbCibaNone.Text = "无";
            this.rbCibaNone.UseVisualStyleBackColor = true;
            // 
            // rbtnQYCibaDict
            // 
            this.rbtnQYCibaDict.AutoSize = true;
            this.rbtnQYCibaDict.Location = new System.Drawing.Point(135, 7);
            this.rbtnQYCibaDict.Name = "rbtnQYCibaDict";
            this.rbtnQYCibaDict.Size = new System.Drawing.Size(71, 16);
            this.rbtnQYCibaDict.TabIndex = 6;
            this.rbtnQYCibaDict.TabStop = true;
            this.rbtnQYCibaDict.Text = "千亿词霸";
            this.rbtnQYCibaDict.UseVisualStyleBackColor = true;
            // 
            // rbyoudao
            // 
            this.rbyoudao.AutoSize = true;
            this.rbyoudao.Location = new System.Drawing.Point(15, 7);
            this.rbyoudao.Name = "rbyoudao";
            this.rbyoudao.Size = new System.Drawing.Size(47, 16);
            this.rbyoudao.TabIndex = 3;
            this.rbyoudao.TabStop = true;
            this.rbyoudao.Text = "有道";
            this.rbyoudao.UseVisualStyleBackColor = true;
            // 
            // rbtnAicibaDict
            // 
            this.rbtnAicibaDict.AutoSize = true;
            this.rbtnAicibaDict.Location = new System.Drawing.Point(68, 7);
            this.rbtnAicibaDict.Name = "rbtnAicibaDict";
            this.rbtnAicibaDict.Size = new System.Drawing.Size(59, 16);
            this.rbtnAicibaDict.TabIndex = 4;
            this.rbtnAicibaDict.TabStop = true;
            this.rbtnAicibaDict.Text = "爱词霸";
            this.rbtnAicibaDict.UseVisualStyleBackColor = true;
            // 
            // rbtnBJGCibaDict
            // 
            this.rbtnBJGCibaDict.AutoSize = true;
            this.rbtnBJGCibaDict.Location = new System.Drawing.Point(212, 7);
            this.rbtnBJGCibaDict.Name = "rbtnBJGCibaDict";
            this.rbtnBJGCibaDict.Size = new System.Drawing.Size(107, 16);
            this.rbtnBJGCibaDict.TabIndex = 5;
            this.rbtnBJGCibaDict.TabStop = true;
            this.rbtnBJGCibaDict.Text = "北极光俄语词霸";
            this.rbtnBJGCibaDict.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbtnYoudao);
            this.panel3.Controls.Add(this.rbtranslateNone);
            this.panel3.Controls.Add(this.rbtnGoogle);
            this.panel3.Controls.Add(this.rbtnBiYing);
            this.panel3.Location = new System.Drawing.Point(130, 85);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(375, 28);
            this.panel3.TabIndex = 22;
            // 
            // rbtnYoudao
            // 
            this.rbtnYoudao.AutoSize = true;
            this.rbtnYoudao.Location = new System.Drawing.Point(121, 4);
            this.rbtnYoudao.Name = "rbtnYoudao";
            this.rbtnYoudao.Size = new System.Drawing.Size(47, 16);
            this.rbtnYoudao.TabIndex = 3;
            this.rbtnYoudao.TabStop = true;
            this.rbtnYoudao.Text = "有道";
            this.rbtnYoudao.UseVisualStyleBackColor = true;
            // 
            // rbtranslateNone
            // 
            this.rbtranslateNone.AutoSize = true;
            this.rbtranslateNone.Location = new System.Drawing.Point(174, 4);
            this.rbtranslateNone.Name = "rbtranslateNone";
            this.rbtranslateNone.Size = new System.Drawing.Size(35, 16);
            this.rbtranslateNone.TabIndex = 3;
            this.rbtranslateNone.TabStop = true;
            this.rbtranslateNone.Text = "无";
            this.rbtranslateNone.UseVisualStyleBackColor = true;
            // 
            // rbtnGoogle
            // 
            this.rbtnGoogle.AutoSize = true;
            this.rbtnGoogle.Location = new System.Drawing.Point(15, 4);
            this.rbtnGoogle.Name = "rbtnGoogle";
            this.rbtnGoogle.Size = new System.Drawing.Size(47, 16);
            this.rbtnGoogle.TabIndex = 1;
            this.rbtnGoogle.TabStop = true;
            this.rbtnGoogle.Text = "谷歌";
            this.rbtnGoogle.UseVisualStyleBackColor = true;
            // 
            // rbtnBiYing
            // 
            this.rbtnBiYing.AutoSize = true;
            this.rbtnBiYing.Location = new System.Drawing.Point(68, 4);
            this.rbtnBiYing.Name = "rbtnBiYing";
            this.rbtnBiYing.Size = new System.Drawing.Size(47, 16);
            this.rbtnBiYing.TabIndex = 2;
            this.rbtnBiYing.TabStop = true;
            this.rbtnBiYing.Text = "必应";
            this.rbtnBiYing.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rbSentNone);
            this.panel4.Controls.Add(this.rbQYCibasent);
            this.panel4.Controls.Add(this.rbyoudaosent);
            this.panel4.Controls.Add(this.rbtnJukuExample);
            this.panel4.Controls.Add(this.rbtnAicibaExample);
            this.panel4.Location = new System.Drawing.Point(130, 146);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(375, 34);
            this.panel4.TabIndex = 21;
            // 
            // rbSentNone
            // 
            this.rbSentNone.AutoSize = true;
            this.rbSentNone.Location = new System.Drawing.Point(265, 6);
            this.rbSentNone.Name = "rbSentNone";
            this.rbSentNone.Size = new System.Drawing.Size(35, 16);
            this.rbSentNone.TabIndex = 8;
            this.rbSentNone.TabStop = true;
            this.rbSentNone.Text = "无";
            this.rbSentNone.UseVisualStyleBackColor = true;
            // 
            // rbQYCibasent
            // 
            this.rbQYCibasent.AutoSize = true;
            this.rbQYCibasent.Location = new System.Drawing.Point(135, 6);
            this.rbQYCibasent.Name = "rbQYCibasent";
            this.rbQYCibasent.Size = new System.Drawing.Size(71, 16);
            this.rbQYCibasent.TabIndex = 10;
            this.rbQYCibasent.TabStop = true;
            this.rbQYCibasent.Text = "千亿词霸";
            this.rbQYCibasent.UseVisualStyleBackColor = true;
            // 
            // rbyoudaosent
            // 
            this.rbyoudaosent.AutoSize = true;
            this.rbyoudaosent.Location = new System.Drawing.Point(15, 6);
            this.rbyoudaosent.Name = "rbyoudaosent";
            this.rbyoudaosent.Size = new System.Drawing.Size(47, 16);
            this.rbyoudaosent.TabIndex = 7;
            this.rbyoudaosent.TabStop = true;
            this.rbyoudaosent.Text = "有道";
            this.rbyoudaosent.UseVisualStyleBackColor = true;
            // 
            // rbtnJukuExample
            // 
            this.rbtnJukuExample.AutoSize = true;
            this.rbtnJukuExample.Location = new System.Drawing.Point(212, 6);
            this.rbtnJukuExample.Name = "rbtnJukuExample";
            this.rbtnJukuExample.Size = new System.Drawing.Size(47, 16);
            this.rbtnJukuExample.TabIndex = 9;
            this.rbtnJukuExample.TabStop = true;
            this.rbtnJukuExample.Text = "句酷";
            this.rbtnJukuExample.UseVisualStyleBackColor = true;
            // 
            // rbtnAicibaExample
            // 
            this.rbtnAicibaExample.AutoSize = true;
            this.rbtnAicibaExample.Location = new System.Drawing.Point(68, 6);
            this.rbtnAicibaExample.Name = "rbtnAicibaExample";
            this.rbtnAicibaExample.Size = new System.Drawing.Size(59, 16);
            this.rbtnAicibaExample.TabIndex = 8;
            this.rbtnAicibaExample.TabStop = true;
            this.rbtnAicibaExample.Text = "爱词霸";
            this.rbtnAicibaExample.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 23;
            this.label4.Text = "侧边栏搜索：";
            // 
            // cbterm
            // 
            this.cbterm.AutoSize = true;
            this.cbterm.Location = new System.Drawing.Point(14, 11);
            this.cbterm.Name = "cbterm";
            this.cbterm.Size = new System.Drawing.Size(48, 16);
            this.cbterm.TabIndex = 24;
            this.cbterm.Tag = "1";
            this.cbterm.Text = "术语";
            this.cbterm.UseVisualStyleBackColor = true;
            // 
            // cbTranslate
            // 
            this.cbTranslate.AutoSize = true;
            this.cbTranslate.Location = new System.Drawing.Point(14, 33);
            this.cbTranslate.Name = "cbTranslate";
            this.cbTranslate.Size = new System.Drawing.Size(48, 16);
            this.cbTranslate.TabIndex = 25;
            this.cbTranslate.Tag = "2";
            this.cbTranslate.Text = "释义";
            this.cbTranslate.UseVisualStyleBackColor = true;
            // 
            // cbsent
            // 
            this.cbsent.AutoSize = true;
            this.cbsent.Location = new System.Drawing.Point(14, 55);
            this.cbsent.Name = "cbsent";
            this.cbsent.Size = new System.Drawing.Size(84, 16);
            this.cbsent.TabIndex = 26;
            this.cbsent.Tag = "4";
            this.cbsent.Text = "语料、例句";
            this.cbsent.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.Controls.Add(this.cbsent);
            this.panel5.Controls.Add(this.cbterm);
            this.panel5.Controls.Add(this.cbTranslate);
            this.panel5.Location = new System.Drawing.Point(130, 2);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(200, 77);
            this.panel5.TabIndex = 27;
            // 
            // lbreset
            // 
            this.lbreset.AutoSize = true;
            this.lbreset.LinkColor = System.Drawing.Color.FromArgb(26, 70, 133);
            this.lbreset.Location = new System.Drawing.Point(11, 200);
            this.lbreset.Name = "lbreset";
            this.lbreset.Size = new System.Drawing.Size(65, 12);
            this.lbreset.TabIndex = 12;
            this.lbreset.TabStop = true;
            this.lbreset.Text = "恢复默认值";
            this.lbreset.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lbreset_LinkClicked);
            // 
            // cbAutoSearch
            // 
            this.cbAutoSearch.AutoSize = true;
            this.cbAutoSearch.Location = new System.Drawing.Point(307, 199);
            this.cbAutoSearch.Name = "cbAutoSearch";
            this.cbAutoSearch.Size = new System.Drawing.Size(144, 16);
            this.cbAutoSearch.TabIndex = 28;
            this.cbAutoSearch.Text = "侧边栏取词后自动查询";
            this.cbAutoSearch.UseVisualStyleBackColor = true;
            // 
            // NetResConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 255);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NetResConfig";
            this.Padding = new Padding(2);
            this.ShowMax = false;
            this.ShowMini = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "网络资源配置";
            this.parentPanel.ResumeLayout(false);
            this.parentPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panContent.ResumeLayout(false);
            this.panContent.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
