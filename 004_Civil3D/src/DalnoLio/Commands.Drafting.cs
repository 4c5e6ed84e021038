/*
 * Passes file paths from DalnoLioApplication.Setting, plus two names read straight from the
 * Settings indexer, to the Drafting methods that need them.
 */
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Acad;

namespace DalnoLio
{
    // the drafting commands whose methods take arguments (the others are Drafting's own); the standard drawings
    // and names come from DalnoLio.settings
    public partial class Commands
    {
        /// <summary>
        /// DocExclusiveLock locks the drawing for the whole command. UsePickSet lets the
        /// multileader step use objects selected before it started.
        /// </summary>
        [CommandMethod("DalnoLio", "WDOT_Create_Typicals_Mleader", CommandFlags.UsePickSet | CommandFlags.DocExclusiveLock)]
        public void CreateTypicalsMleader()
        {
            Run("WDOT_Create_Typicals_Mleader", () => Drafting.DrawMultileader(DalnoLioApplication.Setting("StandardMleaderStylesFile")));
        }

        [CommandMethod("DalnoLio", "WDOT_Create_Mapping", CommandFlags.Session)]
        public void CreateMapping()
        {
            // The Session flag runs this command in the application context rather than inside one
            // drawing. Four standard files and the mapping text style name are passed in that
            // order.
            Run("WDOT_Create_Mapping", () => Drafting.CreateMappingFile(DalnoLioApplication.Setting("StandardTextStylesFile"), DalnoLioApplication.Setting("StandardLinetypesFile"),
                DalnoLioApplication.Setting("StandardLayersFile"), DalnoLioApplication.Setting("MarkerSymbolsFile"), DalnoLioApplication.Settings["MappingTextStyle"]));
        }

        [CommandMethod("DalnoLio", "WDOT_Create_Photo_Markers_Per_Photo", CommandFlags.Session)]
        public void CreatePhotoMarkersPerPhoto()
        {
            // The marker symbols file comes from Setting, while the block name is read through the
            // Settings indexer.
            Run("WDOT_Create_Photo_Markers_Per_Photo", () => Drafting.CreatePhotoMarkerPerPhoto(DalnoLioApplication.Setting("MarkerSymbolsFile"), DalnoLioApplication.Settings["PhotoMarkerBlock"]));
        }
    }
}
