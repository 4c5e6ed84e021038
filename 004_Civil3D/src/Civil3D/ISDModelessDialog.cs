using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal partial class ISDModelessDialog : Form
    {
        public static bool IsRunning = false;

        private string HelpKey { get; set; }

        public ISDModelessDialog(string helpKey, double objHeight)
        {
            HelpKey = helpKey;
        }
    }
}
