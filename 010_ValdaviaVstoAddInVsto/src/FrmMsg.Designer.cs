using Valdavia.Framework.Business;
namespace Valdavia.Framework.Business
{
    partial class FrmMsg
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.picMsgType = new System.Windows.Forms.PictureBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.gb = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlClose = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlConfirm = new System.Windows.Forms.Panel();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtDetailMsg = new System.Windows.Forms.TextBox();
            this.lblDetail = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picMsgType)).BeginInit();
            this.gb.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlClose.SuspendLayout();
            this.pnlConfirm.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picMsgType
            // 
            this.picMsgType.BackColor = System.Drawing.Color.Transparent;
            this.picMsgType.Location = new System.Drawing.Point(19, 18);
            this.picMsgType.Name = "picMsgType";
            this.picMsgType.Size = new System.Drawing.Size(32, 32);
            this.picMsgType.TabIndex = 9;
            this.picMsgType.TabStop = false;
            // 
            // lblMsg
            // 
            this.lblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMsg.Location = new System.Drawing.Point(0, 0);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(305, 37);
            this.lblMsg.TabIndex = 10;
            this.lblMsg.Text = "label1";
            // 
            // gb
            // 
            this.gb.Controls.Add(this.flowLayoutPanel1);
            this.gb.Controls.Add(this.panel1);
            this.gb.Controls.Add(this.txtDetailMsg);
            this.gb.Controls.Add(this.picMsgType);
            this.gb.Controls.Add(this.lblDetail);
            this.gb.Location = new System.Drawing.Point(12, 11);
            this.gb.Name = "gb";
            this.gb.Size = new System.Drawing.Size(368, 230);
            this.gb.TabIndex = 11;
            this.gb.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.pnlClose);
            this.flowLayoutPanel1.Controls.Add(this.pnlConfirm);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(162, 58);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(200, 28);
            this.flowLayoutPanel1.TabIndex = 15;
            // 
            // pnlClose
            // 
            this.pnlClose.Controls.Add(this.btnClose);
            this.pnlClose.Location = new System.Drawing.Point(110, 3);
            this.pnlClose.Name = "pnlClose";
            this.pnlClose.Size = new System.Drawing.Size(87, 30);
            this.pnlClose.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Gainsboro;
            this.btnClose.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.Black;
            this.btnClose.Location = new System.Drawing.Point(0, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 20);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = MultiLanSwitchMana.GetALanguageText("关闭");
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlConfirm
            // 
            this.pnlConfirm.Controls.Add(this.btnConfirm);
            this.pnlConfirm.Location = new System.Drawing.Point(4, 3);
            this.pnlConfirm.Name = "pnlConfirm";
            this.pnlConfirm.Size = new System.Drawing.Size(100, 30);
            this.pnlConfirm.TabIndex = 1;
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = System.Drawing.Color.Gainsboro;
            this.btnConfirm.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfirm.ForeColor = System.Drawing.Color.Black;
            this.btnConfirm.Location = new System.Drawing.Point(17, 3);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(80, 20);
            this.btnConfirm.TabIndex = 13;
            this.btnConfirm.Text = MultiLanSwitchMana.GetALanguageText("确认");
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblMsg);
            this.panel1.Location = new System.Drawing.Point(57, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(305, 37);
            this.panel1.TabIndex = 14;
            // 
            // txtDetailMsg
            // 
            this.txtDetailMsg.Location = new System.Drawing.Point(11, 90);
            this.txtDetailMsg.Multiline = true;
            this.txtDetailMsg.Name = "txtDetailMsg";
            this.txtDetailMsg.ReadOnly = true;
            this.txtDetailMsg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDetailMsg.Size = new System.Drawing.Size(351, 131);
            this.txtDetailMsg.TabIndex = 11;
            // 
            // lblDetail
            // 
            this.lblDetail.AutoSize = true;
            this.lblDetail.Location = new System.Drawing.Point(16, 74);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(65, 12);
            this.lblDetail.TabIndex = 10;
            this.lblDetail.Text = MultiLanSwitchMana.GetALanguageText("详细信息：");
            // 
            // FrmMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 252);
            this.Controls.Add(this.gb);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMsg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmMsg_Load);
            this.Shown += new System.EventHandler(this.FrmMsg_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMsg_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.picMsgType)).EndInit();
            this.gb.ResumeLayout(false);
            this.gb.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.pnlClose.ResumeLayout(false);
            this.pnlConfirm.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.PictureBox picMsgType;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.GroupBox gb;
        internal System.Windows.Forms.Button btnConfirm;
        internal System.Windows.Forms.Button btnClose;
        internal System.Windows.Forms.TextBox txtDetailMsg;
        private System.Windows.Forms.Label lblDetail;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel pnlClose;
        private System.Windows.Forms.Panel pnlConfirm;
    }
}
