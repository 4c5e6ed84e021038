/*
 * Checks the plug-in's layer and drawing-standards commands end to end. Each test runs a command
 * script on a fresh console over data/layers.dwg, with the plug-in loaded first, then reads the
 * printed output and the console's database. Layers and named objects are looked up by name,
 * giving null when absent, and entities by their handle string. Modal dialogs are answered by
 * handlers registered with Dialogs.WhenShown before the run that shows them. The modeless colors
 * dialog is driven after Run returns and closed in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcCoreConsole;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using DalnoLio;
using DalnoLio.Acad;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests
{
    // part 004's layer and standards jobs on data/layers.dwg, importing from data/standards.dwg and the
    // standard drawings beside the DLL
    public class LayerStandardsTests
    {
        private static string Load => Host.LoadDalnoLio;
        /// <summary>
        /// Source drawing for the import commands; the missing-file cases pass data/missing.dwg
        /// instead.
        /// </summary>
        private static string Standards => Host.Data("standards.dwg");

        /// <summary>
        /// Every call opens data/layers.dwg in a new console and hands it back through console, so
        /// a later Run in the same test starts over from the file. After the Individual run below,
        /// for example, handle 20 is back on layer 0.
        /// </summary>
        private static string Run(out HostConsole console, params string[] script) =>
            Host.RunDalnoLio(Host.Data("layers.dwg"), out console, script);

        /// <summary>
        /// Finds the one object of type T whose name equals name, read by reflection from
        /// PlotSettingsName for PlotSettings and from Name for every other type. It returns null
        /// when nothing matches and throws when two objects match, since SingleOrDefault allows at
        /// most one. T must have that property, or GetProperty gives null and the lookup throws.
        /// Example: Named&lt;LayerState&gt;(console, "Plan") compares each LayerState's Name with
        /// "Plan".
        /// </summary>
        private static T Named<T>(HostConsole console, string name) where T : DBObject =>
            console.Document.Database.Objects.OfType<T>().SingleOrDefault(o => (string)typeof(T).GetProperty(typeof(T) == typeof(PlotSettings) ? "PlotSettingsName" : "Name").GetValue(o) == name);

        private static LayerTableRecord Layer(HostConsole console, string name) => Named<LayerTableRecord>(console, name);

        /// <summary>
        /// Gives the layer of the entity whose handle prints as the given string, such as "20".
        /// Single throws when no object has that handle, and the cast throws when the object is not
        /// an Entity, so a bad handle fails the test here.
        /// </summary>
        private static string LayerOf(HostConsole console, string handle) =>
            ((Entity)console.Document.Database.Objects.Single(o => o.Handle.ToString() == handle)).Layer;

        [Fact]
        public void ObjectLayerDefaultsPutEachObjectOnItsKindsLayerWithTheModifier()
        {
            // The asserts expect the new layer to get color index 1, lineweight 0.40 mm and the
            // kind's plural as its description.
            string output = Run(out HostConsole console, "DOTAssignObjectLayerDefaults", "All");

            Assert.Contains("2 objects assigned to new layers.", output);
            Assert.Equal("C-ALIGN-CL", LayerOf(console, "20"));
            Assert.Equal("C-FEAT", LayerOf(console, "21"));
            LayerTableRecord made = Layer(console, "C-ALIGN-CL");
            Assert.Equal(1, made.Color.ColorIndex);
            Assert.Equal(LineWeight.LineWeight040, made.LineWeight);
            Assert.Equal("Alignments", made.Description);

            // Individual: only the picked object's kind
            Run(out console, "DOTAssignObjectLayerDefaults", "Individual", "21");
            Assert.Equal("0", LayerOf(console, "20"));
            Assert.Equal("C-FEAT", LayerOf(console, "21"));

            // a picked object of no Civil kind (a 3D polyline) is passed over
            Run(out console, "DOTAssignObjectLayerDefaults", "Individual", "30 20");
            Assert.Equal("C-ALIGN-CL", LayerOf(console, "20"));
            Assert.Equal("BL-OLD", LayerOf(console, "30"));
        }

        [Fact]
        public void ObjectLayerDefaultsByTypeListTheKindsWithALayerAndMoveTheCheckedOnes()
        {
            string[] listed = null;
            // The handler runs when the modal dialog appears during Run, so it is registered
            // first. It records the listed kinds, checks the first one and presses OK.
            Dialogs.WhenShown<ObjectLayersModalDialog>(dialog =>
            {
                CheckedListBox types = Dialogs.Control<CheckedListBox>(dialog, "chkLstBxTypes");
                listed = types.Items.Cast<string>().ToArray();
                types.SetItemChecked(0, true);
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });

            // In this test, an empty answer to the first prompt is what opens the types dialog.
            Run(out HostConsole console, "DOTAssignObjectLayerDefaults", "");

            // Only Alignment (item 0) was checked, so handle 20 moves and 21 stays on layer 0,
            // although FeatureLine is listed.
            Assert.Equal(new[] { "Alignment", "FeatureLine" }, listed);
            Assert.Equal("C-ALIGN-CL", LayerOf(console, "20"));
            Assert.Equal("0", LayerOf(console, "21"));
        }

        [Fact]
        public void ApplyLayerStateRestoresOnFrozenLockedAndColorWhenAllAreChecked()
        {
            Dialogs.WhenShown<ApplyLayerStateModalDialog>(dialog =>
            {
                // The dialog is expected to preselect Plan, the state the command finds in
                // layers.dwg.
                Assert.Equal("Plan", dialog.selection);
                // Select All checks every restore option, so on/off, frozen, locked and color must
                // all be restored.
                Dialogs.Control<Button>(dialog, "btnSelAll").PerformClick();
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });

            string output = Run(out HostConsole console, "DOTApplyLayerState");

            // The expected text keeps the two spaces the command prints before applied.
            Assert.Contains("'Plan'  applied.", output);
            Assert.True(Layer(console, "C-ALIGN").IsOff);
            LayerTableRecord feat = Layer(console, "C-FEAT");
            Assert.True(feat.IsFrozen && feat.IsLocked && !feat.IsOff);
            Assert.Equal(4, feat.Color.ColorIndex);
        }

        [Fact]
        public void LayerColorsManagerConvertsTheChosenLayersAndSendsTheStandardLayersImport()
        {
            // The colors dialog is modeless, so Run returns with it still open. It is then found
            // among the open forms, and Single fails if another one is still open.
            Run(out HostConsole console, "DOTLayerColorsManager");
            LayerColorsManagerModelessDialog dialog = Application.OpenForms.OfType<LayerColorsManagerModelessDialog>().Single();
            try
            {
                Assert.True(LayerColorsManagerModelessDialog.IsRunning);
                ListBox layers = Dialogs.Control<ListBox>(dialog, "lstBxLayers");
                // Items read as the layer name plus its color in parentheses. IndexOf gives -1 for
                // an absent item, and SetSelected then throws, so the test fails at the lookup.
                layers.SetSelected(layers.Items.IndexOf("RED-RGB (255,0,0)"), true);
                Dialogs.Control<Button>(dialog, "btnRgbToAci").PerformClick();
                // After conversion, the item text shows the index color's name in place of the RGB
                // triple.
                Assert.Contains("RED-RGB (red)", layers.Items.Cast<string>());

                layers.ClearSelected();
                layers.SetSelected(layers.Items.IndexOf("C-FEAT (green)"), true);
                Dialogs.Control<Button>(dialog, "btnAciToRgb").PerformClick();
                // Index green becomes a true color, so IsByAci is false and the display name is
                // the triple 0,255,0. RED-RGB stays by index from the earlier step.
                Color feat = Layer(console, "C-FEAT").Color;
                Assert.False(feat.IsByAci);
                Assert.Equal("0,255,0", feat.ColorNameForDisplay);
                Assert.Equal(ColorMethod.ByAci, Layer(console, "RED-RGB").Color.ColorMethod);

                // the import runs as the host's next command: every layer of the standard layers drawing, existing ones kept
                Dialogs.Control<Button>(dialog, "btnImport").PerformClick();
                // An empty script gives the console a turn to run the command that the Import
                // button queued.
                console.RunScript(new string[0]);
                Assert.NotNull(Layer(console, "C-ROAD-EOP"));
                Assert.NotNull(Layer(console, "C-TOPO-DITCH"));
                // The imported layer's linetype, found through its linetype id, is DASHED.
                Assert.Equal("DASHED", ((LinetypeTableRecord)Layer(console, "C-TOPO-DITCH").LinetypeObjectId.GetObject(OpenMode.ForRead)).Name);
            }
            finally
            {
                // Closing in finally lets IsRunning drop back to false and keeps later OpenForms
                // lookups from finding this form.
                dialog.Close();
            }
            Assert.False(LayerColorsManagerModelessDialog.IsRunning);
        }

        [Fact]
        public void LayerColorsManagerGivesATrueColorNotInThePaletteItsNearestIndex()
        {
            // RED-RGB as 255,128,0: next to index 30 (255,127,0)
            string drawing = Path.Combine(Host.TempFolder(), "layers.dwg");
            // The drawing file is text, so the color is changed by a string replace on a temp
            // copy. If the pattern were absent, the file would stay unchanged and the IndexOf
            // lookup below would fail.
            File.WriteAllText(drawing, File.ReadAllText(Host.Data("layers.dwg")).Replace("Red=\"255\" Green=\"0\"", "Red=\"255\" Green=\"128\""));
            Host.RunDalnoLio(drawing, out HostConsole console, "DOTLayerColorsManager");
            LayerColorsManagerModelessDialog dialog = Application.OpenForms.OfType<LayerColorsManagerModelessDialog>().Single();
            try
            {
                ListBox layers = Dialogs.Control<ListBox>(dialog, "lstBxLayers");
                layers.SetSelected(layers.Items.IndexOf("RED-RGB (255,128,0)"), true);
                Dialogs.Control<Button>(dialog, "btnRgbToAci").PerformClick();
                Assert.Equal(30, Layer(console, "RED-RGB").Color.ColorIndex);
            }
            finally
            {
                dialog.Close();
            }
        }

        [Fact]
        public void InsertLayersAddsTheMatchingLayersAndKeepsExistingOnes()
        {
            // The layer filter takes comma-separated patterns with wildcards. Two layers are
            // added, C-NEW and X-NEW, while the existing C-ALIGN keeps color 1.
            string output = Run(out HostConsole console, "DOTInsertLayers", Standards, "C-*,X-NEW");

            Assert.Contains("2 Layers added.", output);
            Assert.Equal(1, Layer(console, "C-ALIGN").Color.ColorIndex);
            LayerTableRecord added = Layer(console, "C-NEW");
            Assert.Equal(6, added.Color.ColorIndex);
            Assert.Equal("HIDDEN", ((LinetypeTableRecord)added.LinetypeObjectId.GetObject(OpenMode.ForRead)).Name);
            Assert.NotNull(Layer(console, "X-NEW"));

            // A fresh run against a file that is not there reports the copy error with the
            // database error name.
            output = Run(out console, "DOTInsertLayers", Host.Data("missing.dwg"), "*");
            Assert.Contains("Error during copy: eFileNotFound", output);
        }

        [Fact]
        public void InsertLayerStateReplacesTheStateAndAppliesIt()
        {
            // The state from standards.dwg replaces the one of the same name, so only one
            // LayerState remains. Applying it sets C-ALIGN to index 2 and leaves C-NEW present
            // with index 6.
            string output = Run(out HostConsole console, "DOTInsertLayerState", Standards, "Plan");

            Assert.Contains("'Plan' updated and applied.", output);
            Assert.Equal(2, Layer(console, "C-ALIGN").Color.ColorIndex);
            Assert.Equal(6, Layer(console, "C-NEW").Color.ColorIndex);
            Assert.Single(console.Document.Database.Objects.OfType<LayerState>());

            // Two commands run in one script: one with a state name that cannot be applied, then
            // one with a missing source file. The missing-file message must be directly followed
            // by its could-not-apply line.
            output = Run(out console, "DOTInsertLayerState", Standards, "Profile", "DOTInsertLayerState", Host.Data("missing.dwg"), "Plan");
            Assert.Contains("'Profile' could not be applied.", output);
            Assert.Contains("Layer state source file does not exist.\n'Plan' could not be applied.", output);
        }

        [Fact]
        public void ImportLayerStateTakesTheChosenStateOfADrawingOrEveryStateOfAStateFileWithTheStandardLinetypes()
        {
            // OK is pressed without touching the combo, so the command takes the dialog's default
            // state. The asserted mask has only Color and LineType set.
            Dialogs.WhenShown<SingleCombo>(dialog => Dialogs.Control<Button>(dialog, "btnOk").PerformClick());
            string output = Run(out HostConsole console, "DOTImportLayerState", Standards);

            Assert.Contains("Layer state updated", output);
            Assert.Equal(LayerStateMasks.Color | LayerStateMasks.LineType, Named<LayerState>(console, "Plan").Mask);

            string stateFile = Path.Combine(Host.TempFolder(), "plan.las");
            // A copy of the drawing with the .las extension serves as the state file, which sends
            // the command down its state-file path.
            File.Copy(Standards, stateFile);
            // the linetypes come before the script's next line
            output = Run(out console, "DOTImportLayerState", stateFile, "SETVAR CELTYPE CENTER");
            // The echo of DOTAddWisLinetypes right after the state message shows that the
            // linetypes command ran before SETVAR, which leaves CENTER in the drawing.
            Assert.Contains("Layer state \nCommand: DOTAddWisLinetypes", output);
            Assert.NotNull(Named<LinetypeTableRecord>(console, "CENTER"));
            Assert.Equal(LayerStateMasks.Color | LayerStateMasks.LineType, Named<LayerState>(console, "Plan").Mask);
        }

        [Fact]
        public void SetCurrentLayerTakesAMissingLayerFromTheStandardLayersDrawing()
        {
            Run(out HostConsole console, "DOTSetCurrentLayer", "C-FEAT");
            Assert.Equal("C-FEAT", AcadApp.GetSystemVariable("CLAYER"));

            // C-ROAD-CNTR is taken from the standard layers drawing with color index 2 and then
            // made current.
            Run(out console, "DOTSetCurrentLayer", "C-ROAD-CNTR");
            Assert.Equal("C-ROAD-CNTR", AcadApp.GetSystemVariable("CLAYER"));
            Assert.Equal(2, Layer(console, "C-ROAD-CNTR").Color.ColorIndex);

            // a layer in no drawing: "Layer cannot be found."
            string standardLayers = DalnoLioApplication.Settings["StandardLayersFile"];
            DalnoLioApplication.Settings["StandardLayersFile"] = "missing.dwg";
            try
            {
                // This runs on the same console, so C-ROAD-CNTR stays current when the layer is
                // not found.
                console.RunScript(new[] { "DOTSetCurrentLayer", "C-ROAD-EOP" });
                Assert.Null(Layer(console, "C-ROAD-EOP"));
                Assert.Equal("C-ROAD-CNTR", AcadApp.GetSystemVariable("CLAYER"));
            }
            finally
            {
                DalnoLioApplication.Settings["StandardLayersFile"] = standardLayers;
                // CLAYER is reset to 0 so that the last assert does not depend on the layer made
                // current above.
                AcadApp.SetSystemVariable("CLAYER", "0");
            }

            // a layer the standard layers drawing lacks either
            string output = Run(out console, "DOTSetCurrentLayer", "X-NONE");
            Assert.Contains("Layer cannot be found.", output);
            Assert.Equal("0", AcadApp.GetSystemVariable("CLAYER"));
        }

        [Fact]
        public void BreaklinesGoToTheLayerTheirDataNamesColoredFromTheCsvAndUnusedLayersArePurged()
        {
            // One breakline changes layer: 30 goes to EOP-LT, colored index 1 from the CSV, while
            // 31 keeps BL-OLD. Three unused layers are purged, RED-RGB among them.
            string output = Run(out HostConsole console, "DOTAssignCDPBreaklineLayers");

            Assert.Contains("1 layer reassignments completed.\n3 layers purged.", output);
            Assert.Equal("EOP-LT", LayerOf(console, "30"));
            Assert.Equal("BL-OLD", LayerOf(console, "31"));
            Assert.Equal(1, Layer(console, "EOP-LT").Color.ColorIndex);
            Assert.Null(Layer(console, "RED-RGB"));
        }

        [Fact]
        public void StandardsImportsCopyEveryStyleOfTheDrawingWithWhatTheyReferTo()
        {
            // Six imports from standards.dwg and a seventh from a missing file run in one console.
            // The asserts see their combined result, and the failing import adds only its error
            // line.
            string output = Run(out HostConsole console,
                "DOTInsertTableStyles", Standards, "DOTInsertMaterialStyles", Standards, "DOTInsertLinetypes", Standards,
                "DOTInsertMleaderStyles", Standards, "DOTInsertTextStyles", Standards, "DOTInsertDimStyles", Standards,
                "DOTInsertTextStyles", Host.Data("missing.dwg"));

            Assert.NotNull(Named<TableStyle>(console, "WisDOT-Table"));
            Assert.NotNull(Named<Material>(console, "Concrete"));
            Assert.NotNull(Named<LinetypeTableRecord>(console, "HIDDEN"));
            // Single with a predicate needs exactly one DASHED record after all the imports.
            Assert.Single(console.Document.Database.Objects.OfType<LinetypeTableRecord>(), l => l.Name == "DASHED");
            MLeaderStyle callout = Named<MLeaderStyle>(console, "WisDOT-Callout");
            // The callout style's block comes over with the style, keeping its name and its one
            // entity.
            BlockTableRecord block = (BlockTableRecord)callout.BlockId.GetObject(OpenMode.ForRead);
            Assert.Equal("CALLOUT", block.Name);
            Assert.Single(block.Cast<ObjectId>());
            // The text style's own height (0.12) and the database's text size (0.2) are checked
            // separately.
            Assert.Equal(0.12, Named<TextStyleTableRecord>(console, "WisDOT-Text").TextSize);
            Assert.Equal(0.2, console.Document.Database.Textsize);
            Assert.NotNull(Named<DimStyleTableRecord>(console, "WisDOT-Dim"));
            Assert.Contains("Text Styles added.", output);
            Assert.Contains("Error during copy: eFileNotFound", output);
        }

        [Fact]
        public void NamedStandardsAreImportedThenUpdatedAndANameNotInTheSourceIsSaid()
        {
            // Each named import runs twice, so the first run prints imported and the second
            // updated. Letter and Nope are names the source lacks.
            string output = Run(out HostConsole console,
                "DOTInsertPageSetup", Standards, "11x17 PDF", "DOTInsertPageSetup", Standards, "11x17 PDF", "DOTInsertPageSetup", Standards, "Letter",
                "DOTInsertMleaderStyle", Standards, "WisDOT-Leader", "DOTInsertMleaderStyle", Standards, "WisDOT-Leader",
                "DOTInsertDimStyle", Standards, "WisDOT-Dim", "DOTInsertDimStyle", Standards, "WisDOT-Dim", "DOTInsertDimStyle", Standards, "Nope");

            // The expected messages have no space between the quoted name and the verb, as the
            // command prints them.
            Assert.Contains("'11x17 PDF'imported.", output);
            Assert.Contains("'11x17 PDF'updated.", output);
            Assert.Contains("Page Setup source does not exist.", output);
            Assert.Equal("ANSI_B_(11.00_x_17.00_Inches)", Named<PlotSettings>(console, "11x17 PDF").CanonicalMediaName);
            Assert.Contains("'WisDOT-Leader'imported.", output);
            Assert.Contains("'WisDOT-Leader'updated.", output);
            // Only one MLeaderStyle in the whole database shows that the second import updated the
            // style and did not add one.
            Assert.Single(console.Document.Database.Objects.OfType<MLeaderStyle>());
            Assert.Contains("'WisDOT-Dim'imported.", output);
            Assert.Contains("'WisDOT-Dim'updated.", output);
            Assert.Contains("Style does not exist in source.", output);
        }

        [Fact]
        public void ImportViewsAddsTheChosenModelViewsOnce()
        {
            object[] listed = null;
            // The file dialog is answered with standards.dwg. The list dialog records what it
            // offers and is closed with OK, its selection left unchanged.
            Dialogs.WhenShownFileDialog(Standards);
            Dialogs.WhenShown<ListBoxModalDialog>(dialog =>
            {
                ListBox views = Dialogs.Control<ListBox>(dialog, "lstBxItems");
                listed = views.Items.Cast<object>().ToArray();
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });
            string output = Run(out HostConsole console, "DOTImportViews");

            // The list offers Bridge and Interchange, yet only Bridge is imported, with center x
            // 100 and width 80.
            Assert.Equal(new object[] { "Bridge", "Interchange" }, listed);
            Assert.Contains("'Bridge' View imported.", output);
            ViewTableRecord view = Named<ViewTableRecord>(console, "Bridge");
            Assert.Equal(100, view.CenterPoint.X);
            Assert.Equal(80, view.Width);
            Assert.Null(Named<ViewTableRecord>(console, "Interchange"));
        }
    }
}
