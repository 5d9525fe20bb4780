using System.ComponentModel;
using System.Windows.Forms;
using Valdavia.Framework.Utility;

namespace Valdavia.Framework.Business
{
    partial class ImeForm_OLD
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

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
            panContent = new System.Windows.Forms.Panel();
            PanTop = new System.Windows.Forms.Panel();
            LabText = new System.Windows.Forms.Label();
            PbClose = new System.Windows.Forms.PictureBox();
            PbMax = new System.Windows.Forms.PictureBox();
            PbMini = new System.Windows.Forms.PictureBox();
            PanTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(PbClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PbMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PbMini)).BeginInit();
            SuspendLayout();
            // 
            // panContent
            // 
            panContent.AllowDrop = true;
            panContent.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            panContent.AutoSize = true;
            panContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            panContent.ForeColor = System.Drawing.Color.Black;
            panContent.Location = new System.Drawing.Point(1, 31);
            panContent.Name = "panContent";
            panContent.Size = new System.Drawing.Size(171, 74);
            panContent.TabIndex = 1;
            // 
            // PanTop
            // 
            PanTop.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            PanTop.Controls.Add(LabText);
            PanTop.Controls.Add(PbClose);
            PanTop.Controls.Add(PbMax);
            PanTop.Controls.Add(PbMini);
            PanTop.ForeColor = System.Drawing.Color.Black;
            PanTop.Location = new System.Drawing.Point(0, 0);
            PanTop.Name = "PanTop";
            PanTop.Size = new System.Drawing.Size(173, 30);
            PanTop.TabIndex = 0;
            PanTop.DoubleClick += new System.EventHandler(PanTop_DoubleClick);
            PanTop.MouseDown += new System.Windows.Forms.MouseEventHandler(PanTop_MouseDown);
            // 
            // LabText
            // 
            LabText.AutoSize = true;
            LabText.BackColor = System.Drawing.Color.Transparent;
            LabText.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            LabText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(112)))), ((int)(((byte)(121)))));
            LabText.Location = new System.Drawing.Point(24, 7);
            LabText.Name = "LabText";
            LabText.Size = new System.Drawing.Size(0, 15);
            LabText.TabIndex = 3;
            // 
            // PbClose
            // 
            PbClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            PbClose.Location = new System.Drawing.Point(146, 2);
            PbClose.Name = "PbClose";
            PbClose.Size = new System.Drawing.Size(25, 25);
            PbClose.TabIndex = 2;
            PbClose.TabStop = false;
            PbClose.Tag = "关闭";
            PbClose.MouseLeave += new System.EventHandler(PbClose_MouseLeave);
            PbClose.Click += new System.EventHandler(PbClose_Click);
            PbClose.MouseEnter += new System.EventHandler(PbClose_MouseEnter);
            // 
            // PbMax
            // 
            PbMax.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            PbMax.Location = new System.Drawing.Point(121, 2);
            PbMax.Name = "PbMax";
            PbMax.Size = new System.Drawing.Size(25, 25);
            PbMax.TabIndex = 1;
            PbMax.TabStop = false;
            PbMax.Tag = "最大化";
            PbMax.MouseLeave += new System.EventHandler(PbMax_MouseLeave);
            PbMax.Click += new System.EventHandler(PbMax_Click);
            PbMax.MouseEnter += new System.EventHandler(PbMax_MouseEnter);
            // 
            // PbMini
            // 
            PbMini.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            PbMini.Location = new System.Drawing.Point(96, 2);
            PbMini.Name = "PbMini";
            PbMini.Size = new System.Drawing.Size(25, 25);
            PbMini.TabIndex = 0;
            PbMini.TabStop = false;
            PbMini.Tag = "最小化";
            PbMini.MouseLeave += new System.EventHandler(PbMini_MouseLeave);
            PbMini.Click += new System.EventHandler(PbMini_Click);
            PbMini.MouseEnter += new System.EventHandler(PbMini_MouseEnter);
            // 
            // ImeForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(196)))), ((int)(((byte)(235)))));
            ClientSize = new System.Drawing.Size(173, 107);
            Controls.Add(panContent);
            Controls.Add(PanTop);
            ForeColor = System.Drawing.Color.Black;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Name = "ImeForm";
            PanTop.ResumeLayout(false);
            PanTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(PbClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PbMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PbMini)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        public Panel PanTop;
        private PictureBox PbMini;
        private PictureBox PbClose;
        private PictureBox PbMax;
        public Panel panContent;
        private Label LabText;
    }
}
