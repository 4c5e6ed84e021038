using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    // stands for DalnoLio/ReportCourseTableModalDialog until CogoPoints_Support joins the build (README)
    internal partial class ReportCourseTableModalDialog : Form
    {
        private string HelpKey { get; set; }

        public ReportCourseTableModalDialog(string helpKey)
        {
            HelpKey = helpKey;
        }
    }
}
