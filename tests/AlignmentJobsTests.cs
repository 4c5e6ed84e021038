/*
 * Runs part 004's alignment and profile commands from start to finish on data/alignments.dwg. It
 * then checks the drawing objects, console output, CSV reports and dialog states they leave
 * behind. Each test gives the host a command and its scripted prompt answers, then reads results
 * back from the console's document by name or type. Modal dialogs are answered by handlers
 * registered with Dialogs.WhenShown before the run. The modeless sight distance dialog is found
 * among the open forms after the command returns and is driven directly. Each Run starts again
 * from the stored drawing, so a second run in one test does not see the first run's changes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices;
using DalnoLio;
using DalnoLio.Civil3D;
using Xunit;

namespace Tests
{
    // part 004's alignment and profile jobs on data/alignments.dwg: CL east along y=0 over surface EG (a crest at x=500),
    // Ramp and Ramp 2 with superelevation, the beamguard block insert 50, the station/offset label 51 and the polyline 52
    public class AlignmentJobsTests
    {
        private static string Load => Host.LoadDalnoLio;

        /// <summary>
        /// Hands back the run's console through out and returns its output text, so one test can
        /// assert on both printed messages and drawing objects.
        /// </summary>
        private static string Run(out HostConsole console, params string[] script) =>
            Host.RunDalnoLio(Host.Data("alignments.dwg"), out console, script);

        /// <summary>
        /// SingleOrDefault gives null for a name that is absent, which several tests assert on; two
        /// objects sharing the name would throw instead.
        /// </summary>
        private static T Named<T>(HostConsole console, string name) where T : Autodesk.Civil.DatabaseServices.Entity =>
            console.Document.Database.Objects.OfType<T>().SingleOrDefault(o => o.Name == name);

        /// <summary>
        /// One slope per critical station of Ramp, in the order the alignment lists them, for the
        /// cross segment asked.
        /// </summary>
        private static double[] Slopes(HostConsole console, SuperelevationCrossSegmentType segment) =>
            Named<Alignment>(console, "Ramp").SuperelevationCriticalStations.Select(s => s.GetSlope(segment)).ToArray();

        /// <summary>
        /// Each PVI becomes a [raw station, elevation] pair, so a whole profile compares as one
        /// nested array.
        /// </summary>
        private static double[][] PVIs(HostConsole console, string profile) =>
            Named<Profile>(console, profile).PVIs.Select(p => new[] { p.RawStation, p.Elevation }).ToArray();

        // the sight distance dialog set for CL: 200 ft required, checked every 100 ft, at that offset
        private static void SightDistanceAlongCL(SSDModelessDialog dialog, decimal offset)
        {
            // Item and control names must match the dialog's own; 200 required with a 100
            // increment checks every 100 ft of station.
            Dialogs.Control<ComboBox>(dialog, "cmbBxAli").SelectedItem = "CL";
            Dialogs.Control<NumericUpDown>(dialog, "upDnRqDist").Value = 200;
            Dialogs.Control<NumericUpDown>(dialog, "upDnInc").Value = 100;
            Dialogs.Control<NumericUpDown>(dialog, "upDnOs").Value = offset;
        }

        [Fact]
        public void AlignmentStylesComeFromTheFirstMatchingLineAndAMissingStyleIsReported()
        {
            string output = Run(out HostConsole console, "DOTAssignAlignmentStyles", "Apply", "All");

            Assert.Equal("ALI Proposed", Named<Alignment>(console, "CL").StyleName);
            // CL-Back's matching line names a style the drawing lacks, so the message is printed
            // and its style name stays empty, while its label set still becomes _No Labels.
            Assert.Contains("CL-Back: RDWY Curb&Gutter Back style does not exist.", output);
            Assert.Equal("", Named<Alignment>(console, "CL-Back").StyleName);
            Assert.Equal("_No Labels", ((Autodesk.Civil.DatabaseServices.Styles.StyleBase)Named<Alignment>(console, "CL-Back").LabelSetId.GetObject(OpenMode.ForRead)).Name);
        }

        [Fact]
        public void SuperelevationRunoutTakesTheCrownSlopeForTheSegmentsLevelAtTheLevelPoint()
        {
            // Captures the list the command shows and selects its first two items, so both
            // alignments are processed.
            object[] listed = null;
            Dialogs.WhenShown<ListBoxModalDialog>(dialog =>
            {
                ListBox items = Dialogs.Control<ListBox>(dialog, "lstBxItems");
                listed = items.Items.Cast<object>().ToArray();
                items.ClearSelected();
                items.SetSelected(0, true);
                items.SetSelected(1, true);
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });

            string output = Run(out HostConsole console, "DOTAdjustSuperelevationRunout");

            // The dialog lists Ramp 2 before Ramp; both were selected above.
            Assert.Equal(new object[] { "Ramp 2", "Ramp" }, listed);
            // Only two of Ramp's critical stations change, and Ramp 2 reports none.
            Assert.Contains("2 stations updated for alignment Ramp", output);
            Assert.Contains("0 stations updated for alignment Ramp 2", output);
            Assert.Equal(new[] { 0.02, 0, 0.02, 0.02 }, Slopes(console, SuperelevationCrossSegmentType.Lanes));
            Assert.Equal(new[] { -0.04, -0.04, 0.02, 0.06 }, Slopes(console, SuperelevationCrossSegmentType.Shoulder1));
        }

        [Fact]
        public void BeamguardBlockGivesAUtilityAlignmentForEachLineOffLayerZeroInTheStationsFolder()
        {
            // 50 is the beamguard block insert and 20 is CL's handle.
            string output = Run(out HostConsole console, "DOTCreateBeamguardAlignments", "50", "20");

            // Names join CL, side L, the part and station 1+00; both alignments land in folder
            // BG-1+00-L in that order.
            Assert.Contains("See 'BG-1+00-L' folder", output);
            Alignment paved = Named<Alignment>(console, "CL-L-BG-EPS-1+00");
            Alignment grading = Named<Alignment>(console, "CL-L-BG-GrdLine-1+00");
            Assert.Equal(AlignmentType.Utility, paved.AlignmentType);
            Assert.Equal("RDWY Shoulder Paved", paved.StyleName);
            Assert.Equal("ALI Proposed", grading.StyleName);
            Assert.Equal("P_ALI_CL-L-BG-EPS-1+00", paved.Layer);
            // The grading line runs from x=100 to x=150 at y=30, which is 30 ft left of CL on y=0.
            Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(100, 30, 0), grading.StartPoint);
            Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(150, 30, 0), grading.EndPoint);
            Folder folder = console.Document.Database.Objects.OfType<Folder>().Single(f => f.Name == "BG-1+00-L");
            Assert.Equal(new[] { paved.ObjectId, grading.ObjectId }, folder.Items.Select(i => i.EntityId));
            // A total of six alignments checks that no other line in the block became one.
            Assert.Equal(6, console.Document.Database.Objects.OfType<Alignment>().Count());
        }

        [Fact]
        public void CurbOffsetsGoOnThePickedSideWithTheirStylesAndNewNames()
        {
            // Face and back offsets of 10 and 12; Pick takes the range from 100,5 to 300,5, and
            // 50,-5 puts both on the right, the negative-y side.
            Run(out HostConsole console, "DOTCreateCurbOffsetAlignments", "10", "12", "20", "Pick", "100,5", "300,5", "50,-5");

            Alignment face = Named<Alignment>(console, "CL-Face");
            // CL-Back already exists, so the new back alignment is named CL-Back1; its Basic style
            // agrees with the missing RDWY Curb&Gutter Back style reported in the styles test.
            Alignment back = Named<Alignment>(console, "CL-Back1");
            Assert.Equal(AlignmentType.Offset, face.AlignmentType);
            Assert.Equal("RDWY Curb&Gutter Face", face.StyleName);
            Assert.Equal("Basic", back.StyleName);
            Assert.Equal("C-ALIGN-CL-Face", face.Layer);
            // The face lies 10 ft right at the picked start x=100, and the back ends 12 ft right
            // at x=300; the back's starting station of 100 matches the start.
            Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(100, -10, 0), face.StartPoint);
            Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(300, -12, 0), back.EndPoint);
            Assert.Equal(100, back.StartingStation);

            // the left side, offsets asked again when none is given; a point beyond the alignment is asked again
            string output = Run(out console, "DOTCreateCurbOffsetAlignments", "", "", "", "6", "20", "Entire", "-50,5", "50,5");
            Assert.Contains("No offset values entered.", output);
            Assert.Contains("Pick a point in the alignment range.", output);
            // With only one offset, 6, no face alignment is made; Entire starts the back alignment
            // at x=0, 6 ft left.
            Assert.Null(Named<Alignment>(console, "CL-Face"));
            Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(0, 6, 0), Named<Alignment>(console, "CL-Back1").StartPoint);
        }

        [Fact]
        public void SightDistanceStopsAtTheCrestAndWritesLinesReportAndProfile()
        {
            string report = Path.Combine(Host.TempFolder(), "ssd.csv");
            Run(out HostConsole console, "DOTCheckSightDistance");
            // The dialog is modeless, so the command returns with it still open and it is taken
            // from Application.OpenForms.
            SSDModelessDialog dialog = Application.OpenForms.OfType<SSDModelessDialog>().Single();
            try
            {
                // IsRunning holds while the dialog is open; the check after the finally block
                // expects false once it is closed.
                Assert.True(SSDModelessDialog.IsRunning);
                SightDistanceAlongCL(dialog, 0);
                // With only the end station typed, the report covers 0+00.00 through 6+00.00.
                Dialogs.Control<TextBox>(dialog, "txtBxSta2").Text = "600";
                Dialogs.Control<CheckBox>(dialog, "chkBxLines").Checked = true;
                Dialogs.Control<ComboBox>(dialog, "cmbBxDir").SelectedItem = "EB";
                Dialogs.Control<CheckBox>(dialog, "chkBxReport").Checked = true;
                Dialogs.Control<TextBox>(dialog, "txtBxSave").Text = report;
                Dialogs.Control<CheckBox>(dialog, "chkBxProfile").Checked = true;
                Dialogs.Control<TextBox>(dialog, "txtBxProf").Text = "CL SSD";
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
            }
            finally
            {
                // Closing in finally keeps a failed assertion from leaving the modeless dialog
                // open for later tests.
                dialog.Close();
            }
            Assert.False(SSDModelessDialog.IsRunning);

            // the whole 200 ft are seen but from 4+00, where the crest at 5+00 hides the object about 123 ft ahead
            string[] lines = File.ReadAllLines(report);
            // The report opens with seven header lines, so the column line is the eighth.
            Assert.Equal("Station,Available Sight Distance,Conflicting Surface", lines[7]);
            // Stations are written as hundreds+remainder to two decimals; for example, 400 becomes
            // 4+00.00.
            Assert.Equal(new[] { "0+00.00,200", "1+00.00,200", "2+00.00,200", "3+00.00,200" }, lines.Skip(8).Take(4));
            // At 4+00 the available distance is between 120 and 129, and EG is named as the
            // surface in the way.
            Assert.Matches("^4\\+00\\.00,12[0-9],EG,$", lines[12]);
            Assert.Equal(new[] { "5+00.00,200", "6+00.00,200" }, lines.Skip(13));
            double[][] profile = PVIs(console, "CL SSD");
            // Seven PVIs, one per checked station, and every one except 400 carries the full 200.
            Assert.Equal(new[] { 0.0, 100, 200, 300, 400, 500, 600 }, profile.Select(p => p[0]));
            Assert.Equal(new[] { 200.0, 200, 200, 200, 200, 200 }, profile.Where(p => p[0] != 400).Select(p => p[1]));
            Assert.InRange(profile[4][1], 120, 129);
            Database db = console.Document.Database;
            Group group = db.Objects.OfType<Group>().Single();
            // Fourteen members means one line and one text for each of the seven stations.
            Assert.Equal(14, group.Members.Count);
            // Lines go on one layer for a met distance and one for a reduced distance, both
            // eastbound with the 24in object height in the name.
            Assert.Equal(new[] { "SIGHT_SSD_EB_SightDistMet_24in_ObjHt", "SIGHT_SSD_EB_SightDistReduced_24in_ObjHt" },
                db.Objects.OfType<Line>().Where(l => l.OwnerId == db.ModelSpaceId).Select(l => l.Layer).Distinct().OrderBy(l => l));
        }

        [Fact]
        public void SightDistanceReportsAHalfFootOffsetAndTheDialogWorksAgainAfterAFailedRun()
        {
            string folder = Host.TempFolder();
            Run(out HostConsole console, "DOTCheckSightDistance");
            SSDModelessDialog dialog = Application.OpenForms.OfType<SSDModelessDialog>().Single();
            try
            {
                SightDistanceAlongCL(dialog, 2.5m);
                Dialogs.Control<TextBox>(dialog, "txtBxSta2").Text = "600";
                Dialogs.Control<CheckBox>(dialog, "chkBxReport").Checked = true;
                // a report in a folder that does not exist fails the run; the dialog is usable again
                Dialogs.Control<TextBox>(dialog, "txtBxSave").Text = Path.Combine(folder, "missing", "ssd.csv");
                // A report in a folder that does not exist makes the click throw; OK must still be
                // enabled afterwards so the dialog can run again.
                Assert.ThrowsAny<Exception>(() => Dialogs.Control<Button>(dialog, "btnOK").PerformClick());
                Assert.True(Dialogs.Control<Button>(dialog, "btnOK").Enabled);
                Dialogs.Control<TextBox>(dialog, "txtBxSave").Text = Path.Combine(folder, "ssd.csv");
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
            }
            finally
            {
                dialog.Close();
            }
            // The 2.5 offset appears in the report as a line of its own.
            Assert.Contains("Path offset: 2.5FT", File.ReadAllLines(Path.Combine(folder, "ssd.csv")));
        }

        [Fact]
        public void SightDistanceEndStationTypedWithAStationEquationIsTakenAtItsRawStationAndTheProfileIsReplaced()
        {
            // CL restationed at raw 100 from 1+00 back to 5+00 ahead: station 11+00 is raw 700
            string drawing = Path.Combine(Host.TempFolder(), "alignments.dwg");
            // Rewrites the drawing text so that CL gets a station equation: raw 100 is station 100
            // back and 500 ahead, increasing.
            File.WriteAllText(drawing, File.ReadAllText(Host.Data("alignments.dwg")).Replace("<Alignment Handle=\"20\" Name=\"CL\" Layer=\"C-ALIGN\" StartingStation=\"0\">",
                "<Alignment Handle=\"20\" Name=\"CL\" Layer=\"C-ALIGN\" StartingStation=\"0\"><StationEquations><StationEquation RawStationBack=\"100\" StationBack=\"100\" StationAhead=\"500\" EquationType=\"Increasing\" /></StationEquations>"));
            Host.RunDalnoLio(drawing, out HostConsole console, "DOTCheckSightDistance");
            SSDModelessDialog dialog = Application.OpenForms.OfType<SSDModelessDialog>().Single();
            try
            {
                SightDistanceAlongCL(dialog, 0);
                // Station 1100 lies past the first stretch, whose raw end is 100, so it falls in
                // the second: raw = 100 + (1100 − 500) × 1 = 700.
                Dialogs.Control<TextBox>(dialog, "txtBxSta2").Text = "11+00.00";
                Dialogs.Control<CheckBox>(dialog, "chkBxProfile").Checked = true;
                Dialogs.Control<TextBox>(dialog, "txtBxProf").Text = "CL SSD";
                // Runs under a comma-decimal culture, yet 11+00.00 must still be read as station
                // 1100.
                Host.InCommaCulture(() => Dialogs.Control<Button>(dialog, "btnOK").PerformClick());
                Assert.Equal(700, PVIs(console, "CL SSD").Max(p => p[0]));

                // run again onto the same profile name, answered Yes to replace it
                Dialogs.WhenShownMessageBox("Yes");
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
            }
            finally
            {
                dialog.Close();
            }
            // The old profile is erased before the new one is made, leaving exactly one profile of
            // that name.
            Assert.Single(console.Document.Database.Objects.OfType<Profile>(), p => p.Name == "CL SSD");
        }

        [Fact]
        public void StationLabelsGoWhereTheStationsCrossTheObjectsAndAPointOutOfRangeIsAskedAgain()
        {
            // 51 is the station/offset label and 20 is CL; 100 is the increment and 52 the
            // polyline. 5000,0 is outside the range and is asked again, then 150,10 and 450,10 set
            // the range.
            string output = Run(out HostConsole console, "DOTCreateStaIncLbls", "51", "20", "100", "52", "5000,0", "150,10", "450,10");

            Assert.Contains("Selected point is out of the alignment range.", output);
            StationOffsetLabel[] made = console.Document.Database.Objects.OfType<StationOffsetLabel>().Where(l => l.Handle.ToString() != "51").ToArray();
            // Whole hundreds between 150 and 450: Ceiling(150/100) × 100 = 200, then 300 and 400,
            // and 500 passes 450.
            Assert.Equal(new[] { 200.0, 300, 400 }, made.Select(l => l.Location.X));
            // Each label sits at y=-30, where its station crosses polyline 52.
            Assert.All(made, l => Assert.Equal(-30, l.Location.Y));
            Assert.All(made, l => Assert.Equal("30", l.GetReferenceTextTarget(l.GetTextComponentIds()[0]).Handle.ToString()));
            Assert.All(made, l => Assert.Equal("_No Display", ((Autodesk.Civil.DatabaseServices.Styles.StyleBase)l.AnchorMarkerStyleId.GetObject(OpenMode.ForRead)).Name));
            // The command leaves no line in model space.
            Assert.Empty(console.Document.Database.Objects.OfType<Line>().Where(l => l.OwnerId == console.Document.Database.ModelSpaceId));
        }

        [Fact]
        public void ProfileViewElevationRangeSkipsSplitViewsAndRunsFromTheContextMenu()
        {
            // Views 40 and 41 get a minimum of 95 and a height of 40, so the maximum is 135;
            // PV-Split is skipped and keeps its 90.
            string output = Run(out HostConsole console, "DOTProfileViewElevRange", "40 41", "95", "New", "40");

            ProfileView view = Named<ProfileView>(console, "PV-CL");
            Assert.Equal(95, view.ElevationMin);
            Assert.Equal(135, view.ElevationMax);
            Assert.Equal(ElevationRangeType.UserSpecified, view.ElevationRangeMode);
            Assert.Contains("Profile View 'PV-Split' was skipped", output);
            Assert.Equal(90, Named<ProfileView>(console, "PV-Split").ElevationMin);

            // right click: the view picked; the same minimum, up to an elevation
            Run(out console, "RCLICK 40 Profile View Elevation Range", "Same", "Elevation", "130");
            view = Named<ProfileView>(console, "PV-CL");
            Assert.Equal(90, view.ElevationMin);
            Assert.Equal(130, view.ElevationMax);
        }

        [Fact]
        public void ControlProfileEditorCreatesTheControlProfilesThenEditsAndCopiesTheirPVIs()
        {
            // The copy goes onto ZCP-CL-ROW with a -2.5 offset, so the PVI copied at 103 lands at
            // 100.5.
            Dialogs.WhenShown<CopyPVIModalDialog>(dialog =>
            {
                Dialogs.Control<ComboBox>(dialog, "CmbBx1").SelectedItem = "ZCP-CL-ROW";
                Dialogs.Control<CheckBox>(dialog, "chkBxOsVal").Checked = true;
                Dialogs.Control<TextBox>(dialog, "txtBxOsVal").Text = "-2.5";
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });

            // Create, Apply and 20 make CL's control profiles. Add puts 103 at 500, and Station
            // moves that PVI to 450. Copy sends it to ROW, and Remove takes out ROW's PVI at 0.
            string output = Run(out HostConsole console, "RCLICK 20 Control Profile Editor",
                "Create", "Apply", "20",
                "Add", "ZCP-CL-HW", "500", "103",
                "Elevation", "", "1000", "102",
                "Station", "ZCP-CL-HW", "500", "450",
                "Copy", "ZCP-CL-HW", "450",
                "Remove", "ZCP-CL-ROW", "0",
                "Remove", "ZCP-CL-ROW", "1",
                "");

            Assert.Contains("No control profiles on CL", output);
            Assert.Contains("'ZCP-CL-HW' profile created.", output);
            Assert.Contains("No PVI changed.", output);
            // HW keeps its ends at 0 and 1000, the latter now at 102, with the moved PVI between
            // them at 450.
            Assert.Equal(new[] { new[] { 0, 101.5 }, new[] { 450, 103.0 }, new[] { 1000, 102.0 } }, PVIs(console, "ZCP-CL-HW"));
            Assert.Equal(new[] { new[] { 450, 100.5 }, new[] { 1000, 98.0 } }, PVIs(console, "ZCP-CL-ROW"));
            Assert.Equal("Right of way", Named<Profile>(console, "ZCP-CL-ROW").Description);
        }

        [Fact]
        public void CopiedPVITakesTheRatioTypedAsItsNewValue()
        {
            Dialogs.WhenShown<CopyPVIModalDialog>(dialog =>
            {
                Dialogs.Control<ComboBox>(dialog, "CmbBx1").SelectedItem = "ZCP-CL-ROW";
                Dialogs.Control<CheckBox>(dialog, "chkBxNewVal").Checked = true;
                TextBox value = Dialogs.Control<TextBox>(dialog, "txtBxNewVal");
                // The ratio is typed one character at a time, as a user would type it; 4:1 is
                // stored as 1/4 = 0.25.
                foreach (char c in "4:1")
                {
                    value.AppendText(c.ToString());
                }
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });

            Run(out HostConsole console, "RCLICK 20 Control Profile Editor", "Create", "Apply", "20",
                "Add", "ZCP-CL-HW", "500", "103", "Copy", "ZCP-CL-HW", "500", "");

            Assert.Contains(new[] { 500, 0.25 }, PVIs(console, "ZCP-CL-ROW"));
        }

        [Fact]
        public void ControlProfileEditorMovesTheFirstPointOfANewTwoPointProfile()
        {
            // Station moves ZCP-Ramp-ROW's PVI from 0 to 20, and the profile still has just two
            // PVIs, ending at 200.
            Run(out HostConsole console, "RCLICK 21 Control Profile Editor", "Create", "Apply", "21", "Station", "ZCP-Ramp-ROW", "0", "20", "");

            Assert.Equal(new[] { new[] { 20, 98.0 }, new[] { 200, 98.0 } }, PVIs(console, "ZCP-Ramp-ROW"));
        }

        [Fact]
        public void SuperelevationProfilesFollowTheCriticalStationsOfAlignmentsThatHoldTheSegment()
        {
            Dialogs.WhenShown<CreateSuperProfilesModalDialog>(dialog =>
            {
                // Ticks the third row and confirms, then picks Ramp 2 and confirms again before
                // cancelling.
                DataGridView grid = Dialogs.Control<DataGridView>(dialog, "dgView1");
                grid.Rows[2].Cells[0].Value = true;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                Dialogs.Control<ComboBox>(dialog, "aliCombo").SelectedItem = "Ramp 2";
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                Dialogs.Control<Button>(dialog, "btnCancel").PerformClick();
            });

            string output = Run(out HostConsole console, "DOTCreateSuperProfiles");

            Assert.Contains("Ramp-SE-L-OutLn created.", output);
            Assert.Contains("Ramp 2-SE-L-OutLn not created.", output);
            // Ramp's profile gets four PVIs, at stations 0, 20, 40 and 80, with its segment's
            // style; Ramp 2 gets none.
            Assert.Equal(new[] { new[] { 0, -2.0 }, new[] { 20, 0.0 }, new[] { 40, 2.0 }, new[] { 80, 6.0 } }, PVIs(console, "Ramp-SE-L-OutLn"));
            Assert.Equal("SE Lane-L", Named<Profile>(console, "Ramp-SE-L-OutLn").StyleName);
            Assert.Null(Named<Profile>(console, "Ramp 2-SE-L-OutLn"));
        }
    }
}
