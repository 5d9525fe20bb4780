/*
 * A list view item that carries an untyped ArrayList of images alongside its text and, in one
 * constructor, a value. Each constructor assigns only the members passed to it, and MyImages
 * exposes the same list reference.
 */
using System.Collections;
using System.Windows.Forms;
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 多图片的项
    /// </summary>
    public class EXMultipleImagesListViewItem : EXListViewItem
    {
        /// <summary>
        /// 图片数组
        /// </summary>
        private ArrayList _images;

        public EXMultipleImagesListViewItem()
        {
        }

        public EXMultipleImagesListViewItem(string text)
        {
            Text = text;
        }

        /// <summary>
        /// The list is held by reference, so later changes the caller makes to it show through
        /// MyImages; constructors without it leave it null.
        /// </summary>
        public EXMultipleImagesListViewItem(ArrayList images)
        {
            _images = images;
        }

        public EXMultipleImagesListViewItem(string text, ArrayList images)
        {
            Text = text;
            _images = images;
        }

        public EXMultipleImagesListViewItem(string text, ArrayList images, string value)
        {
            Text = text;
            _images = images;
            MyValue = value;
        }
        /// <summary>
        /// 多图片属性
        /// </summary>
        public ArrayList MyImages
        {
            get
            {
                return _images;
            }
            set
            {
                _images = value;
            }
        }
    }
}
