/*
 * Gathers what a points-to-surface comparison report needs and hands it to
 * Reports_Support.ReportPointstoSurfaceCompare: a surface, a point source (a point group or a
 * point file) and an output path. The constructor fills the surface and point group lists and
 * starts with the point group source. PointSourceChanged enables only the controls of the chosen
 * source. The browse buttons clear the red that a failed OK check paints on the path and point
 * file boxes. OK runs the report under a wait cursor once every check passes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    partial class ReportPointsToSurfaceModalDialog : Form
    {
        public ReportPointsToSurfaceModalDialog(string templatePath, string helpKey)
        {
            InitializeComponent();

            this.TemplatePath = templatePath;
            this.HelpKey = helpKey;

            // A button with a DialogResult closes the modal form when clicked, so Cancel needs no
            // handler of its own.
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            foreach (string name in TinSurfaces_Support.GetSurfaceNames())
            {
                cmbBxSurface.Items.Add(name);
            }
            // Setting SelectedIndex to 0 on an empty list would throw, so a drawing with no
            // surfaces leaves the box unselected, and OK then stops with an alert.
            if (cmbBxSurface.Items.Count > 0) cmbBxSurface.SelectedIndex = 0;

            foreach (string name in CogoPoints_Support.GetPointGroupNames())
            {
                cmbBxPointGroup.Items.Add(name);
            }
            if (cmbBxPointGroup.Items.Count > 0) cmbBxPointGroup.SelectedIndex = 0;

            rdoPointGroup.Checked = true;

            this.openFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
            this.saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        #region EventHandlers
        private void PointSourceChanged(object sender, System.EventArgs e)
        {
            cmbBxPointGroup.Enabled = rdoPointGroup.Checked;
            txtBxPointFile.Enabled = rdoPointFile.Checked;
            btnPointFile.Enabled = rdoPointFile.Checked;
        }

        private void btnPointFile_Click(object sender, System.EventArgs e)
        {
            this.txtBxPointFile.BackColor = SystemColors.Window;

            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtBxPointFile.Text = this.openFileDialog1.FileName;
            }
        }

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
            // Check for required values to create the report.
            bool missingVals = false;

            // Both box checks run before returning, so an empty path and a missing point file are
            // painted red together, while the selection checks below stop at the first failure.
            // File.Exists is false for empty text too.
            if (FilePath.Text == "")
            {
                this.FilePath.BackColor = System.Drawing.Color.Red;
                missingVals = true;
            }
            if (rdoPointFile.Checked && !System.IO.File.Exists(txtBxPointFile.Text))
            {
                this.txtBxPointFile.BackColor = System.Drawing.Color.Red;
                missingVals = true;
            }

            if (missingVals) { return; }

            if (cmbBxSurface.SelectedItem == null)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No surface selected");
                return;
            }
            if (rdoPointGroup.Checked && cmbBxPointGroup.SelectedItem == null)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No point group selected");
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The point file form passes an empty point group name and the file path; the point
            // group form gives the group and no file.
            if (rdoPointFile.Checked)
            {
                Reports_Support.ReportPointstoSurfaceCompare(TemplatePath, (string)cmbBxSurface.SelectedItem, FilePath.Text, "", txtBxPointFile.Text);
            }
            else
            {
                Reports_Support.ReportPointstoSurfaceCompare(TemplatePath, (string)cmbBxSurface.SelectedItem, FilePath.Text, (string)cmbBxPointGroup.SelectedItem);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://kb.example/Content/Default.htm");
        }

        string TemplatePath { get; set; }
        string HelpKey { get; set; }
        #endregion
    }
}
