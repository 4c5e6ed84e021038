/*
 * Registers an AutoCAD extension that prints a notice when loaded and exposes the PipeAlongProfile
 * command, which hands all its work to PipeUtils.ProfileViewTool.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DRATENIA
{
    public class MainClass : IExtensionApplication
    {
        public void Initialize()
        {
            // AutoCAD calls Initialize when the assembly loads; it writes the notice to the
            // command line of the document active at that moment.
            AcApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nCustomization Loaded. The command \"PipeAlongProfile\" is now accessible.\nDisclaimer: This customization is still being vetted and refined. No responsibility will be taken for errors, failures, loss of work, or other issues related to using this customization. \nIf you have any quesitons about these commands or you run into any errors, please contact Jane Doe (jane.doe@agency.example).");
        }

        /// <summary>
        /// Required by IExtensionApplication; nothing runs on unload.
        /// </summary>
        public void Terminate()
        {
        }
        /// <summary>
        /// UsePickSet lets the command see objects already selected before it was typed.
        /// </summary>
        [CommandMethod("PipeAlongProfile", CommandFlags.UsePickSet)]
        public void PipeAlongProfile()
        {
            // Automatically starts as soon as this command is called!
            PipeUtils.ProfileViewTool();
        }
    }
}
