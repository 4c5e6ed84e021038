// Stand-in for the host's COM automation API (Autodesk.AutoCAD.Interop): the application and its active document,
// to which commands are sent.
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AutoCAD.Interop
{
    public partial interface AcadApplication
    {
        AcadDocument ActiveDocument { get; }
        string Path { get; }
    }

    public partial interface AcadDocument
    {
        void SendCommand(string Command);
    }

    public sealed partial class HostApplication : AcadApplication
    {
        public AcadDocument ActiveDocument => new HostDocument(ApplicationServices.Application.DocumentManager.MdiActiveDocument);

        // the host program's folder (with its separator at the end)
        public string Path => System.IO.Path.GetDirectoryName(typeof(HostApplication).Assembly.Location) + System.IO.Path.DirectorySeparatorChar;
    }

    public sealed class HostDocument : AcadDocument
    {
        private readonly ApplicationServices.Document document;

        internal HostDocument(ApplicationServices.Document document)
        {
            this.document = document;
        }

        // the host runs the command text at once, its lines as script lines (a command, then the answers to its prompts)
        public void SendCommand(string Command)
        {
            ApplicationServices.DocumentCollection manager = ApplicationServices.Application.DocumentManager;
            int rest = manager.Answers.Count;
            manager.PushAnswers(Command.Split('\n'));
            while (manager.Answers.Count > rest)
            {
                string line = manager.Answers.Dequeue().Trim();
                if (line.Length > 0)
                {
                    manager.Execute(line);
                }
            }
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
        public static dynamic AcadApplication { get; } = new HostApplication();
    }
}
