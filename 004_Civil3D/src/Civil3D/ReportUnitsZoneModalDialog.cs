/*
 * Builds a table of units and coordinate zone settings for a list of drawing files and exports it
 * through Reports_Support.ExportUnitsZoneToExcel. The user adds files from a multi-file open
 * dialog and removes selected ones. OK requires an output path and at least one drawing. It then
 * makes a header row followed by one row per drawing, in list order, from GetDWGUnitsZone plus the
 * coordinate system's description and category.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    partial class ReportUnitsZoneModalDialog : Form
    {
        public ReportUnitsZoneModalDialog(string helpKey)
        {
            InitializeComponent();

            this.HelpKey = helpKey;

            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            this.openFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
            this.saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        #region EventHandlers
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                foreach (string fileName in this.openFileDialog1.FileNames)
                {
                    // Items.Contains compares the strings exactly, so a file already listed is
                    // skipped, but the same path in other letter case is added again.
                    if (!lstBxDwgs.Items.Contains(fileName))
                    {
                        lstBxDwgs.Items.Add(fileName);
                    }
                }
            }
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            // The selection is copied first because removing items changes SelectedItems while it
            // is being walked.
            List<object> selected = new List<object>();
            foreach (object item in lstBxDwgs.SelectedItems)
            {
                selected.Add(item);
            }
            foreach (object item in selected)
            {
                lstBxDwgs.Items.Remove(item);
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
            if (FilePath.Text == "")
            {
                this.FilePath.BackColor = System.Drawing.Color.Red;
                return;
            }
            if (lstBxDwgs.Items.Count == 0)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No drawings to report");
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // a row a drawing: its units, plot styles and coordinate system with the system's description and category
            List<List<string>> contents = new List<List<string>>();
            contents.Add(new List<string> { "DRAWING", "CIVIL 3D UNITS", "IMPERIAL TO METRIC CONVERSION", "INSERTION UNITS", "LANDXML IMPERIAL UNITS",
                "PLOT STYLES", "COORDINATE SYSTEM", "DESCRIPTION", "CATEGORY" });
            foreach (string fileName in lstBxDwgs.Items)
            {
                List<string> row = Reports_Support.GetDWGUnitsZone(fileName);
                // The header puts COORDINATE SYSTEM just before DESCRIPTION and CATEGORY, so the
                // last value GetDWGUnitsZone returns is taken as the coordinate system, and its
                // description and category are appended after it to fill the header's last two
                // columns.
                row.AddRange(Reports_Support.GetCSDescAndCat(row[row.Count - 1], true));
                contents.Add(row);
            }

            Reports_Support.ExportUnitsZoneToExcel(FilePath.Text, contents);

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
