// Stand-in for the host's Autodesk.Civil.DataShortcuts: the data shortcuts working folder and current project folder
// (host settings, empty until set), and the shortcut project a drawing is associated with (held in the drawing).
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.DataShortcuts
{
    public static partial class DataShortcuts
    {
        internal static string WorkingFolder { get; set; } = "";
        internal static string CurrentProjectFolder { get; set; } = "";

        public static string GetWorkingFolder() => WorkingFolder;

        public static void SetWorkingFolder(string folder)
        {
            WorkingFolder = folder;
        }

        public static string GetCurrentProjectFolder() => CurrentProjectFolder;

        // the id of the shortcut project the drawing is associated with, or "" when it has none
        public static string GetAssociateShortcutProjectIdFromDrawing(Database database) =>
            database.Objects.OfType<ShortcutProjectAssociation>().Select(a => a.ProjectId).FirstOrDefault() ?? "";
    }

    // the drawing's association with a data shortcut project
    public partial class ShortcutProjectAssociation : DBObject
    {
        public string ProjectId { get; set; } = "";
    }
}
