/*
 * Helpers that read and change Civil 3D profile views through the active document's database, each
 * opening its own transaction. They return a view's start and end stations and list the names of
 * the profile views reachable from the document's alignments. They also create a profile view for
 * one profile with a padded, rounded elevation range, switch a profile's display and labels in
 * every view of its alignment, and convert a picked point into a station and elevation within a
 * view. The methods share no state and depend only on the document that is active when each is
 * called.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using EditorCmd = Autodesk.AutoCAD.EditorInput.Editor;

namespace DalnoLio.Civil3D {
    internal partial class ProfileViews_Support {
        /// <summary>
        /// Returns a two-item list: index 0 is the view's StationStart and index 1 its StationEnd.
        /// </summary>
        internal static List<double> GetProfileViewStartEndRawStation(ObjectId profileViewId) {
            Database acCurDb = AcAp.DocumentManager.MdiActiveDocument.Database;
            List<double> rawStations = new List<double>();
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                ProfileView PV = tr.GetObject(profileViewId, OpenMode.ForRead) as ProfileView;
                rawStations.Add(PV.StationStart);
                rawStations.Add(PV.StationEnd);
                tr.Commit();
            }
            return rawStations;
        }

        /// <summary>
        /// Only profile views found through each alignment's profile view ids are listed, and the
        /// names are collected in alignment order.
        /// </summary>
        internal static List<string> GetProfileViewNames() {
            Document acDoc = AcAp.DocumentManager.MdiActiveDocument;
            CivilDocument acCivDoc = CivilApplication.ActiveDocument;

            Database acCurDb = acDoc.Database;
            List<string> names = new List<string>();
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                ObjectIdCollection alignIds = acCivDoc.GetAlignmentIds();
                foreach (ObjectId alignID in alignIds) {
                    Alignment alignment = tr.GetObject(alignID, OpenMode.ForRead) as Alignment;
                    ObjectIdCollection profileViewIds = alignment.GetProfileViewIds();
                    foreach (ObjectId PVID in profileViewIds) {
                        ProfileView PV = tr.GetObject(PVID, OpenMode.ForRead) as ProfileView;
                        names.Add(PV.Name);
                    }
                }
                tr.Commit();
            }
            return names;
        }

        internal static void CreateProfileProfileView(string name,
                                                ObjectId profileId,
                                                string profileStyleNm,
                                                string labelSetNm,
                                                ObjectId profileViewStyleId,
                                                ObjectId bandSetId) {
            Document acDoc = AcAp.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            EditorCmd acEd = acDoc.Editor;

            // The location is picked before the document lock and the transaction are opened.
            Point3d AppliedPoint = DalnoLio.Acad.Doc_Support.PickPoint("\nPick ProfileView Location: ", true);
            using (DocumentLock docLock = acDoc.LockDocument()) {
                using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                    // Create profile view
                    Profile profile = tr.GetObject(profileId, OpenMode.ForRead) as Profile;
                    // The new view is created on the profile's alignment, so its graph overrides
                    // can include other profiles of that alignment, which the loop below hides.
                    ObjectId profileViewId = ProfileView.Create(profile.AlignmentId, AppliedPoint, name, bandSetId, profileViewStyleId);
                    ProfileView profileView = tr.GetObject(profileViewId, OpenMode.ForWrite) as ProfileView;

                    // adjust min and max elevation rnages
                    profileView.ElevationRangeMode = ElevationRangeType.UserSpecified;
                    double elevMax = profile.ElevationMax;
                    double elevMin = profile.ElevationMin;
                    // The range is padded and snapped to multiples of 10. A profile from 123.4 to
                    // 187.2 gives ceil(18.72 + 1) * 10 = 200 and floor(12.34 - 1) * 10 = 110,
                    // leaving at least 10 units above and below.
                    profileView.ElevationMax = System.Math.Ceiling((elevMax / 10) + 1.0) * 10.0;
                    profileView.ElevationMin = System.Math.Floor((elevMin / 10) - 1.0) * 10.0;

                    // find desired profile and set appropriate style and labels
                    foreach (ProfileOverride PO in profileView.GraphOverrides) {
                        if (PO.ProfileId != profileId) {
                            PO.Draw = false;
                        } else {
                            Profile foundProf = tr.GetObject(PO.ProfileId, OpenMode.ForWrite) as Profile;
                            foundProf.StyleName = profileStyleNm;
                            LabelProfile(PO.ProfileId, profileViewId, labelSetNm);
                        }
                    }
                    tr.Commit();
                }
            }
            // The screen is refreshed after the transaction has been committed.
            acEd.UpdateScreen();
        }

        /// <summary>
        /// Applies the draw flag and the label set to the profile in every profile view of its
        /// alignment; in each view, the break stops at the first override that matches the profile.
        /// </summary>
        internal static void SetProfileLabelsAndDisplay(ObjectId profileId, bool draw, ObjectId labelsetId) {
            Document acDoc = AcAp.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            EditorCmd acEd = acDoc.Editor;

            using (DocumentLock docLock = acDoc.LockDocument()) {
                using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                    Profile profile = tr.GetObject(profileId, OpenMode.ForRead) as Profile;
                    ObjectId alignId = profile.AlignmentId;

                    Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                    ObjectIdCollection profileViewIds = alignment.GetProfileViewIds();
                    foreach (ObjectId profileViewID in profileViewIds) {
                        ProfileView profileView = tr.GetObject(profileViewID, OpenMode.ForWrite) as ProfileView;
                        foreach (ProfileOverride PO in profileView.GraphOverrides) {
                            if (PO.ProfileId == profileId) {
                                PO.Draw = draw;
                                LabelProfile(profileId, profileViewID, labelsetId);
                                break;
                            }
                        }
                    }
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Returns {station, elevation}; both stay NaN if the point prompt is cancelled.
        /// </summary>
        internal static double[] SelectStationElevationFromProfileView(string message, ObjectId ProfileViewId) {
            double[] result = new double[2];
            result[0] = double.NaN;
            result[1] = double.NaN;

            Document acDoc = AcAp.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            EditorCmd acEd = acDoc.Editor;

            // Get user given value for corner 1
            PromptPointOptions PtOpts = new PromptPointOptions("");
            PtOpts.Message = message;
            PtOpts.AllowArbitraryInput = false;
            PtOpts.AllowNone = false;
            PromptPointResult PtRes = acEd.GetPoint(PtOpts);

            if (PtRes.Status != PromptStatus.OK) {
                return result;
            }

            // The picked point is in the current UCS and is transformed to world coordinates
            // before the lookup.
            Point3d Pt1 = PtRes.Value.TransformBy(acEd.CurrentUserCoordinateSystem);

            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                ProfileView ProfView = (tr.GetObject(ProfileViewId, OpenMode.ForRead) as ProfileView);
                _ = ProfView.StationStart;
                _ = ProfView.StationEnd;
                ObjectId AlignId = ProfView.AlignmentId;
                Alignment Align = (tr.GetObject(AlignId, OpenMode.ForRead) as Alignment);
                _ = Align.StartPoint;
                _ = Align.EndPoint;
                double rawStation = double.NaN;
                double elevation = double.NaN;
                // Fills the raw station and the elevation for the point's X and Y within this
                // view.
                ProfView.FindStationAndElevationAtXY(Pt1.X, Pt1.Y, ref rawStation, ref elevation);
                result[0] = rawStation;
                result[1] = elevation;
                tr.Commit();
            }
            return result;
        }
    }
}
