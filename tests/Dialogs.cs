using System;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
    // answers the next modal dialog of a type as a user would, from inside its modal loop
    internal static class Dialogs
    {
        internal static void WhenShown<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        internal static TControl Control<TControl>(Form form, string name) where TControl : Control => (TControl)form.Controls.Find(name, true).Single();
    }
}
