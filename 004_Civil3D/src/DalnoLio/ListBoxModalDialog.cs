/*
 * A modal picker that shows any list of objects under a given title and caption, in single or
 * extended multiple selection, with the first item preselected when there is one; Selection reads
 * the choice back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalnoLio
{
    internal partial class ListBoxModalDialog : Form
    {
        // the chosen items, in list order
        public List<object> Selection
        {
            // Builds a new list on every read, so a caller's copy does not follow later selection
            // changes.
            get { return lstBxItems.SelectedItems.Cast<object>().ToList(); }
        }

        private string HelpKey { get; set; }

        // ctor
        public ListBoxModalDialog(List<object> items, string title, string caption, bool multiSelect = false, string helpKey = "")
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            Text = title;
            lblCaption.Text = caption;
            lstBxItems.SelectionMode = multiSelect ? SelectionMode.MultiExtended : SelectionMode.One;
            lstBxItems.Items.AddRange(items.ToArray());
            if (items.Count > 0)
            {
                lstBxItems.SelectedIndex = 0;
            }
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }
    }
}
