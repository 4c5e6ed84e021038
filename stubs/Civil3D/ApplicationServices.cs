// Stand-in for the host's Autodesk.AutoCAD.ApplicationServices: the application, its documents and the host's console I/O.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

[assembly: InternalsVisibleTo("accoreconsole")]
[assembly: InternalsVisibleTo("Tests")]

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }

    public sealed class DocumentCollection
    {
        public Document MdiActiveDocument { get; internal set; }

        // what the host prints, and the script lines that answer the prompts
        internal TextWriter Output { get; set; } = System.Console.Out;
        internal Queue<string> Answers { get; } = new Queue<string>();
    }

    public sealed class Document
    {
        internal Document(Database database, string name)
        {
            Database = database;
            Name = name;
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager => ApplicationServices.Application.DocumentManager;
    }
}
