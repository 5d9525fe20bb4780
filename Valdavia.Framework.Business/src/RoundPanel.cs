/*
 * A panel that clips itself to a path with rounded top corners and outlines that path with a
 * 2-pixel pen in a fixed colour. Round builds the path from the current size and radius, sets
 * Region from it, and returns it. OnPaint calls Round on every paint. Resizing or changing the
 * radius calls Refresh, so the shape follows the new values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
 
namespace Valdavia.Framework.Business
{
    public class RoundPanel : Panel
    {
        /// <summary>
        /// Static, so the colour and brush are shared by every RoundPanel.
        /// </summary>
        private static Color _Back = Color.FromArgb(183, 204, 229);
        private static Brush _Brush = new SolidBrush(_Back);

        private static float tempWidth = 2f;
        private int _Radius = 12;

        public RoundPanel()
        {
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        }

        /// <summary>
        /// 自定义属性，设置圆半径
        /// </summary>
        [Description("圆角弧度(0为不要圆角)"), Browsable(true)]
        public int _setRoundRadius
        {
            get
            {
                return _Radius;
            }
            set
            {
                // Negative values clamp to 0, so -5 becomes 0, and Round then draws a straight top
                // edge instead of arcs. Refresh repaints with the new shape.
                if (value < 0)
                {
                    this._Radius = 0;
                }
                else
                {
                    this._Radius = value;
                }

                this.Refresh();
            }
        }

        //圆角  
        public GraphicsPath Round()
        {
            GraphicsPath path = new GraphicsPath();
            RectangleF rectangle = new RectangleF(0f, 0f, this.Width, this.Height);

            // tempRadii is 0, so the start and end points are the panel's own edges: a 100×50
            // panel gives (0,0) and (100,50).
            int tempRadii = 0;
            float tempRStartX = rectangle.X + tempRadii;     //矩形起点X轴的位置  
            float tempRStartY = rectangle.Y + tempRadii;     //矩形起点Y轴的位置  
            float tempREndX = rectangle.X + rectangle.Width - tempRadii;       //矩形终止X轴的位置  
            float tempREndY = rectangle.Y + rectangle.Height - tempRadii;       //矩形终止Y轴的位置  
            int r = this._Radius, r2 = this._Radius;
            // r2 is the side of each arc's bounding box, so radius 12 gives 12×12 boxes at the top
            // corners, sweeping 180–270° and 270–360°. All edges after the arcs are straight
            // lines, so the bottom corners stay square.
            if (r2 > 0)
            {
                //扇形1  
                path.AddArc(new RectangleF(tempRStartX, tempRStartY, r2, r2), 180F, 90F);
                //扇形2  
                path.AddArc(new RectangleF(tempREndX - r2, tempRStartY, r2, r2), 270F, 90F);
            }
            else
            {
                path.AddLine(new PointF(tempRStartX, tempRStartY), new PointF(tempREndX, tempRStartY));
            }
            //线段1  
            path.AddLine(new PointF(tempREndX, 0f), new PointF(tempREndX, tempREndY));
            //线段2  
            path.AddLine(new PointF(tempREndX, tempREndY), new PointF(tempREndX - r, tempREndY));
            //线段3  
            path.AddLine(new PointF(tempRStartX + r, tempREndY), new PointF(tempRStartX, tempREndY));
            //线段4  
            path.AddLine(new PointF(tempRStartX, tempREndY), new PointF(tempRStartX, tempREndY - r));
            // 连接各条线  
            path.CloseAllFigures();

            // Region clips both drawing and mouse hits to the path. Since OnPaint rebuilds it each
            // time, the clip tracks the current size.
            this.Region = new Region(path); //控件的局部区域  

            return path;
        }

        public RoundPanel(IContainer container)
        {
            // This constructor only registers with the container; it skips the padding, margin and
            // image-layout settings of the parameterless one.
            container.Add(this);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Any exception from building or drawing the path is swallowed, so base painting still
            // runs.
            try
            {
                GraphicsPath tempPath = Round();
                using (Pen pen = new Pen(_Brush, tempWidth))
                {
                    pe.Graphics.DrawPath(pen, tempPath);
                }
            }
            catch
            {
            }
            base.OnPaint(pe);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Forces an immediate repaint after a resize, which rebuilds Region through Round.
            base.Refresh();
        }
    }
}
