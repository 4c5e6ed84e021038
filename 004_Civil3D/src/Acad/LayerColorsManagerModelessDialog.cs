using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalnoLio.Acad
{
    /// <summary>
    /// Form for converting layer colors between ACI and RGB, and importing the standard layers
    /// </summary>
    internal partial class LayerColorsManagerModelessDialog : Form
    {
        /// <summary>
        /// Determine if the dialog is open.
        /// </summary>
        public static bool IsRunning = false;

        private string HelpKey { get; set; }

        /// <summary>
        /// Command sent to import every standard layer
        /// </summary>
        private string ImportAllLayersCmd { get; set; }

        /// <summary>
        /// Layer names selected in the list
        /// </summary>
        private List<string> SelectedLayers => lstBxLayers.SelectedItems.Cast<string>().Select(item => item.Substring(0, item.LastIndexOf(" ("))).ToList();

        // ctor
        public LayerColorsManagerModelessDialog(string helpKey, string importAllLayersCmd)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            ImportAllLayersCmd = importAllLayersCmd;
            // IsRunning is static and stays true until FormClosed, so LayerColorsManager opens
            // only one dialog at a time.
            IsRunning = true;

            // The empty first entry means no filter. Setting index 0 raises SelectedIndexChanged,
            // which fills the list.
            cmbBxFilter.Items.Add("");
            cmbBxFilter.Items.AddRange(Layers_Support.GetLayerFilterNames().ToArray());
            cmbBxFilter.SelectedIndex = 0;
        }

        // lists the layers passing the filter, each with its color
        private void FillLayers()
        {
            lstBxLayers.Items.Clear();
            foreach (KeyValuePair<string, object[]> layer in Layers_Support.GetLayerNamesAndColorWithFilter((string)cmbBxFilter.SelectedItem).OrderBy(l => l.Key))
            {
                // Items read "name (color)". SelectedLayers cuts each item at its last " (", so
                // "Road (old) (7)" yields "Road (old)".
                lstBxLayers.Items.Add(layer.Key + " (" + layer.Value[1] + ")");
            }
        }

        private void CmbBxFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillLayers();
        }

        // button click event for ACI to RGB button
        private void BtnClick_AciToRgb(object sender, EventArgs e)
        {
            Layers_Support.LayerACItoRGB(SelectedLayers);
            // The list is refilled to show the new colors; clearing it also drops the selection.
            FillLayers();
        }

        // button click event for RGB to ACI button
        private void BtnClick_RgbToAci(object sender, EventArgs e)
        {
            Layers_Support.LayerRGBtoACI(SelectedLayers);
            FillLayers();
        }

        // button click event for Import Standard Layers button: the command runs once the host is idle
        private void BtnClick_Import(object sender, EventArgs e)
        {
            // The arguments activate the document, skip wrap-up of an inactive one, and suppress
            // echo.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.SendStringToExecute(ImportAllLayersCmd, true, false, false);
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }

        // button click event for Close button
        private void BtnClick_Close(object sender, EventArgs e)
        {
            Close();
        }

        // Form X button click event.  Set IsRunning bool to false.
        private void LayerColorsManagerModelessDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            IsRunning = false;
        }
    }
}
