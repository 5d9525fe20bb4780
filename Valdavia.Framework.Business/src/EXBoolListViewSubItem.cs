/*
 * A list view subitem that holds a boolean, keeps its text form in MyValue, and paints itself as
 * one of two images supplied by its column header.
 */
namespace Valdavia.Framework.Business
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class EXBoolListViewSubItem : EXListViewSubItemAB
    {
        private bool _value;

        public EXBoolListViewSubItem()
        {
        }

        public EXBoolListViewSubItem(bool val)
        {
            _value = val;
            // MyValue gets the flag's text form, "True" or "False"; the BoolValue setter keeps
            // both in step the same way.
            MyValue = val.ToString();
        }

        public bool BoolValue
        {
            get { return _value; }
            set
            {
                _value = value;
                MyValue = value.ToString();
            }
        }

        #region EXListViewSubItemAB 变量

        public override int DoDraw(DrawListViewSubItemEventArgs e, int x, EXColumnHeader ch)
        {
            // The column header must be an EXBoolColumnHeader; any other header type makes this
            // cast throw.
            EXBoolColumnHeader bh = (EXBoolColumnHeader)ch;
            Image m;
            if (BoolValue)
            {
                m = bh.TrueImage;
            }
            else
            {
                m = bh.FalseImage;
            }

            // Centers the image vertically: for bounds Y=10, height 20 and an image 16 high, dy =
            // 10 + 10 - 8 = 12.
            int dy = e.Bounds.Y + e.Bounds.Height / 2 - m.Height / 2;

            e.Graphics.DrawImage(m, x, dy, m.Width, m.Height);
            // Returns the x just past the image plus a 2-pixel gap, so the caller can draw further
            // content to the right.
            x = x + m.Width + 2;
            return x;
        }

        #endregion
    }
}
