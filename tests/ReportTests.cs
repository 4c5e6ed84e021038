/*
 * Runs the report commands on copies of the report drawings and checks the workbooks, text files,
 * labels and dialog states they produce. Each test gets its own temporary folder: RunOn copies the
 * drawing there and points the Excel output variable at it, so workbooks the command leaves open
 * are saved in that folder. Modal dialogs are answered by handlers registered before the run,
 * mostly through AnswerAlignmentReport and AnswerListReport, while picks and prompts are answered
 * by the script lines after the command. Rows reads a sheet into text rows and Trimmed drops
 * trailing blanks, so expectations list only the filled cells.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using Application = System.Windows.Forms.Application;
using System.Windows.Forms;
using DalnoLio.Civil3D;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using ClosedXML.Excel;
using Xunit;

namespace Tests
{
    // part 004's reports on data/reports.dwg: alignment CL along y=0, surface EG, sample lines, feature lines FL and FL2,
    // two area polylines, styles Basic (used by CL) and Unused; each test works on a copy in a folder of its own
    public class ReportTests
    {
        private static string Load => Host.LoadDalnoLio;

        // runs the script on a copy of the drawing; the workbooks Excel is left showing are written into the folder
        private static string Run(string folder, out HostConsole console, params string[] script) => RunOn("reports.dwg", folder, out console, script);

        private static string RunOn(string name, string folder, out HostConsole console, params string[] script)
        {
            // The copy overwrites any earlier one, so a command that edits or saves the drawing
            // never touches the data file.
            string drawing = Path.Combine(folder, name);
            File.Copy(Host.Data(name), drawing, true);
            // The variable is process-wide; it is set just for this run and cleared in finally
            // even if the command throws.
            Environment.SetEnvironmentVariable("EXCEL_STANDIN_OUTPUT", folder);
            try
            {
                return Host.RunDalnoLio(drawing, out console, script);
            }
            finally
            {
                Environment.SetEnvironmentVariable("EXCEL_STANDIN_OUTPUT", null);
            }
        }

        // the sheet's used rows, each as its cells' text from column A to the last one used
        private static string[][] Rows(string workbook, string sheet = null)
        {
            // The using disposes the workbook once the rows are read, releasing the file.
            using (XLWorkbook book = new XLWorkbook(workbook))
            {
                IXLWorksheet ws = sheet == null ? book.Worksheet(1) : book.Worksheet(sheet);
                // Every row is read out to the sheet's last used column, so a blank row becomes an
                // array of empty strings and an index such as rows[4] counts the sheet's rows from
                // row 1, blanks included.
                int last = ws.LastColumnUsed().ColumnNumber();
                return ws.Rows(1, ws.LastRowUsed().RowNumber()).Select(r => Enumerable.Range(1, last).Select(c => r.Cell(c).GetString()).ToArray()).ToArray();
            }
        }

        /// <summary>
        /// Drops only trailing empty cells: {"", "N", "", ""} becomes {"", "N"}; leading and inner
        /// blanks stay, and an all-blank row becomes an empty array.
        /// </summary>
        private static string[] Trimmed(string[] row) => Enumerable.Reverse(Enumerable.Reverse(row).SkipWhile(c => c == "")).ToArray();

        [Fact]
        public void StylesReportListsEachStyleWithWhoMadeItAndWhetherTheDrawingUsesIt()
        {
            string folder = Host.TempFolder();
            // The report is a CSV named after the drawing, written into the folder the drawing was
            // copied to.
            Run(folder, out HostConsole console, "DOTReportStyles");

            // The header line comes first, then one line per style with its creator, modifier and
            // whether it is in use.
            string[] lines = File.ReadAllLines(Path.Combine(folder, "reports.dwg_StyleReport.csv"));
            Assert.Equal(new[]
            {
                "StyleType,Name,CreatedBy,DateCreated,ModifiedBy,DateModified,IsUsed",
                "AlignmentStyle,Basic,Designer,2024-03-01 08:00,Checker,2024-04-02 09:30,True",
                "AlignmentStyle,Unused,Designer,2024-03-01 08:00,Designer,2024-03-01 08:00,False"
            }, lines);
        }

        [Fact]
        public void FeatureLineDescriptionsGiveEachCourseItsDistanceAndBearing()
        {
            string folder = Host.TempFolder();
            // Picks FL (50) and answers No to the command's next prompt.
            Run(folder, out HostConsole console, "DOTReportFeatureLineDescriptions", "50", "No");

            // The command leaves an unsaved workbook in Excel, which lands in the folder under a
            // Book name; Single fails if none or several are written.
            string[][] rows = Rows(Directory.GetFiles(folder, "Book*.xlsx").Single()).Select(Trimmed).ToArray();
            // The header names the feature line with its handle in parentheses.
            Assert.Equal(new[] { "FL(50):" }, rows[4]);
            // the elevation point left out: east 100 ft, then north 100 ft
            Assert.Equal(new[] { "", "N", "20", "E", "0", "Z", "100" }, rows[5]);
            // The first course runs due east, N90°E; the second, at rows[8], due north, N00°E.
            Assert.Equal(new[] { "", "2D DISTANCE", "100.00'", "BEARING", "N90° 00' 00\"E" }, rows[6]);
            Assert.Equal(new[] { "", "2D DISTANCE", "100.00'", "BEARING", "N00° 00' 00\"E" }, rows[8]);
            Assert.Equal(new[] { "", "N", "120", "E", "100", "Z", "103" }, rows[9]);
            // Ten rows: nothing follows the last point.
            Assert.Equal(10, rows.Length);
        }

        [Fact]
        public void FeatureLineStationOffsetsSayWhenAPointIsOffTheAlignment()
        {
            string folder = Host.TempFolder();
            // Answers the alignment prompt with 20 (CL), picks FL and FL2 (50 51), and Yes takes
            // the elevation point in.
            Run(folder, out HostConsole console, "DOTReportFeatureLineStationOffsets", "20", "50 51", "Yes");

            string[][] rows = Rows(Directory.GetFiles(folder, "Book*.xlsx").Single()).Select(Trimmed).ToArray();
            Assert.Equal(new[] { "ALIGNMENT: CL" }, rows[4]);
            // The header row names the feature line above the column titles.
            Assert.Equal(new[] { "FL(50):", "STATION", "OFFSET", "NORTHING", "EASTING", "ELEVATION" }, rows[6]);
            // left of the alignment is a negative offset; the elevation point is in
            Assert.Equal(new[] { "", "0+50.00", "-20", "20", "50", "100.5" }, rows[8]);
            // With the alignment along y=0 the offset is the negative of the northing: northing
            // 120 at easting 100 gives station 1+00, offset -120.
            Assert.Equal(new[] { "", "1+00.00", "-120", "120", "100", "103" }, rows[10]);
            Assert.Equal(new[] { "", "9+50.00", "10", "-10", "950", "99" }, rows[13]);
            // Easting 1100 lies past the alignment's end, so the station cell says so and the
            // offset is left blank.
            Assert.Equal(new[] { "", "OUT OF RANGE", "", "-10", "1100", "99" }, rows[14]);
        }
    
        // the dialog's objects (picked at its prompt), alignment CL, the workbook and its sheet, then Create
        private static void AnswerAlignmentReport<T>(string workbook, string worksheet, Action<T> alsoSet = null) where T : Form
        {
            // btnSelObjs starts the object selection that the script line after the command
            // answers; Close after OK lets the modal call return even when OK leaves the dialog
            // open, as it does on invalid input below.
            Dialogs.WhenShown<T>(dialog =>
            {
                Dialogs.Control<Button>(dialog, "btnSelObjs").PerformClick();
                // The alignment is chosen by its name, CL.
                Dialogs.Control<ComboBox>(dialog, "alignmentsCB").SelectedItem = "CL";
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                Dialogs.Control<TextBox>(dialog, "txtBxWS").Text = worksheet;
                // Extra settings run after the common ones, just before OK.
                alsoSet?.Invoke(dialog);
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
        }

        // the item chosen in the dialog's list (and what else is set), the workbook, then OK
        private static void AnswerListReport<T>(string list, string item, string workbook, Action<T> alsoSet = null) where T : Form
        {
            Dialogs.WhenShown<T>(dialog =>
            {
                // The list item is chosen first and alsoSet runs before the file path is filled
                // in.
                Dialogs.Control<ListBox>(dialog, list).SelectedItem = item;
                alsoSet?.Invoke(dialog);
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
        }

        [Fact]
        public void AreasReportSortsTheAreasByStationWithTheirSideAndTotal()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "areas.xlsx");
            // btnLbls adds an MText label to each area.
            AnswerAlignmentReport<ReportAreasModalDialog>(workbook, "Areas", dialog => Dialogs.Control<Button>(dialog, "btnLbls").PerformClick());
            // Picks the two closed polylines, 60 and 61.
            Run(folder, out HostConsole console, "DOTReportAreas", "60 61");

            // a label at the middle of each area
            Assert.Equal(new[] { "556 SY at (150,35,0)", "100 SY at (35,-25,0)" },
                console.Document.Database.Objects.OfType<MText>().Select(t => t.Contents + " at " + t.Location));

            // The total adds the rounded areas: 100 + 556 = 656.
            string[][] rows = Rows(workbook, "Areas").Select(Trimmed).ToArray();
            // The sheet's first row is the title.
            Assert.Equal(new[] { "2D AREAS" }, rows[0]);
            // drawn first, the polyline left of 1+00 to 2+00 sorts after the one right of 0+20 to 0+50
            // square yards, no decimals, and their total
            Assert.Equal(new[] { "20", "-", "50", "RT", "CL", "100", "C-AREA" }, rows[2]);
            Assert.Equal(new[] { "100", "-", "200", "LT", "CL", "556", "C-AREA" }, rows[3]);
            Assert.Equal(new[] { "", "", "", "", "TOTAL", "656" }, rows[4]);
        }

        [Fact]
        public void AreasReportKeepsTheNotClosedFlagWithItsRowWhenSorting()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "open.xlsx");
            AnswerAlignmentReport<ReportAreasModalDialog>(workbook, "Open");
            // 62 is picked before 60, so only sorting puts it last, and its flag has to move with
            // it.
            Run(folder, out HostConsole console, "DOTReportAreas", "62 60");

            // picked first, the open polyline right of 3+00 to 4+00 sorts last, flagged
            string[][] rows = Rows(workbook, "Open").Select(Trimmed).ToArray();
            Assert.Equal(new[] { "100", "-", "200", "LT", "CL", "556", "C-AREA" }, rows[2]);
            // The open polyline's 333 SY still gets a row, with the flag in the last column.
            Assert.Equal(new[] { "300", "-", "400", "RT", "CL", "333", "C-AREA", "NOT CLOSED" }, rows[3]);
        }

        [Fact]
        public void AreasReportBySelectedLayersTakesEachOtherObjectOfTheLayerOnce()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "bylayer.xlsx");
            // chkBxByLyr brings in the other objects on the layers of the picked ones.
            AnswerAlignmentReport<ReportAreasModalDialog>(workbook, "ByLayer", dialog => Dialogs.Control<CheckBox>(dialog, "chkBxByLyr").Checked = true);
            Run(folder, out HostConsole console, "DOTReportAreas", "60 61");

            // 60 and 61 picked, both on C-AREA: the open one (62) comes in once
            string[][] rows = Rows(workbook, "ByLayer").Select(Trimmed).ToArray();
            Assert.Equal(new[] { "300", "-", "400", "RT", "CL", "333", "C-AREA", "NOT CLOSED" }, rows[4]);
            // 62 counts once: 100 + 556 + 333 = 989.
            Assert.Equal(new[] { "", "", "", "", "TOTAL", "989" }, rows[5]);
        }

        [Fact]
        public void LengthsReportGivesAFeatureLineItsLengthIn3D()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "lengths.xlsx");
            // lenPrec sets three decimals, the places the expected lengths are rounded to.
            AnswerAlignmentReport<ReportLengthsModalDialog>(workbook, "Lengths", dialog => Dialogs.Control<NumericUpDown>(dialog, "lenPrec").Value = 3);
            Run(folder, out HostConsole console, "DOTReportLengths", "50 61");

            string[][] rows = Rows(workbook, "Lengths").Select(Trimmed).ToArray();
            // The sheet's first row is the title.
            Assert.Equal(new[] { "3D LENGTHS" }, rows[0]);
            // FL: 100 ft east rising 1 ft, then 100 ft north rising 2 ft; the closed polyline: 120 ft around 0+20 to 0+50
            Assert.Equal(new[] { "0", "-", "100", "LT", "CL", Math.Round(Math.Sqrt(10001) + Math.Sqrt(10004), 3).ToString(), "0" }, rows[2]);
            Assert.Equal(new[] { "20", "-", "50", "RT", "CL", "120", "C-AREA" }, rows[3]);
            // The total adds the polyline's 120: 320.025.
            Assert.Equal(new[] { "", "", "", "", "TOTAL", Math.Round(Math.Sqrt(10001) + Math.Sqrt(10004) + 120, 3).ToString() }, rows[4]);
        }
    
        [Fact]
        public void StationOffsetElevationReadsTheSurfaceAtTheOffsetsGivenAndWhereObjectsCross()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "soe.xlsx");
            // Stations 1+00 to 2+00 every 50 ft give three stations; each gets the offsets -50, 0
            // and 25 plus the crossings of the picked object.
            Dialogs.WhenShown<ReportSOEModalDialog>(dialog =>
            {
                Dialogs.Control<TextBox>(dialog, "txtBxStationStart").Text = "1+00.00";
                Dialogs.Control<TextBox>(dialog, "txtBxStationEnd").Text = "2+00.00";
                Dialogs.Control<NumericUpDown>(dialog, "staInc").Value = 50;
                Dialogs.Control<ListBox>(dialog, "lstBxSurfs").SelectedItem = "EG";
                Dialogs.Control<CheckBox>(dialog, "chkOsVals").Checked = true;
                Dialogs.Control<TextBox>(dialog, "txtBxOsVals").Text = "-50, 0, 25";
                Dialogs.Control<CheckBox>(dialog, "chkBxEnts").Checked = true;
                // btnSelEnts starts the selection that the script's 60 answers.
                Dialogs.Control<Button>(dialog, "btnSelEnts").PerformClick();
                Dialogs.Control<TextBox>(dialog, "txtBxFilePath").Text = workbook;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            Run(folder, out HostConsole console, "DOTReportStationOffsetElevation", "60");

            string[][] rows = Rows(workbook).Select(Trimmed).ToArray();
            Assert.Equal(new[] { "START STATION: 1+00.00" }, rows[5]);
            Assert.Equal(new[] { "END STATION: 2+00.00" }, rows[6]);
            // the crowned surface falls 2 ft in 100 ft each side; the polyline left of 1+00 to 2+00 is crossed at 10 and 60 left
            string[][] table = rows.SkipWhile(r => r.FirstOrDefault() != "STATION").ToArray();
            Assert.Equal(new[] { "STATION", "OFFSET", "ELEVATION" }, table[0]);
            // Each station's rows are in offset order; the elevation is 100 less 2 % of the
            // distance out, so -60 gives 100 - 1.2 = 98.8.
            Assert.Equal(new[] { "1+00.00", "-60", "98.8" }, table[1]);
            Assert.Equal(new[] { "1+00.00", "-50", "99" }, table[2]);
            Assert.Equal(new[] { "1+00.00", "-10", "99.8" }, table[3]);
            Assert.Equal(new[] { "1+00.00", "0", "100" }, table[4]);
            Assert.Equal(new[] { "1+00.00", "25", "99.5" }, table[5]);
            Assert.Equal(new[] { "1+50.00", "-60", "98.8" }, table[6]);
            Assert.Equal(new[] { "2+00.00", "25", "99.5" }, table[15]);
            // Three stations of five offsets each plus the header make 16 rows.
            Assert.Equal(16, table.Length);
        }
    
        // the sample lines 41 to 42 of EG, collinear section points weeded out or not
        private static string[][] SlopeStakes(bool weed)
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "stakes.xlsx");
            Dialogs.WhenShown<ReportSlopeStakeModalDialog>(dialog =>
            {
                // The two buttons start the picks of the first and last sample lines, answered by
                // 41 and 42 in the script.
                Dialogs.Control<Button>(dialog, "btnStartSampleLine").PerformClick();
                Dialogs.Control<Button>(dialog, "btnEndSampleLine").PerformClick();
                Dialogs.Control<CheckBox>(dialog, "chkBxWeed").Checked = weed;
                // The tolerance within which section points count as collinear when weeding is on.
                Dialogs.Control<TextBox>(dialog, "txtBxWeed").Text = "0.001";
                Dialogs.Control<TextBox>(dialog, "txtBxFilePath").Text = workbook;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            Run(folder, out HostConsole console, "DOTReportSlopeStakes", "41", "42");
            // Keeps the rows after the STATION header and drops blank ones, leaving only the stake
            // rows.
            return Rows(workbook).Select(Trimmed).SkipWhile(r => r.FirstOrDefault() != "STATION").Skip(1).Where(r => r.Length > 0).ToArray();
        }

        [Fact]
        public void SlopeStakesGiveTheSectionPointsAndSlopesLeavingOutCollinearOnesWhenAsked()
        {
            // the section crosses a triangle edge of the crowned surface 10 ft right at 1+00: a point on the same slope
            Assert.Contains(new[] { "", "10", "99.8" }, SlopeStakes(false));

            // With weeding the point at 10 ft right goes: it lies on the 0.02 slope (100 - 0.2 =
            // 99.8). Each station row carries the first point, then slope and point rows
            // alternate: 0.02 up from -50 to the centerline, -0.02 down to 50 right.
            string[][] rows = SlopeStakes(true);
            string[][] section = { new[] { "", "", "", "", "", "", "0.02" }, new[] { "", "0", "100" }, new[] { "", "", "", "", "", "", "-0.02" }, new[] { "", "50", "99" } };
            // The same section rows follow the 1+00 and the 2+00 station row.
            Assert.Equal(new[] { new[] { "1+00.00", "-50", "99" } }.Concat(section).Concat(new[] { new[] { "2+00.00", "-50", "99" } }).Concat(section), rows);
        }
    
        [Fact]
        public void CDPIntegrityPassesOnlyPlain2010DrawingsAndSingleSurfaceFootLandXML()
        {
            string folder = Host.TempFolder();
            string package = Path.Combine(folder, "cdp.zip");
            string workbook = Path.Combine(folder, "cdp-check.xlsx");
            // CreateFromDirectory leaves out the source folder itself, so the cdp files sit at the
            // zip's root.
            System.IO.Compression.ZipFile.CreateFromDirectory(Host.Data("cdp"), package);
            Dialogs.WhenShown<ReportCDPIntegrityModalDialog>(dialog =>
            {
                Dialogs.Control<TextBox>(dialog, "txtBxTrgt").Text = package;
                Dialogs.Control<TextBox>(dialog, "txtBxSave").Text = workbook;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            // The dialog supplies the package and workbook; No answers the command's prompt after
            // it.
            Run(folder, out HostConsole console, "DOTReportCDPIntegrity", "No");

            string[][] rows = Rows(workbook).Select(Trimmed).ToArray();
            // the files as they stand in the package's folder, unpacked where its name says
            Assert.Equal(new[] { "METADATA:", "cdp/CDP-meta.docx" }, rows[0]);
            Assert.Equal(new[] { "DT1773:", "NOT PRESENT" }, rows[1]);
            // Returns the cells after the path of the one row naming the file: the verdict and its
            // reasons.
            string[] Row(string file) => rows.Single(r => r.Length > 1 && r[1] == "cdp/" + file).Skip(2).ToArray();
            Assert.Equal(new[] { "PASS" }, Row("Plan.dwg"));
            Assert.Equal(new[] { "FAIL", "Contains XRefs.", "Database contains Civil 3D objects.Export to AutoCAD required." }, Row("Civil.dwg"));
            Assert.Equal(new[] { "FAIL", "DWG not version 2010. Export to AutoCAD 2010 DWG." }, Row("Old.dwg"));
            Assert.Equal(new[] { "PASS" }, Row("EG.xml"));
            Assert.Equal(new[] { "FAIL", "Units are not US Survey Foot.", "Contains breakline data." }, Row("Design.xml"));
            Assert.Equal(new[] { "FAIL", "Contains multiple surfaces.", "Contains boundary data." }, Row("Existing.xml"));
            Assert.Equal(new[] { "FAIL", "Extraneous file." }, Row("Plan.bak"));
        }
    
        [Fact]
        public void CDPIntegrityFailsDrawingsHoldingDgnOrDwfUnderlays()
        {
            string folder = Host.TempFolder();
            string files = Directory.CreateDirectory(Path.Combine(folder, "underlays")).FullName;
            foreach (string kind in new[] { "DGN", "DWF" })
            {
                // Each file is a minimal text drawing: the AC1024 header of the 2010 format, so
                // the version check passes, and a named-object dictionary entry
                // ACAD_DGNDEFINITIONS or ACAD_DWFDEFINITIONS leading to one underlay definition.
                File.WriteAllText(Path.Combine(files, kind + ".dwg"), "AC1024\n<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Drawing>\n"
                    + "  <BlockTable Handle=\"1\" />\n  <BlockTableRecord Handle=\"2\" Owner=\"1\" Name=\"*Model_Space\" />\n"
                    + "  <DBDictionary Handle=\"8\">\n    <Entries>\n      <DBDictionaryEntry Key=\"ACAD_" + kind + "DEFINITIONS\" Value=\"9\" />\n    </Entries>\n  </DBDictionary>\n"
                    + "  <DBDictionary Handle=\"9\" Owner=\"8\">\n    <Entries>\n      <DBDictionaryEntry Key=\"Survey\" Value=\"A\" />\n    </Entries>\n  </DBDictionary>\n"
                    + "  <" + (kind == "DGN" ? "Dgn" : "Dwf") + "Definition Handle=\"A\" Owner=\"9\" SourceFileName=\"survey." + kind.ToLower() + "\" />\n</Drawing>\n");
            }
            string package = Path.Combine(folder, "underlays.zip");
            string workbook = Path.Combine(folder, "underlays-check.xlsx");
            System.IO.Compression.ZipFile.CreateFromDirectory(files, package);
            Dialogs.WhenShown<ReportCDPIntegrityModalDialog>(dialog =>
            {
                Dialogs.Control<TextBox>(dialog, "txtBxTrgt").Text = package;
                Dialogs.Control<TextBox>(dialog, "txtBxSave").Text = workbook;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            Run(folder, out HostConsole console, "DOTReportCDPIntegrity", "No");

            string[][] rows = Rows(workbook).Select(Trimmed).ToArray();
            // The underlay definition is the only failure, reported as XRefs.
            Assert.Equal(new[] { "FAIL", "Contains XRefs." }, rows.Single(r => r.Length > 1 && r[1] == "underlays/DGN.dwg").Skip(2).ToArray());
            Assert.Equal(new[] { "FAIL", "Contains XRefs." }, rows.Single(r => r.Length > 1 && r[1] == "underlays/DWF.dwg").Skip(2).ToArray());
        }

        [Fact]
        public void CDPIntegrityOfAMissingFolderMarksItAndStaysOpen()
        {
            string folder = Host.TempFolder();
            Color color = Color.Empty;
            Dialogs.WhenShown<ReportCDPIntegrityModalDialog>(dialog =>
            {
                // The target is a folder that does not exist.
                TextBox target = Dialogs.Control<TextBox>(dialog, "txtBxTrgt");
                target.Text = Path.Combine(folder, "missing");
                try
                {
                    Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                    // The color is read while the dialog is still open after OK; finally closes it
                    // so the command returns even if OK throws.
                    color = target.BackColor;
                }
                finally
                {
                    dialog.Close();
                }
            });
            // Yes answers the command's prompt after the dialog.
            Run(folder, out HostConsole console, "DOTReportCDPIntegrity", "Yes");

            // OK marks the missing target red instead of closing.
            Assert.Equal(Color.Red, color);
        }

        [Fact]
        public void CourseTableGivesEachCourseItsBearingAndDistanceAndTheClosure()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "courses.xlsx");
            Dialogs.WhenShown<ReportCourseTableModalDialog>(dialog =>
            {
                // selPtsButton starts the point selection answered by the five handles in the
                // script; names are shown, descriptions and coordinates hidden, and closure is on.
                Dialogs.Control<Button>(dialog, "selPtsButton").PerformClick();
                Dialogs.Control<CheckBox>(dialog, "chkBxPtNm").Checked = true;
                Dialogs.Control<CheckBox>(dialog, "chkBxPtDesc").Checked = false;
                Dialogs.Control<CheckBox>(dialog, "chkBxPtCoord").Checked = false;
                Dialogs.Control<CheckBox>(dialog, "chkBxClosure").Checked = true;
                Dialogs.Control<NumericUpDown>(dialog, "distPrec").Value = 2;
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            Run(folder, out HostConsole console, "DOTReportCourseTable", "71 72 73 74 75");

            string[][] rows = Rows(workbook).Select(Trimmed).ToArray();
            // The header row sits below the report's title block.
            Assert.Equal(new[] { "FROM PT #", "FROM PT NAME", "TO PT #", "TO PT NAME", "BEARING/LC BEARING", "DISTANCE/LC LENGTH", "CURVE LENGTH", "CURVE RADIUS" }, rows[4]);
            Assert.Equal(new[] { "1", "NW", "2", "NE", "N90° 00' 00\"E", "100.00'", "-", "-" }, rows[5]);
            Assert.Equal(new[] { "2", "NE", "3", "SE", "S00° 00' 00\"W", "100.00'", "-", "-" }, rows[6]);
            Assert.Equal(new[] { "3", "SE", "4", "SW", "N90° 00' 00\"W", "100.00'", "-", "-" }, rows[7]);
            Assert.Equal(new[] { "4", "SW", "5", "NW2", "N00° 00' 00\"E", "99.95'", "-", "-" }, rows[8]);
            // the courses end 0.05 ft short of the first point: 399.95 ft around
            Assert.Equal(new[] { "ERROR NORTHING", "ERROR EASTING", "ERROR CLOSURE", "PRECISION" }, rows[9]);
            // Precision is the distance around over the closure error: 399.95 / 0.05 = 7999.
            Assert.Equal(new[] { "0.05", "0", "0.05", "1:7999" }, rows[10]);
        }
    
        [Fact]
        public void CourseTableEndingInAnArcSaysArcsMustBeEnclosedByPoints()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "courses.xlsx");
            Dialogs.WhenShown<ReportCourseTableModalDialog>(dialog =>
            {
                Dialogs.Control<Button>(dialog, "selPtsButton").PerformClick();
                // An arc entry after the two picked points leaves the list ending in an arc.
                Dialogs.Control<ListBox>(dialog, "listBox1").Items.Add("ARC - 99");
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            string output = Run(folder, out HostConsole console, "DOTReportCourseTable", "71 72");

            Assert.Contains("Arcs must be enclosed by points.", output);
            Assert.DoesNotContain("Unhandled exception", output);
            // The check stops the report before any workbook is made.
            Assert.False(File.Exists(workbook));
        }

        [Fact]
        public void ParcelLegalDescriptionWalksTheBoundaryFromTheControlPointWithTheHeaderAsked()
        {
            string folder = Host.TempFolder();
            string description = Path.Combine(folder, "legal.txt");
            Dialogs.WhenShown<ReportParcelLegalDescModalDialog>(dialog =>
            {
                // The parcel is chosen by name from the dialog's list.
                Dialogs.Control<ListBox>(dialog, "listBox1").SelectedItem = "Parcel 7";
                Dialogs.Control<CheckBox>(dialog, "ctrlPtCheckBox").Checked = true;
                // The control point box holds unsigned numbers, so the item is given as 4u to
                // match it.
                Dialogs.Control<ComboBox>(dialog, "ptCmbBox").SelectedItem = 4u;
                Dialogs.Control<CheckBox>(dialog, "trCheckBox").Checked = true;
                Dialogs.Control<ComboBox>(dialog, "qqCmbBox").SelectedItem = "NE";
                Dialogs.Control<ComboBox>(dialog, "qCmbBox").SelectedItem = "SW";
                Dialogs.Control<TextBox>(dialog, "secTextBox").Text = "12";
                // Town, range and township are typed in lower or mixed case and come out in upper
                // case.
                Dialogs.Control<TextBox>(dialog, "townTextBox").Text = "7n";
                Dialogs.Control<TextBox>(dialog, "rangeTextBox").Text = "9e";
                Dialogs.Control<TextBox>(dialog, "townshipTextBox").Text = "Madison";
                Dialogs.Control<ComboBox>(dialog, "ctyCmbBox").SelectedItem = "DANE";
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = description;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            // the text file is written, then opened (Mono cannot shell-execute it: the platform's limit, as for a URL)
            Run(folder, out HostConsole console, "DOTReportParcelLegalDescription");

            // Blank lines are dropped before comparing.
            string[] lines = File.ReadAllLines(description).Where(l => l.Length > 0).ToArray();
            // A 100 by 100 ft parcel is 10,000 sq ft, and 10,000 / 43,560 = 0.23 acres.
            Assert.Equal(new[]
            {
                "LEGAL DESCRIPTION FOR PARCEL Parcel 7",
                "FEE TITLE FOR THE OWNER'S INTEREST IN LAND CONTAINED WITHIN THE FOLLOWING DESCRIBED AS",
                "BEING PART OF THE NE 1/4 OF THE SW 1/4 OF SECTION 12, T 7N, R 9E",
                "LOCATED WITHIN THE TOWN OF MADISON, DANE COUNTY, WISCONSIN.",
                "BEGINNING AT N 100.00 E 500.00",
                "THENCE N00° 00' 00.00\"E AND DISTANCE OF 100.00 FEET TO THE POINT OF BEGINNING;",
                "THENCE N90° 00' 00.00\"E A DISTANCE OF 100.00 FEET;",
                "THENCE S00° 00' 00.00\"W A DISTANCE OF 100.00 FEET;",
                "THENCE N90° 00' 00.00\"W A DISTANCE OF 100.00 FEET;",
                "THENCE N00° 00' 00.00\"E A DISTANCE OF 100.00 FEET;",
                "SAID PARCEL CONTAINS 0.23 ACRES OF LAND, MORE OR LESS, FOR HIGHWAY PURPOSES",
                "======================================="
            }, lines);
        }

        [Fact]
        public void SuperelevationReportGivesTheCrossSlopesAtEachCriticalStationAndSaysWhichArePastTheEnd()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "super.xlsx");
            Color unset = Color.Empty;
            Dialogs.WhenShown<ReportSuperelevationModalDialog>(dialog =>
            {
                // only the superelevated alignment is offered; no file: nothing written
                Assert.Equal(new[] { "SE" }, Dialogs.Control<ListBox>(dialog, "lstBxAligns").Items.Cast<string>());
                Dialogs.Control<ListBox>(dialog, "lstBxAligns").SelectedItem = "SE";
                // The first OK has no file path: FilePath turns red and nothing is written; the
                // color is read before the path is set and OK clicked again.
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                unset = Dialogs.Control<TextBox>(dialog, "FilePath").BackColor;
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            Run(folder, out HostConsole console, "DOTReportSuperelevation");

            Assert.Equal(Color.Red, unset);
            string[][] rows = Rows(workbook, "SE").Select(Trimmed).ToArray();
            // The title names the alignment, whose sheet is named after it too.
            Assert.Equal(new[] { "SUPERELEVATION REPORT FOR 'SE'" }, rows[0]);
            Assert.Equal(new[] { "CURVE 1" }, rows[4]);
            // Each critical station row gives its name, station and four cross slopes.
            Assert.Equal(new[] { "EnterSuperelevation", "1+00.00", "-0.04", "-0.02", "-0.02", "-0.04" }, rows[5]);
            Assert.Equal(new[] { "StartFullSuperelevation", "2+00.00", "0.06", "0.06", "-0.06", "-0.06" }, rows[6]);
            // A station past the end keeps its slopes, with the message in place of the station.
            Assert.Equal(new[] { "LevelPoint", "'11+00.00' is outside of alignment range.", "-0.04", "-0.02", "-0.02", "-0.04" }, rows[7]);
            // Eight rows: nothing follows the last critical station.
            Assert.Equal(8, rows.Length);
        }

        [Fact]
        public void SuperelevationReportPutsAFourLaneStationPastTheEndUnderItsSegmentsColumns()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "divided.xlsx");
            // The 4 Lane option makes six slope columns, as in the full superelevation row below.
            AnswerListReport<ReportSuperelevationModalDialog>("lstBxAligns", "DIVIDED", workbook, dialog => Dialogs.Control<ComboBox>(dialog, "cmbBxLanes").SelectedItem = "4 Lane");
            RunOn("super4.dwg", folder, out HostConsole console, "DOTReportSuperelevation");

            // past the end only the outside lanes and shoulders are written: the inside lanes' columns stay empty
            string[][] rows = Rows(workbook, "DIVIDED").Select(Trimmed).ToArray();
            Assert.Equal(new[] { "StartFullSuperelevation", "1+00.00", "0.08", "0.07", "0.06", "-0.06", "-0.07", "-0.08" }, rows[5]);
            // Trimmed keeps the two inner blanks because later cells are filled.
            Assert.Equal(new[] { "LevelPoint", "Raw Station '6+00.00' is outside of alignment range.", "-0.04", "-0.03", "", "", "-0.02", "-0.01" }, rows[6]);
        }

        [Fact]
        public void UnitsAndZoneReportGivesEachDrawingItsUnitsAndSaysWhichCannotBeRead()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "units.xlsx");
            string notADrawing = Path.Combine(folder, "notes.dwg");
            File.WriteAllText(notADrawing, "not a drawing");
            Dialogs.WhenShown<ReportUnitsZoneModalDialog>(dialog =>
            {
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                // WhenShownFileDialog answers the file dialog that btnAdd opens, with units.dwg;
                // the other two paths go straight into the list.
                Dialogs.WhenShownFileDialog(Host.Data("units.dwg"));
                Dialogs.Control<Button>(dialog, "btnAdd").PerformClick();
                Dialogs.Control<ListBox>(dialog, "lstBxDwgs").Items.Add(notADrawing);
                Dialogs.Control<ListBox>(dialog, "lstBxDwgs").Items.Add(Host.Data("units-ft.dwg"));
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            Run(folder, out HostConsole console, "DOTReportUnitsZone");

            // The first row is the header.
            string[][] rows = Rows(workbook, "UnitsAndZone").Select(Trimmed).ToArray();
            Assert.Equal("DRAWING", rows[0][0]);
            // no coordinate system set: none in the catalog
            Assert.Equal(new[] { Host.Data("units.dwg"), "Meters", "InternationalFoot", "Meters", "USSurveyFoot", "CTB", "", "None", "None" }, rows[1]);
            // A file that cannot be read as a drawing gets File error in each units column.
            Assert.Equal(new[] { notADrawing, "File error", "File error", "File error", "File error", ".", "None", "None" }, rows[2]);
            // the insertion units and plot styles the drawing holds; its coordinate system's description and category
            Assert.Equal(new[] { Host.Data("units-ft.dwg"), "Feet", "USSurveyFoot", "Feet", "USSurveyFoot", "STB", "WISCRS-Dane-F",
                "Wisconsin County Coordinate System; Dane County; US Survey Foot", "USA, Wisconsin" }, rows[3]);
        }

        [Fact]
        public void PointsToSurfaceReportFillsTheTemplateWithEachPointsSurfaceElevationAndListsThoseOffIt()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "points.xlsx");
            string points = Path.Combine(folder, "points.txt");
            // P3, at easting 2000, lies past the end of the surface.
            File.WriteAllLines(points, new[] { "P1 100 0 100.5 HARD EDGE", "P2 150 -50 98.75 GRASS", "P3 2000 0 100 HARD OFF" });
            Color unset = Color.Empty;
            Dialogs.WhenShown<ReportPointsToSurfaceModalDialog>(dialog =>
            {
                // a point file that is not there: nothing written
                Dialogs.Control<RadioButton>(dialog, "rdoPointFile").Checked = true;
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                // The first OK gets a point file that does not exist; it marks the box red and
                // writes nothing before the real file is set.
                Dialogs.Control<TextBox>(dialog, "txtBxPointFile").Text = points + ".missing";
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                unset = Dialogs.Control<TextBox>(dialog, "txtBxPointFile").BackColor;
                Dialogs.Control<TextBox>(dialog, "txtBxPointFile").Text = points;
                // The line chooser is registered inside the handler, before the second OK shows
                // it; every line is selected.
                Dialogs.WhenShown<DalnoLio.ListBoxModalDialog>(lines =>
                {
                    ListBox items = Dialogs.Control<ListBox>(lines, "lstBxItems");
                    for (int i = 0; i < items.Items.Count; i++) items.SetSelected(i, true);
                    Dialogs.Control<Button>(lines, "btnOk").PerformClick();
                });
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            Run(folder, out HostConsole console, "DOTReportPointsToSurface");

            Assert.Equal(Color.Red, unset);
            Assert.False(File.Exists(Path.Combine(folder, "points.xlsx.missing")));
            // The data sheet's surface header sits at rows[7].
            string[][] rows = Rows(workbook, "PointData").Select(Trimmed).ToArray();
            Assert.Equal(new[] { "SURFACE:", "EG" }, rows[7]);
            // line, name, X, Y, Z, the surface's Z, then the template's differences (hard and soft by the code)
            Assert.Equal(new[] { "1", "P1", "100", "0", "100.5", "100", "0.5", "", "0.5", "HARD", "0.5", "", "HARD EDGE", "", "3", "P3", "HARD OFF" }, rows[13]);
            // P2 lies 50 ft left, where the surface is 100 - 1 = 99: 98.75 - 99 = -0.25.
            Assert.Equal(new[] { "2", "P2", "150", "-50", "98.75", "99", "-0.25", "", "-0.25", "GRASS", "", "-0.25", "GRASS" }, rows[14].Take(13).ToArray());
            // The Results sheet counts the points off the surface: P3 alone.
            Assert.Equal(new[] { "POINTS NOT ON THE SURFACE:", "1" }, Rows(workbook, "Results").Select(Trimmed).ToArray()[25]);
        }

        [Fact]
        public void PointsToSurfaceReportReadsACommaPointFileWhoseDescriptionsHoldSpacesAndPassesOverAShortLine()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "points.xlsx");
            string points = Path.Combine(folder, "points.csv");
            // One description holds spaces, and the END line has too few fields.
            File.WriteAllLines(points, new[] { "P1,100,0,100.5,TOP OF CURB LT", "END", "P2,150,-50,98.75,GRASS" });
            Dialogs.WhenShown<ReportPointsToSurfaceModalDialog>(dialog =>
            {
                Dialogs.Control<RadioButton>(dialog, "rdoPointFile").Checked = true;
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                Dialogs.Control<TextBox>(dialog, "txtBxPointFile").Text = points;
                Dialogs.WhenShown<DalnoLio.ListBoxModalDialog>(lines =>
                {
                    ListBox items = Dialogs.Control<ListBox>(lines, "lstBxItems");
                    for (int i = 0; i < items.Items.Count; i++) items.SetSelected(i, true);
                    Dialogs.Control<Button>(lines, "btnOk").PerformClick();
                });
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            Run(folder, out HostConsole console, "DOTReportPointsToSurface");

            string[][] rows = Rows(workbook, "PointData").Select(Trimmed).ToArray();
            Assert.Equal(new[] { "1", "P1", "100", "0", "100.5", "100" }, rows[13].Take(6).ToArray());
            // The whole description, spaces and all, lands in the thirteenth cell.
            Assert.Equal("TOP OF CURB LT", rows[13][12]);
            Assert.Equal(new[] { "3", "P2", "150", "-50", "98.75", "99" }, rows[14].Take(6).ToArray());
        }

        [Fact]
        public void SurfaceAreasReportGivesThePlanAndSlopedAreaOfEachSurfaceChosen()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "areas.xlsx");
            AnswerListReport<Report3DSurfAreasModalDialog>("lstBxSurfs", "EG", workbook);
            Run(folder, out HostConsole console, "DOTReport3DSurfaceAreas");

            string[][] rows = Rows(workbook, "SurfaceAreas").Select(Trimmed).ToArray();
            // 1000 x 200 in plan; each half of the crown rises 2 ft over 100 ft
            Assert.Equal(new[] { "EG", "200000", Math.Round(2000 * Math.Sqrt(10004), 2).ToString(), "4.591", (2000 * Math.Sqrt(10004) / 43560).ToString("F3") }, rows[5]);
            // Six rows: the one surface chosen.
            Assert.Equal(6, rows.Length);
        }

        // the alignment descriptions of the alignment chosen
        private static string[][] DescribeAlignment(string name)
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "describe.xlsx");
            AnswerListReport<ReportAlignDescModalDialog>("lstBxAligns", name, workbook);
            Run(folder, out HostConsole console, "DOTReportAlignmentDescriptions");
            return Rows(workbook, "AlignmentReport").Select(Trimmed).ToArray();
        }

        [Fact]
        public void AlignmentDescriptionsGiveEachLineItsBearingAndEachCurveItsRadiusDeltaAndChord()
        {
            string[][] rows = DescribeAlignment("RAMP");
            Assert.Equal(new[] { "RAMP:" }, rows[4]);
            Assert.Equal(new[] { "", "STA", "0+00.00", "N", "800", "E", "0" }, rows[5]);
            Assert.Equal(new[] { "", "LINE", "DISTANCE", "100.00'", "BEARING", "N90° 00' 00\"E" }, rows[6]);
            Assert.Equal(new[] { "", "STA", "1+00.00", "N", "800", "E", "100" }, rows[7]);
            // a quarter circle to the left: 157.08 ft along, 141.42 ft across, heading northeast
            Assert.Equal(new[] { "", "CURVE", "RADIUS", "100.00'", "LENGTH", "157.08'", "DELTA", "90° 00' 00\" LT", "CHORD", "141.42'", "CHORD BEARING", "N45° 00' 00\"E" }, rows[8]);
            // 2+57.08 is 1+00 plus the arc's 157.08; turning left from east to north around a
            // center at N900 E100, the curve ends at N900 E200.
            Assert.Equal(new[] { "", "STA", "2+57.08", "N", "900", "E", "200" }, rows[9]);
            Assert.Equal(new[] { "", "LINE", "DISTANCE", "100.00'", "BEARING", "N00° 00' 00\"E" }, rows[10]);
            Assert.Equal(new[] { "", "STA", "3+57.08", "N", "1000", "E", "200" }, rows[11]);
        }

        [Fact]
        public void AlignmentDescriptionsCarryRoundedSecondsIntoMinutesAndDegrees()
        {
            // the delta comes a hair short of 60 degrees, the line's bearing 0.34" short of N30°E
            string[][] rows = DescribeAlignment("TURN");
            // Chord 2 × 100 × sin 30° = 100 and arc 100 × π/3 = 104.72; rounding carries the
            // seconds up into a whole 60° instead of showing 60 seconds.
            Assert.Equal(new[] { "", "CURVE", "RADIUS", "100.00'", "LENGTH", "104.72'", "DELTA", "60° 00' 00\" LT", "CHORD", "100.00'", "CHORD BEARING", "N60° 00' 00\"E" }, rows[6]);
            // The bearing rounds up the same way to a whole N30°E.
            Assert.Equal(new[] { "", "LINE", "DISTANCE", "418.00'", "BEARING", "N30° 00' 00\"E" }, rows[8]);
        }

        [Fact]
        public void CulvertQuantitiesGiveEachCulvertItsStationLengthAndInvertsWithTheTotals()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "culverts.xlsx");
            Color unset = Color.Empty;
            Dialogs.WhenShown<ReportPipeNetworkQTOModalDialog>(dialog =>
            {
                // the deployment's pay item file is offered; one that is not there stops the report
                Assert.EndsWith("PayItems.csv", Dialogs.Control<TextBox>(dialog, "txtBxPayItemFile").Text);
                string payItems = Dialogs.Control<TextBox>(dialog, "txtBxPayItemFile").Text;
                Dialogs.Control<ListBox>(dialog, "lstBxNetworks").SelectedItem = "Culverts";
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                // The path with .missing added does not exist, so OK marks it red and stops;
                // putting the offered path back lets the second OK run.
                Dialogs.Control<TextBox>(dialog, "txtBxPayItemFile").Text = payItems + ".missing";
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                unset = Dialogs.Control<TextBox>(dialog, "txtBxPayItemFile").BackColor;
                Dialogs.Control<TextBox>(dialog, "txtBxPayItemFile").Text = payItems;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            // Runs on qto.dwg, which holds the Culverts and Storm networks.
            RunOn("qto.dwg", folder, out HostConsole console, "DOTReportCulvertAndStormQTO");

            Assert.Equal(Color.Red, unset);
            string[][] rows = Rows(workbook, "Culverts").Select(Trimmed).ToArray();
            // The first row titles the culvert summary, followed by the pay item code and its
            // description.
            Assert.Equal(new[] { "CULVERT PIPE SUMMARY" }, rows[0]);
            Assert.Equal(new[] { "", "", "601.0415" }, rows[1].Take(3).ToArray());
            Assert.Equal(new[] { "", "", "STORM SEWER PIPE REINFORCED CONCRETE CLASS III 15-INCH" }, rows[2].Take(3).ToArray());
            // across the alignment at 2+00, 60 ft; inverts at the pipe's ends, the higher first
            Assert.Equal(new[] { "2+00.00", "CL", "60", "", "", "", "94.38", "93.38" }, rows[4]);
            Assert.Equal(new[] { "", "TOTALS", "60" }, rows[5].Take(3).ToArray());
        }

        [Fact]
        public void EarthworkDetailGivesTheCutAndFillAtEachSampleLineAndTheVolumesBetween()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "earthwork.xlsx");
            Run(folder, out HostConsole console, "DOTReportEarthworkDetail");
            // The earthwork dialog is modeless, so Run returns with it still open and the test
            // drives it from the open forms.
            ReportEarthworkDetailModelessDialog dialog = Application.OpenForms.OfType<ReportEarthworkDetailModelessDialog>().Single();
            bool[] red;
            try
            {
                // IsRunning is true while the dialog is open and false after Close, as checked
                // once it closes.
                Assert.True(ReportEarthworkDetailModelessDialog.IsRunning);
                // The sample line group of CL is selected as the dialog opens.
                Assert.Equal("SLG (CL)", Dialogs.Control<ComboBox>(dialog, "cmbBxSLG").SelectedItem);
                // the same surface twice: nothing written
                Dialogs.Control<ComboBox>(dialog, "cmbBxEG").SelectedItem = "EG";
                Dialogs.Control<ComboBox>(dialog, "cmbBxFG").SelectedItem = "EG";
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                // Records which controls OK marked red while both surfaces were EG.
                red = new[] { "cmbBxEG", "cmbBxFG", "FilePath" }.Select(n => Dialogs.Control<Control>(dialog, n).BackColor == Color.Red).ToArray();
                Assert.False(File.Exists(workbook));

                Dialogs.Control<ComboBox>(dialog, "cmbBxFG").SelectedItem = "FG";
                // With FG chosen the same dialog writes the workbook on OK.
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
            }
            finally
            {
                dialog.Close();
            }
            Assert.False(ReportEarthworkDetailModelessDialog.IsRunning);

            // Only the FG box turns red for repeating EG; FilePath holds a path and stays
            // unmarked.
            Assert.Equal(new[] { false, true, false }, red);
            string[][] rows = Rows(workbook, "Earthwork").Select(Trimmed).ToArray();
            Assert.Equal(new[] { "ALIGNMENT:", "CL" }, rows[5]);
            // the crown (100 at the centerline, 99 at 50 ft out) crosses FG (99.6) 20 ft each side: 8 SF of cut, 18 SF of fill
            Assert.Equal(new[] { "1+00.00", "100", "8", "18", "0", "0", "0", "0" }, rows[10]);
            // Average end area over 100 ft: 8 × 100 / 27 = 29.63 CY cut and 18 × 100 / 27 = 66.67
            // CY fill; the last two columns carry the running totals.
            Assert.Equal(new[] { "2+00.00", "200", "8", "18", "29.63", "66.67", "29.63", "66.67" }, rows[11]);
            // The running fill adds the rounded volumes: 66.67 + 66.67 = 133.34.
            Assert.Equal(new[] { "3+00.00", "300", "8", "18", "29.63", "66.67", "59.26", "133.34" }, rows[12]);
        }

        [Fact]
        public void EarthworkDetailWritesNothingWhenAnotherDrawingIsActive()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "earthwork.xlsx");
            string output = Run(folder, out HostConsole console, "DOTReportEarthworkDetail");
            ReportEarthworkDetailModelessDialog dialog = Application.OpenForms.OfType<ReportEarthworkDetailModelessDialog>().Single();
            StringWriter switched = new StringWriter();
            try
            {
                Dialogs.Control<ComboBox>(dialog, "cmbBxEG").SelectedItem = "EG";
                Dialogs.Control<ComboBox>(dialog, "cmbBxFG").SelectedItem = "FG";
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                // the user switches to another drawing with the dialog open
                console = new HostConsole(switched);
                console.Open(Host.Data("qto.dwg"));
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
            }
            finally
            {
                dialog.Close();
            }

            // The drawing is checked when OK is clicked, so the message is in the new console's
            // output.
            Assert.Contains("The dialog was opened on another drawing", switched.ToString());
            Assert.False(File.Exists(workbook));
        }

        [Fact]
        public void StormSewerStructuresTakeTheAdjustmentRingOffTheirDepth()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "structures.xlsx");
            AnswerListReport<ReportPipeNetworkQTOModalDialog>("lstBxNetworks", "Storm", workbook, dialog =>
            {
                Dialogs.Control<RadioButton>(dialog, "rdoStructures").Checked = true;
                // A ring height of 6 inches, 0.5 ft.
                Dialogs.Control<NumericUpDown>(dialog, "numRingHeight").Value = 6;
            });
            RunOn("qto.dwg", folder, out HostConsole console, "DOTReportCulvertAndStormQTO");

            string[][] rows = Rows(workbook, "Structures").Select(Trimmed).ToArray();
            // rim less sump less the 6 inch ring; 20 ft right of CL
            Assert.Equal(new[] { "MH-1", "4+00.00", "20.00' RT", "CL", "1", "100", "92", "7.5" }, rows[4]);
            Assert.Equal(new[] { "MH-2", "5+00.00", "20.00' RT", "CL", "1", "101", "93", "7.5" }, rows[5]);
            // A note on the last row names the ring height taken off.
            Assert.EndsWith("6-INCH ADJUSTMENT RING HEIGHT", rows.Last().Last());
        }

        [Fact]
        public void StormSewerStructuresOfTheSameNameInTwoNetworksEachGetTheirOwnRow()
        {
            string folder = Host.TempFolder();
            string workbook = Path.Combine(folder, "structures.xlsx");
            // a manhole MH-1 in network Culverts too, at 6+00
            string drawing = Path.Combine(folder, "qto.dwg");
            // A second MH-1, in the Culverts network, is written just before structure 31 in the
            // drawing text.
            File.WriteAllText(drawing, File.ReadAllText(Host.Data("qto.dwg")).Replace("  <Structure Handle=\"31\"",
                "  <Structure Handle=\"32\" Owner=\"6\" Name=\"MH-1\" NetworkId=\"200\" PartFamilyId=\"104\" PartSizeName=\"48 inch Manhole\" PartType=\"Circular\" Description=\"MANHOLES 4C-48\" Position=\"600,-20,105\" RimElevation=\"105\" SumpElevation=\"96\" RefAlignmentId=\"20\" />\n  <Structure Handle=\"31\""));
            Dialogs.WhenShown<ReportPipeNetworkQTOModalDialog>(dialog =>
            {
                ListBox networks = Dialogs.Control<ListBox>(dialog, "lstBxNetworks");
                networks.SetSelected(networks.Items.IndexOf("Culverts"), true);
                networks.SetSelected(networks.Items.IndexOf("Storm"), true);
                Dialogs.Control<RadioButton>(dialog, "rdoStructures").Checked = true;
                Dialogs.Control<TextBox>(dialog, "FilePath").Text = workbook;
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                dialog.Close();
            });
            // RunOn would copy data/qto.dwg over the edited file, so the output folder variable is
            // set here around a direct run.
            Environment.SetEnvironmentVariable("EXCEL_STANDIN_OUTPUT", folder);
            try
            {
                Host.RunDalnoLio(drawing, out HostConsole console, "DOTReportCulvertAndStormQTO");
            }
            finally
            {
                Environment.SetEnvironmentVariable("EXCEL_STANDIN_OUTPUT", null);
            }

            string[][] rows = Rows(workbook, "Structures").Select(Trimmed).ToArray();
            // Sorting the stations makes the check independent of the order the rows are written
            // in.
            Assert.Equal(new[] { "4+00.00", "6+00.00" }, rows.Where(r => r.FirstOrDefault() == "MH-1").Select(r => r[1]).OrderBy(t => t));
            // MH-2 exists only in Storm, so it gets one row.
            Assert.Single(rows, r => r.FirstOrDefault() == "MH-2");
        }
    }
}
