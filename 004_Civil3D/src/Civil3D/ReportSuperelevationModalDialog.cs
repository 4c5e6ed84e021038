/*
 * Collects alignments, a lane count and an output path for a superelevation report and passes them
 * to Reports_Support.ReportSuperelevation. The alignment list is filled once at construction from
 * Alignments_Support.GetAlignmentNames(true), and the lane choice is limited to two fixed entries
 * with the first preselected.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    partial class ReportSuperelevationModalDialog : Form
    {
        public ReportSuperelevationModalDialog(string helpKey)
        {
            InitializeComponent();

            this.HelpKey = helpKey;

            // Clicking Cancel closes the modal form with Cancel, with no handler needed.
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            foreach (string name in Alignments_Support.GetAlignmentNames(true))
            {
                lstBxAligns.Items.Add(name);
            }

            cmbBxLanes.Items.Add("2 Lane");
            cmbBxLanes.Items.Add("4 Lane");
            cmbBxLanes.SelectedIndex = 0;

            this.saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        #region EventHandlers
        private void SaveAsButton_Click(object sender, System.EventArgs e)
        {
            this.FilePath.BackColor = SystemColors.Window;

            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.FilePath.Text = this.saveFileDialog1.FileName;
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The path check returns before the alignment check, so an empty path is flagged red
            // without an alert.
            if (FilePath.Text == "")
            {
                this.FilePath.BackColor = System.Drawing.Color.Red;
                return;
            }
            if (lstBxAligns.SelectedItems.Count == 0)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No alignment selected");
                return;
            }

            // each alignment is reported with the lanes chosen
            List<string> alignments = new List<string>();
            // Kept parallel to alignments: index i of both lists belongs together, and every entry
            // holds the same lane choice, so picking A and B with 4 Lane gives [A, B] and [4 Lane,
            // 4 Lane].
            List<string> lanes = new List<string>();
            foreach (string name in lstBxAligns.SelectedItems)
            {
                alignments.Add(name);
                lanes.Add((string)cmbBxLanes.SelectedItem);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            Reports_Support.ReportSuperelevation(alignments, lanes, FilePath.Text);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://kb.example/Content/Default.htm");
        }

        string HelpKey { get; set; }
        #endregion
    }
}
