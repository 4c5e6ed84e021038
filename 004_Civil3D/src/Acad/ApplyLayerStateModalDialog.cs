/*
 * Shows a modal form for choosing a saved layer state and the layer properties to restore from it.
 * The constructor fills the drop-down from Layers_Support.GetLayerStateNames() and selects the
 * first name. OK builds a LayerStateMasks value from the property check boxes and passes it, the
 * chosen name and the XRef flag to Layers_Support.ApplyLayerState. Select All and Clear All only
 * toggle the check boxes inside the properties group.
 */
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;

namespace DalnoLio.Acad
{
    internal partial class ApplyLayerStateModalDialog : Form
    {
        /// <summary>
        /// Eleven property check boxes, all unchecked at start; each adds one LayerStateMasks flag
        /// in BtnClick_OK.
        /// </summary>
        public CheckBox chkBxLt, chkBxNewVP, chkBxPlotStyle, chkBxTrans, chkBxLw, chkBxClr, chkBxPlot, chkBxLkNoLk, chkBxVPVis, chkBxFrozThaw, chkBxOnOff;

        // get the selected layer state from the dialog
        public string selection
        {
            // Null when nothing is selected; the DropDownList style allows only listed names.
            get { return (string)CmbBx1.SelectedItem; }
        }

        private string HelpKey { get; set; }

        // ctor
        public ApplyLayerStateModalDialog(string helpKey)
        {
            // this call is required by designer
            InitializeComponent();
            
            HelpKey = helpKey;

            btnCancel.DialogResult = DialogResult.Cancel;

            // populate the combobox
            List<string> stringList = Layers_Support.GetLayerStateNames();

            foreach (string s in stringList)
            {
                CmbBx1.Items.Add(s);
            }

            if (stringList.Count > 0)
            {
                CmbBx1.SelectedIndex = 0;
                // OK gets a DialogResult only when there are states, so with an empty list
                // clicking OK leaves the dialog open.
                btnOk.DialogResult = DialogResult.OK;
            }
        }

        // button click event for OK button
        private void BtnClick_OK(object sender, EventArgs e)
        {

            // With no states there is nothing to apply, so the mask is not built and nothing is
            // called.
            if (CmbBx1.Items.Count == 0) // the combobox is empty
                return;

            // set the mask for the selected properties to restore
            LayerStateMasks mask = LayerStateMasks.None;

            // Flags combine bitwise: with only Color and Frozen checked, the mask is 32 | 2 = 34.
            if (chkBxClr.Checked)
                mask |= LayerStateMasks.Color; // 32

            if (chkBxFrozThaw.Checked)
                mask |= LayerStateMasks.Frozen; // 2

            if (chkBxLkNoLk.Checked)
                mask |= LayerStateMasks.Locked; // 4

            if (chkBxLt.Checked)
                mask |= LayerStateMasks.LineType; // 64

            if (chkBxLw.Checked)
                mask |= LayerStateMasks.LineWeight; // 128

            if (chkBxNewVP.Checked)
                mask |= LayerStateMasks.NewViewport; // 16

            if (chkBxOnOff.Checked)
                mask |= LayerStateMasks.On; // 1

            if (chkBxPlot.Checked)
                mask |= LayerStateMasks.Plot; // 8

            if (chkBxPlotStyle.Checked)
                mask |= LayerStateMasks.PlotStyle; // 256

            if (chkBxTrans.Checked)
                mask |= LayerStateMasks.Transparency; // 1024

            if (chkBxVPVis.Checked)
                mask |= LayerStateMasks.CurrentViewport; // 512
           
            // An all-clear mask still calls ApplyLayerState, passing None.
            Layers_Support.ApplyLayerState(selection, chkBxXrefs.Checked, mask);
        }

        // button click event for Select All button
        private void BtnClick_SelAll(object sender, EventArgs e)
        {
            foreach (Control c in grpBxProps.Controls)
            {
                // The exact type test matches only the eleven property boxes; chkBxXrefs sits in
                // grpBxStates and is never touched.
                if (c.GetType() == typeof(CheckBox))
                {
                    ((CheckBox)c).Checked = true;
                }
            }
        }

        // button click event for Clear All button
        private void BtnClick_ClrAll(object sender, EventArgs e)
        {
            foreach (Control c in grpBxProps.Controls)
            {
                if (c.GetType() == typeof(CheckBox))
                {
                    ((CheckBox)c).Checked = false;
                }
            }
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            // Uses the help key given to the constructor.
            Common.GetHelpResources(HelpKey, true, @"https://helpdocs.example/Content/Default.htm");
        }
    }
}
