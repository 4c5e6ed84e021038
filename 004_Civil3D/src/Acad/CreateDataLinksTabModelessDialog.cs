using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace DalnoLio.Acad
{
    /// <summary>
    /// Form for creating data links to the named ranges of a workbook, and a table from each
    /// </summary>
    internal partial class CreateDataLinksTabModelessDialog : Form
    {
        /// <summary>
        /// Determine if the dialog is open.
        /// </summary>
        public static bool IsRunning = false;

        private string HelpKey { get; set; }

        // ctor
        public CreateDataLinksTabModelessDialog(string helpKey, string defaultTableStyle)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            // This static flag is shared by every instance and is cleared only in the FormClosed
            // handler.
            IsRunning = true;

            // The default style is selected only if the drawing has it. Otherwise SelectedIndex
            // stays -1 and the first style is used. With no styles at all nothing is selected, and
            // Create then does nothing.
            cmbBxTableStyle.Items.AddRange(Tables_Support.GetTableStyles().ToArray());
            cmbBxTableStyle.SelectedItem = defaultTableStyle;
            if (cmbBxTableStyle.SelectedIndex < 0 && cmbBxTableStyle.Items.Count > 0)
            {
                cmbBxTableStyle.SelectedIndex = 0;
            }
        }

        // lists the workbook's named ranges as "<name>[<sheet>]"
        private void TxtBxWorkbook_TextChanged(object sender, EventArgs e)
        {
            // The list is cleared on every edit so ranges from a previously typed workbook never
            // remain. It is refilled only once the text names an existing file.
            chkLstBxRanges.Items.Clear();
            if (File.Exists(txtBxWorkbook.Text))
            {
                foreach (string[] sheetAndName in Tables_Support.GetNamedRanges(txtBxWorkbook.Text))
                {
                    // Element 0 is the sheet and element 1 the range name, so each item reads like
                    // "Levels[Sheet1]".
                    chkLstBxRanges.Items.Add(sheetAndName[1] + "[" + sheetAndName[0] + "]");
                }
            }
        }

        // button click event for Browse button
        private void BtnClick_Browse(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "Excel workbooks (*.xlsx;*.xls)|*.xlsx;*.xls";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    txtBxWorkbook.Text = ofd.FileName;
                }
            }
        }

        // button click event for Create button: the data links, then their tables from the point picked
        private void BtnClick_Create(object sender, EventArgs e)
        {
            // The checked display strings in "name[sheet]" form are passed on unchanged as the
            // range names.
            List<string> names = chkLstBxRanges.CheckedItems.Cast<string>().ToList();
            if (names.Count == 0 || cmbBxTableStyle.SelectedItem == null)
            {
                return;
            }

            // The links are created before the point prompt, so cancelling the pick leaves the
            // links without tables.
            List<string> dataLinks = Tables_Support.CreateDataLinks(txtBxWorkbook.Text, names, chkBxRelativePath.Checked, chkBxAllowWrite.Checked, chkBxUseFormat.Checked);

            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptPointResult ppr = ed.GetPoint(new PromptPointOptions("\nPick table insertion point: "));
            if (ppr.Status != PromptStatus.OK)
            {
                return;
            }

            Point3d location = ppr.Value;
            foreach (string dataLink in dataLinks)
            {
                // Each table starts at the point returned for the previous one, so the tables
                // follow on from each other.
                location = Tables_Support.CreateTablefromDataLink(dataLink, (string)cmbBxTableStyle.SelectedItem, location);
            }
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
        private void CreateDataLinksTabModelessDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            IsRunning = false;
        }
    }
}
