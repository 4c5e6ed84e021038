/*
 * Modeless form that checks intersection sight distance along an alignment over a TIN surface. The
 * user picks an alignment, a surface, an eye point, a station range and increment, an object
 * offset and an eye height, while the object height is fixed when the form is created. OK builds
 * the eye point from the surface elevation plus the eye height. At each station it places the
 * object at the offset, raised by the object height, and tests whether the terrain meets the
 * straight line between the two before it reaches the object. Results are counted and shown in a
 * label, optionally drawn as lines on a green or red layer, and optionally written to a text file
 * one station per line. The static IsRunning flag is set by the constructor and cleared when the
 * form closes.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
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
    /// Form for checking intersection sight distance: from an eye point to an object at each station along an alignment, over the terrain
    /// </summary>
    internal partial class ISDModelessDialog : Form
    {
        /// <summary>
        /// Determine if the dialog is open.
        /// </summary>
        public static bool IsRunning = false;

        /// <summary>
        /// Key passed to the help lookup by the Help button.
        /// </summary>
        private string HelpKey { get; set; }

        /// <summary>
        /// Object height
        /// </summary>
        private double ObjHt { get; set; }

        /// <summary>
        /// Null when no alignment is selected, which OK rules out through the SelectedIndex check
        /// before the name is used.
        /// </summary>
        private string AliNm => (string)cmbBxAli.SelectedItem;

        private string SurfNm => (string)cmbBxSurf.SelectedItem;

        /// <summary>
        /// The object height comes from the caller and has no field on the form.
        /// </summary>
        public ISDModelessDialog(string helpKey, double objHeight)
        {
            InitializeComponent();

            HelpKey = helpKey;
            ObjHt = objHeight;
            IsRunning = true;
            lblResult.Text = "";
            // The save path and its button stay disabled until the report box is checked, through
            // CkChange_Report.
            txtBxSave.Enabled = false;
            btnSaveAs.Enabled = false;

            // Only centerline alignments are offered, in sorted order.
            List<string> aliNms = Alignments_Support.GetAlignmentNames(AlignmentType.Centerline);
            aliNms.Sort();
            cmbBxAli.Items.AddRange(aliNms.ToArray());

            List<string> surfNms = TinSurfaces_Support.GetSurfaceNames();
            surfNms.Sort();
            cmbBxSurf.Items.AddRange(surfNms.ToArray());

            // The first alignment and surface are preselected when any exist, so OK can run
            // without a choice being made.
            if (aliNms.Count > 0)
            {
                cmbBxAli.SelectedIndex = 0;
            }
            if (surfNms.Count > 0)
            {
                cmbBxSurf.SelectedIndex = 0;
            }
            // The save dialog starts in the drawing's current directory.
            saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        /// <summary>
        /// Procedures for the OK button: checks the entries, then the sight line to each station
        /// </summary>
        private void BtnClick_OK(object sender, EventArgs e)
        {
            lblResult.Text = "";
            // Nothing is done unless an alignment and a surface are chosen and at least one
            // output, lines or report, is asked for.
            if (cmbBxAli.SelectedIndex == -1 || cmbBxSurf.SelectedIndex == -1 || (!chkBxLines.Checked && !chkBxReport.Checked))
            {
                return;
            }

            bool hasError = false;
            // The eye point must be exactly "X,Y" in invariant culture, such as "1000.5,2000.25".
            // Any other text marks the box red.
            string[] eyeXY = txtBxEye.Text.Split(',');
            double eyeX = double.NaN;
            double eyeY = double.NaN;
            if (eyeXY.Length != 2 || !double.TryParse(eyeXY[0], NumberStyles.Float, CultureInfo.InvariantCulture, out eyeX) || !double.TryParse(eyeXY[1], NumberStyles.Float, CultureInfo.InvariantCulture, out eyeY))
            {
                txtBxEye.BackColor = Color.Red;
                hasError = true;
            }

            ObjectId alignId = Alignments_Support.GetAlignmentIdByName(AliNm);
            // A station that cannot be read comes back as NaN, which counts as an error below.
            double sta1 = Alignments_Support.GetRawStation(alignId, txtBxSta1);
            double sta2 = Alignments_Support.GetRawStation(alignId, txtBxSta2);
            // Errors are gathered before returning, so every bad entry is marked in one pass.
            hasError |= double.IsNaN(sta1) || double.IsNaN(sta2);

            if (chkBxReport.Checked && txtBxSave.Text.Length == 0)
            {
                txtBxSave.BackColor = Color.Red;
                hasError = true;
            }

            if (hasError)
            {
                return;
            }

            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            double eyeHt = Decimal.ToDouble(upDnEyeHt.Value);
            double objOs = Decimal.ToDouble(upDnOs.Value);

            // Layer names for clear and obstructed lines. The layers are created only when lines
            // will be drawn.
            string clearLyr = "SIGHT_ISD_SightDistMet";
            string obstLyr = "SIGHT_ISD_SightObstructed";
            if (chkBxLines.Checked)
            {
                Acad.Layers_Support.CreateLayer(clearLyr, Autodesk.AutoCAD.Colors.Color.FromRgb(0, 255, 0), LineWeight.LineWeight025, null, clearLyr, true);
                Acad.Layers_Support.CreateLayer(obstLyr, Autodesk.AutoCAD.Colors.Color.FromRgb(255, 0, 0), LineWeight.LineWeight025, null, obstLyr, true);
            }

            // Header lines come first, then the column heads and one Station,Distance,Result line
            // per station.
            List<string> isdReport = new List<string>();
            isdReport.Add("Date: " + DateTime.Now.ToString("MM/dd/yy H:mm:ss"));
            isdReport.Add("Alignment: " + AliNm);
            isdReport.Add("Eye Point: " + txtBxEye.Text);
            isdReport.Add("Eye Height: " + eyeHt + " FT");
            isdReport.Add("Object Height: " + ObjHt + " FT");
            isdReport.Add("Object offset: " + objOs + "FT");
            isdReport.Add("Terrain Surface: " + SurfNm);
            isdReport.Add("Station,Sight Distance,Sight Line");

            int clear = 0;
            int count = 0;
            using (doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    TinSurface tinSurface = tr.GetObject(TinSurfaces_Support.GetSurfaceIdByName(SurfNm), OpenMode.ForRead) as TinSurface;
                    Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;

                    // An eye point off the surface makes FindElevationAtXY throw. The whole run
                    // then stops with a message and no report is written.
                    Point3d eye3dPt;
                    try
                    {
                        eye3dPt = new Point3d(eyeX, eyeY, tinSurface.FindElevationAtXY(eyeX, eyeY) + eyeHt);
                    }
                    catch
                    {
                        lblResult.Text = "Eye point outside of surface.";
                        return;
                    }

                    // Stations run from sta1 to sta2 at the increment set on the form.
                    foreach (double staItem in Alignments_Support.GetRawStationSet(alignId, sta1, sta2, Decimal.ToDouble(upDnInc.Value)))
                    {
                        string staStr = alignment.GetStationStringWithEquations(staItem);
                        double objX = double.NaN;
                        double objY = double.NaN;
                        // PointLocation fills in the plan X and Y at the station, moved sideways
                        // by the object offset.
                        alignment.PointLocation(staItem, objOs, ref objX, ref objY);

                        Point3d obj3dPt;
                        // An object off the surface gets a report line with an empty distance, and
                        // it is left out of both counts.
                        try
                        {
                            obj3dPt = new Point3d(objX, objY, tinSurface.FindElevationAtXY(objX, objY) + ObjHt);
                        }
                        catch
                        {
                            isdReport.Add(staStr + ",,Object point outside of surface");
                            continue;
                        }

                        // the terrain in between hides the object when the sight line meets it first
                        Vector3d toObj = eye3dPt.GetVectorTo(obj3dPt);
                        // Clear is the default, because a line that never meets the surface throws
                        // below and keeps this value.
                        bool isClear = true;
                        try
                        {
                            isClear = eye3dPt.DistanceTo(tinSurface.GetIntersectionPoint(eye3dPt, toObj)) >= toObj.Length;
                        }
                        catch
                        {
                            // the line never meets the terrain
                        }

                        // Only stations with the object on the surface are counted.
                        count += 1;
                        clear += isClear ? 1 : 0;
                        // Plan distance only, rounded to whole feet. An eye at (0,0) and an object
                        // at (300,400) give 500.
                        double dist = Math.Round(new Point3d(eyeX, eyeY, 0).DistanceTo(new Point3d(objX, objY, 0)), 0);
                        isdReport.Add(staStr + "," + dist + "," + (isClear ? "Clear" : "Obstructed"));

                        if (chkBxLines.Checked)
                        {
                            // The plan direction from eye to object goes to DrawSightLine with the
                            // label. An asterisk after FT marks an obstructed line.
                            double lineAngle = new Vector3d(objX - eyeX, objY - eyeY, 0).AngleOnPlane(new Plane());
                            Alignments_Support.DrawSightLine(eye3dPt, obj3dPt, dist + (isClear ? " FT" : " FT*"), isClear ? clearLyr : obstLyr, lineAngle, 0);
                        }
                    }
                    tr.Commit();
                }
            }

            if (chkBxReport.Checked)
            {
                // The report is written only after every station is done, and it replaces any file
                // already at that path.
                File.WriteAllLines(txtBxSave.Text, isdReport);
            }
            // For example, "7 of 10 sight lines clear." Stations whose object fell off the surface
            // are not in either number.
            lblResult.Text = clear + " of " + count + " sight lines clear.";
        }

        /// <summary>
        /// Procedures for the eye point button: pick it on the screen
        /// </summary>
        private void BtnClick_Eye(object sender, EventArgs e)
        {
            // The form is hidden so the point can be picked in the drawing, and it is shown again
            // whether or not a point was picked.
            Hide();
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptPointResult ppr = ed.GetPoint(new PromptPointOptions("\nPick the eye point: "));
            if (ppr.Status == PromptStatus.OK)
            {
                // Written in invariant culture so that the parse in OK reads it back the same way.
                txtBxEye.Text = ppr.Value.X.ToString(CultureInfo.InvariantCulture) + "," + ppr.Value.Y.ToString(CultureInfo.InvariantCulture);
            }
            Show();
        }

        /// <summary>
        /// Procedures for changing alignments: its start and end stations
        /// </summary>
        private void SelChange_Ali(object sender, EventArgs e)
        {
            // On a new alignment, the station boxes are filled with its start and end stations,
            // formatted with station equations.
            ObjectId alignId = Alignments_Support.GetAlignmentIdByName(AliNm);
            List<double> staStartEnd = Alignments_Support.GetAlignStartEndRawStation(alignId);
            txtBxSta1.Text = Alignments_Support.GetStationWithEqAndPrecision(alignId, staStartEnd[0]);
            txtBxSta2.Text = Alignments_Support.GetStationWithEqAndPrecision(alignId, staStartEnd[1]);
        }

        private void CkChange_Report(object sender, EventArgs e)
        {
            // The save path and its button follow the report check box.
            txtBxSave.Enabled = chkBxReport.Checked;
            btnSaveAs.Enabled = chkBxReport.Checked;
        }

        private void BtnClick_SaveAs(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtBxSave.Text = saveFileDialog1.FileName;
            }
        }

        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://help.example/Content/Default.htm");
        }

        private void BtnClick_Close(object sender, EventArgs e)
        {
            // The flag is cleared before closing so that a new dialog can be opened afterwards.
            IsRunning = false;
            Close();
        }

        private void BtnClick_X(object sender, FormClosingEventArgs e)
        {
            // Runs as the form closes, so the flag is also cleared when the window's own close box
            // is used.
            IsRunning = false;
        }

        // reset the text color when an entry changes
        private void TxtChange_Reset(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = SystemColors.Window;
        }
    }
}
