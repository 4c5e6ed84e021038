/*
 * Tests the annotation and table commands of the DalnoLio plug-in by running them in a host
 * console on data/annotation.dwg. The tests then check the objects they changed, found by handle.
 * Answers to prompts, message boxes and modal dialogs are queued before the command or button that
 * asks for them. The modeless dialogs are found through the WinForms open-form list and closed in
 * finally blocks, so their static IsRunning flags are false again for the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DalnoLio;
using DalnoLio.Acad;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests
{
    // part 004's annotation and table jobs on data/annotation.dwg and data/quantities.xlsx
    public class AnnotationTests
    {
        private static string Load => Host.LoadDalnoLio;

        private static string Run(string drawing, out HostConsole console, params string[] script) =>
            Host.RunDalnoLio(drawing, out console, script);

        /// <summary>
        /// Handles are compared as their hexadecimal strings, so "40" here is the handle written as
        /// 40 in the command answers.
        /// </summary>
        private static T Object<T>(HostConsole console, string handle) where T : DBObject =>
            (T)console.Document.Database.Objects.Single(o => o.Handle.ToString() == handle);

        /// <summary>
        /// Sorted by Y so that assertions can rely on a stable order. A label lower on the sheet
        /// comes first.
        /// </summary>
        private static MText[] Labels(HostConsole console) => console.Document.Database.Objects.OfType<MText>().Where(t => t.Layer == "ZZZ_Aname").OrderBy(t => t.Location.Y).ToArray();

        [Fact]
        public void SectionSheetsAreLabelledOnceWithTheirNameAsAField()
        {
            // The answers pick the sheet with handle 21 in Individual mode.
            Run(Host.Data("annotation.dwg"), out HostConsole console, "cmd_LabelSectionSheets", "", "Individual", "21");
            MText label = Labels(console).Single();
            Assert.Equal("Sheet 2", label.Contents);
            Assert.Equal(new Point3d(50, -237.5, 0), label.Location);
            Assert.True(label.Annotative == AnnotativeStates.True && label.TextHeight == 5 && label.HasFields);
            // 0x21 is concatenated as the number 33, so the field code must contain "_ObjId
            // 33>%).Name". The label's text therefore follows the sheet's name.
            Assert.Contains("_ObjId " + 0x21 + ">%).Name", ((Field)label.GetField().GetObject(OpenMode.ForRead)).GetFieldCode());

            // All: the sheet already labelled gets no second label
            console.RunScript(new[] { "cmd_LabelSectionSheets", "2", "All" });
            Assert.Equal(new[] { "Sheet 2", "Sheet 1" }, Labels(console).Select(t => t.Contents));
            // The new label for Sheet 1 takes the height 2 answered in this run. The existing
            // label keeps height 5.
            Assert.Equal(2, Labels(console)[1].TextHeight);

            // no sheet picked: nothing
            console.RunScript(new[] { "cmd_LabelSectionSheets", "", "", "" });
            Assert.Equal(2, Labels(console).Length);
        }

        [Fact]
        public void ViewportAnnotationTurnsToTheTwistAndKeepsOnlyTheViewportsScale()
        {
            // The first run happens in model space and only prints the refusal. The remaining
            // answers switch to Layout1, pick the viewport and its corner, and list the handles to
            // rotate.
            string output = Run(Host.Data("annotation.dwg"), out HostConsole console, "cmd_RotateviewportAnno",
                "SETVAR TILEMODE 0", "SETVAR CTAB Layout1", "cmd_RotateviewportAnno", "50,50", "5,4", "40 41 42 43 44 30 45");

            Assert.Contains("Command must be run from Layout.", output);
            Assert.Contains("7 objects rotated.", output);
            // -0.5 is the expected viewport twist. Text, leaders and blocks are compared against
            // it, with block angles normalised to 2π - 0.5.
            Assert.Equal(-0.5, Object<MText>(console, "40").Rotation);
            // Of the object's annotation scales, only the viewport's 1:20 is left.
            Assert.Equal(new[] { "1:20" }, Object<MText>(console, "40").Contexts.Select(c => c.Name));
            Assert.Equal(-0.5, Object<DBText>(console, "41").Rotation);
            Assert.Equal(2 * Math.PI - 0.5, Object<BlockReference>(console, "42").Rotation, 9);
            Assert.Equal(-0.5, Object<MLeader>(console, "43").MText.Rotation);
            // the block of a multileader turns about its position (nudged), its arrowhead stays
            MLeader block = Object<MLeader>(console, "45");
            Assert.Equal(2 * Math.PI - 0.5, block.BlockRotation, 6);
            Assert.Equal(new Point3d(70.01, 20.01, 0.01).X, block.BlockPosition.X, 9);
            Assert.Equal(new Point3d(68, 16, 0), block.GetFirstVertex(0));
            Assert.Equal(0, Object<DBText>(console, "30").Rotation);
            // TILEMODE is application-wide state, so it is set back to model space for the other
            // tests.
            AcadApp.SetSystemVariable("TILEMODE", (short)1);
        }

        [Fact]
        public void ViewportAnnotationByTypeTakesTheChosenTypesInTheViewport()
        {
            // The handler leaves only MText selected before OK, so the byType run limits itself to
            // that type.
            Dialogs.WhenShown<ListBoxModalDialog>(dialog =>
            {
                ListBox types = Dialogs.Control<ListBox>(dialog, "lstBxItems");
                types.ClearSelected();
                types.SetSelected(types.Items.IndexOf("MText"), true);
                Dialogs.Control<Button>(dialog, "btnOk").PerformClick();
            });

            string output = Run(Host.Data("annotation.dwg"), out HostConsole console, "SETVAR TILEMODE 0", "SETVAR CTAB Layout1", "cmd_RotateviewportAnno", "5,4", "byType");

            Assert.Contains("1 objects rotated.", output);
            Assert.Equal(-0.5, Object<MText>(console, "40").Rotation);
            // Handle 44 is also MText, yet the test expects it to keep rotation 0, with only one
            // object counted.
            Assert.Equal(0, Object<MText>(console, "44").Rotation);
            Assert.Equal(0, Object<DBText>(console, "41").Rotation);
            AcadApp.SetSystemVariable("TILEMODE", (short)1);
        }

        [Fact]
        public void TextStyleChangeGivesTheSelectedTextTheStandardStyleTakenFromTheStandardsDrawing()
        {
            Run(Host.Data("annotation.dwg"), out HostConsole console, "cmd_RegisterTextStyleChange");
            // The command returns while the modeless dialog stays open, so the dialog is fetched
            // from the open forms.
            SetTextStyleModelessDialog dialog = Application.OpenForms.OfType<SetTextStyleModelessDialog>().Single();
            try
            {
                Assert.True(SetTextStyleModelessDialog.IsRunning);
                ComboBox styles = Dialogs.Control<ComboBox>(dialog, "cmbBxTextStyle");
                Assert.Equal(new[] { "WisDOT-Text", "Standard" }, styles.Items.Cast<string>());
                Assert.Equal("0.12", Dialogs.Control<TextBox>(dialog, "txtBxHeight").Text);
                // WisDOT-Text is listed but its font is not in this drawing. Selecting Standard
                // shows that style's font and height.
                Assert.Equal("Font: (not in drawing)", Dialogs.Control<Label>(dialog, "lblFont").Text);
                styles.SelectedIndex = 1;
                Assert.Equal("Font: txt", Dialogs.Control<Label>(dialog, "lblFont").Text);
                Assert.Equal("0.08", Dialogs.Control<TextBox>(dialog, "txtBxHeight").Text);
                styles.SelectedIndex = 0;
                // a height of 0 is refused
                Dialogs.Control<TextBox>(dialog, "txtBxHeight").Text = "0";
                // A height of 0 raises a message box, answered OK. The queued "30" is still there
                // afterwards, which shows that Apply did not prompt for a selection, and text 30
                // keeps Standard.
                Dialogs.WhenShownMessageBox("OK");
                AcadApp.DocumentManager.PushAnswers(new[] { "30" });
                Dialogs.Control<Button>(dialog, "btnApply").PerformClick();
                Assert.Equal("30", AcadApp.DocumentManager.Answers.Dequeue());
                Assert.Equal("Standard", Object<DBText>(console, "30").TextStyleName);

                Dialogs.Control<TextBox>(dialog, "txtBxHeight").Text = "0.12";
                AcadApp.DocumentManager.PushAnswers(new[] { "30 31" });
                Dialogs.Control<Button>(dialog, "btnApply").PerformClick();

                DBText text = Object<DBText>(console, "30");
                Assert.Equal("WisDOT-Text", text.TextStyleName);
                Assert.Equal(0.12, text.Height);
                // The width factor 0.9 is not set in the dialog, so it arrives with the applied
                // style.
                Assert.Equal(0.9, text.WidthFactor);
                Assert.Equal("WisDOT-Text", Object<MText>(console, "31").TextStyleName);
                Assert.Equal(0.12, Object<MText>(console, "31").TextHeight);
            }
            finally
            {
                dialog.Close();
            }
            Assert.False(SetTextStyleModelessDialog.IsRunning);
        }

        [Fact]
        public void DataLinksAndTablesAreMadeFromTheCheckedNamedRangesWithTheChosenStyle()
        {
            // The drawing and workbook are copied into one temporary folder. This lets the link
            // hold a path relative to the drawing, and the data files stay unchanged.
            string folder = Host.TempFolder();
            string drawing = Path.Combine(folder, "annotation.dwg");
            File.Copy(Host.Data("annotation.dwg"), drawing);
            File.Copy(Host.Data("quantities.xlsx"), Path.Combine(folder, "quantities.xlsx"));
            StringWriter output = new StringWriter();
            HostConsole console = new HostConsole(output);
            console.Open(drawing);
            // The console is built by hand here so that the whole command output can be read
            // afterwards.
            console.RunScript(new[] { Load, "DOTCreateDataLinksAndTables" });
            CreateDataLinksTabModelessDialog dialog = Application.OpenForms.OfType<CreateDataLinksTabModelessDialog>().Single();
            try
            {
                Assert.True(CreateDataLinksTabModelessDialog.IsRunning);
                ComboBox styles = Dialogs.Control<ComboBox>(dialog, "cmbBxTableStyle");
                Assert.Equal("DalnoLio Standard", styles.SelectedItem);
                styles.SelectedItem = "Quantities";
                Dialogs.Control<TextBox>(dialog, "txtBxWorkbook").Text = Path.Combine(folder, "quantities.xlsx");
                CheckedListBox ranges = Dialogs.Control<CheckedListBox>(dialog, "chkLstBxRanges");
                // The named ranges are listed as Name[Sheet]. The third refers to a deleted sheet.
                Assert.Equal(new[] { "Culverts[Quantities]", "GeneralNotes[Notes]", "Removed[#REF]" }, ranges.Items.Cast<string>());
                ranges.SetItemChecked(0, true);
                ranges.SetItemChecked(1, true);
                ranges.SetItemChecked(2, true);
                Dialogs.Control<CheckBox>(dialog, "chkBxRelativePath").Checked = true;
                // The insertion point is queued before Create because the command prompts for it.
                AcadApp.DocumentManager.PushAnswers(new[] { "10,20" });
                Dialogs.Control<Button>(dialog, "btnCreate").PerformClick();
            }
            finally
            {
                dialog.Close();
            }
            Assert.False(CreateDataLinksTabModelessDialog.IsRunning);

            // Links are named range#workbook. With the relative-path box checked, the connection
            // string starts at the workbook's file name.
            DataLink link = console.Document.Database.Objects.OfType<DataLink>().Single(l => l.Name == "Culverts#quantities");
            Assert.Equal("quantities.xlsx!Quantities!Culverts", link.ConnectionString);
            Table[] tables = console.Document.Database.Objects.OfType<Table>().OrderBy(t => t.Position.X).ToArray();
            Assert.Equal(2, tables.Length);
            Assert.Equal(new Point3d(10, 20, 0), tables[0].Position);
            // Tables are placed left to right with a gap of 2. The second starts at 10 plus the
            // first table's width plus 2.
            Assert.Equal(10 + tables[0].Width + 2, tables[1].Position.X, 9);
            Assert.Equal("Riprap", tables[0].Values.Single(c => c.Row == 2 && c.Column == 0).TextString);
            Assert.Equal("120", tables[0].Values.Single(c => c.Row == 1 && c.Column == 2).TextString);
            Assert.Equal("Quantities", ((TableStyle)tables[1].TableStyle.GetObject(OpenMode.ForRead)).Name);

            // a name whose sheet was deleted: its link is made, its table cannot be
            Assert.NotNull(console.Document.Database.Objects.OfType<DataLink>().SingleOrDefault(l => l.Name == "Removed#quantities"));
            Assert.Contains("Table for Data Link 'Removed#quantities' could not be created.", output.ToString());
        }
    }
}
