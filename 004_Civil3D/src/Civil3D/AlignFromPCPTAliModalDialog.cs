using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal partial class AlignFromPCPTAliModalDialog : Form
    {
        private string HelpKey { get; set; }

        public AlignFromPCPTAliModalDialog(string helpKey, string defaultStyle, string defaultLabelSet)
        {
            HelpKey = helpKey;
        }
    }
}
