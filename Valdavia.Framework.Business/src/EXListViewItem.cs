/*
 * A ListViewItem subclass that adds one string, MyValue, kept apart from the displayed Text; the
 * image-carrying items below set it through their constructors.
 */
namespace Valdavia.Framework.Business
{
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class EXListViewItem : ListViewItem
    {
        private string _value;

        public EXListViewItem() { }

        public EXListViewItem(string text)
        {
            this.Text = text;
        }

        public string MyValue
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
