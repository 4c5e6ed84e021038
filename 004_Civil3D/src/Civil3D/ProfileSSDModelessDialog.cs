using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

namespace DalnoLio.Civil3D
{
    internal partial class ProfileSSDModelessDialog : Form
    {
        public static bool IsRunning = false;

        private string HelpKey { get; set; }

        public ProfileSSDModelessDialog(ObjectId profileViewId, string helpKey, double eyeHeight)
        {
            HelpKey = helpKey;
        }
    }
}
