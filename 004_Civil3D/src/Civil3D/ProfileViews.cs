/*
 * Interactively resets the elevation range of one or more Civil 3D profile views. It takes the
 * profile views from the pickfirst selection or from a filtered prompt. It then asks for a minimum
 * elevation, or Same to keep each view's own minimum, and for how to derive the maximum: New adds
 * a height to the minimum, Same keeps each view's current height, and Elevation takes an absolute
 * maximum. All chosen views are then switched to a user-specified range inside one locked
 * transaction, skipping split views and views whose range would invert. Any cancelled prompt ends
 * the routine before anything is changed.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Settings;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using EditorCmd = Autodesk.AutoCAD.EditorInput.Editor;

namespace DalnoLio.Civil3D {
    public static class ProfileViews {
        public static void ProfileViewElevRange() {
            Document acDoc = AcApp.DocumentManager.MdiActiveDocument;
            EditorCmd ed = acDoc.Editor;
            Database db = acDoc.Database;
            ObjectIdCollection profileViewsIds = new ObjectIdCollection();

            // ........Select Profile Views ..............
            TypedValue[] typedValue = new TypedValue[1];
            // The DXF start name limits the fallback selection prompt to profile view entities.
            typedValue.SetValue(new TypedValue((int)DxfCode.Start, "AECC_PROFILE_VIEW"), 0);
            SelectionFilter filter = new SelectionFilter(typedValue);

            // Use Selected Object Filter
            PromptSelectionOptions pSelOptions = new PromptSelectionOptions();
            pSelOptions.AllowDuplicates = false;
            pSelOptions.MessageForAdding = "\nSelect Profile Views: ";
            // Objects already selected before the command (pickfirst) are used directly only when
            // every one of them is a profile view; otherwise the user is prompted.
            PromptSelectionResult psr = ed.SelectImplied();
            bool allProfileView = true;
            if (psr.Status == PromptStatus.OK) {
                foreach (ObjectId id in psr.Value.GetObjectIds()) {
                    if (id.ObjectClass.DxfName != "AECC_PROFILE_VIEW") {
                        allProfileView = false;
                    }
                }
                // A mixed pickfirst set is discarded rather than filtered, so the user reselects
                // through the prompt.
                if (allProfileView && !psr.Value.GetObjectIds()[0].IsNull) {
                    foreach (ObjectId id in psr.Value.GetObjectIds()) {
                        profileViewsIds.Add(id);
                    }
                    // Clears the pickfirst set once its ids have been copied.
                    ed.SetImpliedSelection(new ObjectId[] { });
                } else {
                    psr = ed.GetSelection(pSelOptions, filter);
                    if (psr.Status != PromptStatus.OK) {
                        return;
                    } else {
                        foreach (ObjectId id in psr.Value.GetObjectIds()) {
                            profileViewsIds.Add(id);
                        }
                    }
                }
            } else {
                psr = ed.GetSelection(pSelOptions, filter);
                if (psr.Status != PromptStatus.OK) {
                    return;
                } else {
                    foreach (ObjectId id in psr.Value.GetObjectIds()) {
                        profileViewsIds.Add(id);
                    }
                }
            }

            // .....Get Minimum Elevation......
            bool minimumExists = false;
            PromptDoubleOptions pDblOpts = new PromptDoubleOptions("\nEnter Minimum Elevation: ");
            pDblOpts.AllowNone = false;
            pDblOpts.Keywords.Add("Same");
            // Typing Same returns the Keyword status instead of a number and sets minimumExists,
            // so each view keeps its own current minimum, which is read later inside the loop.
            PromptDoubleResult pDblRes = ed.GetDouble(pDblOpts);
            if (pDblRes.Status != PromptStatus.OK) {
                if (pDblRes.Status == PromptStatus.Keyword) {
                    minimumExists = true;
                } else {
                    return;
                }
            }
            // When the Same keyword was used, this value is never used, because initMinimum is
            // replaced per view before it is read.
            double initMinimum = pDblRes.Value;

            // ..........Determine desired height by: ..............
            PromptKeywordOptions pKeyOpts = new PromptKeywordOptions("");
            pKeyOpts.Message = "Determine height by:  ";
            pKeyOpts.Keywords.Add("New");
            // Same is offered as a height option only when an explicit minimum was typed; with the
            // Same minimum, New becomes the default. Example: minimum 100 and Same on a view
            // spanning 200 to 260 gives 100 to 160.
            if (!minimumExists) {
                pKeyOpts.Keywords.Add("Same");
                pKeyOpts.Keywords.Default = "Same";
            } else {
                pKeyOpts.Keywords.Default = "New";
            }
            pKeyOpts.Keywords.Add("Elevation");
            pKeyOpts.AllowNone = false;
            pKeyOpts.AllowArbitraryInput = false;
            PromptResult pKeyRes = ed.GetKeywords(pKeyOpts);
            if (pKeyRes.Status != PromptStatus.OK) {
                return;
            }

            string keyword = pKeyRes.StringResult;
            // Starts at -5000 so the Elevation loop below prompts at least once for any minimum
            // above that value; in the New branch it is overwritten with the height.
            double initMaximum = -5000;

            // .......Set to Elevation........
            if (keyword == "Elevation") {
                if (!minimumExists) {
                    // Re-prompts while the maximum is below the typed minimum. With the Same
                    // minimum no check is made here, because each view's minimum is only known
                    // inside the loop.
                    while (initMaximum < initMinimum) {
                        pDblOpts = new PromptDoubleOptions("\nEnter maximum elevation greater than " + initMinimum + ".: ");
                        pDblOpts.AllowNone = true;
                        pDblRes = ed.GetDouble(pDblOpts);
                        if (pDblRes.Status != PromptStatus.OK) {
                            return;
                        }

                        initMaximum = pDblRes.Value;
                        if (initMaximum <= initMinimum) {
                            ed.WriteMessage("\nElevation must be greater than " + initMinimum + ".");
                        }
                    }
                } else {
                    pDblOpts = new PromptDoubleOptions("\nEnter maximum elevation: ");
                    pDblOpts.AllowNone = true;
                    pDblRes = ed.GetDouble(pDblOpts);
                    if (pDblRes.Status != PromptStatus.OK) {
                        return;
                    }

                    initMaximum = pDblRes.Value;
                }
            }

            // .......Add New Height.......
            if (keyword == "New") {
                pDblOpts = new PromptDoubleOptions("\nEnter desired height: ");
                pDblOpts.AllowNone = true;
                // The height must be positive; each view's maximum is later computed as its
                // minimum plus this height.
                pDblOpts.AllowNegative = false;
                pDblOpts.AllowZero = false;
                pDblRes = ed.GetDouble(pDblOpts);
                if (pDblRes.Status != PromptStatus.OK) {
                    return;
                }

                initMaximum = pDblRes.Value;
            }

            // .........Adjust Elevation...........
            using (DocumentLock docLock = acDoc.LockDocument()) {
                using (Transaction tr = db.TransactionManager.StartTransaction()) {
                    foreach (ObjectId id in profileViewsIds) {
                        ProfileView profView = tr.GetObject(id, OpenMode.ForWrite) as ProfileView;
                        // Split profile views are reported and left unchanged.
                        if (profView.SplitProfileView) {
                            ed.WriteMessage("\nProfile View '" + profView.Name + "' was skipped: (function does not support split profile views)");
                        } else {
                            // The original range mode is saved so it can be restored if this view
                            // is skipped.
                            ElevationRangeType rangeType = profView.ElevationRangeMode;
                            profView.ElevationRangeMode = ElevationRangeType.UserSpecified;
                            if (minimumExists) {
                                // With the Same minimum, each view's existing minimum becomes the
                                // base for its new maximum.
                                initMinimum = profView.ElevationMin;
                            }

                            double currentHeight = profView.ElevationMax - profView.ElevationMin;
                            double valueMax = initMaximum;
                            // Example with minimum 100 on a view spanning 120 to 170: New with
                            // height 30 gives a maximum of 130, Same gives 100 + 50 = 150, and
                            // Elevation uses the typed maximum as it is.
                            switch (keyword) {
                                case "New":
                                    valueMax = initMinimum + initMaximum;
                                    break;
                                case "Same":
                                    valueMax = initMinimum + currentHeight;
                                    break;
                                case "Elevation":
                                    // Pre-defined above.
                                    break;
                                default:
                                    break;
                            }
                            // An inverted range can arise when Elevation is used with the Same
                            // minimum, because the typed maximum was never checked against each
                            // view's own minimum.
                            if (initMinimum > valueMax) {
                                ed.WriteMessage("\nProfile View '" + profView.Name + "' was skipped: (minimum elevation > maximum elevation)");
                                profView.ElevationRangeMode = rangeType;
                            } else if (initMinimum < profView.ElevationMax) {
                                profView.ElevationMin = initMinimum;
                                profView.ElevationMax = valueMax;
                            } else {
                                profView.ElevationMax = valueMax;
                                profView.ElevationMin = initMinimum;
                            }
                        }
                    }
                    tr.Commit();
                }
            }
        }
    }
}
