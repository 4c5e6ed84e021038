/*
 * Lets the user pick a corridor, one of its baselines and one of that baseline's regions, then
 * either assign targets from a CSV file or export them to one through
 * Corridors_Support.AssignCrdrTargets. The lists fill in a cascade. Loading fills the corridors
 * and selects the first one, which raises Crdr_Changed to fill the baselines and regions. Choosing
 * another baseline refills the regions through Bl_Changed. Baseline and region are passed on as
 * list indices, not names, so the combo box order must match the order Corridors_Support returns.
 * The Assign/Export radio buttons switch which controls are usable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using DalnoLio.Acad;

namespace DalnoLio.Civil3D
{
    internal partial class AssignCrdrTargetsModalDialog : Form
    {
        /// <summary>
        /// Casts the selected corridor item to string; it is null when nothing is selected, for
        /// example when the drawing has no corridors.
        /// </summary>
        private string CrdrNm
        {
            get 
            {
                return (string)this.cmbBxCrdr.SelectedItem;
            }
        }
        /// <summary>
        /// Set once by the constructor. Used to list template files, to rebuild a template's full
        /// path, and as a custom place in the open dialog.
        /// </summary>
        private string SamplePath { get; set; }
        private string HelpKey { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sampleDirectory">The path to sample targets.</param>
        /// <param name="helpKey">The help key.</param>
        public AssignCrdrTargetsModalDialog(string sampleDirectory, string helpKey)
        {
            InitializeComponent();      // Needed for Forms.
            this.HelpKey = helpKey;
            this.SamplePath = sampleDirectory;
        }

        /// <summary>
        /// Load the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmLoaded(object sender, EventArgs e)
        {
            // The designer gives the status box the text "Process Complete.", so it is hidden
            // until a run actually finishes.
            txtBxStatus.Visible = false;
            btnCancel.DialogResult = DialogResult.Cancel;

            // Load samples.
            if (Directory.Exists(this.SamplePath))
            {
                // Only CSV files directly in the folder are listed. The combo box holds bare file
                // names, and BtnClick_Sample joins them back onto SamplePath.
                string[] samples = Directory.GetFiles(this.SamplePath, "*.csv");
                if (samples.Length > 0)
                {
                    foreach (string sample in samples)
                    {
                        this.cmbBxSamples.Items.Add(Path.GetFileName(sample));
                    }
                    // Selecting the first entry ensures SelectedItem is set whenever the list has
                    // items, which BtnClick_Sample relies on.
                    this.cmbBxSamples.SelectedIndex = 0;
                }
            }

            // Load corridor list.
            List<string> crdrList = Corridors_Support.GetCorridorNames();
            crdrList.Sort();
            foreach (string crdr in crdrList)
            {
                this.cmbBxCrdr.Items.Add(crdr);
            }

            if (crdrList.Count > 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, so Crdr_Changed fills the
                // baseline and region lists here.
                this.cmbBxCrdr.SelectedIndex = 0;
            }

            // Both file dialogs start in the drawing's current directory.
            this.openFileDialog1.InitialDirectory = Doc_Support.CurrentDirectory();
            this.saveFileDialog1.InitialDirectory = Doc_Support.CurrentDirectory();
        }

        #region Events and Handlers

        /// <summary>
        /// Save As... button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveAsButton_Click(object sender, EventArgs e)
        {
            txtBxStatus.Visible = false;
            // Clears the red highlight BtnOK_Click sets when the save path is empty.
            saveFilePath.BackColor = SystemColors.Window;     // .NET Color

            // Prompt user for CSV file.
            DialogResult result = saveFileDialog1.ShowDialog(); // Show the dialog
            if (result == DialogResult.OK) // Test result
            {
                // The path changes only on OK; cancelling keeps the earlier path.
                string tempPath = saveFileDialog1.FileName;
                saveFilePath.Text = tempPath;
            }
        }

        /// <summary>
        /// File open button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileOpen_Click(object sender, EventArgs e)
        {
            txtBxStatus.Visible = false;
            // Clears the red highlight BtnOK_Click sets when the open path does not exist.
            openFilePath.BackColor = SystemColors.Window;     // .NET Color.

            // Prompt user for CSV file.
            this.openFileDialog1.CustomPlaces.Add(this.SamplePath);

            DialogResult result = openFileDialog1.ShowDialog(); // Show the dialog.
            if (result == DialogResult.OK) // Test result.
            {
                string tempPath = openFileDialog1.FileName;
                openFilePath.Text = tempPath;
            }
        }

        /// <summary>
        /// OK button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            txtBxStatus.Visible = false;

            // With no region there is nothing to process, so the method returns quietly without
            // highlighting any field.
            if (this.cmbBxRgn.Items.Count == 0)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            bool hasError = false;
            if (this.cmbBxRgn.Items.Count == 0)
            {
                hasError = true;
            }

            // In Assign mode the file must already exist; in Export mode the save path only needs
            // to be non-empty.
            if (this.rdBtnAsgn.Checked && !File.Exists(this.openFilePath.Text))
            {
                this.openFilePath.BackColor = Color.Red;
                hasError = true;
            }

            if (this.rdBtnExp.Checked && this.saveFilePath.Text == "")
            {
                this.saveFilePath.BackColor = Color.Red;
                hasError = true;
            }

            double searchDistance = 0.0;
            // When parsing fails, TryParse leaves searchDistance at 0.0, so the positive check
            // below flags the box as well.
            if (!Double.TryParse(txtBxSrchDist.Text, out searchDistance))
            {
                txtBxSrchDist.BackColor = Color.Red;
                hasError = true;
            }

            // The distance must be strictly positive. The default "50" passes, while "0" or "-5"
            // turn the box red.
            if (searchDistance <= 0.0)
            {
                txtBxSrchDist.BackColor = Color.Red;
                hasError = true;
            }

            // Every check runs before this return, so all bad fields are highlighted together
            // rather than one at a time.
            if (hasError)
            {
                return;
            }

            // Both file paths are always passed; rdBtnAsgn.Checked tells the call whether to read
            // openFilePath or write saveFilePath.
            Corridors_Support.AssignCrdrTargets(this.CrdrNm,
                              cmbBxBl.SelectedIndex,
                              cmbBxRgn.SelectedIndex,
                              searchDistance,
                              chkBxRtnTrgts.Checked,
                              chkBxRbld.Checked,
                              rdBtnAsgn.Checked,
                              openFilePath.Text,
                              saveFilePath.Text);

            // Shown only after AssignCrdrTargets returns, so it marks a completed run.
            txtBxStatus.Visible = true;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// HELP button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHelp_Click(object sender, EventArgs e)
        {
            Common.GetHelpResources(this.HelpKey, true, 
                "https://help.example/Content/Default.htm");
        }

        /// <summary>
        /// Process the ocurrence of a corridor changing and pull the baselines.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Crdr_Changed(object sender, EventArgs e)
        {
            // Baselines are looked up by corridor name; CrdrNm holds the item just selected.
            List<string> blList = Corridors_Support.GetCorridorBaselineObjectNames(this.CrdrNm);
            
            cmbBxBl.Items.Clear();
            // Regions are cleared as well, so a corridor with no baselines shows no regions left
            // over from the previous corridor.
            this.cmbBxRgn.Items.Clear();

            foreach (string blNm in blList)
            {
                cmbBxBl.Items.Add(blNm);
            }

            if (blList.Count > 0)
            {
                // This raises Bl_Changed, which loads the regions for baseline 0; the lines below
                // then clear and load that same list again.
                this.cmbBxBl.SelectedIndex = 0;

                // Index 0 matches the baseline selected just above.
                List<string> rdRngList = Corridors_Support.GetCorridorBaselineRegionLimits(this.CrdrNm,
                                                                         0);
                this.cmbBxRgn.Items.Clear();

                foreach (string rngNm in rdRngList)
                {
                    this.cmbBxRgn.Items.Add(rngNm);
                }

                if (rdRngList.Count > 0)
                {
                    // Raises Rgn_Changed, which zooms to this first region if Zoom to Region is
                    // checked.
                    this.cmbBxRgn.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Process the ocurrence of a baseline changing and pull in the baseline's region.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bl_Changed(object sender, EventArgs e)
        {
            // The baseline is identified by its position in cmbBxBl, which matches the order
            // GetCorridorBaselineObjectNames returned.
            List<string> rdRngList = Corridors_Support.GetCorridorBaselineRegionLimits(this.CrdrNm, 
                this.cmbBxBl.SelectedIndex);

            this.cmbBxRgn.Items.Clear();

            foreach (string rngNm in rdRngList)
            {
                this.cmbBxRgn.Items.Add(rngNm);
            }

            if (rdRngList.Count > 0)
            {
                // Raises Rgn_Changed, so with zoom on, the view follows the new baseline's first
                // region.
                this.cmbBxRgn.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Process the Assign/Export Type Toggle.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TrgtOpt_Changed(object sender, EventArgs e)
        {
            txtBxStatus.Visible = false;

            // Only rdBtnAsgn is wired to this handler. Because the two radio buttons share a
            // group, switching either way changes its Checked state and runs this method.
            if (this.rdBtnAsgn.Checked)
            {
                this.fileOpenButton.Enabled = true;
                this.openFilePath.Enabled = true;
                this.chkBxRbld.Enabled = true;
                this.chkBxRtnTrgts.Enabled = true;
                this.lblSrchDist.Enabled = true;
                this.txtBxSrchDist.Enabled = true;

                this.BrowseButton.Enabled = false;
                this.saveFilePath.Enabled = false;

                // Error highlights are cleared in both modes, because the path that was flagged
                // may now be disabled.
                this.openFilePath.BackColor = SystemColors.Window;
                this.saveFilePath.BackColor = SystemColors.Window;
            }
            else
            {
                this.fileOpenButton.Enabled = false;
                this.openFilePath.Enabled = false;
                this.chkBxRbld.Enabled = false;
                this.chkBxRtnTrgts.Enabled = false;
                this.lblSrchDist.Enabled = false;
                this.txtBxSrchDist.Enabled = false;

                this.BrowseButton.Enabled = true;
                this.saveFilePath.Enabled = true;

                this.openFilePath.BackColor = SystemColors.Window;
                this.saveFilePath.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// Process the ocurrence of a region changing and zoom to its extents.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Rgn_Changed(object sender, EventArgs e)
        {
            txtBxStatus.Visible = false;

            // Zooming happens only while the checkbox is on, and uses the current baseline and
            // region indices.
            if (this.chkBxZoomTo.Checked)
            {
                this.UseWaitCursor = true;
                Corridors_Support.ZoomtoRegion(this.CrdrNm,
                             this.cmbBxBl.SelectedIndex,
                             this.cmbBxRgn.SelectedIndex);
                this.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Check or uncheck the zoom to region option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZoomTo_Checked(object sender, EventArgs e)
        {
            txtBxStatus.Visible = false;

            // Checking the box zooms to the current region right away; unchecking it leaves the
            // view as it is.
            if (this.chkBxZoomTo.Checked)
            {
                this.UseWaitCursor = true;
                Corridors_Support.ZoomtoRegion(this.CrdrNm,
                             this.cmbBxBl.SelectedIndex,
                             this.cmbBxRgn.SelectedIndex);
                this.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Opens a sample CSV file, read-only, with its associated program.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClick_Sample(object sender, EventArgs e)
        {
            // The count check guards SelectedItem, which FrmLoaded sets only when at least one
            // template was found.
            if (this.cmbBxSamples.Items.Count > 0)
            {
                string fileName = Path.Combine(this.SamplePath, this.cmbBxSamples.SelectedItem.ToString());
                if (File.Exists(fileName))
                {
                    FileInfo fi = new FileInfo(fileName);
                    // Sets the read-only attribute on the template file on disk before opening it,
                    // and the attribute stays after the process exits.
                    fi.IsReadOnly = true;
                    Process.Start(fileName);
                }
            }
        }
        #endregion Events and Handlers

    }
}
