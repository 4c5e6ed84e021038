/*
 * Collects the settings for a report of stations, offsets and elevations along an alignment, then
 * hands them to Reports_Support.ReportSOE. The constructor fills the surface and alignment lists
 * from the drawing and sets the station range to the first alignment's full length. Picker buttons
 * hide the form while the user selects alignments, stations, sample lines or entities in the
 * drawing. Picks are kept as ObjectIds and raw stations in private properties, while
 * OrigSta1/OrigSta2 hold the station text last written by code. BtnOK_Click validates every input,
 * marks bad fields red, builds the offset list and runs the report with the form left open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using DalnoLio.Acad;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;

namespace DalnoLio.Civil3D
{
    internal class ReportSOEModalDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Station text last written by code for the start box. BtnOK_Click compares the box
        /// against it, so only a typed-in change is converted back into a raw station.
        /// </summary>
        private string OrigSta1;
        private string OrigSta2;
        /// <summary>
        /// Read live from the list box each time, so the surfaces passed to the report are whatever
        /// is highlighted when Create Report is pressed.
        /// </summary>
        private ListBox.SelectedObjectCollection SelectedSurfs { get { return lstBxSurfs.SelectedItems; } }
        private string AliNm { get { return (string)alignmentsCB.SelectedItem; } }
        /// <summary>
        /// Whole number from 1 to 1000 (default 100), as limited by the control set up in
        /// InitializeComponent.
        /// </summary>
        private int StaInc { get { return Convert.ToInt32(staInc.Value); } }
        /// <summary>
        /// The four precision values range from 0 to 3 and default to 2, per their NumericUpDown
        /// limits.
        /// </summary>
        private int CoordPrec { get { return Convert.ToInt32(numCoordPrec.Value); } }
        private int StaPrec { get { return Convert.ToInt32(numStaPrec.Value); } }
        private int ElevPrec { get { return Convert.ToInt32(numElevPrec.Value); } }
        private int OsPrec { get { return Convert.ToInt32(numOsPrec.Value); } }

        /// <summary>
        /// Parallel lists: index i of SelEntIds, SelEntNms and lstBxEnts.Items all describe the
        /// same picked entity, and every add or remove touches all three.
        /// </summary>
        private List<ObjectId> SelEntIds { get; set; }
        private List<string> SelEntNms { get; set; }
        private ObjectId AlignId { get; set; }
        /// <summary>
        /// Raw (unequated) stations that go to the report. They are set from the alignment ends,
        /// the station pickers or, on OK, from edited station text.
        /// </summary>
        private double Sta1 { get; set; }
        private double Sta2 { get; set; }
        /// <summary>
        /// Start and end sample lines. BtnClick_SelSampleLineStart assigns both and requires them
        /// to share a sample line group.
        /// </summary>
        private ObjectId Sl1Id { get; set; }
        private ObjectId Sl2Id { get; set; }
        private string HelpKey { get; set; }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolTip ToolTip1;
        private Button btnSaveAs;
        private TextBox txtBxFilePath;
        private SaveFileDialog saveFileDialog1;
        private GroupBox groupBox1;
        private NumericUpDown numCoordPrec;
        private NumericUpDown numStaPrec;
        private Label lblCoordPrec;
        private Label lblStaPrec;
        private GroupBox groupBox2;
        private ListBox lstBxSurfs;
        private Button btnDeselect;
        private Button btnSelect;
        private Button btnHelp;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private ComboBox alignmentsCB;
        private CheckBox chkSampleLines;
        private Label lblStaInc;
        private NumericUpDown staInc;
        private Label lblSta2;
        private Label lblSta1;
        private TextBox txtBxStationEnd;
        private TextBox txtBxStationStart;
        private Button btnSta2;
        private Button btnSta1;
        private CheckBox chkBxIncNE;
        private NumericUpDown numOsPrec;
        private Label LblOsPrec;
        private NumericUpDown numElevPrec;
        private Label lblElevPrec;
        private Button btnSelAli;
        private Label lblEndSLNm;
        private Label lblStartSLNm;
        private Label lblEndSampleLine;
        private Label lblStartSampleLine;
        private Button btnStartSampleLine;
        private GroupBox groupBox5;
        private Button btnRmvEnts;
        private Button btnSelEnts;
        private CheckBox chkBxEnts;
        private Label lblOsRngInc;
        private Label lblOsRngStop;
        private Label lblOsRngStart;
        private TextBox txtBxOsRngInc;
        private TextBox txtBxOsRngStop;
        private TextBox txtBxOsRngStart;
        private TextBox txtBxOsVals;
        private ListBox lstBxEnts;
        private CheckBox chkOsRng;
        private CheckBox chkOsVals;
        private Label label15;

        /// <summary>
        /// The help key is stored for BtnHelp_Click. If the drawing has no alignments, the combo
        /// stays empty and AliNm stays null, which BtnOK_Click then refuses.
        /// </summary>
        public ReportSOEModalDialog(string helpKey)
        {
            InitializeComponent();
            HelpKey = helpKey;
            btnCancel.DialogResult = DialogResult.Cancel;
            // Surface names are sorted before being added, so list order is alphabetical rather
            // than drawing order.
            List<string> surfs = TinSurfaces_Support.GetSurfaceNames();
            surfs.Sort();
            foreach (string surfNm in surfs)
            {
                lstBxSurfs.Items.Add(surfNm);
            }
            List<string> alis = Alignments_Support.GetAlignmentNames(false);
            alis.Sort();
            foreach (string aliNm in alis)
            {
                alignmentsCB.Items.Add(aliNm);
            }
            if (alis.Count > 0)
            {
                // SelectedIndexChanged is wired to SelChg_Ali in InitializeComponent, so this
                // assignment also runs that handler before the lines below set the same range.
                alignmentsCB.SelectedIndex = 0;
                AlignId = Alignments_Support.GetAlignmentIdByName(AliNm);
                List<double> stations = Alignments_Support.GetAlignStartEndRawStation(AlignId);
                Sta1 = stations[0];
                Sta2 = stations[1];
                OrigSta1 = Alignments_Support.GetStationWithEqAndPrecision(AlignId, Sta1, 2, false);
                OrigSta2 = Alignments_Support.GetStationWithEqAndPrecision(AlignId, Sta2, 2, false);
                txtBxStationStart.Text = OrigSta1;
                txtBxStationEnd.Text = OrigSta2;
            }

            // Clears the designer placeholder text until sample lines are actually picked.
            lblStartSLNm.Text = "";
            lblEndSLNm.Text = "";

            // Created here rather than at declaration, so the entity pickers always append to
            // empty lists for a new dialog.
            SelEntIds = new List<ObjectId>();
            SelEntNms = new List<string>();

            saveFileDialog1.InitialDirectory = Doc_Support.CurrentDirectory();
        }

        protected void SelAllBtn_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < lstBxSurfs.Items.Count; i++)
            {
                lstBxSurfs.SetSelected(i, true);
            }
        }

        protected void DeSelAllBtn_Click(object sender, System.EventArgs e)
        {
            lstBxSurfs.ClearSelected();
        }

        /// <summary>
        /// Lets the user choose the .xlsx file the report is saved to
        /// </summary>
        private void SaveAsButton_Click(object sender, EventArgs e)
        {
            // Resets any red error colour left by a failed OK before the new path is chosen. The
            // dialog filter limits the pick to .xlsx.
            txtBxFilePath.BackColor = SystemColors.Window;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string fileName = saveFileDialog1.FileName;
                txtBxFilePath.Text = fileName;
            }
        }

        private void BtnClick_SelAli(object sender, System.EventArgs e)
        {
            // The form is hidden so the user can select in the drawing, and shown again once the
            // selection returns.
            this.Hide();
            ObjectId newId = DalnoLio.Acad.Doc_Support.SelectObject("\nSelect Alignment: ", "\nNot an Alignment ", new List<string>() { "Alignment" }, true, true, true);
            // A null id means nothing was selected, so the current alignment stays. Otherwise
            // setting SelectedIndex triggers SelChg_Ali, which reloads AlignId and resets the
            // range to the alignment's ends.
            if (newId != ObjectId.Null)
            {
                AlignId = newId;
                alignmentsCB.SelectedIndex = alignmentsCB.FindStringExact(Doc_Support.GetObjectNameFromId(AlignId));
            }
            this.Show();
        }


        private void BtnClick_SelStaStart(object sender, System.EventArgs e)
        {
            // Without a selected alignment there is nothing to measure along, so the button does
            // nothing.
            if (AliNm != null)
            {
                txtBxStationStart.BackColor = SystemColors.Window;
                this.Hide();
                // Element 0 of the returned values is the picked station. NaN means no pick, and
                // the previous Sta1 is kept.
                double sta = Alignments_Support.SelectStationOffset("\nSelect Start Station: ", AliNm)[0];
                if (!Double.IsNaN(sta))
                {
                    Sta1 = sta;
                }
                // Runs even when the pick was cancelled, so the box and OrigSta1 are rewritten
                // from Sta1 and any typed edit in the box is replaced.
                OrigSta1 = Alignments_Support.GetStationWithEqAndPrecision(AliNm, Sta1, 2, false);
                txtBxStationStart.Text = OrigSta1;
                this.Show();
            }
        }

        private void BtnClick_SelStaEnd(object sender, System.EventArgs e)
        {
            if (AliNm != null)
            {
                txtBxStationEnd.BackColor = SystemColors.Window;
                this.Hide();
                double sta = Alignments_Support.SelectStationOffset("\nSelect End Station: ", AliNm)[0];
                if (!Double.IsNaN(sta))
                {
                    Sta2 = sta;
                }
                // As with the start station, a cancelled pick still rewrites the end box from the
                // previous Sta2.
                OrigSta2 = Alignments_Support.GetStationWithEqAndPrecision(AliNm, Sta2, 2, false);
                txtBxStationEnd.Text = OrigSta2;
                this.Show();
            }
        }

        /// <summary>
        /// Lets the user pick a start and an end Sample Line from the same Sample Line Group
        /// </summary>
        private void BtnClick_SelSampleLineStart(object sender, System.EventArgs e)
        {
            this.Hide();
            ObjectId startSlId = ObjectId.Null;
            // Cancelling the first pick restores the form and changes nothing.
            startSlId = Doc_Support.SelectObject("\nSelect start Sample Line: ", "\nNot a Sample Line", new List<string>() { "SampleLine" }, true, true, true);
            if (startSlId == ObjectId.Null)
            {
                this.Show();
                return;
            }
            string slAliNm = SampleLines_Support.GetSampleLineAlignmentName(startSlId);
            Sl1Id = startSlId;
            ObjectId startGroupId = SampleLines_Support.GetSampleLineGroupIdFromSampleLine(Sl1Id);
            ObjectId endGroupId = ObjectId.Null;
            ObjectId endSlId = ObjectId.Null;
            // Repeats the end pick until it comes from the start line's group, with an alert after
            // each mismatch. Cancelling returns without assigning Sl2Id.
            while (endGroupId != startGroupId)
            {
                endSlId = Doc_Support.SelectObject("\nSelect end Sample Line: ", "\nNot a Sample Line", new List<string>() { "SampleLine" }, true, true, true);
                if (endSlId == ObjectId.Null)
                {
                    this.Show();
                    return;
                }
                endGroupId = SampleLines_Support.GetSampleLineGroupIdFromSampleLine(endSlId);
                if (endGroupId != startGroupId)
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("The end Sample Line must be in the same Sample Line Group as the start Sample Line.");
                }
            }
            Sl2Id = endSlId;
            // The combo is switched on only long enough to select the sample lines' alignment. The
            // selection change runs SelChg_Ali, so AlignId follows the sample lines.
            alignmentsCB.Enabled = true;
            alignmentsCB.SelectedItem = slAliNm;
            alignmentsCB.Enabled = false;
            // Shows each sample line's name followed by its station, formatted to two decimals
            // against the alignment.
            lblStartSLNm.Text = Doc_Support.GetObjectNameFromId(Sl1Id) + "  " + Alignments_Support.GetStationWithEqAndPrecision(slAliNm, SampleLines_Support.GetSampleLineRawStation(Sl1Id), 2, false);
            lblEndSLNm.Text = Doc_Support.GetObjectNameFromId(Sl2Id) + "  " + Alignments_Support.GetStationWithEqAndPrecision(slAliNm, SampleLines_Support.GetSampleLineRawStation(Sl2Id), 2, false);
            this.Show();
        }

        /// <summary>
        /// Sample-line mode and station-range mode are mutually exclusive. Each branch enables one
        /// set of controls and disables the other, including the alignment combo and increment.
        /// </summary>
        private void ChkChg_SampleLines(object sender, System.EventArgs e)
        {
            if (chkSampleLines.Checked)
            {
                lblStartSampleLine.Enabled = true;
                lblEndSampleLine.Enabled = true;
                btnStartSampleLine.Enabled = true;
                lblStartSLNm.Enabled = true;
                lblEndSLNm.Enabled = true;
                lblSta1.Enabled = false;
                lblSta2.Enabled = false;
                txtBxStationStart.Enabled = false;
                txtBxStationEnd.Enabled = false;
                btnSta1.Enabled = false;
                btnSta2.Enabled = false;
                btnSelAli.Enabled = false;
                alignmentsCB.Enabled = false;
                lblStaInc.Enabled = false;
                staInc.Enabled = false;
            }
            else
            {
                lblStartSampleLine.Enabled = false;
                lblEndSampleLine.Enabled = false;
                btnStartSampleLine.Enabled = false;
                lblStartSLNm.Enabled = false;
                lblEndSLNm.Enabled = false;
                lblSta1.Enabled = true;
                lblSta2.Enabled = true;
                txtBxStationStart.Enabled = true;
                txtBxStationEnd.Enabled = true;
                btnSta1.Enabled = true;
                btnSta2.Enabled = true;
                btnSelAli.Enabled = true;
                alignmentsCB.Enabled = true;
                lblStaInc.Enabled = true;
                staInc.Enabled = true;
            }
        }

        private void ChkChg_OsVals(object sender, System.EventArgs e)
        {
            // Clears any red error mark whenever the option is toggled, so a stale error does not
            // stay on a box that may now be disabled.
            txtBxOsVals.BackColor = SystemColors.Window;
            txtBxOsVals.Enabled = chkOsVals.Checked;
        }

        private void ChkChg_OsRng(object sender, System.EventArgs e)
        {
            txtBxOsRngStop.BackColor = SystemColors.Window;
            txtBxOsRngStart.BackColor = SystemColors.Window;
            txtBxOsRngInc.BackColor = SystemColors.Window;
            bool useRange = chkOsRng.Checked;
            txtBxOsRngStart.Enabled = useRange;
            txtBxOsRngStop.Enabled = useRange;
            txtBxOsRngInc.Enabled = useRange;
            lblOsRngStart.Enabled = useRange;
            lblOsRngStop.Enabled = useRange;
            lblOsRngInc.Enabled = useRange;
        }

        /// <summary>
        /// The entity list keeps its contents when unchecked. BtnOK_Click ignores them unless the
        /// box is checked.
        /// </summary>
        private void ChkChg_Ents(object sender, System.EventArgs e)
        {
            lstBxEnts.BackColor = SystemColors.Window;
            bool useEnts = chkBxEnts.Checked;
            lstBxEnts.Enabled = useEnts;
            btnSelEnts.Enabled = useEnts;
            btnRmvEnts.Enabled = useEnts;
        }

        private void LstBxClick_Surfs(object sender, System.EventArgs e)
        {
            lstBxSurfs.BackColor = SystemColors.Window;
        }

        private void BtnClick_SelEnts(object sender, System.EventArgs e)
        {
            this.Hide();
            lstBxEnts.ClearSelected();
            lstBxEnts.BackColor = SystemColors.Window;
            // The filter accepts alignments, lightweight and old-style polylines, and feature
            // lines. New picks are appended, so picking again adds to the list rather than
            // replacing it.
            foreach (ObjectId id in Doc_Support.SelectObjects("\nSelect Alignments, Feature Lines, or Polylines: ", "AECC_ALIGNMENT,LWPOLYLINE,POLYLINE,AECC_FEATURE_LINE", false))
            {
                SelEntIds.Add(id);
                // Builds a label from the DXF class name, e.g. AECC_FEATURE_LINE gives "(feature
                // line) " plus the object's name, and LWPOLYLINE gives "(lwpolyline) ".
                string displayNm = "(" + id.ObjectClass.DxfName.Replace("AECC_", "").Replace("_", " ").ToLower() + ") " + Doc_Support.GetObjectNameFromId(id);
                lstBxEnts.Items.Add(displayNm);
                SelEntNms.Add(displayNm);
            }
            this.Show();
        }

        private void BtnClick_RmvEnts(object sender, System.EventArgs e)
        {
            ListBox.SelectedObjectCollection selItems = lstBxEnts.SelectedItems;
            // Walks the selection from the end because removing list box items changes the
            // selected collection. Each name is looked up in SelEntNms so the same index is
            // removed from all three parallel lists.
            for (int i = selItems.Count - 1; i >= 0; i--)
            {
                int idx = SelEntNms.IndexOf(selItems[i].ToString());
                SelEntIds.RemoveAt(idx);
                SelEntNms.RemoveAt(idx);
                lstBxEnts.Items.RemoveAt(idx);
            }
        }

        /// <summary>
        /// Every check runs before returning, so all bad fields turn red together. The red is
        /// cleared when the user clicks the field or toggles its option.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            if (AliNm == null)
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("The drawing does not contain any alignments.");
                return;
            }
            // At least one offset source must be on: typed values, a range, or picked entities.
            if (!chkBxEnts.Checked && !chkOsRng.Checked && !chkOsVals.Checked)
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Must select at least one offset option.");
                return;
            }

            bool hasError = false;
            double startSta = double.NaN;
            double endSta = double.NaN;
            // In sample-line mode the station boxes are disabled and not parsed. Sl1Id/Sl2Id
            // define the range instead.
            if (!chkSampleLines.Checked)
            {
                try
                {
                    // Removing the plus sign turns station text into a plain number, e.g.
                    // "12+34.50" becomes "1234.50", which parses to 1234.5.
                    startSta = Convert.ToDouble(txtBxStationStart.Text.Replace("+", ""));
                }
                catch
                {
                    txtBxStationStart.BackColor = Color.Red;
                    hasError = true;
                }
                try
                {
                    endSta = Convert.ToDouble(txtBxStationEnd.Text.Replace("+", ""));
                }
                catch
                {
                    txtBxStationEnd.BackColor = Color.Red;
                    hasError = true;
                }
            }

            if (SelectedSurfs.Count == 0)
            {
                lstBxSurfs.BackColor = Color.Red;
                hasError = true;
            }

            List<double> offsets = new List<double>();
            if (chkOsVals.Checked)
            {
                if (txtBxOsVals.Text.Length == 0)
                {
                    txtBxOsVals.BackColor = Color.Red;
                    hasError = true;
                }
                try
                {
                    // Spaces are removed and empty pieces dropped, so "5, -5,,10" yields 5, -5 and
                    // 10. A piece that fails to parse marks the box red.
                    foreach (string osVal in txtBxOsVals.Text.Replace(" ", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        offsets.Add(double.Parse(osVal));
                    }
                }
                catch
                {
                    txtBxOsVals.BackColor = Color.Red;
                    hasError = true;
                }
            }

            // Also fails on an empty path, since an empty string does not end with .xlsx.
            if (!txtBxFilePath.Text.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
            {
                txtBxFilePath.BackColor = Color.Red;
                hasError = true;
            }

            if (chkOsRng.Checked)
            {
                double rngStart;
                if (!double.TryParse(txtBxOsRngStart.Text, out rngStart))
                {
                    txtBxOsRngStart.BackColor = Color.Red;
                    hasError = true;
                }
                double rngStop;
                if (!double.TryParse(txtBxOsRngStop.Text, out rngStop))
                {
                    txtBxOsRngStop.BackColor = Color.Red;
                    hasError = true;
                }
                double rngInc;
                // A zero or negative increment is rejected here, and the loop below also tests
                // rngInc > 0, so a bad increment cannot loop forever.
                if (!double.TryParse(txtBxOsRngInc.Text, out rngInc) || rngInc <= 0)
                {
                    txtBxOsRngInc.BackColor = Color.Red;
                    hasError = true;
                }
                if (rngStart > rngStop)
                {
                    txtBxOsRngStop.BackColor = Color.Red;
                    txtBxOsRngStart.BackColor = Color.Red;
                    hasError = true;
                }
                try
                {
                    // Adds start, then each step while still below stop, then stop itself. Start
                    // 0, stop 10, increment 3 gives 0, 3, 6, 9, 10, while stop 9 gives 0, 3, 6, 9
                    // with 9 added once.
                    double os = rngStart;
                    while (rngInc > 0 && os < rngStop)
                    {
                        offsets.Add(os);
                        os += rngInc;
                    }
                    // Range offsets are appended after any typed values, so the list keeps that
                    // order.
                    offsets.Add(rngStop);
                }
                catch
                {
                    hasError = true;
                }
            }

            if (chkBxEnts.Checked && lstBxEnts.Items.Count == 0)
            {
                lstBxEnts.BackColor = Color.Red;
                hasError = true;
            }

            if (hasError)
            {
                return;
            }

            // Only edited station text is converted. If the box still shows OrigSta1, the raw Sta1
            // from the picker or alignment is used unchanged.
            if (!chkSampleLines.Checked)
            {
                if (OrigSta1 != txtBxStationStart.Text)
                {
                    // The parsed number goes to GetRawStation along with captions for a
                    // duplicate-station choice. NaN means it could not be placed on the alignment,
                    // and the report is not run.
                    Sta1 = Alignments_Support.GetRawStation(AlignId, startSta, "Duplicate Station Selection", "Select raw station for station " + txtBxStationStart.Text, false, false);
                    if (double.IsNaN(Sta1))
                    {
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Start station is out of the alignment range.");
                        return;
                    }
                    // Recording the accepted text stops the next OK from converting the same
                    // station again.
                    OrigSta1 = txtBxStationStart.Text;
                }
                if (OrigSta2 != txtBxStationEnd.Text)
                {
                    Sta2 = Alignments_Support.GetRawStation(AlignId, endSta, "Duplicate Station Selection", "Select raw station for station " + txtBxStationEnd.Text, false, false);
                    if (double.IsNaN(Sta2))
                    {
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("End station is out of the alignment range.");
                        return;
                    }
                    OrigSta2 = txtBxStationEnd.Text;
                }
            }

            // OK is disabled and the wait cursor shown while the report runs. The form is not
            // closed afterwards, so another report can be made with changed settings.
            UseWaitCursor = true;
            btnOK.Enabled = false;

            // StaInc is passed even in sample-line mode, where its control is disabled. The last
            // three arguments tell the report whether to use Sl1Id/Sl2Id instead of the station
            // range.
            Reports_Support.ReportSOE(
                txtBxFilePath.Text,
                AlignId,
                Sta1,
                Sta2,
                StaInc,
                SelectedSurfs,
                offsets,
                chkBxEnts.Checked,
                SelEntIds,
                CoordPrec,
                ElevPrec,
                StaPrec,
                OsPrec,
                chkBxIncNE.Checked,
                chkSampleLines.Checked,
                Sl1Id,
                Sl2Id);

            UseWaitCursor = false;
            btnOK.Enabled = true;
        }

        private void BtnHelp_Click(object sender, EventArgs e)
        {
            // Opens help for the key given to the constructor.
            Common.GetHelpResources(HelpKey, true, "https://helpdesk.example/Content/Default.htm");
        }

        /// <summary>
        /// Runs on every change of alignment, by the user, by code or by the pickers. The range is
        /// reset to the alignment's full start and end stations, discarding earlier station edits.
        /// </summary>
        private void SelChg_Ali(object sender, System.EventArgs e)
        {
            AlignId = Alignments_Support.GetAlignmentIdByName(AliNm);
            // The list holds the start raw station at index 0 and the end at index 1.
            List<double> stations = Alignments_Support.GetAlignStartEndRawStation(AlignId);
            Sta1 = stations[0];
            Sta2 = stations[1];
            OrigSta1 = Alignments_Support.GetStationWithEqAndPrecision(AlignId, Sta1, 2, false);
            OrigSta2 = Alignments_Support.GetStationWithEqAndPrecision(AlignId, Sta2, 2, false);
            txtBxStationStart.Text = OrigSta1;
            txtBxStationEnd.Text = OrigSta2;
        }

        /// <summary>
        /// Clicking a red box clears its error colour so the user can see it is being corrected.
        /// </summary>
        private void TxtBxOsVals_Click(object sender, System.EventArgs e)
        {
            txtBxOsVals.BackColor = SystemColors.Window;
        }

        private void TxtBxRngStart_Click(object sender, System.EventArgs e)
        {
            txtBxOsRngStart.BackColor = SystemColors.Window;
        }

        private void TxtBxRngStop_Click(object sender, System.EventArgs e)
        {
            txtBxOsRngStop.BackColor = SystemColors.Window;
        }

        private void TxtBxRngInc_Click(object sender, System.EventArgs e)
        {
            txtBxOsRngInc.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Releases the designer component container, which owns the tooltip, before the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls, sets their limits and defaults, and wires the handlers. OK is the
        /// AcceptButton, so Enter runs BtnOK_Click, and the Close button is the CancelButton. The
        /// sample-line, offset and entity controls start disabled until their check boxes turn them
        /// on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblStaPrec = new System.Windows.Forms.Label();
            this.lblCoordPrec = new System.Windows.Forms.Label();
            this.lblElevPrec = new System.Windows.Forms.Label();
            this.LblOsPrec = new System.Windows.Forms.Label();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.txtBxFilePath = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkBxIncNE = new System.Windows.Forms.CheckBox();
            this.numOsPrec = new System.Windows.Forms.NumericUpDown();
            this.numElevPrec = new System.Windows.Forms.NumericUpDown();
            this.numCoordPrec = new System.Windows.Forms.NumericUpDown();
            this.numStaPrec = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lstBxSurfs = new System.Windows.Forms.ListBox();
            this.btnDeselect = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnSelAli = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblEndSLNm = new System.Windows.Forms.Label();
            this.lblStartSLNm = new System.Windows.Forms.Label();
            this.lblEndSampleLine = new System.Windows.Forms.Label();
            this.lblStartSampleLine = new System.Windows.Forms.Label();
            this.btnStartSampleLine = new System.Windows.Forms.Button();
            this.chkSampleLines = new System.Windows.Forms.CheckBox();
            this.lblStaInc = new System.Windows.Forms.Label();
            this.staInc = new System.Windows.Forms.NumericUpDown();
            this.lblSta2 = new System.Windows.Forms.Label();
            this.lblSta1 = new System.Windows.Forms.Label();
            this.txtBxStationEnd = new System.Windows.Forms.TextBox();
            this.txtBxStationStart = new System.Windows.Forms.TextBox();
            this.btnSta2 = new System.Windows.Forms.Button();
            this.btnSta1 = new System.Windows.Forms.Button();
            this.alignmentsCB = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.btnRmvEnts = new System.Windows.Forms.Button();
            this.btnSelEnts = new System.Windows.Forms.Button();
            this.chkBxEnts = new System.Windows.Forms.CheckBox();
            this.lblOsRngInc = new System.Windows.Forms.Label();
            this.lblOsRngStop = new System.Windows.Forms.Label();
            this.lblOsRngStart = new System.Windows.Forms.Label();
            this.txtBxOsRngInc = new System.Windows.Forms.TextBox();
            this.txtBxOsRngStop = new System.Windows.Forms.TextBox();
            this.txtBxOsRngStart = new System.Windows.Forms.TextBox();
            this.txtBxOsVals = new System.Windows.Forms.TextBox();
            this.lstBxEnts = new System.Windows.Forms.ListBox();
            this.chkOsRng = new System.Windows.Forms.CheckBox();
            this.chkOsVals = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOsPrec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numElevPrec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCoordPrec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStaPrec)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staInc)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(280, 535);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(189, 535);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // lblStaPrec
            // 
            this.lblStaPrec.AutoSize = true;
            this.lblStaPrec.Location = new System.Drawing.Point(171, 19);
            this.lblStaPrec.Name = "lblStaPrec";
            this.lblStaPrec.Size = new System.Drawing.Size(89, 13);
            this.lblStaPrec.TabIndex = 10;
            this.lblStaPrec.Text = "Station Precision:";
            this.ToolTip1.SetToolTip(this.lblStaPrec, "Number of places right of the decimal");
            // 
            // lblCoordPrec
            // 
            this.lblCoordPrec.AutoSize = true;
            this.lblCoordPrec.Location = new System.Drawing.Point(6, 17);
            this.lblCoordPrec.Name = "lblCoordPrec";
            this.lblCoordPrec.Size = new System.Drawing.Size(107, 13);
            this.lblCoordPrec.TabIndex = 11;
            this.lblCoordPrec.Text = "Coordinate Precision:";
            this.ToolTip1.SetToolTip(this.lblCoordPrec, "Number of places right of the decimal");
            // 
            // lblElevPrec
            // 
            this.lblElevPrec.AutoSize = true;
            this.lblElevPrec.Location = new System.Drawing.Point(13, 43);
            this.lblElevPrec.Name = "lblElevPrec";
            this.lblElevPrec.Size = new System.Drawing.Size(100, 13);
            this.lblElevPrec.TabIndex = 14;
            this.lblElevPrec.Text = "Elevation Precision:";
            this.ToolTip1.SetToolTip(this.lblElevPrec, "Number of places right of the decimal");
            // 
            // LblOsPrec
            // 
            this.LblOsPrec.AutoSize = true;
            this.LblOsPrec.Location = new System.Drawing.Point(176, 43);
            this.LblOsPrec.Name = "LblOsPrec";
            this.LblOsPrec.Size = new System.Drawing.Size(84, 13);
            this.LblOsPrec.TabIndex = 16;
            this.LblOsPrec.Text = "Offset Precision:";
            this.ToolTip1.SetToolTip(this.LblOsPrec, "Number of places right of the decimal");
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveAs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSaveAs.Image = global::DalnoLio.Properties.Resources.Find16;
            this.btnSaveAs.Location = new System.Drawing.Point(9, 493);
            this.btnSaveAs.Margin = new System.Windows.Forms.Padding(0);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(24, 24);
            this.btnSaveAs.TabIndex = 8;
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // txtBxFilePath
            // 
            this.txtBxFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxFilePath.Location = new System.Drawing.Point(36, 496);
            this.txtBxFilePath.Name = "txtBxFilePath";
            this.txtBxFilePath.Size = new System.Drawing.Size(420, 20);
            this.txtBxFilePath.TabIndex = 9;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xlsx";
            this.saveFileDialog1.Filter = "Excel Files|*.xlsx";
            this.saveFileDialog1.Title = "Save File As...";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.chkBxIncNE);
            this.groupBox1.Controls.Add(this.numOsPrec);
            this.groupBox1.Controls.Add(this.LblOsPrec);
            this.groupBox1.Controls.Add(this.numElevPrec);
            this.groupBox1.Controls.Add(this.lblElevPrec);
            this.groupBox1.Controls.Add(this.numCoordPrec);
            this.groupBox1.Controls.Add(this.numStaPrec);
            this.groupBox1.Controls.Add(this.lblCoordPrec);
            this.groupBox1.Controls.Add(this.lblStaPrec);
            this.groupBox1.Location = new System.Drawing.Point(9, 403);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(445, 72);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Settings";
            // 
            // chkBxIncNE
            // 
            this.chkBxIncNE.AutoSize = true;
            this.chkBxIncNE.Location = new System.Drawing.Point(328, 23);
            this.chkBxIncNE.Name = "chkBxIncNE";
            this.chkBxIncNE.Size = new System.Drawing.Size(106, 30);
            this.chkBxIncNE.TabIndex = 18;
            this.chkBxIncNE.Text = "Include\r\nNorthing/Easting";
            this.chkBxIncNE.UseVisualStyleBackColor = true;
            // 
            // numOsPrec
            // 
            this.numOsPrec.Location = new System.Drawing.Point(266, 41);
            this.numOsPrec.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numOsPrec.Name = "numOsPrec";
            this.numOsPrec.Size = new System.Drawing.Size(46, 20);
            this.numOsPrec.TabIndex = 17;
            this.numOsPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numOsPrec.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // numElevPrec
            // 
            this.numElevPrec.Location = new System.Drawing.Point(119, 41);
            this.numElevPrec.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numElevPrec.Name = "numElevPrec";
            this.numElevPrec.Size = new System.Drawing.Size(46, 20);
            this.numElevPrec.TabIndex = 15;
            this.numElevPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numElevPrec.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // numCoordPrec
            // 
            this.numCoordPrec.Location = new System.Drawing.Point(119, 15);
            this.numCoordPrec.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numCoordPrec.Name = "numCoordPrec";
            this.numCoordPrec.Size = new System.Drawing.Size(46, 20);
            this.numCoordPrec.TabIndex = 13;
            this.numCoordPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numCoordPrec.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // numStaPrec
            // 
            this.numStaPrec.Location = new System.Drawing.Point(266, 15);
            this.numStaPrec.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numStaPrec.Name = "numStaPrec";
            this.numStaPrec.Size = new System.Drawing.Size(46, 20);
            this.numStaPrec.TabIndex = 12;
            this.numStaPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numStaPrec.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lstBxSurfs);
            this.groupBox2.Controls.Add(this.btnDeselect);
            this.groupBox2.Controls.Add(this.btnSelect);
            this.groupBox2.Location = new System.Drawing.Point(290, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(166, 230);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Surfaces";
            // 
            // lstBxSurfs
            // 
            this.lstBxSurfs.FormattingEnabled = true;
            this.lstBxSurfs.HorizontalScrollbar = true;
            this.lstBxSurfs.Location = new System.Drawing.Point(6, 19);
            this.lstBxSurfs.Name = "lstBxSurfs";
            this.lstBxSurfs.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxSurfs.Size = new System.Drawing.Size(154, 173);
            this.lstBxSurfs.TabIndex = 6;
            this.lstBxSurfs.Click += new System.EventHandler(this.LstBxClick_Surfs);
            this.lstBxSurfs.SelectedIndexChanged += new System.EventHandler(this.LstBxClick_Surfs);
            // 
            // btnDeselect
            // 
            this.btnDeselect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeselect.Location = new System.Drawing.Point(85, 201);
            this.btnDeselect.Name = "btnDeselect";
            this.btnDeselect.Size = new System.Drawing.Size(75, 23);
            this.btnDeselect.TabIndex = 5;
            this.btnDeselect.Text = "Deselect All";
            this.btnDeselect.UseVisualStyleBackColor = true;
            this.btnDeselect.Click += new System.EventHandler(this.DeSelAllBtn_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(6, 201);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 4;
            this.btnSelect.Text = "Select All";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.SelAllBtn_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(371, 535);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnSelAli);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.alignmentsCB);
            this.groupBox3.Location = new System.Drawing.Point(9, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(275, 230);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Alignment";
            // 
            // btnSelAli
            // 
            this.btnSelAli.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelAli.Image = global::DalnoLio.Properties.Resources.Pick;
            this.btnSelAli.Location = new System.Drawing.Point(240, 16);
            this.btnSelAli.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelAli.Name = "btnSelAli";
            this.btnSelAli.Size = new System.Drawing.Size(24, 24);
            this.btnSelAli.TabIndex = 39;
            this.btnSelAli.UseVisualStyleBackColor = true;
            this.btnSelAli.Click += new System.EventHandler(this.BtnClick_SelAli);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox4.Controls.Add(this.lblEndSLNm);
            this.groupBox4.Controls.Add(this.lblStartSLNm);
            this.groupBox4.Controls.Add(this.lblEndSampleLine);
            this.groupBox4.Controls.Add(this.lblStartSampleLine);
            this.groupBox4.Controls.Add(this.btnStartSampleLine);
            this.groupBox4.Controls.Add(this.chkSampleLines);
            this.groupBox4.Controls.Add(this.lblStaInc);
            this.groupBox4.Controls.Add(this.staInc);
            this.groupBox4.Controls.Add(this.lblSta2);
            this.groupBox4.Controls.Add(this.lblSta1);
            this.groupBox4.Controls.Add(this.txtBxStationEnd);
            this.groupBox4.Controls.Add(this.txtBxStationStart);
            this.groupBox4.Controls.Add(this.btnSta2);
            this.groupBox4.Controls.Add(this.btnSta1);
            this.groupBox4.Location = new System.Drawing.Point(6, 45);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(263, 176);
            this.groupBox4.TabIndex = 15;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Station Range";
            // 
            // lblEndSLNm
            // 
            this.lblEndSLNm.AutoSize = true;
            this.lblEndSLNm.Enabled = false;
            this.lblEndSLNm.Location = new System.Drawing.Point(110, 153);
            this.lblEndSLNm.Margin = new System.Windows.Forms.Padding(3);
            this.lblEndSLNm.Name = "lblEndSLNm";
            this.lblEndSLNm.Size = new System.Drawing.Size(117, 13);
            this.lblEndSLNm.TabIndex = 43;
            this.lblEndSLNm.Text = "<Sample Line 2 Name>";
            // 
            // lblStartSLNm
            // 
            this.lblStartSLNm.AutoSize = true;
            this.lblStartSLNm.Enabled = false;
            this.lblStartSLNm.Location = new System.Drawing.Point(110, 133);
            this.lblStartSLNm.Margin = new System.Windows.Forms.Padding(3);
            this.lblStartSLNm.Name = "lblStartSLNm";
            this.lblStartSLNm.Size = new System.Drawing.Size(114, 13);
            this.lblStartSLNm.TabIndex = 42;
            this.lblStartSLNm.Text = "<Sample Line1 Name>";
            // 
            // lblEndSampleLine
            // 
            this.lblEndSampleLine.AutoSize = true;
            this.lblEndSampleLine.Enabled = false;
            this.lblEndSampleLine.Location = new System.Drawing.Point(18, 153);
            this.lblEndSampleLine.Name = "lblEndSampleLine";
            this.lblEndSampleLine.Size = new System.Drawing.Size(90, 13);
            this.lblEndSampleLine.TabIndex = 41;
            this.lblEndSampleLine.Text = "End Sample Line:";
            // 
            // lblStartSampleLine
            // 
            this.lblStartSampleLine.AutoSize = true;
            this.lblStartSampleLine.Enabled = false;
            this.lblStartSampleLine.Location = new System.Drawing.Point(15, 133);
            this.lblStartSampleLine.Name = "lblStartSampleLine";
            this.lblStartSampleLine.Size = new System.Drawing.Size(93, 13);
            this.lblStartSampleLine.TabIndex = 40;
            this.lblStartSampleLine.Text = "Start Sample Line:";
            // 
            // btnStartSampleLine
            // 
            this.btnStartSampleLine.Enabled = false;
            this.btnStartSampleLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStartSampleLine.Image = global::DalnoLio.Properties.Resources.Pick;
            this.btnStartSampleLine.Location = new System.Drawing.Point(123, 99);
            this.btnStartSampleLine.Margin = new System.Windows.Forms.Padding(0);
            this.btnStartSampleLine.Name = "btnStartSampleLine";
            this.btnStartSampleLine.Size = new System.Drawing.Size(24, 24);
            this.btnStartSampleLine.TabIndex = 38;
            this.btnStartSampleLine.UseVisualStyleBackColor = true;
            this.btnStartSampleLine.Click += new System.EventHandler(this.BtnClick_SelSampleLineStart);
            // 
            // chkSampleLines
            // 
            this.chkSampleLines.AutoSize = true;
            this.chkSampleLines.Location = new System.Drawing.Point(9, 106);
            this.chkSampleLines.Name = "chkSampleLines";
            this.chkSampleLines.Size = new System.Drawing.Size(111, 17);
            this.chkSampleLines.TabIndex = 37;
            this.chkSampleLines.Text = "Use Sample Lines";
            this.chkSampleLines.UseVisualStyleBackColor = true;
            this.chkSampleLines.CheckedChanged += new System.EventHandler(this.ChkChg_SampleLines);
            // 
            // lblStaInc
            // 
            this.lblStaInc.AutoSize = true;
            this.lblStaInc.Location = new System.Drawing.Point(38, 74);
            this.lblStaInc.Name = "lblStaInc";
            this.lblStaInc.Size = new System.Drawing.Size(93, 13);
            this.lblStaInc.TabIndex = 36;
            this.lblStaInc.Text = "Station Increment:";
            // 
            // staInc
            // 
            this.staInc.Location = new System.Drawing.Point(137, 72);
            this.staInc.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.staInc.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.staInc.Name = "staInc";
            this.staInc.Size = new System.Drawing.Size(53, 20);
            this.staInc.TabIndex = 35;
            this.staInc.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // lblSta2
            // 
            this.lblSta2.AutoSize = true;
            this.lblSta2.Location = new System.Drawing.Point(131, 19);
            this.lblSta2.Name = "lblSta2";
            this.lblSta2.Size = new System.Drawing.Size(65, 13);
            this.lblSta2.TabIndex = 34;
            this.lblSta2.Text = "End Station:";
            // 
            // lblSta1
            // 
            this.lblSta1.AutoSize = true;
            this.lblSta1.Location = new System.Drawing.Point(6, 19);
            this.lblSta1.Margin = new System.Windows.Forms.Padding(3);
            this.lblSta1.Name = "lblSta1";
            this.lblSta1.Size = new System.Drawing.Size(68, 13);
            this.lblSta1.TabIndex = 33;
            this.lblSta1.Text = "Start Station:";
            // 
            // txtBxStationEnd
            // 
            this.txtBxStationEnd.Location = new System.Drawing.Point(134, 38);
            this.txtBxStationEnd.Name = "txtBxStationEnd";
            this.txtBxStationEnd.Size = new System.Drawing.Size(73, 20);
            this.txtBxStationEnd.TabIndex = 32;
            this.txtBxStationEnd.Text = "9999+99";
            this.txtBxStationEnd.Click += new System.EventHandler(this.LstBxClick_Surfs);
            // 
            // txtBxStationStart
            // 
            this.txtBxStationStart.Location = new System.Drawing.Point(9, 38);
            this.txtBxStationStart.Name = "txtBxStationStart";
            this.txtBxStationStart.Size = new System.Drawing.Size(73, 20);
            this.txtBxStationStart.TabIndex = 31;
            this.txtBxStationStart.Text = "0+00";
            this.txtBxStationStart.Click += new System.EventHandler(this.LstBxClick_Surfs);
            // 
            // btnSta2
            // 
            this.btnSta2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSta2.Image = global::DalnoLio.Properties.Resources.stationpicker16;
            this.btnSta2.Location = new System.Drawing.Point(213, 35);
            this.btnSta2.Name = "btnSta2";
            this.btnSta2.Size = new System.Drawing.Size(24, 24);
            this.btnSta2.TabIndex = 30;
            this.btnSta2.UseVisualStyleBackColor = true;
            this.btnSta2.Click += new System.EventHandler(this.BtnClick_SelStaEnd);
            // 
            // btnSta1
            // 
            this.btnSta1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSta1.Image = global::DalnoLio.Properties.Resources.stationpicker16;
            this.btnSta1.Location = new System.Drawing.Point(88, 35);
            this.btnSta1.Name = "btnSta1";
            this.btnSta1.Size = new System.Drawing.Size(24, 24);
            this.btnSta1.TabIndex = 29;
            this.btnSta1.UseVisualStyleBackColor = true;
            this.btnSta1.Click += new System.EventHandler(this.BtnClick_SelStaStart);
            // 
            // alignmentsCB
            // 
            this.alignmentsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.alignmentsCB.FormattingEnabled = true;
            this.alignmentsCB.Location = new System.Drawing.Point(6, 18);
            this.alignmentsCB.Name = "alignmentsCB";
            this.alignmentsCB.Size = new System.Drawing.Size(231, 21);
            this.alignmentsCB.TabIndex = 14;
            this.alignmentsCB.SelectedIndexChanged += new System.EventHandler(this.SelChg_Ali);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label15);
            this.groupBox5.Controls.Add(this.btnRmvEnts);
            this.groupBox5.Controls.Add(this.btnSelEnts);
            this.groupBox5.Controls.Add(this.chkBxEnts);
            this.groupBox5.Controls.Add(this.lblOsRngInc);
            this.groupBox5.Controls.Add(this.lblOsRngStop);
            this.groupBox5.Controls.Add(this.lblOsRngStart);
            this.groupBox5.Controls.Add(this.txtBxOsRngInc);
            this.groupBox5.Controls.Add(this.txtBxOsRngStop);
            this.groupBox5.Controls.Add(this.txtBxOsRngStart);
            this.groupBox5.Controls.Add(this.txtBxOsVals);
            this.groupBox5.Controls.Add(this.lstBxEnts);
            this.groupBox5.Controls.Add(this.chkOsRng);
            this.groupBox5.Controls.Add(this.chkOsVals);
            this.groupBox5.Location = new System.Drawing.Point(9, 248);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(446, 149);
            this.groupBox5.TabIndex = 14;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Offsets";
            // 
            // label15
            // 
            this.label15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label15.Location = new System.Drawing.Point(208, 19);
            this.label15.Margin = new System.Windows.Forms.Padding(3);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(3, 119);
            this.label15.TabIndex = 42;
            this.label15.Text = "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n";
            // 
            // btnRmvEnts
            // 
            this.btnRmvEnts.Enabled = false;
            this.btnRmvEnts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRmvEnts.Image = global::DalnoLio.Properties.Resources.X16;
            this.btnRmvEnts.Location = new System.Drawing.Point(260, 68);
            this.btnRmvEnts.Margin = new System.Windows.Forms.Padding(0);
            this.btnRmvEnts.Name = "btnRmvEnts";
            this.btnRmvEnts.Size = new System.Drawing.Size(24, 24);
            this.btnRmvEnts.TabIndex = 41;
            this.btnRmvEnts.UseVisualStyleBackColor = true;
            this.btnRmvEnts.Click += new System.EventHandler(this.BtnClick_RmvEnts);
            // 
            // btnSelEnts
            // 
            this.btnSelEnts.Enabled = false;
            this.btnSelEnts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelEnts.Image = global::DalnoLio.Properties.Resources.Pick;
            this.btnSelEnts.Location = new System.Drawing.Point(260, 39);
            this.btnSelEnts.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelEnts.Name = "btnSelEnts";
            this.btnSelEnts.Size = new System.Drawing.Size(24, 24);
            this.btnSelEnts.TabIndex = 40;
            this.btnSelEnts.UseVisualStyleBackColor = true;
            this.btnSelEnts.Click += new System.EventHandler(this.BtnClick_SelEnts);
            // 
            // chkBxEnts
            // 
            this.chkBxEnts.AutoSize = true;
            this.chkBxEnts.Location = new System.Drawing.Point(219, 19);
            this.chkBxEnts.Name = "chkBxEnts";
            this.chkBxEnts.Size = new System.Drawing.Size(66, 17);
            this.chkBxEnts.TabIndex = 39;
            this.chkBxEnts.Text = "Entities: ";
            this.chkBxEnts.UseVisualStyleBackColor = true;
            this.chkBxEnts.CheckedChanged += new System.EventHandler(this.ChkChg_Ents);
            // 
            // lblOsRngInc
            // 
            this.lblOsRngInc.AutoSize = true;
            this.lblOsRngInc.Enabled = false;
            this.lblOsRngInc.Location = new System.Drawing.Point(83, 120);
            this.lblOsRngInc.Margin = new System.Windows.Forms.Padding(3);
            this.lblOsRngInc.Name = "lblOsRngInc";
            this.lblOsRngInc.Size = new System.Drawing.Size(57, 13);
            this.lblOsRngInc.TabIndex = 38;
            this.lblOsRngInc.Text = "Increment:";
            // 
            // lblOsRngStop
            // 
            this.lblOsRngStop.AutoSize = true;
            this.lblOsRngStop.Enabled = false;
            this.lblOsRngStop.Location = new System.Drawing.Point(105, 94);
            this.lblOsRngStop.Margin = new System.Windows.Forms.Padding(3);
            this.lblOsRngStop.Name = "lblOsRngStop";
            this.lblOsRngStop.Size = new System.Drawing.Size(32, 13);
            this.lblOsRngStop.TabIndex = 37;
            this.lblOsRngStop.Text = "Stop:";
            // 
            // lblOsRngStart
            // 
            this.lblOsRngStart.AutoSize = true;
            this.lblOsRngStart.Enabled = false;
            this.lblOsRngStart.Location = new System.Drawing.Point(11, 94);
            this.lblOsRngStart.Margin = new System.Windows.Forms.Padding(3);
            this.lblOsRngStart.Name = "lblOsRngStart";
            this.lblOsRngStart.Size = new System.Drawing.Size(32, 13);
            this.lblOsRngStart.TabIndex = 36;
            this.lblOsRngStart.Text = "Start:";
            // 
            // txtBxOsRngInc
            // 
            this.txtBxOsRngInc.Enabled = false;
            this.txtBxOsRngInc.Location = new System.Drawing.Point(146, 117);
            this.txtBxOsRngInc.Name = "txtBxOsRngInc";
            this.txtBxOsRngInc.Size = new System.Drawing.Size(50, 20);
            this.txtBxOsRngInc.TabIndex = 35;
            this.txtBxOsRngInc.Click += new System.EventHandler(this.TxtBxRngInc_Click);
            // 
            // txtBxOsRngStop
            // 
            this.txtBxOsRngStop.Enabled = false;
            this.txtBxOsRngStop.Location = new System.Drawing.Point(146, 91);
            this.txtBxOsRngStop.Name = "txtBxOsRngStop";
            this.txtBxOsRngStop.Size = new System.Drawing.Size(50, 20);
            this.txtBxOsRngStop.TabIndex = 34;
            this.txtBxOsRngStop.Click += new System.EventHandler(this.TxtBxRngStop_Click);
            // 
            // txtBxOsRngStart
            // 
            this.txtBxOsRngStart.Enabled = false;
            this.txtBxOsRngStart.Location = new System.Drawing.Point(49, 91);
            this.txtBxOsRngStart.Name = "txtBxOsRngStart";
            this.txtBxOsRngStart.Size = new System.Drawing.Size(50, 20);
            this.txtBxOsRngStart.TabIndex = 33;
            this.txtBxOsRngStart.Click += new System.EventHandler(this.TxtBxRngStart_Click);
            // 
            // txtBxOsVals
            // 
            this.txtBxOsVals.Enabled = false;
            this.txtBxOsVals.Location = new System.Drawing.Point(15, 42);
            this.txtBxOsVals.Name = "txtBxOsVals";
            this.txtBxOsVals.Size = new System.Drawing.Size(181, 20);
            this.txtBxOsVals.TabIndex = 32;
            this.txtBxOsVals.Click += new System.EventHandler(this.TxtBxOsVals_Click);
            // 
            // lstBxEnts
            // 
            this.lstBxEnts.Enabled = false;
            this.lstBxEnts.FormattingEnabled = true;
            this.lstBxEnts.HorizontalScrollbar = true;
            this.lstBxEnts.Location = new System.Drawing.Point(287, 19);
            this.lstBxEnts.Name = "lstBxEnts";
            this.lstBxEnts.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxEnts.Size = new System.Drawing.Size(154, 121);
            this.lstBxEnts.TabIndex = 7;
            // 
            // chkOsRng
            // 
            this.chkOsRng.AutoSize = true;
            this.chkOsRng.Location = new System.Drawing.Point(6, 68);
            this.chkOsRng.Name = "chkOsRng";
            this.chkOsRng.Size = new System.Drawing.Size(117, 17);
            this.chkOsRng.TabIndex = 1;
            this.chkOsRng.Text = "Use Offset Range: ";
            this.chkOsRng.UseVisualStyleBackColor = true;
            this.chkOsRng.CheckedChanged += new System.EventHandler(this.ChkChg_OsRng);
            // 
            // chkOsVals
            // 
            this.chkOsVals.AutoSize = true;
            this.chkOsVals.Location = new System.Drawing.Point(6, 19);
            this.chkOsVals.Name = "chkOsVals";
            this.chkOsVals.Size = new System.Drawing.Size(143, 17);
            this.chkOsVals.TabIndex = 0;
            this.chkOsVals.Text = "Use Offset Values (#,#): ";
            this.chkOsVals.UseVisualStyleBackColor = true;
            this.chkOsVals.CheckedChanged += new System.EventHandler(this.ChkChg_OsVals);
            // 
            // ReportSOEModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(464, 577);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtBxFilePath);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 800);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 400);
            this.Name = "ReportSOEModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Station-Offset-Elevation Report";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOsPrec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numElevPrec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCoordPrec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStaPrec)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staInc)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
