/*
 * A list view item that carries one image alongside its text and the MyValue string inherited from
 * EXListViewItem; each constructor sets some mix of the three, leaving the rest at their defaults.
 */
namespace Valdavia.Framework.Business
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class EXImageListViewItem : EXListViewItem
    {
        private Image _image;

        public EXImageListViewItem() { }

        public EXImageListViewItem(string text) 
        {
            this.Text = text;
        }

        public EXImageListViewItem(Image image)
        {
            _image = image;
        }

        public EXImageListViewItem(string text, Image image)
        {
            _image = image;
            this.Text = text;
        }

        public EXImageListViewItem(string text, Image image, string value)
        {
            this.Text = text;
            _image = image;
            this.MyValue = value;
        }

        /// <summary>
        /// Nothing in this class reads the image except this getter, so it is null unless a
        /// constructor or the setter supplied one.
        /// </summary>
        public Image MyImage
        {
            get { return _image; }
            set { _image = value; }
        }
    }
}
