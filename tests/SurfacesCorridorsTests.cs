/*
 * Drives the add-in's surface, corridor, assembly, style and point commands in a console host
 * against sample drawings, then checks what they leave in the database, their console output and
 * their dialogs. Each test runs a script through Run or Host.Run, and any dialog the script opens
 * is answered by a handler registered with Dialogs.WhenShown before the script starts. Results are
 * read back by name through Named, subassembly codes through Code and point properties through
 * Udp. Modeless dialogs stay open after their command returns, so tests take them from
 * Application.OpenForms, drive them directly and close them in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using DalnoLio;
using DalnoLio.Civil3D;
using Xunit;
using CivilSubassembly = Autodesk.Civil.DatabaseServices.Subassembly;

namespace Tests
{
    // part 004's surface, corridor and assembly jobs on data/corridor.dwg
    public class SurfacesCorridorsTests
    {
        /// <summary>
        /// first script entry for Host.Run, placed ahead of the commands where a test calls
        /// Host.Run itself instead of Run
        /// </summary>
        private static string Load => Host.LoadDalnoLio;

        /// <summary>
        /// runs the script on data/corridor.dwg and returns the console's text, which tests search
        /// for messages; console is the host whose document the assertions read afterwards
        /// </summary>
        private static string Run(out HostConsole console, params string[] script) =>
            Host.RunDalnoLio(Host.Data("corridor.dwg"), out console, script);

        /// <summary>
        /// finds the one object of type T whose Name, read by reflection, equals name; gives null
        /// when none match, which the NotNull and Null checks rely on, and throws when two match or
        /// when T has no Name property
        /// </summary>
        private static T Named<T>(HostConsole console, string name) where T : DBObject =>
            console.Document.Database.Objects.OfType<T>().SingleOrDefault(o => (string)typeof(T).GetProperty("Name").GetValue(o) == name);

        /// <summary>
        /// the right-hand basic lane, whose point codes the reset tests read back
        /// </summary>
        private static CivilSubassembly Lane(HostConsole console) => Named<CivilSubassembly>(console, "BasicLane - (Right)");

        /// <summary>
        /// value of one subassembly parameter by key; Single throws when the key is missing or
        /// repeated, so a renamed parameter fails loudly instead of comparing against null
        /// </summary>
        private static string Code(CivilSubassembly sub, string key) => sub.ParamsString.Single(p => p.Key == key).Value;

        [Fact]
        public void CorridorSurfacesTakeTheMatchingCodesOfTheRowsMarkedX()
        {
            // answers the message box the command shows with Yes; without this handler the command
            // would wait on the box
            Dialogs.WhenShownMessageBox("Yes");
            // the entries after the command name answer its prompts in order
            Run(out HostConsole console, "DOTCreateCorridorSurfaces", "Apply", "50");

            Corridor corridor = Named<Corridor>(console, "Main");
            // the header row is not marked X: only its two rows make surfaces, beside the one there was
            Assert.Equal(new[] { "Main Pave", "Main Top", "Main Datum" }, corridor.CorridorSurfaces.SurfaceNames());
            CorridorSurface top = corridor.CorridorSurfaces["Main Top"];
            // the new corridor surface is set to build, so it follows corridor rebuilds
            Assert.True(top.IsBuild);
            // ETW matches no code of the corridor (its lane gives EdgeTW)
            Assert.Equal(new[] { "Crown", "Flange" }, top.PointCodes());
            Assert.Equal(new[] { "Top" }, top.LinkCodes());
            // the Datum row gives only a link code, so its point code list stays empty
            Assert.Empty(corridor.CorridorSurfaces["Main Datum"].PointCodes());
            Assert.Equal(new[] { "Datum" }, corridor.CorridorSurfaces["Main Datum"].LinkCodes());
            // each corridor surface also shows up as a TinSurface of the same name, here with the
            // Standard style
            Assert.Equal("Standard", ((SurfaceStyle)Named<TinSurface>(console, "Main Top").StyleId.GetObject(OpenMode.ForRead)).Name);
            // making the surfaces rebuilt the corridor, so it is no longer flagged out of date
            Assert.False(corridor.IsOutOfDate);
        }

        [Fact]
        public void WallSurfaceStandsOnItsLineToTheHeightOrAllToTheMinimumHeight()
        {
            Run(out HostConsole console, "DOTCreateWallSurface", "60", "50,-40", "Height", "2", "", "*Cancel*");
            TinSurface wall = Named<TinSurface>(console, "Wall1");
            // the wall surface takes the Top Triangles style
            Assert.Equal("Top Triangles", ((SurfaceStyle)wall.StyleId.GetObject(OpenMode.ForRead)).Name);
            // the wall is vertical along y = -30: on the line it reads 101, and a thousandth past
            // the line it already reads 103, two higher, as the Height answer of 2 asks
            Assert.Equal(101, wall.FindElevationAtXY(50, -30), 6);
            Assert.Equal(103, wall.FindElevationAtXY(50, -30.001), 6);
            // the wall's outline is its boundary: off the wall, no elevation
            Assert.Throws<PointNotOnEntityException>(() => wall.FindElevationAtXY(50, -29));

            // Minimum Height: the whole top at the highest point's height; a name in use is asked again
            string output = Run(out console, "DOTCreateWallSurface", "60", "50,-40", "Minimum", "2", "EG", "Top", "*Cancel*");
            // the EG answer is refused with this message and the prompt repeats until Top is given
            Assert.Contains("Surface name already exists.", output);
            TinSurface top = Named<TinSurface>(console, "Top");
            // both ends of the top read 105, though at x 0 the line itself is at 100, so the top
            // is flat at one height
            Assert.Equal(105, top.FindElevationAtXY(0, -30.001), 6);
            Assert.Equal(105, top.FindElevationAtXY(50, -30.001), 6);
            Assert.Equal(100, top.FindElevationAtXY(0, -30), 6);
        }

        [Fact]
        public void MappingSurfaceTakesThePointsAndBreaklinesInsideTheBoundaryAndHidesTheBuilding()
        {
            string folder = Host.Data("mapping");
            // the file dialog answer is three full paths, each quoted, so a path with spaces stays
            // whole
            Dialogs.WhenShownFileDialog(string.Join(" ", new[] { "survey.pnt", "breaks.flt", "BLDG.flt" }.Select(f => "\"" + Path.Combine(folder, f) + "\"")));
            Run(out HostConsole console, "DOTCreateMappingSurface", "70", "");

            TinSurface exist = Named<TinSurface>(console, "Exist");
            Assert.Equal("EX Border", ((SurfaceStyle)exist.StyleId.GetObject(OpenMode.ForRead)).Name);
            // the point outside the boundary is left out; the points drawn for the surface are gone again
            Assert.Equal(5, exist.Points.Count);
            // every DBPoint added while the surface is built is removed again, leaving none in the
            // drawing
            Assert.Empty(console.Document.Database.Objects.OfType<DBPoint>());
            // only breaks.flt becomes a breakline operation; BLDG.flt goes into the building
            // outline
            Assert.Equal("breaks.flt", exist.BreaklineOperations.Single().Description);
            Assert.Equal(102.5, exist.FindElevationAtXY(80, 50), 6);
            // the building is a hidden area on its layer, numbered by a text
            Polyline3d building = console.Document.Database.Objects.OfType<Polyline3d>().Single(p => p.Layer == "E_DTM_Building");
            // the building outline has four vertices
            Assert.Equal(4, building.Cast<ObjectId>().Count());
            // inside the building the surface gives no elevation, as it does off its boundary
            Assert.Throws<PointNotOnEntityException>(() => exist.FindElevationAtXY(50, 40));
            // the one MText numbers the building 0
            Assert.Equal("0", console.Document.Database.Objects.OfType<MText>().Single().Contents);
            // a point outside the building still reads its surveyed elevation
            Assert.Equal(101, exist.FindElevationAtXY(90, 10), 6);
        }

        [Fact]
        public void ShrinkwrapAddsTheCorridorExtentsBoundaryOnceToTheCheckedSurfaces()
        {
            // one answer is registered for each of the two runs of the command in the script below
            for (int run = 0; run < 2; run++)
            {
                Dialogs.WhenShown<ShrinkwrapCrdrSurfModalDialog>(dialog =>
                {
                    CheckedListBox surfaces = Dialogs.Control<CheckedListBox>(dialog, "chkLstBxSurfaces");
                    // only Main Pave is offered, shown as corridor name, colon, surface name
                    Assert.Equal(new[] { "Main: Main Pave" }, surfaces.Items.Cast<string>());
                    // the surface is checked on both runs, so the second run tests what happens
                    // when the boundary is already there
                    surfaces.SetItemChecked(0, true);
                    Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
                });
            }
            string output = Run(out HostConsole console, "DOTShrinkwrapCorridorSurface", "DOTShrinkwrapCorridorSurface");

            // the first run adds the boundary to the one checked surface
            Assert.Contains("Corridor extents boundary added to 1 surface(s).", output);
            // the second run adds nothing, because the surface already has the corridor extents
            // boundary
            Assert.Contains("Corridor extents boundary added to 0 surface(s).", output);
            // Single also proves the boundary was not added twice
            CorridorSurfaceBoundary boundary = Named<Corridor>(console, "Main").CorridorSurfaces["Main Pave"].Boundaries.Single();
            Assert.True(boundary.IsCorridorExtents);
            Assert.Equal(CorridorSurfaceBoundaryType.OutsideBoundary, boundary.BoundaryType);
        }

        [Fact]
        public void VerificationSurfaceHoldsTheDifferenceOfTheTwoSurfacesInTheTemplatesStyle()
        {
            // the command opens a modeless dialog and returns, so the dialog is taken from the
            // open forms and driven directly
            Run(out HostConsole console, "DOTCreateVerificationSurface");
            TinSurfaces_Support.CreateVerificationSurfModelessDialog dialog = Application.OpenForms.OfType<TinSurfaces_Support.CreateVerificationSurfModelessDialog>().Single();
            try
            {
                // the static running flag is set while the dialog is open
                Assert.True(TinSurfaces_Support.CreateVerificationSurfModelessDialog.IsRunning);
                Dialogs.Control<ComboBox>(dialog, "cmbBxBase").SelectedItem = "EG";
                Dialogs.Control<ComboBox>(dialog, "cmbBxComparison").SelectedItem = "FG";
                Dialogs.Control<Button>(dialog, "btnCreate").PerformClick();

                TinSurface verification = Named<TinSurface>(console, "Verification");
                // at (100, 50) the verification surface reads 2, the difference between the FG and
                // EG surfaces there
                Assert.Equal(2, verification.FindElevationAtXY(100, 50), 6);
                Assert.Equal("Verification Elevations", ((SurfaceStyle)verification.StyleId.GetObject(OpenMode.ForRead)).Name);

                // a second Create reuses the name; the refusal shows in the dialog's status label,
                // not on the console
                Dialogs.Control<Button>(dialog, "btnCreate").PerformClick();
                Assert.Equal("Surface name already exists.", Dialogs.Control<Label>(dialog, "lblStatus").Text);
            }
            finally
            {
                // closing in finally keeps the modeless form from outliving a failed test, where
                // it would break later Single lookups on OpenForms
                dialog.Close();
            }
            // closing the dialog clears the running flag
            Assert.False(TinSurfaces_Support.CreateVerificationSurfModelessDialog.IsRunning);
        }

        [Fact]
        public void CorridorTargetsComeFromTheCsvWithinTheSearchDistanceAndExportBack()
        {
            // export target, read back at the end of the test
            string export = Path.Combine(Host.TempFolder(), "targets.csv");
            // one handler drives the whole session: import from the CSV, switch to export, export,
            // then Cancel to close the modal dialog
            Dialogs.WhenShown<AssignCrdrTargetsModalDialog>(dialog =>
            {
                // the first region and its baseline are preselected, with the region's station
                // range in its name
                Assert.Equal("Region 1 (0+00.00 - 1+00.00)", Dialogs.Control<ComboBox>(dialog, "cmbBxRgn").SelectedItem);
                Assert.Equal("CL - CL FG", Dialogs.Control<ComboBox>(dialog, "cmbBxBl").SelectedItem);
                Dialogs.Control<TextBox>(dialog, "openFilePath").Text = Path.Combine(DalnoLioApplication.Setting("CorridorTargetSamples"), "Lanes.csv");
                // rebuild and retain existing targets are both on for the import
                Dialogs.Control<CheckBox>(dialog, "chkBxRbld").Checked = true;
                Dialogs.Control<CheckBox>(dialog, "chkBxRtnTrgts").Checked = true;
                // the first OK imports the targets from Lanes.csv
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                Dialogs.Control<RadioButton>(dialog, "rdBtnExp").Checked = true;
                Dialogs.Control<TextBox>(dialog, "saveFilePath").Text = export;
                // the second OK, with the export option chosen, writes the region's targets to the
                // file
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                // without Cancel the modal dialog would stay up and the command would not return
                Dialogs.Control<Button>(dialog, "btnCancel").PerformClick();
            });

            string output = Run(out HostConsole console, "DOTAssignCorridorTargets");

            Corridor corridor = Named<Corridor>(console, "Main");
            SubassemblyTargetInfoCollection targets = corridor.Baselines[0].BaselineRegions[0].Targets;
            // maps a target, found by display name, to the names of the objects it targets, in
            // their stored order
            Func<string, string[]> names = target => targets.Single(t => t.DisplayName == target).TargetIds
                .Select(id => ((Autodesk.Civil.DatabaseServices.Entity)id.GetObject(OpenMode.ForRead)).Name).ToArray();
            // EOP Far lies beyond the search distance; the surface target's FG, saved with the drawing, is retained
            Assert.Equal(new[] { "EOP Left" }, names("Width Target"));
            Assert.Equal(new[] { "EOP Left FG" }, names("Elevation Target"));
            // the FG target kept from the drawing comes first and EG from the CSV follows it
            Assert.Equal(new[] { "FG", "EG" }, names("Surface Target"));
            // three targets are counted: width, elevation and surface
            Assert.Contains("3 targets assigned.", output);
            Assert.False(corridor.IsOutOfDate);
            // the export has a header and one row per target, with several objects joined by
            // semicolons
            Assert.Equal(new[]
            {
                "Subassembly,Target,Type,Objects",
                "BasicLane - (Right),Width Target,Offset,EOP Left",
                "BasicLane - (Right),Elevation Target,Elevation,EOP Left FG",
                "BasicCurbAndGutter - (Right),Surface Target,Surface,FG;EG"
            }, File.ReadAllLines(export));
        }

        [Fact]
        public void CorridorTargetsOfAFeatureLineBaselineAndOfACorridorWithoutBaselines()
        {
            // corridor.dwg with Ramp along feature line FL (no alignment) and Spare without baselines
            string drawing = Path.Combine(Host.TempFolder(), "corridor.dwg");
            // the sample drawing is stored as text, so the extra feature line and corridors are
            // added by putting them before its closing Drawing tag and saving a copy
            File.WriteAllText(drawing, File.ReadAllText(Host.Data("corridor.dwg")).Replace("</Drawing>",
                "<FeatureLine Handle=\"80\" Name=\"FL\" Layer=\"0\"><Vertices><FeatureLineVertex Location=\"0,-5,100\" /><FeatureLineVertex Location=\"50,-5,101\" /></Vertices></FeatureLine>"
                + "<Corridor Handle=\"81\" Name=\"Ramp\"><Baselines><Baseline FeatureLineId=\"80\"><BaselineRegions><BaselineRegion Name=\"Ramp 1\" StartStation=\"0\" EndStation=\"50\" AssemblyId=\"40\"><Targets>"
                + "<SubassemblyTargetInfo SubassemblyName=\"BasicLane - (Right)\" DisplayName=\"Width Target\" TargetType=\"Offset\" /></Targets></BaselineRegion></BaselineRegions></Baseline></Baselines></Corridor>"
                + "<Corridor Handle=\"82\" Name=\"Spare\"><Baselines /></Corridor></Drawing>"));
            Dialogs.WhenShown<AssignCrdrTargetsModalDialog>(dialog =>
            {
                Dialogs.Control<TextBox>(dialog, "openFilePath").Text = Path.Combine(DalnoLioApplication.Setting("CorridorTargetSamples"), "Lanes.csv");
                // Ramp's baseline follows feature line FL, not an alignment
                Dialogs.Control<ComboBox>(dialog, "cmbBxCrdr").SelectedItem = "Ramp";
                Dialogs.Control<CheckBox>(dialog, "chkBxZoomTo").Checked = true;
                // the first OK assigns Ramp's targets from the CSV
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                // Spare has no baseline: OK leaves it
                Dialogs.Control<ComboBox>(dialog, "cmbBxCrdr").SelectedItem = "Spare";
                // the second OK, on Spare, must pass over the missing baseline without error
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                // Cancel closes the modal dialog so the command can return
                Dialogs.Control<Button>(dialog, "btnCancel").PerformClick();
            });

            string output = Host.RunDalnoLio(drawing, out HostConsole console, "DOTAssignCorridorTargets");

            SubassemblyTargetInfo width = Named<Corridor>(console, "Ramp").Baselines[0].BaselineRegions[0].Targets.Single();
            // on Ramp both EOP objects become width targets, in this order
            Assert.Equal(new[] { "EOP Left", "EOP Far" }, width.TargetIds.Select(id => ((Autodesk.Civil.DatabaseServices.Entity)id.GetObject(OpenMode.ForRead)).Name));
            Assert.Contains("2 targets assigned.", output);
            // no exception text reached the console from Spare's empty baselines
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void CopiedAssemblyPastesUnderANewNameAtItsOwnOrAPickedPoint()
        {
            // copy assembly 40 from its context menu and paste at its own coordinates; the empty
            // name answer draws the name-exists message and Lane Copy is given next, then
            // DOTPasteAssembly places a second copy at the picked point 300,-100
            string output = Run(out HostConsole console, "RCLICK 40 Copy Assembly", "RCLICK Paste to Original Coordinates", "", "Lane Copy",
                "DOTPasteAssembly", "300,-100", "Lane Moved");

            Assert.Contains("Assembly name already exists.", output);
            Assembly copy = Named<Assembly>(console, "Lane Copy");
            // pasted at original coordinates, the copy sits where assembly 40 stands, (0, -100)
            Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(0, -100, 0), copy.Location);
            // the copy keeps the code set style
            Assert.Equal("All Codes", copy.CodeSetStyleName);
            // both subassemblies come with the copy, in their original order
            Assert.Equal(new[] { "BasicLane - (Right)", "BasicCurbAndGutter - (Right)" },
                console.Document.Database.Objects.OfType<CivilSubassembly>().Where(s => s.AssemblyId == copy.ObjectId).Select(s => s.Name));
            // the picked point becomes the second copy's location
            Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(300, -100, 0), Named<Assembly>(console, "Lane Moved").Location);
            // pasting took the paste menu away
            Assert.Contains("No context menu item \"Paste\".", Run(out console, "RCLICK Paste"));
        }

        [Fact]
        public void CopyAssemblyRefusesAPreselectedObjectThatIsNoAssembly()
        {
            // the object preselected with PICKFIRST is checked before anything else is asked
            string output = Run(out HostConsole console, "PICKFIRST 10", "DOTCopyAssembly");

            // a preselected object that is not an assembly is refused with this message
            Assert.Contains("Not an Assembly.", output);
        }

        [Fact]
        public void AssemblyLabelSizesGrowByATenthAndStartOverFromOne()
        {
            string output = Run(out HostConsole console, "DOTBumpAssemblyLabelSizes");

            // the one label expression of a kind, as its string
            Func<string, string> expression = kind => console.Document.Database.Objects.OfType<Expression>().Single(e => e.Kind == kind).ExpressionString;
            // the link label size is now 0.2 inside the length check, divided by the drawing scale
            // conversion
            Assert.Equal("IF({Link Length}~0,0,0.2/{Drawing Scale Conversion})", expression("GeneralLink"));
            // the marker size reads 0.1 over the same conversion
            Assert.Equal("(0.1/{Drawing Scale Conversion})", expression("GeneralMarker"));
            // the shape expression does not match the expected form, so a warning is printed and
            // the other two are still changed
            Assert.Contains("'Shape label expression not present or has an unexpected format.", output);
        }

        [Fact]
        public void AssemblyLabelShowsItsNameAboveItOnce()
        {
            // label assembly 40 from its context menu with text height 2, then run
            // DOTLabelAssemblies for All; the existing label must keep the second run from adding
            // another
            Run(out HostConsole console, "RCLICK 40 Label Assembly", "2", "DOTLabelAssemblies", "", "All");

            // Single proves the second run added no second label
            MText label = console.Document.Database.Objects.OfType<MText>().Single();
            Assert.Equal("Lane Assembly", label.Contents);
            // the label sits 6.5 above the assembly, whose location is (0, -100)
            Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(0, -93.5, 0), label.Location);
            Assert.Equal(2, label.TextHeight);
            // labels go on their own layer
            Assert.Equal("ZZZ_Aname", label.Layer);
        }

        [Fact]
        public void SubassemblyCodesGoBackToTheCatalogsOnlyForTheKindChosen()
        {
            // filled by the dialog handler so the listed changes can be checked after the command
            // ends
            string[] shown = null;
            Dialogs.WhenShown<ResetSubCodes>(dialog =>
            {
                // the list shows each point code as current value, arrow, catalog value, unchanged
                // codes included
                shown = Dialogs.Control<ListBox>(dialog, "lstBxCodes").Items.Cast<string>().ToArray();
                Dialogs.Control<Button>(dialog, "btnReset").PerformClick();
            });
            // ALL takes every subassembly; Point limits the reset to point codes
            Run(out HostConsole console, "DOTResetSubassemblyCodes", "ALL", "Point");

            Assert.Equal(new[]
            {
                "BasicLane - (Right) PTCode1: EdgeTW -> ETW",
                "BasicLane - (Right) PTCode2: Crown -> Crown",
                "BasicCurbAndGutter - (Right) PTCode1: Flange -> Flange"
            }, shown);
            // EdgeTW went back to the catalog's ETW
            Assert.Equal("ETW", Code(Lane(console), "PTCode1"));
            CivilSubassembly curb = Named<CivilSubassembly>(console, "BasicCurbAndGutter - (Right)");
            // the shape code is left as it is, since only point codes were chosen
            Assert.Equal("Concrete", Code(curb, "SPCode1"));

            Dialogs.WhenShown<ResetSubCodes>(dialog => Dialogs.Control<Button>(dialog, "btnReset").PerformClick());
            // the same console runs a second reset, given 42 and an empty answer
            console.RunScript(new[] { "DOTResetSubassemblyCodes", "42", "" });
            // this time the curb's shape code goes back to its catalog value
            Assert.Equal("Curb", Code(curb, "SPCode1"));
        }

        [Fact]
        public void SubassemblyCodesComeBackWhenASecondCatalogHoldsTheSameTool()
        {
            string catalog = Path.Combine(Host.TempFolder(), "More.atc");
            // a second catalog holding a BasicLane tool with its own point code
            File.WriteAllLines(catalog, new[] { "<Palette>", "<Tool>", "<ItemName>BasicLane</ItemName>", "<PTCode1>ETW</PTCode1>", "</Tool>", "</Palette>" });
            Dialogs.WhenShown<ResetSubCodes>(dialog => Dialogs.Control<Button>(dialog, "btnReset").PerformClick());
            // the host is started with only the add-in loaded, so the catalog setting can be
            // changed before the command runs
            Host.Run(Host.Data("corridor.dwg"), out HostConsole console, Load);
            string catalogs = DalnoLioApplication.Settings["SubassemblyCatalogs"];
            // the new catalog is appended to the list, separated by a semicolon
            DalnoLioApplication.Settings["SubassemblyCatalogs"] = catalogs + ";" + catalog;
            try
            {
                console.RunScript(new[] { "DOTResetSubassemblyCodes", "ALL", "Point" });
            }
            finally
            {
                // the settings are static and shared with other tests, so the list is restored
                // even when the command fails
                DalnoLioApplication.Settings["SubassemblyCatalogs"] = catalogs;
            }

            // with BasicLane in both catalogs the lane still takes ETW
            Assert.Equal("ETW", Code(Lane(console), "PTCode1"));
            // the curb's point code is left at Flange
            Assert.Equal("Flange", Code(Named<CivilSubassembly>(console, "BasicCurbAndGutter - (Right)"), "PTCode1"));
        }

        [Fact]
        public void PointStylesAndTheirLabelStylesComeFromTheDrawing()
        {
            // point styles are copied from styles.dwg by path
            Run(out HostConsole console, "DOTImportPointStyles", Host.Data("styles.dwg"));
            Assert.NotNull(Named<PointStyle>(console, "Spot"));
            Assert.NotNull(Named<PointStyle>(console, "Control"));
            // the label style used by the point styles comes along with them
            Assert.NotNull(Named<LabelStyle>(console, "Point# Elev"));

            // a source path that does not exist gives this message and imports nothing
            Assert.Contains("Source file does not exist.", Run(out console, "DOTImportPointStyles", Host.Data("missing.dwg")));
        }

        [Fact]
        public void CodeSetStylesComeByNameOrAllOverwritingTheirNamesakes()
        {
            // the names are given as a comma list; Missing is not in the source and is passed over
            Run(out HostConsole console, "DOTImportCodeSetStyles", Host.Data("styles.dwg"), "All Codes, Missing");
            // the existing All Codes is overwritten with the source's description
            Assert.Equal("Every code labeled", Named<CodeSetStyle>(console, "All Codes").Description);
            // styles not named are not imported
            Assert.Null(Named<CodeSetStyle>(console, "Pavement Only"));

            Run(out console, "DOTImportAllCodeSetStyles", Host.Data("styles.dwg"));
            // importing all gives each style once, so All Codes was overwritten and not duplicated
            Assert.Equal(new[] { "All Codes", "Pavement Only" }, console.Document.Database.Objects.OfType<CodeSetStyle>().Select(c => c.Name));
        }

        /// <summary>
        /// value of the named user-defined property on the point with that number, or null when the
        /// point lacks it; Single throws when no point or several have the number
        /// </summary>
        private static string Udp(HostConsole console, uint number, string name) =>
            console.Document.Database.Objects.OfType<CogoPoint>().Single(p => p.PointNumber == number).UDPValues.SingleOrDefault(v => v.Name == name)?.Value;

        // opens the point dialog on data/points.dwg, sets it as the test says and clicks OK; the dialog stays open
        private static PointSOUDPModelessDialog PointDialog(out HostConsole console, string conflict)
        {
            // loads the add-in on data/points.dwg and opens the modeless point dialog
            Host.Run(Host.Data("points.dwg"), out console, Load, "DOTPointSOUDP");
            PointSOUDPModelessDialog dialog = Application.OpenForms.OfType<PointSOUDPModelessDialog>().Single();
            Dialogs.Control<ComboBox>(dialog, "cmbBxPG").SelectedItem = "Structures";
            // both alignments are applied, CL as first and Side as second
            Dialogs.Control<CheckBox>(dialog, "chkBxAli1").Checked = true;
            Dialogs.Control<ComboBox>(dialog, "cmbBxAli1").SelectedItem = "CL";
            Dialogs.Control<CheckBox>(dialog, "chkBxAli2").Checked = true;
            Dialogs.Control<ComboBox>(dialog, "cmbBxAli2").SelectedItem = "Side";
            // radius detection on; conflict says which radius is kept when several circles fit
            // around a point
            Dialogs.Control<CheckBox>(dialog, "chkBxDetectRad").Checked = true;
            Dialogs.Control<ComboBox>(dialog, "cmbBxConflict").SelectedItem = conflict;
            // precision 2 is why radii read as text such as 25.00
            Dialogs.Control<NumericUpDown>(dialog, "intPrec").Value = 2;
            // the dialog stays open after OK, so the caller must close it
            Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
            return dialog;
        }

        [Fact]
        public void PointPropertiesHoldTheStationOffsetAndSideOfEachAlignmentAndTheRadiusAroundThePoint()
        {
            PointSOUDPModelessDialog dialog = PointDialog(out HostConsole console, "Use Smallest");
            try
            {
                // the static running flag is set while the dialog is open
                Assert.True(PointSOUDPModelessDialog.IsRunning);
                Assert.Equal("CL", Udp(console, 1, "ALIGNMENT1"));
                Assert.Equal("Main line", Udp(console, 1, "ALIGNDESC1"));
                // point 1 lies at station 50, 10 right of CL
                Assert.Equal(50, double.Parse(Udp(console, 1, "STA1")));
                Assert.Equal(10, double.Parse(Udp(console, 1, "OFFSET1")));
                Assert.Equal("RT", Udp(console, 1, "ALIGN_SIDE1"));
                // point 2 lies left of CL
                Assert.Equal("LT", Udp(console, 2, "ALIGN_SIDE1"));
                // point 1 is 60 from the second alignment
                Assert.Equal(60, double.Parse(Udp(console, 1, "OFFSET2")));
                // point 3 lies past the alignments' ends; a circle is around it
                Assert.Equal("OutOfRange", Udp(console, 3, "ALIGNDESC1"));
                // each radius is the circle found around the point, kept as text at two decimals
                Assert.Equal("25.00", Udp(console, 1, "RADIUS"));
                Assert.Equal("10.00", Udp(console, 2, "RADIUS"));
                Assert.Equal("15.00", Udp(console, 3, "RADIUS"));
                // the point group gets this classification after the run
                Assert.Equal("USWI-ALIGNMENTS", Named<PointGroup>(console, "Structures").Classification);

                Dialogs.Control<Button>(dialog, "btnClearRad").PerformClick();
                // Clear Radius empties the property rather than removing it
                Assert.Equal("", Udp(console, 1, "RADIUS"));
            }
            finally
            {
                // Cancel closes the dialog, which clears the running flag checked below
                Dialogs.Control<Button>(dialog, "btnCancel").PerformClick();
            }
            Assert.False(PointSOUDPModelessDialog.IsRunning);
        }

        [Fact]
        public void PointsNotOverwrittenKeepTheirOwnAlignmentAndTheOthersTakeTheDialogs()
        {
            Host.Run(Host.Data("points.dwg"), out HostConsole console, Load, "DOTPointSOUDP");
            PointSOUDPModelessDialog dialog = Application.OpenForms.OfType<PointSOUDPModelessDialog>().Single();
            // sets the point group and alignment 1 on the open dialog, then applies with OK; the
            // dialog stays open between calls
            Action<string, bool, string> apply = (group, applyAli1, aliName1) =>
            {
                Dialogs.Control<ComboBox>(dialog, "cmbBxPG").SelectedItem = group;
                Dialogs.Control<CheckBox>(dialog, "chkBxAli1").Checked = applyAli1;
                Dialogs.Control<ComboBox>(dialog, "cmbBxAli1").SelectedItem = aliName1;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
            };
            try
            {
                // the manholes hold Side; point 3, with no alignment 1, takes CL (past its end)
                apply("Manholes", true, "Side");
                apply("Structures", true, "CL");
                // points 1 and 2 keep Side from the first call; point 3 takes CL
                Assert.Equal(new[] { "Side", "Side", "CL" }, new uint[] { 1, 2, 3 }.Select(n => Udp(console, n, "ALIGNMENT1")));
                // alignment 1 not applied: point 3 stays out of range of its own CL, whatever the dialog shows
                apply("Structures", false, "Side");
                // with alignment 1 unchecked, point 3 keeps its stored CL, whatever the combo
                // shows
                Assert.Equal("CL", Udp(console, 3, "ALIGNMENT1"));
                Assert.Equal("OutOfRange", Udp(console, 3, "ALIGNDESC1"));
            }
            finally
            {
                dialog.Close();
            }
        }

        [Fact]
        public void PointOutOfRangeKeepsItsOwnAlignment2WhenAlignment2IsNotApplied()
        {
            Host.Run(Host.Data("points.dwg"), out HostConsole console, Load, "DOTPointSOUDP");
            PointSOUDPModelessDialog dialog = Application.OpenForms.OfType<PointSOUDPModelessDialog>().Single();
            try
            {
                Dialogs.Control<ComboBox>(dialog, "cmbBxPG").SelectedItem = "Structures";
                // the first OK applies CL as alignment 2 to the Structures points
                Dialogs.Control<CheckBox>(dialog, "chkBxAli2").Checked = true;
                Dialogs.Control<ComboBox>(dialog, "cmbBxAli2").SelectedItem = "CL";
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                // the second OK runs with alignment 2 unchecked, so stored values must stay as
                // they are
                Dialogs.Control<CheckBox>(dialog, "chkBxAli2").Checked = false;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                // point 3 keeps CL as its alignment 2 and stays out of range
                Assert.Equal("CL", Udp(console, 3, "ALIGNMENT2"));
                Assert.Equal("OutOfRange", Udp(console, 3, "ALIGNDESC2"));
            }
            finally
            {
                dialog.Close();
            }
        }

        [Fact]
        public void SeveralRadiiAroundAPointAreChosenFromWhenPrompted()
        {
            string[] radii = null;
            // the chooser answer records the offered radii and picks the second
            Dialogs.WhenShown<RadChooserModalDialog>(chooser =>
            {
                ListBox list = Dialogs.Control<ListBox>(chooser, "lstBxRadii");
                radii = list.Items.Cast<string>().ToArray();
                list.SelectedIndex = 1;
                Dialogs.Control<Button>(chooser, "btnOk").PerformClick();
            });
            // Prompt makes the command ask through the chooser instead of keeping the smallest
            // radius
            PointSOUDPModelessDialog dialog = PointDialog(out HostConsole console, "Prompt");
            try
            {
                // two radii fit around point 2, listed at two decimals
                Assert.Equal(new[] { "10.00", "30.00" }, radii);
                // the radius picked in the chooser is written to point 2
                Assert.Equal("30.00", Udp(console, 2, "RADIUS"));
                // point 1 still gets 25.00, the same as with Use Smallest
                Assert.Equal("25.00", Udp(console, 1, "RADIUS"));
            }
            finally
            {
                dialog.Close();
            }
        }
    }
}
