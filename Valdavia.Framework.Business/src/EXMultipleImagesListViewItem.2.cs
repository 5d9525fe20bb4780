/*
 * A list view item that carries an untyped ArrayList of images next to its text and MyValue
 * string; each constructor sets some mix of these, leaving the rest at their defaults.
 */
namespace Valdavia.Framework.Business
{
    using System.Collections;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class EXMultipleImagesListViewItem : EXListViewItem
    {
        private ArrayList _images;

        public EXMultipleImagesListViewItem() { }

        public EXMultipleImagesListViewItem(string text)
        {
            this.Text = text;
        }

        public EXMultipleImagesListViewItem(ArrayList images)
        {
            // Stores the caller's list reference, so later changes the caller makes to that list
            // show through MyImages.
            _images = images;
        }

        public EXMultipleImagesListViewItem(string text, ArrayList images)
        {
            this.Text = text;
            _images = images;
        }

        public EXMultipleImagesListViewItem(string text, ArrayList images, string value)
        {
            this.Text = text;
            _images = images;
            this.MyValue = value;
        }

        /// <summary>
        /// Returns null when neither a constructor nor the setter supplied a list.
        /// </summary>
        public ArrayList MyImages
        {
            get { return _images; }
            set { _images = value; }
        }
    }
}
