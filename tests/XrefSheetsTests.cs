/*
 * Runs the plug-in's xref, image, viewport, layout, page setup, publish and capture commands in a
 * HostConsole, against drawings copied from the test data, and then finds the resulting database
 * objects by handle, name or type. The data drawings are text files, so XrefFolder and the capture
 * test prepare them with plain string replacement before opening them. Dialogs.WhenShown and its
 * variants register answers or handlers before a command shows a dialog. Dialogs that stay open
 * after the command returns are found through Application.OpenForms and closed in finally blocks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using DalnoLio;
using DalnoLio.Acad;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests
{
    // part 004's xref and sheet jobs: xrefs of data/xrefhost.dwg (written into a folder with data/xa.dwg),
    // sheets of data/sheets.dwg, a layout imported from data/layoutsource.dwg
    public class XrefSheetsTests
    {
        private static string Load => Host.LoadDalnoLio;

        /// <summary>
        /// Runs the script with the plug-in loaded; a null drawing gives an untitled drawing.
        /// </summary>
        private static string Run(string drawing, out HostConsole console, params string[] script) =>
            Host.RunDalnoLio(drawing, out console, script);

        /// <summary>
        /// Single throws when no object, or more than one, has the handle; handles are compared in
        /// string form, e.g. "10".
        /// </summary>
        private static T Get<T>(HostConsole console, string handle) where T : DBObject =>
            (T)console.Document.Database.Objects.Single(o => o.Handle.ToString() == handle);

        private static BlockTableRecord Xref(HostConsole console, string name) =>
            console.Document.Database.Objects.OfType<BlockTableRecord>().Single(b => b.Name == name);

        /// <summary>
        /// SingleOrDefault gives null when no layer has the name.
        /// </summary>
        private static LayerTableRecord Layer(HostConsole console, string name) =>
            console.Document.Database.Objects.OfType<LayerTableRecord>().SingleOrDefault(l => l.Name == name);

        private static Layout Layout(HostConsole console, string name) =>
            console.Document.Database.Objects.OfType<Layout>().Single(l => l.LayoutName == name);

        // a folder holding the xref drawing xa.dwg, and the host drawing naming that folder
        private static string XrefFolder(out string host)
        {
            string folder = Host.TempFolder();
            File.Copy(Host.Data("xa.dwg"), Path.Combine(folder, "xa.dwg"));
            host = Path.Combine(folder, "host.dwg");
            // Every "XREFDIR" in the host drawing becomes the folder path, so its xrefs point into
            // this folder.
            File.WriteAllText(host, File.ReadAllText(Host.Data("xrefhost.dwg")).Replace("XREFDIR", folder));
            return folder;
        }

        // sheets.dwg in a folder of its own (the captures go beside it)
        private static string Sheets()
        {
            string drawing = Path.Combine(Host.TempFolder(), "sheets.dwg");
            File.Copy(Host.Data("sheets.dwg"), drawing);
            return drawing;
        }

        [Fact]
        public void OverlayOnLayerKeepsTheWholePathInAnUntitledDrawingAndARelativeOneOnceSaved()
        {
            string folder = XrefFolder(out _);
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            // xb.dwg is a copy of a drawing in feet, placed in a subfolder so that its relative
            // path has a folder part.
            File.Copy(Host.Data("units-ft.dwg"), Path.Combine(folder, "sub", "xb.dwg"));

            Dialogs.WhenShownFileDialog(Path.Combine(folder, "xa.dwg"));
            // In the untitled drawing the picked xref keeps its full path.
            string output = Run(null, out HostConsole console, "DOTOverlayXRefOnLayer");

            BlockTableRecord xa = Xref(console, "xa");
            Assert.Equal(Path.Combine(folder, "xa.dwg"), xa.PathName);
            Assert.True(xa.IsFromOverlayReference);
            BlockReference reference = console.Document.Database.Objects.OfType<BlockReference>().Single();
            Assert.Equal("XRef-xa", reference.Layer);
            Assert.True(Layer(console, "XRef-xa").IsLocked);
            Assert.Contains("\"xa\" loaded.", output);

            Dialogs.WhenShownFileDialog(Path.Combine(folder, "sub", "xb.dwg"));
            // units.dwg is first saved as host.dwg in the folder, so the path of xb.dwg is made
            // relative to it: sub\xb.dwg.
            output = Host.Run(Host.Data("units.dwg"), out console, Load, "SAVEAS \"" + Path.Combine(folder, "host.dwg") + "\"", "DOTOverlayXRefOnLayer");

            Assert.Equal(Path.Combine("sub", "xb.dwg"), Xref(console, "xb").PathName);
            // a drawing in feet overlaid on one in meters
            Assert.Equal(0.3048, console.Document.Database.Objects.OfType<BlockReference>().Single().ScaleFactors.X, 10);
            Assert.Contains("\"xb\" loaded.", output);
        }

        [Fact]
        public void XrefsBecomeRelativeOverlaysOnTheirOwnLockedLayersAndStillLoad()
        {
            XrefFolder(out string host);

            // Every prompt is answered "Yes": overlay, relative path, own layer and lock.
            string output = Run(host, out HostConsole console, "DOTXRefsToOverlayAndRelativePathOnLayer", "Yes", "Yes", "Yes", "Yes");

            BlockTableRecord xa = Xref(console, "xa");
            Assert.Equal("xa.dwg", xa.PathName);
            Assert.True(xa.IsFromOverlayReference);
            // Handles 10 and 11 are the host drawing's two inserts; the missing xref still gets
            // its own layer.
            Assert.Equal("XRef-xa", Get<BlockReference>(console, "10").Layer);
            Assert.True(Layer(console, "XRef-xa").IsLocked);
            Assert.Equal("XRef-xmissing", Get<BlockReference>(console, "11").Layer);
            Assert.Contains("\"xa\" loaded.", output);
            Assert.Contains("\"xmissing\" not found.", output);
            Assert.Contains("Process Complete.", output);

            // paths only: the inserts stay where they are
            Run(host, out console, "DOTXRefsToOverlayAndRelativePathOnLayer", "No", "Yes", "No", "No");
            Assert.Equal("xa.dwg", Xref(console, "xa").PathName);
            Assert.False(Xref(console, "xa").IsFromOverlayReference);
            Assert.Equal("0", Get<BlockReference>(console, "10").Layer);
        }

        [Fact]
        public void FindReplaceChangesTheXrefPathsHoldingTheTextInAnyCaseAndReloadsThem()
        {
            XrefFolder(out string host);
            // The handler fills in the find text in upper case and the replacement, then clicks
            // OK, before the command opens the dialog.
            Dialogs.WhenShown<XRefFindReplaceModalDialog>(dialog =>
            {
                Dialogs.Control<TextBox>(dialog, "txtBxFind").Text = "MISSING";
                Dialogs.Control<TextBox>(dialog, "txtBxReplace").Text = "xa";
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });

            string output = Run(host, out HostConsole console, "DOTFindReplaceXRef");

            // Only xmissing's path held the text (in lower case), so it now ends in xa.dwg and
            // loads, and the count is 1.
            Assert.EndsWith("xa.dwg", Xref(console, "xmissing").PathName);
            Assert.EndsWith("xa.dwg", Xref(console, "xa").PathName);
            Assert.Contains("\"xmissing\" loaded.", output);
            Assert.Contains("1 xref path(s) changed.", output);
        }

        [Fact]
        public void OrphanedImagesAreTheImagesNoDrawingUsesAndTheCheckedOnesAreDeleted()
        {
            string folder = XrefFolder(out _);
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            // The test expects a drawing in the folder to reference used.png, and no drawing to
            // reference orphan.png or sub\old.jpg.
            foreach (string image in new[] { "used.png", "orphan.png", Path.Combine("sub", "old.jpg") })
            {
                File.WriteAllText(Path.Combine(folder, image), "");
            }
            Dialogs.WhenShownFolderDialog(folder);

            Run(null, out _, "DOTRemoveOrphanedImages");

            // The dialog is still open after the command, and IsRunning stays true until it is
            // closed.
            RemoveOrphanedImagesModalDialog dialog = Application.OpenForms.OfType<RemoveOrphanedImagesModalDialog>().Single();
            try
            {
                CheckedListBox images = Dialogs.Control<CheckedListBox>(dialog, "chkLstBxImages");
                Assert.Equal(new[] { "orphan.png", Path.Combine("sub", "old.jpg") }, images.Items.Cast<string>());
                Assert.True(RemoveOrphanedImagesModalDialog.IsRunning);
                // Checking the first item and clicking Delete removes only that file and its list
                // entry.
                images.SetItemChecked(0, true);
                Dialogs.Control<Button>(dialog, "btnDelete").PerformClick();
                Assert.False(File.Exists(Path.Combine(folder, "orphan.png")));
                Assert.True(File.Exists(Path.Combine(folder, "used.png")));
                Assert.Equal(new[] { Path.Combine("sub", "old.jpg") }, images.Items.Cast<string>());
            }
            finally
            {
                dialog.Close();
            }
            Assert.False(RemoveOrphanedImagesModalDialog.IsRunning);
        }

        [Fact]
        public void OrphanedImagesListsNoneWhenADrawingCannotBeRead()
        {
            string folder = XrefFolder(out _);
            // A drawing that cannot be read, beside an image no readable drawing uses.
            File.WriteAllText(Path.Combine(folder, "broken.dwg"), "not a drawing");
            File.WriteAllText(Path.Combine(folder, "orphan.png"), "");
            Dialogs.WhenShownFolderDialog(folder);
            // The message box about the unreadable drawing is answered "OK" in advance.
            Dialogs.WhenShownMessageBox("OK");

            Run(null, out _, "DOTRemoveOrphanedImages");

            RemoveOrphanedImagesModalDialog dialog = Application.OpenForms.OfType<RemoveOrphanedImagesModalDialog>().Single();
            try
            {
                // broken.dwg may use orphan.png: nothing is offered for deletion
                Assert.Empty(Dialogs.Control<CheckedListBox>(dialog, "chkLstBxImages").Items);
            }
            finally
            {
                dialog.Close();
            }
        }

        [Fact]
        public void AlignViewportTurnsTheTopmostViewportUnderThePointToTheLineFromLayoutOnly()
        {
            // OSMODE is set first so the test can check that the command gives it back unchanged.
            AcadApp.SetSystemVariable("OSMODE", (short)4133);
            // The first run is rejected in model space; CTAB then switches to Layout1, and the
            // points pick a viewport, a line from 100,100 to 110,110, and the Width option.
            string output = Run(Host.Data("sheets.dwg"), out HostConsole console, "DOTAlignViewport",
                "CTAB", "Layout1", "DOTAlignViewport", "0.5,0.5", "6.5,4", "100,100", "110,110", "Width");

            Assert.Contains("Command must be run from Layout.", output);
            // the point in the paper viewport only is asked again; A is drawn over B where they overlap
            Viewport a = Get<Viewport>(console, "51");
            // The line's midpoint, 105,105, becomes the view target, and the view height is its
            // length, sqrt(10² + 10²) = sqrt(200).
            Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(105, 105, 0), a.ViewTarget);
            // A twist of 2π − π/4 turns the 45° line level.
            Assert.Equal(2 * Math.PI - Math.PI / 4, a.TwistAngle, 9);
            Assert.Equal(Math.Sqrt(200), a.ViewHeight, 9);
            Assert.True(a.Locked);
            Assert.Equal(0, Get<Viewport>(console, "52").TwistAngle);
            // OSMODE is restored and paper space stays current.
            Assert.Equal((short)4133, AcadApp.GetSystemVariable("OSMODE"));
            Assert.Equal((short)0, AcadApp.GetSystemVariable("TILEMODE"));

            // Scale: the scale asked; cancelled at a point: nothing changes
            console.RunScript(new[] { "DOTAlignViewport", "9,4", "300,300", "310,300", "Scale", "20", "DOTAlignViewport", "20,20", "*Cancel*" });
            Viewport b = Get<Viewport>(console, "52");
            Assert.Equal(1.0 / 20, b.CustomScale, 9);
            Assert.Equal(1, Math.Cos(b.TwistAngle), 9);
            Assert.Equal((short)4133, AcadApp.GetSystemVariable("OSMODE"));
        }

        [Fact]
        public void ImportLayoutCopiesTheLayoutsEntitiesAndItsPageSetupThenMakesItCurrent()
        {
            string source = Host.Data("layoutsource.dwg");
            // The second import asks for "Sheet Z", which is not in the source, and only prints a
            // message.
            string output = Run(Host.Data("sheets.dwg"), out HostConsole console, "DOTImportLayout", source, "Sheet A", "Plan Sheet",
                "DOTImportLayout", source, "Sheet Z", "Other");

            Layout layout = Layout(console, "Plan Sheet");
            Assert.Equal("Plan 11x17", layout.PlotSettingsName);
            Assert.Equal("ANSI_B", layout.CanonicalMediaName);
            BlockTableRecord block = (BlockTableRecord)layout.BlockTableRecordId.GetObject(OpenMode.ForRead);
            // Two viewports and one line are copied into the new paper space block.
            Assert.Equal(2, layout.GetViewports().Count);
            Assert.Single(block.Cast<ObjectId>().Select(id => id.GetObject(OpenMode.ForRead)).OfType<Line>());
            // The page setup is also added as a named plot settings object of its own, apart from
            // the layout.
            Assert.Equal("ANSI_B", console.Document.Database.Objects.OfType<PlotSettings>().Single(p => !(p is Layout) && p.PlotSettingsName == "Plan 11x17").CanonicalMediaName);
            Assert.Equal("Plan Sheet", AcadApp.GetSystemVariable("CTAB"));
            Assert.Contains("Layout 'Sheet Z' could not be imported from '" + source + "'.", output);
        }

        [Fact]
        public void ImportLayoutTwiceGivesEachItsOwnPaperSpaceBlock()
        {
            string source = Host.Data("layoutsource.dwg");
            Run(Host.Data("sheets.dwg"), out HostConsole console, "DOTImportLayout", source, "Sheet A", "Plan Sheet",
                "DOTImportLayout", source, "Sheet A", "Profile Sheet");

            Layout plan = Layout(console, "Plan Sheet");
            Layout profile = Layout(console, "Profile Sheet");
            // Two imports of the same layout get separate block table records.
            Assert.NotEqual(plan.BlockTableRecordId, profile.BlockTableRecordId);
            Assert.Equal(2, profile.GetViewports().Count);
            Assert.Equal("Profile Sheet", AcadApp.GetSystemVariable("CTAB"));
        }

        [Fact]
        public void ApplyPageSetupListsThePaperSetupsAndGivesTheChosenOneToTheCheckedLayouts()
        {
            object[] setups = null;
            // The handler records the combo's items, picks "Half Size", checks the first layout
            // and clicks OK.
            Dialogs.WhenShown<ApplyPageSetupModalDialog>(dialog =>
            {
                ComboBox pageSetups = Dialogs.Control<ComboBox>(dialog, "cmbBxPageSetups");
                setups = pageSetups.Items.Cast<object>().ToArray();
                pageSetups.SelectedItem = "Half Size";
                Dialogs.Control<CheckedListBox>(dialog, "chkLstBxLayouts").SetItemChecked(0, true);
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });

            Run(Host.Data("sheets.dwg"), out HostConsole console, "DOTApplyPageSetup");

            Assert.Equal(new object[] { "Full Size", "Half Size" }, setups);
            Layout layout = Layout(console, "Layout1");
            Assert.Equal("Half Size", layout.PlotSettingsName);
            Assert.Equal("ANSI_B", layout.CanonicalMediaName);
            // Applying the page setup keeps the layout's name.
            Assert.Equal("Layout1", layout.LayoutName);
        }

        [Fact]
        public void PublishCollectionsAreMadeEmptyThenSavedWithTheirDrawingSetsAndTheConsoleScript()
        {
            string root = Path.Combine(Host.TempFolder(), "collections");
            string dsd = Path.Combine(Host.TempFolder(), "plans.dsd");
            File.WriteAllText(dsd, "");
            // A console with only the plug-in loaded; the folder setting is changed afterwards and
            // restored in finally.
            Run(null, out HostConsole console);
            string saved = DalnoLioApplication.Settings["PublishCollectionsFolder"];
            DalnoLioApplication.Settings["PublishCollectionsFolder"] = root;
            bool runEnabled = true;
            Dialogs.WhenShown<BatchPublishModalDialog>(dialog =>
            {
                // A handler for the name dialog is registered before "Add" opens that dialog, and
                // it answers "Set A".
                Dialogs.WhenShown<GetStringModalDialog>(name =>
                {
                    Dialogs.Control<TextBox>(name, "txtBxString").Text = "Set A";
                    Dialogs.Control<Button>(name, "btnOk").PerformClick();
                });
                Dialogs.WhenShownFileDialog(dsd);
                Dialogs.Control<Button>(dialog, "btnAddCol").PerformClick();
                // Read after the collection is added but before any DSD, when Run is expected to
                // be disabled.
                runEnabled = Dialogs.Control<Button>(dialog, "btnRun").Enabled;
                Dialogs.Control<Button>(dialog, "btnAddDSD").PerformClick();
                Dialogs.Control<Button>(dialog, "btnSave").PerformClick();
                Dialogs.Control<Button>(dialog, "btnRun").PerformClick();
                dialog.Close();
            });
            try
            {
                console.RunScript(new[] { "DOTPublishCollectionsManager" });
            }
            finally
            {
                DalnoLioApplication.Settings["PublishCollectionsFolder"] = saved;
            }

            string collection = Path.Combine(root, "Set A");
            Assert.False(runEnabled);
            Assert.True(File.Exists(Path.Combine(collection, "BatchPublish.dll")));
            // DSDPublish.xml lists the added DSD file.
            Assert.Equal(new[] { dsd }, XElement.Load(Path.Combine(collection, "DSDPublish.xml")).Descendants("File").Select(f => (string)f));
            Assert.Equal(new[] { "netload", "\"" + Path.Combine(collection, "BatchPublish.dll") + "\"", "DOTBatchPublishDSD" }, File.ReadAllLines(Path.Combine(collection, "Publish.scr")));
            Assert.Contains("accoreconsole.exe\" /p", File.ReadAllText(Path.Combine(collection, "Publish.bat")));
        }

        [Fact]
        public void PublishCollectionsRunAfterTheLastCollectionIsRemovedWritesNothing()
        {
            string root = Path.Combine(Host.TempFolder(), "collections");
            string dsd = Path.Combine(Host.TempFolder(), "plans.dsd");
            File.WriteAllText(dsd, "");
            Run(null, out HostConsole console);
            string saved = DalnoLioApplication.Settings["PublishCollectionsFolder"];
            DalnoLioApplication.Settings["PublishCollectionsFolder"] = root;
            Exception error = null;
            Dialogs.WhenShown<BatchPublishModalDialog>(dialog =>
            {
                Dialogs.WhenShown<GetStringModalDialog>(name =>
                {
                    Dialogs.Control<TextBox>(name, "txtBxString").Text = "Set A";
                    Dialogs.Control<Button>(name, "btnOk").PerformClick();
                });
                Dialogs.WhenShownFileDialog(dsd);
                Dialogs.Control<Button>(dialog, "btnAddCol").PerformClick();
                Dialogs.Control<Button>(dialog, "btnAddDSD").PerformClick();
                // The only collection is removed before Run is clicked.
                Dialogs.Control<Button>(dialog, "btnRemoveCol").PerformClick();
                try
                {
                    // Any exception from Run is caught inside the handler, so the assertion below
                    // can report it.
                    Dialogs.Control<Button>(dialog, "btnRun").PerformClick();
                }
                catch (Exception e)
                {
                    error = e;
                }
                dialog.Close();
            });
            try
            {
                console.RunScript(new[] { "DOTPublishCollectionsManager" });
            }
            finally
            {
                DalnoLioApplication.Settings["PublishCollectionsFolder"] = saved;
            }

            Assert.Null(error);
            // Nothing is written to the collections folder.
            Assert.Empty(Directory.GetFileSystemEntries(root));
        }

        [Fact]
        public void CaptureImageAlsoErasesTheOldCapturePlacedInPaperSpaceAndWritesAPointWorldFileInAnyCulture()
        {
            string drawing = Sheets();
            // An earlier capture is written into the drawing: a dictionary entry named
            // sheets_21_51 pointing at a new image definition (handle 33) and an image using it
            // (handle 34).
            File.WriteAllText(drawing, File.ReadAllText(drawing)
                .Replace("<DBDictionaryEntry Key=\"DalnoLio_Aerial\" Value=\"30\" />", "<DBDictionaryEntry Key=\"DalnoLio_Aerial\" Value=\"30\" /><DBDictionaryEntry Key=\"sheets_21_51\" Value=\"33\" />")
                .Replace("<Line Handle=\"32\"", "<RasterImageDef Handle=\"33\" Owner=\"13\" SourceFileName=\".\\sheets_21_51.png\" />"
                    + "<RasterImage Handle=\"34\" Owner=\"3\" ImageDefId=\"33\" /><Line Handle=\"32\""));
            // The capture runs under a culture that uses comma decimals, while the world file must
            // still be written with dots.
            Host.InCommaCulture(() =>
            {
                Run(drawing, out HostConsole console, "CTAB", "Layout1", "DOTCaptureImage", "DalnoLio_Aerial", "3,4");

                // no image is left without its definition
                Assert.Equal("sheets_21_51", console.Document.Database.Objects.OfType<RasterImage>().Single(i => i.ImageDefId != Get<RasterImage>(console, "31").ImageDefId).Name);
            });
            // World file lines: pixel width 0.1, two rotation terms of 0, pixel height −0.1, then
            // the upper-left point 70,130; 600 pixels × 0.1 = 60 units, so the top is 70 + 60 =
            // 130.
            Assert.Equal(new[] { "0.1", "0", "0", "-0.1", "70", "130" }, File.ReadAllLines(Path.Combine(Path.GetDirectoryName(drawing), "sheets_21_51.pgw")));
        }

        [Fact]
        public void CaptureImageWritesTheViewportsImageAndWorldFileAndPlacesItUnderTheImagery()
        {
            string drawing = Sheets();
            string output = Run(drawing, out HostConsole console, "CTAB", "Layout1", "DOTCaptureImage", "DalnoLio_Aerial", "3,4",
                "DOTCaptureImage", "DalnoLio_Aerial", "3,4");

            string png = Path.Combine(Path.GetDirectoryName(drawing), "sheets_21_51.png");
            using (Image image = Image.FromFile(png))
            {
                // The capture is 600 by 600 pixels.
                Assert.Equal(new Size(600, 600), image.Size);
            }
            Assert.Equal(new[] { "0.1", "0", "0", "-0.1", "70", "130" }, File.ReadAllLines(Path.ChangeExtension(png, ".pgw")));
            // the second capture replaces the first: one image of it, laid over the viewport's view, drawn just above the imagery
            RasterImage captured = console.Document.Database.Objects.OfType<RasterImage>().Single(i => i.Name == "sheets_21_51");
            Assert.Equal(".\\sheets_21_51.png", captured.Path);
            // The image is placed at the view's lower left, 70,70, and is 60 units wide, which is
            // 600 pixels × 0.1.
            Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(70, 70, 0), captured.Orientation.Origin);
            Assert.Equal(60, captured.Orientation.Xaxis.X, 9);
            // Only the imagery and one capture are left after the second run.
            Assert.Equal(2, console.Document.Database.Objects.OfType<RasterImage>().Count());
            // The draw order table of the block with handle 2; the imagery's lower sort handle
            // puts the capture above it.
            DrawOrderTable order = console.Document.Database.Objects.OfType<DrawOrderTable>().Single(t => t.BlockId == Get<BlockTableRecord>(console, "2").ObjectId);
            Assert.True(order.GetSortHandle(Get<RasterImage>(console, "31").ObjectId).Value < order.GetSortHandle(captured.ObjectId).Value);
            Assert.Contains("Replace it? [Yes/No] <No>: Yes", output);

            // an untitled drawing is not captured
            output = Run(null, out _, "DOTCaptureImage", "DalnoLio_Aerial");
            Assert.Contains("Please save the DWG before proceeding.", output);
        }
    }
}
