/*
 * Batch-syncs Civil 3D drawings and offers editor helpers for selecting, highlighting, naming and
 * erasing entities. SyncFile drives one drawing end to end. It waits until the file is free and
 * opens it. It then queues synchronize and template commands and calls RebuildSurface or
 * RebuildCorridor for each listed object before saving and closing. Every step that prompts
 * through Common.TaskDialogAbortRetryIgnore turns the answer into the string "Ignore" or "Abort",
 * or loops again on retry. Callers pass "Abort" up to stop the batch. The other helpers act on the
 * active document's editor or database, each inside its own short transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using AcadDoc = Autodesk.AutoCAD.ApplicationServices.Document;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using CivilApp = Autodesk.Civil.ApplicationServices.CivilApplication;
using Entity = Autodesk.AutoCAD.DatabaseServices.Entity;
using Surface = Autodesk.Civil.DatabaseServices.Surface;

namespace DalnoLio.Acad
{
    class Doc_Support
    {
        #region Utility Methods
        /// <summary>
        /// paths[0][0] is the drawing to open. Every inner list then names an object to rebuild:
        /// index 1 holds "SURFACE", "CORRIDOR" or null, and index 2 holds the object's name.
        /// Returns "Good", "Ignore" or "Abort".
        /// </summary>
        internal static string SyncFile(List<List<string>> paths, string logPath, bool forceSync, string find, string replace, string remove)
        {
            DocumentCollection acDocMgr = AcadApp.DocumentManager;
            AcadDoc acDoc = null;
            string result = "Good";

            bool check = true;
            // Retry re-queries the lock state, so the dialog repeats until the file is freed or
            // the user picks Ignore or Abort.
            while (check)
            {
                // GetWhoHasInfo reports whether another session holds the file, which lets the
                // user close it before the open is attempted.
                var info = AcadApp.GetWhoHasInfo(paths[0][0]);
                if (info.IsFileLocked)
                {
                    string status = Common.TaskDialogAbortRetryIgnore(SyncProjectFilesModelessDialog.hndl, "Sync Project Files", $"'{paths[0][0]}' is open.", "Close the file and retry.");
                    if (status == "Ignore")
                    {
                        Common.WriteLog(logPath, DateTime.Now.ToString("H:mm:ss") + ": FILE OPEN OR READ-ONLY (skipped) - '" + paths[0][0] + "'", true);
                        result = "Ignore";
                        return result;
                    }
                    else if (status == "Abort")
                    {
                        Common.WriteLog(logPath, DateTime.Now.ToString("MM/dd/yy H:mm:ss") + ": PROCESS ABORTED.\n\n\n", true);
                        result = "Abort";
                        return result;
                    }
                    else
                    {
                        check = true;
                    }
                }
                else
                {
                    check = false;
                }
            }

            check = true;
            // Any exception from Open, not only a lock, leads to the same three-way dialog, and
            // Retry attempts the open again.
            while (check)
            {
                try
                {
                    // The false argument opens the drawing for writing, which the later QSAVE
                    // needs.
                    acDoc = DocumentCollectionExtension.Open(acDocMgr, paths[0][0], false);
                    check = false;
                }
                catch
                {
                    string status = Common.TaskDialogAbortRetryIgnore(SyncProjectFilesModelessDialog.hndl, "Sync Project Files", $"File error: Cannot open '{paths[0][0]}'.");
                    if (status == "Ignore")
                    {
                        result = "Ignore";
                        return result;
                    }
                    else if (status == "Abort")
                    {
                        Common.WriteLog(logPath, DateTime.Now.ToString("MM/dd/yy H:mm:ss") + ": PROCESS ABORTED.\n\n\n", true);
                        result = "Abort";
                        return result;
                    }
                    else
                    {
                        check = true;
                    }
                }
            }
            Common.WriteLog(logPath, DateTime.Now.ToString("H:mm:ss") + ": OPENED - '" + paths[0][0] + "'", true);
            // The commands below go through the COM ActiveDocument, not acDoc. They rely on the
            // drawing just opened being the active one. The trailing space in each string acts as
            // Enter.
            AcadApplication acadApp = Application.AcadApplication as AcadApplication;
            if (forceSync)
            {
                // With forceSync the forced variant runs, with "a" answering its first prompt.
                // Otherwise the plain SYNCHRONIZEREFERENCES command runs.
                acadApp.ActiveDocument.SendCommand("AECCFORCESYNCHRONIZEREFERENCES a ");
            }
            else
            {
                acadApp.ActiveDocument.SendCommand("SYNCHRONIZEREFERENCES ");
            }
            // This AutoLISP loop keeps issuing pause while CMDACTIVE is above zero. Queued
            // commands therefore do not run while the synchronize command still has a prompt open.
            acadApp.ActiveDocument.SendCommand("(while(>(getvar \"cmdactive\")0)(command pause)) ");
            Common.WriteLog(logPath, DateTime.Now.ToString("H:mm:ss") + ": References synchronized.", true);

            // Remapping runs when find and replace are both non-empty, or when remove is
            // non-empty. For example, find "" with replace "X" and remove "" skips it.
            if ((find != string.Empty && replace != string.Empty) || remove != string.Empty)
            {
                // Backslashes become forward slashes, so the values passed to the command line
                // below carry no backslashes.
                string findPath = find.Replace(@"\", "/");
                string replacePath = replace.Replace(@"\", "/");
                string removePath = remove.Replace(@"\", "/");
                string logFile = logPath.Replace(@"\", "/");
                Common.WriteLog(logPath, DateTime.Now.ToString("H:mm:ss") + ": Remapping reference templates.", true);

                // The four values are fed as newline-separated answers to that command's prompts,
                // in the order find, replace, remove, log file. AECCATTACHREFERENCETEMPLATE
                // follows it.
                acadApp.ActiveDocument.SendCommand("DOTLoadReferenceTemplatePathUpdateEvent " + findPath + "\n" + replacePath + "\n" + removePath + "\n" + logFile + "\n");
                acadApp.ActiveDocument.SendCommand("AECCATTACHREFERENCETEMPLATE ");
            }
            // Entries whose index 1 is null, or names some other type, are skipped. An "Ignore"
            // from either rebuild moves on to the next entry. Only "Abort" returns at once, before
            // the save and close below.
            foreach (List<string> path in paths)
            {
                if (path[1] != null)
                {
                    if (path[1].ToUpper() == "SURFACE")
                    {
                        if (RebuildSurface(path[2], logPath) == "Abort")
                        {
                            result = "Abort";
                            return result;
                        }
                    }
                    else if (path[1].ToUpper() == "CORRIDOR")
                    {
                        if (RebuildCorridor(path[2], logPath) == "Abort")
                        {
                            result = "Abort";
                            return result;
                        }
                    }
                }
            }
            // Saving is queued first and the same pause loop waits for it to finish. Only then is
            // the document closed without a further save.
            acadApp.ActiveDocument.SendCommand("_QSAVE ");
            acadApp.ActiveDocument.SendCommand("(while(>(getvar \"cmdactive\")0)(command pause)) ");
            DocumentExtension.CloseAndDiscard(acDoc);
            Common.WriteLog(logPath, DateTime.Now.ToString("MM/dd/yy H:mm:ss") + ": SAVED - '" + paths[0][0] + "'", true);
            return result;
        }
        /// <summary>
        /// Looks up the named corridor in the active Civil document. If it is out of date, the
        /// method rebuilds it and then each of its corridor surfaces. Returns "Good", "Ignore" or
        /// "Abort".
        /// </summary>
        internal static string RebuildCorridor(string crdrNm, string logPath)
        {
            Document acDoc = AcadApp.DocumentManager.MdiActiveDocument;
            CivilDocument civDoc = CivilApp.ActiveDocument;
            string result = "Good";

            // The lock and transaction stay open across the retry dialog, so a retry repeats the
            // lookup inside the same transaction.
            using (DocumentLock acLckDoc = acDoc.LockDocument())
            {
                Database acCurDb = acDoc.Database;
                {
                    using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
                    {
                        bool check = true;
                        while (check)
                        {
                            bool exCheck = false;
                            try
                            {
                                // The CorridorCollection indexer is the existence check. A missing
                                // name ends up in the catch below.
                                var corridor = tr.GetObject(civDoc.CorridorCollection[crdrNm], OpenMode.ForRead) as Corridor;
                                exCheck = false;
                                check = false;
                                if (corridor.IsOutOfDate)
                                {
                                    // The corridor is opened for read and upgraded only when it
                                    // needs a rebuild, so up-to-date corridors are never written.
                                    corridor.UpgradeOpen();
                                    corridor.Rebuild();
                                    Common.WriteLog(logPath, $"{DateTime.Now.ToString("H:mm:ss")}: '{crdrNm}' corridor rebuilt.");
                                    // Corridor surfaces are rebuilt after the corridor itself,
                                    // since they are built from the corridor.
                                    foreach (var corridorSurface in corridor.CorridorSurfaces)
                                    {
                                        var surfaceId = corridorSurface.SurfaceId;
                                        var surface = tr.GetObject(surfaceId, OpenMode.ForWrite) as Surface;
                                        surface.Rebuild();
                                        Common.WriteLog(logPath, $"{DateTime.Now.ToString("H:mm:ss")}: '{surface.Name}' surface rebuilt.");
                                    }
                                }
                                else
                                {
                                    Common.WriteLog(logPath, $"{DateTime.Now.ToString("H:mm:ss")}: '{crdrNm}' corridor already up-to-date.");
                                }
                            }
                            catch
                            {
                                exCheck = true;
                            }
                            if (exCheck)
                            {
                                string status = Common.TaskDialogAbortRetryIgnore(SyncProjectFilesModelessDialog.hndl, "Sync Project Files", $"'{crdrNm}' corridor does not exist in {acDoc.Name}'.");

                                if (status == "Ignore")
                                {
                                    check = false;
                                    // Only the file-name part of the document path is logged. For
                                    // example, C:\Jobs\Site.dwg logs as Site.dwg.
                                    Common.WriteLog(logPath, $"{DateTime.Now.ToString("H:mm:ss")}: '{crdrNm}' corridor does not exist in '{acDoc.Name.Split('\\').Last()}'. (skipped)");
                                    result = "Ignore";
                                    // Returning here skips Commit. The transaction is then
                                    // disposed, which aborts anything it changed.
                                    return result;
                                }
                                else if (status == "Abort")
                                {
                                    Common.WriteLog(logPath, DateTime.Now.ToString("MM/dd/yy H:mm:ss") + ": PROCESS ABORTED.\n\n\n", true);
                                    result = "Abort";
                                    return result;
                                }
                                else
                                {
                                    check = true;
                                }
                            }
                        }
                        // Commit is reached only when the loop ends through a successful lookup.
                        tr.Commit();
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Finds a surface by case-insensitive name among all surface ids. It rebuilds the
        /// surface's snapshot, then the surface itself, each only when out of date. Returns "Good",
        /// "Ignore" or "Abort".
        /// </summary>
        internal static string RebuildSurface(string surfNm, string logPath)
        {
            Document acDoc = AcadApp.DocumentManager.MdiActiveDocument;
            CivilDocument civDoc = CivilApp.ActiveDocument;
            string result = "Good";

            using (DocumentLock acLckDoc = acDoc.LockDocument())
            {
                Database acCurDb = acDoc.Database;
                {
                    using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
                    {
                        bool check = true;
                        while (check)
                        {
                            // exCheck starts true so an empty surface list still reaches the
                            // dialog. It is set back to true for each non-matching surface and set
                            // false only on a match, which breaks the loop.
                            bool exCheck = true;
                            foreach (var objId in civDoc.GetSurfaceIds())
                            {
                                var surface = tr.GetObject(objId, OpenMode.ForRead) as Surface;
                                // Both names are upper-cased, so "eg" matches a surface named
                                // "EG".
                                if (surface.Name.ToUpper() == surfNm.ToUpper())
                                {
                                    exCheck = false;

                                    surface.UpgradeOpen();
                                    check = false;
                                    // The snapshot is checked before the surface itself, and the
                                    // surface is checked in either case. Both breaks stop the scan
                                    // at the first matching name.
                                    if (surface.HasSnapshot)
                                    {
                                        if (surface.IsSnapshotOutOfDate)
                                        {
                                            surface.RebuildSnapshot();
                                            Common.WriteLog(logPath, $"{DateTime.Now.ToString("H:mm:ss")}: '{surfNm}' surface snapshot rebuilt.");
                                        }
                                        else
                                        {
                                            Common.WriteLog(logPath, $"{DateTime.Now.ToString("H:mm:ss")}: '{surfNm}' surface snapshot already up-to-date.");
                                        }
                                    }
                                    if (surface.IsOutOfDate)
                                    {
                                        surface.Rebuild();
                                        Common.WriteLog(logPath, $"{DateTime.Now.ToString("H:mm:ss")}: '{surfNm}' surface rebuilt.");
                                        break;
                                    }
                                    else
                                    {
                                        Common.WriteLog(logPath, $"{DateTime.Now.ToString("H:mm:ss")}: '{surfNm}' surface already up-to-date.");
                                        break;
                                    }
                                }
                                else
                                {
                                    exCheck = true;
                                }
                            }
                            // Reached with exCheck still true only when no surface name matched.
                            if (exCheck)
                            {
                                string status = Common.TaskDialogAbortRetryIgnore(SyncProjectFilesModelessDialog.hndl, "Sync Project Files", $"'{surfNm}' surface does not exist in {acDoc.Name}'.");

                                if (status == "Ignore")
                                {
                                    check = false;
                                    Common.WriteLog(logPath, $"{DateTime.Now.ToString("H:mm:ss")}: '{surfNm}' surface does not exist in '{acDoc.Name.Split('\\').Last()}'. (skipped)");
                                    result = "Ignore";
                                    return result;
                                }
                                else if (status == "Abort")
                                {
                                    Common.WriteLog(logPath, DateTime.Now.ToString("MM/dd/yy H:mm:ss") + ": PROCESS ABORTED.\n\n\n", true);
                                    result = "Abort";
                                    return result;
                                }
                                else
                                {
                                    check = true;
                                }
                            }
                        }
                        // As in RebuildCorridor, Commit runs only when the loop ends without
                        // returning.
                        tr.Commit();
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Reads the first line of the file and maps its first six characters to a release label.
        /// Any code not listed falls to the default label. A first line shorter than six characters
        /// makes Substring throw. An empty file gives a null line, which fails on the Substring
        /// call.
        /// </summary>
        internal static string GetDWGVersion(string filePath)
        {
            string result;
            using (StreamReader reader = new StreamReader(filePath))
            {
                string version = reader.ReadLine().Substring(0, 6);
                switch (version)
                {
                    case "AC1032":
                        result = "AutoCAD 2018";
                        break;
                    case "AC1027":
                        result = "AutoCAD 2013";
                        break;
                    case "AC1024":
                        result = "AutoCAD 2010";
                        break;
                    case "AC1021":
                        result = "AutoCAD 2007";
                        break;
                    case "AC1018":
                        result = "AutoCAD 2004";
                        break;
                    case "AC1015":
                        result = "AutoCAD 2000";
                        break;
                    case "AC1014":
                        result = "AutoCAD R14";
                        break;
                    default:
                        result = "Prior AutoCAD R14";
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// Prompts for a selection limited to entities whose DXF type name matches typeFilter.
        /// Returns an empty collection on cancel or any non-OK status.
        /// </summary>
        internal static ObjectIdCollection SelectObjects(string message, string typeFilter, bool allowDuplicates)
        {
            Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            ObjectIdCollection objIds = new ObjectIdCollection();
            TypedValue acTypValAr = new TypedValue((int)DxfCode.Start, typeFilter);

            SelectionFilter acSelFtr = new SelectionFilter(new[] { acTypValAr });

            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.AllowDuplicates = allowDuplicates;
            pso.MessageForAdding = message;

            PromptSelectionResult acSSPrompt;
            acSSPrompt = ed.GetSelection(pso, acSelFtr);
            // Value is read before the status check but is only used after it, on the OK path.
            SelectionSet acSSet = acSSPrompt.Value;
            if (acSSPrompt.Status != PromptStatus.OK)
            {
                return objIds;
            }
            else
            {
                foreach (ObjectId id in acSSet.GetObjectIds())
                {
                    objIds.Add(id);
                }
            }

            return objIds;
        }
        /// <summary>
        /// Scans model space only and tests ObjectClass.DxfName without opening each object. The
        /// match is exact and case-sensitive. The transaction is only read from and is disposed
        /// without commit.
        /// </summary>
        internal static ObjectIdCollection GetObjectIds(Database db, string typeFilter)
        {
            ObjectIdCollection result = new ObjectIdCollection();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord modelSpace = tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead) as BlockTableRecord;

                foreach (ObjectId id in modelSpace)
                {
                    if (id.ObjectClass.DxfName == typeFilter)
                    {
                        result.Add(id);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Each name in allowedClasses is resolved first as a Civil type from AeccDbMgd and,
        /// failing that, as an AutoCAD type from AcDbMgd. The lookup ignores case. When
        /// exactTypeMatch is false, derived types are accepted too. Returns ObjectId.Null on
        /// cancel, on Enter when allowNone is set, or on any other non-OK status.
        /// </summary>
        internal static ObjectId SelectObject(string message, string rejectMessage, List<string> allowedClasses, bool allowNone, bool allowLockedLayers, bool exactTypeMatch)
        {
            Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            PromptEntityOptions entityOptions = new PromptEntityOptions(message);
            entityOptions.SetRejectMessage(rejectMessage);
            foreach (string ent in allowedClasses)
            {
                // Type.GetType with throwOnError false returns null instead of throwing, which is
                // what lets the Civil lookup act as a test.
                if (Type.GetType("Autodesk.Civil.DatabaseServices." + ent + ", AeccDbMgd", false, true) == null)
                {
                    entityOptions.AddAllowedClass(Type.GetType("Autodesk.AutoCAD.DatabaseServices." + ent + ", AcDbMgd", false, true), exactTypeMatch);
                }
                else
                {
                    entityOptions.AddAllowedClass(Type.GetType("Autodesk.Civil.DatabaseServices." + ent + ", AeccDbMgd", false, true), exactTypeMatch);
                }
            }
            entityOptions.AllowNone = allowNone;
            entityOptions.AllowObjectOnLockedLayer = allowLockedLayers;
            PromptEntityResult per=ed.GetEntity(entityOptions);
            if (per.Status!=PromptStatus.OK)
            {
                return ObjectId.Null;
            }
            return per.ObjectId;
        }
        /// <summary>
        /// Returns the pickfirst set, meaning objects already selected before the call, or an empty
        /// array when there is none.
        /// </summary>
        internal static ObjectId[] GetSelection()
        {
            Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            ObjectId[] result = new ObjectId[0];
            PromptSelectionResult psr = ed.SelectImplied();
            if (psr.Status == PromptStatus.OK)
            {
                result = psr.Value.GetObjectIds();
            }
            return result;
        }
        internal static void ClearSelection()
        {
            Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            // An empty implied selection clears the pickfirst set.
            ed.SetImpliedSelection(new ObjectId[0]);
        }
        /// <summary>
        /// GetObject sits outside the try, so a failed open propagates. The transaction is then
        /// disposed uncommitted and earlier erasures in this call are undone. A failing Erase is
        /// swallowed and the loop continues.
        /// </summary>
        internal static void EraseObjects(ObjectIdCollection oids)
        {
            using (Transaction acCurTr = AcadApp.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId oid in oids)
                {
                    DBObject dbObj = acCurTr.GetObject(oid, OpenMode.ForWrite);
                    try
                    {
                        dbObj.Erase();
                    }
                    catch
                    {
                    }
                }
                acCurTr.Commit();
            }
        }
        #endregion Utility Methods
        #region ObjectIdCollection Methods
        /// <summary>
        /// Searches the whole drawing with SelectAll. Without typeFilter only the layer is tested.
        /// With it, layer and DXF type are joined by an &lt;and ... and&gt; group, so both must
        /// match. Returns an empty collection when nothing matches.
        /// </summary>
        internal static ObjectIdCollection GetEntitiesOnLayer(string layerName, string typeFilter = "")
        {
            Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            TypedValue[] filterlist = new[] { new TypedValue((int)DxfCode.LayerName, layerName) };
            if (typeFilter!="")
            {
                filterlist = new[] { new TypedValue((int)DxfCode.Operator, "<and"), new TypedValue((int)DxfCode.LayerName, layerName), new TypedValue((int)DxfCode.Start, typeFilter), new TypedValue((int)DxfCode.Operator, "and>") };
            }

            SelectionFilter layerFilter = new SelectionFilter(filterlist);

            PromptSelectionResult psr = ed.SelectAll(layerFilter);
            if (psr.Status==PromptStatus.OK)
            {
                return new ObjectIdCollection(psr.Value.GetObjectIds());
            }
            return new ObjectIdCollection();
        }
        /// <summary>
        /// layerNames is a comma-separated list that is compared exactly and case-sensitively
        /// against each entity's layer. Spaces are not trimmed, so "A, B" tests the layers "A" and
        /// " B". Only model space is scanned, and non-entities are skipped.
        /// </summary>
        internal static ObjectIdCollection GetEntitiesOnLayers(string layerNames, Database db, bool highlight)
        {
            ObjectIdCollection result = new ObjectIdCollection();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead) as BlockTableRecord;
                foreach (ObjectId id in btr)
                {
                    Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                    if (ent == null)
                    {
                        continue;
                    }
                    if (layerNames.Split(',').Contains(ent.Layer))
                    {
                        result.Add(id);
                        if (highlight)
                        {
                            // Highlighting changes only the display, so it stays on even though
                            // the transaction is never committed.
                            ent.Highlight();
                        }
                        else { continue; }
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Works on the active drawing's model space. Each filter name is resolved in both the
        /// AutoCAD and Civil namespaces and compared with == against the object's exact type, so
        /// subclasses do not match. If two filter names resolve to the same type, a matching object
        /// is added twice.
        /// </summary>
        internal static ObjectIdCollection GetEntitiesOnLayers(List<string> layerNames, List<string> typeFilter, bool highlight)
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            ObjectIdCollection result = new ObjectIdCollection();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;

                foreach (ObjectId objId in btr)
                {
                    DBObject dbObj = tr.GetObject(objId, OpenMode.ForRead);
                    foreach (string filter in typeFilter)
                    {
                        // Type.GetType ignores case here, so "line" and "Line" both resolve to the
                        // same type.
                        if (dbObj.GetType() == Type.GetType("Autodesk.AutoCAD.DatabaseServices." + filter + ", AcDbMgd", false, true) || dbObj.GetType() == Type.GetType("Autodesk.Civil.DatabaseServices." + filter + ", AeccDbMgd", false, true))
                        {
                            Entity ent = dbObj as Entity;
                            if (layerNames.Contains(ent.Layer))
                            {
                                result.Add(objId);
                                if (highlight)
                                {
                                    ent.Highlight();
                                }
                                else { continue; }
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
            }
            return result;
        }
        #endregion ObjectIdCollection Methods
        #region Point3d Methods
        /// <summary>
        /// When twoD is set, Z is forced to 0. A cancelled prompt returns the origin, the same
        /// value as a pick at (0,0,0).
        /// </summary>
        internal static Point3d PickPoint(string message, bool twoD = true)
        {
            Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            Point3d result = Point3d.Origin;

            PromptPointOptions pto = new PromptPointOptions(message);
            PromptPointResult ptRes = ed.GetPoint(pto);
            if (ptRes.Status != PromptStatus.OK)
            {
                return result;
            }
            else
            {
                Point3d pt = ptRes.Value;
                if (twoD)
                {
                    result = new Point3d(pt.X, pt.Y, 0);
                }
                else
                {
                    result = pt;
                }
            }
            return result;
        }
        /// <summary>
        /// Collects points until the prompt returns anything other than OK. AllowNone lets Enter
        /// end the loop with the points gathered so far.
        /// </summary>
        internal static Point3dCollection PickPoints(string message, bool showPolygon)
        {
            Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            Point3dCollection result = new Point3dCollection();
            PromptPointOptions pto = new PromptPointOptions(message);

            pto.UseBasePoint = true;
            pto.AllowNone = true;
            PromptPointResult ptRes;
            do
            {
                ptRes = ed.GetPoint(pto);
                if (ptRes.Status == PromptStatus.OK)
                {
                    result.Add(ptRes.Value);
                    // Each picked point becomes the base point, so the next prompt rubber-bands
                    // from the last pick.
                    pto.BasePoint = ptRes.Value;
                }
            } while (ptRes.Status == PromptStatus.OK);
            return result;
        }
        #endregion Point3d Methods
        #region ObjectId Methods
        /// <summary>
        /// ObjectId.Null is ignored. A non-null id must refer to an Entity, since the cast result
        /// is used without a null check.
        /// </summary>
        internal static void HighlightEntity(ObjectId objectId)
        {
            Document acDoc = AcadApp.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;
            if (objectId != ObjectId.Null)
            {
                using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
                {
                    Entity ent = tr.GetObject(objectId, OpenMode.ForRead) as Entity;
                    // Draw runs before Highlight, and UnHighlightEntity reverses the order to
                    // unhighlight and then redraw.
                    ent.Draw();
                    ent.Highlight();
                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// Null ids are skipped. Every non-null id must be an Entity for the same reason as in
        /// HighlightEntity.
        /// </summary>
        internal static void HighlightEntities(ObjectIdCollection oids)
        {
            using (Transaction tr = AcadApp.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId oid in oids)
                {
                    if (!oid.IsNull)
                    {
                        Entity ent = tr.GetObject(oid, OpenMode.ForRead) as Entity;
                        ent.Draw();
                        ent.Highlight();
                    }
                }
                tr.Commit();
            }
        }
        internal static void UnHighlightEntities(ObjectIdCollection oids)
        {
            using (Transaction tr = AcadApp.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId oid in oids)
                {
                    if (!oid.IsNull)
                    {
                        Entity ent = tr.GetObject(oid, OpenMode.ForRead) as Entity;
                        ent.Unhighlight();
                        ent.Draw();
                    }
                }
                tr.Commit();
            }
        }
        internal static void UnHighlightEntity(ObjectId objectId)
        {
            Document acDoc = AcadApp.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;
            if (objectId != ObjectId.Null)
            {
                using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
                {
                    Entity ent = tr.GetObject(objectId, OpenMode.ForRead) as Entity;
                    ent.Unhighlight();
                    ent.Draw();
                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// Only Civil entities carry a Name here. Any other object, a null id or a Name that throws
        /// all yield "".
        /// </summary>
        internal static string GetObjectNameFromId(ObjectId objectId)
        {
            Database acCurDb = AcadApp.DocumentManager.MdiActiveDocument.Database;
            string result = "";
            if (!objectId.IsNull)
            {
                using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
                {
                    Autodesk.Civil.DatabaseServices.Entity ent = tr.GetObject(objectId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Entity;

                    if (ent != null)
                    {
                        try
                        {
                            result = ent.Name;
                        }
                        catch
                        {
                            result = "";
                        }
                    }
                    tr.Commit();
                }
            }
            return result;
        }
        /// <summary>
        /// Null ids and non-Civil objects add nothing, so the result can be shorter than the input
        /// and indexes need not line up. A Name that throws still adds "" to keep its slot.
        /// </summary>
        internal static List<string> GetObjectNamesFromIds(ObjectIdCollection objectIds)
        {
            Database acCurDb = AcadApp.DocumentManager.MdiActiveDocument.Database;
            List<string> result = new List<string>();
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in objectIds)
                {
                    if (!id.IsNull)
                    {
                        Autodesk.Civil.DatabaseServices.Entity ent = tr.GetObject(id, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Entity;

                        if (ent != null)
                        {
                            try
                            {
                                result.Add(ent.Name);
                            }
                            catch
                            {
                                result.Add("");
                            }
                        }
                    }
                }
                tr.Commit();
            }
            return result;
        }
        internal static ObjectId GetObjectIdByHandle(string handle)
        {
            ObjectId result = ObjectId.Null;
            Database acCurDb = AcadApp.DocumentManager.MdiActiveDocument.Database;
            // The handle is parsed as hexadecimal, so "1F" becomes 31. A string that is not hex
            // makes Convert.ToInt64 throw.
            Int64 num = Convert.ToInt64(handle, 16);
            Handle hd = new Handle(num);
            // The false argument asks for an existing object only. Nothing is created when the
            // handle is unknown.
            result = acCurDb.GetObjectId(false, hd, 0);

            return result;
        }
        #endregion ObjectId Methods
        internal static string CurrentDirectory()
        {
            // DWGPREFIX holds the folder path of the active drawing.
            return (AcadApp.GetSystemVariable("DWGPREFIX") as string);
        }
    }
}
