/*
 * Delegate type for passing a Windows Forms Message to a handler.
 */
using System.Windows.Forms;

namespace Valdavia.VstoAddIn.Vsto
{
    public delegate void SendMessage(Message msg);
}
