using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    // stands for DalnoLio.Extensions/Reports/ReportParcelLegalDescModalDialog until CogoPoints_Support joins the build (README)
    internal partial class ReportParcelLegalDescModalDialog : Form
    {
        private string HelpKey { get; set; }

        public ReportParcelLegalDescModalDialog(string helpKey, string[] counties)
        {
            HelpKey = helpKey;
        }
    }
}
