// Stand-in for the host's Autodesk.AutoCAD.ApplicationServices: the application, its documents and the host's console I/O.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using System.IO;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

[assembly: InternalsVisibleTo("accoreconsole")]
[assembly: InternalsVisibleTo("Tests")]

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        private static readonly Dictionary<string, object> systemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            ["OSMODE"] = 4133,
            ["CMDECHO"] = (short)1,
            ["DYNMODE"] = (short)3,
            ["SNAPANG"] = 0.0,
            ["CVPORT"] = (short)2,
            ["FILEDIA"] = (short)1,
            ["CLAYER"] = "0",
            ["SCREENSIZE"] = new Point2d(1920, 1080),
            ["CANNOSCALE"] = "1:1",
            ["CMLEADERSTYLE"] = "Standard",
            ["CELTSCALE"] = 1.0,
            ["CELTYPE"] = "BYLAYER"
        };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static UserConfigurationManager UserConfigurationManager { get; } = new UserConfigurationManager();

        // the view's size and center come from the active document's current view
        public static object GetSystemVariable(string name)
        {
            ViewTableRecord view = DocumentManager.MdiActiveDocument?.Editor.View;
            switch (name.ToUpperInvariant())
            {
                case "VIEWSIZE":
                    return view.Height;
                case "VIEWCTR":
                    return new Point3d(view.CenterPoint.X, view.CenterPoint.Y, 0);
                case "VIEWTWIST":
                    return view.ViewTwist;
                case "DWGPREFIX":
                    return Path.GetDirectoryName(DocumentManager.MdiActiveDocument.Name) + Path.DirectorySeparatorChar;
                case "CTAB":
                case "TILEMODE":
                case "DWGTITLED":
                case "DWGNAME":
                    return DocumentVariable(name.ToUpperInvariant());
                case "CANNOSCALEVALUE":
                    return AnnotationScale.Parse((string)systemVariables["CANNOSCALE"]).Scale;
            }
            if (!systemVariables.TryGetValue(name, out object value))
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            }
            return value;
        }

        public static void SetSystemVariable(string name, object value)
        {
            if (SetDocumentVariable(name, value))
            {
                return;
            }
            CheckSystemVariable(name, value);
            systemVariables[name] = value;
            SystemVariableSet(name);
        }

        public static void ShowAlertDialog(string message)
        {
            // The message goes to the host's output as a line of text, where AutoCAD shows a modal
            // alert dialog and waits for the user to close it.
            DocumentManager.Output.WriteLine(message);
        }
    }

    public sealed partial class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; }

        // what the host prints, the script lines that answer the prompts, and how it runs a command line
        internal TextWriter Output { get; set; } = System.Console.Out;
        internal Queue<string> Answers { get; } = new Queue<string>();
        internal Action<string> Execute { get; set; }

        // the commands running now, and what was sent to the host meanwhile: it runs once they have ended
        internal int CommandsRunning { get; set; }
        internal Queue<string> Sent { get; } = new Queue<string>();

        // lines to be read before the rest of the script
        internal void PushAnswers(IEnumerable<string> lines)
        {
            List<string> rest = lines.Concat(Answers).ToList();
            Answers.Clear();
            rest.ForEach(Answers.Enqueue);
        }
    }

    public interface IConfigurationSection : IDisposable
    {
        bool ContainsSubsection(string name);
        IConfigurationSection OpenSubsection(string name);
        object ReadProperty(string name, object defaultValue);
    }

    // the user's profile settings, held in memory: subsections by path, and named values
    public sealed partial class UserConfigurationManager
    {
        private readonly ConfigurationSection profile = new ConfigurationSection();

        public IConfigurationSection OpenCurrentProfile() => profile;
    }

    internal sealed class ConfigurationSection : IConfigurationSection
    {
        private readonly Dictionary<string, ConfigurationSection> subsections = new Dictionary<string, ConfigurationSection>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public bool ContainsSubsection(string name) => subsections.ContainsKey(name);

        public IConfigurationSection OpenSubsection(string name) => subsections[name];

        public object ReadProperty(string name, object defaultValue) => properties.TryGetValue(name, out object value) ? value : defaultValue;

        public void Dispose()
        {
        }
    }

    public sealed partial class Document
    {
        internal Document(Database database, string name)
        {
            Database = database;
            Name = name;
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; internal set; }
        public GraphicsSystem.Manager GraphicsManager { get; } = new GraphicsSystem.Manager();

        // the text runs as script lines once the current command has ended (before the script's next line)
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            // activate, wrapUpInactiveDoc and echoCommand are ignored in this stub, whereas
            // AutoCAD uses them to decide whether the document is activated and whether the
            // command is echoed.
            DocumentCollection documents = Application.DocumentManager;
            foreach (string line in command.TrimEnd('\n').Split('\n'))
            {
                (documents.CommandsRunning > 0 ? documents.Sent : documents.Answers).Enqueue(line);
            }
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static partial class Application
    {
        public static DocumentCollection DocumentManager => ApplicationServices.Application.DocumentManager;
        public static UserConfigurationManager UserConfigurationManager => ApplicationServices.Application.UserConfigurationManager;

        public static object GetSystemVariable(string name) => ApplicationServices.Application.GetSystemVariable(name);
        public static void SetSystemVariable(string name, object value) => ApplicationServices.Application.SetSystemVariable(name, value);
        public static void ShowAlertDialog(string message) => ApplicationServices.Application.ShowAlertDialog(message);
    }
}

namespace Autodesk.AutoCAD.GraphicsSystem
{
    // the graphics of a document: one view a viewport, looking at the editor's current view
    public partial class Manager
    {
        /// <summary>
        /// viewportNumber is ignored, so every number gives the same freshly built view, whereas
        /// AutoCAD returns the graphics view of the viewport with that number.
        /// </summary>
        public View GetCurrentAcGsView(int viewportNumber)
        {
            Autodesk.AutoCAD.DatabaseServices.ViewTableRecord view = ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.View;
            Point3d target = view.Target;
            Vector3d direction = view.ViewDirection;
            return new View { Target = target, Position = target + direction, UpVector = Matrix3d.PlaneToWorld(direction).Apply(new Point3d(0, 1, 0)) - Point3d.Origin };
        }
    }

    public partial class View
    {
        public Point3d Target { get; internal set; }
        public Point3d Position { get; internal set; }
        public Vector3d UpVector { get; internal set; }
    }
}
