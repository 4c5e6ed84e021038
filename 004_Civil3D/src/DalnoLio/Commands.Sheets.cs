/*
 * Provides the xref, layout, page setup, publishing and image capture commands. Most pass a method
 * or lambda to Run. The layout import goes through RunOnFileAndName, which receives the layout
 * name prompt and Sheets.ImportLayout. Image capture goes through RunOnAnswer with the imagery
 * name prompt.
 */
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Acad;

namespace DalnoLio
{
    // xrefs and sheets
    public partial class Commands
    {
        [CommandMethod("DalnoLio", "DOTOverlayXRefOnLayer", CommandFlags.Modal)]
        public void OverlayXRefOnLayer()
        {
            // OverlayXRefOnLayer is passed as a method group and gathers its own input.
            Run("DOTOverlayXRefOnLayer", XReferences.OverlayXRefOnLayer);
        }

        [CommandMethod("DalnoLio", "DOTXRefsToOverlayAndRelativePathOnLayer", CommandFlags.Modal)]
        public void XRefsToOverlayAndRelativePathOnLayer()
        {
            Run("DOTXRefsToOverlayAndRelativePathOnLayer", () =>
            {
                // The four answers come back in question order and map one to one onto the
                // parameters: own layer, relative paths, overlays and locked layers. A null array
                // ends the command with no change.
                bool[] answers = AskYesNo("\nPut each xref on its own layer?", "\nMake the paths relative?", "\nMake the xrefs overlays?", "\nLock the xref layers?");
                if (answers != null)
                {
                    XReferences.XRefsToOverlayAndRelativePathOnLayer(answers[0], answers[1], answers[2], answers[3]);
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTFindReplaceXRef", CommandFlags.Modal)]
        public void FindReplaceXRef()
        {
            // The command name is passed on to the find and replace step, as it is for the
            // orphaned image removal below.
            Run("DOTFindReplaceXRef", () => XReferences.FindReplaceXRef("DOTFindReplaceXRef"));
        }

        [CommandMethod("DalnoLio", "DOTRemoveOrphanedImages", CommandFlags.Modal)]
        public void RemoveOrphanedImages()
        {
            Run("DOTRemoveOrphanedImages", () => XReferences.RemoveOrphanedImages("DOTRemoveOrphanedImages"));
        }

        [CommandMethod("DalnoLio", "DOTAlignViewport", CommandFlags.Modal)]
        public void AlignViewport()
        {
            Run("DOTAlignViewport", Sheets.AlignViewport);
        }

        [CommandMethod("DalnoLio", "DOTImportLayout", CommandFlags.Modal)]
        public void ImportLayout()
        {
            // ImportLayout is handed over as a method taking the chosen file and the layout name.
            RunOnFileAndName("DOTImportLayout", "Layout name", Sheets.ImportLayout);
        }

        [CommandMethod("DalnoLio", "DOTApplyPageSetup", CommandFlags.Modal)]
        public void ApplyPageSetup()
        {
            Run("DOTApplyPageSetup", () => Sheets.ApplyPageSetup("DOTApplyPageSetup"));
        }

        [CommandMethod("DalnoLio", "DOTPublishCollectionsManager", CommandFlags.Modal)]
        public void PublishCollectionsManager()
        {
            // Publishing gets the collections folder and the batch publish DLL path from the
            // settings, followed by the command name.
            Run("DOTPublishCollectionsManager", () => Sheets.PublishCollectionsManager(DalnoLioApplication.Setting("PublishCollectionsFolder"), DalnoLioApplication.Setting("BatchPublishDll"), "DOTPublishCollectionsManager"));
        }

        [CommandMethod("DalnoLio", "DOTCaptureImage", CommandFlags.Modal)]
        public void CaptureImage()
        {
            RunOnAnswer("DOTCaptureImage", "Imagery name", imageName => Sheets.CaptureImage(imageName));
        }
    }
}
