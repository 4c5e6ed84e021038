/*
 * Runs a modeless stopping sight distance check along a Civil 3D centerline alignment and can
 * write a CSV report, draw sight lines in a named group, and create a profile of available
 * distance. The constructor and the Refresh button fill the alignment and surface lists from the
 * drawing. Selecting an alignment or picking a station updates the raw stations Sta1 and Sta2 and
 * their display text. The OK handler validates the inputs, parses the station boxes back into Sta1
 * and Sta2, builds the layers, and calls GetSightDistance on the UI thread. GetSightDistance walks
 * the station list in travel order and steps a target forward one unit at a time until a surface
 * blocks the view, the curve ends, or the required distance is reached. The static IsRunning flag
 * is set when the form is built and cleared when it closes.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Form for computing stopping sight distance
    /// </summary>
    internal class SSDModelessDialog : Form
    {
        #region accessors
        /// <summary>
        /// Determine if the dialog is open.
        /// </summary>
        public static bool IsRunning = false;

        /// <summary>
        /// Start station text as entered or picked
        /// </summary>
        private string OrigSta1;

        /// <summary>
        /// End station text as entered or picked
        /// </summary>
        private string OrigSta2;

        /// <summary>
        /// Listbox values that are selected
        /// </summary>
        private ListBox.SelectedObjectCollection ObscSurfs => lstBxObsc.SelectedItems;

        /// <summary>
        /// Selected surface for terrain
        /// </summary>
        private string SelectedSurf => (string)surfCB.SelectedItem;

        /// <summary>
        /// Required sight distance
        /// </summary>
        private int RqdSSD => Decimal.ToInt32(upDnRqDist.Value);

        /// <summary>
        /// Alignment increment for analysis
        /// </summary>
        private int Inc => Decimal.ToInt32(upDnInc.Value);

        /// <summary>
        /// Eye/object perpendicular offset from alignment
        /// </summary>
        private double EOs => Decimal.ToDouble(upDnOs.Value);

        /// <summary>
        /// The alignment ID
        /// </summary>
        private ObjectId AlignId { get; set; }

        /// <summary>
        /// Alignment selected from list
        /// </summary>
        private string AliNm => (string)cmbBxAli.SelectedItem;

        /// <summary>
        /// Start station
        /// </summary>
        private double Sta1 { get; set; }

        /// <summary>
        /// End station
        /// </summary>
        private double Sta2 { get; set; }

        /// <summary>
        /// Help key
        /// </summary>
        private string HelpKey { get; set; }

        /// <summary>
        /// Eye height
        /// </summary>
        private double EyeHt { get; set; }
        #endregion

        #region constructors
        /// <summary>
        /// Builds the form, fills the alignment and surface lists, and seeds the station boxes from
        /// the first alignment. helpKey is later passed to the help routine, and eyeHeight is added
        /// to the terrain elevation at every eye point.
        /// </summary>
        public SSDModelessDialog(string helpKey, double eyeHeight)
        {
            // This must run first because every control used below is created inside it.
            InitializeComponent();

            // Both values are held for the life of the form. EyeHt is also written into the report
            // header.
            HelpKey = helpKey;
            EyeHt = eyeHeight;

            btnCancel.DialogResult = DialogResult.Cancel;
            // The progress bar and result label stay hidden until OK starts a run.
            pBar1.Visible = false;
            lblResult.Visible = false;

            // clear checkboxes
            chkBxLines.Checked = false;
            // Unchecking the output boxes leaves the direction, report path and profile name
            // controls disabled, which matches their designer defaults.
            chkBxProfile.Checked = false;
            chkBxReport.Checked = false;

            // Static flag marking the form as open. The Close button and the FormClosing handler
            // clear it again.
            IsRunning = true;

            lblResult.Text = "";

            // Only centerline alignments are listed, sorted by name.
            List<string> aliNms = Alignments_Support.GetAlignmentNames(AlignmentType.Centerline);
            aliNms.Sort();

            foreach (string aliNm in aliNms)
            {
                cmbBxAli.Items.Add(aliNm);
            }

            if (aliNms.Count > 0)
            {
                // Selecting index 0 raises SelectedIndexChanged, so SelChange_Ali already loads
                // the station range here before the explicit lookup further down.
                cmbBxAli.SelectedIndex = 0;
            }

            // One sorted surface list feeds both the terrain combo and the obstruction list box.
            List<string> surfNms = TinSurfaces_Support.GetSurfaceNames();
            surfNms.Sort();

            foreach (string surfNm in surfNms)
            {
                surfCB.Items.Add(surfNm);
            }

            if (surfNms.Count > 0)
            {
                // The first surface by name becomes the default terrain surface.
                surfCB.SelectedIndex = 0;
            }

            foreach (string surfNm in surfNms)
            {
                lstBxObsc.Items.Add(surfNm);
            }
            // No obstruction surface is preselected. The terrain surface is still tested for
            // blocking during the run because GetSightDistance adds it to the surfaces it checks.
            lstBxObsc.ClearSelected();

            // Index 0 is the first object height entry, "24 in (SSD)".
            cmbBxObjHt.SelectedIndex = 0;
            // No travel direction is chosen by default. OK refuses to run with sight lines on
            // until the user picks one.
            cmbBxDir.SelectedIndex = -1;

            // The report save dialog opens in the drawing's current directory.
            saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
            // Looks up the alignment again by the selected name. If the drawing has no alignments,
            // AliNm is null and the station boxes keep their designer text.
            AlignId = Alignments_Support.GetAlignmentIdByName(AliNm);

            if (AlignId != ObjectId.Null)
            {
                // Index 0 holds the start raw station and index 1 holds the end raw station. They
                // become the default analysis range.
                List<double> staStartEnd = Alignments_Support.GetAlignStartEndRawStation(AlignId);
                Sta1 = staStartEnd[0];
                Sta2 = staStartEnd[1];


                // The display text includes station equations and precision. OrigSta1 and OrigSta2
                // keep the text as shown.
                OrigSta1 = Alignments_Support.GetStationWithEqAndPrecision(AlignId, Sta1);
                OrigSta2 = Alignments_Support.GetStationWithEqAndPrecision(AlignId, Sta2);

                txtBxSta1.Text = OrigSta1;
                txtBxSta2.Text = OrigSta2;
            }

        }
        #endregion

        /// <summary>
        /// Procedures for the OK button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClick_OK(object sender, EventArgs e)
        {
            // Reads the drawing again so the run stops quietly if the listed alignment or surface
            // has been removed since the lists were filled.
            lblResult.Text = "";
            List<string> aliNms = Alignments_Support.GetAlignmentNames(AlignmentType.Centerline);
            List<string> surfNms = TinSurfaces_Support.GetSurfaceNames();

            // there are no alignments an surfaces to work with
            if (aliNms.Count == 0 || surfNms.Count == 0)
            {
                // Nothing can be analysed without at least one alignment and one surface, so OK
                // returns without any message.
                return;
            }

            // the selected items from the lists are missing from the drawing... 
            // what sorcery is this? who deletes stuff while a dialog is open?
            if (!aliNms.Contains(cmbBxAli.SelectedItem.ToString()) || !surfNms.Contains(SelectedSurf))
            {
                // A stale selection also ends the handler silently. Refresh rebuilds the lists.
                return;
            }

            // Errors are collected rather than returned at once, so every bad field turns red in a
            // single pass. Each field's change handler restores the normal color.
            bool hasError = false;

            // check the req stop sight distance
            if (RqdSSD < 1)
            {
                // The up-down minimum is 0, so this catches a required distance of 0, which would
                // give the sight loop nothing to step through.
                upDnRqDist.BackColor = Color.Red;
                hasError = true;
            }

            // check the sight lines direction
            if (chkBxLines.Checked && cmbBxDir.SelectedIndex == -1)
            {
                // A direction is needed only for sight lines, because it forms part of the layer
                // names.
                cmbBxDir.BackColor = Color.Red;
                hasError = true;
            }

            // check the report
            if (chkBxReport.Checked && txtBxSave.Text.Length == 0)
            {
                // The report path is required only when a report is requested.
                txtBxSave.BackColor = Color.Red;
                hasError = true;
            }

            // check the profile
            if (chkBxProfile.Checked && txtBxProf.Text.Length == 0)
            {
                // The profile name is required only when a profile is requested.
                txtBxProf.BackColor = Color.Red;
                hasError = true;
            }

            // check the start station
            if (!ValidateStation1(txtBxSta1.Text))
            {
                // ValidateStation1 parses the box text and writes Sta1 as a side effect, so typed
                // text replaces any value set earlier by picking. Text out of range is clamped to
                // the alignment ends and still counts as valid.
                txtBxSta1.BackColor = Color.Red;
                hasError = true;
            }


            // check the end station
            if (!ValidateStation2(txtBxSta2.Text))
            {
                // Same as the start box, but writes Sta2.
                txtBxSta2.BackColor = Color.Red;
                hasError = true;
            }


            // don't start if there is an error
            if (hasError)
            {
                // All red fields are now visible, and nothing has been created in the drawing yet.
                return;
            }

            // check the profile replace it, or cancel?
            if (chkBxProfile.Checked && Profiles_Support.GetProfileNamesByAlignmentId(AlignId).Contains(txtBxProf.Text))
            {
                // Answering anything other than Yes cancels the run before any layer or object is
                // made.
                if (MessageBox.Show("Profile already exists. Replace?", "Stopping Sight Distance", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                {
                    return;
                }
            }

            // With no output selected, the long sight computation would produce nothing, so the
            // handler returns.
            if (!chkBxLines.Checked && !chkBxProfile.Checked && !chkBxReport.Checked)
            {
                return;
            }

            //disable all other controls
            if (!hasError)
            {
                // Only top-level controls are disabled. Disabling a group box also disables the
                // controls inside it. The progress bar and result label stay enabled so they can
                // update during the run.
                foreach (Control ctl in Controls)
                {
                    if (ctl.Name != "pBar1" && ctl.Name != "lblResult")
                    {
                        ctl.Enabled = false;
                    }
                }
                // Remembers whether the first obstruction entry was selected, so it can be
                // deselected again after the run if it started unselected.
                bool visSelected = lstBxObsc.GetSelected(0);

                // GetSightDistance writes percentages from 1 to 100 into this bar.
                pBar1.Maximum = 100;
                pBar1.Visible = true;
                lblResult.Text = "";
                lblResult.Visible = true;

                // An empty direction is passed when no direction was chosen. It appears in the
                // report and in the group name.
                string dir = "";
                if (cmbBxDir.SelectedIndex != -1)
                {
                    dir = cmbBxDir.SelectedItem.ToString();
                }

                // The wait cursor lasts until the finally block restores the default cursor.
                Cursor.Current = Cursors.WaitCursor;

                try
                {
                // build the layer names
                string visLyr = "";
                // Both layer names stay empty unless sight lines are drawn.
                string obstLyr = "";
                if (chkBxLines.Checked)
                {
                    // Example: "24 in (SSD)" splits at "(" into "24 in " and "SSD)". That gives
                    // the alias "SSD" and the height part "24in_ObjHt", so with "NB" the visible
                    // layer is "SIGHT_SSD_NB_SightDistMet_24in_ObjHt".
                    string[] objDesc = cmbBxObjHt.SelectedItem.ToString().Split('(');
                    string objAlias = objDesc[1].Replace(")", "");
                    string objHt = objDesc[0].Replace(" ", "") + "_ObjHt";
                    visLyr = "SIGHT_" + objAlias + "_" + cmbBxDir.SelectedItem.ToString() + "_SightDistMet_" + objHt;
                    // Sight lines that reach the full required distance go on the green layer.
                    // Lines cut short go on the red layer built on the next lines.
                    Acad.Layers_Support.CreateLayer(visLyr, Autodesk.AutoCAD.Colors.Color.FromRgb(0, 255, 0), LineWeight.LineWeight025, null, visLyr, true);
                    obstLyr = "SIGHT_" + objAlias + "_" + cmbBxDir.SelectedItem.ToString() + "_SightDistReduced_" + objHt;
                    Acad.Layers_Support.CreateLayer(obstLyr, Autodesk.AutoCAD.Colors.Color.FromRgb(255, 0, 0), LineWeight.LineWeight025, null, obstLyr, true);
                    // Text for the distance labels goes on a separate layer using color index 255.
                    Acad.Layers_Support.CreateLayer("P_SIGHT_Text", Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 255), LineWeight.LineWeight025, null, "Sight Distance Text", true);
                }

                // Runs synchronously on the UI thread. The form stays responsive only through the
                // DoEvents call inside the station loop.
                GetSightDistance(AlignId, SelectedSurf, Sta1, Sta2, Inc, cmbBxObjHt.SelectedItem.ToString(), RqdSSD, EOs, ObscSurfs, chkBxReport.Checked, chkBxLines.Checked, chkBxProfile.Checked, dir, txtBxSave.Text, txtBxProf.Text, visLyr, obstLyr);
                if (chkBxLines.Checked)
                {
                    // A regen makes the newly drawn lines appear.
                    Acad.Views_Support.Regen();
                }

                // This message is only reached when the run finishes without an exception.
                lblResult.Text = "Process Complete.";
                }
                finally
                {
                // The finally block resets the progress bar and re-enables every control even if
                // the run throws. The exception itself still leaves the handler.
                pBar1.Visible = false;
                pBar1.Value = 0;

                // This re-enables all top-level controls, including ones the designer started
                // disabled. Nested controls such as the direction combo keep their own state.
                foreach (Control ctl in Controls)
                {
                    ctl.Enabled = true;
                }

                // The wait cursor set before the try block is cleared here.
                Cursor.Current = Cursors.Default;
                }

                if (!visSelected)
                {
                    // Deselects the first obstruction entry again if it was not selected when OK
                    // was pressed.
                    lstBxObsc.SetSelected(0, false);
                }
            }

        }

        /// <summary>
        /// Procedures for the help button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHelp_Click(object sender, EventArgs e)
        {
            // Passes the form's help key to the shared help routine.
            Common.GetHelpResources(HelpKey, true, "https://help.example/Content/Default.htm");
        }

        /// <summary>
        /// Procedures for the close button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClick_Close(object sender, EventArgs e)
        {
            // The flag is cleared before closing. FormClosing clears it again, which does no harm.
            IsRunning = false;
            this.Close();
        }

        /// <summary>
        /// Procedures for a button refresh
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClick_Refresh(object sender, EventArgs e)
        {
            // Clears the completion message from any earlier run.
            lblResult.Text = "";

            // sure we need to clear, the drawing changed
            List<string> aliNms = Alignments_Support.GetAlignmentNames(AlignmentType.Centerline);
            // The lists are cleared and rebuilt instead of merged, so alignments removed from the
            // drawing drop out.
            aliNms.Sort();
            // Setting SelectedIndex below raises SelChange_Ali, which resets both station boxes to
            // the new first alignment's full range.
            cmbBxAli.Items.Clear();

            foreach (string aliNm in aliNms)
            {
                cmbBxAli.Items.Add(aliNm);
            }

            if (aliNms.Count > 0)
            {
                // Without any alignment, nothing is selected and AlignId keeps its previous value.
                cmbBxAli.SelectedIndex = 0;
            }

            List<string> surfNms = TinSurfaces_Support.GetSurfaceNames();
            surfNms.Sort();

            // Terrain and obstruction lists are rebuilt from the same sorted names, so they stay
            // in step.
            surfCB.Items.Clear();
            foreach (string surfNm in surfNms)
            {
                surfCB.Items.Add(surfNm);
            }

            if (surfNms.Count > 0)
            {
                surfCB.SelectedIndex = 0;
            }

            lstBxObsc.Items.Clear();
            foreach (string surfNm in surfNms)
            {
                lstBxObsc.Items.Add(surfNm);
            }
            // Obstruction choices made before the refresh are lost.
            lstBxObsc.ClearSelected();

            // The profile name and report path are also cleared, so they must be entered again
            // before OK.
            txtBxProf.Text = "";
            txtBxSave.Text = "";
        }

        /// <summary>
        /// Process the clicking of the x on the page form end action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClick_X(object sender, FormClosingEventArgs e)
        {
            // Runs for every close, including the title-bar X, so the flag cannot stay set after
            // the form goes away.
            IsRunning = false;
        }

        #region save as button click
        /// <summary>
        /// Procedures for the saveas button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClick_SaveAs(object sender, EventArgs e)
        {
            // reset the textbox color
            txtBxSave.BackColor = SystemColors.Window;

            // A cancelled dialog leaves the existing path unchanged.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string fileName = saveFileDialog1.FileName;

                // Setting the text also raises TxtChange_FilePath, which clears any red error
                // color.
                txtBxSave.Text = fileName;
            }


        }
        #endregion

        #region start station button
        /// <summary>
        /// Procedures for the start station button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClick_Sta1(object sender, EventArgs e)
        {
            // Picking needs a known alignment. Without one, the button does nothing.
            if (AlignId != ObjectId.Null)
            {
                // The red error color from an earlier OK is cleared before the pick.
                txtBxSta1.BackColor = SystemColors.Window;

                // hide this dialog
                this.Hide();

                // The form is hidden so the user can pick in the drawing. Element 0 of the result
                // is the raw station and NaN means no station was picked.
                List<double> staOffSet = Alignments_Support.SelectStationOffset("\nSelect Start Station: ", AliNm);
                double staRaw = staOffSet[0];

                // If the pick fails or is cancelled, the previous Sta1 is kept.
                if (!double.IsNaN(staRaw))
                {
                    Sta1 = staRaw;
                }

                // The box is refilled from Sta1 either way, so after a cancelled pick it shows the
                // old station in formatted form.
                OrigSta1 = Alignments_Support.GetStationWithEqAndPrecision(AliNm, Sta1);
                txtBxSta1.Text = OrigSta1;

                // re show the form
                this.Show();
            }
        }
        #endregion

        #region end station button
        /// <summary>
        /// Procedures for the end station button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClick_Sta2(object sender, EventArgs e)
        {
            // End station version of the start picker. It writes Sta2 and the end box.
            if (AlignId != ObjectId.Null)
            {
                txtBxSta2.BackColor = SystemColors.Window;

                // hide this dialog
                this.Hide();

                // Element 0 is the raw station. NaN leaves Sta2 unchanged.
                List<double> staOffSet = Alignments_Support.SelectStationOffset("\nSelect End Station: ", AliNm);
                double staRaw = staOffSet[0];

                if (!double.IsNaN(staRaw))
                {
                    Sta2 = staRaw;
                }

                // Refills the end box from Sta2, whether or not the pick produced a new value.
                OrigSta2 = Alignments_Support.GetStationWithEqAndPrecision(AliNm, Sta2);
                txtBxSta2.Text = OrigSta2;

                // re show the form
                this.Show();
            }
        }
        #endregion

        #region checkbox change events
        /// <summary>
        /// Procedures for changing checkboxes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CkChange_Report(object sender, EventArgs e)
        {
            // reset the text color
            txtBxProf.BackColor = SystemColors.Window;

            // The Save As button and the path box are usable only while a report is requested.
            if (chkBxReport.Checked)
            {
                btnSaveAs.Enabled = true;
                txtBxSave.Enabled = true;
            }
            else
            {
                btnSaveAs.Enabled = false;
                txtBxSave.Enabled = false;
            }
        }

        /// <summary>
        /// Procedures for changing checkboxes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CkChange_Profile(object sender, EventArgs e)
        {

            // reset the text color
            txtBxProf.BackColor = SystemColors.Window;

            // The profile name label and box are enabled only when a profile is requested.
            if (chkBxProfile.Checked)
            {
                lblProNm.Enabled = true;
                txtBxProf.Enabled = true;
            }
            else
            {
                lblProNm.Enabled = false;
                txtBxProf.Enabled = false;
            }

        }
        #endregion

        #region combobox selection events
        /// <summary>
        /// Procedures for changing alignments
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelChange_Ali(object sender, EventArgs e)
        {
            // Runs on every change of the selected alignment, including those set from code in the
            // constructor and Refresh. It resets both stations to the full range of the new
            // alignment.
            AlignId = Alignments_Support.GetAlignmentIdByName(AliNm);

            // Without a match, the ID is null and the station boxes keep their old text.
            if (AlignId != ObjectId.Null)
            {
                // Index 0 is the start raw station and index 1 is the end raw station. Any station
                // the user typed or picked for the previous alignment is replaced.
                List<double> staStartEnd = Alignments_Support.GetAlignStartEndRawStation(AlignId);
                Sta1 = staStartEnd[0];
                Sta2 = staStartEnd[1];
                OrigSta1 = Alignments_Support.GetStationWithEqAndPrecision(AlignId, Sta1);
                OrigSta2 = Alignments_Support.GetStationWithEqAndPrecision(AlignId, Sta2);

                txtBxSta1.Text = OrigSta1;
                txtBxSta2.Text = OrigSta2;
            }
        }
        #endregion

        #region value change events
        /// <summary>
        /// Procedures for when the req sight distance changes - remove the red background
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValChanged_ReqSD(object sender, EventArgs e)
        {
            // Clears the red color set by the OK check once the value is edited.
            upDnRqDist.BackColor = SystemColors.Window;
        }

        #endregion

        #region text change events
        /// <summary>
        /// Procedures for the textbox changing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtChange_FilePath(object sender, EventArgs e)
        {

            // reset the text color
            txtBxSave.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Procedures for the textbox changing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextChanged_ProfNm(object sender, EventArgs e)
        {

            // reset the text color
            txtBxProf.BackColor = SystemColors.Window;
        }
        #endregion

        /// <summary>
        /// Procedures for the reverse button - redo all of the lines now
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClick_Reverse(object sender, EventArgs e)
        {
            // The stations are swapped as text and as raw values together. After the swap, the
            // start station is larger than the end station, and GetSightDistance treats that as
            // travel against the alignment's stationing.
            string staTxt1 = txtBxSta1.Text;
            double sta1 = Sta1;
            string staTxt2 = txtBxSta2.Text;
            double sta2 = Sta2;

            txtBxSta1.Text = staTxt2;
            Sta1 = sta2;
            txtBxSta2.Text = staTxt1;
            Sta2 = sta1;

            // The travel direction label is flipped along with the stations, so the layer names
            // keep matching the direction of travel. With no direction chosen, nothing changes.
            if (cmbBxDir.SelectedIndex != -1)
            {
                // NB and SB swap with each other, as do EB and WB. Any other value is left as it
                // is.
                if (cmbBxDir.SelectedItem.ToString() == "NB")
                {
                    cmbBxDir.SelectedItem = "SB";
                }
                else if (cmbBxDir.SelectedItem.ToString() == "SB")
                {
                    cmbBxDir.SelectedItem = "NB";
                }
                else if (cmbBxDir.SelectedItem.ToString() == "EB")
                {
                    cmbBxDir.SelectedItem = "WB";
                }
                else if (cmbBxDir.SelectedItem.ToString() == "WB")
                {
                    cmbBxDir.SelectedItem = "EB";
                }
            }
        }

        /// <summary>
        /// Procedures for changing the sight lines checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CkChange_SightLines(object sender, EventArgs e)
        {
            // The direction label and combo are enabled only while sight lines are requested,
            // because the direction is used only for layer names.
            if (chkBxLines.Checked)
            {
                lblDir.Enabled = true;
                cmbBxDir.Enabled = true;

            }
            else
            {
                lblDir.Enabled = false;
                cmbBxDir.Enabled = false;
            }
        }

        #region Validate Stations
        /// <summary>
        /// Take the text in the textbox from the user and parse if a valid station or
        /// not, if this is a station, ensure it is within the bounds of the alignment?
        /// </summary>
        /// <param name="staString">the user entered station with or without equations, may not be a valid station</param>
        /// <returns>true is this is a valid station, false otherwise</returns>
        private bool ValidateStation1(string staString)
        {
            // for this one, we do not need the offset yet
            string cleanSta = staString.Replace("+", "");

            // Removing "+" turns station text into a plain number. For example, "12+50" becomes
            // "1250" and parses as 1250.0 under the invariant culture.
            double staDbl = double.NaN;
            // canCvt is false for text that is not a number even after "+" is removed, such as
            // text with letters. The box is then marked red.
            bool canCvt = double.TryParse(cleanSta, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out staDbl);

            // this gets the raw station adjusted for equations.
            double adjRawStation = Alignments_Support.GetRawStation(AlignId, staDbl, "Duplicate Station Selection", "Select raw station for station ", true);

            // the text might be a station
            if (canCvt)
            {
                // this is a station, need to ensure it is within the bounds of the alignment
                List<double> alignStartEnd = Alignments_Support.GetAlignStartEndRawStation(AlignId);

                // The range is compared as min and max, so it works whichever of the two raw end
                // stations is larger. A value inside the range is kept as the new Sta1.
                if (adjRawStation >= Math.Min(alignStartEnd[0], alignStartEnd[1]) && adjRawStation <= Math.Max(alignStartEnd[0], alignStartEnd[1]))
                {
                    Sta1 = adjRawStation;
                    OrigSta1 = staString;
                    return true;
                }
                else
                {
                    // A station beyond the range is clamped. Below the smaller bound, Sta1 becomes
                    // the first returned end. Above the larger bound, it becomes the second. The
                    // text is still accepted.
                    if (adjRawStation < Math.Min(alignStartEnd[0], alignStartEnd[1]))
                    {
                        Sta1 = alignStartEnd[0];
                    }
                    else if (adjRawStation > Math.Max(alignStartEnd[0], alignStartEnd[1]))
                    {
                        Sta1 = alignStartEnd[1];
                    }

                    // OrigSta1 keeps the text exactly as typed, even when Sta1 was clamped to an
                    // alignment end.
                    OrigSta1 = staString;
                    return true;
                }
            }
            else
            {
                // must be just a number?
                return false;
            }
        }

        /// <summary>
        /// Take the text in the textbox from the user and parse if a valid station or
        /// not, if this is a station, ensure it is within the bounds of the alignment?
        /// </summary>
        /// <param name="staString">the user entered station with or without equations, may not be a valid station</param>
        /// <returns>true is this is a valid station, false otherwise</returns>
        private bool ValidateStation2(string staString)
        {
            // for this one, we do not need the offset yet
            string cleanSta = staString.Replace("+", "");

            // Same parsing as the start station, for example "9999+99" becomes 999999.0.
            double staDbl = double.NaN;
            bool canCvt = double.TryParse(cleanSta, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out staDbl);

            // this gets the raw station adjusted for equations.
            double adjRawStation = Alignments_Support.GetRawStation(AlignId, staDbl, "Duplicate Station Selection", "Select raw station for station ", true);

            // the text might be a station
            if (canCvt)
            {
                // this is a station, need to ensure it is within the bounds of the alignment
                List<double> alignStartEnd = Alignments_Support.GetAlignStartEndRawStation(AlignId);

                // A value inside the alignment's raw range becomes Sta2 as given.
                if (adjRawStation >= Math.Min(alignStartEnd[0], alignStartEnd[1]) && adjRawStation <= Math.Max(alignStartEnd[0], alignStartEnd[1]))
                {
                    Sta2 = adjRawStation;
                    OrigSta2 = staString;
                    return true;
                }
                else
                {
                    // Out-of-range values are clamped to the first or second returned end, and the
                    // method still returns true.
                    if (adjRawStation < Math.Min(alignStartEnd[0], alignStartEnd[1]))
                    {
                        Sta2 = alignStartEnd[0];
                    }
                    else if (adjRawStation > Math.Max(alignStartEnd[0], alignStartEnd[1]))
                    {
                        Sta2 = alignStartEnd[1];
                    }

                    // The typed text is kept unchanged in OrigSta2.
                    OrigSta2 = staString;
                    return true;
                }
            }
            else
            {
                // must be just a number?
                return false;
            }
        }

        /// <summary>
        /// Procedures for when there is a station change in 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtChange_Sta1(object sender, EventArgs e)
        {
            // Any edit to the start box clears the red color set by OK.
            txtBxSta1.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Procedures for when there is a station change in 2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtChange_Sta2(object sender, EventArgs e)
        {
            // Any edit to the end box clears the red color set by OK.
            txtBxSta2.BackColor = SystemColors.Window;
        }
        #endregion

        /// <summary>
        /// Compute all of the sight distances for the selected prams
        /// </summary>
        /// <param name="alignId">the alignID</param>
        /// <param name="surfNm">the terrain surface</param>
        /// <param name="startSta">start station</param>
        /// <param name="endSta">end station</param>
        /// <param name="increment">increment along the alignment</param>
        /// <param name="oHt">object height</param>
        /// <param name="reqSD">required sight distance</param>
        /// <param name="eOs">eye/object radial offset</param>
        /// <param name="obscSurfNms">obstruction surfaces</param>
        /// <param name="createReport">bool to write report to a file</param>
        /// <param name="drawLines">bool to draw lines in the drawing</param>
        /// <param name="createProfile">bool to create a profile</param>
        /// <param name="direction">direction in case lines are to be drawn</param>
        /// <param name="filePath">the path to save the report</param>
        /// <param name="profName">the name of the profile</param>
        /// <param name="visLyr">the visible line layer</param>
        /// <param name="obstLyr">the obstructed line layer</param>
        private void GetSightDistance(ObjectId alignId, string surfNm, double startSta, double endSta, int increment, string oHt, int reqSD, double eOs, ListBox.SelectedObjectCollection obscSurfNms, bool createReport, bool drawLines, bool createProfile, string direction, string filePath, string profName, string visLyr, string obstLyr)
        {

            #region let's get this doc and db - we might need it
            // get the doc id
            Document dwgDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            // get the doc database
            Database db = dwgDoc.Database;
            #endregion

            // hold the visibility target offset 
            int objHtInInches = int.Parse(oHt.Split(' ')[0]);



            // Each entry holds two values, the raw station and the sight distance found there. The
            // list is handed to CreateSSDProfile at the end.
            List<double[]> stopSightDistProfData = new List<double[]>();

            // the sight lines to draw in the drawing
            ObjectIdCollection grpEnts = new ObjectIdCollection();

            // the report...
            List<string> sdReport = new List<string>();
            // The report starts with header lines: date, alignment and direction, required
            // distance, offset, eye and object heights, and the surfaces used.
            sdReport.Add("Date: " + DateTime.Now.ToString("MM/dd/yy H:mm:ss"));
            sdReport.Add("Alignment: " + Acad.Doc_Support.GetObjectNameFromId(alignId) + " " + direction);
            sdReport.Add("Required Sight Distance: " + reqSD);
            sdReport.Add("Path offset: " + eOs + "FT");
            sdReport.Add("Eye Height: " + EyeHt + " FT");
            sdReport.Add("Object Height: " + oHt);
            sdReport.Add("Terrain Surface: " + surfNm);

            // One header line is written for each selected obstruction surface.
            foreach (string obsSurf in obscSurfNms)
            {
                sdReport.Add("Obstruction Surface: " + obsSurf);
            }

            // Column header for the CSV rows. Each station then adds one row, and a few of them
            // carry an extra trailing field.
            sdReport.Add("Station" + "," + "Available Sight Distance" + "," + "Conflicting Surface");

            // holds the increments we determine, first station is provided
            bool isReversed = false;
            // A start station larger than the end station means the run goes against the
            // alignment's stationing, as set up by the Reverse button.
            if (startSta > endSta)
            {
                isReversed = true;
            }

            // staList holds the stations to check, in order of travel.
            List<double> staList = new List<double>();
            List<string> surfList = new List<string>();


            // Every selected obstruction surface is tested for blocking, and so is the terrain
            // surface, which is added once if it was not already selected.
            foreach (string surfNmAdd in obscSurfNms)
            {
                surfList.Add(surfNmAdd);
            }

            if (!surfList.Contains(surfNm))
            {
                surfList.Add(surfNm);
            }

            // IDs are looked up once here. Each surface is reopened in the transaction at every
            // distance step.
            ObjectIdCollection surfOnjIds = new ObjectIdCollection();
            foreach (string surfNmName in surfList)
            {
                surfOnjIds.Add(TinSurfaces_Support.GetSurfaceIdByName(surfNmName));
            }


            // The form is modeless, so the document must be locked before the transaction writes
            // lines, groups or a profile.
            using (dwgDoc.LockDocument())
            {
                #region start transaction
                // All drawing changes are committed together at the end. If an exception escapes
                // before the commit, disposing the transaction discards them.
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // open the block table, that's the model space, paper spaces, etc...
                    BlockTable acBlkTbl;
                    // Model space is opened for write here.
                    acBlkTbl = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                    // open the block record for the drawing
                    BlockTableRecord drawingBlock = (BlockTableRecord)tr.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                    // get the TIN surface
                    ObjectId tinSurfaceId = TinSurfaces_Support.GetSurfaceIdByName(surfNm);
                    // The terrain surface supplies the eye and target elevations.
                    TinSurface tinSurface = tr.GetObject(tinSurfaceId, OpenMode.ForRead) as TinSurface;

                    // get the alignment
                    Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                    string aliNm = alignment.Name;

                    // broke this out from DrawObstruction
                    double botSta = Math.Min(startSta, endSta);
                    // botSta and topSta are the ordered bounds, whichever direction the user
                    // chose.
                    double topSta = Math.Max(startSta, endSta);

                    // The lower bound is always the first entry. Interior major stations are added
                    // strictly between the bounds.
                    staList.Add(botSta);
                    // Example: bounds 1000 and 1250 with increment 100. If the set returns 1000,
                    // 1100, 1200 and 1300, only 1100 and 1200 pass the strict test. The end check
                    // then adds 1250, giving 1000, 1100, 1200, 1250.
                    StationCollection staCol = alignment.GetStationSet(StationTypes.Major, Convert.ToDouble(increment));
                    foreach (Station staItem in staCol)
                    {
                        // round the results to ensure a decent max min comparison.
                        double cleanStaItem = Math.Round(staItem.RawStation, 3);
                        // safe for non round raw station typed in dialog
                        if (cleanStaItem > botSta && cleanStaItem < topSta)
                        {
                            staList.Add(cleanStaItem);
                        }
                    }


                    // if we pass the end, add it
                    if (endSta != startSta && Math.Round(topSta, 3) > staList.Last())
                    {
                        staList.Add(topSta);
                    }

                    // reverse for directional processing
                    if (isReversed)
                    {
                        // Negating the offset keeps the eye on the same side relative to the
                        // reversed travel direction. Reversing the list makes the loop run from
                        // the high station down.
                        eOs *= -1;
                        staList.Reverse();
                    }


                    // we only need to create an offset curve once
                    Curve offsetCurve = (Curve)alignment.GetOffsetCurves(eOs)[0];
                    if (isReversed)
                    {
                        // A reversed curve makes distances increase in the direction of travel, so
                        // adding i moves the target ahead of the driver.
                        offsetCurve.ReverseCurve();
                    }

                    // Counts processed stations for the progress bar.
                    int progVal = 1;

                    // loop through each interval station from the first to last.
                    foreach (double staItem in staList)
                    {
                        #region start a point
                        // A new pair is made for each station. It is added to the profile list at
                        // most once, when the station's distance is settled.
                        double[] profData = new double[2]; // this holds the data for the profile
                        string staStr = alignment.GetStationStringWithEquations(staItem);

                        // The result label shows the station being processed.
                        lblResult.Text = staStr;

                        // Example: with 50 stations, the first station sets 2 percent and the
                        // fiftieth sets 100.
                        int pVal = Convert.ToInt32(((double)progVal / (double)staList.Count) * 100.0);
                        pBar1.Value = pVal;

                        // Lets the label, progress bar and cursor repaint during the long run.
                        System.Windows.Forms.Application.DoEvents(); // allow the ui to refresh
                        progVal += 1;

                        double eyeX = double.NaN;
                        double eyeY = double.NaN;
                        // Gets the plan XY of the eye at the signed offset from the alignment.
                        alignment.PointLocation(staItem, eOs, ref eyeX, ref eyeY);

                        Point3d eyePoint2d = new Point3d(eyeX, eyeY, 0.0);

                        // Projecting the eye onto the offset curve gives the point used for the
                        // tangent and for the distance along the curve.
                        Point3d eyeAlignPoint = offsetCurve.GetClosestPointTo(eyePoint2d, false);

                        // a vector tangent to the alignment at the offset
                        Vector3d offsetCurveTan = offsetCurve.GetFirstDerivative(eyeAlignPoint);

                        // the angle of the target object line from the polyline start station to end station.
                        double lineAngle = offsetCurveTan.AngleOnPlane(new Plane());
                        // The angle follows the curve's tangent. A half turn is added on reversed
                        // runs so the sight line angle faces the direction of travel.
                        if (isReversed)
                        {
                            lineAngle += Math.PI;
                        }

                        // create the 3d eye point and 3d object point
                        Point3d eye3dPt;

                        // make a point - this may fail
                        try
                        {
                            // The eye sits EyeHt above the terrain. FindElevationAtXY throws when
                            // the XY is outside the surface, and the catch below handles that.
                            eye3dPt = new Point3d(eyeX, eyeY, tinSurface.FindElevationAtXY(eyeX, eyeY) + EyeHt);
                        }
                        catch // the eye is probably not on the surface
                        {
                            if (createReport)
                            {
                                sdReport.Add(staStr + ",Eye point outside of surface");
                            }
                            // A station whose eye is off the surface gets only a report row, with
                            // no line and no profile point.
                            continue; // next station
                        }

                        #region stop sight processing
                        // a diagnostic variable
                        string visIssue = "";

                        #region start by setting the lrrs to the eye location, it can't be bigger
                        // Before any step succeeds, the last good target is the eye itself, with
                        // length 0.
                        Point3d botLengthPoint = eye3dPt;
                        double lastGoodLength = 0;
                        Point3d lastGoodTarget = eye3dPt;
                        #endregion

                        #region offset to the polyline, we need the polyline transiting on direction for distance calc
                        // The eye's distance along the offset curve. Each target lies this far
                        // plus i along the curve.
                        double currDistOnCurve = offsetCurve.GetDistAtPoint(eyeAlignPoint);
                        #endregion

                        #region loop the required sight distance but start at 1...
                        // The target advances one unit per step up to reqSD. Each step tests every
                        // surface. For example, 500 steps over 100 stations with 3 surfaces means
                        // up to 150,000 intersection calls.
                        for (int i = 1; i <= reqSD; i++)
                        {

                            // lets pluck some curve points for start and end
                            Point3d ptOnCurve1;
                            Point3d ptOnCurve2; // becomes the target object point

                            // it is the equations that will kill the acad process now - what if this is invalid, div stations...
                            try
                            {
                                // GetPointAtDist throws once the distance passes the end of the
                                // offset curve. That ends the search for this station at the last
                                // step that fit.
                                ptOnCurve1 = offsetCurve.GetPointAtDist(currDistOnCurve + i);
                            }
                            catch // if we are beyond the alignment bounds then quit... This will lose the logic to roll stations over
                            {
                                // The last step that fit on the curve, i minus 1, becomes the
                                // distance for this station.
                                lastGoodLength = i - 1;

                                if (createReport)
                                {
                                    sdReport.Add(staStr + "," + (i - 1) + ",Required sight distance outside of alignment range");
                                }

                                if (drawLines)
                                {
                                    // The "*" in the label marks a distance cut short by the curve
                                    // end. The line goes to the last unblocked target and is
                                    // placed on the obstructed layer.
                                    ObjectId[] lineIds = Alignments_Support.DrawSightLine(eye3dPt, lastGoodTarget, (i - 1) + " FT*", obstLyr, lineAngle, 0);
                                    grpEnts.Add(lineIds[0]);
                                    grpEnts.Add(lineIds[1]);
                                }

                                // The profile gets the shortened distance for this station.
                                if (createProfile)
                                {
                                    profData[0] = staItem;
                                    profData[1] = i - 1;
                                    stopSightDistProfData.Add(profData);
                                }

                                // Ends the step loop. The outer loop then moves on to the next
                                // station.
                                break; // processing the forloop now, don't go over the alignment ends please
                            }

                            // move this up so the next line will work after this
                            try
                            {
                                // The target is the object height above the terrain, converted
                                // from inches to feet. For example, "24 in" gives 24 / 12.0 = 2.0.
                                ptOnCurve2 = new Point3d(ptOnCurve1.X, ptOnCurve1.Y, tinSurface.FindElevationAtXY(ptOnCurve1.X, ptOnCurve1.Y) + objHtInInches / 12.0);
                            }
                            catch
                            {
                                // The note stays set for the rest of this station, so later report
                                // rows for it carry the warning.
                                visIssue = ",Surface data missing along path. Results may not be accurate.";

                                // on the last pass, record the data we need
                                if (i == reqSD)
                                {
                                    if (createReport)
                                    {
                                        sdReport.Add(staStr + "," + lastGoodLength + visIssue);
                                    }

                                    if (createProfile)
                                    {
                                        profData[0] = staItem;
                                        profData[1] = lastGoodLength;
                                        stopSightDistProfData.Add(profData);
                                    }

                                    if (drawLines)
                                    {
                                        ObjectId[] lineIds = Alignments_Support.DrawSightLine(eye3dPt, lastGoodTarget, lastGoodLength + " FT*", obstLyr, lineAngle, 0);
                                        grpEnts.Add(lineIds[0]);
                                        grpEnts.Add(lineIds[1]);
                                    }
                                }
                                // Skips to the next step i of this station's loop. lastGoodLength
                                // and lastGoodTarget keep their earlier values.
                                continue; // next station
                            }


                            // if we havesome good info, lets keep going

                            lastGoodLength = i;

                            // Maps each surface name to the point where the eye-to-target ray
                            // meets that surface.
                            Dictionary<string, Point3d> hitPoints = new Dictionary<string, Point3d>();
                            // The ray runs from the eye toward the target. A hit past the target
                            // cannot win the distance test below.
                            Vector3d toTarget = eye3dPt.GetVectorTo(ptOnCurve2);

                            // append the other objects into a dictionary with the [key]surface = [value]intersection/real point        
                            foreach (ObjectId surfId in surfOnjIds)
                            {
                                TinSurface tarSurface = tr.GetObject(surfId, OpenMode.ForRead) as TinSurface;
                                try
                                {
                                    // A surface whose intersection call throws is left out of the
                                    // map.
                                    hitPoints.Add(tarSurface.Name, tarSurface.GetIntersectionPoint(eye3dPt, toTarget));
                                }
                                catch
                                {
                                    // not all surfaces participate
                                }
                            }

                            // test the target against the intended drawing object intersection
                            double dist3dToObj = eye3dPt.DistanceTo(ptOnCurve2);
                            string visObjNm = "";
                            // loop the other surfaces - model objects - and search for a new intersection point
                            foreach (KeyValuePair<string, Point3d> hp in hitPoints)
                            {
                                double dist3dToHp = eye3dPt.DistanceTo(hp.Value);
                                if (dist3dToHp < dist3dToObj)
                                {
                                    dist3dToObj = dist3dToHp;
                                    visObjNm = hp.Key;
                                }
                            }

                            // if the new obj is in fact closer than our surface, it must be the new target
                            // don't forget our terrain surface competes for this...
                            if (dist3dToObj < eye3dPt.DistanceTo(ptOnCurve2))
                            {
                                // Example: if step 180 is blocked, the station records 179.
                                lastGoodLength = i - 1;

                                #region draw the lines - confounded by equations
                                if (drawLines)
                                {
                                    // The line runs to the target of the previous unblocked step.
                                    // When step 1 is blocked, that target is still the eye point
                                    // itself.
                                    ObjectId[] lineIds = Alignments_Support.DrawSightLine(eye3dPt, lastGoodTarget, (i - 1) + " FT", obstLyr, lineAngle, 0);
                                    grpEnts.Add(lineIds[0]);
                                    grpEnts.Add(lineIds[1]);
                                }

                                if (createReport)
                                {
                                    // The report row names the surface that blocked the view.
                                    sdReport.Add(staStr + "," + (i - 1) + "," + visObjNm + "," + visIssue);
                                }

                                // Both branches end this station's step loop. The profile point is
                                // stored only when a profile is requested.
                                if (!createProfile)
                                {
                                    break;  // one for the new target is closer
                                }

                                profData[0] = staItem;
                                // Stores the same shortened distance that was reported.
                                profData[1] = i - 1; // move back over to report validity
                                stopSightDistProfData.Add(profData);

                                break; // same thing a new target is closer
                                #endregion
                            }


                            // if this is the last one in the loop, the eye passes through the required sight point
                            if (i == reqSD)
                            {
                                lastGoodLength = i;
                                if (drawLines)
                                {
                                    // An unblocked line runs to the final target point and goes on
                                    // the visible layer.
                                    ObjectId[] lineIds = Alignments_Support.DrawSightLine(eye3dPt, ptOnCurve2, i + " FT", visLyr, lineAngle, 0);
                                    grpEnts.Add(lineIds[0]);
                                    grpEnts.Add(lineIds[1]);
                                }

                                if (createReport)
                                {
                                    sdReport.Add(staStr + "," + i + visIssue);
                                }

                                if (createProfile)
                                {
                                    profData[0] = staItem;
                                    // Stores the full required distance for this station.
                                    profData[1] = reqSD;
                                    stopSightDistProfData.Add(profData);
                                }


                            }

                            // The current target becomes the end point for any blocked or
                            // cut-short line drawn at a later step.
                            lastGoodTarget = ptOnCurve2;
                            botLengthPoint = lastGoodTarget;
                        }// end for loop increment
                        #endregion
                        #endregion // stop sight distance

                        #endregion
                    } // end foreach

                    // The offset curve was made only for measurement and is never added to the
                    // drawing, so it is disposed here.
                    offsetCurve.Dispose();

                    if (createProfile)
                    {
                        // Profile styles come from the active Civil document.
                        CivilDocument civDoc = CivilApplication.ActiveDocument;

                        // Profile style
                        ObjectId profileStyle = civDoc.Styles.ProfileStyles.Contains("SD Available Sight Distance") ? civDoc.Styles.ProfileStyles["SD Available Sight Distance"] : civDoc.Styles.ProfileStyles[0];
                        // Label set style
                        ObjectId profileLabelSetStyle = civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles.Contains("SightDistance") ? civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles["SightDistance"] : civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles[0];

                        // if the list was not reversed for ssd, reverse it now to create a reversed profile
                        if (isReversed)
                        {
                            // Reversed runs collected points from the high station down. Reversing
                            // restores ascending station order before the profile is built.
                            stopSightDistProfData.Reverse();
                        }

                        // The profile is created inside the open transaction, so it is committed
                        // together with the lines and the group.
                        Alignments_Support.CreateSSDProfile(stopSightDistProfData, alignId, profName, profileStyle, profileLabelSetStyle);
                    }

                    // we might be done - or we might still need this transaction
                    if (grpEnts.Count > 1)
                    {
                        // open the groups dictionary
                        DBDictionary grpDict = tr.GetObject(db.GroupDictionaryId, OpenMode.ForWrite) as DBDictionary;

                        // get a unique name
                        int n = 1;
                        // Example: direction "NB" with "24 in (SSD)" gives "NB_24in(SSD)_"
                        // followed by the start and end station strings joined by "-".
                        string defaultname = direction + "_" + oHt.Replace(" ", "") + "_" + alignment.GetStationStringWithEquations(startSta) + "-" + alignment.GetStationStringWithEquations(endSta);
                        string grpNm = defaultname;
                        // Appends 1, 2 and so on until the name is free, so repeated runs never
                        // reuse an existing group name.
                        while (grpDict.Contains(grpNm))
                        {
                            grpNm = defaultname + n;
                            n++;
                        }

                        // create a group with the intuitive name
                        Group siteLinesGrp = new Group(grpNm, true);

                        // add the group to the dictionary
                        grpDict.SetAt(grpNm, siteLinesGrp);

                        // log the group in the transaction
                        tr.AddNewlyCreatedDBObject(siteLinesGrp, true);

                        // add the lines to the group
                        siteLinesGrp.InsertAt(0, grpEnts);
                    }


                    // The commit keeps the layers' objects, the lines, the group and the profile
                    // together.
                    tr.Commit();
                }
                #endregion
            } // end doc lock

            #region write the report
            // The report is written after the commit and outside the document lock, and only if a
            // report was requested.
            if (createReport)
            {
                // FileMode.Create overwrites an existing file at the path. One line is written for
                // each collected entry.
                using (StreamWriter outFile = new StreamWriter(new FileStream(filePath, FileMode.Create, FileAccess.Write)))
                {
                    foreach (string txtLine in sdReport)
                    {
                        outFile.WriteLine(txtLine);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Disposes the designer component container, which holds the tooltip, then the form
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SSDModelessDialog));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblDist = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblAli = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.chkBxProfile = new System.Windows.Forms.CheckBox();
            this.chkBxReport = new System.Windows.Forms.CheckBox();
            this.chkBxLines = new System.Windows.Forms.CheckBox();
            this.lblDir = new System.Windows.Forms.Label();
            this.btnReverse = new System.Windows.Forms.Button();
            this.lblSta2 = new System.Windows.Forms.Label();
            this.lblSta1 = new System.Windows.Forms.Label();
            this.txtBxSta2 = new System.Windows.Forms.TextBox();
            this.txtBxSta1 = new System.Windows.Forms.TextBox();
            this.btnSta2 = new System.Windows.Forms.Button();
            this.btnSta1 = new System.Windows.Forms.Button();
            this.cmbBxAli = new System.Windows.Forms.ComboBox();
            this.upDnRqDist = new System.Windows.Forms.NumericUpDown();
            this.lstBxObsc = new System.Windows.Forms.ListBox();
            this.surfCB = new System.Windows.Forms.ComboBox();
            this.upDnOs = new System.Windows.Forms.NumericUpDown();
            this.lblInc = new System.Windows.Forms.Label();
            this.upDnInc = new System.Windows.Forms.NumericUpDown();
            this.lblOs = new System.Windows.Forms.Label();
            this.cmbBxObjHt = new System.Windows.Forms.ComboBox();
            this.cmbBxDir = new System.Windows.Forms.ComboBox();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.txtBxSave = new System.Windows.Forms.TextBox();
            this.lblProNm = new System.Windows.Forms.Label();
            this.txtBxProf = new System.Windows.Forms.TextBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.grpBxSurf = new System.Windows.Forms.GroupBox();
            this.grpBxSightLines = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.grpBxOutput = new System.Windows.Forms.GroupBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.pBar1 = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.upDnRqDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDnOs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDnInc)).BeginInit();
            this.grpBxSurf.SuspendLayout();
            this.grpBxSightLines.SuspendLayout();
            this.grpBxOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(100, 644);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnClick_Close);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(9, 644);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnClick_OK);
            // 
            // lblDist
            // 
            this.lblDist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDist.AutoSize = true;
            this.lblDist.Location = new System.Drawing.Point(147, 102);
            this.lblDist.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblDist.Name = "lblDist";
            this.lblDist.Size = new System.Drawing.Size(94, 13);
            this.lblDist.TabIndex = 23;
            this.lblDist.Text = "Sight Distance (ft):";
            this.ToolTip1.SetToolTip(this.lblDist, "The required sight distanace.\r\nSee FDM 11-10-5");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "Terrain Surface:";
            this.ToolTip1.SetToolTip(this.label1, "The terrain surface to check against");
            // 
            // lblAli
            // 
            this.lblAli.AutoSize = true;
            this.lblAli.Location = new System.Drawing.Point(6, 22);
            this.lblAli.Name = "lblAli";
            this.lblAli.Size = new System.Drawing.Size(56, 13);
            this.lblAli.TabIndex = 29;
            this.lblAli.Text = "Alignment:";
            this.ToolTip1.SetToolTip(this.lblAli, "Select a centerline alignment to perfom analysis along.");
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 152);
            this.label7.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 13);
            this.label7.TabIndex = 30;
            this.label7.Text = "Object Height:";
            this.ToolTip1.SetToolTip(this.label7, "Height of object to be seen by driver");
            // 
            // lblResult
            // 
            this.lblResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(12, 614);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(47, 13);
            this.lblResult.TabIndex = 31;
            this.lblResult.Text = "lblResult";
            this.ToolTip1.SetToolTip(this.lblResult, "Pick the decision point (eye location) on the screen.");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 52);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(109, 13);
            this.label4.TabIndex = 35;
            this.label4.Text = "Obstruction Surfaces:";
            this.ToolTip1.SetToolTip(this.label4, "Select obstruction surfaces from the list.");
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.Location = new System.Drawing.Point(247, 606);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(0);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(29, 29);
            this.btnRefresh.TabIndex = 16;
            this.ToolTip1.SetToolTip(this.btnRefresh, "Refreshes the dialog after a drawing change.");
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.BtnClick_Refresh);
            // 
            // chkBxProfile
            // 
            this.chkBxProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkBxProfile.AutoSize = true;
            this.chkBxProfile.Location = new System.Drawing.Point(6, 74);
            this.chkBxProfile.Name = "chkBxProfile";
            this.chkBxProfile.Size = new System.Drawing.Size(89, 17);
            this.chkBxProfile.TabIndex = 13;
            this.chkBxProfile.Text = "Create Profile";
            this.ToolTip1.SetToolTip(this.chkBxProfile, "Create a profile that represents \r\nthe sight distance values");
            this.chkBxProfile.UseVisualStyleBackColor = true;
            this.chkBxProfile.CheckedChanged += new System.EventHandler(this.CkChange_Profile);
            // 
            // chkBxReport
            // 
            this.chkBxReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkBxReport.AutoSize = true;
            this.chkBxReport.Location = new System.Drawing.Point(6, 19);
            this.chkBxReport.Name = "chkBxReport";
            this.chkBxReport.Size = new System.Drawing.Size(92, 17);
            this.chkBxReport.TabIndex = 11;
            this.chkBxReport.Text = "Create Report";
            this.ToolTip1.SetToolTip(this.chkBxReport, "Create a report with the results");
            this.chkBxReport.UseVisualStyleBackColor = true;
            this.chkBxReport.CheckedChanged += new System.EventHandler(this.CkChange_Report);
            // 
            // chkBxLines
            // 
            this.chkBxLines.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkBxLines.AutoSize = true;
            this.chkBxLines.Location = new System.Drawing.Point(5, 129);
            this.chkBxLines.Name = "chkBxLines";
            this.chkBxLines.Size = new System.Drawing.Size(112, 17);
            this.chkBxLines.TabIndex = 15;
            this.chkBxLines.Text = "Create Sight Lines";
            this.ToolTip1.SetToolTip(this.chkBxLines, "Draw the sight lines");
            this.chkBxLines.UseVisualStyleBackColor = true;
            this.chkBxLines.CheckedChanged += new System.EventHandler(this.CkChange_SightLines);
            // 
            // lblDir
            // 
            this.lblDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDir.AutoSize = true;
            this.lblDir.Enabled = false;
            this.lblDir.Location = new System.Drawing.Point(7, 155);
            this.lblDir.Name = "lblDir";
            this.lblDir.Size = new System.Drawing.Size(186, 13);
            this.lblDir.TabIndex = 52;
            this.lblDir.Text = "Travel Direction for Layer Assignment:";
            this.ToolTip1.SetToolTip(this.lblDir, "Travel direction used for sight line layer assignment");
            // 
            // btnReverse
            // 
            this.btnReverse.AutoSize = true;
            this.btnReverse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnReverse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnReverse.Image = ((System.Drawing.Image)(resources.GetObject("btnReverse.Image")));
            this.btnReverse.Location = new System.Drawing.Point(122, 74);
            this.btnReverse.Name = "btnReverse";
            this.btnReverse.Size = new System.Drawing.Size(22, 22);
            this.btnReverse.TabIndex = 50;
            this.ToolTip1.SetToolTip(this.btnReverse, "Reverse start and end stations");
            this.btnReverse.UseVisualStyleBackColor = true;
            this.btnReverse.Click += new System.EventHandler(this.BtnClick_Reverse);
            // 
            // lblSta2
            // 
            this.lblSta2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSta2.AutoSize = true;
            this.lblSta2.Location = new System.Drawing.Point(147, 55);
            this.lblSta2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblSta2.Name = "lblSta2";
            this.lblSta2.Size = new System.Drawing.Size(65, 13);
            this.lblSta2.TabIndex = 45;
            this.lblSta2.Text = "End Station:";
            this.ToolTip1.SetToolTip(this.lblSta2, "Station to begin analysis");
            // 
            // lblSta1
            // 
            this.lblSta1.AutoSize = true;
            this.lblSta1.Location = new System.Drawing.Point(6, 55);
            this.lblSta1.Margin = new System.Windows.Forms.Padding(3);
            this.lblSta1.Name = "lblSta1";
            this.lblSta1.Size = new System.Drawing.Size(68, 13);
            this.lblSta1.TabIndex = 44;
            this.lblSta1.Text = "Start Station:";
            this.ToolTip1.SetToolTip(this.lblSta1, "Station to begin analysis");
            // 
            // txtBxSta2
            // 
            this.txtBxSta2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxSta2.Location = new System.Drawing.Point(150, 74);
            this.txtBxSta2.Name = "txtBxSta2";
            this.txtBxSta2.Size = new System.Drawing.Size(73, 20);
            this.txtBxSta2.TabIndex = 3;
            this.txtBxSta2.Text = "9999+99";
            this.ToolTip1.SetToolTip(this.txtBxSta2, "Station to end analysis");
            this.txtBxSta2.TextChanged += new System.EventHandler(this.TxtChange_Sta2);
            // 
            // txtBxSta1
            // 
            this.txtBxSta1.Location = new System.Drawing.Point(9, 74);
            this.txtBxSta1.Name = "txtBxSta1";
            this.txtBxSta1.Size = new System.Drawing.Size(73, 20);
            this.txtBxSta1.TabIndex = 2;
            this.txtBxSta1.Text = "0+00";
            this.ToolTip1.SetToolTip(this.txtBxSta1, "Station to begin analysis");
            this.txtBxSta1.TextChanged += new System.EventHandler(this.TxtChange_Sta1);
            // 
            // btnSta2
            // 
            this.btnSta2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSta2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSta2.Image = global::DalnoLio.Properties.Resources.stationpicker16;
            this.btnSta2.Location = new System.Drawing.Point(229, 72);
            this.btnSta2.Name = "btnSta2";
            this.btnSta2.Size = new System.Drawing.Size(24, 24);
            this.btnSta2.TabIndex = 40;
            this.ToolTip1.SetToolTip(this.btnSta2, "Select end station from drawing");
            this.btnSta2.UseVisualStyleBackColor = true;
            this.btnSta2.Click += new System.EventHandler(this.BtnClick_Sta2);
            // 
            // btnSta1
            // 
            this.btnSta1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSta1.Image = global::DalnoLio.Properties.Resources.stationpicker16;
            this.btnSta1.Location = new System.Drawing.Point(88, 72);
            this.btnSta1.Name = "btnSta1";
            this.btnSta1.Size = new System.Drawing.Size(24, 24);
            this.btnSta1.TabIndex = 37;
            this.ToolTip1.SetToolTip(this.btnSta1, "Select start station from drawing");
            this.btnSta1.UseVisualStyleBackColor = true;
            this.btnSta1.Click += new System.EventHandler(this.BtnClick_Sta1);
            // 
            // cmbBxAli
            // 
            this.cmbBxAli.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxAli.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxAli.FormattingEnabled = true;
            this.cmbBxAli.Location = new System.Drawing.Point(68, 19);
            this.cmbBxAli.Name = "cmbBxAli";
            this.cmbBxAli.Size = new System.Drawing.Size(190, 21);
            this.cmbBxAli.TabIndex = 1;
            this.ToolTip1.SetToolTip(this.cmbBxAli, "Select a centerline alignment to perfom analysis along.");
            this.cmbBxAli.SelectedIndexChanged += new System.EventHandler(this.SelChange_Ali);
            // 
            // upDnRqDist
            // 
            this.upDnRqDist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.upDnRqDist.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.upDnRqDist.Location = new System.Drawing.Point(150, 121);
            this.upDnRqDist.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.upDnRqDist.Name = "upDnRqDist";
            this.upDnRqDist.Size = new System.Drawing.Size(108, 20);
            this.upDnRqDist.TabIndex = 5;
            this.ToolTip1.SetToolTip(this.upDnRqDist, "The required sight distanace.\r\nSee FDM 11-10-5");
            this.upDnRqDist.ValueChanged += new System.EventHandler(this.ValChanged_ReqSD);
            // 
            // lstBxObsc
            // 
            this.lstBxObsc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxObsc.FormattingEnabled = true;
            this.lstBxObsc.HorizontalScrollbar = true;
            this.lstBxObsc.Location = new System.Drawing.Point(9, 71);
            this.lstBxObsc.Name = "lstBxObsc";
            this.lstBxObsc.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxObsc.Size = new System.Drawing.Size(249, 108);
            this.lstBxObsc.Sorted = true;
            this.lstBxObsc.TabIndex = 9;
            this.ToolTip1.SetToolTip(this.lstBxObsc, "Select obstruction surfaces from the list");
            // 
            // surfCB
            // 
            this.surfCB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.surfCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.surfCB.FormattingEnabled = true;
            this.surfCB.Location = new System.Drawing.Point(95, 22);
            this.surfCB.Name = "surfCB";
            this.surfCB.Size = new System.Drawing.Size(163, 21);
            this.surfCB.TabIndex = 8;
            this.ToolTip1.SetToolTip(this.surfCB, "The terrain surface to check against");
            // 
            // upDnOs
            // 
            this.upDnOs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.upDnOs.DecimalPlaces = 1;
            this.upDnOs.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.upDnOs.Location = new System.Drawing.Point(150, 171);
            this.upDnOs.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.upDnOs.Name = "upDnOs";
            this.upDnOs.Size = new System.Drawing.Size(108, 20);
            this.upDnOs.TabIndex = 7;
            this.ToolTip1.SetToolTip(this.upDnOs, "Offset distance the driver eye and object are located\r\nfrom the alignment. Positi" +
        "ve values are \r\nalways to the right of the travel direction.\r\n");
            this.upDnOs.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // lblInc
            // 
            this.lblInc.AutoSize = true;
            this.lblInc.Location = new System.Drawing.Point(6, 102);
            this.lblInc.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblInc.Name = "lblInc";
            this.lblInc.Size = new System.Drawing.Size(106, 13);
            this.lblInc.TabIndex = 47;
            this.lblInc.Text = "Check Increment (ft):";
            this.ToolTip1.SetToolTip(this.lblInc, "The interval along the alignment to");
            // 
            // upDnInc
            // 
            this.upDnInc.Location = new System.Drawing.Point(9, 121);
            this.upDnInc.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.upDnInc.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDnInc.Name = "upDnInc";
            this.upDnInc.Size = new System.Drawing.Size(108, 20);
            this.upDnInc.TabIndex = 4;
            this.ToolTip1.SetToolTip(this.upDnInc, "The interval along the alignment to\r\nperform the analysis.");
            this.upDnInc.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // lblOs
            // 
            this.lblOs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOs.AutoSize = true;
            this.lblOs.Location = new System.Drawing.Point(147, 152);
            this.lblOs.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblOs.Name = "lblOs";
            this.lblOs.Size = new System.Drawing.Size(110, 13);
            this.lblOs.TabIndex = 38;
            this.lblOs.Text = "Eye/Object Offset (ft):";
            this.ToolTip1.SetToolTip(this.lblOs, "Offset distance the driver eye and object are located\r\nfrom the alignment. Positi" +
        "ve values are \r\nalways to the right of the travel direction.");
            // 
            // cmbBxObjHt
            // 
            this.cmbBxObjHt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxObjHt.FormattingEnabled = true;
            this.cmbBxObjHt.Items.AddRange(new object[] {
            "24 in (SSD)",
            "24 in (DSD)",
            "42 in (PSD)"});
            this.cmbBxObjHt.Location = new System.Drawing.Point(9, 171);
            this.cmbBxObjHt.Name = "cmbBxObjHt";
            this.cmbBxObjHt.Size = new System.Drawing.Size(108, 21);
            this.cmbBxObjHt.TabIndex = 6;
            this.ToolTip1.SetToolTip(this.cmbBxObjHt, "Height of object to be seen by driver");
            // 
            // cmbBxDir
            // 
            this.cmbBxDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbBxDir.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxDir.Enabled = false;
            this.cmbBxDir.FormattingEnabled = true;
            this.cmbBxDir.Items.AddRange(new object[] {
            "NB",
            "SB",
            "EB",
            "WB"});
            this.cmbBxDir.Location = new System.Drawing.Point(208, 152);
            this.cmbBxDir.Name = "cmbBxDir";
            this.cmbBxDir.Size = new System.Drawing.Size(50, 21);
            this.cmbBxDir.TabIndex = 10;
            this.ToolTip1.SetToolTip(this.cmbBxDir, "Travel direction used for sight line layer assignment");
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveAs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSaveAs.Enabled = false;
            this.btnSaveAs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSaveAs.Image = global::DalnoLio.Properties.Resources.Find16;
            this.btnSaveAs.Location = new System.Drawing.Point(24, 39);
            this.btnSaveAs.Margin = new System.Windows.Forms.Padding(0);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(24, 24);
            this.btnSaveAs.TabIndex = 50;
            this.ToolTip1.SetToolTip(this.btnSaveAs, "Select the location and name of the report");
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.BtnClick_SaveAs);
            // 
            // txtBxSave
            // 
            this.txtBxSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxSave.Enabled = false;
            this.txtBxSave.Location = new System.Drawing.Point(51, 42);
            this.txtBxSave.Name = "txtBxSave";
            this.txtBxSave.Size = new System.Drawing.Size(207, 20);
            this.txtBxSave.TabIndex = 12;
            this.ToolTip1.SetToolTip(this.txtBxSave, "Enter the name and location of the report");
            this.txtBxSave.TextChanged += new System.EventHandler(this.TxtChange_FilePath);
            // 
            // lblProNm
            // 
            this.lblProNm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblProNm.AutoSize = true;
            this.lblProNm.Enabled = false;
            this.lblProNm.Location = new System.Drawing.Point(7, 100);
            this.lblProNm.Name = "lblProNm";
            this.lblProNm.Size = new System.Drawing.Size(38, 13);
            this.lblProNm.TabIndex = 46;
            this.lblProNm.Text = "Name:";
            this.ToolTip1.SetToolTip(this.lblProNm, "Name of the profile to create");
            // 
            // txtBxProf
            // 
            this.txtBxProf.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxProf.Enabled = false;
            this.txtBxProf.Location = new System.Drawing.Point(51, 97);
            this.txtBxProf.Name = "txtBxProf";
            this.txtBxProf.Size = new System.Drawing.Size(207, 20);
            this.txtBxProf.TabIndex = 14;
            this.ToolTip1.SetToolTip(this.txtBxProf, "Name of the profile to create");
            this.txtBxProf.TextChanged += new System.EventHandler(this.TextChanged_ProfNm);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(191, 644);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 19;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // grpBxSurf
            // 
            this.grpBxSurf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxSurf.Controls.Add(this.label4);
            this.grpBxSurf.Controls.Add(this.lstBxObsc);
            this.grpBxSurf.Controls.Add(this.surfCB);
            this.grpBxSurf.Controls.Add(this.label1);
            this.grpBxSurf.Location = new System.Drawing.Point(12, 223);
            this.grpBxSurf.Name = "grpBxSurf";
            this.grpBxSurf.Size = new System.Drawing.Size(264, 188);
            this.grpBxSurf.TabIndex = 29;
            this.grpBxSurf.TabStop = false;
            this.grpBxSurf.Text = "Surfaces";
            // 
            // grpBxSightLines
            // 
            this.grpBxSightLines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxSightLines.Controls.Add(this.btnReverse);
            this.grpBxSightLines.Controls.Add(this.button1);
            this.grpBxSightLines.Controls.Add(this.upDnOs);
            this.grpBxSightLines.Controls.Add(this.lblInc);
            this.grpBxSightLines.Controls.Add(this.upDnInc);
            this.grpBxSightLines.Controls.Add(this.lblSta2);
            this.grpBxSightLines.Controls.Add(this.lblSta1);
            this.grpBxSightLines.Controls.Add(this.txtBxSta2);
            this.grpBxSightLines.Controls.Add(this.txtBxSta1);
            this.grpBxSightLines.Controls.Add(this.btnSta2);
            this.grpBxSightLines.Controls.Add(this.lblOs);
            this.grpBxSightLines.Controls.Add(this.btnSta1);
            this.grpBxSightLines.Controls.Add(this.cmbBxAli);
            this.grpBxSightLines.Controls.Add(this.cmbBxObjHt);
            this.grpBxSightLines.Controls.Add(this.label7);
            this.grpBxSightLines.Controls.Add(this.lblAli);
            this.grpBxSightLines.Controls.Add(this.upDnRqDist);
            this.grpBxSightLines.Controls.Add(this.lblDist);
            this.grpBxSightLines.Location = new System.Drawing.Point(12, 12);
            this.grpBxSightLines.Name = "grpBxSightLines";
            this.grpBxSightLines.Size = new System.Drawing.Size(264, 205);
            this.grpBxSightLines.TabIndex = 30;
            this.grpBxSightLines.TabStop = false;
            this.grpBxSightLines.Text = "Sight Lines";
            // 
            // button1
            // 
            this.button1.AutoSize = true;
            this.button1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button1.Location = new System.Drawing.Point(122, 72);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(6, 6);
            this.button1.TabIndex = 49;
            this.button1.UseVisualStyleBackColor = true;
            // 
            // grpBxOutput
            // 
            this.grpBxOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxOutput.Controls.Add(this.cmbBxDir);
            this.grpBxOutput.Controls.Add(this.lblDir);
            this.grpBxOutput.Controls.Add(this.chkBxLines);
            this.grpBxOutput.Controls.Add(this.btnSaveAs);
            this.grpBxOutput.Controls.Add(this.txtBxSave);
            this.grpBxOutput.Controls.Add(this.chkBxReport);
            this.grpBxOutput.Controls.Add(this.lblProNm);
            this.grpBxOutput.Controls.Add(this.txtBxProf);
            this.grpBxOutput.Controls.Add(this.chkBxProfile);
            this.grpBxOutput.Location = new System.Drawing.Point(12, 417);
            this.grpBxOutput.Name = "grpBxOutput";
            this.grpBxOutput.Size = new System.Drawing.Size(264, 186);
            this.grpBxOutput.TabIndex = 34;
            this.grpBxOutput.TabStop = false;
            this.grpBxOutput.Text = "Output";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "txt";
            this.saveFileDialog1.Filter = "CSV files|*.csv";
            this.saveFileDialog1.Title = "Save File As...";
            // 
            // pBar1
            // 
            this.pBar1.Location = new System.Drawing.Point(71, 609);
            this.pBar1.Name = "pBar1";
            this.pBar1.Size = new System.Drawing.Size(173, 23);
            this.pBar1.Step = 1;
            this.pBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pBar1.TabIndex = 35;
            // 
            // SSDModelessDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 686);
            this.Controls.Add(this.pBar1);
            this.Controls.Add(this.grpBxOutput);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.grpBxSightLines);
            this.Controls.Add(this.grpBxSurf);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(300, 725);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 725);
            this.Name = "SSDModelessDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sight Distance";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BtnClick_X);
            ((System.ComponentModel.ISupportInitialize)(this.upDnRqDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDnOs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDnInc)).EndInit();
            this.grpBxSurf.ResumeLayout(false);
            this.grpBxSurf.PerformLayout();
            this.grpBxSightLines.ResumeLayout(false);
            this.grpBxSightLines.PerformLayout();
            this.grpBxOutput.ResumeLayout(false);
            this.grpBxOutput.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Container for the non-visual components. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Label lblDist;
        /// <summary>
        /// Required distance in whole units, from 0 to 2000 in steps of 5. OK rejects values below
        /// 1.
        /// </summary>
        private System.Windows.Forms.NumericUpDown upDnRqDist;
        private System.Windows.Forms.GroupBox grpBxSurf;
        private System.Windows.Forms.ComboBox surfCB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpBxSightLines;
        /// <summary>
        /// The object height entries hold inches first and an alias in parentheses. The layer
        /// names, the target height and the group name are all parsed from this format.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbBxObjHt;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblAli;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Multi-select, sorted list of obstruction surfaces. Every selected name is tested against
        /// the sight ray.
        /// </summary>
        private System.Windows.Forms.ListBox lstBxObsc;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.ComboBox cmbBxAli;
        private System.Windows.Forms.Label lblInc;
        /// <summary>
        /// Station increment, from 1 to 1000 with a default of 20. It is passed to GetStationSet to
        /// choose the stations to check.
        /// </summary>
        private System.Windows.Forms.NumericUpDown upDnInc;
        private System.Windows.Forms.Label lblSta2;
        private System.Windows.Forms.Label lblSta1;
        private System.Windows.Forms.TextBox txtBxSta2;
        private System.Windows.Forms.TextBox txtBxSta1;
        private System.Windows.Forms.Button btnSta2;
        private System.Windows.Forms.Label lblOs;
        private System.Windows.Forms.Button btnSta1;
        /// <summary>
        /// Eye and object offset from the alignment. It allows negative values and one decimal
        /// place, with a default of 6. The offset is negated on reversed runs.
        /// </summary>
        private System.Windows.Forms.NumericUpDown upDnOs;
        private System.Windows.Forms.GroupBox grpBxOutput;
        private System.Windows.Forms.TextBox txtBxSave;
        /// <summary>
        /// Turning this on enables the Save As button and path box through CkChange_Report.
        /// </summary>
        private System.Windows.Forms.CheckBox chkBxReport;
        private System.Windows.Forms.Label lblProNm;
        private System.Windows.Forms.TextBox txtBxProf;
        private System.Windows.Forms.CheckBox chkBxProfile;
        private System.Windows.Forms.CheckBox chkBxLines;
        private System.Windows.Forms.Button btnSaveAs;
        /// <summary>
        /// The save dialog filters for .csv files and opens in the drawing's folder.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// The direction entries are NB, SB, EB and WB. The Reverse button swaps them in pairs.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbBxDir;
        private System.Windows.Forms.Label lblDir;
        /// <summary>
        /// Shown only while a run is in progress. Its value is the percentage of stations
        /// processed.
        /// </summary>
        private System.Windows.Forms.ProgressBar pBar1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnReverse;
    }
}
