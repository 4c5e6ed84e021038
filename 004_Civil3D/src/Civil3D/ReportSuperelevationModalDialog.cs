using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal partial class ReportSuperelevationModalDialog : Form
    {
        private string HelpKey { get; set; }

        public ReportSuperelevationModalDialog(string helpKey)
        {
            HelpKey = helpKey;
        }
    }
}
