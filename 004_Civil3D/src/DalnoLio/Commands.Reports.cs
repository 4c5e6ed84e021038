/*
 * Provides the report commands. Each hands its name and a Reports method to Run. Most also pass
 * the command name on, and the points-to-surface and earthwork reports first add a template path
 * from the settings. The CDP integrity and parcel legal description reports each gather one extra
 * value before the report runs: a yes/no answer and a county list.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Civil3D;

namespace DalnoLio
{
    // reports
    public partial class Commands
    {
        [CommandMethod("DalnoLio", "DOTReportAreas", CommandFlags.Modal)]
        public void ReportAreas()
        {
            Run("DOTReportAreas", () => Reports.Areas("DOTReportAreas"));
        }

        [CommandMethod("DalnoLio", "DOTReportLengths", CommandFlags.Modal)]
        public void ReportLengths()
        {
            Run("DOTReportLengths", () => Reports.Lengths("DOTReportLengths"));
        }

        [CommandMethod("DalnoLio", "DOTReportCourseTable", CommandFlags.Modal)]
        public void ReportCourseTable()
        {
            Run("DOTReportCourseTable", () => Reports.CourseTable("DOTReportCourseTable"));
        }

        [CommandMethod("DalnoLio", "DOTReportCDPIntegrity", CommandFlags.Modal)]
        public void ReportCDPIntegrity()
        {
            Run("DOTReportCDPIntegrity", () =>
            {
                // A null answer array means the question was cancelled, and no report runs.
                // Otherwise answers[0] is passed as the choice to check every .zip of a folder.
                bool[] answers = AskYesNo("\nCheck every .zip of a folder?");
                if (answers != null)
                {
                    Reports.CDPIntegrity("DOTReportCDPIntegrity", answers[0]);
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTReportFeatureLineDescriptions", CommandFlags.Modal)]
        public void ReportFeatureLineDescriptions()
        {
            // The two feature line reports are passed as method groups and take no arguments.
            Run("DOTReportFeatureLineDescriptions", Reports.FeatureLineDescriptions);
        }

        [CommandMethod("DalnoLio", "DOTReportFeatureLineStationOffsets", CommandFlags.Modal)]
        public void ReportFeatureLineStationOffsets()
        {
            Run("DOTReportFeatureLineStationOffsets", Reports.FeatureLineStationOffsets);
        }

        [CommandMethod("DalnoLio", "DOTReportParcelLegalDescription", CommandFlags.Modal)]
        public void ReportParcelLegalDescription()
        {
            // The Counties setting is read when the command starts, outside Run. A missing setting
            // leaves counties null, which becomes an empty array below.
            DalnoLioApplication.Settings.TryGetValue("Counties", out string counties);
            // Counties are split on ';' with empty entries dropped and no trimming. For example,
            // "A;;B;" gives A and B, while "A; B" keeps the space in " B".
            Run("DOTReportParcelLegalDescription", () => Reports.ParcelLegalDescription("DOTReportParcelLegalDescription",
                (counties ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)));
        }

        [CommandMethod("DalnoLio", "DOTReportSlopeStakes", CommandFlags.Modal)]
        public void ReportSlopeStakes()
        {
            Run("DOTReportSlopeStakes", () => Reports.SlopeStakes("DOTReportSlopeStakes"));
        }

        [CommandMethod("DalnoLio", "DOTReportStationOffsetElevation", CommandFlags.Modal)]
        public void ReportStationOffsetElevation()
        {
            Run("DOTReportStationOffsetElevation", () => Reports.StationOffsetElevation("DOTReportStationOffsetElevation"));
        }

        [CommandMethod("DalnoLio", "DOTReportStyles", CommandFlags.Modal)]
        public void ReportStyles()
        {
            // StylesReport is passed as a method group, so it takes no arguments.
            Run("DOTReportStyles", Reports.StylesReport);
        }

        [CommandMethod("DalnoLio", "DOTReportSuperelevation", CommandFlags.Modal)]
        public void ReportSuperelevation()
        {
            Run("DOTReportSuperelevation", () => Reports.Superelevation("DOTReportSuperelevation"));
        }

        [CommandMethod("DalnoLio", "DOTReportUnitsZone", CommandFlags.Modal)]
        public void ReportUnitsZone()
        {
            Run("DOTReportUnitsZone", () => Reports.UnitsAndZone("DOTReportUnitsZone"));
        }

        [CommandMethod("DalnoLio", "DOTReportPointsToSurface", CommandFlags.Modal)]
        public void ReportPointsToSurface()
        {
            // The template path from PointsToSurfaceTemplate comes before the command name.
            Run("DOTReportPointsToSurface", () => Reports.PointsToSurfaceComparison(DalnoLioApplication.Setting("PointsToSurfaceTemplate"), "DOTReportPointsToSurface"));
        }

        [CommandMethod("DalnoLio", "DOTReport3DSurfaceAreas", CommandFlags.Modal)]
        public void Report3DSurfaceAreas()
        {
            Run("DOTReport3DSurfaceAreas", () => Reports.SurfaceAreas("DOTReport3DSurfaceAreas"));
        }

        [CommandMethod("DalnoLio", "DOTReportAlignmentDescriptions", CommandFlags.Modal)]
        public void ReportAlignmentDescriptions()
        {
            Run("DOTReportAlignmentDescriptions", () => Reports.AlignmentDescriptions("DOTReportAlignmentDescriptions"));
        }

        [CommandMethod("DalnoLio", "DOTReportCulvertAndStormQTO", CommandFlags.Modal)]
        public void ReportCulvertAndStormQTO()
        {
            Run("DOTReportCulvertAndStormQTO", () => Reports.CulvertAndStormQTO("DOTReportCulvertAndStormQTO"));
        }

        [CommandMethod("DalnoLio", "DOTReportEarthworkDetail", CommandFlags.Modal)]
        public void ReportEarthworkDetail()
        {
            // The earthwork template path is read when the lambda runs and comes before the
            // command name.
            Run("DOTReportEarthworkDetail", () => Reports.EarthworkDetail(DalnoLioApplication.Setting("EarthworkTemplate"), "DOTReportEarthworkDetail"));
        }
    }
}
