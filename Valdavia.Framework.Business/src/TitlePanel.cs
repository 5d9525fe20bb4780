/*
 * Builds a WinForms panel with a header strip along its top, which holds a text label, and draws
 * one-pixel borders around both the whole panel and the header. The constructor creates and lays
 * out the header panel and label, then hooks SizeChanged so the header keeps a one-pixel margin on
 * each side. OnPaint draws both borders on the outer panel's surface after the base painting. The
 * Title, TitleColor, TitleHeight and TitleLocation setters store the value and push it to the
 * label or header, and the last two also trigger a repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 有title的Panel
    /// </summary>
    public class TitlePanel : Panel
    {
        /// <summary>
        /// Header strip placed at (1,1) inside this panel, leaving room for the outer border on the
        /// left, top and right.
        /// </summary>
        private Panel pnlTitleTop;

        private Label lblTitle;

        #region InitializeComponent
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        public TitlePanel()
        {
            InitializeComponent();
            pnlTitleTop = new Panel();
            lblTitle = new Label();

            this.BackColor = Color.FromArgb(227, 239, 255);
            this.Controls.Add(pnlTitleTop);
            this.ForeColor = SystemColors.ControlText;
            this.Location = new System.Drawing.Point(43, 175);
            this.Name = "pnlWithTitle";
            this.Size = new System.Drawing.Size(383, 109);

            pnlTitleTop.BackgroundImage = global::Valdavia.Framework.Business.Properties.Resources.TitlePanelBg;
            pnlTitleTop.BackgroundImageLayout = ImageLayout.Tile;
            pnlTitleTop.BackColor = Color.FromArgb(226, 235, 244);
            pnlTitleTop.Location = new System.Drawing.Point(1, 1);
            pnlTitleTop.Name = "pnlTitleTop";
            // The width leaves one pixel free at each side, so a 383-pixel client width gives a
            // 381-pixel header.
            pnlTitleTop.Size = new System.Drawing.Size(this.ClientSize.Width - 2, 23);
            pnlTitleTop.TabIndex = 0;
            pnlTitleTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The label is a child of the header, so its Location is measured from the header's
            // corner, not the outer panel's.
            pnlTitleTop.Controls.Add(lblTitle);

            lblTitle.AutoSize = true;
            lblTitle.Size = new System.Drawing.Size(53, 12);
            lblTitle.BackColor = Color.Transparent;
            lblTitle.ForeColor = Color.FromArgb(0, 21, 110);
            lblTitle.Location = new System.Drawing.Point(4, 6);
            lblTitle.Name = "lblTitle";
            lblTitle.TabIndex = 0;
            lblTitle.Text = "标题测试";

            this.BorderStyle = BorderStyle.None;

            this.SizeChanged += new System.EventHandler(this.TitlePanel_SizeChanged);
        }

        void TitlePanel_SizeChanged(object sender, EventArgs e)
        {
            // Recomputes the header width on every resize so the two-pixel margin holds as the
            // panel grows or shrinks.
            pnlTitleTop.Width = this.Width - 2;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            Color fc = Color.FromArgb(160, 196, 235);
            Rectangle rect = this.ClientRectangle;
            ControlPaint.DrawBorder(pe.Graphics, rect,
                fc, 1, ButtonBorderStyle.Solid,
                fc, 1, ButtonBorderStyle.Solid, 
                fc, 1, ButtonBorderStyle.Solid, 
                fc, 1, ButtonBorderStyle.Solid);

            // The header's ClientRectangle starts at (0,0), and it is drawn in the outer panel's
            // coordinates. A 381x23 header gives a 383x25 rectangle whose left, top and right
            // edges overlap the outer border, while its bottom edge at y=24 falls just below the
            // header.
            Rectangle titleRect = pnlTitleTop.ClientRectangle;
                titleRect.Height += 2;
                titleRect.Width += 2;
            ControlPaint.DrawBorder(pe.Graphics, titleRect,
                fc, 1, ButtonBorderStyle.Solid,
                fc, 1, ButtonBorderStyle.Solid, 
                fc, 1, ButtonBorderStyle.Solid, 
                fc, 1, ButtonBorderStyle.Solid);
        }

        private string _title = string.Empty;

        private Color _titleColor = Color.FromArgb(21, 59, 121);

        private int _titleHeight = 20;

        private Point _titleLocation = new Point(4, 6);

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                lblTitle.Text = value;
            }
        }

        public Color TitleColor
        {
            get
            {
                return _titleColor;
            }
            set
            {
                _titleColor = value;
                lblTitle.ForeColor = value;
            }
        }

        public int TitleHeight
        {
            get
            {
                return _titleHeight;
            }
            set
            {
                _titleHeight = value;
                // Changes only the header height. The repaint moves the border line drawn under
                // the header to match.
                pnlTitleTop.Height = value;
                this.Invalidate();
            }
        }

        public Point TitleLocation
        {
            get
            {
                return _titleLocation;
            }
            set
            {
                _titleLocation = value;
                // The point is relative to the header strip, and with AutoSize on, the label's
                // size still follows its text.
                lblTitle.Location = value;
                this.Invalidate();
            }
        }
    }
}
