/*
 * Lists the active drawing's sample line groups, each labelled with its alignment, and its TIN
 * surfaces, then writes the cut and fill areas between an existing surface and a design surface at
 * every sample line into a copy of an Excel template. The constructor fills the combo boxes and
 * the Groups map and remembers the drawing in Doc. btnOK_Click checks the choices and that Doc is
 * still the active drawing, then locks it and calls ReportEarthwork. ReportEarthwork reads the
 * sections in one transaction, gets the areas from CutAndFill, which uses ElevationAt, and fills
 * the worksheet named "Earthwork" through Excel interop. IsRunning is set when the form is built
 * and cleared when it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Microsoft.Office.Interop.Excel;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Form for the earthwork detail: the cut and fill areas between two surfaces at each sample line of a group, with the
    /// volumes between them, filled into a copy of the earthwork template
    /// </summary>
    internal partial class ReportEarthworkDetailModelessDialog : Form
    {
        /// <summary>
        /// Determine if the dialog is open.
        /// </summary>
        public static bool IsRunning = false;

        private string HelpKey { get; set; }

        private string TemplatePath { get; set; }

        // the drawing the sample line groups were read from
        private Document Doc { get; set; }

        // the sample line groups offered, by the name shown
        private Dictionary<string, ObjectId> Groups = new Dictionary<string, ObjectId>();

        public ReportEarthworkDetailModelessDialog(string templatePath, string helpKey)
        {
            InitializeComponent();

            TemplatePath = templatePath;
            HelpKey = helpKey;
            IsRunning = true;

            Doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = Doc.Database;
            // The groups and alignments are only read; the transaction is committed once every
            // name is collected.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in SampleLines_Support.GetSampleLineGroupIds())
                {
                    SampleLineGroup group = tr.GetObject(id, OpenMode.ForRead) as SampleLineGroup;
                    Alignment alignment = tr.GetObject(group.ParentAlignmentId, OpenMode.ForRead) as Alignment;
                    // The key is the same text shown in cmbBxSLG, so ReportEarthwork can look up
                    // the id from SelectedItem; two groups giving the same text share one
                    // dictionary entry, the later id.
                    string name = group.Name + " (" + alignment.Name + ")";
                    Groups[name] = id;
                    cmbBxSLG.Items.Add(name);
                }
                tr.Commit();
            }
            // With no groups nothing is selected, and btnOK_Click then shows an alert instead of
            // reporting.
            if (cmbBxSLG.Items.Count > 0) cmbBxSLG.SelectedIndex = 0;

            // Both combo boxes get the same sorted names and neither is preselected, so the user
            // must pick both surfaces.
            List<string> surfNms = TinSurfaces_Support.GetSurfaceNames();
            surfNms.Sort();
            cmbBxEG.Items.AddRange(surfNms.ToArray());
            cmbBxFG.Items.AddRange(surfNms.ToArray());

            this.saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        #region EventHandlers
        private void SaveAsButton_Click(object sender, EventArgs e)
        {
            // Clears the red mark that a failed btnOK_Click may have left on the path box.
            this.FilePath.BackColor = SystemColors.Window;

            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.FilePath.Text = this.saveFileDialog1.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Check for required values to create the report.
            bool missingVals = false;

            // All three checks run before returning, so every missing value is marked red at once.
            if (FilePath.Text == "")
            {
                this.FilePath.BackColor = System.Drawing.Color.Red;
                missingVals = true;
            }
            if (cmbBxEG.SelectedItem == null)
            {
                this.cmbBxEG.BackColor = System.Drawing.Color.Red;
                missingVals = true;
            }
            // SelectedItem is compared by reference; both lists hold the same string instances
            // from surfNms, so choosing one name in both boxes matches.
            if (cmbBxFG.SelectedItem == null || cmbBxFG.SelectedItem == cmbBxEG.SelectedItem)
            {
                this.cmbBxFG.BackColor = System.Drawing.Color.Red;
                missingVals = true;
            }

            if (missingVals) { return; }

            if (cmbBxSLG.SelectedItem == null)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No sample line group in the drawing");
                return;
            }

            // The ids in Groups belong to Doc's database, so the report is refused while another
            // drawing is active.
            if (Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument != Doc)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("The dialog was opened on another drawing");
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            // A modeless form works outside a command, so the document must be locked before its
            // database is read.
            using (doc.LockDocument())
            {
                ReportEarthwork(doc.Database);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://kb.example/Content/Default.htm");
        }

        private void BtnClick_Close(object sender, EventArgs e)
        {
            IsRunning = false;
            Close();
        }

        /// <summary>
        /// Runs on FormClosing, so the flag is also cleared when the window is closed with its X
        /// button.
        /// </summary>
        private void BtnClick_X(object sender, FormClosingEventArgs e)
        {
            IsRunning = false;
        }

        /// <summary>
        /// Removes the red mark set by btnOK_Click from whichever control raised the event.
        /// </summary>
        private void SelChanged_Reset(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = SystemColors.Window;
        }
        #endregion

        // the section's elevation at the offset, read linearly between its points
        private static double ElevationAt(List<Autodesk.AutoCAD.Geometry.Point3d> points, double offset)
        {
            // Points must be sorted by X (offset). The first segment whose end reaches the offset
            // is interpolated, e.g. (0,10),(10,20) at offset 4 gives t = 0.4 and 14; an offset
            // past the last point returns the last Y.
            for (int i = 1; i < points.Count; i++)
            {
                if (offset <= points[i].X)
                {
                    double t = (offset - points[i - 1].X) / (points[i].X - points[i - 1].X);
                    return points[i - 1].Y + t * (points[i].Y - points[i - 1].Y);
                }
            }
            return points[points.Count - 1].Y;
        }

        // the cut (existing above design) and fill (design above existing) areas across the offsets both sections hold
        private static double[] CutAndFill(List<Autodesk.AutoCAD.Geometry.Point3d> existing, List<Autodesk.AutoCAD.Geometry.Point3d> design)
        {
            double cut = 0, fill = 0;
            // Either section with fewer than two points gives zero cut and zero fill.
            if (existing.Count < 2 || design.Count < 2) return new[] { cut, fill };
            // Only the offset range covered by both sections is measured.
            double left = Math.Max(existing[0].X, design[0].X);
            double right = Math.Min(existing[existing.Count - 1].X, design[design.Count - 1].X);
            // Every vertex of either section inside the range, plus both ends, deduplicated and
            // sorted, so both sections are straight between neighbouring offsets and each strip is
            // an exact trapezoid.
            List<double> offsets = existing.Concat(design).Select(p => p.X).Where(o => o > left && o < right)
                .Concat(new[] { left, right }).Distinct().OrderBy(o => o).ToList();
            for (int i = 1; i < offsets.Count; i++)
            {
                double a = offsets[i - 1], b = offsets[i];
                // d is design minus existing: positive means fill, negative means cut.
                double d1 = ElevationAt(design, a) - ElevationAt(existing, a);
                double d2 = ElevationAt(design, b) - ElevationAt(existing, b);
                // A sign change means the sections cross inside the strip. E.g. a=0, b=4, d1=2,
                // d2=-2 gives x=2, fill 2 and cut 2.
                if (d1 * d2 < 0)
                {
                    // the sections cross: each side of the crossing by itself
                    double x = a + (b - a) * d1 / (d1 - d2);
                    if (d1 > 0) { fill += d1 * (x - a) / 2; cut -= d2 * (b - x) / 2; }
                    else { cut -= d1 * (x - a) / 2; fill += d2 * (b - x) / 2; }
                }
                else if (d1 + d2 > 0)
                {
                    // Reached when neither end is negative or their sum is positive, e.g. d1=1,
                    // d2=3 over a width of 2 adds 4 to fill.
                    fill += (d1 + d2) / 2 * (b - a);
                }
                else
                {
                    // Subtracting the negative mean keeps cut positive.
                    cut -= (d1 + d2) / 2 * (b - a);
                }
            }
            return new[] { cut, fill };
        }

        // each sample line of the group by station with its cut and fill areas, into a copy of the template; the template's
        // formulas give the volumes (average end area) and their running totals
        private void ReportEarthwork(Database db)
        {
            string existingName = (string)cmbBxEG.SelectedItem;
            string designName = (string)cmbBxFG.SelectedItem;
            string alignmentName;
            List<object[]> rows = new List<object[]>();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                SampleLineGroup group = tr.GetObject(Groups[(string)cmbBxSLG.SelectedItem], OpenMode.ForRead) as SampleLineGroup;
                Alignment alignment = tr.GetObject(group.ParentAlignmentId, OpenMode.ForRead) as Alignment;
                alignmentName = alignment.Name;
                ObjectId existingId = TinSurfaces_Support.GetSurfaceIdByName(existingName);
                ObjectId designId = TinSurfaces_Support.GetSurfaceIdByName(designName);

                List<SampleLine> lines = new List<SampleLine>();
                // Sample lines are sorted by station, so rows follow the alignment and not the
                // group's stored order.
                foreach (ObjectId id in group.GetSampleLineIds())
                {
                    lines.Add(tr.GetObject(id, OpenMode.ForRead) as SampleLine);
                }
                foreach (SampleLine line in lines.OrderBy(l => l.Station))
                {
                    Section existing = tr.GetObject(line.GetSectionId(existingId), OpenMode.ForRead) as Section;
                    Section design = tr.GetObject(line.GetSectionId(designId), OpenMode.ForRead) as Section;
                    // Section point locations hold offset as X and elevation as Y; they are sorted
                    // by offset because ElevationAt and CutAndFill need ascending offsets.
                    double[] areas = CutAndFill(existing.SectionPoints.Select(p => p.Location).OrderBy(p => p.X).ToList(),
                        design.SectionPoints.Select(p => p.Location).OrderBy(p => p.X).ToList());
                    // The row fills columns A to D: station text with equations, raw station, cut
                    // area and fill area, both rounded to two decimals.
                    rows.Add(new object[] { alignment.GetStationStringWithEquations(line.Station), line.Station, Math.Round(areas[0], 2), Math.Round(areas[1], 2) });
                }
                tr.Commit();
            }

            // The template is copied over the chosen path, replacing any existing file, and only
            // the copy is edited.
            File.Copy(TemplatePath, FilePath.Text, true);

            Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
            // Excel runs hidden and silent while it is being filled.
            excel.DisplayAlerts = false;
            excel.Visible = false;

            Workbook wb = excel.Workbooks.Open(FilePath.Text);
            Worksheet ws = wb.Sheets["Earthwork"];
            ws.Cells[3, 1] = "CREATED BY:  " + Environment.UserName;
            ws.Cells[4, 1] = "CREATED ON:  " + DateTime.Today.ToString("d");
            ws.Cells[6, 2] = alignmentName;
            ws.Cells[7, 2] = existingName;
            ws.Cells[8, 2] = designName;

            // Data starts at row 11, one sample line per row.
            int row = 11;
            foreach (object[] values in rows)
            {
                for (int c = 0; c < values.Length; c++)
                {
                    ws.Cells[row, c + 1] = values[c];
                }
                row++;
            }
            // row is now the last data row. Formulas in E12:H12 are copied down only if that row
            // is past 12, e.g. five lines fill rows 11 to 15 and copy E12:H12 through H15; with
            // two lines the template's row 12 is used as it stands.
            row--;
            if (row > 12)
            {
                Range start = ws.Range["E12", "H12"];
                start.AutoFill(ws.Range["E12", "H" + row.ToString()], XlAutoFillType.xlFillDefault);
                if (Marshal.IsComObject(start)) Marshal.ReleaseComObject(start);
            }

            wb.Save();

            if (Marshal.IsComObject(ws)) Marshal.ReleaseComObject(ws);
            if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);
            // The saved workbook is left open in a visible Excel with alerts restored, and only
            // this program's COM references are released.
            excel.Visible = true;
            excel.DisplayAlerts = true;
            if (Marshal.IsComObject(excel)) Marshal.ReleaseComObject(excel);
        }
    }
}
