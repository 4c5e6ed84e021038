using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal partial class AlignFromPIAliModalDialog : Form
    {
        private string HelpKey { get; set; }

        public AlignFromPIAliModalDialog(string helpKey, string defaultStyle, string defaultLabelSet)
        {
            HelpKey = helpKey;
        }
    }
}
