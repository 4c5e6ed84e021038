using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    // answers the next modal dialog of a type as a user would, from inside its modal loop
    internal static class Dialogs
    {
        /// <summary>
        /// With no filter, the first visible form of type T is answered.
        /// </summary>
        internal static void WhenShown<T>(Action<T> answer) where T : Form => WhenShown(form => true, answer);

        private static void WhenShown<T>(Func<T, bool> which, Action<T> answer) where T : Form
        {
            // an answer not taken within half a minute (its test ended early) is dropped, so that it answers no later test
            DateTime until = DateTime.Now.AddSeconds(30);
            // A Windows Forms timer ticks through the message loop, so it fires while a modal
            // dialog's own loop blocks the test's call.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // A form that is created but not yet shown is not answered.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && which(f));
                if (form == null && DateTime.Now > until)
                {
                    // Dropped unanswered once the deadline has passed.
                    timer.Stop();
                    timer.Dispose();
                }
                else if (form != null)
                {
                    // Stopped before answering, because the answer can block in another modal
                    // loop, and a later tick would otherwise answer the same form twice.
                    timer.Stop();
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        // Mono's file dialog: its form belongs to the FileDialog, whose file name box and Open button take the answer
        internal static void WhenShownFileDialog(string fileName)
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            // Any open form without an "owner" field gives null here and is passed over.
            WhenShown<Form>(form => form.GetType().GetField("owner", Private)?.GetValue(form) is FileDialog, form =>
            {
                FileDialog dialog = (FileDialog)form.GetType().GetField("owner", Private).GetValue(form);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = fileName;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
            });
        }

        // Mono's folder dialog: the folder is set on the FolderBrowserDialog, whose OK button takes it
        internal static void WhenShownFolderDialog(string folder)
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            WhenShown<Form>(form => form.GetType().GetField("owner", Private)?.GetValue(form) is FolderBrowserDialog, form =>
            {
                FolderBrowserDialog dialog = (FolderBrowserDialog)form.GetType().GetField("owner", Private).GetValue(form);
                // The path is set straight on the dialog rather than picked in its folder tree.
                dialog.SelectedPath = folder;
                ((Button)typeof(FolderBrowserDialog).GetField("okButton", Private).GetValue(dialog)).PerformClick();
            });
        }

        // Mono's message box: the button of that text (its '&' left out) is clicked
        internal static void WhenShownMessageBox(string button)
        {
            // Single throws if no button has that text, or more than one has.
            WhenShown<Form>(form => form.GetType().Name == "MessageBoxForm", form => form.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button).PerformClick());
        }

        /// <summary>
        /// Searches nested controls too, and throws if the name is missing or used twice.
        /// </summary>
        internal static TControl Control<TControl>(Form form, string name) where TControl : Control => (TControl)form.Controls.Find(name, true).Single();
    }
}
