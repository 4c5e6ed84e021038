/*
 * Provides the pipe network commands. Each passes its name to Run with a Networks method, except
 * the parts list insertion, which calls Styles.InsertPartsLists. The commands flagged UsePickSet
 * can work on objects selected before the command started. Some also pass their own command name
 * on. The styles assignment, the XML export and the parts list insertion take file paths from the
 * settings.
 */
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Civil3D;

namespace DalnoLio
{
    // pipe network jobs
    public partial class Commands
    {
        [CommandMethod("DalnoLio", "DOTMovePipeEnd", CommandFlags.Modal)]
        public void MovePipeEnd()
        {
            // Method groups such as MovePipeEnd take no arguments and gather their own input.
            Run("DOTMovePipeEnd", Networks.MovePipeEnd);
        }

        [CommandMethod("DalnoLio", "DOTCheckPayItems", CommandFlags.Modal)]
        public void CheckPayItems()
        {
            Run("DOTCheckPayItems", Networks.CheckPayItems);
        }

        [CommandMethod("DalnoLio", "DOTCheckPipeSeparationAtStructure", CommandFlags.Modal | CommandFlags.UsePickSet)]
        public void CheckPipeSeparationAtStructure()
        {
            // UsePickSet lets the separation check start from objects selected beforehand.
            Run("DOTCheckPipeSeparationAtStructure", Networks.CheckPipeSeparationAtStructure);
        }

        [CommandMethod("DalnoLio", "DOTRenamePipes", CommandFlags.Modal)]
        public void RenamePipes()
        {
            Run("DOTRenamePipes", Networks.RenamePipes);
        }

        [CommandMethod("DalnoLio", "DOTSwapNetworkParts", CommandFlags.Modal | CommandFlags.UsePickSet)]
        public void SwapNetworkParts()
        {
            // Objects selected before the command can be swapped thanks to UsePickSet, and the
            // command name is passed along.
            Run("DOTSwapNetworkParts", () => Networks.SwapNetworkParts("DOTSwapNetworkParts"));
        }

        [CommandMethod("DalnoLio", "DOTAdjustStructureSumps", CommandFlags.Modal | CommandFlags.UsePickSet)]
        public void AdjustStructureSumps()
        {
            Run("DOTAdjustStructureSumps", Networks.AdjustStructureSumps);
        }

        [CommandMethod("DalnoLio", "DOTAssignPipeNetworkStyles", CommandFlags.Modal)]
        public void AssignPipeNetworkStyles()
        {
            // The pipe network styles file path is read only when the lambda runs.
            Run("DOTAssignPipeNetworkStyles", () => Networks.AssignPipeNetworkStyles(DalnoLioApplication.Setting("PipeNetworkStylesFile")));
        }

        [CommandMethod("DalnoLio", "DOTPartsListOrganizer", CommandFlags.Modal)]
        public void PartsListOrganizer()
        {
            Run("DOTPartsListOrganizer", () => Networks.PartsListOrganizer("DOTPartsListOrganizer"));
        }

        [CommandMethod("DalnoLio", "DOTSwapPartsListStyles", CommandFlags.Modal)]
        public void SwapPartsListStyles()
        {
            Run("DOTSwapPartsListStyles", () => Networks.SwapPartsListStyles("DOTSwapPartsListStyles"));
        }

        [CommandMethod("DalnoLio", "DOTExportStructuresToCogoPtXML", CommandFlags.Modal)]
        public void ExportStructuresToCogoPtXML()
        {
            // The XML template path is read from the StructuresXmlTemplate setting and comes
            // before the command name.
            Run("DOTExportStructuresToCogoPtXML", () => Networks.ExportStructuresToCogoPtXML(DalnoLioApplication.Setting("StructuresXmlTemplate"), "DOTExportStructuresToCogoPtXML"));
        }

        [CommandMethod("DalnoLio", "DOTInsertPartsLists", CommandFlags.Modal)]
        public void InsertPartsLists()
        {
            // Three settings files go to InsertPartsLists in this order: the parts lists, the pay
            // items and the pay item categories.
            Run("DOTInsertPartsLists", () => Styles.InsertPartsLists(DalnoLioApplication.Setting("PartsListsFile"), DalnoLioApplication.Setting("PayItemFile"),
                DalnoLioApplication.Setting("PayItemCategoryFile")));
        }
    }
}
