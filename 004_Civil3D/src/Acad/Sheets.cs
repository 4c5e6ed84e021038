/*
 * Provides layout commands for AutoCAD: aligning and scaling a paper-space viewport, importing a
 * layout from another drawing, showing page-setup and batch-publish dialogs, and capturing a
 * viewport's imagery to a georeferenced PNG. AlignViewport and CaptureImage share the same
 * approach for choosing a viewport: a point-in-rectangle test, with ties broken by draw-order sort
 * handle. Both commands change system variables such as OSMODE, TILEMODE and FILEDIA while they
 * prompt. They restore these before they return on the normal path. ImportLayout reads a side
 * database, clones one layout's entities into a new paper-space block, and copies its plot
 * settings across.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using xImage = System.Drawing.Image;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
namespace DalnoLio.Acad
{
    /// <summary>
    /// Static entry points with no shared state; each method reads the active document each time it
    /// is called.
    /// </summary>
    public static class Sheets
    {
        /// <summary>
        /// Has the user pick a viewport, then two model-space points, and rotates that viewport's
        /// view so the picked line runs horizontally, centred on its midpoint. It then sets either
        /// the view height (fit the line to the viewport width) or a user-entered integer scale.
        /// The viewport is left locked. Cancelling any prompt aborts the transaction and restores
        /// OSMODE.
        /// </summary>
        public static void AlignViewport()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // TILEMODE 1 means the Model tab is active, so there are no layout viewports to pick
            // from.
            if (System.Convert.ToInt16(Application.GetSystemVariable("TILEMODE")) == 1)
            {
                Application.ShowAlertDialog("Command must be run from Layout.\nSwitch to Layout and try again.");
                return;
            }

            // The user's object snap setting is saved here so that every exit path can put it
            // back.
            short osm = System.Convert.ToInt16(Application.GetSystemVariable("OSMODE"));

            ed.SwitchToPaperSpace();
            // Snapping is turned off so the pick inside a viewport lands exactly where clicked and
            // is not drawn to geometry.
            Application.SetSystemVariable("OSMODE", 0);

            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                BlockTable blkTbl = tx.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                BlockTableRecord blkTblRec = tx.GetObject(blkTbl[BlockTableRecord.PaperSpace], OpenMode.ForRead)
                    as BlockTableRecord;
                // The draw order table supplies sort handles, which decide between overlapping
                // viewports that all contain the picked point.
                DrawOrderTable DOT = tx.GetObject(blkTblRec.DrawOrderTableId, OpenMode.ForRead) as DrawOrderTable;

                LayoutManager lm = LayoutManager.Current;
                ObjectIdCollection oIdCol =
                    (tx.GetObject(lm.GetLayoutId(lm.CurrentLayout), OpenMode.ForRead) as Layout).GetViewports();

                // Without this removal the layout's own paper viewport, which covers the whole
                // sheet, would match every pick.
                oIdCol.RemoveAt(0); // '(1) was the paperspace layout viewport

                ObjectIdCollection oIdColPoint = new ObjectIdCollection();
                // sortHnds keeps the handles in the same order as oIdColPoint, and sortedHandles
                // is a copy that gets sorted. Looking up the largest sorted value in sortHnds
                // gives the index of its viewport.
                List<long> sortHnds = new List<long>();
                List<long> sortedHandles = new List<long>();

                PromptPointOptions ppo = new PromptPointOptions("");
                ppo.Message = "\nPick point inside Viewport: ";

                bool done = false;
                // Repeats until a pick falls inside at least one viewport. A pick that hits
                // nothing simply prompts again.
                while (!done)
                {
                    PromptPointResult ppr = ed.GetPoint(ppo);

                    if (ppr.Status == PromptStatus.OK)
                    {
                        Point3d p1 = ppr.Value;
                        double p1x = p1.X;
                        double p1y = p1.Y;

                        foreach (ObjectId oId in oIdCol)
                        {
                            Viewport vp = tx.GetObject(oId, OpenMode.ForRead) as Viewport;
                            Point3d cp = vp.CenterPoint;
                            double vpX = cp.X;
                            double vpY = cp.Y;
                            double vpW = vp.Width;
                            double vpH = vp.Height;
                            double minX = (vpX - vpW / 2);
                            double maxX = (vpX + vpW / 2);
                            double minY = (vpY - vpH / 2);
                            double maxY = (vpY + vpH / 2);

                            // Strict comparisons, so a point exactly on a viewport edge counts as
                            // outside. The loop does not stop at the first hit, so every
                            // overlapping viewport is collected.
                            if (((minX < p1x) && (p1x < maxX)) && ((minY < p1y) && (p1y < maxY)))
                            {
                                oIdColPoint.Add(oId);
                                sortHnds.Add(DOT.GetSortHandle(oId).Value);
                                sortedHandles.Add(DOT.GetSortHandle(oId).Value);
                                done = true;
                            }
                        }
                    }
                    else
                    {
                        done = true;
                        // Cancel or Escape at the viewport prompt ends the command with nothing
                        // changed.
                        tx.Abort();
                        Application.SetSystemVariable("OSMODE", osm);
                        return;
                    }
                }
                sortedHandles.Sort();


                // Picks the hit with the largest sort handle. Example: hits with handles [7, 12,
                // 9] sort to [7, 9, 12]; IndexOf(12) in sortHnds is 1, so oIdColPoint[1] is
                // chosen.
                ObjectId oId1 = oIdColPoint[sortHnds.IndexOf(sortedHandles[sortedHandles.Count - 1])];
                Viewport vp1 = tx.GetObject(oId1, OpenMode.ForRead) as Viewport;
                double vp1W = vp1.Width;
                double vp1H = vp1.Height;
                // CustomScale is paper units per model unit, so its inverse is the "1:N" figure.
                // For example, 0.002 gives 500, which becomes the default for the Scale prompt.
                double curScale = 1 / vp1.CustomScale;

                // Switching to the Model tab lets the two reference points be picked in model
                // space with snapping on. TILEMODE is set back to 0 on every later exit.
                Application.SetSystemVariable("TILEMODE", 1);
                Application.SetSystemVariable("OSMODE", 35);
                ppo.Message = "\nPick left midpoint: ";
                PromptPointResult ppr1 = ed.GetPoint(ppo);
                if (ppr1.Status != PromptStatus.OK)
                {
                    Application.SetSystemVariable("TILEMODE", 0);
                    tx.Abort();
                    Application.SetSystemVariable("OSMODE", osm);
                    return;
                }
                Point3d pt1 = ppr1.Value;
                Point2d pt2d1 = new Point2d(pt1.X, pt1.Y);

                ppo.Message = "\nPick right midpoint: ";
                ppo.UseBasePoint = true;
                // With a base point set, a rubber-band line is drawn from the left point while the
                // right point is picked.
                ppo.BasePoint = pt1;
                PromptPointResult ppr2 = ed.GetPoint(ppo);
                if (ppr2.Status != PromptStatus.OK)
                {
                    Application.SetSystemVariable("TILEMODE", 0);
                    tx.Abort();
                    Application.SetSystemVariable("OSMODE", osm);
                    return;
                }
                Point3d pt2 = ppr2.Value;
                Point2d pt2d2 = new Point2d(pt2.X, pt2.Y);

                Application.SetSystemVariable("TILEMODE", 0);

                double dist = pt2d1.GetDistanceTo(pt2d2);
                // Angle of the picked line measured counter-clockwise from the X axis, in the
                // range 0 to 2π.
                double pptAng = pt2d1.GetVectorTo(pt2d2).Angle;
                double midX = (pt2d1.X + pt2d2.X) / 2;
                double midY = (pt2d1.Y + pt2d2.Y) / 2;

                Point3d midPt = new Point3d(midX, midY, 0);

                PromptKeywordOptions pringKeys = new PromptKeywordOptions("\nSet view to ");
                pringKeys.AllowArbitraryInput = false;
                pringKeys.AllowNone = true;
                pringKeys.Keywords.Add("Width");
                pringKeys.Keywords.Add("Scale");
                // AllowNone together with this default means that pressing Enter returns "Scale".
                pringKeys.Keywords.Default = "Scale";
                PromptResult pr = ed.GetKeywords(pringKeys);
                if (pr.Status != PromptStatus.OK)
                {
                    tx.Abort();
                    Application.SetSystemVariable("OSMODE", osm);
                    return;
                }
                vp1.UpgradeOpen();
                vp1.Locked = false;
                // Looks straight down the Z axis at the picked midpoint. ViewCenter is set to the
                // origin so the target sits in the middle of the viewport.
                vp1.ViewDirection = Vector3d.ZAxis;
                vp1.ViewCenter = Point2d.Origin;
                vp1.ViewTarget = midPt;
                // Twisting by the opposite of the line angle turns the line horizontal. Example: a
                // line at 30° (π/6) gives a twist of 2π − π/6, which is 330°.
                vp1.TwistAngle = (2 * Math.PI) - pptAng;
                switch (Convert.ToString(pr.StringResult))
                {
                    case "Width":
                        // Sets the view height so the picked distance spans the viewport width.
                        // Example: dist 200 in a 10 × 6 viewport gives 200 / 10 × 6 = 120.
                        vp1.ViewHeight = (dist / vp1W) * vp1H;
                        break;
                    case "Scale":
                        PromptIntegerOptions pio = new PromptIntegerOptions("\nEnter Scale:");
                        pio.LowerLimit = 1;
                        // The entered scale is limited to between 1:1 and 1:10560.
                        pio.UpperLimit = 10560;
                        pio.AllowNone = true;
                        pio.DefaultValue = (int)curScale;
                        PromptIntegerResult pir = ed.GetInteger(pio);
                        if (pir.Status != PromptStatus.OK)
                        {
                            tx.Abort();
                            Application.SetSystemVariable("OSMODE", osm);
                            return;
                        }
                        double defScale = pir.Value;
                        // Stores the inverse of the entered figure. Entering 1000 sets CustomScale
                        // to 0.001.
                        vp1.CustomScale = 1 / defScale;
                        break;
                }
                // The viewport is re-locked so later zooming inside it cannot change the scale
                // that was just set.
                vp1.Locked = true;
                ed.Regen();

                Application.SetSystemVariable("OSMODE", osm);
                tx.Commit();
            }
        }

        /// <summary>
        /// Copies the layout named layoutName from the drawing at filename into the active drawing,
        /// under a name the user confirms or edits. Its entities and plot settings are copied, and
        /// it becomes the current tab. If the layout is missing from the source file, only a
        /// message is written.
        /// </summary>
        public static void ImportLayout(string filename, string layoutName)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            if (!File.Exists(filename))
            {
                ed.WriteMessage("\nSource file does not exist.");
                return;
            }
            PromptStringOptions pso = new PromptStringOptions("\nEnter layout name: ");
            pso.DefaultValue = layoutName;
            PromptResult pr = ed.GetString(pso);
            if (pr.Status != PromptStatus.OK)
                return;
            string newLayoutName = pr.StringResult;
            // The second argument, true, builds the database with no document attached, so it
            // stays in memory and is never shown in the editor.
            Database srcDb = new Database(false, true);//<-- IMPORTANT
            srcDb.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, String.Empty);
            using (Transaction srcTrans = srcDb.TransactionManager.StartTransaction())
            {
                DBDictionary layoutDict = (DBDictionary)srcTrans.GetObject(
                srcDb.LayoutDictionaryId, OpenMode.ForRead);
                // The lookup uses the original layoutName. The name the user typed is used only
                // for the new layout.
                if (layoutDict.Contains(layoutName))
                {
                    Layout srcLayout = (Layout)layoutDict.GetAt(layoutName).GetObject(
                    OpenMode.ForRead);
                    BlockTableRecord srcBlock = (BlockTableRecord)srcTrans.GetObject(
                    srcLayout.BlockTableRecordId, OpenMode.ForRead);
                    // Collects every entity in the source layout's paper-space block so they can
                    // be cloned in a single call.
                    ObjectIdCollection idsToClone = new ObjectIdCollection();
                    foreach (ObjectId entId in srcBlock)
                        idsToClone.Add(entId);
                    using (Transaction destTrans = db.TransactionManager.StartTransaction())
                    {
                        BlockTable bt = (BlockTable)destTrans.GetObject(
                        db.BlockTableId, OpenMode.ForWrite);
                        using (BlockTableRecord newBlock = new BlockTableRecord())
                        {
                            DBDictionary destLayoutDict = (DBDictionary)destTrans.GetObject(
                            db.LayoutDictionaryId, OpenMode.ForRead);
                            // Picks the first free "*Paper_Space<n>" block name, starting from the
                            // destination's layout count minus one. Example: with 3 layouts it
                            // tries *Paper_Space2, then *Paper_Space3 if that name exists, and so
                            // on.
                            int nextPSCount = destLayoutDict.Count - 1;
                            while (bt.Has("*Paper_Space" + nextPSCount.ToString()))
                                nextPSCount++;
                            newBlock.Name = "*Paper_Space" + nextPSCount.ToString();
                            bt.Add(newBlock);
                            // The new block must be in the database before it can receive the
                            // cloned entities.
                            destTrans.AddNewlyCreatedDBObject(newBlock, true);
                            // Clones across databases into the new block. With
                            // DuplicateRecordCloning.Ignore, layers, styles and other records that
                            // already exist in the destination are kept unchanged.
                            srcDb.WblockCloneObjects(idsToClone, newBlock.ObjectId,
                            new IdMapping(), DuplicateRecordCloning.Ignore, false);
                            // Opens the layout dictionary for write because AddToLayoutDictionary
                            // below adds an entry to it.
                            destTrans.GetObject(db.LayoutDictionaryId, OpenMode.ForWrite);
                            using (Layout dstLayout = new Layout())
                            {
                                // set required values of newly created layout
                                dstLayout.LayoutName = newLayoutName;
                                // Links the layout to the block created above, which turns that
                                // block into its paper space.
                                dstLayout.AddToLayoutDictionary(db, newBlock.ObjectId);
                                destTrans.AddNewlyCreatedDBObject(dstLayout, true);
                                // copy across the plot settings from source layout
                                dstLayout.CopyFrom(srcLayout);
                                DBDictionary plotSettingsDict = (DBDictionary)destTrans.GetObject(
                                db.PlotSettingsDictionaryId, OpenMode.ForRead);
                                // A layout that refers to a named page setup needs that setup to
                                // exist in the destination dictionary as well. If the name is
                                // empty, or the name is already present, nothing is added.
                                if (dstLayout.PlotSettingsName != "" &&
                                !plotSettingsDict.Contains(dstLayout.PlotSettingsName))
                                {
                                    plotSettingsDict.UpgradeOpen();
                                    using (PlotSettings pSet = new PlotSettings(dstLayout.ModelType))
                                    {
                                        pSet.PlotSettingsName = dstLayout.PlotSettingsName;
                                        pSet.AddToPlotSettingsDictionary(db);
                                        destTrans.AddNewlyCreatedDBObject(pSet, true);
                                        DBDictionary srcPlotSettingsDict = (DBDictionary)srcTrans.GetObject(
                                        srcDb.PlotSettingsDictionaryId, OpenMode.ForRead);
                                        ObjectId srcPlotSettingsId = srcPlotSettingsDict.GetAt(
                                        dstLayout.PlotSettingsName);
                                        PlotSettings
                                          srcPlotset = (PlotSettings)srcPlotSettingsId.GetObject(OpenMode.ForRead);
                                        // The new PlotSettings is registered under the name first,
                                        // and its values are then filled in from the source
                                        // drawing's setup of the same name.
                                        pSet.CopyFrom(srcPlotset);
                                    }
                                }
                            }
                        }
                        //set the new layout as current, call regen, and commit
                        Application.SetSystemVariable("CTAB", newLayoutName);
                        doc.Editor.Regen();
                        destTrans.Commit();
                    }
                }
                else
                {
                    doc.Editor.WriteMessage("\nLayout '" + layoutName + "' could not be imported from '" + filename + "'.");
                }
                // The source database was only read, so aborting leaves the source file untouched.
                srcTrans.Abort();
            }
            srcDb.Dispose();
        }

        public static void ApplyPageSetup(string helpKey)
        {
            // Shows the page-setup dialog modally, passing it the help key. The using block
            // disposes the dialog once it closes.
            using (ApplyPageSetupModalDialog msg = new ApplyPageSetupModalDialog(helpKey))
                Application.ShowModalDialog(Application.MainWindow.Handle, msg, false);
        }

        public static void PublishCollectionsManager(string collectionsRoot, string sourceDll, string helpKey)
        {
            // Passes the collections root folder, DLL path and help key to the batch-publish
            // dialog and shows it modally.
            using (BatchPublishModalDialog msg = new BatchPublishModalDialog(collectionsRoot, sourceDll, helpKey))
                Application.ShowModalDialog(Application.MainWindow.Handle, msg, false);
        }

        /// <summary>
        /// Exports the view inside one layout viewport to a PNG next to the drawing, together with
        /// a .pgw world file. It then inserts the PNG into model space as a raster image at the
        /// same place, size and rotation. srcImage names a raster image that must be present and
        /// visible on the "*ACMAPDMGISENTITIES" layer, and that image is what gets exported. It
        /// needs a saved drawing and an active layout.
        /// </summary>
        public static void CaptureImage(string srcImage)
        {
            // DWGTITLED 0 means the drawing has never been saved, so DWGPREFIX and DWGNAME below
            // could not give a real output folder.
            if (System.Convert.ToInt16(Application.GetSystemVariable("DWGTITLED")) == 0)
            {
                Application.ShowAlertDialog("Please save the DWG before proceeding.");
                return;
            }

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            if (System.Convert.ToInt16(Application.GetSystemVariable("TILEMODE")) == 1)
            {
                Application.ShowAlertDialog("Command must be run from Layout.\nSwitch to Layout and try again.");
                return;
            }

            ed.SwitchToPaperSpace();
            // The current paper-space view is kept so the exits below can restore it after the
            // switch into the viewport.
            ViewTableRecord currentTopView = ed.GetCurrentView();

            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction tx = db.TransactionManager.StartTransaction())
                {
                    BlockTable blkTbl = tx.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                    BlockTableRecord blkTblRec = tx.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForRead)
                        as BlockTableRecord;
                    DrawOrderTable DOT = tx.GetObject(blkTblRec.DrawOrderTableId, OpenMode.ForRead) as DrawOrderTable;
                    LayoutManager lm = LayoutManager.Current;
                    Layout curLayout = tx.GetObject(lm.GetLayoutId(lm.CurrentLayout), OpenMode.ForRead) as Layout;
                    ObjectIdCollection viewportIds = curLayout.GetViewports();
                    viewportIds.RemoveAt(0);  // '(1) was the paperspace layout viewport
                    // With only one viewport on the layout it is used without prompting. With more
                    // than one, the same pick-and-sort-handle selection as in AlignViewport is
                    // applied.
                    ObjectId viewportId = viewportIds[0];

                    if (viewportIds.Count > 1)
                    {
                        ObjectIdCollection oIdColPoint = new ObjectIdCollection();
                        List<long> sortHnds = new List<long>();
                        List<long> sortedHandles = new List<long>();

                        PromptPointOptions ppo = new PromptPointOptions("");
                        ppo.Message = "\nPick point inside Viewport: ";

                        bool done = false;
                        while (!done)
                        {
                            PromptPointResult ppr = ed.GetPoint(ppo);

                            if (ppr.Status == PromptStatus.OK)
                            {
                                Point3d p1 = ppr.Value;
                                double p1x = p1.X;
                                double p1y = p1.Y;

                                foreach (ObjectId oId in viewportIds)
                                {
                                    Viewport vp = tx.GetObject(oId, OpenMode.ForRead) as Viewport;
                                    Point3d cp = vp.CenterPoint;
                                    double vpX = cp.X;
                                    double vpY = cp.Y;
                                    double vpW = vp.Width;
                                    double vpH = vp.Height;
                                    double minX = (vpX - vpW / 2);
                                    double maxX = (vpX + vpW / 2);
                                    double minY = (vpY - vpH / 2);
                                    double maxY = (vpY + vpH / 2);

                                    if (((minX < p1x) && (p1x < maxX)) && ((minY < p1y) && (p1y < maxY)))
                                    {
                                        oIdColPoint.Add(oId);
                                        sortHnds.Add(DOT.GetSortHandle(oId).Value);
                                        sortedHandles.Add(DOT.GetSortHandle(oId).Value);
                                        done = true;
                                    }
                                }
                            }
                            else
                            {
                                done = true;
                                tx.Abort();
                                // A cancelled pick returns without changing FILEDIA or the view,
                                // since neither has been altered yet.
                                return;
                            }
                        }
                        sortedHandles.Sort();

                        viewportId = oIdColPoint[sortHnds.IndexOf(sortedHandles[sortedHandles.Count - 1])];
                    }

                    Viewport vp1 = tx.GetObject(viewportId, OpenMode.ForRead) as Viewport;
                    string fHandle = vp1.Handle.ToString();
                    string lHandle = curLayout.Handle.ToString();

                    string currDwg = Path.GetFileNameWithoutExtension((string)Application.GetSystemVariable("DWGNAME"));
                    string outLoc = (string)Application.GetSystemVariable("DWGPREFIX");
                    // The name joins the drawing name with the hexadecimal handles of the layout
                    // and the viewport, so each viewport gets its own file. Example:
                    // "Site_1A2_3F4.png" and "Site_1A2_3F4.pgw".
                    string outFile = currDwg + "_" + lHandle + "_" + fHandle + ".png";
                    string outFileFullPath = System.IO.Path.Combine(outLoc, outFile);
                    string outWorldFile = outFileFullPath.Replace(".png", ".pgw");

                    ObjectIdCollection aiList = Doc_Support.GetEntitiesOnLayer("*ACMAPDMGISENTITIES", "");
                    ObjectId fpId = ObjectId.Null;
                    foreach (ObjectId objId in aiList)
                    {
                        RasterImage RI = tx.GetObject(objId, OpenMode.ForRead) as RasterImage;
                        // Only the first image whose Name equals srcImage is considered. If that
                        // image is hidden, the command stops instead of looking for another match.
                        if (RI != null && RI.Name == srcImage)
                        {
                            fpId = objId;
                            if (RI.Visible)
                            {
                                break;
                            }

                            Application.ShowAlertDialog("DalnoLio Imagery is not visible.");
                            return;
                        }
                    }

                    if (fpId.IsNull)
                    {
                        Application.ShowAlertDialog("DalnoLio Imagery is not loaded.");
                        return;
                    }

                    // Called with the same base name that the new image definition gets below,
                    // before the PNG on disk is overwritten.
                    XReferences_Support.DetachRasterImages(tx, db, new List<string> { Path.GetFileNameWithoutExtension(outFile) }, true);
                    Views_Support.CenterViewToEntity(viewportId, true);
                    Views_Support.Regen();

                    ed.SwitchToModelSpace(); // Operation only works in modelspace

                    // Setting CVPORT makes this viewport the active one, so PNGOUT captures what
                    // this viewport shows.
                    Application.SetSystemVariable("CVPORT", vp1.Number);
                    SelectionSet ss = SelectionSet.FromObjectIds(new ObjectId[] { fpId });
                    // Pre-selects the source image so that PNGOUT acts on it without asking the
                    // user to select objects.
                    ed.SetImpliedSelection(ss);

                    // FILEDIA 0 makes PNGOUT read the file name from the command line, where the
                    // sent string supplies it, instead of opening a file dialog.
                    Application.SetSystemVariable("FILEDIA", 0);
                    string runPngOut = "PNGOUT \"" + outFileFullPath + "\"\n";
                    string runPngOutFull = runPngOut.Replace("\\", "/");

                    if (File.Exists(outFileFullPath))
                    {
                        FileInfo destFile = new FileInfo(outFileFullPath);
                        destFile.IsReadOnly = false;
                        // When the file already exists, PNGOUT asks before overwriting, and the
                        // extra "Yes" line answers that prompt. The read-only flag is cleared
                        // first so the file can actually be written.
                        runPngOutFull = (runPngOut + "Yes\n").Replace("\\", "/");

                        if (File.Exists(outWorldFile))
                        {
                            try
                            {
                                // The old world file is removed here and rewritten after the
                                // capture; any failure to delete it is ignored.
                                File.Delete(outWorldFile);
                            }
                            catch
                            {
                            }
                        }
                    }

                    dynamic acadApp = Application.AcadApplication;
                    acadApp.ActiveDocument.SendCommand(runPngOutFull);

                    // The file's existence is the only check of whether PNGOUT succeeded. On
                    // failure the state changed so far is restored and nothing is inserted.
                    if (!File.Exists(outFileFullPath))
                    {
                        ed.WriteMessage("\nImage could not be captured.");
                        ed.SwitchToPaperSpace();
                        Application.SetSystemVariable("FILEDIA", 1);
                        ed.SetCurrentView(currentTopView);
                        return;
                    }

                    int iHeight = 0;
                    using (FileStream fs = new FileStream(outFileFullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (xImage img = xImage.FromStream(fs, false, false))
                        {
                            iHeight = img.Height;
                            int iWidth = img.Width;
                        }
                    }

                    Extents3d vpExtents = vp1.GeometricExtents;
                    // Composes the viewport's DCS2WCS and PSDCS2DCS matrices. Applied right to
                    // left, they take a point on the viewport in paper space to the model-space
                    // point shown at that spot.
                    Matrix3d curUCSMatrix = vp1.DCS2WCS() * vp1.PSDCS2DCS();
                    // Model units per pixel, split by the twist into cosine and sine parts.
                    // Example: view height 120 over 600 px with no twist gives 0.2, a sine part of
                    // 0, and −0.2 for the Y line.
                    double yaw = (vp1.ViewHeight / iHeight) * Math.Cos(vp1.TwistAngle);
                    double yawSin = (vp1.ViewHeight / iHeight) * (-1 * Math.Sin(vp1.TwistAngle));
                    double yawC = yaw * -1;
                    // The upper-left corner of the viewport, which is where a world file anchors
                    // the image. point2 is the lower-left corner and becomes the raster's
                    // insertion point.
                    Point3d origin = new Point3d(vpExtents.MinPoint.X, vpExtents.MaxPoint.Y, 0);
                    Point3d point1 = (origin).TransformBy(curUCSMatrix);
                    Point3d point2 = (vpExtents.MinPoint).TransformBy(curUCSMatrix);

                    double xLocation = point1.X;
                    double yLocation = point1.Y;

                    // The six world-file lines in order: X pixel size, two rotation terms,
                    // negative Y pixel size, then the X and Y of the upper-left corner.
                    // InvariantCulture makes the decimal separator a dot whatever the system
                    // locale.
                    string[] text = { yaw.ToString(CultureInfo.InvariantCulture), yawSin.ToString(CultureInfo.InvariantCulture), yawSin.ToString(CultureInfo.InvariantCulture), yawC.ToString(CultureInfo.InvariantCulture), xLocation.ToString(CultureInfo.InvariantCulture), yLocation.ToString(CultureInfo.InvariantCulture) };
                    using (StreamWriter outfile = new StreamWriter(outWorldFile))
                    {
                        foreach (string line in text)
                        {
                            outfile.WriteLine(line);
                        }
                    }

                    ObjectId rasterDefDictId = RasterImageDef.GetImageDictionary(db);
                    if (rasterDefDictId.IsNull)
                        rasterDefDictId = RasterImageDef.CreateImageDictionary(db);
                    DBDictionary dict = tx.GetObject(rasterDefDictId, OpenMode.ForWrite) as DBDictionary;
                    RasterImageDef rasterDef = new RasterImageDef();
                    // The path is relative to the drawing folder, which is where the PNG was
                    // written.
                    rasterDef.SourceFileName = ".\\" + outFile;
                    rasterDef.Load();
                    // Stored under the base name. An existing entry with the same key is replaced
                    // by SetAt.
                    ObjectId rasterId = dict.SetAt(Path.GetFileNameWithoutExtension(outFile), rasterDef);
                    tx.AddNewlyCreatedDBObject(rasterDef, true);

                    using (RasterImage footprintImage = new RasterImage())
                    {
                        footprintImage.ImageDefId = rasterId;

                        // Sizes the image to the viewport's model extent: height = ViewHeight,
                        // width scaled by the viewport's aspect ratio. Example: a 10 × 6 viewport
                        // with ViewHeight 120 gives a width of 200.
                        Vector3d u = new Vector3d((vp1.ViewHeight / vp1.Height) * vp1.Width, 0.0, 0.0);
                        Vector3d v = new Vector3d(0.0, vp1.ViewHeight, 0.0);
                        CoordinateSystem3d CS = new CoordinateSystem3d(point2, u, v);
                        footprintImage.Orientation = CS;
                        // Undoes the viewport's twist so the image lines up with the model
                        // geometry the viewport shows.
                        footprintImage.Rotation = (-1 * vp1.TwistAngle);
                        blkTblRec.UpgradeOpen();
                        ObjectId riFootprintId = blkTblRec.AppendEntity(footprintImage);
                        tx.AddNewlyCreatedDBObject(footprintImage, true);

                        RasterImage.EnableReactors(true);
                        // Enabling reactors and associating the definition links the image entity
                        // to its definition, so the definition is not treated as unreferenced.
                        footprintImage.AssociateRasterDef(rasterDef);

                        // Called for the new capture first and then for the source image.
                        Drafting_Support.SendObjectToBack(riFootprintId);
                        Drafting_Support.SendObjectToBack(fpId);
                    }
                    rasterDef.Dispose();
                    tx.Commit();
                }

                // Runs only after a successful commit: it returns to paper space, turns the file
                // dialogs back on, and restores the view saved at the start.
                ed.SwitchToPaperSpace();
                Application.SetSystemVariable("FILEDIA", 1);
                ed.SetCurrentView(currentTopView);
            }
        }
    }
}
