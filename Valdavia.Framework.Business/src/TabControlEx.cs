/*
 * Switches the tab control to owner drawing, then paints each tab header itself in OnDrawItem.
 * Each header is drawn as a rounded-top outline filled according to its selection state, with its
 * text centered inside. The selected tab also gets a small upward triangle at its bottom center.
 * ArrowColor and Radius feed the drawing, and changing either repaints the control.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 圆角标签页控件：选中的标签下方画一个ArrowColor颜色的箭头
    /// </summary>
    public class TabControlEx : TabControl
    {
        private Color _arrowColor = Color.FromArgb(0, 79, 125);
        private int _radius = 4;

        public TabControlEx()
        {
            // Without owner drawing, the framework paints the headers itself and OnDrawItem is
            // never raised.
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// 选中标签的箭头颜色
        /// </summary>
        public Color ArrowColor
        {
            get { return _arrowColor; }
            // Invalidate makes the new colour appear at once instead of on the next unrelated
            // repaint.
            set { _arrowColor = value; this.Invalidate(); }
        }

        /// <summary>
        /// 标签圆角半径
        /// </summary>
        public int Radius
        {
            get { return _radius; }
            set { _radius = value; this.Invalidate(); }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle rect = this.GetTabRect(e.Index);
            bool selected = e.Index == this.SelectedIndex;
            using (GraphicsPath path = new GraphicsPath())
            {
                // With the default radius of 4, d is 8, so each top corner is an 8x8 arc. A radius
                // of 0 skips the arcs, and the open figure joins the two side lines with a
                // straight top edge.
                int d = _radius * 2;
                path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Top + _radius);
                if (d > 0)
                {
                    path.AddArc(rect.Left, rect.Top, d, d, 180, 90);
                    // The right edge of a Rectangle is exclusive, so the right arc and line sit 1
                    // pixel in to stay inside the tab.
                    path.AddArc(rect.Right - d - 1, rect.Top, d, d, 270, 90);
                }
                path.AddLine(rect.Right - 1, rect.Top + _radius, rect.Right - 1, rect.Bottom);
                // The selected tab takes the control's BackColor so that it blends with the page;
                // the other tabs use the system control colour.
                using (Brush b = new SolidBrush(selected ? this.BackColor : SystemColors.Control))
                {
                    e.Graphics.FillPath(b, path);
                }
                e.Graphics.DrawPath(SystemPens.ControlDark, path);
            }
            TextRenderer.DrawText(e.Graphics, this.TabPages[e.Index].Text, this.Font, rect, this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            if (selected)
            {
                int x = rect.Left + rect.Width / 2;
                // This is an 8-pixel-wide, 4-pixel-high triangle pointing up from the bottom edge.
                // For a tab with Left 10 and Width 60, x is 40 and the points are (36,Bottom),
                // (44,Bottom) and (40,Bottom-4).
                Point[] arrow = { new Point(x - 4, rect.Bottom), new Point(x + 4, rect.Bottom), new Point(x, rect.Bottom - 4) };
                using (Brush b = new SolidBrush(_arrowColor))
                {
                    e.Graphics.FillPolygon(b, arrow);
                }
            }
            base.OnDrawItem(e);
        }
    }
}
