using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal partial class ReportEarthworkDetailModelessDialog : Form
    {
        public static bool IsRunning = false;

        private string HelpKey { get; set; }

        public ReportEarthworkDetailModelessDialog(string templatePath, string helpKey)
        {
            HelpKey = helpKey;
        }
    }
}
