using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.Settings;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Aec.PropertyData.DatabaseServices;

namespace DalnoLio.Civil3D
{
    class Profiles_Support
    {
        /// <summary>
        /// Creates control profiles from a csv
        /// </summary>
        /// <param name="defaultCsv"></param>
        internal static void CreateControlProfiles(string defaultCsv)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            CivilDocument civDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;

            // read the file
            string file = Common.PromptFilePath(defaultCsv, "CreateCntrlProf", "\nSelect Control Profile data file:  ", "csv", true);
            if (file == "Cancelled" || !File.Exists(file)) { return; }
            List<List<string>> profs = new List<List<string>>();
            using (StreamReader reader = new StreamReader(System.IO.File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Split(',')[0].ToUpper() == "X") { profs.Add(line.Split(',').ToList()); }
                }
            }//next line

            // Get the alignment
            PromptEntityOptions peo = new PromptEntityOptions("\nSelect parent Alignment: ");
            peo.SetRejectMessage("\nNot an Alignment");
            peo.AddAllowedClass(typeof(Alignment), false);
            peo.AllowNone = false;
            peo.AllowObjectOnLockedLayer = true;
            PromptEntityResult res = ed.GetEntity(peo);
            if (res.Status != PromptStatus.OK) { return; }

            // start a transaction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ObjectId alignId = res.ObjectId;
                Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                string alignName = alignment.Name;
                double alignStart = alignment.StartingStation;
                double alignEnd = alignment.EndingStation;

                // get styles
                ObjectId styleId = civDoc.Styles.ProfileStyles[0]; // current style
                if (civDoc.Styles.ProfileStyles.Contains("PROF Proposed")) { styleId = civDoc.Styles.ProfileStyles["PROF Proposed"]; }
                ObjectId labelSetId = civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles[0]; // current label set
                if (civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles.Contains("SlopeControl")) { labelSetId = civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles["SlopeControl"]; }

                //get a list of previous control profiles
                ObjectIdCollection profIds = alignment.GetProfileIds();
                List<string> profNames = new List<string>();
                foreach (ObjectId profId in profIds)
                {
                    Profile profile = tr.GetObject(profId, OpenMode.ForRead) as Profile;
                    profNames.Add(profile.Name);
                }//next pr

                foreach (List<string> prf in profs)
                {
                    // create control profiles
                    string profName = "ZCP-" + alignName + "-" + prf[1];

                    // skip if it already exists
                    if (!profNames.Contains(profName))
                    {

                        // create/use a layer for the profile
                        string layerName = "P_PROF_" + profName;
                        LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                        ObjectId layerId;
                        // create the layer if it doesn't exist
                        if (!lt.Has(layerName))
                        {
                            lt.UpgradeOpen();
                            // Create and add the new layer to the Layer Tabletable record.
                            using (LayerTableRecord ltr = new LayerTableRecord())
                            {
                                ltr.Name = layerName;
                                ltr.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 3);
                                ltr.LineWeight = LineWeight.LineWeight040;
                                lt.Add(ltr);
                                ltr.Description = prf[3] + " control profile";
                                tr.AddNewlyCreatedDBObject(ltr, true);
                            }
                        }//end if

                        // Now create the profile
                        layerId = Profile.CreateByLayout(profName, alignId, lt[layerName], styleId, labelSetId);
                        Profile profNew = tr.GetObject(layerId, OpenMode.ForWrite) as Profile;
                        profNew.Description = prf[3];

                        // Add 2 PVIs
                        ProfilePVICollection pvis = profNew.PVIs;
                        pvis.AddPVI(alignStart, Convert.ToDouble(prf[2]));
                        pvis.AddPVI(alignEnd, Convert.ToDouble(prf[2]));
                        ed.WriteMessage("\n'" + profName + "' profile created.");
                    }
                    else
                    {
                        ed.WriteMessage("\nProfile '" + profName + "' already exists.");
                    }//end if
                }//next pr

                //save the drawing
                tr.Commit();
            }//end Using trans
        }//end sub

        /// <summary>
        /// Creates a control profile
        /// </summary>
        /// <param name="alignId"></param>
        /// <param name="profNm"></param>
        /// <param name="sta1"></param>
        /// <param name="sta2"></param>
        /// <param name="elev"></param>
        /// <param name="styleNm"></param>
        /// <param name="labelSetStyleNm"></param>
        /// <param name="description"></param>
        /// <returns>Boolean on success</returns>
        internal static bool CreateControlProfile(ObjectId alignId, string profNm, double sta1, double sta2, double elev, string styleNm, string labelSetStyleNm, string description = "Control Profile")
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            CivilDocument civDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;

            bool success = false;
            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                    string alignName = alignment.Name;
                    double stBeg = Math.Max(alignment.StartingStation, sta1);
                    double stEnd = Math.Min(alignment.EndingStation, sta2);

                    // get styles
                    ObjectId styleId = civDoc.Styles.ProfileStyles[0]; // current style
                    if (civDoc.Styles.ProfileStyles.Contains(styleNm)) { styleId = civDoc.Styles.ProfileStyles[styleNm]; }
                    ObjectId labelSetId = civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles[0]; // current label set
                    if (civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles.Contains(labelSetStyleNm)) { labelSetId = civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles[labelSetStyleNm]; }

                    //get a list of previous control profiles
                    ObjectIdCollection profIds = alignment.GetProfileIds();
                    List<string> profNames = new List<string>();
                    foreach (ObjectId profId in profIds)
                    {
                        Profile profile = tr.GetObject(profId, OpenMode.ForRead) as Profile;
                        profNames.Add(profile.Name);
                    }//next pr

                    // skip if it already exists
                    if (!profNames.Contains(profNm))
                    {
                        // create/use a layer for the profile
                        string layerName = "P_PROF_" + profNm;
                        LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                        ObjectId layerId;
                        // create the layer if it doesn't exist
                        if (!lt.Has(layerName))
                        {
                            lt.UpgradeOpen();
                            // Create and add the new layer to the Layer Tabletable record.
                            using (LayerTableRecord ltr = new LayerTableRecord())
                            {
                                ltr.Name = layerName;
                                ltr.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 3);
                                ltr.LineWeight = LineWeight.LineWeight040;
                                lt.Add(ltr);
                                ltr.Description = description;
                                tr.AddNewlyCreatedDBObject(ltr, true);
                            }
                        }//end if

                        // Now create the profile
                        layerId = Profile.CreateByLayout(profNm, alignId, lt[layerName], styleId, labelSetId);
                        Profile profNew = tr.GetObject(layerId, OpenMode.ForWrite) as Profile;
                        profNew.Description = description;

                        // Add 2 PVIs
                        ProfilePVICollection pvis = profNew.PVIs;
                        pvis.AddPVI(stBeg, elev);
                        pvis.AddPVI(stEnd, elev);

                        success = true;
                    }//end if

                    //save the drawing
                    tr.Commit();
                }//end Using trans
            }

            return success;
        }//End method

        /// <summary>
        /// Creates a Super Profile
        /// </summary>
        /// <param name="alignId"></param>
        /// <param name="profileNm"></param>
        /// <param name="profileStyle"></param>
        /// <param name="labelSet"></param>
        /// <returns></returns>
        internal static string CreateSuperProfile(ObjectId alignId, Autodesk.Civil.SuperelevationCrossSegmentType crossSegmentType, 
            string profileNm, string profileStyle, string labelSet)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            CivilDocument civDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;
            Editor ed = doc.Editor;

            string ret = "";

            // get styles
            ObjectId styleId = civDoc.Styles.ProfileStyles[profileStyle]; // current style
            ObjectId labelSetId = civDoc.Styles.LabelSetStyles.ProfileLabelSetStyles[labelSet]; // current label set

            // Start the transaction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                // get station limits of the alignment
                double staBeg = alignment.StartingStation;
                double staEnd = alignment.EndingStation;

                // get the critical critical stations
                DBObject dbObj = tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                SuperelevationCriticalStationCollection critStations = alignment.SuperelevationCriticalStations;
                // make if there ius superelevation existing on the alignment
                try { var test = critStations[0].GetSlope(crossSegmentType); }
                catch { tr.Commit(); return profileNm + " not created."; }

                // skip profile and create it if nexist
                ObjectId profileId;
                if (!GetProfileNamesByAlignmentId(alignId).Contains(profileNm))
                {
                    ObjectId profLayerId = DalnoLio.Acad.Layers_Support.CreateDefaultObjectLayer(SettingsObjectLayerType.Profile, profileNm);
                    profileId = Profile.CreateByLayout(profileNm, alignId, profLayerId, styleId, labelSetId);
                    ret = " created.";
                }
                else
                {
                    profileId = GetProfileIdByName(alignId, profileNm);
                    ret = " updated.";
                }//end if

                Profile superProfile = tr.GetObject(profileId, OpenMode.ForWrite) as Profile;

                ProfileEntityCollection profileEntities = superProfile.Entities;
                profileEntities.Clear();

                // crete entitied from segmets
                for (int i = 0; i < critStations.Count - 1; i++)
                {
                    if (critStations[i].Station < critStations[i + 1].Station)
                    {
                        profileEntities.AddFixedTangent(new Point2d(critStations[i].Station, critStations[i].GetSlope(crossSegmentType) * 100), 
                            new Point2d(critStations[i + 1].Station, critStations[i + 1].GetSlope(crossSegmentType) * 100));
                    }//end if
                }//next i

                // commit
                tr.Commit();
            }

            ed.Regen();

            return profileNm + ret;
        }//end sub

        /// <summary>
        /// Returns a profile ObjectId based on its name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static ObjectId GetProfileIdByName(string name)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            CivilDocument civDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;
            Database db = doc.Database;

            ObjectId alignId = ObjectId.Null;

            // Start the transaction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // get FG profile
                ObjectIdCollection alignIds = civDoc.GetAlignmentIds();

                foreach (ObjectId alIdd in alignIds)
                {
                    Alignment align = tr.GetObject(alIdd, OpenMode.ForRead) as Alignment;
                    foreach (ObjectId profId in align.GetProfileIds())
                    {
                        if (DalnoLio.Acad.Doc_Support.GetObjectNameFromId(profId) == name) { alignId = profId;  break; }
                    }//next id
                }//next id

                tr.Commit();
            }//end trans

            return alignId;
        }//End method

        /// <summary>
        /// Returns a list of all profiles in the drawing
        /// </summary>
        /// <returns></returns>
        internal static List<string> GetAllProfileNames()
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            CivilDocument civDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;

            ObjectIdCollection alignIds = civDoc.GetAlignmentIds();
            List<string> profNames = new List<string>();

            // start transaction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId alignId in alignIds)
                {
                    Alignment align = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                    foreach (ObjectId profId in align.GetProfileIds())
                    {
                        Profile prof = tr.GetObject(profId, OpenMode.ForRead) as Profile;
                        profNames.Add(prof.Name);
                    }//next id
                }//next id
                tr.Commit();
            }//end trans

            return profNames;
        }//End method

        /// <summary>
        /// Returns all ObjectIds of profiels in the drawing
        /// </summary>
        /// <returns></returns>
        internal static ObjectIdCollection GetProfileIds()
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            CivilDocument civDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;

            ObjectIdCollection alignIds = civDoc.GetAlignmentIds();
            ObjectIdCollection profIds = new ObjectIdCollection();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId alignId in alignIds)
                {
                    Alignment align = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                    foreach (ObjectId profId in align.GetProfileIds())
                    {
                        profIds.Add(profId);
                    }//next id
                }//next id
                tr.Commit();
            }//end trans
            return profIds;
        }//End method

        /// <summary>
        /// Returns a list of profile names belonging to an alignment, alphabetically sorted
        /// </summary>
        /// <param name="alignmentId"></param>
        /// <returns></returns>
        internal static List<string> GetProfileNamesByAlignmentId(ObjectId alignmentId)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // start transaction
            List<string> profNames = new List<string>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Alignment align = tr.GetObject(alignmentId, OpenMode.ForRead) as Alignment;
                foreach (ObjectId profId in align.GetProfileIds())
                {
                    Profile prof = tr.GetObject(profId, OpenMode.ForRead) as Profile;
                    profNames.Add(prof.Name);
                }//next id
                tr.Commit();
            }//end trans
            profNames.Sort();

            return profNames;
        }//End method

        /// <summary>
        /// Returns a list of profile names belonging to an alignment and of a given type
        /// </summary>
        /// <param name="alignmentId"></param>
        /// <returns></returns>
        internal static List<string> GetProfileNamesByAlignmentId(ObjectId alignmentId, ProfileType profileType)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // start transaction
            List<string> profNames = new List<string>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Alignment align = tr.GetObject(alignmentId, OpenMode.ForRead) as Alignment;
                foreach (ObjectId profId in align.GetProfileIds())
                {
                    Profile prof = tr.GetObject(profId, OpenMode.ForRead) as Profile;
                    if (prof.ProfileType == profileType) { profNames.Add(prof.Name); }
                }//next id
                tr.Commit();
            }//end trans

            return profNames;
        }//End method

        /// <summary>
        /// Returns a list of profile names belonging to an alignment and of a given type
        /// </summary>
        /// <param name="alignmentId"></param>
        /// <returns></returns>
        internal static List<string> GetProfileNamesByAlignmentId(ObjectId alignmentId, List<ProfileType> profileTypes)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // start transaction
            List<string> profNames = new List<string>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Alignment align = tr.GetObject(alignmentId, OpenMode.ForRead) as Alignment;
                foreach (ObjectId profId in align.GetProfileIds())
                {
                    Profile prof = tr.GetObject(profId, OpenMode.ForRead) as Profile;
                    if (profileTypes.Contains(prof.ProfileType))
                    { profNames.Add(prof.Name); }
                }//next id
                tr.Commit();
            }//end trans

            return profNames;
        }//End method

        /// <summary>
        /// Returns a list of profile names in a displayed (visible) profile view 
        /// </summary>
        /// <param name="profileviewId"></param>
        /// <returns></returns>
        internal static List<string> GetProfileNamesByProfileViewId(ObjectId profileviewId, bool visibleOnly = true)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            List<string> profNames = new List<string>();

            // start transaction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ProfileView profileview = tr.GetObject(profileviewId, OpenMode.ForRead) as ProfileView;
                foreach (ProfileOverride ov in profileview.GraphOverrides)
                {
                    if (visibleOnly)
                    {
                        if (ov.Draw)
                        {
                            if (ov.UseOverrideStyle)
                            {
                                Autodesk.Civil.DatabaseServices.Styles.ProfileStyle pStyle = tr.GetObject(ov.OverrideStyleId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Styles.ProfileStyle;
                                Autodesk.Civil.DatabaseServices.Styles.DisplayStyle dsHoriz = pStyle.GetDisplayStyleProfile(Autodesk.Civil.DatabaseServices.Styles.ProfileDisplayStyleProfileType.Line);
                                Autodesk.Civil.DatabaseServices.Styles.DisplayStyle dsVert = pStyle.GetDisplayStyleProfile(Autodesk.Civil.DatabaseServices.Styles.ProfileDisplayStyleProfileType.LineExtensions);
                                if (dsHoriz.Visible && dsVert.Visible) { profNames.Add(ov.ProfileName); }
                            }//end if overriden style is visible
                            else
                            {
                                Profile profile = tr.GetObject(ov.ProfileId, OpenMode.ForRead) as Profile;
                                Autodesk.Civil.DatabaseServices.Styles.ProfileStyle pStyle = tr.GetObject(profile.StyleId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Styles.ProfileStyle;
                                Autodesk.Civil.DatabaseServices.Styles.DisplayStyle dsHoriz = pStyle.GetDisplayStyleProfile(Autodesk.Civil.DatabaseServices.Styles.ProfileDisplayStyleProfileType.Line);
                                Autodesk.Civil.DatabaseServices.Styles.DisplayStyle dsVert = pStyle.GetDisplayStyleProfile(Autodesk.Civil.DatabaseServices.Styles.ProfileDisplayStyleProfileType.LineExtensions);
                                if (dsHoriz.Visible && dsVert.Visible && profile.Length > 0.0) { profNames.Add(ov.ProfileName); }
                            }//end if defined style is visible
                        }//end if is shown
                    }//end if visible only
                    else
                    { profNames.Add(ov.ProfileName); }//end if
                }//end foreach

                tr.Commit();
            }//end trans
            return profNames;
        }//End method

        /// <summary>
        /// Returns a profile ObjectId based on its name under a given alignment
        /// </summary>
        /// <param name="alignmentId"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static ObjectId GetProfileIdByName(ObjectId alignmentId, string name)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            ObjectId profId = ObjectId.Null;

            // start transaction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Alignment align = tr.GetObject(alignmentId, OpenMode.ForRead) as Alignment;
                foreach (ObjectId prId in align.GetProfileIds())
                {
                    Profile prof = tr.GetObject(prId, OpenMode.ForRead) as Profile;
                    if (prof.Name == name) { profId = prId; break; }
                }//next id
                tr.Commit();
            }//end trans
            return profId;
        }//End method

        /// <summary>
        /// Removes all entities from a profile
        /// </summary>
        /// <param name="profileId"></param>
        internal static void ClearProfileEntities(ObjectId profileId)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // start transaction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Profile profile = tr.GetObject(profileId, OpenMode.ForWrite) as Profile;
                profile.Entities.Clear();
                tr.Commit();
            }//end trans            
        }//End sub

        /// <summary>
        /// Checks if there profile has any curves
        /// </summary>
        /// <param name="profileId"></param>
        /// <returns></returns>
        internal static bool ProfileHasCurves(ObjectId profileId)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            bool test = false;

            // start transaction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Profile profile = tr.GetObject(profileId, OpenMode.ForRead) as Profile;
                foreach (ProfileEntity tng in profile.Entities)
                {
                    if (tng.EntityType != ProfileEntityType.Tangent) { test = true; break; }
                }//next tng
                tr.Commit();
            }//end trans            
            return test;
        }//End Function

        /// <summary>
        /// e.g. { 104.00, 0.00, 601.11, X }
        /// </summary>
        /// <param name="profileId"></param>
        /// <param name="useAliLimits"></param>
        /// <returns></returns>
        internal static List<double[]> ProfilePVIs(ObjectId profileId, bool useAliLimits)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            List<double[]> pviList = new List<double[]>();

            // start transaction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Profile profile = tr.GetObject(profileId, OpenMode.ForRead) as Profile;
                ObjectId alignId = profile.AlignmentId;
                List<double> staLim = Alignments_Support.GetAlignStartEndRawStation(alignId);

                bool bBeyond = false;
                bool eBeyond = false;
                foreach (ProfilePVI pvi in profile.PVIs)
                {
                    double rSta = pvi.RawStation;
                    double elev = pvi.Elevation;
                    double gOut = double.NaN;
                    double[] coords = new double[4];
                    try { gOut = pvi.GradeOut; }
                    catch { coords = new double[3]; }
                    // use limits if needed
                    if (useAliLimits)
                    {
                        if (rSta < staLim[0]) { bBeyond = true; continue; }
                        if (rSta > staLim[1]) { eBeyond = true; continue; }
                    }//end if
                    // convert station fomr raw
                    coords[0] = Convert.ToDouble(Alignments_Support.GetStationWithEqAndPrecision(alignId, rSta, 2, false).Replace("+", ""));
                    coords[1] = rSta;
                    coords[2] = elev;
                    if (coords.Length == 4) { coords[3] = gOut; }
                    pviList.Add(coords);
                }//next pvi
                // if limtis are used and the PVIs start or end beyond add another ones at te end stations
                if (useAliLimits && bBeyond)
                {
                    double[] lastPvi = new double[4];
                    lastPvi[0] = staLim[0];
                    lastPvi[1] = staLim[0];
                    lastPvi[2] = profile.ElevationAt(staLim[0]);
                    lastPvi[3] = profile.GradeAt(staLim[0]);
                    pviList.Insert(0, lastPvi);
                }//end if
                if (useAliLimits && eBeyond)
                {
                    double[] lastPvi = new double[3];
                    lastPvi[0] = Convert.ToDouble(Alignments_Support.GetStationWithEqAndPrecision(alignId, staLim[1], 2, true).Replace("+", ""));
                    lastPvi[1] = staLim[1];
                    lastPvi[2] = profile.ElevationAt(staLim[1]);
                    pviList.Add(lastPvi);
                }//end if
                tr.Commit();
            }//end trans            
            return pviList;
        }//End sub

        /// <summary>
        /// Adds a PVI to a profile
        /// </summary>
        /// <param name="profileId"></param>
        /// <param name="pvi"></param>
        /// <returns></returns>
        internal static bool AddProfilePVI(ObjectId profileId, double[] pvi)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // added pvi under this aliid
            bool success;
            double[] addPvi = new double[4];
            // lock the document
            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Profile profile = tr.GetObject(profileId, OpenMode.ForWrite) as Profile;
                    ObjectId alignId = profile.AlignmentId;
                    ProfilePVICollection pvis = profile.PVIs;
                    try
                    {
                        ProfilePVI newPvi = pvis.AddPVI(pvi[0], pvi[1]);
                        addPvi[0] = Convert.ToDouble(Alignments_Support.GetStationWithEqAndPrecision(alignId, newPvi.RawStation, 2, false).Replace("+", ""));
                        addPvi[1] = newPvi.RawStation;
                        addPvi[2] = newPvi.Elevation;
                        try { addPvi[3] = newPvi.GradeIn; }
                        catch { }
                        success = true;
                    }//end try
                    catch { success = false; }
                    tr.Commit();
                }//end trans            
            }

            ed.UpdateScreen();

            return success;
        }//End sub

        /// <summary>
        /// Adds PVIs to a profile
        /// </summary>
        /// <param name="profileId"></param>
        /// <param name="pvi"></param>
        /// <returns></returns>
        internal static bool AddProfilePVIs(ObjectId profileId, List<double[]> pvis)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // added pvi under this aliid
            bool success = true;
            // lock the document
            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Profile profile = tr.GetObject(profileId, OpenMode.ForWrite) as Profile;
                    ProfilePVICollection newPvis = profile.PVIs;
                    foreach (double[] pvi in pvis)
                    {
                        try { newPvis.AddPVI(pvi[0], pvi[1]); }
                        catch { success = false; }
                    }//next pvi
                    tr.Commit();
                }//end trans            
            }

            ed.UpdateScreen();

            return success;
        }//End sub


        /// <summary>
        /// Removes a PVI from a profile
        /// </summary>
        /// <param name="profileId"></param>
        /// <param name="pvi"></param>
        /// <returns></returns>
        internal static bool RemoveProfilePVI(ObjectId profileId, double[] pvi)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            bool success;
            // lock the document
            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Profile profile = tr.GetObject(profileId, OpenMode.ForWrite) as Profile;
                    ProfilePVICollection pvis = profile.PVIs;
                    try
                    {
                        pvis.RemoveAt(pvi[0], pvi[1]);
                        success = true;
                    }//end try
                    catch { success = false; }
                    tr.Commit();
                }//end trans            
            }

            ed.UpdateScreen();

            return success;
        }//End sub

        /// <summary>
        /// Changes elevation of a profile PVI based on its station
        /// </summary>
        /// <param name="profileId"></param>
        /// <param name="station"></param>
        /// <param name="newElev"></param>
        /// <returns></returns>
        internal static bool ChangePVIElevAtStation(ObjectId profileId, double station, double newElev)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // replace elevation
            bool success = false;
            // lock the document
            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Profile profile = tr.GetObject(profileId, OpenMode.ForWrite) as Profile;
                    ProfilePVICollection pvis = profile.PVIs;
                    foreach (ProfilePVI pvi in pvis)
                    {
                        if (Math.Abs(pvi.RawStation - station) < 0.0001) { pvi.Elevation = newElev; success = true; break; }
                    }//next pvi
                    tr.Commit();
                }//end trans            
            }

            ed.UpdateScreen();

            return success;
        }//End sub

        /// <summary>
        /// Changes stationing of a first profile PVI 
        /// </summary>
        /// <param name="profileId"></param>
        /// <param name="newStation"></param>
        /// <returns></returns>
        internal static bool ChangeFirstPVIStation(ObjectId profileId, double newStation)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            bool success = false;
            // lock the document
            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Profile profile = tr.GetObject(profileId, OpenMode.ForWrite) as Profile;
                    ProfileEntityCollection entities = profile.Entities;
                    ProfileEntity tng0 = entities.EntityAtId(entities.FirstEntity);
                    double elev0 = tng0.StartElevation;
                    entities.Remove(tng0);
                    ProfileEntity tng1 = entities.EntityAtId(entities.FirstEntity);
                    double sta1 = tng1.StartStation;
                    double elev1 = tng1.StartElevation;

                    entities.AddFixedTangent(new Point2d(newStation, elev0), new Point2d(sta1, elev1));
                    success = true;
                    tr.Commit();
                }//end trans            
            }

            ed.UpdateScreen();

            return success;
        }//End sub

        /// <summary>
        /// Changes PVI station based on its old station
        /// </summary>
        /// <param name="profileId"></param>
        /// <param name="oldStation"></param>
        /// <param name="newStation"></param>
        /// <returns></returns>
        internal static bool ChangePVIStation(ObjectId profileId, double oldStation, double newStation)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            bool success = false;
            // lock the document
            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Profile profile = tr.GetObject(profileId, OpenMode.ForWrite) as Profile;
                    ProfilePVICollection pvis = profile.PVIs;
                    foreach (ProfilePVI pvi in pvis)
                    {
                        if (Math.Abs(pvi.RawStation - oldStation) < 0.0001) { pvi.RawStation = newStation; success = true; break; }
                    }//next pvi
                    tr.Commit();
                }//end trans            
            }

            ed.UpdateScreen();

            return success;
        }//End sub

        /// <summary>
        /// Returns profile start/end in raw stations
        /// </summary>
        /// <param name="profileId"></param>
        /// <returns>{C3d property (startingStation), C3d property (endingStation)} in raw station values</returns>
        internal static List<double> GetProfileStartEndRawStation(ObjectId profileId)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            List<double> stations = new List<double>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Profile profile = tr.GetObject(profileId, OpenMode.ForRead) as Profile;
                stations.Add(profile.StartingStation);
                stations.Add(profile.EndingStation);
                tr.Commit();
            }//end trans            
            return stations;
        }//end function

        /// <summary>
        /// Changes profile surface update method
        /// </summary>
        /// <param name="profileId"></param>
        /// <param name="updateMode"></param>
        internal static void SetSurfaceProfileUpdateMode(ObjectId profileId, ProfileUpdateType updateMode)
        {
            // get the drawing
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Profile profile = tr.GetObject(profileId, OpenMode.ForWrite) as Profile;
                if (profile.ProfileType == ProfileType.EG) { profile.UpdateMode = updateMode; }
                tr.Commit();
            }//end trans            
        }//end sub
    }//end class
}//end namesapce
