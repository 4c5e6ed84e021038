/*
 * Runs the library's drafting commands end to end and checks what they leave behind. Each test
 * feeds a command script through the host console against a drawing, then inspects the resulting
 * database objects, system variables or printed output. The private helpers wrap Host.RunDalnoLio
 * so a test passes only its script answers, with the drawing defaulting to data/drafting.dwg. They
 * also find objects by handle string, or by type among entities owned by a layout. Tests that set
 * CANNOSCALE or CMLEADERSTYLE through AcadApp put them back at the end so the next test starts
 * from 1:1 or Standard.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DalnoLio;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests
{
    // part 004's drafting jobs on data/drafting.dwg: typical sections from an assembly, linetypes to scale,
    // multileader styles, mapping drawings and their blocks, photo markers, tangent arcs and lines, block masks
    public class DraftingTests
    {
        /// <summary>
        /// Script line that loads the library; only the test that builds its own HostConsole needs
        /// it, because the Run helpers load it themselves.
        /// </summary>
        private static string Load => Host.LoadDalnoLio;

        /// <summary>
        /// Returns the console's text output. A null drawing is passed where the test wants a new,
        /// unsaved document, as at the mapping and save-first checks.
        /// </summary>
        private static string Run(string drawing, out HostConsole console, params string[] script) =>
            Host.RunDalnoLio(drawing, out console, script);

        private static string Run(out HostConsole console, params string[] script) => Run(Host.Data("drafting.dwg"), out console, script);

        /// <summary>
        /// Handle.ToString() gives the hex digits with no prefix, so "40" matches handle 0x40.
        /// Single throws when no object or more than one object matches, so a wrong handle fails
        /// the test instead of yielding null.
        /// </summary>
        private static T Object<T>(HostConsole console, string handle) where T : DBObject =>
            (T)console.Document.Database.Objects.Single(o => o.Handle.ToString() == handle);

        private static string BlockName(HostConsole console, string handle) => Object<BlockReference>(console, handle).Name;

        /// <summary>
        /// Keeps entities whose owning block table record is a layout, so entities defined inside
        /// block definitions are left out of every count.
        /// </summary>
        private static T[] InModelSpace<T>(HostConsole console) where T : Entity =>
            console.Document.Database.Objects.OfType<T>().Where(e => ((BlockTableRecord)e.BlockId.GetObject(OpenMode.ForRead)).IsLayout).ToArray();

        [Fact]
        public void AssemblyToTypicalDrawsTheSubassembliesAtThePickedPointExaggeratedWithTheirSlopesAsMText()
        {
            // The answers go to successive prompts. "" accepts a default, and "0,0" is the picked
            // insertion point.
            Run(out HostConsole console, "AssemblyToTypical", "20", "2", "", "0,0");

            // Ordering by start X makes index 0 the left segment of the two drawn on the typical
            // layer.
            Line[] lines = InModelSpace<Line>(console).Where(l => l.Layer == "P_MISC_TYPS").OrderBy(l => l.StartPoint.X).ToArray();
            Assert.Equal(2, lines.Length);
            Assert.Equal(new Point3d(12, -0.48, 0), lines[0].EndPoint);
            Assert.Equal(new Point3d(20, -4.48, 0), lines[1].EndPoint);
            MText[] texts = InModelSpace<MText>(console).OrderBy(t => t.Location.X).ToArray();
            Assert.Equal(new[] { "2.00%", "4:1" }, texts.Select(t => t.Contents));
            Assert.All(texts, t => Assert.True(t.Layer == "P_MISC_Text" && t.TextStyleName == "CalibriLight" && Math.Abs(t.TextHeight - 0.7) < 1e-12 && t.Annotative == AnnotativeStates.True));
            Assert.Equal(new Point3d(16, -1.48, 0), texts[1].Location);
            // The section must be drawn as separate entities; an anonymous block record left in
            // the database would fail this.
            Assert.DoesNotContain(console.Document.Database.Objects.OfType<BlockTableRecord>(), b => b.IsAnonymous);

            // Esc at the exaggeration: nothing is drawn
            Run(out console, "AssemblyToTypical", "20", "*Cancel*");
            // Cancelling at the second answer leaves no MText in any layout.
            Assert.Empty(InModelSpace<MText>(console));
        }

        [Fact]
        public void LinesToScaleDrawsWithTheAnnotationScaleAsLinetypeScaleThenResetsIt()
        {
            // "1 IN:40 FT" is 1 inch to 480 inches, which is why both linetype scales below are
            // expected as 1/480.
            AcadApp.SetSystemVariable("CANNOSCALE", "1 IN:40 FT");
            try
            {
                // The first run picks the Line option, draws from 0,0 to 10,0 and ends with "".
                // The second accepts the default option with "", and its three points become the
                // single polyline checked below.
                string output = Run(out HostConsole console, "WDOT_LinesToScale", "Line", "0,0", "10,0", "", "WDOT_LinesToScale", "", "0,0", "5,5", "10,0", "");

                Assert.Contains("Command: _.LINE", output);
                // The handle filter keeps only lines above 0x51, so a line that already ends at
                // 10,0 in drafting.dwg is not matched.
                Line line = InModelSpace<Line>(console).Single(l => l.EndPoint == new Point3d(10, 0, 0) && l.Handle.Value > 0x51);
                Assert.Equal(1 / 480.0, line.LinetypeScale, 12);
                Polyline polyline = InModelSpace<Polyline>(console).Single();
                Assert.Equal(3, polyline.NumberOfVertices);
                Assert.Equal(1 / 480.0, polyline.LinetypeScale, 12);
                // CELTSCALE reads 1 after both runs, so the 1/480 was applied to the new entities
                // and not left as the current linetype scale.
                Assert.Equal(1, Convert.ToDouble(AcadApp.GetSystemVariable("CELTSCALE")));
            }
            finally
            {
                AcadApp.SetSystemVariable("CANNOSCALE", "1:1");
            }
        }

        [Fact]
        public void TypicalsMleaderTakesAMissingStyleFromTheStandardStylesAndRefusesOneInNoDrawing()
        {
            // The first run names a style that is not in the drawing, which the command then
            // brings in. The second run names one that exists nowhere.
            string output = Run(out HostConsole console, "WDOT_Create_Typicals_Mleader", "WisDOT-Typicals", "WDOT_Create_Typicals_Mleader", "Nope");

            Assert.Single(console.Document.Database.Objects.OfType<MLeaderStyle>(), s => s.Name == "WisDOT-Typicals");
            Assert.Equal("WisDOT-Typicals", AcadApp.GetSystemVariable("CMLEADERSTYLE"));
            Assert.Contains("Command: _.MLEADER", output);
            // The check covers the exact sequence of prompt echo and the two messages printed for
            // the unknown name.
            Assert.Contains("Enter MLeader style name <WisDOT-Typicals>: Nope\n\nStyle does not exist in source.\nInvalid linetype.", output);
            AcadApp.SetSystemVariable("CMLEADERSTYLE", "Standard");
        }

        [Fact]
        public void CreateMappingInsertsTheMappingWithTheStandardBlocksAndTextStyleThenPurges()
        {
            // With a null drawing, the path of mapping.dwg is the answer to the command's file
            // prompt.
            string output = Run(null, out HostConsole console, "WDOT_Create_Mapping", Host.Data("mapping.dwg"));

            BlockReference[] refs = InModelSpace<BlockReference>(console).OrderBy(b => b.Position.X).ToArray();
            Assert.Equal(new[] { "CTRE", "DTRE" }, refs.Select(b => b.Name));
            Assert.Equal(1, refs[0].ScaleFactors.X);
            Assert.Equal(4, refs[1].ScaleFactors.X);
            Assert.Equal("WisDOT-Text", InModelSpace<DBText>(console).Single().TextStyleName);
            Line road = InModelSpace<Line>(console).Single();
            Assert.True(road.Layer == "MAP-ROAD" && road.ColorIndex == 256);
            // The command leaves the annotation scale at 1 IN:40 FT; it is reset at the end of the
            // test.
            Assert.Equal("1 IN:40 FT", AcadApp.GetSystemVariable("CANNOSCALE"));
            Assert.Contains("Deleting block \"mapping\".", output);
            // The purge removes the inserted "mapping" block and PINEL_1, which is no longer
            // referenced.
            Assert.Null(console.Document.Database.Objects.OfType<BlockTableRecord>().FirstOrDefault(b => b.Name == "PINEL_1"));
            AcadApp.SetSystemVariable("CANNOSCALE", "1:1");
        }

        [Fact]
        public void ReplaceBlocksPutsTheChosenBlockUnderThePickedReferencesAndStopsWithoutASelection()
        {
            object[] listed = null;
            // The handler runs when the command shows its list dialog. It records the offered
            // names, selects FOO and clicks OK, so it must be registered before Run.
            Dialogs.WhenShown<ListBoxModalDialog>(dialog =>
            {
                ListBox items = Dialogs.Control<ListBox>(dialog, "lstBxItems");
                listed = items.Items.Cast<object>().ToArray();
                items.SelectedItem = "FOO";
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });

            // "PICKFIRST 40 41" preselects the references with handles 40 and 41, so reference 42
            // is not replaced and keeps FOO_7.
            string output = Run(out HostConsole console, "PICKFIRST 40 41", "WDOT_Replace_Blocks");

            // The names are offered in this order, and the assertion requires that order exactly.
            Assert.Equal(new object[] { "CTRE", "DTRE", "FOO", "FOO_7", "MARSH", "PINEL", "TREE_2" }, listed);
            Assert.Contains("2 block reference replaced.", output);
            Assert.Equal(new[] { "FOO", "FOO", "FOO_7" }, new[] { "40", "41", "42" }.Select(h => BlockName(console, h)));

            // No preselection and an empty answer to the selection prompt end the command before
            // anything is replaced or reported.
            output = Run(out console, "WDOT_Replace_Blocks", "");
            Assert.DoesNotContain("replaced", output);
        }

        [Fact]
        public void ReplaceMappingBlocksSwapsTheKnownMappingBlocksAndNumberedCopies()
        {
            Run(out HostConsole console, "WDOT_Replace_Mapping_Blocks");

            // PINEL -> CTRE, TREE_2 -> DTRE, FOO_7 -> FOO; MARSH stays (MAR is not in the drawing)
            Assert.Equal(new[] { "CTRE", "DTRE", "FOO", "MARSH" }, new[] { "40", "41", "42", "43" }.Select(h => BlockName(console, h)));
        }

        [Fact]
        public void PhotoMarkersStandAtEachPhotosPlaceLinkedToItAndSpreadWhereTheyShareIt()
        {
            string folder = Host.TempFolder();
            foreach (string photo in Directory.GetFiles(Host.Data("photos")))
            {
                File.Copy(photo, Path.Combine(folder, Path.GetFileName(photo)));
            }
            // The next folder browser the command shows is answered with this folder.
            Dialogs.WhenShownFolderDialog(folder);

            string output = Run(out HostConsole console, "WDOT_Create_Photo_Markers_Per_Photo");

            // Sorting by the hyperlink description, which holds the file name, fixes the order as
            // bridge-north, bridge-south, culvert.
            BlockReference[] markers = InModelSpace<BlockReference>(console).Where(b => b.Name == "PHOTO").OrderBy(b => b.Hyperlinks[0].Description).ToArray();
            Assert.Equal(new[] { "bridge-north.jpg", "bridge-south.jpg", "culvert.jpg" }, markers.Select(m => m.Hyperlinks[0].Description));
            Assert.Equal(Path.Combine(folder, "culvert.jpg"), markers[2].Hyperlinks[0].Name);
            // 43d 4m 30s N, 89d 24m W in Web Mercator meters
            Assert.Equal(-9951962.477, markers[0].Position.X, 3);
            Assert.Equal(5322886.614, markers[0].Position.Y, 3);
            Assert.Equal(markers[0].Position, markers[1].Position);
            // The two bridge photos share one position and get spread values of -0.1 and 0.1. The
            // culvert marker stands alone and gets 0.
            Assert.Equal(new[] { -0.1, 0.0, 0.1 }, markers.Select(m => Math.Round((double)m.DynamicBlockReferencePropertyCollection.Single().Value, 9)).OrderBy(v => v));
            Assert.Equal(0.0, markers[2].DynamicBlockReferencePropertyCollection.Single().Value);
            // arctic.jpg is counted once in the output and named in the log, and it gets no
            // marker.
            Assert.Contains("1 images are missing location data or are outside of the coordinate system range.", output);
            Assert.Contains("arctic.jpg", File.ReadAllText(folder + "\\MapImages.log"));
        }

        [Fact]
        public void PhotoMarkersLogAnImageTheyCannotReadAndMarkTheOthers()
        {
            string folder = Host.TempFolder();
            File.Copy(Path.Combine(Host.Data("photos"), "culvert.jpg"), Path.Combine(folder, "culvert.jpg"));
            // A four-byte text file with an image extension cannot be read; it is logged, and the
            // culvert photo is still marked.
            File.WriteAllText(Path.Combine(folder, "aerial.sid"), "msid");
            Dialogs.WhenShownFolderDialog(folder);

            Run(out HostConsole console, "WDOT_Create_Photo_Markers_Per_Photo");

            Assert.Single(InModelSpace<BlockReference>(console), b => b.Name == "PHOTO");
            Assert.Contains("aerial.sid", File.ReadAllText(folder + "\\MapImages.log"));
        }

        [Fact]
        public void PhotoMarkerKeepsTheFractionOfTheMinutes()
        {
            // culvert.jpg with its longitude's minutes 61/2 (89d 30.5m W) in place of 30/1
            string folder = Host.TempFolder();
            byte[] photo = File.ReadAllBytes(Path.Combine(Host.Data("photos"), "culvert.jpg"));
            photo[0x88] = 61;
            photo[0x8C] = 2;
            // Written to a fresh folder so that this edited photo is the only one marked.
            File.WriteAllBytes(Path.Combine(folder, "culvert.jpg"), photo);
            Dialogs.WhenShownFolderDialog(folder);

            Run(out HostConsole console, "WDOT_Create_Photo_Markers_Per_Photo");

            BlockReference marker = InModelSpace<BlockReference>(console).Single(b => b.Name == "PHOTO");
            // -6378137 × 89.50833° in radians. Reading the minutes as a whole 30 would put the
            // marker about 928 m further east.
            Assert.Equal(-6378137 * (89 + 30.5 / 60) * Math.PI / 180, marker.Position.X, 3);
        }

        [Fact]
        public void PhotoMarkersNeedASavedDrawingWithACoordinateSystemAndTheMarkerBlock()
        {
            // A new, unsaved drawing is refused before any folder is asked for.
            Assert.Contains("Please save the DWG before proceeding.", Run(null, out HostConsole console, "WDOT_Create_Photo_Markers_Per_Photo"));

            string untitled = Path.Combine(Host.TempFolder(), "nocs.dwg");
            // drafting.dwg is read and rewritten as text. Swapping its coordinate system code for
            // "." gives a copy with no coordinate system.
            File.WriteAllText(untitled, File.ReadAllText(Host.Data("drafting.dwg")).Replace("WGS84.PseudoMercator", "."));
            Assert.Contains("Drawing does not have a coordinate system assignment.", Run(untitled, out console, "WDOT_Create_Photo_Markers_Per_Photo"));

            // a marker block the marker symbols drawing lacks
            StringWriter output = new StringWriter();
            // The console is built by hand so that the setting can be changed after the library
            // loads and before the command runs, which the one-script Run helper cannot do.
            console = new HostConsole(output);
            console.Open(Host.Data("drafting.dwg"));
            console.RunScript(new[] { Load });
            string block = DalnoLioApplication.Settings["PhotoMarkerBlock"];
            DalnoLioApplication.Settings["PhotoMarkerBlock"] = "NOPE";
            try
            {
                Dialogs.WhenShownFolderDialog(Host.Data("photos"));
                console.RunScript(new[] { "WDOT_Create_Photo_Markers_Per_Photo" });
            }
            finally
            {
                // Settings belongs to DalnoLioApplication, not to this console, so the original
                // block name is put back in finally even if the command throws.
                DalnoLioApplication.Settings["PhotoMarkerBlock"] = block;
            }
            Assert.Contains("'NOPE' not found.", output.ToString());
            // Every photo lies west of 0 in Web Mercator, so no reference at negative x means no
            // marker was inserted.
            Assert.DoesNotContain(InModelSpace<BlockReference>(console), b => b.Position.X < 0);
        }

        [Fact]
        public void ArcTangentStartsOnThePickedLineWithTheRadiusGivenAtTheEndPointPrompt()
        {
            // "50 3,0" picks entity 50 at 3,0. The RAdius option sets 5 before the end point 8,5
            // is given. The result is a centre 5 above the pick, a start at 270° (the point 3,0)
            // and an end at 0° (the point 8,5).
            Run(out HostConsole console, "WDOT_DrawArcTangent", "50 3,0", "2", "RAdius", "5", "8,5");

            Arc arc = InModelSpace<Arc>(console).Single();
            Assert.Equal(new Point3d(3, 5, 0), arc.Center);
            Assert.Equal(5, arc.Radius);
            Assert.Equal(1.5 * Math.PI, arc.StartAngle, 9);
            Assert.Equal(0, arc.EndAngle, 9);

            // Cancelling after the pick leaves no arc.
            Run(out console, "WDOT_DrawArcTangent", "50 3,0", "*Cancel*");
            Assert.Empty(InModelSpace<Arc>(console));
        }

        [Fact]
        public void ArcTangentToACircleTouchesItOutsideOrInsideAndReverseTurnsItTheOtherWay()
        {
            // The four runs pick circle 51 (centre 0,20). The first two use radius 1; REverse is
            // added to the second. The last two use radius 3; Flip is added to the fourth.
            Run(out HostConsole console, "WDOT_DrawArcTangent", "51 2,20", "1", "4,23", "WDOT_DrawArcTangent", "51 2,20", "1", "REverse", "4,23",
                "WDOT_DrawArcTangent", "51 2,20", "3", "10,20", "WDOT_DrawArcTangent", "51 2,20", "3", "Flip", "10,20");

            Arc[] arcs = InModelSpace<Arc>(console).OrderBy(a => a.Handle.Value).ToArray();
            Point3d circle = new Point3d(0, 20, 0);
            // A radius-1 arc touching the circle from outside has its centre 3 away, which fixes
            // the circle's radius at 2.
            Assert.Equal(3, arcs[0].Center.DistanceTo(circle), 9);
            Assert.Equal(arcs[0].Center, arcs[1].Center);
            // Reverse keeps the centre and swaps the start and end angles.
            Assert.Equal(arcs[0].StartAngle, arcs[1].EndAngle, 9);
            Assert.Equal(arcs[0].EndAngle, arcs[1].StartAngle, 9);
            // a radius larger than the circle's: inside it, or (Flip) outside
            Assert.Equal(1, arcs[2].Center.DistanceTo(circle), 9);
            Assert.Equal(5, arcs[3].Center.DistanceTo(circle), 9);
        }

        [Fact]
        public void LineTangentRunsFromTheCircleToThePickedPointOnTheReversedSide()
        {
            Run(out HostConsole console, "WDOT_DrawLineTangent", "51", "Reverse", "10,20");

            Line line = InModelSpace<Line>(console).Single(l => l.Handle.Value > 0x51);
            // For radius 2 and the point 10 away, the tangent point lies at x = 2²/10 = 0.4 and y
            // = 2·√96/10 = √3.84 from the centre. Reverse takes the upper of the two tangents.
            Assert.Equal(0.4, line.StartPoint.X, 9);
            Assert.Equal(20 + Math.Sqrt(3.84), line.StartPoint.Y, 9);
            Assert.Equal(new Point3d(10, 20, 0), line.EndPoint);
        }

        [Fact]
        public void LineTangentDrawsNoLineToAPointInsideTheCircle()
        {
            // 1,20.5 is about 1.118 from the centre, inside the radius 2, so no tangent exists and
            // no new line is drawn.
            Run(out HostConsole console, "WDOT_DrawLineTangent", "51", "1,20.5");

            Assert.DoesNotContain(InModelSpace<Line>(console), l => l.Handle.Value > 0x51);
        }

        [Fact]
        public void MaskMenuPutsOneMaskUnderTheBlocksEntitiesOnTheMaskLayer()
        {
            // The menu item is run twice on reference 40. The second run updates the existing
            // mask, so only one Solid exists afterwards.
            string output = Run(out HostConsole console, "RCLICK 40 Add/Update mask", "RCLICK 40 Add/Update mask");

            Assert.Contains("1 block(s) masked.", output);
            Solid mask = console.Document.Database.Objects.OfType<Solid>().Single();
            // The mask is owned by block record 30, the definition that reference 40 inserts, not
            // by model space.
            Assert.Equal("30", mask.BlockId.Handle.ToString());
            Assert.Equal("G-ANNO-MASK", mask.Layer);
            Assert.Equal(new Point3d(1, 1, 0), mask.Point4);
            BlockTableRecord block = Object<BlockTableRecord>(console, "30");
            // GetFullDrawOrder(0)[0] is the entity drawn first, so the mask sits beneath the
            // block's other entities.
            Assert.Equal(mask.ObjectId, ((DrawOrderTable)block.DrawOrderTableId.GetObject(OpenMode.ForRead)).GetFullDrawOrder(0)[0]);
            Assert.Equal(255, console.Document.Database.Objects.OfType<LayerTableRecord>().Single(l => l.Name == "G-ANNO-MASK").Color.ColorIndex);
        }
    }
}
