/*
 * Runs a stopping sight distance check along a profile shown in a profile view, from a modeless
 * form. The constructor captures the profile view, its alignment and the eye height, and fills the
 * profile list. The OK handler validates the entries, then walks the stations between the two
 * station boxes, measuring how far ahead an object of the chosen height stays visible from an eye
 * above the profile. Each result can become a sight line in the drawing, a comma-separated report
 * row and a point of a new profile. The static IsRunning flag is set on construction and cleared
 * by both close handlers.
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
using System.Linq;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Form for checking stopping sight distance along a profile shown in a profile view: the eye and the object above the profile
    /// </summary>
    internal partial class ProfileSSDModelessDialog : Form
    {
        /// <summary>
        /// Determine if the dialog is open.
        /// </summary>
        public static bool IsRunning = false;

        private string HelpKey { get; set; }

        /// <summary>
        /// Eye height
        /// </summary>
        private double EyeHt { get; set; }

        private ObjectId ProfileViewId { get; set; }

        private ObjectId AlignId { get; set; }

        /// <summary>
        /// Null when nothing is selected; OK returns early on SelectedIndex -1 before this is read.
        /// </summary>
        private string ProfNm => (string)cmbBxProf.SelectedItem;

        public ProfileSSDModelessDialog(ObjectId profileViewId, string helpKey, double eyeHeight)
        {
            InitializeComponent();

            HelpKey = helpKey;
            EyeHt = eyeHeight;
            ProfileViewId = profileViewId;
            IsRunning = true;
            lblResult.Text = "";
            txtBxSave.Enabled = false;
            btnSaveAs.Enabled = false;
            txtBxProf.Enabled = false;
            cmbBxObjHt.SelectedIndex = 0;

            // The alignment id is read once here and used for the dialog's whole life, so profile
            // lookups and stations all refer to this alignment.
            using (Transaction tr = profileViewId.Database.TransactionManager.StartTransaction())
            {
                AlignId = (tr.GetObject(profileViewId, OpenMode.ForRead) as ProfileView).AlignmentId;
                tr.Commit();
            }

            List<string> profNms = Profiles_Support.GetProfileNamesByProfileViewId(profileViewId);
            cmbBxProf.Items.AddRange(profNms.ToArray());
            if (profNms.Count > 0)
            {
                cmbBxProf.SelectedIndex = 0;
            }
            saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        /// <summary>
        /// Procedures for the OK button: checks the entries, then the sight distance at each station
        /// </summary>
        private void BtnClick_OK(object sender, EventArgs e)
        {
            lblResult.Text = "";
            // Returns quietly, without a message, when no profile is selected or none of the three
            // outputs is checked.
            if (cmbBxProf.SelectedIndex == -1 || (!chkBxLines.Checked && !chkBxReport.Checked && !chkBxProfile.Checked))
            {
                return;
            }

            // Because the form is modeless, the user can switch drawings while it is open; the
            // object ids held here belong to the profile view's database only.
            if (Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument?.Database != ProfileViewId.Database)
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("The dialog was opened on another drawing");
                return;
            }

            bool hasError = false;
            double sta1 = Alignments_Support.GetRawStation(AlignId, txtBxSta1);
            double sta2 = Alignments_Support.GetRawStation(AlignId, txtBxSta2);
            // A NaN station counts as an entry error; the checks below still run so every bad box
            // is marked before returning.
            hasError |= double.IsNaN(sta1) || double.IsNaN(sta2);

            if (chkBxReport.Checked && txtBxSave.Text.Length == 0)
            {
                txtBxSave.BackColor = Color.Red;
                hasError = true;
            }

            // A new profile needs a name that no profile of the alignment already uses, so an
            // empty or taken name is flagged red.
            if (chkBxProfile.Checked && (txtBxProf.Text.Length == 0 || Profiles_Support.GetProfileNamesByAlignmentId(AlignId).Contains(txtBxProf.Text)))
            {
                txtBxProf.BackColor = Color.Red;
                hasError = true;
            }

            if (hasError)
            {
                return;
            }

            int reqSD = Decimal.ToInt32(upDnRqDist.Value);
            // Takes the leading integer of the selected item and divides it by 12; for example, an
            // item starting with 6 gives 0.5.
            double objHt = int.Parse(cmbBxObjHt.SelectedItem.ToString().Split(' ')[0]) / 12.0;
            // The look direction follows the order of the two stations: sight is checked toward
            // higher stations when sta2 >= sta1, otherwise toward lower ones.
            int dir = sta2 >= sta1 ? 1 : -1;

            string visLyr = "SIGHT_PROF_SightDistMet";
            string obstLyr = "SIGHT_PROF_SightDistReduced";
            if (chkBxLines.Checked)
            {
                // The layers are only needed for sight lines: green holds lines that reach the
                // full required distance, red holds shorter ones.
                Acad.Layers_Support.CreateLayer(visLyr, Autodesk.AutoCAD.Colors.Color.FromRgb(0, 255, 0), LineWeight.LineWeight025, null, visLyr, true);
                Acad.Layers_Support.CreateLayer(obstLyr, Autodesk.AutoCAD.Colors.Color.FromRgb(255, 0, 0), LineWeight.LineWeight025, null, obstLyr, true);
            }

            List<string> sdReport = new List<string>();
            sdReport.Add("Date: " + DateTime.Now.ToString("MM/dd/yy H:mm:ss"));
            sdReport.Add("Profile: " + ProfNm);
            sdReport.Add("Required Sight Distance: " + reqSD);
            sdReport.Add("Eye Height: " + EyeHt + " FT");
            sdReport.Add("Object Height: " + cmbBxObjHt.SelectedItem);
            sdReport.Add("Station,Available Sight Distance");

            List<double[]> stopSightDistProfData = new List<double[]>();
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // A modeless form must lock the document before writing to its database.
            using (doc.LockDocument())
            {
                using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                {
                    Profile profile = tr.GetObject(Profiles_Support.GetProfileIdByName(AlignId, ProfNm), OpenMode.ForRead) as Profile;
                    ProfileView profView = tr.GetObject(ProfileViewId, OpenMode.ForRead) as ProfileView;
                    Alignment alignment = tr.GetObject(AlignId, OpenMode.ForRead) as Alignment;

                    List<double> staList = Alignments_Support.GetRawStationSet(AlignId, sta1, sta2, Decimal.ToDouble(upDnInc.Value));
                    if (dir < 0)
                    {
                        // When the range runs backward the station set is reversed, so the report
                        // lists stations in the direction of travel.
                        staList.Reverse();
                    }

                    foreach (double staItem in staList)
                    {
                        string staStr = alignment.GetStationStringWithEquations(staItem);
                        double eyeElev;
                        try
                        {
                            // ElevationAt throws at a station the profile does not cover; that
                            // station gets a report row with an empty distance and nothing is
                            // drawn or added to the new profile.
                            eyeElev = profile.ElevationAt(staItem) + EyeHt;
                        }
                        catch
                        {
                            sdReport.Add(staStr + ",,Eye point outside of profile");
                            continue;
                        }

                        // the object is seen while the line to it rises at least as steeply as to every profile point before it
                        int avail = reqSD;
                        string issue = "";
                        double maxSlope = double.NegativeInfinity;
                        // Steps one unit at a time up to reqSD, so the available distance is a
                        // whole number no greater than the required one.
                        for (int i = 1; i <= reqSD; i++)
                        {
                            double targetElev;
                            try
                            {
                                targetElev = profile.ElevationAt(staItem + dir * i);
                            }
                            catch
                            {
                                // An object station beyond the profile ends the search at the last
                                // distance that was read, and the row gets an extra column naming
                                // the cause.
                                avail = i - 1;
                                issue = ",Required sight distance outside of profile range";
                                break;
                            }
                            // Blocked when the slope from the eye to the object's top at distance
                            // i is below the steepest slope to the ground at any earlier step. For
                            // example, with an eye elevation of 105, maxSlope -1, ground 94 at
                            // i=10 and object height 0.5, (94.5-105)/10 = -1.05 is below -1, so
                            // avail becomes 9.
                            if ((targetElev + objHt - eyeElev) / i < maxSlope)
                            {
                                avail = i - 1;
                                break;
                            }
                            // The ground at i joins maxSlope only after its own check. At i=1
                            // maxSlope is still negative infinity, so the first unit is never
                            // blocked.
                            maxSlope = Math.Max(maxSlope, (targetElev - eyeElev) / i);
                        }

                        // issue starts with its own comma, so the cause lands in a third column
                        // after the distance.
                        sdReport.Add(staStr + "," + avail + issue);
                        stopSightDistProfData.Add(new double[] { staItem, avail });

                        if (chkBxLines.Checked)
                        {
                            double eyeX = double.NaN, eyeY = double.NaN, objX = double.NaN, objY = double.NaN;
                            profView.FindXYAtStationAndElevation(staItem, eyeElev, ref eyeX, ref eyeY);
                            // avail is either reqSD or a distance whose elevation was already read
                            // without error, so this ElevationAt succeeds; avail 0 puts the object
                            // point at the eye's own station.
                            profView.FindXYAtStationAndElevation(staItem + dir * avail, profile.ElevationAt(staItem + dir * avail) + objHt, ref objX, ref objY);
                            double lineAngle = new Vector3d(objX - eyeX, objY - eyeY, 0).AngleOnPlane(new Plane());
                            // A full-distance line is labelled with plain FT on the met layer; a
                            // shortened one gets FT* and the reduced layer.
                            Alignments_Support.DrawSightLine(new Point3d(eyeX, eyeY, 0), new Point3d(objX, objY, 0), avail + (avail == reqSD ? " FT" : " FT*"), avail == reqSD ? visLyr : obstLyr, lineAngle, 0);
                        }
                    }
                    tr.Commit();
                }
            }

            if (chkBxProfile.Checked)
            {
                CivilDocument civDoc = CivilApplication.ActiveDocument;
                // Falls back to the first profile style, and below that to the first label set,
                // when the named ones are absent from the drawing.
                ObjectId profileStyle = civDoc.Styles.ProfileStyles.Contains("SD Available Sight Distance") ? civDoc.Styles.ProfileStyles["SD Available Sight Distance"] : civDoc.Styles.ProfileStyles[0];
                ObjectId profileLabelSetStyle = civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles.Contains("SightDistance") ? civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles["SightDistance"] : civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles[0];
                // Points are sorted by station because a backward run collects them in descending
                // order.
                Alignments_Support.CreateSSDProfile(stopSightDistProfData.OrderBy(p => p[0]).ToList(), AlignId, txtBxProf.Text, profileStyle, profileLabelSetStyle);
            }

            if (chkBxReport.Checked)
            {
                // The report is written only after drawing and profile creation, so a failure
                // there leaves no file.
                File.WriteAllLines(txtBxSave.Text, sdReport);
            }
            lblResult.Text = "Process Complete.";
        }

        /// <summary>
        /// Procedures for changing profiles: its start and end stations
        /// </summary>
        private void SelChange_Prof(object sender, EventArgs e)
        {
            // Fills the station boxes with the selected profile's start and end, formatted with
            // station equations.
            List<double> staStartEnd = Profiles_Support.GetProfileStartEndRawStation(Profiles_Support.GetProfileIdByName(AlignId, ProfNm));
            txtBxSta1.Text = Alignments_Support.GetStationWithEqAndPrecision(AlignId, staStartEnd[0]);
            txtBxSta2.Text = Alignments_Support.GetStationWithEqAndPrecision(AlignId, staStartEnd[1]);
        }

        private void CkChange_Report(object sender, EventArgs e)
        {
            // The save path box and its button are usable only while a report is requested; OK
            // checks the path only in that case.
            txtBxSave.Enabled = chkBxReport.Checked;
            btnSaveAs.Enabled = chkBxReport.Checked;
        }

        private void CkChange_Profile(object sender, EventArgs e)
        {
            txtBxProf.Enabled = chkBxProfile.Checked;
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
            // Opens help for the key passed in at construction.
            Common.GetHelpResources(HelpKey, true, "https://help.example/Content/Default.htm");
        }

        private void BtnClick_Close(object sender, EventArgs e)
        {
            IsRunning = false;
            Close();
        }

        private void BtnClick_X(object sender, FormClosingEventArgs e)
        {
            // Closing with the window's X skips BtnClick_Close, so the flag is reset here as well.
            IsRunning = false;
        }

        // reset the text color when an entry changes
        private void TxtChange_Reset(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = SystemColors.Window;
        }
    }
}
