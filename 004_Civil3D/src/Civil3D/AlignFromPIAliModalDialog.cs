/*
 * Reads an SDMS alignment file chosen in the dialog, turns its lines into line and curve entities,
 * and creates a Civil 3D centerline alignment from them. BtnClick_OK checks the entries, keeps the
 * file's non-blank lines that do not start with '#', splits them on commas, and passes them to the
 * virtual ReadGeometry; AlignFromPCPTAliModalDialog overrides it for PC/PT files. Each entity is a
 * double array of four values for a line or six for a curve. Bad numbers or short lines surface as
 * exceptions that OK turns into a message, and the alignment is built under a document lock and a
 * transaction.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Form for creating an alignment from an SDMS PI alignment file: one PI a line, "name,northing,easting[,curve radius]"
    /// </summary>
    internal partial class AlignFromPIAliModalDialog : Form
    {
        private string HelpKey { get; set; }

        public AlignFromPIAliModalDialog(string helpKey, string defaultStyle, string defaultLabelSet)
        {
            InitializeComponent();

            HelpKey = helpKey;
            // With its DialogResult set, Cancel closes the modal dialog without a handler of its
            // own.
            btnCancel.DialogResult = DialogResult.Cancel;
            lblResult.Text = "";

            List<string> styNames = Styles_Support.GetAlignmentStyleNames();
            cmbBxStyle.Items.AddRange(styNames.ToArray());
            // Uses the default style when the drawing has it, else the first style, else -1;
            // BtnClick_OK stops on -1.
            cmbBxStyle.SelectedIndex = styNames.Contains(defaultStyle) ? styNames.IndexOf(defaultStyle) : (styNames.Count > 0 ? 0 : -1);

            List<string> labNames = Styles_Support.GetAlignmentLabelSetNames();
            cmbBxLabelSet.Items.AddRange(labNames.ToArray());
            cmbBxLabelSet.SelectedIndex = labNames.Contains(defaultLabelSet) ? labNames.IndexOf(defaultLabelSet) : (labNames.Count > 0 ? 0 : -1);

            openFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        /// <summary>
        /// The alignment's lines and curves from the file's lines: the tangents between the PIs, a curve at each PI with a radius
        /// </summary>
        /// <param name="lines">the file's lines</param>
        /// <param name="entities">each line {start, end} or curve {start, end, radius, clockwise (1) or not (0)}</param>
        /// <returns>an error, or an empty string</returns>
        protected virtual string ReadGeometry(List<string[]> lines, List<double[]> entities)
        {
            List<Point3d> pis = new List<Point3d>();
            List<double> radii = new List<double>();
            foreach (string[] line in lines)
            {
                // Field 2 (easting) becomes X and field 1 (northing) becomes Y.
                pis.Add(new Point3d(Number(line[2]), Number(line[1]), 0));
                // A missing or blank radius field gives 0, so no curve is placed at that PI.
                radii.Add(line.Length > 3 && line[3].Trim().Length > 0 ? Number(line[3]) : 0);
            }
            if (pis.Count < 2)
            {
                return "The file holds fewer than two PIs.";
            }

            Point3d from = pis[0];
            // Only interior PIs can carry curves; radii on the first and last PI are ignored.
            for (int i = 1; i < pis.Count - 1; i++)
            {
                if (radii[i] <= 0)
                {
                    continue;
                }
                Vector3d dirIn = (pis[i] - pis[i - 1]).GetNormal();
                Vector3d dirOut = (pis[i + 1] - pis[i]).GetNormal();
                // The dot product is clamped because rounding can push it just past ±1, where Acos
                // gives NaN. Example: in (1,0), out (0,1) gives 0, so delta = π/2 and with radius
                // 100 the tangent is 100·tan(45°) = 100.
                double delta = Math.Acos(Math.Max(-1, Math.Min(1, dirIn.DotProduct(dirOut))));
                double tangent = radii[i] * Math.Tan(delta / 2);
                // The back tangent is measured from the previous PT, not the previous PI, so two
                // curves cannot overlap on a shared tangent.
                if (tangent > from.DistanceTo(pis[i]) || tangent > pis[i].DistanceTo(pis[i + 1]))
                {
                    return "The curve at " + lines[i][0] + " does not fit between its tangents.";
                }
                Point3d pc = pis[i] - dirIn * tangent;
                Point3d pt = pis[i] + dirOut * tangent;
                entities.Add(new double[] { from.X, from.Y, pc.X, pc.Y });
                // A negative Z cross product means a right turn, stored as 1 (clockwise).
                entities.Add(new double[] { pc.X, pc.Y, pt.X, pt.Y, radii[i], dirIn.CrossProduct(dirOut).Z < 0 ? 1 : 0 });
                from = pt;
            }
            // The last tangent runs from the last PT, or from the first PI when there were no
            // curves, to the final PI.
            entities.Add(new double[] { from.X, from.Y, pis[pis.Count - 1].X, pis[pis.Count - 1].Y });
            return "";
        }

        protected static double Number(string text)
        {
            // Throws FormatException on text that is not a number; BtnClick_OK catches it.
            return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Procedures for the OK button: checks the entries, reads the file and creates the alignment
        /// </summary>
        private void BtnClick_OK(object sender, EventArgs e)
        {
            lblResult.Text = "";
            bool hasError = false;

            if (!File.Exists(txtBxFile.Text))
            {
                // Red marks the bad entry; TxtChange_Reset clears it when the text changes.
                txtBxFile.BackColor = Color.Red;
                hasError = true;
            }

            string aliNm = txtBxName.Text.Trim();
            // The name must be non-empty and not already used by any alignment, data references
            // included; the check is case-sensitive.
            if (aliNm.Length == 0 || Alignments_Support.GetAlignmentNames(false).Contains(aliNm))
            {
                txtBxName.BackColor = Color.Red;
                hasError = true;
            }

            // "12+34.56" is read as 1234.56 once the '+' is removed.
            if (!double.TryParse(txtBxSta.Text.Replace("+", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out double staStart))
            {
                txtBxSta.BackColor = Color.Red;
                hasError = true;
            }

            // All three entries are checked first so that every bad box turns red before
            // returning.
            if (hasError || cmbBxStyle.SelectedIndex == -1 || cmbBxLabelSet.SelectedIndex == -1)
            {
                return;
            }

            // the points: lines of comma separated values, '#' lines are comments
            List<string[]> lines = new List<string[]>();
            foreach (string line in File.ReadAllLines(txtBxFile.Text))
            {
                if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
                {
                    lines.Add(line.Split(','));
                }
            }

            List<double[]> entities = new List<double[]>();
            string error;
            try
            {
                // A line with fewer fields throws IndexOutOfRangeException when a field is
                // indexed.
                error = ReadGeometry(lines, entities);
            }
            catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
            {
                error = "The file has a line that is no point.";
            }
            if (error.Length > 0)
            {
                lblResult.Text = error;
                return;
            }

            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                {
                    // A layer for the new alignment is created from the drawing's alignment layer
                    // setting and the alignment name.
                    ObjectId layerId = Acad.Layers_Support.CreateDefaultObjectLayer(Autodesk.Civil.Settings.SettingsObjectLayerType.Alignment, aliNm);
                    ObjectId aliId = Alignment.Create(civDoc, aliNm, ObjectId.Null, layerId,
                        civDoc.Styles.AlignmentStyles[(string)cmbBxStyle.SelectedItem], civDoc.Styles.LabelSetStyles.AlignmentLabelSetStyles[(string)cmbBxLabelSet.SelectedItem], AlignmentType.Centerline);
                    Alignment alignment = tr.GetObject(aliId, OpenMode.ForWrite) as Alignment;
                    foreach (double[] ent in entities)
                    {
                        // Four values mean a fixed line; six mean a fixed curve whose last value 1
                        // makes it clockwise.
                        if (ent.Length == 4)
                        {
                            alignment.Entities.AddFixedLine(new Point3d(ent[0], ent[1], 0), new Point3d(ent[2], ent[3], 0));
                        }
                        else
                        {
                            alignment.Entities.AddFixedCurve(new Point3d(ent[0], ent[1], 0), new Point3d(ent[2], ent[3], 0), ent[4], ent[5] == 1);
                        }
                    }
                    // The start station is applied after the entities exist, so it is attached to
                    // the alignment's start.
                    alignment.ReferencePointStation = staStart;
                    tr.Commit();
                }
            }

            doc.Editor.WriteMessage("\nAlignment " + aliNm + " created from " + Path.GetFileName(txtBxFile.Text) + ".");
            // Setting DialogResult closes the modal dialog only after a successful creation.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Procedures for the browse button
        /// </summary>
        private void BtnClick_Browse(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtBxFile.Text = openFileDialog1.FileName;
                // The file name fills the name box only when it is still empty.
                if (txtBxName.Text.Length == 0)
                {
                    txtBxName.Text = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);
                }
            }
        }

        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://help.example/Content/Default.htm");
        }

        // reset the text color when an entry changes
        private void TxtChange_Reset(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = SystemColors.Window;
        }
    }
}
