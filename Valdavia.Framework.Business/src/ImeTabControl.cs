/*
 * An owner-drawn tab control that paints each tab header itself: unselected tabs get a gradient
 * background image, the selected tab a pale fill, and every tab its centered text in fontColor.
 * OnDrawItem is the entry point, raised per tab by the framework because DrawMode is
 * OwnerDrawFixed. For non-zero item states it calls PainLine to outline the page area. The colors
 * are static, while the StringFormat and background image are built once in the constructor and
 * reused on every draw. The remaining overrides pass straight through to the base class.
 */
namespace Valdavia.Framework.Business
{
    using System;
    using Valdavia.Framework.Business.Properties;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Valdavia.Framework.Utility;

    public class ImeTabControl : TabControl
    {
       
        /// <summary>
        /// Tab条背景线的颜色
        /// </summary>
        private static Color defaultTabLineColor = Color.FromArgb(146, 165, 199);

        /// <summary>
        /// 默认Tab选中式的背景颜色
        /// </summary>
        private static Color defaultTabBgColor = Color.FromArgb(198, 216, 241);

        /// <summary>
        /// 默认Tab主体背景颜色
        /// </summary>
        private static Color defaultGgColor = Color.FromArgb(227, 239, 255);

        /// <summary>
        /// 控件字体颜色
        /// </summary>
        private static Color fontColor = Color.FromArgb(21, 66, 139);

        /// <summary>
        /// 选中时的颜色
        /// </summary>
        private static Color focusBgColor = Color.FromArgb(243, 248, 255);

        /// <summary>
        /// Left null in design mode, because the constructor loads the gradient resource only at
        /// run time.
        /// </summary>
        private Image bgImage;
        private Brush biaocolor = Brushes.White;
        /// <summary>
        /// Shared by every DrawString call: it centers text both ways, and LineLimit lays out only
        /// lines that fit entirely.
        /// </summary>
        private StringFormat sf;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImeTabControl()
            : base()
        {
            this.Appearance = TabAppearance.Normal;
            // OwnerDrawFixed makes the framework raise OnDrawItem for each tab, with all tabs the
            // same size.
            this.DrawMode = TabDrawMode.OwnerDrawFixed;

            if (!DesignModeHelper.IsInDesignMode())
            { 
                this.bgImage = Valdavia.Framework.Business.Properties.Resources.Tab背景渐变;
            }

            this.sf = new StringFormat();
            this.sf.FormatFlags = StringFormatFlags.LineLimit;
            this.sf.Alignment = StringAlignment.Center;
            this.sf.LineAlignment = StringAlignment.Center;
        }

        //画TabPage的分割线
        /// <summary>
        /// 绘制Tab边线
        /// </summary>
        /// <param name="g"></param>
        /// <param name="e"></param>
        public void PainLine(Graphics g, DrawItemEventArgs e)
        {
            // Any exception, such as an index outside TabPages, is swallowed so painting carries
            // on.
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                Rectangle rec = this.TabPages[e.Index].ClientRectangle;
                Pen pen = new Pen(defaultTabLineColor, 1);
                // Turns the page's client rectangle into an outline below the tab strip: with
                // ItemSize height 24 and a page rectangle of 0,0,200,100, the corners become
                // (2,26) and (204,128).
                rec.X += 2;
                rec.Y += this.ItemSize.Height + 2;
                rec.Width += 2;
                rec.Height += 2;
                Point p1 = new Point(rec.X, rec.Y), p2, p3, p4;
                p2 = new Point(rec.X + rec.Width, rec.Y);
                p3 = new Point(rec.X, rec.Y + rec.Height);
                p4 = new Point(rec.X + rec.Width, rec.Y + rec.Height);
                g.DrawLine(pen, p1, p2);
                g.DrawLine(pen, p3, p4);
                g.DrawLine(pen, p1, p3);
                g.DrawLine(pen, p2, p4);
            }
            catch
            { }
        }

        /// <summary>
        /// 绘制Tab选项卡
        /// </summary>
        /// <param name="e"></param>
        public void DrawTabItem(DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Pen pen = new Pen(defaultTabLineColor, 1);
            Brush fontColor = Brushes.Red ;
            Rectangle rec = e.Bounds;
            rec.Height = rec.Height - 4;
            rec.Width -= 2;

            // For a 100 by 24 tab this draws a 98 by 20 outline starting at (2,2), independent of
            // where e.Bounds lies.
            g.DrawRectangle(pen, 2, 2, rec.Width, rec.Height);
        }

        /// <summary>
        /// 重载OnDrawItem事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Any exception during painting is swallowed, leaving that tab as far as it got.
            try
            {
                // The page border style is reset to None on every tab draw.
                this.TabPages[e.Index].BorderStyle = BorderStyle.None;
                Graphics g = e.Graphics;
                // The fill covers only this tab's bounds. Any non-zero
                // state draws the page outline instead.
                if (e.State == 0)
                { 
                    g.FillRectangle(new SolidBrush(defaultGgColor), e.Bounds);
                }
                else
                {
                    PainLine(g, e);
                }

                Rectangle rec = e.Bounds;
                String tabText = this.TabPages[e.Index].Text;
                // DrawBackground fills e.Bounds with the item back color, painting over the
                // earlier fill within those bounds.
                e.DrawBackground();
                // The rectangle is grown 3 pixels taller than e.Bounds before the fills, so a
                // 24-pixel tab is filled and its text centered over 27 pixels.
                rec.Height = rec.Height + 3;
                // This tests the Selected flag, so a state that combines Selected with other flags
                // still takes the highlight branch.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    Brush bs = new SolidBrush(focusBgColor);
                    g.FillRectangle(bs, rec);
                }
                else
                {
                    // In design mode bgImage is null, so this call throws and the catch below ends
                    // the draw without text.
                    g.DrawImage(bgImage, rec);
                }

                // Text is centered in the enlarged rectangle using the shared StringFormat.
                g.DrawString(tabText, this.Font, new SolidBrush(fontColor), rec, sf);
            }
            catch
            { }
        }

        /// <summary>
        /// 重载OnPaint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// 重载OnSelectedIndexChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The event is raised only when a non-null EventArgs arrives; a null argument drops it
            // silently.
            if (e != null)
            {
                base.OnSelectedIndexChanged(e);
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Adds nothing to the base sizing behavior.
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Scaling is left entirely to the base class.
            base.ScaleControl(factor, specified);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Focus loss is handled by the base class alone.
            base.OnLostFocus(e);
        }
    }
}
