using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal partial class Report3DSurfAreasModalDialog : Form
    {
        private string HelpKey { get; set; }

        public Report3DSurfAreasModalDialog(string helpKey)
        {
            HelpKey = helpKey;
        }
    }
}
