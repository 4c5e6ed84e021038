/*
 * Drives pipe network commands through the console host on network.dwg and checks the parts,
 * messages, dialogs and workbooks they leave behind. Run loads the plug-in and feeds the script;
 * the lines after a command name answer its prompts, and "RCLICK handle item" picks an entry from
 * an object's context menu. Modal dialogs are answered by handlers registered with
 * Dialogs.WhenShown before the run, which act once the command shows them. Afterwards parts are
 * looked up by name in the console's database through Get and Size, and written workbooks are read
 * with ClosedXML.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using ClosedXML.Excel;
using DalnoLio.Civil3D;
using Xunit;

namespace Tests
{
    // part 004's pipe network jobs on data/network.dwg: network Storm (MH-1 joined to MH-2 by P-1 and to MH-3 by P-2),
    // the referenced network Sanitary (P-3, no structures), parts list Storm
    public class NetworkTests
    {
        /// <summary>
        /// The plug-in's load line, put first by a test that builds its own console instead of
        /// going through Run.
        /// </summary>
        private static string Load => Host.LoadDalnoLio;

        /// <summary>
        /// Returns the console text for message checks and hands back the console so the drawing's
        /// objects can be inspected after the script.
        /// </summary>
        private static string Run(out HostConsole console, params string[] script) =>
            Host.RunDalnoLio(Host.Data("network.dwg"), out console, script);

        /// <summary>
        /// Reads each object's Name property by reflection and keeps the one equal to name; Single
        /// throws when no object or several carry that name, so a rename or a duplicate fails here.
        /// </summary>
        private static T Get<T>(HostConsole console, string name) where T : DBObject =>
            console.Document.Database.Objects.OfType<T>().Single(o => (string)o.GetType().GetProperty("Name").GetValue(o) == name);

        /// <summary>
        /// Walks the owners: a size is owned by its part family and the family by its parts list,
        /// so a size of the same name in another family or list is not matched.
        /// </summary>
        private static PartSize Size(HostConsole console, string partsList, string family, string size) =>
            console.Document.Database.Objects.OfType<PartSize>().Single(s => s.Name == size && ((PartFamily)s.OwnerId.GetObject(OpenMode.ForRead)).Name == family
                && ((PartsList)((PartFamily)s.OwnerId.GetObject(OpenMode.ForRead)).OwnerId.GetObject(OpenMode.ForRead)).Name == partsList);

        [Fact]
        public void MovePipeEndMenuMovesTheNearerEndToThePointByTheChosenReference()
        {
            // Right-clicks P-1 and picks near 90,0, so the end there moves and 99 is read as the
            // pipe bottom; the pick near 10,0 moves the start by its flowline, and the empty line
            // ends the command.
            Run(out HostConsole console, "RCLICK 40 Move Pipe End", "40 90,0", "90,0,99", "Bottom", "40 10,0", "10,0,97", "Flowline", "");

            Pipe pipe = Get<Pipe>(console, "P-1");
            // outer diameter 18 inch: the centerline 0.75 above the bottom; inner 15 inch: 0.625 above the flowline
            Assert.Equal(new Point3d(90, 0, 99.75), pipe.EndPoint);
            Assert.Equal(new Point3d(10, 0, 97.625), pipe.StartPoint);
        }

        [Fact]
        public void CheckPayItemsNeedsAPayItemFileAndListsThePayItemsItLacks()
        {
            // The drawing as loaded has no pay item file attached, so the check stops with this
            // message.
            string output = Run(out HostConsole console, "DOTCheckPayItems");
            Assert.Contains("No valid pay item file attached.", output);

            string folder = Host.TempFolder();
            // Workbooks the command leaves open in Excel are saved into this folder; the variable
            // is process-wide, so finally clears it even if the run throws.
            Environment.SetEnvironmentVariable("EXCEL_STANDIN_OUTPUT", folder);
            try
            {
                // Inserting the standard parts lists attaches a pay item file first, which the
                // check then compares with the Storm list.
                Run(out console, "DOTInsertPartsLists", "DOTCheckPayItems");
            }
            finally
            {
                Environment.SetEnvironmentVariable("EXCEL_STANDIN_OUTPUT", null);
            }
            using (XLWorkbook book = new XLWorkbook(Directory.GetFiles(folder, "Book*.xlsx").Single()))
            {
                // Single requires exactly one used row: one size of Storm has a pay item code the
                // file does not hold.
                IXLRow row = book.Worksheet(1).RowsUsed().Single();
                Assert.Equal(new[] { "Storm", "Concrete Pipe", "18 inch RCP", "601.0418 Not Found" }, row.Cells(1, 4).Select(c => c.GetString()));
            }
        }

        [Fact]
        public void PipeSeparationIsMeasuredBetweenThePipeOpeningsOfACylinderStructureOnly()
        {
            // Right-clicks MH-1, then picks MH-2 (31) and MH-3 (32); each pick is reported on its
            // own, and the empty line ends the picking.
            string output = Run(out HostConsole console, "RCLICK 30 Pipe Separation at Structure", "31", "32", "");

            // 48 inch manhole, 18 inch pipes at right angles: 2 ft * 2 sin(23 deg) between the openings of its inner wall
            Assert.Contains("The minimum pipe separation at structure 'MH-1' is approximately 19-inches.", output);
            // MH-2 is joined only by P-1, so there is no pair of openings to measure.
            Assert.Contains("Structure only has 1 connected pipe.", output);
            // MH-3 is a MANHOLES 4S- structure: left out like those of another shape
            Assert.Contains("Not a Cylinder Structure.", output);
        }

        [Fact]
        public void RenamePipesNamesEachPipeFromItsHighToItsLowStructure()
        {
            // Individual mode is given P-1 and P-2 (40 41); Network mode is then given P-3 (42) of
            // Sanitary.
            string output = Run(out HostConsole console, "DOTRenamePipes", "Individual", "40 41", "DOTRenamePipes", "Network", "42");

            Assert.Contains("2 Pipe renamed.", output);
            // P-1 falls from MH-1 to MH-2, P-2 rises from MH-1 to MH-3
            Assert.Equal(new[] { "MH-1-MH-2", "MH-3-MH-1", "P-3" }, console.Document.Database.Objects.OfType<Pipe>().Select(p => p.Name));
            // P-3 has no structures
            Assert.Contains("P-3 could not be renamed.", output);
            Assert.Contains("0 Pipe renamed.", output);
        }

        [Fact]
        public void SwapPartsGivesThePartsTheChosenSizeButNotAReferencedOne()
        {
            // The pipe dialog offers only the Concrete Pipe family of Storm and is set to 18 inch
            // RCP before OK.
            Dialogs.WhenShown<SwapPipesModalDialog>(dialog =>
            {
                Assert.Equal(new[] { "Concrete Pipe" }, Dialogs.Control<ComboBox>(dialog, "cmbBxFamily").Items.Cast<string>());
                Dialogs.Control<ComboBox>(dialog, "cmbBxSize").SelectedItem = "18 inch RCP";
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });
            Dialogs.WhenShown<SwapStructuresModalDialog>(dialog =>
            {
                // The structure dialog offers both structure families and is accepted as it opens,
                // which gives MH-3 the 48 inch Manhole.
                Assert.Equal(new[] { "Concentric Cylindrical Structure", "Null Structure" }, Dialogs.Control<ComboBox>(dialog, "cmbBxFamily").Items.Cast<string>());
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });
            // P-1 (40) goes through the pipe dialog, then MH-3 (32) through the structure dialog.
            Run(out HostConsole console, "RCLICK 40 Swap Parts", "RCLICK 32 Swap Parts");

            Pipe pipe = Get<Pipe>(console, "P-1");
            Assert.Equal("18 inch RCP", pipe.PartSizeName);
            // 18 inch is 1.5 ft.
            Assert.Equal(1.5, pipe.InnerHeight);
            Structure structure = Get<Structure>(console, "MH-3");
            Assert.Equal("48 inch Manhole", structure.PartSizeName);
            // The 48 inch manhole's inner diameter is 4 ft.
            Assert.Equal(4, structure.InnerDiameterOrWidth);

            // Accepted with its default the dialog keeps P-2's size; P-3 belongs to the referenced
            // Sanitary network, so it is refused and keeps no part size name.
            Dialogs.WhenShown<SwapPipesModalDialog>(dialog => Dialogs.Control<Button>(dialog, "btnOk").PerformClick());
            string output = Run(out console, "DOTSwapNetworkParts", "Pipes", "41 42", "");

            Assert.Equal("15 inch RCP", Get<Pipe>(console, "P-2").PartSizeName);
            Assert.Contains("'P-3' could not be swapped.", output);
            Assert.Null(Get<Pipe>(console, "P-3").PartSizeName);
        }

        [Fact]
        public void AdjustSumpsLowersASumpAboveTheLowestPipeBottom()
        {
            // MH-2 is adjusted from its context menu, then the command runs over all structures.
            string output = Run(out HostConsole console, "RCLICK 31 Adjust Sump", "DOTAdjustStructureSumps", "All");

            // P-1 ends in MH-2 at 94: bottom 93.25, invert 93.375
            Assert.Equal(93.25, Get<Structure>(console, "MH-2").SumpElevation, 6);
            Assert.Contains("Structure MH-2 sump depth set to 1.5-inches.", output);
            // MH-1's sump is below its pipes; MH-3 is a MANHOLES 4S- structure
            Assert.Contains("Structure MH-1 sump not changed.", output);
            Assert.Contains("Structure MH-3 sump not changed.", output);
            // MH-3 keeps the drawing's sump of 90.
            Assert.Equal(90, Get<Structure>(console, "MH-3").SumpElevation);
        }

        [Fact]
        public void AdjustSumpsPutsADepthControlledSumpAtTheLowestPipeBottom()
        {
            string drawing = Path.Combine(Host.TempFolder(), "depth.dwg");
            // Replacing the attribute text makes MH-1, the structure with rim 100 and sump 90,
            // control its sump by depth with the sump at 95.
            File.WriteAllText(drawing, File.ReadAllText(Host.Data("network.dwg")).Replace("RimElevation=\"100\" SumpElevation=\"90\"",
                "RimElevation=\"100\" SumpElevation=\"95\" ControlSumpBy=\"Depth\""));
            // Runs on the rewritten copy, which Run cannot do since it always loads
            // data/network.dwg; Individual picks MH-1 (30).
            string output = Host.RunDalnoLio(drawing, out HostConsole console, "DOTAdjustStructureSumps", "Individual", "30");

            // P-1 and P-2 start in MH-1 at 95: bottom 94.25, invert 94.375
            Assert.Equal(94.25, Get<Structure>(console, "MH-1").SumpElevation, 6);
            Assert.Contains("Structure MH-1 sump depth set to 1.5-inches.", output);
        }

        [Fact]
        public void AssignPipeNetworkStylesGivesEachPartTheStyleOfItsFirstMatchingLine()
        {
            // Each part takes the style of the first CSV line it matches; a part whose style is
            // not in the drawing is reported and left as it was.
            string output = Run(out HostConsole console, "DOTAssignPipeNetworkStyles", "Current", Host.Data("NetworkStyles.csv"), "All");

            Assert.Equal("Storm Manhole", Get<Structure>(console, "MH-2").StyleName);
            Assert.Equal("Storm Pipe", Get<Pipe>(console, "P-3").StyleName);
            Assert.Contains("MH-1: Inlet style does not exist.", output);
            Assert.Equal("", Get<Structure>(console, "MH-1").StyleName);
        }

        [Fact]
        public void PartsListOrganizerBuildsANewListInTheOrderGiven()
        {
            Dialogs.WhenShown<PartsListOrganizerModalDialog>(dialog =>
            {
                // The first root node is the pipe family; moving its second size up puts 18 inch
                // RCP ahead of 15 inch RCP in the new list.
                TreeView pipes = Dialogs.Control<TreeView>(dialog, "trVwPipes");
                pipes.SelectedNode = pipes.Nodes[0].Nodes[1];
                Dialogs.Control<Button>(dialog, "btnUp").PerformClick();
                Dialogs.Control<TextBox>(dialog, "txtBxName").Text = "Storm Organized";
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });
            Run(out HostConsole console, "DOTPartsListOrganizer");

            PartsList list = Get<PartsList>(console, "Storm Organized");
            PartFamily pipes = (PartFamily)list["Concrete Pipe"].GetObject(OpenMode.ForRead);
            Assert.Equal(new[] { "18 inch RCP", "15 inch RCP" }, Enumerable.Range(0, pipes.PartSizeCount).Select(i => ((PartSize)pipes[i].GetObject(OpenMode.ForRead)).Name));
            // The copied size keeps its pay item and its size data, such as the outer diameter of
            // 22.
            PartSize size = Size(console, "Storm Organized", "Concrete Pipe", "18 inch RCP");
            Assert.Equal(new[] { "601.0418" }, size.PayItems);
            Assert.Equal(22.0, size.SizeDataRecord.GetDataFieldBy(PartContextType.PipeOuterDiameter).Value);
            Assert.Equal(new[] { "Concentric Cylindrical Structure" }, list.GetPartFamilyIdsByDomain(DomainType.Structure).Select(id => ((PartFamily)id.GetObject(OpenMode.ForRead)).Name));
        }

        [Fact]
        public void SwapPartsListStylesMovesTheSizesFromOneStyleToAnother()
        {
            Dialogs.WhenShown<SwapPartsListStylesModalDialog>(dialog =>
            {
                Assert.Equal(new[] { "Standard", "Standard" }, Dialogs.Control<ComboBox>(dialog, "cmbBxFrom").Items.Cast<string>());
                // the first is the pipe style: the other pipe style is offered
                Assert.Equal(new[] { "Storm Pipe" }, Dialogs.Control<ComboBox>(dialog, "cmbBxTo").Items.Cast<string>());
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });
            string output = Run(out HostConsole console, "DOTSwapPartsListStyles");

            // Both pipe sizes of Storm move to Storm Pipe; the structure size keeps its own
            // Standard style.
            Assert.Contains("2 part sizes of 'Storm' now use style 'Storm Pipe'.", output);
            Assert.Equal(Get<PipeStyle>(console, "Storm Pipe").ObjectId, Size(console, "Storm", "Concrete Pipe", "15 inch RCP").PartStyleId);
            // Get finds the StructureStyle named Standard, a different object from the PipeStyle
            // of the same name.
            Assert.Equal(Get<StructureStyle>(console, "Standard").ObjectId, Size(console, "Storm", "Concentric Cylindrical Structure", "48 inch Manhole").PartStyleId);
        }

        [Fact]
        public void StructuresExportWritesEachNetworksStructuresAsLandXmlPoints()
        {
            string file = Path.Combine(Host.TempFolder(), "structures.xml");
            Dialogs.WhenShown<StructuresToXMLModalDialog>(dialog =>
            {
                // Only Storm is selected, so the file holds one CgPoints group.
                ListBox networks = Dialogs.Control<ListBox>(dialog, "lstBxNetworks");
                networks.SetSelected(networks.Items.IndexOf("Storm"), true);
                Dialogs.Control<TextBox>(dialog, "txtBxFile").Text = file;
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });
            string output = Run(out HostConsole console, "DOTExportStructuresToCogoPtXML");

            Assert.Contains("XML Export Complete.", output);
            XElement points = XDocument.Load(file).Root.Elements().Single(e => e.Name.LocalName == "CgPoints");
            Assert.Equal("Storm", (string)points.Attribute("name"));
            // Each point is named after its structure and holds three coordinates, the third being
            // the rim elevation, as the next test shows by changing it.
            Assert.Equal(new[] { "MH-1:0 0 100", "MH-2:0 100 101", "MH-3:100 0 102" }, points.Elements().Select(p => (string)p.Attribute("name") + ":" + p.Value.Trim()));
        }

        [Fact]
        public void StructuresExportWritesLandXmlNumbersWithADecimalPointUnderACommaCulture()
        {
            string file = Path.Combine(Host.TempFolder(), "structures.xml");
            Dialogs.WhenShown<StructuresToXMLModalDialog>(dialog =>
            {
                ListBox networks = Dialogs.Control<ListBox>(dialog, "lstBxNetworks");
                networks.SetSelected(networks.Items.IndexOf("Storm"), true);
                Dialogs.Control<TextBox>(dialog, "txtBxFile").Text = file;
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });
            // The console is built by hand so MH-1's rim can be set to 100.5 before the export,
            // giving a value with a fraction to format.
            HostConsole console = new HostConsole(new StringWriter());
            console.Open(Host.Data("network.dwg"));
            Get<Structure>(console, "MH-1").RimElevation = 100.5;
            // The load line goes first because Run is not used; InCommaCulture runs the script
            // under a culture whose decimal separator is a comma, while LandXML still needs a
            // point.
            Host.InCommaCulture(() => console.RunScript(new[] { Load, "DOTExportStructuresToCogoPtXML" }));

            XElement points = XDocument.Load(file).Root.Elements().Single(e => e.Name.LocalName == "CgPoints");
            Assert.Equal("0 0 100.5", points.Elements().First(p => (string)p.Attribute("name") == "MH-1").Value.Trim());
        }

        [Fact]
        public void InsertPartsListsBringsTheStandardListsWithTheirStylesAndAttachesThePayItems()
        {
            Run(out HostConsole console, "DOTInsertPartsLists");

            PartSize size = Size(console, "DalnoLio Storm Sewer", "Concrete Pipe", "24 inch RCP");
            Assert.Equal(Get<PipeStyle>(console, "DalnoLio Pipe").ObjectId, size.PartStyleId);
            Assert.Equal(new[] { "601.0424" }, size.PayItems);
            // The inserted lists are added beside the drawing's own Storm list, which remains.
            Assert.NotNull(Get<PartsList>(console, "Storm"));
            // The attached pay item file is the one in the Standards folder beside the binaries.
            Assert.Equal(Path.Combine(Host.Bin, "Standards", "PayItems.csv"), console.Document.Database.Objects.OfType<Autodesk.Civil.Settings.SettingsDrawing>().Single().PayItemFilePath);
        }
    }
}
