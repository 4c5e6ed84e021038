/*
 * Provides the document and project file commands. The Modal ones work in the current drawing.
 * CreateDrawing and SyncProjectFiles carry the Session flag, so they run in the application
 * context that AutoCAD needs for creating or switching documents. Prompts are chained, and each is
 * asked only when the one before gave a non-null answer. The action runs only when the last answer
 * is non-null. The reference template list comes from SettingList and is turned into an array.
 */
using System.Linq;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Acad;
using DalnoLio.Civil3D;

namespace DalnoLio
{
    // documents and project files
    public partial class Commands
    {
        [CommandMethod("DalnoLio", "DOTCreateObjectFolders", CommandFlags.Modal)]
        public void CreateObjectFolders()
        {
            Run("DOTCreateObjectFolders", () => Doc.CreateObjectFolders(DalnoLioApplication.Setting("ObjectFoldersFile")));
        }

        [CommandMethod("DalnoLio", "DOTToggleRefTemplates", CommandFlags.Modal)]
        public void ToggleRefTemplates()
        {
            Run("DOTToggleRefTemplates", () =>
            {
                Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
                PromptKeywordOptions options = new PromptKeywordOptions("\nReference templates");
                options.Keywords.Add("On");
                options.Keywords.Add("Off");
                // GetKeywords returns the picked keyword in StringResult, and anything other than
                // "On" is passed as false.
                PromptResult state = ed.GetKeywords(options);
                // The log file is asked for only after a keyword is picked. A cancelled keyword
                // prompt leaves logFile null and skips the toggle.
                string logFile = state.Status == PromptStatus.OK ? AskText("\nLog file <none>: ") : null;
                if (logFile != null)
                {
                    Doc.ToggleRefTemplates(state.StringResult == "On", DalnoLioApplication.SettingList("ReferenceTemplates").ToArray(), logFile);
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTCreateDrawing", CommandFlags.Session)]
        public void CreateDrawing()
        {
            Run("DOTCreateDrawing", () => Doc.CreateDrawing(DalnoLioApplication.Setting("DrawingTemplate")));
        }

        [CommandMethod("DalnoLio", "DOTSyncProjectFiles", CommandFlags.Session)]
        public void SyncProjectFiles()
        {
            // The same ReferenceTemplates list used by the toggle is passed here, with the command
            // name after it.
            Run("DOTSyncProjectFiles", () => Doc.SyncProjectFiles(DalnoLioApplication.SettingList("ReferenceTemplates").ToArray(), "DOTSyncProjectFiles"));
        }

        [CommandMethod("DalnoLio", "DOTLoadReferenceTemplatePathUpdateEvent", CommandFlags.Modal)]
        public void LoadReferenceTemplatePathUpdateEvent()
        {
            // sent by the project sync: the template paths' text to find (';' between), its replacement, the names to
            // remove (';' between) and the log file; the listener edits the reference templates when they are attached next
            Run("DOTLoadReferenceTemplatePathUpdateEvent", () =>
            {
                // Cancelling any prompt leaves every later answer null, so the listener is added
                // only once all four answers are in.
                string find = AskText("\nFind: ");
                string replace = find == null ? null : AskText("\nReplace: ");
                string remove = replace == null ? null : AskText("\nRemove: ");
                string logFile = remove == null ? null : AskText("\nLog file: ");
                if (logFile != null)
                {
                    new ReferenceTemplates(find, replace, remove, logFile).AddReferenceTemplateListener();
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTPurgeRefs", CommandFlags.Modal)]
        public void PurgeRefs()
        {
            Run("DOTPurgeRefs", () =>
            {
                // The using block disposes the dialog when ShowModalDialog returns. Passing false
                // keeps AutoCAD from storing its size and position.
                using (PurgeRefsModalDialog dialog = new PurgeRefsModalDialog("DOTPurgeRefs"))
                {
                    Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow.Handle, dialog, false);
                }
            });
        }
    }
}
