using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Publishing;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using OSGeo.MapGuide;


#if ACAD2013
using Autodesk.Aec.PropertyData.DatabaseServices;
#endif

[assembly: CommandClass(typeof(DalnoLio.Acad.Drafting))]

namespace DalnoLio.Acad
{
    public static class Drafting
    {

        [CommandMethod("DalnoLio", "AssemblyToTypical", CommandFlags.UsePickSet | CommandFlags.DocExclusiveLock)]
        public static void ConvertAssemblytoTypical()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            CivilDocument civDoc = CivilApplication.ActiveDocument;

            PromptEntityOptions options = new PromptEntityOptions("\nSelect Asssembly: ");
            options.SetRejectMessage("\nNot an Assembly");
            options.AddAllowedClass(typeof(Autodesk.Civil.DatabaseServices.Assembly), true);
            options.AllowNone = false;
            options.AllowObjectOnLockedLayer = true;
            PromptEntityResult result = ed.GetEntity(options);
            if (result.Status != PromptStatus.OK) { return; }
            Autodesk.AutoCAD.DatabaseServices.ObjectId asmidyy = result.ObjectId;

            PromptDoubleOptions optdouble = new PromptDoubleOptions("\nEnter vertical exaggeration from original: ");
            optdouble.AllowNegative = false;
            optdouble.AllowZero = false;
            optdouble.AllowNone = true;
            optdouble.DefaultValue = 1.00;

            double scale = 1.0;
            PromptDoubleResult resultdouble = ed.GetDouble(optdouble);
            if (resultdouble.Status == PromptStatus.Cancel) { return; }
            scale = resultdouble.Value;

            PromptIntegerOptions optscale = new PromptIntegerOptions("\nEnter scale for text height: ");
            optscale.AllowNegative = false;
            optscale.AllowZero = false;
            optscale.AllowArbitraryInput = false;
            optscale.DefaultValue = 10;

            int txsize = 10;
            PromptIntegerResult resultscale = ed.GetInteger(optscale);
            if (resultscale.Status == PromptStatus.Cancel) { return; }
            txsize = resultscale.Value;


            PromptPointOptions pointoptions = new PromptPointOptions("");
            pointoptions.Message = "\nPick typical section location: ";
            PromptPointResult pointResult = ed.GetPoint(pointoptions);
            if (pointResult.Status != PromptStatus.OK) { return; }

            // Create layers
            Layers_Support.CreateLayer("P_MISC_TYPS", Color.FromColorIndex(ColorMethod.ByAci, 7), LineWeight.LineWeight025, "Continuous", "Typical Sections Layer", false);
            Layers_Support.CreateLayer("P_MISC_Text", Color.FromColorIndex(ColorMethod.ByAci, 7), LineWeight.LineWeight025, "Continuous", "Miscellaneous (proposed) - Text Layer", false);

            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
            {
                Autodesk.AutoCAD.DatabaseServices.BlockTable blkTbl = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockTable;
                Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blkTblRec = trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;

                Autodesk.AutoCAD.DatabaseServices.TextStyleTable acTextTbl;
                acTextTbl = trans.GetObject(db.TextStyleTableId,
                                               OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.TextStyleTable;
                Autodesk.AutoCAD.DatabaseServices.ObjectId fyy = ObjectId.Null;
                if (acTextTbl.Has("CalibriLight")) { fyy = acTextTbl["CalibriLight"]; }


                Autodesk.Civil.DatabaseServices.Assembly doAssembly = trans.GetObject(asmidyy, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Assembly;
                Vector3d vectoraddyy = doAssembly.Location.GetVectorTo(pointResult.Value);
                Point3dCollection cloc = new Point3dCollection();

                using (Autodesk.AutoCAD.DatabaseServices.DBObjectCollection collection = new Autodesk.AutoCAD.DatabaseServices.DBObjectCollection())
                {
                    foreach (Autodesk.Civil.DatabaseServices.AssemblyGroup grp in doAssembly.Groups)
                    {
                        ObjectIdCollection assemblyGroupIds = grp.GetSubassemblyIds();
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId soid in assemblyGroupIds)
                        {
                            Autodesk.Civil.DatabaseServices.Subassembly subasm = trans.GetObject(soid, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Subassembly;
                            subasm.Explode(collection);
                            cloc.Add(subasm.Origin);
                        }
                    }

                    int coord = 0;
                    foreach (Autodesk.AutoCAD.DatabaseServices.BlockReference brf in collection)
                    {
                        blkTblRec.AppendEntity(brf);
                        trans.AddNewlyCreatedDBObject(brf, true);
                        Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blkrcf = trans.GetObject(brf.BlockTableRecord, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
                        Vector3d vectoraddxx = cloc[coord].GetVectorTo(brf.Position);
                        Vector3d vectoraddyy2 = doAssembly.Location.GetVectorTo(cloc[coord]);
                        coord = coord + 1;
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId soid in blkrcf)
                        {
                            Autodesk.AutoCAD.DatabaseServices.Entity en = trans.GetObject(soid, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;
                            en.TransformBy(Matrix3d.Displacement(vectoraddxx));
                            en.TransformBy(Matrix3d.Displacement(vectoraddyy2));
                        }
                        brf.Position = doAssembly.Location;
                        brf.TransformBy(Matrix3d.Displacement(vectoraddyy));
                        brf.ScaleFactors = new Scale3d(1, scale, 1);
                        using (Autodesk.AutoCAD.DatabaseServices.DBObjectCollection collection2 = new Autodesk.AutoCAD.DatabaseServices.DBObjectCollection())
                        {
                            brf.Explode(collection2);
                            foreach (Autodesk.AutoCAD.DatabaseServices.DBObject dbobjec in collection2)
                            {
                                Autodesk.AutoCAD.DatabaseServices.Entity entyy = dbobjec as Autodesk.AutoCAD.DatabaseServices.Entity;
                                if (entyy.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Line))
                                {
                                    blkTblRec.AppendEntity(entyy);
                                    trans.AddNewlyCreatedDBObject(entyy, true);
                                    entyy = trans.GetObject(dbobjec.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;
                                    entyy.Layer = "P_MISC_TYPS";
                                    entyy.ColorIndex = 256;
                                    entyy.LineWeight = LineWeight.ByLayer;
                                    entyy.Linetype = "ByLayer";
                                }
                                else if (entyy.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.DBText))
                                {
                                    Autodesk.AutoCAD.DatabaseServices.DBText tyy = entyy as Autodesk.AutoCAD.DatabaseServices.DBText;
                                    string txyy = tyy.TextString;

                                    if (txyy.Contains(":") || txyy.Contains("%") || txyy.Contains("'/'"))
                                    {

                                        using (Autodesk.AutoCAD.DatabaseServices.MText mText = new Autodesk.AutoCAD.DatabaseServices.MText())
                                        {
                                            mText.Annotative = AnnotativeStates.True;
                                            mText.Attachment = AttachmentPoint.BottomLeft;
                                            mText.Location = tyy.Position;
                                            mText.Contents = Regex.Replace(txyy, "%+", "%");
                                            if (!fyy.IsNull) { mText.TextStyleId = fyy; }
                                            mText.Rotation = tyy.Rotation;
                                            mText.Layer = "P_MISC_Text";
                                            mText.ColorIndex = 256;
                                            mText.LineWeight = LineWeight.ByLayer;
                                            mText.Linetype = "ByLayer";
                                            mText.TextHeight = 0.07 * txsize;

                                            blkTblRec.AppendEntity(mText);
                                            trans.AddNewlyCreatedDBObject(mText, true);
                                        }
                                    }
                                }
                                else if (entyy.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.MText))
                                {

                                    Autodesk.AutoCAD.DatabaseServices.MText mtyy = entyy as Autodesk.AutoCAD.DatabaseServices.MText;
                                    string txxx = mtyy.Text;

                                    if (txxx.Contains(":") || txxx.Contains("%") || txxx.Contains("'/'"))
                                    {

                                        blkTblRec.AppendEntity(entyy);
                                        trans.AddNewlyCreatedDBObject(entyy, true);

                                        Autodesk.AutoCAD.DatabaseServices.MText mtxx = trans.GetObject(dbobjec.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
                                        mtxx.Annotative = AnnotativeStates.True;
                                        mtxx.Attachment = AttachmentPoint.BottomLeft;
                                        mtxx.Contents = Regex.Replace(txxx, "%+", "%");
                                        if (!fyy.IsNull) { mtxx.TextStyleId = fyy; }
                                        mtxx.Rotation = mtyy.Rotation;
                                        mtxx.Layer = "P_MISC_Text";
                                        mtxx.ColorIndex = 256;
                                        mtxx.LineWeight = LineWeight.ByLayer;
                                        mtxx.Linetype = "ByLayer";
                                        mtxx.TextHeight = 0.07 * txsize;
                                    }
                                }
                            }
                        }
                        brf.Erase();
                        blkrcf.Erase();
                    }
                }

                trans.Commit();
            }
        }
        [CommandMethod("DalnoLio", "WDOT_LinesToScale", CommandFlags.UsePickSet | CommandFlags.DocExclusiveLock)]
        public static void DrawLinetypeToScale()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptKeywordOptions commandOptions = new PromptKeywordOptions("\nDraw:");
            commandOptions.Keywords.Add("Polyline");
            commandOptions.Keywords.Add("Line");
            commandOptions.Keywords.Default = "Polyline";

            PromptResult result = ed.GetKeywords(commandOptions);
            if (result.Status != PromptStatus.OK) { return; }

            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CELTSCALE", Convert.ToDouble(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CANNOSCALEVALUE")));

            if (result.StringResult == "Polyline") { ed.Command("_.PLINE"); }
            if (result.StringResult == "Line") { ed.Command("_.LINE"); }

            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CELTSCALE", 1);
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CELTYPE", "BYLAYER");
            ed.UpdateScreen();
        }

        public static void DrawMultileader(string sourceDwg)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Editor ed = doc.Editor;

            object currentmleadersty = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CMLEADERSTYLE");

            PromptStringOptions options = new PromptStringOptions("\nEnter MLeader style name:");
            options.DefaultValue = (string)currentmleadersty;
            options.AllowSpaces = true;
            PromptResult res = ed.GetString(options);
            if (res.Status != PromptStatus.OK) { return; }
            var mldrstyle = res.StringResult;

            try { Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CMLEADERSTYLE", mldrstyle); }
            catch
            {
                if (!Components.InsertMleaderStyleFromFile(sourceDwg, mldrstyle, false))
                {
                    ed.WriteMessage("\nInvalid linetype.");
                    return;
                }
                Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CMLEADERSTYLE", mldrstyle);
            }
            ed.Command("_.MLEADER");
            ed.UpdateScreen();
        }

        public static void CreateMappingFile(string textStylesFile, string linetypesFile, string layersFile,
            string markerSymbolsFile, string defaultTextStyle)
        {
            // Get source mapping file name
            Autodesk.AutoCAD.Windows.OpenFileDialog dwgOfd = new Autodesk.AutoCAD.Windows.OpenFileDialog("Select source mapping file", null, "dwg",
                "InsertMappingDWG", Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.DoNotTransferRemoteFiles);

            if (dwgOfd.ShowDialog() != DialogResult.OK) { return; }

            string mappingDwg = dwgOfd.Filename;

            using (DocumentLock docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                // Load standards files in priority order
                Components.InsertTextStylesFromFile(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database, textStylesFile, true);

                Components.InsertLinetypesFromFile(linetypesFile, true);

                Layers.InsertLayersFromFile(layersFile, new string[] { "*" }, true);

                Blocks.InsertBlocksFromFile(markerSymbolsFile, true);

                // Now insert the mapping file and replace blocks and font external references
                Drafting_Support.InsertMappingDWG(mappingDwg);
                ReplaceMappingBlocks();
                Drafting_Support.ReplaceTextStyles(defaultTextStyle);
            }
        }

        [CommandMethod("DalnoLio", "WDOT_Replace_Blocks", CommandFlags.Session)]
        public static void ReplaceBlocks()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            int iReplaced = 0;
            SelectionSet selSet;
            PromptSelectionResult selRes = ed.SelectImplied();

            if (selRes.Status == PromptStatus.OK)
            {
                selSet = selRes.Value;
            }
            else
            {
                // There is no pre-selection, get a selection from the user
                ObjectId[] tmp = new ObjectId[0];
                ed.SetImpliedSelection(tmp);

                TypedValue[] filterList = new TypedValue[1] { new Autodesk.AutoCAD.DatabaseServices.TypedValue(0, "INSERT") };
                SelectionFilter filter = new SelectionFilter(filterList);
                PromptSelectionOptions selOpts = new PromptSelectionOptions();
                selOpts.MessageForAdding = "\nSelect block references to replace: ";

                selOpts.AllowDuplicates = false;
                selRes = ed.GetSelection(selOpts, filter);

                if (selRes.Status != PromptStatus.OK) { return; }
                selSet = selRes.Value;
            }

            ObjectId newBlockId = ObjectId.Null;

            // Let the user choose the block to replace with
            List<object> blocks = new List<object>();
            foreach (string blockname in Blocks_Support.GetBlocknames()) { blocks.Add(blockname); blocks.Sort(); }

            using (ListBoxModalDialog dialog = new ListBoxModalDialog(blocks, "Replace Blocks", "Select Block", false, ""))
            {
                if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle,
                    dialog, false) != DialogResult.OK)
                { return; }

                newBlockId = Blocks_Support.GetIdFromBlockName(dialog.Selection[0].ToString());
            }

            using (DocumentLock docLock = doc.LockDocument())
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable blkTbl = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                BlockTableRecord blkTblRec = (BlockTableRecord)tr.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForRead);

                foreach (ObjectId blockId in selSet.GetObjectIds())
                {
                    BlockReference block = tr.GetObject(blockId, OpenMode.ForWrite) as BlockReference;
                    if (block == null) { continue; }
                    block.BlockTableRecord = newBlockId;

                    iReplaced++;
                }

                tr.Commit();
            }

            ed.WriteMessage("\n" + iReplaced.ToString() + " block reference replaced.");
        }

        [CommandMethod("DalnoLio", "WDOT_Replace_Mapping_Blocks", CommandFlags.Session)]
        public static void ReplaceMappingBlocks()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            int iReplaced = 0;

            using (DocumentLock docLock = doc.LockDocument())
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable blkTbl = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                BlockTableRecord blkTblRec = (BlockTableRecord)tr.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForRead);

                foreach (ObjectId blockId in blkTblRec)
                {
                    if (blockId.ObjectClass.DxfName == "INSERT")
                    {
                        BlockReference block = tr.GetObject(blockId, OpenMode.ForRead) as BlockReference;
                        string lup = block.Name;

                        if (lup == "PINEL" || lup.StartsWith("PINEL_"))
                        {
                            block.UpgradeOpen();

                            try { block.BlockTableRecord = blkTbl["CTRE"]; iReplaced++; }
                            catch  { continue; }
                            continue;
                        }
                        else if (lup == "TREE" || lup.StartsWith("TREE_"))
                        {
                            block.UpgradeOpen();

                            try { block.BlockTableRecord = blkTbl["DTRE"]; iReplaced++; }
                            catch { continue; }
                            continue;
                        }
                        else if (lup == "CULVRT" || lup.StartsWith("CULVRT_"))
                        {
                            block.UpgradeOpen();

                            try { block.BlockTableRecord = blkTbl["CULV2"]; iReplaced++; }
                            catch { continue; }
                            continue;
                        }
                        else if (lup == "MARSH" || lup.StartsWith("MARSH_"))
                        {
                            block.UpgradeOpen();

                            try { block.BlockTableRecord = blkTbl["MAR"]; iReplaced++; }
                            catch { continue; }
                            continue;
                        }
                        else if (lup == "TAN" || lup.StartsWith("TAN_"))
                        {
                            block.UpgradeOpen();

                            try { block.BlockTableRecord = blkTbl["TANKS"]; iReplaced++; }
                            catch { continue; }
                            continue;
                        }
                        else if (lup == "LTP" || lup.StartsWith("LTP_"))
                        {
                            block.UpgradeOpen();

                            try { block.BlockTableRecord = blkTbl["LPOL"]; iReplaced++; }
                            catch { continue; }
                            continue;
                        }
                        else if (lup == "WATERT" || lup.StartsWith("WATERT_"))
                        {
                            block.UpgradeOpen();

                            try { block.BlockTableRecord = blkTbl["WT"]; iReplaced++; }
                            catch { continue; }
                            continue;
                        }
                        else if (lup == "TA" || lup.StartsWith("TA_"))
                        {
                            block.UpgradeOpen();

                            try { block.BlockTableRecord = blkTbl["T"]; iReplaced++; }
                            catch { continue; }
                            continue;
                        }
                        else if (lup == "VERT" || lup.StartsWith("VERT_"))
                        {
                            block.UpgradeOpen();

                            try { block.BlockTableRecord = blkTbl["VTGT"]; iReplaced++; }
                            catch { continue; }
                            continue;
                        }
                        else if (lup.Contains("_"))
                        {
                            string[] blkinfo = lup.Split('_');
                            int dummy = 0;

                            if (int.TryParse(blkinfo[1], out dummy))
                            {
                                if (blkTbl.Has(blkinfo[0]))
                                {
                                    block.UpgradeOpen();

                                    try { block.BlockTableRecord = blkTbl[blkinfo[0]]; iReplaced++; }
                                    catch { continue; }
                                }
                            }
                        }
                    }
                }

                tr.Commit();
            }
        }

        public static void CreatePhotoMarkerPerPhoto(string blockFile, string blockName)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            List<string> missingFiles = new List<string>();

            if (Convert.ToInt16(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("DWGTITLED")) == 0)
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Please save the DWG before proceeding.");
                return;
            }

            string dwgCsCode = civDoc.Settings.DrawingSettings.UnitZoneSettings.CoordinateSystemCode;
            if (dwgCsCode == ".") { Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Drawing does not have a coordinate system assignment."); return; }

            // Prompt user for directory with image files
            System.Windows.Forms.FolderBrowserDialog ofd = new System.Windows.Forms.FolderBrowserDialog();
            ofd.ShowNewFolderButton = false;
            ofd.Description = "Select directory with image files.";
            if (ofd.ShowDialog() != DialogResult.OK) { return; }
            string imagesDir = ofd.SelectedPath;

            // Prompt to ask if sub-directories should be processed
            SearchOption queryOption = SearchOption.TopDirectoryOnly;
            if (System.IO.Directory.GetDirectories(imagesDir).Length > 0)
            {
                if (System.Windows.Forms.MessageBox.Show("Include Sub-directories?", "Map Images", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) { queryOption = SearchOption.AllDirectories; }
            }

            IEnumerable<string> imageFiles = Directory.EnumerateFiles(imagesDir, "*.*", queryOption)
                .Where(s => s.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) ||
                           s.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase) ||
                           s.EndsWith(".tif", StringComparison.OrdinalIgnoreCase) ||
                           s.EndsWith(".tiff", StringComparison.OrdinalIgnoreCase) ||
                           s.EndsWith(".gif", StringComparison.OrdinalIgnoreCase) ||
                           s.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ||
                           s.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase) ||
                           s.EndsWith(".sid", StringComparison.OrdinalIgnoreCase));

            if (imageFiles.Count() == 0) { Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Directory does not contain image files."); return; }

            ProgressMeter pm = new ProgressMeter();
            pm.SetLimit(imageFiles.Count());
            pm.Start("Processing images...");

            MgCoordinateSystemFactory csFac = new MgCoordinateSystemFactory();
            MgCoordinateSystemDictionary lsMgCsDict = csFac.GetCatalog().GetCoordinateSystemDictionary();
            MgCoordinateSystem lsMgCs = lsMgCsDict.GetCoordinateSystem("LL84");
            MgCoordinateSystem lsDwgMgCs = lsMgCsDict.GetCoordinateSystem(dwgCsCode);
            MgTransform argToDwgXform = csFac.GetTransform(lsMgCs, lsDwgMgCs);

            using (DocumentLock docLock = doc.LockDocument())
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable blkTbl = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                if (!blkTbl.Has(blockName))
                {
                    if (System.IO.File.Exists(blockFile)) { Blocks_Support.InsertBlockFromFile(blockFile, blockName); }
                    else { Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("'" + blockName + "' not found."); return; }
                }

                if (!blkTbl.Has(blockName)) { Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("'" + blockName + "' not found."); return; }

                List<List<Point3d>> directoryCoordinates = new List<List<Point3d>>();
                List<List<string>> directoryFilenames = new List<List<string>>();
                ObjectContext annoScale = db.ObjectContextManager.GetContextCollection("ACDB_ANNOTATIONSCALES").GetContext(db.Cannoscale.Name);

                foreach (string imgFilePath in imageFiles)
                {
                    pm.MeterProgress();
                    System.Windows.Forms.Application.DoEvents();

                    double lat = double.NaN;
                    double lon = double.NaN;
                    double alt = double.NaN;

                    try { Drafting_Support.GetPhotoLocation(imgFilePath, ref lat, ref lon, ref alt); }
                    catch (ArgumentException) { missingFiles.Add(imgFilePath); continue; }
                    MgCoordinate targetCoordinate;

                    try { targetCoordinate = argToDwgXform.Transform(lon, lat); }
                    catch { missingFiles.Add(imgFilePath); continue; }

                    Point3d mappedPoint = new Point3d(targetCoordinate.X, targetCoordinate.Y, 0.0);

                    bool pointProcessed = false;
                    for (int i = 0; i < directoryCoordinates.Count; i++)
                    {
                        if (directoryCoordinates[i].Count > 0)
                        {
                            if (directoryCoordinates[i][0].DistanceTo(mappedPoint) == 0)
                            {
                                directoryCoordinates[i].Add(mappedPoint);
                                directoryFilenames[i].Add(imgFilePath);
                                pointProcessed = true; break;
                            }
                        }
                    }

                    if (!pointProcessed)
                    {
                        directoryCoordinates.Add(new List<Point3d>() { mappedPoint });
                        directoryFilenames.Add(new List<string>() { imgFilePath });
                    }

                }

                pm.Stop();
                System.Windows.Forms.Application.DoEvents();

                pm.SetLimit(directoryCoordinates.Count);
                pm.Start("Creating markers..");

                BlockTableRecord blkTblRec = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                for (int i = 0; i < directoryCoordinates.Count; i++)
                {
                    pm.MeterProgress();
                    System.Windows.Forms.Application.DoEvents();

                    double zOffset = (directoryCoordinates[i].Count - 1) * -0.1;

                    for (int j = 0; j < directoryCoordinates[i].Count; j++)
                    {

                        using (BlockReference brf = new BlockReference(directoryCoordinates[i][j], blkTbl[blockName]))
                        {
                            blkTblRec.AppendEntity(brf);
                            tr.AddNewlyCreatedDBObject(brf, true);

                            HyperLinkCollection hlc = brf.Hyperlinks;
                            HyperLink hl = new HyperLink();
                            hl.Description = Path.GetFileName(directoryFilenames[i][j]);
                            hl.Name = directoryFilenames[i][j];
                            hlc.Add(hl);

                            if (directoryCoordinates[i].Count > 1)
                            {
                                foreach (DynamicBlockReferenceProperty dp in brf.DynamicBlockReferencePropertyCollection)
                                {
                                    if (dp.PropertyName == "Position1 X") { dp.Value = zOffset; }
                                }
                            }

                            brf.AddContext(annoScale);
                        }
                        zOffset = zOffset + 0.2;

                    }

                }

                tr.Commit();

                if (missingFiles.Count > 0)
                {
                    string logFile = imagesDir + "\\MapImages.log";

                    using (StreamWriter sw = System.IO.File.CreateText(logFile))
                    {
                        foreach (string st in missingFiles) { sw.WriteLine(st); }
                    }

                    pm.Stop();
                    System.Windows.Forms.Application.DoEvents();
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog(missingFiles.Count.ToString() + " images are missing location data or are outside of the coordinate system range.  See " + logFile);
                }
                else { pm.Stop(); System.Windows.Forms.Application.DoEvents(); }
            }
        }

        // Draw arc tangent
        internal static ObjectIdCollection TanLinesIds = new ObjectIdCollection();
        internal static ObjectIdCollection TanArcsIds = new ObjectIdCollection();

        [CommandMethod("DalnoLio", "WDOT_DrawArcTangent", CommandFlags.UsePickSet | CommandFlags.DocExclusiveLock)]
        public static void DrawArcTangent()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;

            //Lock the new document
            using (DocumentLock acLckDoc = acDoc.LockDocument())
            {

                Arc acArc = new Arc();
                if (ArcJigger.JigArc(acArc) == true)
                {
                    //Start a transaction
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction acTran = acCurDb.TransactionManager.StartTransaction())
                    {
                        // Open the Block table for read
                        Autodesk.AutoCAD.DatabaseServices.BlockTable acBlkTbl;
                        acBlkTbl = acTran.GetObject(acCurDb.BlockTableId,
                                                     OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockTable;

                        // Open the Block table record Model space for write
                        Autodesk.AutoCAD.DatabaseServices.BlockTableRecord acBlkTblRec;
                        acBlkTblRec = acTran.GetObject(acBlkTbl[BlockTableRecord.ModelSpace],
                                                        OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
                        // Add the new object to the block table record and the transaction
                        acBlkTblRec.AppendEntity(acArc);
                        acTran.AddNewlyCreatedDBObject(acArc, true);
                        acTran.Commit();

                    }

                }
                else
                {
                    //Allow .NET to dispose of the object
                    acArc.Dispose();
                }
            }
        }

        [CommandMethod("DalnoLio", "WDOT_DrawLineTangent", CommandFlags.UsePickSet | CommandFlags.DocExclusiveLock)]
        public static void DrawLineTangent()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;

            //Lock the new document
            using (DocumentLock acLckDoc = acDoc.LockDocument())
            {

                Autodesk.AutoCAD.DatabaseServices.Line acLine = new Autodesk.AutoCAD.DatabaseServices.Line();
                if (LineJigger.JigLine(acLine) == true)
                {
                    //Start a transaction
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction acTran = acCurDb.TransactionManager.StartTransaction())
                    {
                        // Open the Block table for read
                        Autodesk.AutoCAD.DatabaseServices.BlockTable acBlkTbl;
                        acBlkTbl = acTran.GetObject(acCurDb.BlockTableId,
                                                     OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockTable;

                        // Open the Block table record Model space for write
                        Autodesk.AutoCAD.DatabaseServices.BlockTableRecord acBlkTblRec;
                        acBlkTblRec = acTran.GetObject(acBlkTbl[BlockTableRecord.ModelSpace],
                                                        OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;

                        // Add the new object to the block table record and the transaction
                        acBlkTblRec.AppendEntity(acLine);
                        acTran.AddNewlyCreatedDBObject(acLine, true);
                        acTran.Commit();

                    }

                }
                else
                {
                    //Allow .NET to dispose of the object
                    acLine.Dispose();
                }

            }
        }
    }
}
