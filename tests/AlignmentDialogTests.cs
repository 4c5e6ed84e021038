using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using DalnoLio.Civil3D;
using Xunit;

namespace Tests
{
    // the four alignment dialogs (J7-J10) on data/alignments.dwg: SDMS alignment files data/sdms-pi.txt and data/sdms-pcpt.txt
    // (the same alignment: east 200, a left curve of radius 200, north 200), intersection sight distance over surface EG
    // (a crest at x=500) and stopping sight distance along profile CL FG (a grade break at 5+00, 112 between 100 and 100)
    public class AlignmentDialogTests
    {
        private static string Load => Host.LoadDalnoLio;

        private static string Run(out HostConsole console, params string[] script) =>
            Host.RunDalnoLio(Host.Data("alignments.dwg"), out console, script);

        private static T Named<T>(HostConsole console, string name) where T : Autodesk.Civil.DatabaseServices.Entity =>
            console.Document.Database.Objects.OfType<T>().SingleOrDefault(o => o.Name == name);

        private static Point3d[] Rounded(params Point3d[] points) => points.Select(p => new Point3d(System.Math.Round(p.X, 6), System.Math.Round(p.Y, 6), 0)).ToArray();

        private static void Fill(Form dialog, string file, string name, string station)
        {
            Dialogs.Control<TextBox>(dialog, "txtBxFile").Text = file;
            Dialogs.Control<TextBox>(dialog, "txtBxName").Text = name;
            Dialogs.Control<TextBox>(dialog, "txtBxSta").Text = station;
        }

        private static Alignment CreateFromFile<T>(string command, string file) where T : Form
        {
            Dialogs.WhenShown<T>(dialog =>
            {
                Fill(dialog, Host.Data(file), "Main", "10+00");
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
            });
            Run(out HostConsole console, command);
            return Named<Alignment>(console, "Main");
        }

        [Fact]
        public void SdmsPIFileGivesTheTangentsAndACurveFittedAtEachPIWithARadius()
        {
            Alignment main = CreateFromFile<AlignFromPIAliModalDialog>("DOTCreateAlignmentFromSDMSPIAli", "sdms-pi.txt");

            Assert.Equal(1000, main.StartingStation);
            Assert.Equal("ALI Proposed", main.StyleName);
            Assert.Equal("C-ALIGN-Main", main.Layer);
            Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(200, 0, 0), new Point3d(400, 200, 0) }, Rounded(main.Entities.Select(en => en.StartPoint).ToArray()));
            Assert.Equal(Rounded(new Point3d(400, 400, 0)), Rounded(main.EndPoint));
            AlignmentArc arc = (AlignmentArc)main.Entities[1];
            Assert.Equal(200, arc.Radius);
            Assert.False(arc.Clockwise);
            Assert.Equal(1000 + 400 + 100 * System.Math.PI, main.EndingStation, 6);
        }

        [Fact]
        public void SdmsPCPTFileGivesTheSameAlignmentAsItsPIs()
        {
            Alignment main = CreateFromFile<AlignFromPCPTAliModalDialog>("DOTCreateAlignmentFromSDMSPCPTAli", "sdms-pcpt.txt");

            Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(200, 0, 0), new Point3d(400, 200, 0) }, Rounded(main.Entities.Select(en => en.StartPoint).ToArray()));
            Assert.Equal(Rounded(new Point3d(400, 400, 0)), Rounded(main.EndPoint));
            double x = 0, y = 0;
            main.PointLocation(1200 + 50 * System.Math.PI, 0, ref x, ref y);
            Assert.Equal(200 + 200 * System.Math.Sqrt(0.5), x, 6);
            Assert.Equal(200 - 200 * System.Math.Sqrt(0.5), y, 6);
        }

        [Fact]
        public void SdmsFormsMarkAMissingFileATakenNameAndABadStationAndTellWhatTheFileLacks()
        {
            string folder = Host.TempFolder();
            string onePoint = Path.Combine(folder, "one.txt");
            File.WriteAllLines(onePoint, new[] { "POB,0,0" });
            string tooBig = Path.Combine(folder, "big.txt");
            File.WriteAllLines(tooBig, new[] { "POB,0,0", "PI1,0,400,2000", "POE,400,400" });
            string noTurn = Path.Combine(folder, "turn.txt");
            File.WriteAllLines(noTurn, new[] { "POB,0,0", "PC1,0,200,200", "PT1,200,400" });
            string wideChord = Path.Combine(folder, "chord.txt");
            File.WriteAllLines(wideChord, new[] { "POB,0,0", "PC1,0,200,100,L", "PT1,200,400" });
            string[] messages = new string[5];
            bool[] red = null;
            Dialogs.WhenShown<AlignFromPIAliModalDialog>(dialog =>
            {
                Fill(dialog, Path.Combine(folder, "none.txt"), "CL", "1+0x");
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                red = new[] { "txtBxFile", "txtBxName", "txtBxSta" }.Select(n => Dialogs.Control<TextBox>(dialog, n).BackColor == Color.Red).ToArray();
                Fill(dialog, onePoint, "Main", "0");
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                messages[0] = Dialogs.Control<Label>(dialog, "lblResult").Text;
                Dialogs.Control<TextBox>(dialog, "txtBxFile").Text = tooBig;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                messages[1] = Dialogs.Control<Label>(dialog, "lblResult").Text;
                Dialogs.Control<TextBox>(dialog, "txtBxFile").Text = Host.Data("alignments.dwg");
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                messages[2] = Dialogs.Control<Label>(dialog, "lblResult").Text;
                Dialogs.Control<Button>(dialog, "btnCancel").PerformClick();
            });
            Run(out HostConsole console, "DOTCreateAlignmentFromSDMSPIAli");
            Dialogs.WhenShown<AlignFromPCPTAliModalDialog>(dialog =>
            {
                Fill(dialog, noTurn, "Main", "0");
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                messages[3] = Dialogs.Control<Label>(dialog, "lblResult").Text;
                Dialogs.Control<TextBox>(dialog, "txtBxFile").Text = wideChord;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                messages[4] = Dialogs.Control<Label>(dialog, "lblResult").Text;
                Dialogs.Control<Button>(dialog, "btnCancel").PerformClick();
            });
            Run(out console, "DOTCreateAlignmentFromSDMSPCPTAli");

            Assert.Equal(new[] { true, true, true }, red);
            Assert.Equal(new[]
            {
                "The file holds fewer than two PIs.",
                "The curve at PI1 does not fit between its tangents.",
                "The file has a line that is no point.",
                "The curve at PC1 turns neither R nor L.",
                "The curve at PC1 is too short for its radius."
            }, messages);
            Assert.Null(Named<Alignment>(console, "Main"));
        }

        [Fact]
        public void IntersectionSightLinesOverTheCrestAreObstructedAndReported()
        {
            string report = Path.Combine(Host.TempFolder(), "isd.csv");
            Run(out HostConsole console, "DOTCheckIntersectionSightDistance");
            ISDModelessDialog dialog = Application.OpenForms.OfType<ISDModelessDialog>().Single();
            bool[] red;
            try
            {
                Assert.True(ISDModelessDialog.IsRunning);
                Dialogs.Control<ComboBox>(dialog, "cmbBxAli").SelectedItem = "CL";
                Dialogs.Control<TextBox>(dialog, "txtBxEye").Text = "300";
                Dialogs.Control<TextBox>(dialog, "txtBxSta2").Text = "20+00";
                Dialogs.Control<CheckBox>(dialog, "chkBxLines").Checked = true;
                Dialogs.Control<CheckBox>(dialog, "chkBxReport").Checked = true;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                red = new[] { "txtBxEye", "txtBxSta1", "txtBxSta2", "txtBxSave" }.Select(n => Dialogs.Control<TextBox>(dialog, n).BackColor == Color.Red).ToArray();

                Dialogs.Control<TextBox>(dialog, "txtBxEye").Text = "-9000,-9000";
                Dialogs.Control<TextBox>(dialog, "txtBxSta2").Text = "6+00";
                Dialogs.Control<NumericUpDown>(dialog, "upDnInc").Value = 100;
                Dialogs.Control<TextBox>(dialog, "txtBxSave").Text = report;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                Assert.Equal("Eye point outside of surface.", Dialogs.Control<Label>(dialog, "lblResult").Text);

                Dialogs.Control<TextBox>(dialog, "txtBxEye").Text = "300,50";
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                Assert.Equal("6 of 7 sight lines clear.", Dialogs.Control<Label>(dialog, "lblResult").Text);
            }
            finally
            {
                dialog.Close();
            }
            Assert.False(ISDModelessDialog.IsRunning);

            Assert.Equal(new[] { true, false, true, true }, red);
            Assert.Equal(new[] { "0+00.00,304,Clear", "1+00.00,206,Clear", "2+00.00,112,Clear", "3+00.00,50,Clear", "4+00.00,112,Clear", "5+00.00,206,Clear", "6+00.00,304,Obstructed" },
                File.ReadAllLines(report).Skip(8));
            Database db = console.Document.Database;
            Line[] lines = db.Objects.OfType<Line>().Where(l => l.OwnerId == db.ModelSpaceId).ToArray();
            Assert.Equal(7, lines.Length);
            Assert.Equal("SIGHT_ISD_SightObstructed", lines.Single(l => l.EndPoint.X == 600).Layer);
            Assert.All(lines, l => Assert.Equal(new Point3d(300, 50, 0), l.StartPoint));
        }

        [Fact]
        public void ProfileSightDistanceShortensBehindTheCrestAndGivesReportProfileAndLines()
        {
            string report = Path.Combine(Host.TempFolder(), "profile-ssd.csv");
            Run(out HostConsole console, "DOTCheckProfileSightDistance", "40");
            ProfileSSDModelessDialog dialog = Application.OpenForms.OfType<ProfileSSDModelessDialog>().Single();
            bool taken;
            try
            {
                Assert.True(ProfileSSDModelessDialog.IsRunning);
                Assert.Equal("CL FG", Dialogs.Control<ComboBox>(dialog, "cmbBxProf").SelectedItem);
                Dialogs.Control<TextBox>(dialog, "txtBxSta2").Text = "6+00";
                Dialogs.Control<NumericUpDown>(dialog, "upDnInc").Value = 100;
                Dialogs.Control<CheckBox>(dialog, "chkBxProfile").Checked = true;
                Dialogs.Control<TextBox>(dialog, "txtBxProf").Text = "CL FG";
                Dialogs.Control<CheckBox>(dialog, "chkBxReport").Checked = true;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                taken = Dialogs.Control<TextBox>(dialog, "txtBxProf").BackColor == Color.Red && Dialogs.Control<TextBox>(dialog, "txtBxSave").BackColor == Color.Red;

                Dialogs.Control<TextBox>(dialog, "txtBxProf").Text = "CL FG SSD";
                Dialogs.Control<TextBox>(dialog, "txtBxSave").Text = report;
                Dialogs.Control<CheckBox>(dialog, "chkBxLines").Checked = true;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
            }
            finally
            {
                dialog.Close();
            }
            Assert.False(ProfileSSDModelessDialog.IsRunning);

            Assert.True(taken);
            Assert.Equal(new[] { "0+00.00,300", "1+00.00,300", "2+00.00,300", "3+00.00,265", "4+00.00,253", "5+00.00,300", "6+00.00,300" },
                File.ReadAllLines(report).Skip(6));
            Assert.Equal(new[] { 300.0, 300, 300, 265, 253, 300, 300 }, Named<Profile>(console, "CL FG SSD").PVIs.Select(p => p.Elevation));
            Database db = console.Document.Database;
            Line fromCrestSide = db.Objects.OfType<Line>().Single(l => l.StartPoint.X == 400);
            Assert.Equal("SIGHT_PROF_SightDistReduced", fromCrestSide.Layer);
            Assert.Equal(new Point3d(400, -500 + 109.6 + 3.5 - 90, 0).DistanceTo(fromCrestSide.StartPoint), 0, 6);
            Assert.Equal(653, fromCrestSide.EndPoint.X, 6);
        }
    }
}
