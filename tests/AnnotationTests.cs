using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DalnoLio.Acad;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests
{
    // part 004's annotation and table jobs (area E) on data/annotation.dwg and data/quantities.xlsx
    public class AnnotationTests
    {
        private static string Load => "NETLOAD \"" + Path.Combine(Host.Bin, "DalnoLio.dll") + "\"";

        private static string Run(string drawing, out HostConsole console, params string[] script) =>
            Host.Run(drawing, out console, new[] { Load }.Concat(script).ToArray());

        [Fact]
        public void DataLinksAndTablesAreMadeFromTheCheckedNamedRangesWithTheChosenStyle()
        {
            string folder = Host.TempFolder();
            string drawing = Path.Combine(folder, "annotation.dwg");
            File.Copy(Host.Data("annotation.dwg"), drawing);
            File.Copy(Host.Data("quantities.xlsx"), Path.Combine(folder, "quantities.xlsx"));
            Run(drawing, out HostConsole console, "DOTCreateDataLinksAndTables");
            CreateDataLinksTabModelessDialog dialog = Application.OpenForms.OfType<CreateDataLinksTabModelessDialog>().Single();
            try
            {
                Assert.True(CreateDataLinksTabModelessDialog.IsRunning);
                ComboBox styles = Dialogs.Control<ComboBox>(dialog, "cmbBxTableStyle");
                Assert.Equal("DalnoLio Standard", styles.SelectedItem);
                styles.SelectedItem = "Quantities";
                Dialogs.Control<TextBox>(dialog, "txtBxWorkbook").Text = Path.Combine(folder, "quantities.xlsx");
                CheckedListBox ranges = Dialogs.Control<CheckedListBox>(dialog, "chkLstBxRanges");
                Assert.Equal(new[] { "Culverts[Quantities]", "GeneralNotes[Notes]" }, ranges.Items.Cast<string>());
                ranges.SetItemChecked(0, true);
                ranges.SetItemChecked(1, true);
                Dialogs.Control<CheckBox>(dialog, "chkBxRelativePath").Checked = true;
                AcadApp.DocumentManager.PushAnswers(new[] { "10,20" });
                Dialogs.Control<Button>(dialog, "btnCreate").PerformClick();
            }
            finally
            {
                dialog.Close();
            }
            Assert.False(CreateDataLinksTabModelessDialog.IsRunning);

            DataLink link = console.Document.Database.Objects.OfType<DataLink>().Single(l => l.Name == "Culverts#quantities");
            Assert.Equal("quantities.xlsx!Quantities!Culverts", link.ConnectionString);
            Table[] tables = console.Document.Database.Objects.OfType<Table>().OrderBy(t => t.Position.X).ToArray();
            Assert.Equal(2, tables.Length);
            Assert.Equal(new Point3d(10, 20, 0), tables[0].Position);
            Assert.Equal(10 + tables[0].Width + 2, tables[1].Position.X, 9);
            Assert.Equal("Riprap", tables[0].Values.Single(c => c.Row == 2 && c.Column == 0).TextString);
            Assert.Equal("120", tables[0].Values.Single(c => c.Row == 1 && c.Column == 2).TextString);
            Assert.Equal("Quantities", ((TableStyle)tables[1].TableStyle.GetObject(OpenMode.ForRead)).Name);
        }
    }
}
