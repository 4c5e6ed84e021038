// Stand-in for the host's opening and closing of drawings (Autodesk.AutoCAD.ApplicationServices): documents opened
// from drawing files, who holds a file, document locks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed partial class DocumentCollection
    {
        // the open documents, in the order they were opened
        private readonly List<Document> documents = new List<Document>();

        private IEnumerable<Document> OpenDocuments => MdiActiveDocument == null || documents.Contains(MdiActiveDocument)
            ? documents
            : new[] { MdiActiveDocument }.Concat(documents);

        // a new document joins the open ones, after them, and becomes the active one
        private Document Activate(Document document)
        {
            documents.Clear();
            documents.AddRange(OpenDocuments.ToList());
            documents.Add(document);
            MdiActiveDocument = document;
            DocumentActivated?.Invoke(this, new DocumentCollectionEventArgs(document));
            return document;
        }

        // reads the drawing file into a new document, which becomes the active one
        internal Document OpenDrawing(string fileName, bool forReadOnly)
        {
            string path = Path.GetFullPath(fileName);
            Database database = new Database(false, true);
            database.ReadDwgFile(path, forReadOnly ? FileShare.Read : FileShare.ReadWrite, false, "");
            Document document = new Document(database, path);
            return Activate(document);
        }

        // a new drawing from the template drawing file, named DrawingN.dwg (N: the first number no open document
        // uses), which becomes the active document; its database keeps the template's file name, as the host's does
        public Document Add(string templateFileName)
        {
            Database database = new Database(false, true);
            database.ReadDwgFile(Path.GetFullPath(templateFileName), FileShare.Read, false, "");
            int number = 1;
            while (IsOpen("Drawing" + number + ".dwg"))
            {
                number++;
            }
            Document document = new Document(database, Path.GetFullPath("Drawing" + number + ".dwg"));
            return Activate(document);
        }

        // takes the document out; when it was the active one, the last one opened before it becomes active
        internal void CloseDrawing(Document document)
        {
            List<Document> open = OpenDocuments.Where(d => d != document).ToList();
            documents.Clear();
            documents.AddRange(open);
            if (MdiActiveDocument == document)
            {
                MdiActiveDocument = open.LastOrDefault();
            }
        }

        internal bool IsOpen(string fileName) =>
            OpenDocuments.Any(d => string.Equals(Path.GetFullPath(d.Name), Path.GetFullPath(fileName), StringComparison.Ordinal));
    }

    public static partial class DocumentCollectionExtension
    {
        public static Document Open(this DocumentCollection docCol, string fileName, bool forReadOnly) => docCol.OpenDrawing(fileName, forReadOnly);
    }

    public static partial class DocumentExtension
    {
        // closes the document without saving it
        public static void CloseAndDiscard(this Document doc)
        {
            Application.DocumentManager.CloseDrawing(doc);
        }
    }

    // who holds a drawing file: here, whether a document of the host has it open
    public sealed partial class WhoHasInfo
    {
        internal WhoHasInfo(bool isFileLocked)
        {
            IsFileLocked = isFileLocked;
        }

        public bool IsFileLocked { get; }
    }

    public sealed partial class DocumentLock : IDisposable
    {
        internal DocumentLock()
        {
        }

        public void Dispose()
        {
        }
    }

    public sealed partial class Document
    {
        // the host runs one command at a time: a lock holds nothing back
        public DocumentLock LockDocument() => new DocumentLock();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static partial class Application
    {
        public static WhoHasInfo GetWhoHasInfo(string pathName) => new WhoHasInfo(DocumentManager.IsOpen(pathName));
    }
}
