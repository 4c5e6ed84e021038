/*
 * Holds Civil 3D alignment commands, each reading from the active drawing and the command line.
 * AssignAlignmentStyles matches alignment names against wildcard rows from a CSV file, then sets
 * each matched alignment's style and label set. AdjustSuperelevationRunout copies
 * full-superelevation slopes onto runout stations for the lanes and shoulders that reach level.
 * CreateAlignmentsFromBeamguardBlock turns the lines and polylines inside a beam-guard block into
 * utility alignments in a folder named from the block's station and side. CreateStaIncLbls places
 * station/offset labels where the chosen objects cross lines drawn across a baseline at a fixed
 * station increment. The remaining methods only open dialogs or hand off to other classes.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using DalnoLio.Acad;

namespace DalnoLio.Civil3D
{
    static public class Alignments
    {
        /// <summary>
        /// Reads rows of "filter,style,labelset" from a CSV file and applies them to all alignments
        /// or to a selection. The first row whose filter matches an alignment's name wins, so more
        /// specific filters must come earlier in the file.
        /// </summary>
        public static void AssignAlignmentStyles(string defaultCsv)
        {
            Document AcDocument = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDocument = CivilApplication.ActiveDocument;
            Editor ed = AcDocument.Editor;
            Database db = AcDocument.Database;

            // The prompt helper returns the literal text "Cancelled" when the user backs out, so
            // that value is checked before the file is tested for existence.
            string selectedDataFile = Common.PromptFilePath(defaultCsv, "AliStyleData", "\nSelect Style data file:  ", "csv", true);

            if (selectedDataFile == "Cancelled" || !File.Exists(selectedDataFile))
            {
                return;
            }

            List<string> filters = new List<string>();
            List<string> styles = new List<string>();
            List<string> labelsets = new List<string>();

            // FileShare.ReadWrite lets the CSV be read while another program, such as a
            // spreadsheet, still has it open.
            using (StreamReader sr = new StreamReader(File.Open(selectedDataFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                String line;
                // Every line is treated as a data row, so a header line in the file is also read
                // as a filter. Each line needs at least three comma-separated fields, or the
                // indexing below throws. The three lists stay index-aligned: row i supplies
                // filters[i], styles[i] and labelsets[i].
                while ((line = sr.ReadLine()) != null)
                {
                    filters.Add(line.Split(',')[0]);
                    styles.Add(line.Split(',')[1]);
                    labelsets.Add(line.Split(',')[2]);
                }
            }

            ObjectIdCollection alignmentIds = new ObjectIdCollection();

            PromptKeywordOptions pko = new PromptKeywordOptions("");
            pko.Message = "\nAssign Alignment styles:  ";
            pko.Keywords.Add("All");
            pko.Keywords.Add("Select");
            pko.AllowNone = true;
            pko.AllowArbitraryInput = false;
            pko.Keywords.Default = "All";

            PromptResult pr = ed.GetKeywords(pko);

            if (pr.Status != PromptStatus.OK)
            {
                return;
            }

            // "All" takes every alignment in the drawing, while "Select" limits the picks to
            // alignment entities through a DXF type filter.
            switch (pr.StringResult)
            {
                case "All":
                    {
                        alignmentIds = civilDocument.GetAlignmentIds();
                        break;
                    }
                case "Select":
                    {
                        TypedValue[] tvl = new TypedValue[1];
                        // DxfCode.Start (code 0) is the entity type name, so only objects of type
                        // AECC_ALIGNMENT can be picked.
                        tvl.SetValue(new TypedValue((int)DxfCode.Start, "AECC_ALIGNMENT"), 0);
                        SelectionFilter sl = new SelectionFilter(tvl);

                        PromptSelectionOptions pso = new PromptSelectionOptions();
                        pso.AllowDuplicates = false;
                        pso.MessageForAdding = "\nSelect Alignments: ";

                        PromptSelectionResult psr = ed.GetSelection(pso, sl);

                        if (psr.Status != PromptStatus.OK)
                        {
                            return;
                        }

                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {
                            alignmentIds.Add(id);
                        }
                        break;
                    }
            }

            AlignmentStyleCollection alignmentStyles = civilDocument.Styles.AlignmentStyles;
            AlignmentLabelSetStyleCollection alignmentLabelSets = civilDocument.Styles.LabelSetStyles.AlignmentLabelSetStyles;

            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                // Each alignment is opened for write because both its style and its label set may
                // change.
                foreach (ObjectId l in alignmentIds)
                {
                    Alignment ali = (Alignment)tx.GetObject(l, OpenMode.ForWrite);
                    string name = ali.Name;

                    for (int i = 0; i < filters.Count; i++)
                    {
                        // Turns the filter into an anchored regular expression where "*" is the
                        // only wildcard. Regex.Escape turns "*" into "\*", which is then swapped
                        // for ".*", so every other character matches literally. For example,
                        // "EOP*" becomes "^EOP.*$", which matches "EOP-L" but not "XEOP". The
                        // match is case-sensitive.
                        var pattern = "^" + Regex.Escape(filters[i]).Replace("\\*", ".*") + "$";

                        if (Regex.IsMatch(name, pattern))
                        {
                            // A missing style is reported and skipped, but the label set from the
                            // same row is still tried.
                            if (alignmentStyles.Contains(styles[i]))
                            {
                                ali.StyleName = styles[i];
                            }
                            else
                            {
                                ed.WriteMessage("\n" + name + ": " + styles[i] + " style does not exist.");
                            }

                            // Both branches break, so once a row matches, no later row is tried
                            // for this alignment, whether or not its label set exists.
                            if (alignmentLabelSets.Contains(labelsets[i]))
                            {
                                ali.ImportLabelSet(labelsets[i]);
                                break;
                            }
                            else
                            {
                                ed.WriteMessage("\n" + name + ": " + labelsets[i] + " label set does not exist.");
                                break;
                            }
                        }
                    }
                }
                tx.Commit();
            }
            // Regen redraws the drawing so the new styles and labels show at once.
            ed.Regen();
        }

        /// <summary>
        /// Lets the user pick alignments that have superelevation, then, on each superelevation
        /// curve, copies the full-superelevation cross slope onto the runout stations. A slope is
        /// copied only for the cross segments that are level at the curve's level point. Reports,
        /// per alignment, how many station slopes were set.
        /// </summary>
        public static void AdjustSuperelevationRunout()
        {
            Document AcDocument = Application.DocumentManager.MdiActiveDocument;
            Database db = AcDocument.Database;
            Editor ed = AcDocument.Editor;

            List<object> items = new List<object>();
            List<object> objectsWithSE = new List<object>();

            // Fills the dialog list with alignment names. The flags passed to the helper are taken
            // to mean that only alignments with superelevation are listed.
            foreach (string name in Alignments_Support.GetAlignmentNames(true, false))
            {
                objectsWithSE.Add(name);
            }

            using (ListBoxModalDialog dialog = new ListBoxModalDialog(objectsWithSE, "Adjust Superelevation Runout", "Alignments with Superelevation", true, ""))
            {
                if (Application.ShowModalDialog(Application.MainWindow.Handle, dialog, false) != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                foreach (string l in dialog.Selection)
                {
                    items.Add(l);
                }
            }

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (string l in items)
                {
                    // Counts individual slope assignments, not stations. One station that gets all
                    // four segments set adds 4.
                    int count = 0;
                    ObjectId id = Alignments_Support.GetAlignmentIdByName(l);
                    Alignment aliSE = tr.GetObject(id, OpenMode.ForWrite) as Alignment;

                    // The slope values and level flags are reset for every curve, so values never
                    // carry from one curve to the next.
                    foreach (SuperelevationCurve sec in aliSE.SuperelevationCurves)
                    {
                        double fullAOL = 0.0;
                        double fullPaved = 0.0;
                        double fullAgg = 0.0;
                        double fullEarth = 0.0;

                        bool existAOL = false;
                        bool existPaved = false;
                        bool existAgg = false;
                        bool existEarth = false;

                        SuperelevationCriticalStationCollection cSta = sec.CriticalStations;

                        // First pass over the critical stations: it gathers values without
                        // changing anything. If a curve has more than one ROCrown or LevelPoint
                        // station, the last one read wins.
                        foreach (SuperelevationCriticalStation critSta in cSta)
                        {
                            // The CrossSlopeROCrown station supplies the slope to copy for each of
                            // the four cross segments. GetSlope throws when a segment does not
                            // exist on the station, and the catch then records 0.0 for it.
                            if (critSta.StationType == SuperelevationStationType.CrossSlopeROCrown)
                            {
                                try
                                {
                                    fullAOL = critSta.GetSlope(SuperelevationCrossSegmentType.Outside);
                                }
                                catch
                                {
                                    fullAOL = 0.0;
                                }

                                try
                                {
                                    fullPaved = critSta.GetSlope(SuperelevationCrossSegmentType.Lanes);
                                }
                                catch
                                {
                                    fullPaved = 0.0;
                                }

                                try
                                {
                                    fullAgg = critSta.GetSlope(SuperelevationCrossSegmentType.Shoulder1);
                                }
                                catch
                                {
                                    fullAgg = 0.0;
                                }

                                try
                                {
                                    fullEarth = critSta.GetSlope(SuperelevationCrossSegmentType.Shoulder2);
                                }
                                catch
                                {
                                    fullEarth = 0.0;
                                }
                            }
                            // A segment counts as level when the absolute value of its slope at
                            // the level point is below 1E-5. For example, a slope of 0.000004
                            // qualifies, but 0.0001 does not. A segment whose slope cannot be read
                            // is treated as not level, so it is never written in the second pass.
                            if (critSta.StationType == SuperelevationStationType.LevelPoint)
                            {
                                try
                                {
                                    existAOL = Math.Abs(critSta.GetSlope(SuperelevationCrossSegmentType.Outside)) < 1E-5;
                                }
                                catch
                                {
                                    existAOL = false;
                                }

                                try
                                {
                                    existPaved = Math.Abs(critSta.GetSlope(SuperelevationCrossSegmentType.Lanes)) < 1E-5;
                                }
                                catch
                                {
                                    existPaved = false;
                                }

                                try
                                {
                                    existAgg = Math.Abs(critSta.GetSlope(SuperelevationCrossSegmentType.Shoulder1)) < 1E-5;
                                }
                                catch
                                {
                                    existAgg = false;
                                }

                                try
                                {
                                    existEarth = Math.Abs(critSta.GetSlope(SuperelevationCrossSegmentType.Shoulder2)) < 1E-5;
                                }
                                catch
                                {
                                    existEarth = false;
                                }
                            }
                        }

                        // Second pass: this one writes, and it runs only after the first pass has
                        // finished, so the slope values are complete before any station is
                        // changed.
                        foreach (SuperelevationCriticalStation critSta in cSta)
                        {
                            // Only the StartFullSuperelevation and EnterSuperelevation stations
                            // are changed. Each level segment gets the slope read at the ROCrown
                            // station.
                            if (critSta.StationType == SuperelevationStationType.StartFullSuperelevation || critSta.StationType == SuperelevationStationType.EnterSuperelevation)
                            {
                                if (existAOL)
                                {
                                    critSta.SetSlope(SuperelevationCrossSegmentType.Outside, fullAOL);
                                    count += 1;
                                }
                                if (existPaved)
                                {
                                    critSta.SetSlope(SuperelevationCrossSegmentType.Lanes, fullPaved);
                                    count += 1;
                                }
                                if (existAgg)
                                {
                                    critSta.SetSlope(SuperelevationCrossSegmentType.Shoulder1, fullAgg);
                                    count += 1;
                                }
                                if (existEarth)
                                {
                                    critSta.SetSlope(SuperelevationCrossSegmentType.Shoulder2, fullEarth);
                                    count += 1;
                                }
                            }
                        }
                    }
                    ed.WriteMessage("\n" + count.ToString() + " stations updated for alignment " + l);
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Builds utility alignments from the linework inside a beam-guard block, relative to a
        /// reference alignment that the user picks. The block's station and side on that alignment
        /// name both the target folder and each new alignment. Each line or polyline in the block
        /// definition becomes one alignment, with a style chosen from the layer it sits on.
        /// </summary>
        public static void CreateAlignmentsFromBeamguardBlock()
        {
            Document AcDocument = Application.DocumentManager.MdiActiveDocument;
            Editor ed = AcDocument.Editor;
            Database db = AcDocument.Database;
            CivilDocument civilDocument = CivilApplication.ActiveDocument;

            PromptEntityOptions peo = new PromptEntityOptions("\nSelect DalnoLio Beamguard Block: ");
            peo.SetRejectMessage("\nNot a Block");
            peo.AddAllowedClass(typeof(BlockReference), false);
            peo.AllowNone = false;
            peo.AllowObjectOnLockedLayer = true;

            PromptEntityResult per = ed.GetEntity(peo);

            if (per.Status != PromptStatus.OK)
            {
                return;
            }

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ObjectId blkId = per.ObjectId;
                BlockReference br = tr.GetObject(blkId, OpenMode.ForRead) as BlockReference;
                // The name check uses DynamicBlockTableRecord, so a dynamic block's anonymous
                // instance is still recognised by its base definition name.
                BlockTableRecord bd = tr.GetObject(br.DynamicBlockTableRecord, OpenMode.ForRead) as BlockTableRecord;

                if (!bd.Name.StartsWith("BG EAT"))
                {
                    ed.WriteMessage("\nInvalid Block Selection. Must be a DalnoLio Beamguard EAT block.");
                    // Returning here leaves the using block, which disposes the transaction
                    // without committing it. Nothing has been changed at this point.
                    return;
                }

                PromptEntityOptions peo2 = new PromptEntityOptions("\nSelect reference Alignment: ");
                peo2.SetRejectMessage("\nNot an Alignment");
                peo2.AddAllowedClass(typeof(Alignment), false);
                peo2.AllowNone = false;
                peo2.AllowObjectOnLockedLayer = true;

                PromptEntityResult per2 = ed.GetEntity(peo2);

                if (per2.Status != PromptStatus.OK)
                {
                    return;
                }

                Alignment refAlign = tr.GetObject(per2.ObjectId, OpenMode.ForRead) as Alignment;
                string refName = refAlign.Name;

                Point3d loc = br.Position;
                double refStation = double.NaN;
                double refOffset = double.NaN;

                // The station and offset are found from the block's insertion point, measured in
                // plan only.
                refAlign.StationOffset(loc.X, loc.Y, ref refStation, ref refOffset);

                string offAbv;

                // A zero or negative offset counts as the left side, so a block exactly on the
                // alignment is labelled "-L".
                if (refOffset <= 0.0)
                {
                    offAbv = "-L";
                }
                else
                {
                    offAbv = "-R";
                }

                // Turns the station text into a rounded whole-station label. For example,
                // "12+34.56" becomes "1234.56", which rounds to 1235 and then gets a "+" before
                // its last two digits, giving "12+35". The station string can include station
                // equations.
                string staStr = Math.Round(Convert.ToDouble(refAlign.GetStationStringWithEquations(refStation).Replace("+", "")), 0).ToString();
                string staLabel = staStr.Insert((staStr.Length - 2), "+");

                ObjectId baseFolderId = FolderUtil.GetAlignmentRootFolder(AlignmentType.Utility, db);

                Folder alignFolders = tr.GetObject(baseFolderId, OpenMode.ForWrite) as Folder;
                string folderName = "BG-" + staLabel + offAbv;
                // GetFolder returns a null id when no folder has this name, so a folder left by an
                // earlier run for the same station and side is reused.
                ObjectId targetFolderId = alignFolders.GetFolder(folderName);

                if (targetFolderId.IsNull)
                {
                    targetFolderId = alignFolders.CreateFolder("BG-" + staLabel + offAbv);
                }

                Folder targetFolder = tr.GetObject(targetFolderId, OpenMode.ForWrite) as Folder;

                Matrix3d mat = br.BlockTransform;
                ObjectId btrId = br.BlockTableRecord;
                BlockTableRecord btr = tr.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;

                // styleId is declared outside the loop. When a named style lookup below throws,
                // the empty catch keeps the style used for the previous entity, or this first
                // style if none was set yet.
                ObjectId styleId = civilDocument.Styles.AlignmentStyles[0];    //default to first style in list

                // The block definition is walked rather than the reference, so the geometry is in
                // block coordinates and is moved into the drawing below with the block transform.
                foreach (ObjectId id in btr)
                {
                    if (id.ObjectClass.DxfName == "LWPOLYLINE" || id.ObjectClass.DxfName == "LINE")
                    {
                        Autodesk.AutoCAD.DatabaseServices.Entity enLY = tr.GetObject(id, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity;
                        string pLOld = enLY.Layer;

                        Curve cu = (Curve)enLY;
                        // Skips entities on layer "0" and zero-length curves. The length is the
                        // distance along the curve from its start to its end point.
                        if (pLOld != "0" && cu.GetDistanceAtParameter(cu.GetParameterAtPoint(cu.EndPoint)) > 0.0)
                        {
                            string pL;

                            // The layer name is tested by substring in this order, and the first
                            // match wins. A layer that contains both "ShldPaved" and "Grading" is
                            // therefore treated as a paved shoulder. The prefix chosen here goes
                            // into the alignment name.
                            switch (pLOld)
                            {
                                case string p when p.Contains("ShldPaved"):
                                    {
                                        try
                                        {
                                            styleId = civilDocument.Styles.AlignmentStyles["RDWY Shoulder Paved"];
                                        }
                                        catch { }
                                        pL = "EPS-";
                                        break;
                                    }
                                case string p when p.Contains("Break_10"):
                                    {
                                        try
                                        {
                                            styleId = civilDocument.Styles.AlignmentStyles["RDWY Shoulder Aggregate"];
                                        }
                                        catch { }
                                        pL = "EGS-";
                                        break;
                                    }
                                case string p when p.Contains("ShldAgg"):
                                    {
                                        try
                                        {
                                            styleId = civilDocument.Styles.AlignmentStyles["RDWY Shoulder Aggregate"];
                                        }
                                        catch { }
                                        pL = "Hinge-";
                                        break;
                                    }
                                case string p when p.Contains("Grading"):
                                    {
                                        try
                                        {
                                            styleId = civilDocument.Styles.AlignmentStyles["ALI Proposed"];
                                        }
                                        catch { }
                                        pL = "GrdLine-";
                                        break;
                                    }
                                default:
                                    {
                                        try
                                        {
                                            // Picks "RDWY Beam Guard LT" or "RDWY Beam Guard RT"
                                            // from the second character of "-L" or "-R".
                                            styleId = civilDocument.Styles.AlignmentStyles["RDWY Beam Guard " + offAbv[1].ToString() + "T"];
                                        }
                                        catch { }
                                        pL = "Rail-";
                                        break;
                                    }
                            }

                            // For example, a reference alignment "Main" on the left at 12+35 with
                            // rail linework gives "Main-L-BG-Rail-12+35". If that name is already
                            // taken, "(1)", then "(2)" and so on are appended until the name is
                            // free.
                            string finalName = refName + offAbv + "-BG-" + pL + staLabel;
                            List<string> refNames = Alignments_Support.GetAlignmentNames(false);
                            int i = 1;
                            while (refNames.Contains(finalName))
                            {
                                finalName = refName + offAbv + "-BG-" + pL + staLabel + "(" + i.ToString() + ")";
                                ++i;
                            }
                            refNames.Add(finalName);

                            // Each alignment gets its own layer named "P_ALI_" plus its name, with
                            // ACI colour 3 and a 0.40 mm lineweight. The layer id is then read
                            // back from the layer table by that name.
                            Layers_Support.CreateLayer("P_ALI_" + finalName, Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 3), LineWeight.LineWeight040, null, "Proposed Alignment", true);

                            ObjectId layId = ((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead))["P_ALI_" + finalName];

                            // Falls back to the first label set when "_No Labels" is missing,
                            // because the lookup by name throws and the catch leaves the default
                            // in place.
                            ObjectId labId = civilDocument.Styles.LabelSetStyles.AlignmentLabelSetStyles[0];    //default to first style in list

                            try
                            {
                                labId = civilDocument.Styles.LabelSetStyles.AlignmentLabelSetStyles["_No Labels"];
                            }
                            catch { }

                            // The alignment is created empty, with no site, and is opened below so
                            // its geometry can be added.
                            ObjectId aliId = Alignment.Create(civilDocument, finalName, ObjectId.Null, layId, styleId, labId, AlignmentType.Utility);

                            Alignment finalAlign = tr.GetObject(aliId, OpenMode.ForWrite) as Alignment;

                            // GetGeCurve returns geometry in block-definition space. Applying the
                            // block transform places it where the block reference sits in the
                            // drawing.
                            Autodesk.AutoCAD.Geometry.Curve3d transCurve = cu.GetGeCurve();
                            transCurve.TransformBy(mat);

                            double startStation = double.NaN;
                            double startOffset = double.NaN;
                            bool startOutside = false;
                            double endStation = double.NaN;
                            double endOffset = double.NaN;
                            bool endOutside = false;

                            Point3d startPoint = transCurve.StartPoint;
                            Point3d endPoint = transCurve.EndPoint;

                            // The endpoints are located on the reference alignment. The
                            // out-of-range flags tell whether either end lies beyond the
                            // alignment's station limits.
                            refAlign.StationOffsetAcceptOutOfRange(startPoint.X, startPoint.Y, ref startStation, ref startOffset, ref startOutside);
                            refAlign.StationOffsetAcceptOutOfRange(endPoint.X, endPoint.Y, ref endStation, ref endOffset, ref endOutside);

                            if (!startOutside && !endOutside && (endStation < startStation))
                            {
                                transCurve.GetReverseParameterCurve();
                            }

                            // Polylines come back as composite curves and are broken into their
                            // segments. Straight segments become fixed lines and the rest are
                            // treated as circular arcs. An arc whose normal points down (Z < 0) is
                            // passed as clockwise.
                            if (transCurve.GetType() == typeof(Autodesk.AutoCAD.Geometry.CompositeCurve3d))
                            {
                                CompositeCurve3d cc3d = (CompositeCurve3d)transCurve;
                                foreach (Autodesk.AutoCAD.Geometry.Curve3d curve in cc3d.Explode(transCurve.GetInterval()))
                                {
                                    if (curve.IsLinear(out Line3d line3d))
                                    {
                                        finalAlign.Entities.AddFixedLine(curve.StartPoint, curve.EndPoint);
                                        line3d.Dispose();
                                    }
                                    else
                                    {
                                        CircularArc3d cArc = (CircularArc3d)curve;
                                        finalAlign.Entities.AddFixedCurve(cArc.StartPoint, cArc.EndPoint, cArc.Radius, (cArc.Normal.Z < 0.0));
                                        cArc.Dispose();
                                    }
                                }
                            }
                            else
                            {
                                // A LINE entity gives a single linear curve, so one fixed line
                                // covers it.
                                finalAlign.Entities.AddFixedLine(transCurve.StartPoint, transCurve.EndPoint);
                            }

                            transCurve.Dispose();
                            // The new alignment is filed under the station/side folder found or
                            // created above.
                            targetFolder.AddEntity(aliId);
                        }
                    }
                }
                tr.Commit();
                ed.WriteMessage("\nProcess complete.  See '" + folderName + "' folder for alignments.");
            }
        }

        /// <summary>
        /// Passes the two style names straight to the shared curb-offset routine.
        /// </summary>
        public static void CreateCurbOffsetAlignments(string faceStyle = "RDWY Curb&Gutter Face", string backStyle = "RDWY Curb&Gutter Back")
        {
            CreateCurbOffsets.CreateCurbOffsetAlignments(faceStyle, backStyle);
        }

        /// <summary>
        /// Opens a modal dialog that builds an alignment from PI data, using the given default
        /// style and label set.
        /// </summary>
        public static void CreateAlignmentFromSDMSPIAli(string helpKey, string defaultStyle = "ALI Proposed", string defaultLabelSet = "1IN 100FT-Ticks 200' Major:100' Minor")
        {
            using (AlignFromPIAliModalDialog dialog = new AlignFromPIAliModalDialog(helpKey, defaultStyle, defaultLabelSet))
            {
                Application.ShowModalDialog(Application.MainWindow.Handle, dialog, false);
            }
        }

        /// <summary>
        /// Same as the PI-based command, but opens the dialog for PC/PT alignment data.
        /// </summary>
        public static void CreateAlignmentFromSDMSPCPTAli(string helpKey, string defaultStyle = "ALI Proposed", string defaultLabelSet = "1IN 100FT-Ticks 200' Major:100' Minor")
        {
            using (AlignFromPCPTAliModalDialog dialog = new AlignFromPCPTAliModalDialog(helpKey, defaultStyle, defaultLabelSet))
            {
                Application.ShowModalDialog(Application.MainWindow.Handle, dialog, false);
            }
        }

        public static void CheckIntersectionSightDistance(string helpKey, double objHeight = 3.5)
        {
            // The IsRunning check keeps only one intersection sight distance window open at a
            // time.
            if (!ISDModelessDialog.IsRunning)
            {
                ISDModelessDialog ISD = new ISDModelessDialog(helpKey, objHeight);
                Application.ShowModelessDialog(Application.MainWindow.Handle, ISD, false);
            }
        }

        public static void CheckProfileSightDistance(string helpKey, double eyeHeight = 3.5)
        {
            // The profile view is picked before the IsRunning check, so the user is still prompted
            // even when the window is already open. In that case, or when nothing is picked, no
            // dialog is shown.
            ObjectId pviid = DalnoLio.Acad.Doc_Support.SelectObject("\nSelect Profile View: ", "\nNot a Profile View", new List<string> { "ProfileView" }, true, true, true);
            if (!ProfileSSDModelessDialog.IsRunning && pviid != ObjectId.Null)
            {
                ProfileSSDModelessDialog SSD = new ProfileSSDModelessDialog(pviid, helpKey, eyeHeight);
                Application.ShowModelessDialog(Application.MainWindow.Handle, SSD, false);
            }
        }

        /// <summary>
        /// Opens the stopping sight distance window unless one is already running.
        /// </summary>
        public static void CheckSightDistance(string helpKey, double eyeHeight = 3.5)
        {
            if (!SSDModelessDialog.IsRunning)
            {
                SSDModelessDialog SSD = new SSDModelessDialog(helpKey, eyeHeight);
                Application.ShowModelessDialog(Application.MainWindow.Handle, SSD, false);
            }
        }

        /// <summary>
        /// Places copies of a template station/offset label wherever the chosen objects cross lines
        /// drawn across a baseline alignment. These lines are set at a fixed station increment
        /// between two picked stations. The template's style, marker and reference text targets are
        /// copied onto every new label.
        /// </summary>
        public static void CreateStaIncLbls()
        {
            Document AcDocument = Application.DocumentManager.MdiActiveDocument;
            Editor ed = AcDocument.Editor;
            Database db = AcDocument.Database;
            CivilDocument civilDocument = CivilApplication.ActiveDocument;

            ObjectId labId = DalnoLio.Acad.Doc_Support.SelectObject("\nSelect Alignment station/offset Label as template: ", "\nNot a Label", new List<string> { "StationOffsetLabel" }, false, true, true);
            if (labId == ObjectId.Null)
            {
                return;
            }

            ObjectId referId = DalnoLio.Acad.Doc_Support.SelectObject("\nSelect baseline Alignment: ", "\nNot an Alignment", new List<string> { "Alignment" }, false, true, true);
            if (referId == ObjectId.Null)
            {
                return;
            }

            PromptIntegerOptions pioStaIn = new PromptIntegerOptions("\nStation increment: ");
            pioStaIn.DefaultValue = 25;
            pioStaIn.UseDefaultValue = true;
            // The lower limit of 1 keeps the station increment positive.
            pioStaIn.LowerLimit = 1;
            PromptIntegerResult pirStaIn = ed.GetInteger(pioStaIn);
            if (pirStaIn.Status != PromptStatus.OK)
            {
                return;
            }
            int staInc = pirStaIn.Value;

            // The object filter is a comma-separated list of DXF type names, covering polylines,
            // splines, alignments, feature lines and survey figures.
            ObjectIdCollection sourceIds = DalnoLio.Acad.Doc_Support.SelectObjects("\nSelect objects to be labeled: ", "POLYLINE,LWPOLYLINE,POLYLINE2D,POLYLINE3D,SPLINE,AECC_ALIGNMENT,AECC_FEATURE_LINE,AECC_AUTO_CORRIDOR_FEATURE_LINE,AECC_AUTO_FEATURE_LINE,AECC_SVFIGURE", false);

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;

                StationOffsetLabel labTemplate = tr.GetObject(labId, OpenMode.ForRead) as StationOffsetLabel;

                List<ObjectId> cmpId = new List<ObjectId>();
                List<ObjectId> refId = new List<ObjectId>();

                // Only text components that have a reference text target are kept. For other
                // components, GetReferenceTextTarget throws and the catch skips both lists, so
                // cmpId[i] and refId[i] always belong together.
                foreach (ObjectId l in labTemplate.GetTextComponentIds())
                {
                    try
                    {
                        refId.Add(labTemplate.GetReferenceTextTarget(l));
                        cmpId.Add(l);
                    }
                    catch
                    {
                    }
                }

                ObjectId staLblStyleId = labTemplate.StyleId;
                ObjectId staLblMarkStyleId = labTemplate.AnchorMarkerStyleId;
                // A template with no anchor marker gets the "_No Display" marker style.
                if (staLblMarkStyleId.IsNull)
                {
                    staLblMarkStyleId = civilDocument.Styles.MarkerStyles["_No Display"];
                }

                Alignment refLine = tr.GetObject(referId, OpenMode.ForRead) as Alignment;
                double sta1 = double.NaN;
                double sta2 = double.NaN;
                double off = double.NaN;
                bool outOfRange = true;

                // Keeps asking for a point until it falls within the alignment's station range.
                // Cancelling at any prompt returns without committing, which discards the
                // transaction.
                while (outOfRange)
                {
                    PromptPointOptions ppo = new PromptPointOptions("\nPick start station: ");
                    PromptPointResult ppr = ed.GetPoint(ppo);
                    if (ppr.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    // Picked points are in the current UCS and are converted to world coordinates
                    // before the station lookup.
                    Point3d picPt = ppr.Value.TransformBy(ed.CurrentUserCoordinateSystem);
                    refLine.StationOffsetAcceptOutOfRange(picPt.X, picPt.Y, ref sta1, ref off, ref outOfRange);
                    if (outOfRange)
                    {
                        ed.WriteMessage("\nSelected point is out of the alignment range.");
                    }
                }

                // The flag is reset, or the loop for the end station would not run at all.
                outOfRange = true;

                while (outOfRange)
                {
                    PromptPointOptions ppo = new PromptPointOptions("\nPick end station: ");
                    PromptPointResult ppr = ed.GetPoint(ppo);
                    if (ppr.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    Point3d picPt = ppr.Value.TransformBy(ed.CurrentUserCoordinateSystem);
                    refLine.StationOffsetAcceptOutOfRange(picPt.X, picPt.Y, ref sta2, ref off, ref outOfRange);
                    if (outOfRange)
                    {
                        ed.WriteMessage("\nSelected point is out of the alignment range.");
                    }
                }

                foreach (double s in Alignments_Support.GetRawStationSet(referId, sta1, sta2, staInc))
                {
                    double lx = double.NaN;
                    double ly = double.NaN;
                    // Builds a 400-unit line across the baseline at station s, from offset -200 to
                    // offset +200. The objects to label are intersected with this line.
                    refLine.PointLocation(s, -200.0, ref lx, ref ly);
                    Point3d lP1 = new Autodesk.AutoCAD.Geometry.Point3d(lx, ly, 0.0);

                    refLine.PointLocation(s, 200.0, ref lx, ref ly);
                    Point3d lP2 = new Autodesk.AutoCAD.Geometry.Point3d(lx, ly, 0.0);

                    Autodesk.AutoCAD.DatabaseServices.Line l = new Autodesk.AutoCAD.DatabaseServices.Line(lP1, lP2);
                    // UpgradeOpen is called on each pass. The line is added to model space and
                    // then erased after its station has been processed.
                    btr.UpgradeOpen();
                    btr.AppendEntity(l);
                    tr.AddNewlyCreatedDBObject(l, true);
                    foreach (ObjectId i in sourceIds)
                    {
                        Curve line = (Curve)tr.GetObject(i, OpenMode.ForRead);
                        // Each source curve is flattened onto the world XY plane, so a 3D polyline
                        // or feature line is intersected in plan with the 2D crossing line.
                        Curve proj = line.GetOrthoProjectedCurve(new Autodesk.AutoCAD.Geometry.Plane());

                        Point3dCollection pC = new Point3dCollection();
                        // ExtendArgument extends the crossing line, so objects that lie beyond the
                        // ±200 offsets are still hit.
                        proj.IntersectWith(l, Intersect.ExtendArgument, pC, IntPtr.Zero, IntPtr.Zero);

                        proj.Dispose();
                        line.Dispose();

                        foreach (Point3d p in pC)
                        {
                            ObjectId createId;

                            // When the labelled object is itself an alignment, the label is
                            // attached to that alignment. Every other object gets a label attached
                            // to the baseline at the crossing point.
                            if (line.GetType() == typeof(Alignment))
                            {
                                createId = StationOffsetLabel.Create(i, staLblStyleId, staLblMarkStyleId, new Point2d(p.X, p.Y));
                            }
                            else
                            {
                                createId = StationOffsetLabel.Create(referId, staLblStyleId, staLblMarkStyleId, new Point2d(p.X, p.Y));
                            }

                            // Copies each reference text target from the template onto the
                            // matching component of the new label. This relies on component ids
                            // from the template also being valid for the copy.
                            if (cmpId.Count > 0)
                            {
                                StationOffsetLabel l2 = tr.GetObject(createId, OpenMode.ForWrite) as StationOffsetLabel;

                                for (int i2 = 0; i2 < cmpId.Count; i2++)
                                {
                                    l2.SetReferenceTextTarget(cmpId[i2], refId[i2]);
                                }
                            }
                        }
                    }

                    l.Erase();
                }
                tr.Commit();
            }
        }
    }
}
