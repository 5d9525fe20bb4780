/*
 * A generic base for forms that are reused as one lazily created T: Instance builds T on first
 * read. Closing the form only hides it, so later reads return the same object.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Valdavia.Framework.Business
{
    public class InstanceContentForm<T> : ContentForm where T:Form,new()
    {
        private static T  _instance;
        public static T Instance 
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }

        public InstanceContentForm()
        {
            this.FormClosing += InstanceContentForm_FormClosing;
        }

        protected virtual void InstanceContentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            // Cancelling the close keeps the form alive for Instance to return again.
            e.Cancel = true;
        }
    }
}
