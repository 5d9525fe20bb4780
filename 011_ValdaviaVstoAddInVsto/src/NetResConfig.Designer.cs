namespace Valdavia.VstoAddIn.Vsto
{
    partial class NetResConfig
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Valdavia.Framework.Business.AnimateButton btnOk;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbyoudao;
        private System.Windows.Forms.RadioButton rbtnAicibaDict;
        private System.Windows.Forms.RadioButton rbtnBJGCibaDict;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rbtnGoogle;
        private System.Windows.Forms.RadioButton rbtnBiYing;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rbyoudaosent;
        private System.Windows.Forms.RadioButton rbtnJukuExample;
        private System.Windows.Forms.RadioButton rbtnAicibaExample;
        private System.Windows.Forms.RadioButton rbtnQYCibaDict;
        private System.Windows.Forms.RadioButton rbQYCibasent;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cbterm;
        private System.Windows.Forms.CheckBox cbsent;
        private System.Windows.Forms.CheckBox cbTranslate;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.LinkLabel lbreset;
        private System.Windows.Forms.RadioButton rbtranslateNone;
        private System.Windows.Forms.RadioButton rbCibaNone;
        private System.Windows.Forms.RadioButton rbSentNone;
        private System.Windows.Forms.RadioButton rbtnYoudao;
        private System.Windows.Forms.CheckBox cbAutoSearch;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetResConfig));
            this.btnOk = new Valdavia.Framework.Business.AnimateButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbCibaNone = new System.Windows.Forms.RadioButton();
            this.rbtnQYCibaDict = new System.Windows.Forms.RadioButton();
            this.rbyoudao = new System.Windows.Forms.RadioButton();
            this.rbtnAicibaDict = new System.Windows.Forms.RadioButton();
            this.rbtnBJGCibaDict = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbtnYoudao = new System.Windows.Forms.RadioButton();
            this.rbtranslateNone = new System.Windows.Forms.RadioButton();
            this.rbtnGoogle = new System.Windows.Forms.RadioButton();
            this.rbtnBiYing = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rbSentNone = new System.Windows.Forms.RadioButton();
            this.rbQYCibasent = new System.Windows.Forms.RadioButton();
            this.rbyoudaosent = new System.Windows.Forms.RadioButton();
            this.rbtnJukuExample = new System.Windows.Forms.RadioButton();
            this.rbtnAicibaExample = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.cbterm = new System.Windows.Forms.CheckBox();
            this.cbTranslate = new System.Windows.Forms.CheckBox();
            this.cbsent = new System.Windows.Forms.CheckBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lbreset = new System.Windows.Forms.LinkLabel();
            this.cbAutoSearch = new System.Windows.Forms.CheckBox();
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
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(176)))), ((int)(((byte)(216)))));
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.IgnoreClickEnabledChanage = false;
            this.btnOk.Location = new System.Drawing.Point(455, 195);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(65, 22);
            this.btnOk.TabIndex = 11;
            this.btnOk.TabStop = false;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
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
            this.lbreset.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(70)))), ((int)(((byte)(133)))));
            this.lbreset.Location = new System.Drawing.Point(11, 200);
            this.lbreset.Name = "lbreset";
            this.lbreset.Size = new System.Drawing.Size(65, 12);
            this.lbreset.TabIndex = 12;
            this.lbreset.TabStop = true;
            this.lbreset.Text = "恢复默认值";
            this.lbreset.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbreset_LinkClicked);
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 255);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NetResConfig";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowMax = false;
            this.ShowMini = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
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

        #endregion
    }
}
