using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalnoLio.Acad
{
    internal partial class ObjectLayersModalDialog : Form
    {
        // the checked object types, in list order
        public List<string> SelectedTypes
        {
            // items come from a string list, so casting the checked items to string holds
            get { return chkLstBxTypes.CheckedItems.Cast<string>().ToList(); }
        }

        private string HelpKey { get; set; }

        // ctor
        public ObjectLayersModalDialog(List<string> types, string helpKey)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            chkLstBxTypes.Items.AddRange(types.ToArray());
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            // passes the key given to the constructor
            Common.GetHelpResources(HelpKey);
        }
    }
}
