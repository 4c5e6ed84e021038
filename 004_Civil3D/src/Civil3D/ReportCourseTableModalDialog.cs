/*
 * Checks the dialog's inputs when Create Report is clicked, then hands the ordered list entries,
 * output path, include flags and precisions to the report writer.
 */
using System.Windows.Forms;


namespace DalnoLio.Civil3D
{    
    partial class ReportCourseTableModalDialog : System.Windows.Forms.Form
    {        
        private void BtnOK_Click(object sender, System.EventArgs e)
        {
            //first check data entry
            bool bErr = false;
            // A course needs at least two entries; invalid fields turn red until clicked again.
            if (this.listBox1.Items.Count < 2)
            {
                this.listBox1.BackColor = System.Drawing.Color.Red;
                bErr = true;
            }
            if (this.FilePath.Text == "")
            {
                this.FilePath.BackColor = System.Drawing.Color.Red;
                bErr = true;
            }
            if (bErr)
                return;

            // Entries are passed in list order.
            Reports_Support.ReportCourseTable(this.listBox1.Items, this.FilePath.Text, this.chkBxPtNm.Checked, this.chkBxPtDesc.Checked,
                this.chkBxPtCoord.Checked, this.chkBxClosure.Checked, this.DistPrec, this.CoordPrec, this.BearPrec);
        }
    }    
}
