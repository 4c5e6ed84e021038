/*
 * Registers the alignment and profile commands of the DalnoLio group. Each one hands its command
 * name and its work to Run. Most pass a method group straight through. Those wrapped in a lambda
 * also pass a settings file path from DalnoLioApplication.Setting, their own command name, or
 * both. The Modal flag means no command can start while another command is active, so none of
 * these can run in the middle of another.
 */
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Civil3D;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio
{
    // alignments and profiles
    public partial class Commands
    {
        [CommandMethod("DalnoLio", "DOTAssignAlignmentStyles", CommandFlags.Modal)]
        public void AssignAlignmentStyles()
        {
            // The styles file path is read only when Run invokes the lambda, not when the command
            // is registered.
            Run("DOTAssignAlignmentStyles", () => Alignments.AssignAlignmentStyles(DalnoLioApplication.Setting("AlignmentStylesFile")));
        }

        [CommandMethod("DalnoLio", "DOTAdjustSuperelevationRunout", CommandFlags.Modal)]
        public void AdjustSuperelevationRunout()
        {
            // A method group is passed as it stands, so AdjustSuperelevationRunout takes no
            // arguments and asks for its own input.
            Run("DOTAdjustSuperelevationRunout", Alignments.AdjustSuperelevationRunout);
        }

        [CommandMethod("DalnoLio", "DOTCreateBeamguardAlignments", CommandFlags.Modal)]
        public void CreateBeamguardAlignments()
        {
            Run("DOTCreateBeamguardAlignments", Alignments.CreateAlignmentsFromBeamguardBlock);
        }

        [CommandMethod("DalnoLio", "DOTCreateCurbOffsetAlignments", CommandFlags.Modal)]
        public void CreateCurbOffsetAlignments()
        {
            Run("DOTCreateCurbOffsetAlignments", () => Alignments.CreateCurbOffsetAlignments());
        }

        [CommandMethod("DalnoLio", "DOTCheckSightDistance", CommandFlags.Modal)]
        public void CheckSightDistance()
        {
            Run("DOTCheckSightDistance", () => Alignments.CheckSightDistance("DOTCheckSightDistance"));
        }

        [CommandMethod("DalnoLio", "DOTCreateStaIncLbls", CommandFlags.Modal)]
        public void CreateStaIncLbls()
        {
            Run("DOTCreateStaIncLbls", Alignments.CreateStaIncLbls);
        }

        /// <summary>
        /// UsePickSet lets the profile view step use objects selected before the command started,
        /// instead of only prompting for them.
        /// </summary>
        [CommandMethod("DalnoLio", "DOTProfileViewElevRange", CommandFlags.Modal | CommandFlags.UsePickSet)]
        public void ProfileViewElevRange()
        {
            Run("DOTProfileViewElevRange", ProfileViews.ProfileViewElevRange);
        }

        [CommandMethod("DalnoLio", "DOTControlProfileEditor", CommandFlags.Modal | CommandFlags.UsePickSet)]
        public void ControlProfileEditor()
        {
            // The control profiles file comes before the command name, and both are read only when
            // the lambda runs.
            Run("DOTControlProfileEditor", () => Profiles.ControlProfileEditor(DalnoLioApplication.Setting("ControlProfilesFile"), "DOTControlProfileEditor"));
        }

        [CommandMethod("DalnoLio", "DOTCreateSuperProfiles", CommandFlags.Modal)]
        public void CreateSuperProfiles()
        {
            Run("DOTCreateSuperProfiles", () =>
            {
                // The using block disposes the dialog once ShowModalDialog returns, whichever way
                // it was closed. Passing false keeps AutoCAD from saving and restoring its size
                // and position.
                using (CreateSuperProfilesModalDialog dialog = new CreateSuperProfilesModalDialog("DOTCreateSuperProfiles"))
                {
                    AcApp.ShowModalDialog(AcApp.MainWindow.Handle, dialog, false);
                }
            });
        }

        /// <summary>
        /// The two SDMS commands differ only in which Alignments method builds the alignment, and
        /// each passes its own command name.
        /// </summary>
        [CommandMethod("DalnoLio", "DOTCreateAlignmentFromSDMSPIAli", CommandFlags.Modal)]
        public void CreateAlignmentFromSDMSPIAli()
        {
            Run("DOTCreateAlignmentFromSDMSPIAli", () => Alignments.CreateAlignmentFromSDMSPIAli("DOTCreateAlignmentFromSDMSPIAli"));
        }

        [CommandMethod("DalnoLio", "DOTCreateAlignmentFromSDMSPCPTAli", CommandFlags.Modal)]
        public void CreateAlignmentFromSDMSPCPTAli()
        {
            Run("DOTCreateAlignmentFromSDMSPCPTAli", () => Alignments.CreateAlignmentFromSDMSPCPTAli("DOTCreateAlignmentFromSDMSPCPTAli"));
        }

        [CommandMethod("DalnoLio", "DOTCheckIntersectionSightDistance", CommandFlags.Modal)]
        public void CheckIntersectionSightDistance()
        {
            // The intersection check and the profile check below call separate Alignments methods
            // from CheckSightDistance, each with its own command name.
            Run("DOTCheckIntersectionSightDistance", () => Alignments.CheckIntersectionSightDistance("DOTCheckIntersectionSightDistance"));
        }

        [CommandMethod("DalnoLio", "DOTCheckProfileSightDistance", CommandFlags.Modal)]
        public void CheckProfileSightDistance()
        {
            Run("DOTCheckProfileSightDistance", () => Alignments.CheckProfileSightDistance("DOTCheckProfileSightDistance"));
        }
    }
}
