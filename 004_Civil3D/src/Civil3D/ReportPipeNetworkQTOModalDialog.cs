/*
 * Modal dialog for pipe network quantity take-off reports. The user picks one or more pipe
 * networks, a report kind (culverts, storm sewer pipes or structures), a pay item file and an
 * output path, and OK hands these to the matching Reports_Support method. The ring height entry is
 * used only by the structures report and is enabled only while that choice is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    partial class ReportPipeNetworkQTOModalDialog : Form
    {
        public ReportPipeNetworkQTOModalDialog(string helpKey)
        {
            InitializeComponent();

            this.HelpKey = helpKey;

            // Cancel closes with a Cancel result, while OK keeps the dialog open after reporting.
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            foreach (string name in Networks_Support.GetPipeNetworkNames())
            {
                lstBxNetworks.Items.Add(name);
            }

            // Culverts is the default report.
            rdoCulverts.Checked = true;
            // The pay item file starts from the stored application setting.
            txtBxPayItemFile.Text = DalnoLioApplication.Setting("PayItemFile");

            this.openFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
            this.saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        #region EventHandlers
        private void ReportChanged(object sender, System.EventArgs e)
        {
            // Ring height is enabled only for the structures report, the only one that takes it.
            numRingHeight.Enabled = rdoStructures.Checked;
        }

        private void btnPayItemFile_Click(object sender, System.EventArgs e)
        {
            // Clears the red marker that a missing file set.
            this.txtBxPayItemFile.BackColor = SystemColors.Window;

            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtBxPayItemFile.Text = this.openFileDialog1.FileName;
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

            // Both entries are checked before returning, so each missing one is marked red.
            if (FilePath.Text == "")
            {
                this.FilePath.BackColor = System.Drawing.Color.Red;
                missingVals = true;
            }
            // An empty or wrong path fails this check just like a deleted file.
            if (!System.IO.File.Exists(txtBxPayItemFile.Text))
            {
                this.txtBxPayItemFile.BackColor = System.Drawing.Color.Red;
                missingVals = true;
            }

            if (missingVals) { return; }

            if (lstBxNetworks.SelectedItems.Count == 0)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No pipe network selected");
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Any choice other than culverts or pipes goes to the structures report.
            if (rdoCulverts.Checked)
            {
                Reports_Support.ReportCulverts(lstBxNetworks.SelectedItems, FilePath.Text, txtBxPayItemFile.Text);
            }
            else if (rdoPipes.Checked)
            {
                Reports_Support.ReportStormSewerPipes(lstBxNetworks.SelectedItems, FilePath.Text, txtBxPayItemFile.Text);
            }
            else
            {
                // The decimal ring height from the numeric box is converted to double for the
                // structures report.
                Reports_Support.ReportStormSewerStructures(lstBxNetworks.SelectedItems, System.Convert.ToDouble(numRingHeight.Value), FilePath.Text, txtBxPayItemFile.Text);
            }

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
