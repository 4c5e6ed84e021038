// Stand-in for the host's COM automation API (Autodesk.AutoCAD.Interop): the application and its active document,
// to which commands are sent.
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AutoCAD.Interop
{
    public partial interface AcadApplication
    {
        AcadDocument ActiveDocument { get; }
    }

    public partial interface AcadDocument
    {
        void SendCommand(string Command);
    }

    public sealed partial class HostApplication : AcadApplication
    {
        public AcadDocument ActiveDocument => new HostDocument(ApplicationServices.Application.DocumentManager.MdiActiveDocument);
    }

    internal sealed class HostDocument : AcadDocument
    {
        private readonly ApplicationServices.Document document;

        internal HostDocument(ApplicationServices.Document document)
        {
            this.document = document;
        }

        // the host runs the command text; for now it shows it on its command line
        public void SendCommand(string Command)
        {
            ApplicationServices.Application.DocumentManager.Output.WriteLine("Command: " + Command);
        }
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    // the automation API's common objects: none is used yet (this keeps the namespace)
    internal static class NamespaceHolder
    {
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        public static object AcadApplication { get; } = new HostApplication();
    }
}
