/*
 * Collects the inputs for a slope stake report and passes them to
 * Reports_Support.ReportSlopeStake. Picking the start sample line fixes the sample line group, the
 * parent alignment name and the list of sampled surfaces. The end sample line is then either
 * picked from the drawing, where it must belong to that same group, or taken as the last line of
 * the group. The form hides itself while the user picks in the drawing and shows again afterwards.
 * The OK handler checks that both lines, a surface and, when weeding is on, a numeric threshold
 * are present before it builds the report at the path in the text box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;

using System.Drawing;

using DalnoLio.Acad;

namespace DalnoLio.Civil3D
{
    internal partial class ReportSlopeStakeModalDialog : Form
    {
        /// <summary>
        /// Start and end sample line ids; they stay ObjectId.Null until picked, and BtnOK_Click
        /// relies on IsNull to detect a missing pick.
        /// </summary>
        ObjectId Sl1Id { set; get; }
        ObjectId Sl2Id { set; get; }
        /// <summary>
        /// Groups of the start and end lines; after a start pick, Slg2 is either Null or equal to
        /// Slg1, because a differing group clears the end selection.
        /// </summary>
        ObjectId Slg1 { set; get; }
        ObjectId Slg2 { set; get; }
        /// <summary>
        /// Alignment name of the start line, used to format the stations shown in both sample line
        /// labels.
        /// </summary>
        private string ParentAli;
        private double RawStartSta { set; get; }
        private double RawEndSta { set; get; }
        private string HelpKey { set; get; }

        #region Form Methods
        public ReportSlopeStakeModalDialog(string helpKey)
        {
            InitializeComponent();
            this.HelpKey = helpKey;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            //init
            this.Sl1Id = ObjectId.Null;
            this.Sl2Id = ObjectId.Null;
            this.Slg1 = ObjectId.Null;
            this.Slg2 = ObjectId.Null;
            // Blanks the placeholder label texts set by the designer, so that an empty label means
            // nothing has been picked yet.
            this.lblStartSLNm.Text = "";
            this.lblEndSLNm.Text = "";
            this.saveFileDialog1.InitialDirectory = Doc_Support.CurrentDirectory();
        }
        #endregion

        #region Event Handler Methods
        private void SaveAsButton_Click(object sender, EventArgs e)
        {
            txtBxFilePath.BackColor = System.Drawing.SystemColors.Window;
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string file = saveFileDialog1.FileName;
                txtBxFilePath.Text = file;
            }//if
        }

        /// <summary>
        /// Hides the form so the user can pick in the drawing; if the pick is cancelled, the form
        /// reappears with the earlier selection unchanged.
        /// </summary>
        private void BtnClick_SelSampleLineStart(object sender, EventArgs e)
        {
            //hide the form
            Hide();

            //init
            var id = ObjectId.Null;

            //get the sample line
            id = Doc_Support.SelectObject("\nSelect start Sample Line: ", "\nNot a Sample Line", new List<string> { "SampleLine" }, true, true, true);

            //if nothing selected
            if (id == ObjectId.Null)
            {
                this.Show();
                return;
            }

            //save the parentali name
            this.ParentAli = SampleLines_Support.GetSampleLineAlignmentName(id);

            //save the Ids and Raw Stations
            this.Sl1Id = id;
            this.Slg1 = SampleLines_Support.GetSampleLineGroupIdFromSampleLine(this.Sl1Id);
            this.RawStartSta = SampleLines_Support.GetSampleLineRawStation(this.Sl1Id);

            //get the surface names from the sample line. populate the cmb
            var surfs = SampleLines_Support.GetSampledSurfaceNames(this.Sl1Id);
            // Rebuilds the surface list from the new start line and selects its first entry, so
            // SelectedItem is non-null in BtnOK_Click whenever the list has items.
            this.cmbBxSurf.Items.Clear();
            foreach (var s in surfs)
            {
                this.cmbBxSurf.Items.Add(s);
            }
            if (this.cmbBxSurf.Items.Count > 0)
                this.cmbBxSurf.SelectedIndex = 0;

            //show the sll name
            this.lblStartSLNm.Text = Doc_Support.GetObjectNameFromId(this.Sl1Id) + "  "
                               + DalnoLio.Civil3D.Alignments_Support.GetStationWithEqAndPrecision(this.ParentAli, this.RawStartSta, 2, false);

            //if the slg is not the same, clear the 2nd sample line info
            if (this.Slg1 != this.Slg2)
            {
                // For example, an end line chosen in group B is dropped when the new start line is
                // in group A, and BtnOK_Click then flags the end line as missing.
                this.Slg2 = ObjectId.Null;
                this.Sl2Id = ObjectId.Null;
                this.lblEndSLNm.Text = "";
            }

            //unhide the form
            Show();
        }

        private void BtnClick_SelSampleLineEnd(object sender, EventArgs e)
        {
            //grah the editor
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            //init
            var id = ObjectId.Null;
            // Starts as Null and is overwritten on each pick; the loop below ends only when it
            // equals Slg1.
            var slg_id = ObjectId.Null;

            //hide the form
            Hide();

            //get the sample line making sure it is in the saqme sample line group
            while (slg_id != this.Slg1)
            {
                //get the sample line
                id = Doc_Support.SelectObject("\nSelect end Sample Line: ", "\nNot a Sample Line", new List<string> { "SampleLine" }, true, true, true);

                //if nothing selected
                if (id == ObjectId.Null)
                {
                    this.Show();
                    return;
                }

                //get the sample line group
                slg_id = SampleLines_Support.GetSampleLineGroupIdFromSampleLine(id);
                // A line from another group prints this message, and the loop prompts again; an
                // empty pick leaves Sl2Id as it was.
                if (slg_id != this.Slg1)
                {
                    ed.WriteMessage("\nThe end Sample Line must be in the same Sample Line Group as the start Sample Line.");
                }
            }//while

            //save the id
            this.Sl2Id = id;
            this.Slg2 = slg_id;

            //show the sll name
            this.lblEndSLNm.Text = Doc_Support.GetObjectNameFromId(this.Sl2Id) + "  "
                               + Alignments_Support.GetStationWithEqAndPrecision(this.ParentAli, SampleLines_Support.GetSampleLineRawStation(this.Sl2Id), 2, false);

            //unhide the form
            Show();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            //first check data entry
            var bErr = false;
            if (this.Sl1Id.IsNull)
            {
                this.lblStartSampleLine.BackColor = Color.Red;
                bErr = true;
            }
            if (this.Sl2Id.IsNull)
            {
                this.btnLastSampleLine.BackColor = Color.Red;
                bErr = true;
            }
            if (this.cmbBxSurf.Items.Count == 0)
            {
                this.cmbBxSurf.BackColor = Color.Red;
                bErr = true;
            }
            // Stays NaN when weeding is off, because the parse is only tried while the box is
            // checked; a value such as "0.01" parses to 0.01.
            double slopeChng = double.NaN;
            if (this.chkBxWeed.Checked && !double.TryParse(this.txtBxWeed.Text, out slopeChng))
            {
                this.txtBxWeed.BackColor = Color.Red;
                bErr = true;
            }
            // Every check runs before this return, so all missing inputs are marked red at once.
            if (bErr)
                return;

            //set the wait cursor
            this.UseWaitCursor = true;
            // Disabling the button and showing the wait cursor block a second click while the
            // report is built; both are restored once the call returns.
            this.btnOK.Enabled = false;

            //get the surface
            var srfId = TinSurfaces_Support.GetSurfaceIdByName(this.cmbBxSurf.SelectedItem.ToString());

            //create the report
            Reports_Support.ReportSlopeStake(this.txtBxFilePath.Text, this.Slg1, this.Sl1Id, this.Sl2Id, srfId, this.chkBxWeed.Checked, slopeChng);

            //end the wait cursor
            this.UseWaitCursor = false;
            this.btnOK.Enabled = true;
        }

        private void BtnHelp_Click(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://kb.example/Content/Default.htm");
        }

        private void ChkChanged_Weed(object sender, EventArgs e)
        {
            // The threshold box and its label are usable only while weeding is on; their text is
            // kept when they are disabled.
            if (this.chkBxWeed.Checked)
            {
                this.lblSlpChng.Enabled = true;
                this.txtBxWeed.Enabled = true;
            }
            else
            {
                this.lblSlpChng.Enabled = false;
                this.txtBxWeed.Enabled = false;
            }
        }

        private void BtnClick_LastSampleLine(object sender, EventArgs e)
        {
            // A start line is required because the last line is taken from the start line's group.
            if (this.Sl1Id.IsNull)
                return;
            this.Sl2Id = SampleLines_Support.GetLastSampleLineIdinGroup(this.Slg1);
            // Setting Slg2 to Slg1 means a later start pick in the same group keeps this end line.
            this.Slg2 = this.Slg1;
            this.lblEndSLNm.Text = Doc_Support.GetObjectNameFromId(this.Sl2Id) + "  "
                    + Alignments_Support.GetStationWithEqAndPrecision(this.ParentAli, SampleLines_Support.GetSampleLineRawStation(this.Sl2Id), 2, false);

        }
        #endregion
    }
}
