using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Acad;

namespace DalnoLio
{
    // area G: xrefs and sheets
    public partial class Commands
    {
        // Yes or No at the prompt (Enter: Yes), or null when cancelled
        private static bool? AskYesNo(string message)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptKeywordOptions options = new PromptKeywordOptions("\n" + message);
            options.Keywords.Add("Yes");
            options.Keywords.Add("No");
            options.Keywords.Default = "Yes";
            PromptResult result = ed.GetKeywords(options);
            return result.Status == PromptStatus.OK ? result.StringResult == "Yes" : (bool?)null;
        }

        [CommandMethod("DalnoLio", "DOTOverlayXRefOnLayer", CommandFlags.Modal)]
        public void OverlayXRefOnLayer()
        {
            Run("DOTOverlayXRefOnLayer", XReferences.OverlayXRefonLayer);
        }

        [CommandMethod("DalnoLio", "DOTXRefsToOverlayAndRelativePathOnLayer", CommandFlags.Modal)]
        public void XRefsToOverlayAndRelativePathOnLayer()
        {
            Run("DOTXRefsToOverlayAndRelativePathOnLayer", () =>
            {
                bool? uniqueLayer = AskYesNo("Put each xref on its own layer");
                bool? relativePath = uniqueLayer == null ? null : AskYesNo("Make the paths relative");
                bool? overlay = relativePath == null ? null : AskYesNo("Make the xrefs overlays");
                bool? lockLayer = overlay == null ? null : AskYesNo("Lock the xref layers");
                if (lockLayer != null)
                {
                    XReferences.XRefsToOverlayAndRelativePathOnLayer(uniqueLayer.Value, relativePath.Value, overlay.Value, lockLayer.Value);
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTFindReplaceXRef", CommandFlags.Modal)]
        public void FindReplaceXRef()
        {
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
            Run("DOTPublishCollectionsManager", () => Sheets.PublishCollectionsManager(DalnoLioApplication.Setting("PublishCollectionsFolder"), DalnoLioApplication.Setting("BatchPublishDll"), "DOTPublishCollectionsManager"));
        }

        [CommandMethod("DalnoLio", "DOTCaptureImage", CommandFlags.Modal)]
        public void CaptureImage()
        {
            Run("DOTCaptureImage", () =>
            {
                string imageName = Ask("Imagery name");
                if (imageName != null)
                {
                    Sheets.CaptureImage(imageName);
                }
            });
        }
    }
}
