using System.Collections.Generic;
using System.Windows.Forms;

namespace DalnoLio.Acad
{
    // a dialog choosing one item of a list
    internal partial class SingleCombo : Form
    {
        // get the chosen item from the dialog
        public string selection
        {
            // Returns null when the list was empty, because nothing can be selected then.
            get { return (string)CmbBx1.SelectedItem; }
        }

        // ctor
        public SingleCombo(string title, string caption, List<string> items)
        {
            // this call is required by designer
            InitializeComponent();

            Text = title;
            lblCaption.Text = caption;
            CmbBx1.Items.AddRange(items.ToArray());
            // Preselects the first item so OK yields a value without the user touching the list.
            if (items.Count > 0)
            {
                CmbBx1.SelectedIndex = 0;
            }
        }
    }
}
