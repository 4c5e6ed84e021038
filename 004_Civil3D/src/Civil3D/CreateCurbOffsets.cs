/*
 * Creates offset alignments at a face offset and a back offset from alignments the user picks, on
 * whichever side of each alignment the user clicks. CreateCurbOffsetAlignments resolves the two
 * styles, calls SetOffsets until at least one offset is nonzero or the user cancels, then loops.
 * On each pass, SelectAlignment returns an alignment and sets the station range, a side point sets
 * the sign of the offsets, and one transaction per pass builds the face and back alignments. The
 * static properties carry the offsets and stations between these methods and between passes. A
 * value of -1 in either offset means the user cancelled.
 */
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using DalnoLio.Acad;

namespace DalnoLio.Civil3D
{
    class CreateCurbOffsets
    {
        /// <summary>
        /// Offsets the user enters. They are never negative when entered, so -1 can only mean the
        /// user cancelled. They are also sign-flipped in place while one alignment is being
        /// processed.
        /// </summary>
        private static double FaceOs { get; set; }
        private static double BackOs { get; set; }
        /// <summary>
        /// Station range set by SelectAlignment on each pass. The two stations may be in either
        /// order.
        /// </summary>
        private static double StartSta { get; set; }
        private static double EndSta { get; set; }
        /// <summary>
        /// Create face and/or back offset alignments.
        /// </summary>
        /// <param name="faceStyle">Name of the face offset alignment style</param>
        /// <param name="backStyle">Name of the back offset alignment style</param>
        public static void CreateCurbOffsetAlignments(string faceStyle, string backStyle)
        {
            AcadApp.Document doc = AcadApp.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            CivilDocument civDoc = CivilApplication.ActiveDocument;

            List<string> aliNames = Alignments_Support.GetAlignmentNames(false);

            Autodesk.Civil.DatabaseServices.Styles.AlignmentStyleCollection aliStyles = civDoc.Styles.AlignmentStyles;
            // A style name that is missing from the drawing falls back to the first alignment
            // style, so creation still gets a valid style id.
            ObjectId faceLabel = ObjectId.Null;
            if (aliStyles.Contains(faceStyle))
            {
                faceLabel = aliStyles[faceStyle];
            }
            else
            {
                faceLabel = aliStyles[0];
            }

            ObjectId backLabel = ObjectId.Null;
            if (aliStyles.Contains(backStyle))
            {
                backLabel = aliStyles[backStyle];
            }
            else
            {
                backLabel = aliStyles[0];
            }


            FaceOs = 0;
            BackOs = 0;
            // Repeats while both offsets are zero, because then nothing would be created. It stops
            // once either value is nonzero, or once SetOffsets writes -1 on cancel.
            while (FaceOs == 0 && BackOs == 0) //GetOffsets
            {
                SetOffsets();
                if (FaceOs == 0 && BackOs == 0)
                {
                    ed.WriteMessage("\nNo offset values entered.");
                }
            }
            if (FaceOs == -1 || BackOs == -1)
            {
                return;
            }


            // The loop only ends by returning, either when SelectAlignment returns ObjectId.Null
            // or when the side pick is cancelled.
            bool isLoop = true;
            while (isLoop)
            {
                ObjectId aliID = SelectAlignment();
                if (aliID == ObjectId.Null)
                {
                    return;
                }

                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    Alignment ali = trans.GetObject(aliID, OpenMode.ForRead) as Alignment;
                    PromptPointOptions sidePtOpts = new PromptPointOptions("\nPick side: ")
                    {
                        AllowArbitraryInput = false,
                        AllowNone = false,
                    };

                    bool isAliRange = true;
                    double station = double.NaN;
                    double offset = double.NaN;
                    // The loop repeats while the flag from StationOffsetAcceptOutOfRange is true,
                    // which is treated as the point lying outside the alignment's stations.
                    while (isAliRange)
                    {
                        PromptPointResult sidePtRes = ed.GetPoint(sidePtOpts);
                        if (sidePtRes.Status != PromptStatus.OK)
                        {
                            // Leaving here disposes the transaction without committing. Nothing
                            // has been created yet in this pass, so alignments from earlier passes
                            // stay.
                            return;
                        }
                        Point3d sidePt = sidePtRes.Value.TransformBy(ed.CurrentUserCoordinateSystem);
                        ali.StationOffsetAcceptOutOfRange(sidePt.X, sidePt.Y, ref station, ref offset, ref isAliRange);
                        if (isAliRange)
                        {
                            ed.WriteMessage("\nPick a point in the alignment range.");
                        }
                        // A point exactly on the alignment gives no side, so it forces another
                        // pick even when the point is in range.
                        if (offset == 0)
                        {
                            isAliRange = true;
                        }
                    }

                    // The stored offsets may still be negative from the previous pass, so they are
                    // reset to positive first. For example, with a face offset of 0.5, a pick at
                    // offset -3.2 makes it -0.5, and the next pass starts from 0.5 again.
                    FaceOs = Math.Abs(FaceOs);
                    BackOs = Math.Abs(BackOs);
                    if (offset < 0)
                    {
                        FaceOs *= -1;
                        BackOs *= -1;
                    }


                    if (FaceOs != 0)
                    {
                        #region Create Alignment
                        int testIndex = 1;
                        // Flag and flange suffixes are stripped only in these exact casings before
                        // "-Face" is added, so "A-Flag" becomes "A-Face". If that name is taken,
                        // the fallback uses the unstripped name, giving "A-Flag-Face1", then
                        // "A-Flag-Face2", and so on.
                        string faceName = ali.Name.Replace("-Flag", "").Replace("-Flange", "").Replace("-FLAG", "").Replace("-FLANGE", "") + "-Face";
                        while (aliNames.Contains(faceName))
                        {
                            faceName = ali.Name + "-Face" + testIndex.ToString();
                            testIndex++;
                        }
                        // aliNames is read once at the start, so each new name is added to keep
                        // names made later in the same command unique.
                        aliNames.Add(faceName);

                        ObjectId lyrID = Layers_Support.CreateDefaultObjectLayer(Autodesk.Civil.Settings.SettingsObjectLayerType.Alignment, faceName);
                        // Min and Max order the stations, so picking 250 then 100 still offsets
                        // from 100 to 250.
                        ObjectId offID = Alignment.CreateOffsetAlignment(faceName, aliID, FaceOs, faceLabel, Math.Min(StartSta, EndSta), Math.Max(StartSta, EndSta));
                        Alignment offAli = trans.GetObject(offID, OpenMode.ForWrite) as Alignment;
                        offAli.LayerId = lyrID;
                        #endregion

                    }

                    if (BackOs != 0)
                    {
                        #region Create Alignment
                        int testIndex = 1;
                        // Same naming as the face alignment, with "-Back" in place of "-Face".
                        string backName = ali.Name.Replace("-Flag", "").Replace("-Flange", "").Replace("-FLAG", "").Replace("-FLANGE", "") + "-Back";
                        while (aliNames.Contains(backName))
                        {
                            backName = ali.Name + "-Back" + testIndex.ToString();
                            testIndex++;
                        }
                        aliNames.Add(backName);

                        ObjectId lyrID = Layers_Support.CreateDefaultObjectLayer(Autodesk.Civil.Settings.SettingsObjectLayerType.Alignment, backName);
                        ObjectId offID = Alignment.CreateOffsetAlignment(backName, aliID, BackOs, backLabel, Math.Min(StartSta, EndSta), Math.Max(StartSta, EndSta));
                        Alignment offAli = trans.GetObject(offID, OpenMode.ForWrite) as Alignment;
                        offAli.LayerId = lyrID;
                        #endregion
                    }


                    // Each pass commits its own alignments, so a later cancel keeps the ones
                    // already made.
                    trans.Commit();
                }
            }//while
        }
        /// <summary>
        /// Use user input to assign offset variables
        /// </summary>
        private static void SetOffsets()
        {
            // A cancel at the first prompt returns before the back prompt, leaving BackOs
            // unchanged. The caller's check on either value catches that case.
            Editor ed = AcadApp.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptDoubleOptions faceOsOpts = new PromptDoubleOptions("\nOffset to face (Enter to skip): ")
            {
                AllowNegative = false,
                AllowZero = true,
                AllowNone = true,
            };
            PromptDoubleResult faceOsRes = ed.GetDouble(faceOsOpts);
            if (faceOsRes.Status == PromptStatus.Cancel)
            {
                FaceOs = -1;
                return;
            }
            FaceOs = faceOsRes.Value;

            PromptDoubleOptions backOsOpts = new PromptDoubleOptions("\nOffset to back (Enter to skip): ")
            {
                AllowNegative = false,
                AllowZero = true,
                AllowNone = true,
            };
            PromptDoubleResult backOsRes = ed.GetDouble(backOsOpts);
            if (backOsRes.Status == PromptStatus.Cancel)
            {
                BackOs = -1;
                return;
            }
            BackOs = backOsRes.Value;
        }
        /// <summary>
        /// Allows user to select an alignment within the current drawing and the station range to offset.
        /// </summary>
        private static ObjectId SelectAlignment()
        {
            AcadApp.Document doc = AcadApp.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            PromptEntityOptions entOpts = new PromptEntityOptions("\nSelect Alignment: ")
            {
                AllowNone = false,
                AllowObjectOnLockedLayer = true,
            };
            // AutoCAD requires SetRejectMessage to be called before AddAllowedClass. The true
            // argument also accepts classes derived from Alignment.
            entOpts.SetRejectMessage("\nNot an Alignment");
            entOpts.AddAllowedClass(typeof(Alignment), true);
            // The "Offsets" keyword lets the user re-enter both offsets before picking. It can be
            // used any number of times.
            entOpts.Keywords.Add("Offsets");
            PromptEntityResult entRes = ed.GetEntity(entOpts);
            while (entRes.Status == PromptStatus.Keyword)
            {
                FaceOs = 0;
                BackOs = 0;
                // This is the same offset loop as in CreateCurbOffsetAlignments. A cancel here
                // ends the whole command, because the caller treats ObjectId.Null as the exit
                // signal.
                while (FaceOs == 0 && BackOs == 0) //GetOffsets
                {
                    SetOffsets();
                    if (FaceOs == 0 && BackOs == 0)
                    {
                        ed.WriteMessage("\nNo offset values entered.");
                    }
                }
                if (FaceOs == -1 || BackOs == -1)
                {
                    return ObjectId.Null;
                }
                entRes = ed.GetEntity(entOpts);
            }
            // Any other non-OK status falls through to the id read from entRes.
            if (entRes.Status == PromptStatus.Cancel)
            {
                return ObjectId.Null;
            }
            ObjectId aliID = entRes.ObjectId;

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                Alignment ali = trans.GetObject(aliID, OpenMode.ForRead) as Alignment;
                // The name is passed to the station helper, which appears to use it to pick its
                // alignment.
                string aliOriginalName = ali.Name;
                #region Determine Range
                PromptKeywordOptions rangeOpts = new PromptKeywordOptions("\nAlignment Range: ")
                {
                    AllowArbitraryInput = false,
                    AllowNone = false,
                };
                rangeOpts.Keywords.Add("Entire");
                rangeOpts.Keywords.Add("Pick");
                rangeOpts.Keywords.Default = "Entire";
                PromptResult rangeRes = ed.GetKeywords(rangeOpts);
                // Entire takes the alignment's full station span. For Pick, index 0 of the
                // helper's result is the station, and NaN aborts. Any other result also returns
                // ObjectId.Null, which ends the command.
                if (rangeRes.StringResult == "Entire")
                {
                    StartSta = ali.StartingStation;
                    EndSta = ali.EndingStation;
                }
                else if (rangeRes.StringResult == "Pick")
                {
                    StartSta = Alignments_Support.SelectStationOffset("\nSelect first point: ", aliOriginalName)[0];
                    if (double.IsNaN(StartSta))
                    {
                        return ObjectId.Null;
                    }

                    EndSta = Alignments_Support.SelectStationOffset("\nSelect second point: ", aliOriginalName)[0];
                    if (double.IsNaN(EndSta))
                    {
                        return ObjectId.Null;
                    }
                }
                else { return ObjectId.Null; }
                #endregion
                // The transaction only reads here, and the early returns dispose it without
                // committing.
                trans.Commit();
            }
            return aliID;
        }
    }
}
