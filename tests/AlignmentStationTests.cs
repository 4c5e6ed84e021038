/*
 * Tests the station rules of Alignments_Support against data/civil.dwg. Each test first calls
 * OpenCL, which opens the drawing and looks up the centreline. Prompt answers and dialog handlers
 * are queued before the call that consumes them. Because of the station equation, stations from
 * 3+10 to 4+00 occur twice, and that range drives most of the expected values.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using DalnoLio;
using Xunit;
using static DalnoLio.Civil3D.Alignments_Support;

namespace Tests
{
    // the Civil core's station rules (Alignments_Support) on data/civil.dwg: CL runs from raw 0 to 1000 and is
    // restationed at raw 400 from 4+00 back to 3+10 ahead
    public class AlignmentStationTests
    {
        /// <summary>
        /// Host.Run loads the drawing, then the name is looked up in lower case, so every test also
        /// depends on the lookup matching "CL" regardless of case.
        /// </summary>
        private static ObjectId OpenCL()
        {
            Host.Run(Host.Data("civil.dwg"));
            return GetAlignmentIdByName("cl");
        }

        [Fact]
        public void AlignmentsAreFoundByNameInAnyCaseAndListedByKind()
        {
            ObjectId cl = OpenCL();

            // Handles print as hexadecimal, so "10" is the handle string and not a decimal id.
            Assert.Equal("10", cl.Handle.ToString());
            // An unknown name gives a null ObjectId rather than throwing.
            Assert.True(GetAlignmentIdByName("No such").IsNull);
            Assert.Equal(new[] { "CL", "Curb 1", "Ramp 9", "Ramp 10" }, GetAlignmentNames(false));
            Assert.Equal(new[] { "Ramp 9", "Ramp 10" }, GetAlignmentNames(true));
            Assert.Equal(new[] { "Ramp 9" }, GetAlignmentNames(true, false));
            Assert.Equal(new[] { "Curb 1" }, GetAlignmentNames(AlignmentType.Offset));
        }

        [Fact]
        public void RawStationsReadWithTheEquationsToThePrecisionAsked()
        {
            ObjectId cl = OpenCL();

            Assert.Equal("2+50.00", GetStationWithEqAndPrecision(cl, 250));
            // Raw 450.0042 lies ahead of the equation, so its station is 450.0042 - 400 + 310 =
            // 360.0042. At three decimals that reads 3+60.004.
            Assert.Equal("3+60.004", GetStationWithEqAndPrecision("CL", 450.0042, 3, false));
            // Raw 999.996 gives station 909.996. With the last argument false it reads 9+10.00;
            // with true the test expects 9+09.99 instead.
            Assert.Equal("9+10.00", GetStationWithEqAndPrecision(cl, 999.996, 2, false));
            Assert.Equal("9+09.99", GetStationWithEqAndPrecision(cl, 999.996, 2, true));
            Assert.Equal("-0+05.0", GetStationStringWithPrecision(-5, 1));
            Assert.Equal(string.Empty, GetStationWithEqAndPrecision("No such", 10));
        }

        [Fact]
        public void StationsGiveTheirRawStationAndNaNOutOfRange()
        {
            ObjectId cl = OpenCL();

            // Station 2+50 comes before 3+10, so it occurs only once. Its raw station is 250 and
            // no dialog is shown.
            Assert.Equal(250, GetRawStation(cl, 250, "Duplicate Station Selection", "Select raw station"));
            // 8+50 exists only ahead of the equation: 850 - 310 + 400 = 940.
            Assert.Equal(940, GetRawStation(cl, 850, "Duplicate Station Selection", "Select raw station"), 9);
            // 9+50 would be raw 1040, past the alignment's end at 1000, so the result is NaN.
            Assert.True(double.IsNaN(GetRawStation(cl, 950, "Duplicate Station Selection", "Select raw station")));
            Assert.True(double.IsNaN(GetRawStation(cl, -5, "Duplicate Station Selection", "Select raw station", false, false)));
        }

        [Fact]
        public void AStationThatComesTwiceIsAskedForAndCancelGivesNaN()
        {
            ObjectId cl = OpenCL();

            // The handler must be registered before GetRawStation, because the modal dialog blocks
            // the call. Station 3+50 is both raw 350 (back) and raw 440 (ahead), and index 1 picks
            // the ahead one.
            Dialogs.WhenShown<ListBoxModalDialog>(dialog =>
            {
                Dialogs.Control<ListBox>(dialog, "lstBxItems").SelectedIndex = 1;
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });
            Assert.Equal(440, GetRawStation(cl, 350, "Duplicate Station Selection", "Select raw station"), 9);

            Dialogs.WhenShown<ListBoxModalDialog>(dialog => Dialogs.Control<Button>(dialog, "btnCancel").PerformClick());
            Assert.True(double.IsNaN(GetRawStation(cl, 350, "Duplicate Station Selection", "Select raw station")));
        }

        [Fact]
        public void StationSetsStepByStationAcrossTheEquation()
        {
            ObjectId cl = OpenCL();

            // Between raw 380 and 470, stations on multiples of 25 are 4+00 at raw 400, then 3+25,
            // 3+50 and 3+75 ahead of the equation at raw 415, 440 and 465. Raw 380 is 3+80 and is
            // not a multiple of 25, so it is not in the set.
            Assert.Equal(new List<double> { 400, 415, 440, 465 }, GetRawStationSet(cl, 470, 380, 25));
        }

        [Fact]
        public void APickedPointGivesItsRawStationAndOffsetAndCancelGivesNaN()
        {
            OpenCL();
            // The answers are consumed in order. The test expects the point 2000,0, past the
            // alignment's raw end at 1000, to be asked for again. The point 500,-10 then gives
            // station 500 and offset 10. The cancel is left for the second call.
            AcadApp.DocumentManager.Answers.Enqueue("2000,0");
            AcadApp.DocumentManager.Answers.Enqueue("500,-10");
            AcadApp.DocumentManager.Answers.Enqueue("*Cancel*");

            List<double> stationOffset = SelectStationOffset("\nSelect Start Station: ", "CL");
            Assert.Equal(500, stationOffset[0], 6);
            Assert.Equal(10, stationOffset[1], 6);
            Assert.True(double.IsNaN(SelectStationOffset("\nSelect End Station: ", "CL")[0]));
        }
    }
}
