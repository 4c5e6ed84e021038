using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal partial class ReportPointsToSurfaceModalDialog : Form
    {
        private string HelpKey { get; set; }

        public ReportPointsToSurfaceModalDialog(string templatePath, string helpKey)
        {
            HelpKey = helpKey;
        }
    }
}
