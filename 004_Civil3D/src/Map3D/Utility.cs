/*
 * Reads the active document's editor and transaction manager through the document manager on every
 * access, so each use follows whichever drawing is active at that moment.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace DalnoLio.Map3D
{
    // the active drawing's transactions and command line, for the Map 3D helpers
    internal static class Utility
    {
        internal static Editor Editor
        {
            get { return Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor; }
        }

        internal static TransactionManager TransactionManager
        {
            get { return Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager; }
        }

        /// <summary>
        /// Text goes to the command line as given, so callers start it with "\n" to begin a new
        /// line.
        /// </summary>
        internal static void ShowMessage(string message)
        {
            Editor.WriteMessage(message);
        }
    }
}
