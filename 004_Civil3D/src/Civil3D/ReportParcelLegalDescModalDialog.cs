/*
 * Collects the inputs for a parcel legal description report and passes them to
 * Reports_Support.ParcelLegalDesc. The constructor fills the parcel list with sorted names, the
 * cogo point list with point numbers and the county list with upper-cased names, then starts the
 * save dialog in the current directory. Two checkboxes switch the town-range header fields and the
 * control point picker on or off. The pick buttons hide the dialog while the user selects objects
 * in the drawing, then show it again. Create Report refuses to run until a parcel and an output
 * path are given, and marks each missing input red until the user clicks that control.
 */
using Autodesk.Civil.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace DalnoLio.Civil3D
{

    internal partial class ReportParcelLegalDescModalDialog : Form
    {
        // MAIN FORM INTERFACE
        private ListBox.SelectedObjectCollection SelectedParcels { get { return listBox1.SelectedItems; } }
        /// <summary>
        /// Each getter reads its combo box at the moment of the call. It yields null when nothing
        /// is selected, because casting a null SelectedItem to string gives null.
        /// </summary>
        private string SelectedCounty { get { return (string)ctyCmbBox.SelectedItem; } }    
        private string SelectedQQ { get { return (string)qqCmbBox.SelectedItem; } }
        private string SelectedQ { get { return (string)qCmbBox.SelectedItem; } }       
        /// <summary>
        /// Both spinners run from 0 to 3 and default to 2, with no decimal places, so the
        /// conversion always gives a whole digit count such as 2.
        /// </summary>
        private int CoordPrec { get { return Convert.ToInt32(coordPrec.Value); } }
        private int AreaPrec { get { return Convert.ToInt32(areaPrec.Value); } }
        private string AreaUnits { get { return (string)unitsCmbBox.SelectedItem; } }

        // HELP INTERFACE
        private string HelpKey { get; set; }

        /// <summary>
        /// helpKey is kept for the Help button. Each entry in counties is upper-cased before it is
        /// listed, so "Adams" becomes "ADAMS".
        /// </summary>
        public ReportParcelLegalDescModalDialog(string helpKey, string[] counties)
        {
            InitializeComponent();

            // set other properties
            HelpKey = helpKey;
            btnCancel.DialogResult = DialogResult.Cancel;

            // load parcel names
            string[] parcelNames = Parcels_Support.GetParcelNames(Parcels_Support.GetParcelIds()).ToArray();
            // The names are sorted before they are added, so the list order comes from the
            // comparer and not from the order in which parcel ids are returned.
            Array.Sort(parcelNames, new NaturalComparer());
            foreach (string myParcel in parcelNames) { listBox1.Items.Add(myParcel); }
            // The list starts with nothing selected, so the user has to choose parcels;
            // BtnOK_Click rejects an empty selection.
            listBox1.ClearSelected();

            // load cogo point numbers
            var numbers = CogoPoints_Support.GetCogoPtNumbers(CivilApplication.ActiveDocument.CogoPoints);
            numbers.Sort();
            // The items are stored as uint values rather than strings, and BtnOK_Click turns the
            // selected item back into a number with Convert.ToUInt32.
            foreach (uint number in numbers) { ptCmbBox.Items.Add(number); }

            // select default area units
            unitsCmbBox.SelectedIndex = 0;

            // find counties
            foreach (string s in counties.Select(s => s.ToUpper()).ToArray())
            {
                ctyCmbBox.Items.Add(s);
            }

            // initialize dialog to current directory of project
            saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();

        }


        protected void SelAllBtn_Click(object sender, EventArgs e)
        {
            // Selecting every index one after another works because the list allows extended
            // multi-selection.
            for (int i = 0; i < listBox1.Items.Count; i++) { listBox1.SetSelected(i, true); }
        }

        protected void DeSelAllBtn_Click(object sender, EventArgs e)
        {
            listBox1.ClearSelected();
        }


        private void SaveAsButton_Click(object sender, EventArgs e)
        {
            // Clears any red error mark left by a failed report attempt before a new path is
            // chosen.
            FilePath.BackColor = SystemColors.Window;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string name = saveFileDialog1.FileName;
                FilePath.Text = name;
            }
        }

        /// <summary>
        /// Enables or disables all the header labels and inputs together. BtnOK_Click passes their
        /// values either way and sends the checkbox state along with them.
        /// </summary>
        private void TrHeaderCheck_Changed(object sender, EventArgs e)
        {
            if(trCheckBox.Checked)
            {
                qqLabel.Enabled = true;
                qqCmbBox.Enabled = true;
                qLabel.Enabled = true;
                qCmbBox.Enabled = true;
                secLabel.Enabled = true;
                secTextBox.Enabled = true;
                townLabel.Enabled = true;
                townHelpLabel.Enabled = true;
                townTextBox.Enabled = true;
                rangeLabel.Enabled = true;
                rangeHelpLabel.Enabled = true;
                rangeTextBox.Enabled = true;
                townshpLabel.Enabled = true;
                townshipTextBox.Enabled = true;
                ctyLabel.Enabled = true;
                ctyCmbBox.Enabled = true;
            }
            else
            {
                qqLabel.Enabled = false;
                qqCmbBox.Enabled = false;
                qLabel.Enabled = false;
                qCmbBox.Enabled = false;
                secLabel.Enabled = false;
                secTextBox.Enabled = false;
                townLabel.Enabled = false;
                townHelpLabel.Enabled = false;
                townTextBox.Enabled = false;
                rangeLabel.Enabled = false;
                rangeHelpLabel.Enabled = false;
                rangeTextBox.Enabled = false;
                townshpLabel.Enabled = false;
                townshipTextBox.Enabled = false;
                ctyLabel.Enabled = false;
                ctyCmbBox.Enabled = false;
            }
            
        }

        private void SelParcelButton_Clicked(object sender, EventArgs e)
        {
            // The dialog hides so the drawing can be reached during selection. The old list
            // selection is cleared so that only the picked parcels end up selected.
            Hide();
            listBox1.ClearSelected();
            foreach (string pName in Parcels_Support.GetParcelNames(Acad.Doc_Support.SelectObjects("\nSelect Parcel(s): ", "AECC_PARCEL", false)))
            {
                // Each picked parcel is matched to its list entry by name.
                listBox1.SetSelected(listBox1.Items.IndexOf(pName), true);
            }
            Show();
        }

        private void SelPtButton_Clicked(object sender, EventArgs e)
        {
            // Same hide, pick and show pattern as parcel selection; the picked point's number
            // replaces the combo box selection.
            Hide();
            ObjectId mId = Acad.Doc_Support.SelectObject("\nSelect Cogo Point: ", "\nNot a Cogo Point ", new List<string>() { "CogoPoint" }, true, true, true);
            ptCmbBox.SelectedItem = CogoPoints_Support.GetCogoPtNumber(mId);
            Show();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {

            // Both checks run before the method returns, so every missing input is marked red at
            // once rather than only the first one.
            bool hasError = false;
            // check if parcel selected
            if (SelectedParcels.Count == 0) { listBox1.BackColor = Color.Red; hasError = true;}
            
            // check if file selected
            if (FilePath.Text == "") { FilePath.BackColor = Color.Red; hasError = true;}
            
            if (hasError) { return; }
            
            // The wait cursor covers the report run. The dialog stays open afterward, so more
            // reports can be made.
            Cursor.Current = Cursors.WaitCursor;
            // When no control point is selected, Convert.ToUInt32 of a null item gives 0. Town,
            // range and township text is upper-cased, so "4n" becomes "4N"; the section text is
            // passed as typed.
            Reports_Support.ParcelLegalDesc(SelectedParcels, FilePath.Text, AreaUnits, CoordPrec, AreaPrec, SelectedQQ, SelectedQ, secTextBox.Text, townTextBox.Text.ToUpper(), rangeTextBox.Text.ToUpper(), townshipTextBox.Text.ToUpper(), SelectedCounty, ctrlPtCheckBox.Checked, trCheckBox.Checked, Convert.ToUInt32(ptCmbBox.SelectedItem));
            Cursor.Current = Cursors.Default;
        }


        private void BtnHelp_Click(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://help.example/Content/Default.htm");
        }

        private void ListBox1_Click(object sender, EventArgs e)
        {
            // Removes the red mark set by BtnOK_Click once the user clicks the list.
            listBox1.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Enables or disables the point label, the point list and the pick button together.
        /// </summary>
        private void CtrlPtCheck_Change(object sender, EventArgs e)
        {
            if(ctrlPtCheckBox.Checked)
            {
                ptSelLabel.Enabled = true;
                ptCmbBox.Enabled = true;
                ctrlPtButton.Enabled = true;
            }
            else
            {
                ptSelLabel.Enabled = false;
                ptCmbBox.Enabled = false;
                ctrlPtButton.Enabled = false;
            }
        }

        private void FileTextBox_Clicked(object sender, EventArgs e)
        {
            // Removes the red mark from the path box when it is clicked.
            FilePath.BackColor = SystemColors.Window;
        }
    }
}
