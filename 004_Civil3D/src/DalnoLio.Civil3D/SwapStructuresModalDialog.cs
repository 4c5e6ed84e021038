using System;
using System.Windows.Forms;
using Autodesk.Civil.DatabaseServices;

namespace DalnoLio.Civil3D
{
    // picks the structure part (parts list, family, size) the selected structures are swapped to
    internal partial class SwapStructuresModalDialog : Form
    {
        // PartsList\Family\Size
        public string PartPath
        {
            get { return cmbBxPartsList.Text + "\\" + cmbBxFamily.Text + "\\" + cmbBxSize.Text; }
        }

        private string HelpKey { get; set; }

        // ctor
        public SwapStructuresModalDialog(string helpKey)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            cmbBxPartsList.Items.AddRange(Networks_Support.GetPartsListsNames().ToArray());
            if (cmbBxPartsList.Items.Count > 0)
                cmbBxPartsList.SelectedIndex = 0;
        }

        // the structure families of the chosen parts list
        private void CmbBxPartsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbBxFamily.Items.Clear();
            cmbBxFamily.Items.AddRange(Networks_Support.GetPartFamilyNames(cmbBxPartsList.Text, DomainType.Structure).ToArray());
            if (cmbBxFamily.Items.Count > 0)
                cmbBxFamily.SelectedIndex = 0;
        }

        // the sizes of the chosen family
        private void CmbBxFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbBxSize.Items.Clear();
            cmbBxSize.Items.AddRange(Networks_Support.GetPartSizeNames(cmbBxPartsList.Text, cmbBxFamily.Text).ToArray());
            if (cmbBxSize.Items.Count > 0)
                cmbBxSize.SelectedIndex = 0;
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }
    }
}
