using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal partial class ReportPipeNetworkQTOModalDialog : Form
    {
        private string HelpKey { get; set; }

        public ReportPipeNetworkQTOModalDialog(string helpKey)
        {
            HelpKey = helpKey;
        }
    }
}
