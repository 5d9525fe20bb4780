using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Framework.Tests
{
    // Tests that show modal dialogs or change the framework's static UI state (the work folder's SysConfig.ini,
    // MultiLanSwitchMana's language) run one at a time.
    [CollectionDefinition("Dialogs", DisableParallelization = true)]
    public class DialogsCollection { }

    internal static class Dialogs
    {
        // Runs show(), which opens modal dialogs on this thread; each one, once up, is answered by clicking the
        // button that press picks. Each dialog seen is passed to seen before the click.
        public static T Answer<T>(Func<T> show, Func<Form, Button> press, Action<Form> seen = null)
        {
            HashSet<Form> answered = new HashSet<Form>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                    if (dialog == null)
                        return;
                    answered.Add(dialog);
                    if (seen != null)
                        seen(dialog);
                    press(dialog).PerformClick();
                };
                timer.Start();
                return show();
            }
        }

        public static Func<Form, Button> Named(string name)
        {
            return f => (Button)f.Controls.Find(name, true).Single();
        }

        public static string Text(Form dialog, string name)
        {
            return dialog.Controls.Find(name, true).Single().Text;
        }
    }
}
