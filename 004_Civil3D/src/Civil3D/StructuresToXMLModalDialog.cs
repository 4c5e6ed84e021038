using System;
using System.IO;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    // writes the structures of the chosen pipe networks as LandXML COGO points (from the template when there is one)
    internal partial class StructuresToXMLModalDialog : Form
    {
        private string HelpKey { get; set; }

        private string XmlTemplate { get; set; }

        // ctor
        public StructuresToXMLModalDialog(string xmlTemplate, string helpKey)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            XmlTemplate = xmlTemplate;
            lstBxNetworks.Items.AddRange(Networks_Support.GetPipeNetworkNames().ToArray());
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // With no network selected or a blank file name, the dialog stays open and writes
            // nothing.
            if (lstBxNetworks.SelectedItems.Count == 0 || txtBxFile.Text.Trim().Length == 0)
                return;

            // Without an existing template file, the overload that takes no template is used.
            if (File.Exists(XmlTemplate))
                Networks_Support.StructuresToPointXML(lstBxNetworks.SelectedItems, XmlTemplate, txtBxFile.Text.Trim());
            else
                Networks_Support.StructuresToPointXML(lstBxNetworks.SelectedItems, txtBxFile.Text.Trim());

            // Setting DialogResult closes the modal dialog, and only after the file has been
            // written.
            DialogResult = DialogResult.OK;
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }
    }
}
