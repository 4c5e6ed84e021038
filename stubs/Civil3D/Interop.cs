// Stand-in for the host's COM automation API (Autodesk.AutoCAD.Interop): the application and its active document,
// to which commands are sent.
using System.Collections.Generic;
using System.Linq;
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
            List<string> lines = Command.Split('\n').ToList();
            // a space ends the command's name: what follows it on the line answers its first prompt (an AutoLISP expression stays whole)
            int space = lines[0].StartsWith("(") ? -1 : lines[0].IndexOf(' ');
            if (space > 0)
            {
                lines.Insert(1, lines[0].Substring(space + 1).TrimEnd());
                lines[0] = lines[0].Substring(0, space);
            }
            manager.PushAnswers(lines);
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
