using Autodesk.AutoCAD.ApplicationServices;

using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    public static class Corridors
    {
        /// <summary>Public Method to assign corridor targets. This method allows for the HelpKey to be passed from the calling application.</summary>
        /// <param name="helpKey"></param>
        public static void AssignCorridorTargets(string sampleDirectory, string helpKey)
        {
            // The dialog is disposed once the modal call returns, and passing false stops AutoCAD
            // from remembering its size and position.
            using (AssignCrdrTargetsModalDialog acmModal = new AssignCrdrTargetsModalDialog(sampleDirectory, helpKey))
            {
                // Displat the dialog
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, acmModal, false);
            }
        }
    }
}
