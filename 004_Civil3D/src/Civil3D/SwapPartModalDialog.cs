using System;
using System.Windows.Forms;
using Autodesk.Civil.DatabaseServices;

namespace DalnoLio.Civil3D
{
    // picks the part (parts list, family, size of the domain) the selected pipes or structures are swapped to
    internal partial class SwapPartModalDialog : Form
    {
        // PartsList\Family\Size
        public string PartPath
        {
            // With list "A", family "B" and size "C" this gives "A\B\C"; an empty box leaves its
            // segment empty, as in "A\B\".
            get { return cmbBxPartsList.Text + "\\" + cmbBxFamily.Text + "\\" + cmbBxSize.Text; }
        }

        private string HelpKey { get; set; }

        // pipes or structures
        private DomainType Domain { get; set; }

        // ctor
        protected SwapPartModalDialog(string helpKey, DomainType domain, string title)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            Domain = domain;
            Text = title;
            cmbBxPartsList.Items.AddRange(Networks_Support.GetPartsListsNames().ToArray());
            // Selecting the first list raises SelectedIndexChanged, which fills the families and,
            // through them, the sizes.
            if (cmbBxPartsList.Items.Count > 0)
                cmbBxPartsList.SelectedIndex = 0;
        }

        // the families of the domain in the chosen parts list
        private void CmbBxPartsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The box is cleared first so families of the previous parts list don't remain.
            cmbBxFamily.Items.Clear();
            cmbBxFamily.Items.AddRange(Networks_Support.GetPartFamilyNames(cmbBxPartsList.Text, Domain).ToArray());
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
