/*
 * Attaches, converts and organises external references in the active AutoCAD drawing. One command
 * attaches chosen DWG files as overlays at the origin, scaled for unit differences, each on its
 * own locked layer. Another walks the host drawing's xref graph and can switch existing xrefs to
 * overlays, relative paths and per-xref layers. Both xref-editing methods collect block table
 * record ids inside one transaction, commit, and only then reload those xrefs. Layers are named
 * "XRef-" plus the file or xref name and are made through Layers_Support.CreateLayer; the last two
 * methods only open dialogs for find-and-replace and orphaned image removal.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using ap = Autodesk.AutoCAD.ApplicationServices.Application;
using LW = Autodesk.AutoCAD.DatabaseServices.LineWeight;

namespace DalnoLio.Acad
{

    public static class XReferences
    {
        /// <summary>
        /// Cancelling the file dialog leaves the drawing untouched; otherwise every selected file
        /// is attached in a single transaction.
        /// </summary>
        public static void OverlayXRefOnLayer()
        {
            Database acCurDb = ap.DocumentManager.MdiActiveDocument.Database;

            string[] files;

            // Get the selected file
            using (OpenFileDialog openDwgFileDiag = new OpenFileDialog())
            {
                openDwgFileDiag.InitialDirectory = Path.GetDirectoryName(acCurDb.Filename);
                openDwgFileDiag.Filter = "(*.dwg)|*.dwg";
                openDwgFileDiag.Multiselect = true;

                if (openDwgFileDiag.ShowDialog() != DialogResult.OK)
                    return;

                files = openDwgFileDiag.FileNames;
            }

            ObjectIdCollection ids = new ObjectIdCollection();

            // Start a transaction to add the xref to the current drawing database
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                foreach (string file in files)
                {
                    string relPath = acCurDb.Filename.RelativePathTo(file);

                    ObjectId idBtrOvRef;

                    string strFileName = Path.GetFileNameWithoutExtension(file);

                    try
                    {
                        // DWGTITLED equals 1 once the drawing has been saved under a name, so a
                        // relative path has a real base folder; an untitled drawing gets the full
                        // path instead.
                        if (Convert.ToInt16(ap.GetSystemVariable("DWGTITLED")) == 1)
                        {
                            idBtrOvRef = acCurDb.OverlayXref(relPath, strFileName);

                        }
                        else
                        {
                            idBtrOvRef = acCurDb.OverlayXref(file, strFileName);
                        }
                    }
                    catch
                    {
                        // Any exception from the attach above is retried once with the full path,
                        // so a bad relative path still yields an overlay.
                        idBtrOvRef = acCurDb.OverlayXref(file, strFileName);
                    }

                    // A null id means nothing was attached, so no block reference or layer is made
                    // for that file.
                    if (!idBtrOvRef.IsNull)
                    {
                        ids.Add(idBtrOvRef);

                        // Insert the reference
                        BlockTableRecord acBlkTblRec = (BlockTableRecord)acTrans.GetObject(idBtrOvRef, OpenMode.ForRead);

                        double insUnits;
                        // Set the insertion point for the reference
                        if (acBlkTblRec.Units == UnitsValue.Undefined || acCurDb.Insunits == UnitsValue.Undefined)
                        {
                            insUnits = 1;
                        }
                        else
                        {
                            insUnits = UnitsConverter.GetConversionFactor(acBlkTblRec.Units, acCurDb.Insunits);
                        }

                        // Scale for different drawing units and save

                        BlockReference acBlkRef = new BlockReference(Point3d.Origin, idBtrOvRef);
                        acBlkRef.ScaleFactors = new Scale3d(insUnits);

                        // The reference goes into whichever space is current, model or a layout.
                        BlockTableRecord acBlkTblRecSap = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);
                        acBlkTblRecSap.AppendEntity(acBlkRef);

                        acTrans.AddNewlyCreatedDBObject(acBlkRef, true);

                        // Put them on their own layer, If it does not exist, then create it with no following properties. Lock it too.
                        Layers_Support.CreateLayer("XRef-" + strFileName, null, LW.LineWeight025, null, null, true);
                        // The layer is assigned before it is locked; locking comes last so later
                        // edits in this loop are not blocked.
                        acBlkRef.Layer = "XRef-" + strFileName;
                        (acTrans.GetObject(acBlkRef.LayerId, OpenMode.ForWrite) as LayerTableRecord).IsLocked = true;
                    }
                }

                // The reload runs after commit and covers every id gathered in the loop.
                acTrans.Commit();

                // Update the references
                acCurDb.ReloadXrefs(ids);
            }
        }

        /// <summary>
        /// The four flags act independently; lockLayer only has an effect when uniqueLayer is also
        /// set.
        /// </summary>
        public static void XRefsToOverlayAndRelativePathOnLayer(bool uniqueLayer, bool relativePath, bool overlay, bool lockLayer)
        {
            Document acDoc = ap.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acEd = acDoc.Editor;

            XrefGraph xg = acCurDb.GetHostDwgXrefGraph(false);

            ObjectIdCollection ids = new ObjectIdCollection();

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Node 0 of the xref graph is the host drawing itself, so the loop starts at 1.
                for (int i = 1; i < xg.NumNodes; i++)
                {
                    XrefGraphNode xNode = xg.GetXrefNode(i);

                    ObjectId xref = xNode.BlockTableRecordId;

                    ids.Add(xref);

                    string name = xNode.Name;

                    BlockTableRecord xrefBlock = acTrans.GetObject(xref, OpenMode.ForRead) as BlockTableRecord;

                    if (overlay)
                    {
                        // The record is opened for read and raised to write only for the change,
                        // then lowered again so later reads share the same open mode.
                        xrefBlock.UpgradeOpen();
                        xrefBlock.IsFromOverlayReference = true;
                        xrefBlock.DowngradeOpen();
                    }

                    // The path is rewritten as relative only for a saved drawing, for the same
                    // base-folder reason as in OverlayXRefOnLayer.
                    if (relativePath && Convert.ToInt16(ap.GetSystemVariable("DWGTITLED")) == 1)
                    {
                        string path = acCurDb.Filename.RelativePathTo(xrefBlock.PathName);
                        xrefBlock.UpgradeOpen();
                        xrefBlock.PathName = path;
                        xrefBlock.DowngradeOpen();
                    }

                    if (uniqueLayer)
                    {
                        Layers_Support.CreateLayer("XRef-" + name, null, LW.LineWeight025, null, null, true);

                        // Only direct references are visited. The source layer is unlocked for the
                        // move, because entities on a locked layer cannot be changed, and its lock
                        // state is then restored.
                        foreach (ObjectId xId in xrefBlock.GetBlockReferenceIds(true, false))
                        {
                            BlockReference blockref = acTrans.GetObject(xId, OpenMode.ForRead) as BlockReference;
                            if (blockref.Layer != "XRef-" + name)
                            {
                                try
                                {
                                    LayerTableRecord ltr = acTrans.GetObject(blockref.LayerId, OpenMode.ForWrite) as LayerTableRecord;
                                    bool locked = ltr.IsLocked;
                                    ltr.IsLocked = false;
                                    blockref.UpgradeOpen();
                                    blockref.Layer = "XRef-" + name;
                                    ltr.IsLocked = locked;
                                }
                                catch
                                {
                                    // A reference that cannot be moved is skipped, and its layer
                                    // is not locked either.
                                    continue;
                                }
                            }
                            // This locks the layer the reference sits on now, which is the XRef
                            // layer once the move above has succeeded.
                            if (lockLayer)
                            {
                                (acTrans.GetObject(blockref.LayerId, OpenMode.ForWrite) as LayerTableRecord).IsLocked = true;
                            }
                        }
                    }
                }

                acTrans.Commit();
            }

            // Locking alone changes nothing in the xrefs, so no reload is needed; an empty id list
            // is also skipped.
            if (uniqueLayer || relativePath || overlay)
                if (ids.Count > 0)
                    acCurDb.ReloadXrefs(ids);

            acEd.WriteMessage("\nProcess Complete.");
        }

        public static void FindReplaceXRef(string helpKey)
        {
            using (XRefFindReplaceModalDialog dialog = new XRefFindReplaceModalDialog(helpKey))
            {
                // The modal dialog blocks until closed and is disposed on leaving the using block.
                ap.ShowModalDialog(ap.MainWindow.Handle, dialog, false);
            }
        }

        public static void RemoveOrphanedImages(string helpKey)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            fbd.Description = "Select folder to begin search";
            fbd.ShowNewFolderButton = false;

            if (fbd.ShowDialog() != DialogResult.OK)
                return;

            string folder = fbd.SelectedPath;
            // The static IsRunning flag keeps a second modeless dialog from opening while one is
            // still active; the dialog is not disposed here because it outlives this call.
            if (!RemoveOrphanedImagesModalDialog.IsRunning)
            {
                RemoveOrphanedImagesModalDialog unusedImgDialog = new RemoveOrphanedImagesModalDialog(folder, helpKey);
                ap.ShowModelessDialog(ap.MainWindow.Handle, unusedImgDialog, false);
            }
        }
    }
}
