/*
 * Provides the surface, corridor, assembly, COGO point and style commands. Calls go to the
 * DalnoLio.Civil3D namespace and are written as Civil3D.X. This file has no using for that
 * namespace, and such a name inside namespace DalnoLio resolves there. Settings supply the file
 * paths and catalog list the jobs read. The UsePickSet commands can use objects selected before
 * they start.
 */
using System.Linq;
using Autodesk.AutoCAD.Runtime;

namespace DalnoLio
{
    // the surface, corridor, assembly, style and COGO point jobs
    public partial class Commands
    {
        [CommandMethod("DalnoLio", "DOTCreateCorridorSurfaces", CommandFlags.Modal)]
        public void CreateCorridorSurfaces()
        {
            // The corridor surfaces file path is read only when the lambda runs.
            Run("DOTCreateCorridorSurfaces", () => Civil3D.TinSurfaces.CreateCorridorSurfaces(DalnoLioApplication.Setting("CorridorSurfacesFile")));
        }

        [CommandMethod("DalnoLio", "DOTCreateWallSurface", CommandFlags.Modal)]
        public void CreateWallSurface()
        {
            // CreateWallSurface and PasteAssembly below are called from lambdas with no arguments.
            Run("DOTCreateWallSurface", () => Civil3D.TinSurfaces.CreateWallSurface());
        }

        [CommandMethod("DalnoLio", "DOTCreateMappingSurface", CommandFlags.Modal)]
        public void CreateMappingSurface()
        {
            Run("DOTCreateMappingSurface", Civil3D.TinSurfaces.CreateMappingSurfaceFromPntFlt);
        }

        [CommandMethod("DalnoLio", "DOTShrinkwrapCorridorSurface", CommandFlags.Modal)]
        public void ShrinkwrapCorridorSurface()
        {
            Run("DOTShrinkwrapCorridorSurface", () => Civil3D.TinSurfaces.ShrinkwrapCorridorSurface("DOTShrinkwrapCorridorSurface"));
        }

        [CommandMethod("DalnoLio", "DOTCreateVerificationSurface", CommandFlags.Modal)]
        public void CreateVerificationSurface()
        {
            // The verification surface template path comes before the command name.
            Run("DOTCreateVerificationSurface", () => Civil3D.TinSurfaces.CreateVerificationSurface(DalnoLioApplication.Setting("VerificationSurfaceTemplate"), "DOTCreateVerificationSurface"));
        }

        [CommandMethod("DalnoLio", "DOTAssignCorridorTargets", CommandFlags.Modal)]
        public void AssignCorridorTargets()
        {
            // CorridorTargetSamples is read through Setting and comes before the command name.
            Run("DOTAssignCorridorTargets", () => Civil3D.Corridors.AssignCorridorTargets(DalnoLioApplication.Setting("CorridorTargetSamples"), "DOTAssignCorridorTargets"));
        }

        [CommandMethod("DalnoLio", "DOTCopyAssembly", CommandFlags.Modal | CommandFlags.UsePickSet)]
        public void CopyAssembly()
        {
            // UsePickSet lets CopyAssembly and LabelAssemblies start from assemblies already
            // selected.
            Run("DOTCopyAssembly", Civil3D.Assemblies.CopyAssembly);
        }

        [CommandMethod("DalnoLio", "DOTPasteAssembly", CommandFlags.Modal)]
        public void PasteAssembly()
        {
            Run("DOTPasteAssembly", () => Civil3D.Assemblies.PasteAssembly());
        }

        [CommandMethod("DalnoLio", "DOTBumpAssemblyLabelSizes", CommandFlags.Modal)]
        public void BumpAssemblyLabelSizes()
        {
            Run("DOTBumpAssemblyLabelSizes", Civil3D.Assemblies.BumpAssemblyLabelSizes);
        }

        [CommandMethod("DalnoLio", "DOTLabelAssemblies", CommandFlags.Modal | CommandFlags.UsePickSet)]
        public void LabelAssemblies()
        {
            Run("DOTLabelAssemblies", Civil3D.Assemblies.LabelAssemblies);
        }

        [CommandMethod("DalnoLio", "DOTResetSubassemblyCodes", CommandFlags.Modal | CommandFlags.UsePickSet)]
        public void ResetSubassemblyCodes()
        {
            // The catalog list from SettingList is passed as it comes, without the ToArray the
            // document commands use.
            Run("DOTResetSubassemblyCodes", () => Civil3D.Assemblies.ResetSubassemblyCodes(DalnoLioApplication.SettingList("SubassemblyCatalogs")));
        }

        [CommandMethod("DalnoLio", "DOTPointSOUDP", CommandFlags.Modal)]
        public void PointSOUDP()
        {
            Run("DOTPointSOUDP", () =>
            {
                // IsRunning keeps a second copy of the modeless dialog from opening while one is
                // up. A new dialog is created only on a run that finds none.
                if (!Civil3D.PointSOUDPModelessDialog.IsRunning)
                {
                    // ShowModelessDialog returns while the dialog stays open, so the dialog is not
                    // put in a using block here.
                    Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow.Handle,
                        new Civil3D.PointSOUDPModelessDialog("DOTPointSOUDP"), false);
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTImportPointStyles", CommandFlags.Modal)]
        public void ImportPointStyles()
        {
            // RunOnFile receives the "dwg" extension and a method that takes the chosen file.
            RunOnFile("DOTImportPointStyles", "dwg", Civil3D.Styles.ImportPointStylesFromFile);
        }

        [CommandMethod("DalnoLio", "DOTImportCodeSetStyles", CommandFlags.Modal)]
        public void ImportCodeSetStyles()
        {
            RunOnFileAndName("DOTImportCodeSetStyles", "Code set style names, separated by commas",
                (file, names) => Civil3D.Styles.ImportCodeSetStylesFromFile(file, names.Split(',').Select(n => n.Trim()).ToList()));
        }

        [CommandMethod("DalnoLio", "DOTImportAllCodeSetStyles", CommandFlags.Modal)]
        public void ImportAllCodeSetStyles()
        {
            // Unlike the command above, this import asks for no names and passes only the chosen
            // drawing file.
            RunOnFile("DOTImportAllCodeSetStyles", "dwg", Civil3D.Styles.ImportAllCodeSetStylesFromFile);
        }
    }
}
