using System.Drawing;
using System.Windows.Forms;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class FrmPicWords
    {
        private System.ComponentModel.IContainer components = null;
        private Panel pnlContainer;
        private Panel pnlTop;
        private ToolStrip tsTools;
        private Label label1;
        public Label lblRate;
        public Label lblLocalMachine;
        private ToolStripButton tsBtnMatchCompare;
        private Button tsBtnUndo;
        private ToolStripButton tsBtnAddTerm;
        private ToolStripButton tlsBtnQuestion;
        private Button btnInsertXml;
        private LinkLabel lbConfig;
        private Label lbClose;
        private Button picHide;
        private Panel pnlSource;
        private RichTextBox rtbCarry;
        private Panel pnlTrans;
        public RichTextBox rtbResult;
        private Panel PanSentMessage;
        private Label LabSentMessage;
        private RichTextBox rtbInterChangeTemp;
        private ParaphraseToolTip ttCustom;
        private ContextMenuStrip cmsForSource;
        private ToolStripMenuItem tsmiSearchByGoogle;
        private ToolStripMenuItem tsmiSearchByLocal;
        private ContextMenuStrip cmsForTrans;
        private ToolStripMenuItem tsmiAddTerm;
        private ToolStripMenuItem tsmiSuperScript;
        private ToolStripMenuItem tsmiSubScript;
        private ToolStripMenuItem tsmiResore;
        private ContextMenuStrip cmsForNextButton;
        private ToolStripMenuItem tsmiGotoNextByEnter;
        private ToolStripMenuItem tsmiGotoNextByCtrlEnter;
        private ContextMenuStrip cmsXmlView;
        private Timer timer1;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pnlContainer = new Panel();
            pnlTop = new Panel();
            tsTools = new ToolStrip();
            label1 = new Label();
            lblRate = new Label();
            lblLocalMachine = new Label();
            tsBtnMatchCompare = new ToolStripButton();
            tsBtnUndo = new Button();
            tsBtnAddTerm = new ToolStripButton();
            tlsBtnQuestion = new ToolStripButton();
            btnInsertXml = new Button();
            lbConfig = new LinkLabel();
            lbClose = new Label();
            picHide = new Button();
            pnlSource = new Panel();
            rtbCarry = new RichTextBox();
            pnlTrans = new Panel();
            rtbResult = new RichTextBox();
            PanSentMessage = new Panel();
            LabSentMessage = new Label();
            rtbInterChangeTemp = new RichTextBox();
            cmsForSource = new ContextMenuStrip(components);
            tsmiSearchByGoogle = new ToolStripMenuItem();
            tsmiSearchByLocal = new ToolStripMenuItem();
            cmsForTrans = new ContextMenuStrip(components);
            tsmiAddTerm = new ToolStripMenuItem();
            tsmiSuperScript = new ToolStripMenuItem();
            tsmiSubScript = new ToolStripMenuItem();
            tsmiResore = new ToolStripMenuItem();
            cmsForNextButton = new ContextMenuStrip(components);
            tsmiGotoNextByEnter = new ToolStripMenuItem();
            tsmiGotoNextByCtrlEnter = new ToolStripMenuItem();
            cmsXmlView = new ContextMenuStrip(components);
            timer1 = new Timer(components);
            pnlContainer.SuspendLayout();
            pnlTop.SuspendLayout();
            pnlSource.SuspendLayout();
            pnlTrans.SuspendLayout();
            PanSentMessage.SuspendLayout();
            SuspendLayout();
            // 
            // pnlTop：匹配率、来源、工具按钮、插入与关闭
            // 
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Size = new Size(628, 26);
            pnlTop.BackColor = Color.FromArgb(240, 249, 255);
            pnlTop.Controls.AddRange(new Control[] { tsTools, tsBtnUndo, btnInsertXml, lbConfig, picHide, lbClose, lblLocalMachine, lblRate, label1 });
            pnlTop.MouseDown += pnlContainer_MouseDown;
            label1.AutoSize = true;
            label1.Location = new Point(4, 6);
            label1.Text = "匹配率：";
            label1.Click += label1_Click;
            lblRate.AutoSize = true;
            lblRate.Location = new Point(58, 6);
            lblRate.Text = "无";
            lblRate.Click += label1_Click;
            lblLocalMachine.AutoSize = true;
            lblLocalMachine.Location = new Point(100, 6);
            lblLocalMachine.Text = "暂无";
            tsTools.Dock = DockStyle.None;
            tsTools.GripStyle = ToolStripGripStyle.Hidden;
            tsTools.BackColor = Color.FromArgb(240, 249, 255);
            tsTools.Location = new Point(150, 1);
            tsTools.Items.AddRange(new ToolStripItem[] { tsBtnMatchCompare, tsBtnAddTerm, tlsBtnQuestion });
            tsBtnMatchCompare.Text = "匹配句对比";
            tsBtnMatchCompare.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnMatchCompare.Image = Valdavia.Framework.Business.Properties.Resources.未匹配;
            tsBtnMatchCompare.Enabled = false;
            tsBtnMatchCompare.Click += tsBtnMatchCompare_Click;
            tsBtnUndo.Text = "撤销译文";
            tsBtnUndo.SetBounds(350, 1, 70, 24);
            tsBtnUndo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tsBtnUndo.Enabled = false;
            tsBtnUndo.Click += tsBtnUndo_Click;
            tsBtnUndo.MouseLeave += tsBtnUndo_MouseLeave;
            tsBtnAddTerm.Text = "添加术语";
            tsBtnAddTerm.Click += tsBtnAddTerm_Click;
            tlsBtnQuestion.Text = "质疑";
            tlsBtnQuestion.Visible = false;
            tlsBtnQuestion.Click += tlsBtnQuestion_Click;
            btnInsertXml.Text = "XML标记";
            btnInsertXml.SetBounds(430, 1, 70, 24);
            btnInsertXml.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnInsertXml.Visible = false;
            btnInsertXml.Click += delegate { cmsXmlView.Show(btnInsertXml, new Point(0, btnInsertXml.Height)); };
            lbConfig.AutoSize = true;
            lbConfig.Text = "配置";
            lbConfig.Location = new Point(505, 6);
            lbConfig.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lbConfig.LinkClicked += lbConfig_LinkClicked;
            picHide.Text = "插入";
            picHide.SetBounds(540, 1, 44, 24);
            picHide.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            picHide.ContextMenuStrip = cmsForNextButton;
            picHide.Click += picHide_Click;
            picHide.MouseDown += button_MouseDown;
            picHide.MouseUp += button_MouseUp;
            lbClose.AutoSize = true;
            lbClose.Text = "关闭";
            lbClose.Cursor = Cursors.Hand;
            lbClose.ForeColor = Color.FromArgb(0x15, 0x4A, 0x93);
            lbClose.Location = new Point(590, 6);
            lbClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lbClose.Click += lbClose_Click;
            // 
            // pnlSource：原文
            // 
            pnlSource.Dock = DockStyle.Top;
            pnlSource.Height = 70;
            pnlSource.Padding = new Padding(2);
            pnlSource.Controls.Add(rtbCarry);
            pnlSource.Paint += pnl_PaintBorder;
            rtbCarry.Name = "rtbCarry";
            rtbCarry.Dock = DockStyle.Fill;
            rtbCarry.ReadOnly = true;
            rtbCarry.BorderStyle = BorderStyle.None;
            rtbCarry.BackColor = Color.White;
            rtbCarry.Font = new Font("Arial", 10.5F);
            rtbCarry.ContextMenuStrip = cmsForSource;
            rtbCarry.MouseUp += MouseUpFunForWord;
            rtbCarry.MouseDown += rtbCarry_MouseDown;
            rtbCarry.MouseMove += rtbCarry_MouseMove;
            // 
            // pnlTrans：译文及添加人信息
            // 
            pnlTrans.Dock = DockStyle.Fill;
            pnlTrans.Padding = new Padding(2);
            pnlTrans.Controls.Add(rtbResult);
            pnlTrans.Controls.Add(PanSentMessage);
            pnlTrans.Paint += pnl_PaintShadowLine;
            rtbResult.Name = "rtbResult";
            rtbResult.Dock = DockStyle.Fill;
            rtbResult.BorderStyle = BorderStyle.None;
            rtbResult.Font = new Font("Arial", 10.5F);
            rtbResult.MouseLeave += rtbResult_MouseLeave;
            rtbResult.Click += rtbResult_Click;
            rtbResult.KeyDown += rtbResult_KeyDown;
            rtbResult.KeyUp += rtbResult_KeyUp;
            rtbResult.MouseClick += rtbResult_MouseClick;
            rtbResult.MouseDown += rtbResult_MouseDown;
            rtbResult.MouseUp += rtbResult_MouseUp;
            PanSentMessage.Dock = DockStyle.Bottom;
            PanSentMessage.Height = 0;
            PanSentMessage.Visible = false;
            PanSentMessage.Controls.Add(LabSentMessage);
            PanSentMessage.Paint += PanSentMessage_Paint;
            LabSentMessage.AutoSize = true;
            LabSentMessage.ForeColor = Color.FromArgb(102, 102, 102);
            LabSentMessage.Location = new Point(4, 4);
            LabSentMessage.FontChanged += LabSentMessage_FontChanged;
            rtbInterChangeTemp.Visible = false;
            // 
            // 菜单
            // 
            cmsForSource.Items.AddRange(new ToolStripItem[] { tsmiSearchByGoogle, tsmiSearchByLocal });
            tsmiSearchByGoogle.Text = "通过谷歌查找";
            tsmiSearchByGoogle.Click += tsmiSearchByGoogle_Click;
            tsmiSearchByLocal.Text = "查找本地库例句";
            tsmiSearchByLocal.Click += tsmiSearchByLocal_Click;
            cmsForTrans.Items.AddRange(new ToolStripItem[] { tsmiAddTerm, tsmiSuperScript, tsmiSubScript, tsmiResore });
            tsmiAddTerm.Text = "添加术语";
            tsmiAddTerm.Click += tsBtnAddTerm_Click;
            tsmiSuperScript.Text = "设为上标";
            tsmiSuperScript.Click += tsmiSuperScript_Click;
            tsmiSubScript.Text = "设为下标";
            tsmiSubScript.Click += tsmiSubScript_Click;
            tsmiResore.Text = "还原";
            tsmiResore.Click += tsmiResore_Click;
            cmsForNextButton.Items.AddRange(new ToolStripItem[] { tsmiGotoNextByEnter, tsmiGotoNextByCtrlEnter });
            cmsForNextButton.ItemClicked += cmsForNextButton_ItemClicked;
            tsmiGotoNextByEnter.Name = "tsmiGotoNextByEnter";
            tsmiGotoNextByEnter.Text = "按Enter键跳转下一条并翻译";
            tsmiGotoNextByCtrlEnter.Name = "tsmiGotoNextByCtrlEnter";
            tsmiGotoNextByCtrlEnter.Text = "按Ctrl+Enter键跳转下一条并翻译";
            tsmiGotoNextByCtrlEnter.Checked = true;
            cmsXmlView.ItemClicked += cmsXmlView_ItemClicked;
            timer1.Interval = 500;
            timer1.Tick += timer1_Tick;
            // 
            // pnlContainer
            // 
            pnlContainer.Dock = DockStyle.Fill;
            pnlContainer.Padding = new Padding(1);
            pnlContainer.Controls.Add(pnlTrans);
            pnlContainer.Controls.Add(pnlSource);
            pnlContainer.Controls.Add(pnlTop);
            pnlContainer.Controls.Add(rtbInterChangeTemp);
            pnlContainer.MouseDown += pnlContainer_MouseDown;
            pnlContainer.Paint += pnl_PaintBorder;
            // 
            // FrmPicWords
            // 
            ClientSize = new Size(630, 190);
            Controls.Add(pnlContainer);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ControlBox = false;
            KeyPreview = true;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "";
            Load += FrmPicWordsNew_Load;
            MouseDown += FrmPicWordsNew_MouseDown;
            SizeChanged += FrmPicWordsNew_SizeChanged;
            ResizeBegin += FrmPicWordsNew_ResizeBegin;
            ResizeEnd += FrmPicWordsNew_ResizeEnd;
            KeyDown += FrmPicWords_KeyDown;
            PanSentMessage.ResumeLayout(false);
            PanSentMessage.PerformLayout();
            pnlTrans.ResumeLayout(false);
            pnlSource.ResumeLayout(false);
            pnlTop.ResumeLayout(false);
            pnlTop.PerformLayout();
            pnlContainer.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
