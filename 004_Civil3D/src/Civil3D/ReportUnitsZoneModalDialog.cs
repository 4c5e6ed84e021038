using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal partial class ReportUnitsZoneModalDialog : Form
    {
        private string HelpKey { get; set; }

        public ReportUnitsZoneModalDialog(string helpKey)
        {
            HelpKey = helpKey;
        }
    }
}
