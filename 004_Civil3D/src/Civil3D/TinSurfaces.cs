/*
 * Builds and extends Civil 3D surfaces from the active drawing. It makes corridor surfaces from
 * rows in a CSV file, wall-style TIN surfaces raised from a picked linear object, and an
 * existing-ground TIN from PNT point files and FLT breakline files. Two further entry points only
 * open dialogs from the support class: one for shrinkwrapping a corridor surface and one for
 * building a verification surface. Each entry point first gathers its input through editor prompts
 * or file dialogs. It then does its database work inside a transaction that is committed at the
 * end, or left uncommitted on an early return. The methods share no fields; surface names, styles
 * and layers are looked up from the current document each time, and layer creation is handed to
 * the layer helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using static DalnoLio.Civil3D.TinSurfaces_Support;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Acad;
using System.Text;
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Settings;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil.ApplicationServices;
using Autodesk.AutoCAD.Colors;

namespace DalnoLio.Civil3D {

    /// <summary>
    /// Static entry points; each method reads the active document itself, so none depends on
    /// another having run first.
    /// </summary>
    public static class TinSurfaces {

        /// <summary>
        /// Shows the shrinkwrap dialog modally over the main window, and the using block disposes
        /// the form once the user closes it.
        /// </summary>
        public static void ShrinkwrapCorridorSurface(string helpKey) {
            using (ShrinkwrapCrdrSurfModalDialog y = new ShrinkwrapCrdrSurfModalDialog(helpKey)) {
                Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, y, false);
            }
        }

        /// <summary>
        /// Reads surface definition rows from a CSV file and asks for a corridor. For each row it
        /// creates or reuses one corridor surface, then adds every corridor point code and link
        /// code that matches the row's wildcard patterns.
        /// </summary>
        public static void CreateCorridorSurfaces(string defaultCsv) {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            Autodesk.Civil.ApplicationServices.CivilDocument civDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;

            // Returns before any corridor prompt when the prompt helper reports "Cancelled" or the
            // chosen path does not exist on disk.
            string path = Common.PromptFilePath(defaultCsv, "CreateCrdrSurfs", "\nSelect Corridor Surface definition file:  ", "csv", true);
            if (path == "Cancelled" || !File.Exists(path))
            {
                return;
            }

            // List of Corridor Surface definitions.
            List<List<string>> pointDefs = new List<List<string>>();
            // The file is opened with FileShare.ReadWrite, so it can still be read while another
            // process holds it open for writing.
            using(StreamReader reader = new StreamReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))){
                string line;
                while((line = reader.ReadLine()) != null) {
                    // Only rows whose first field is X, in either case, are kept. Each kept row is
                    // indexed up to field 4 below, so it needs at least five comma-separated
                    // fields: marker, surface name, style name, point code patterns and link code
                    // patterns. Fields are split on every comma, with no quote handling.
                    if (line.Split(',')[0].ToUpper() == "X") {
                        pointDefs.Add(line.Split(',').ToList());
                    }
                }
            }

            // Select a corridor
            PromptEntityOptions promptEntOpts = new PromptEntityOptions("\nSelect Corridor: ");
            promptEntOpts.SetRejectMessage("\nNot a Corridor");
            // Passing false admits subclasses of Corridor as well as Corridor itself.
            promptEntOpts.AddAllowedClass(typeof(Autodesk.Civil.DatabaseServices.Corridor), false);
            promptEntOpts.AllowNone = false;
            promptEntOpts.AllowObjectOnLockedLayer = true;
            // Only an OK status proceeds; Esc returns before any transaction is opened.
            PromptEntityResult cridResult = ed.GetEntity(promptEntOpts);
            if (cridResult.Status != PromptStatus.OK) {
                return;
            }

            // All surfaces and codes are added inside this one transaction, so nothing is kept
            // unless the Commit at the end is reached.
            using (Transaction tr = db.TransactionManager.StartTransaction()) {
                ObjectId cridId = cridResult.ObjectId;
                Autodesk.Civil.DatabaseServices.Corridor corr = tr.GetObject(cridId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Corridor;
                string corrName = corr.Name;

                // The corridor's full code lists are read once and serve as the pool that every
                // row's patterns are matched against.
                string[] regionPointCodes = corr.GetPointCodes();
                string[] regionLinkCodes = corr.GetLinkCodes();

                CorridorSurfaceCollection corrSurfaces = corr.CorridorSurfaces;
                // The name list is taken once before the loop, so it lists only the surfaces the
                // corridor had at the start.
                string[] allSurfaceNames = corrSurfaces.SurfaceNames();

                // The first style in the collection is the fallback. This variable is overwritten
                // only when a row names an existing style, so a row with an unknown style keeps
                // whichever style an earlier row set.
                ObjectId surfTypeId = civDoc.Styles.SurfaceStyles[0];

                foreach (List<string> pointDef in pointDefs) {

                    // Surface Style
                    if (civDoc.Styles.SurfaceStyles.Contains(pointDef[2])) {
                        surfTypeId = civDoc.Styles.SurfaceStyles[pointDef[2]];
                    }

                    // Surface Name
                    string surfName = pointDef[1].Replace("*", corrName);
                    // A surface that already exists under that name is reused with its current
                    // style and only gains new codes. A failed Add prints a message and moves on
                    // to the next row.
                    if (!allSurfaceNames.Contains(surfName)) {
                        try {
                            corrSurfaces.Add(surfName, surfTypeId);
                        } catch {
                            ed.WriteMessage("\n'" + surfName + "' could not be created.");
                            continue;
                        }
                    }

                    // Reused and newly added surfaces alike are fetched by name here.
                    CorridorSurface corrSurface = corrSurfaces[surfName];
                    // Marks the surface to be built along with the corridor.
                    corrSurface.IsBuild = true;

                    // Point Codes
                    foreach (string code in pointDef[3].Split(';')) {
                        // Turns a wildcard into an anchored regex. Regex.Escape turns "ETW*" into
                        // "ETW\*", and replacing the escaped asterisk gives "^ETW.*$", which
                        // matches ETW and ETW_L. All other characters stay literal because Escape
                        // has already escaped them, and matching below ignores case.
                        string pattern = "^" + Regex.Escape(code).Replace("\\*", ".*") + "$";

                        // The surface's codes are re-read for each pattern, so a code added by an
                        // earlier pattern of the same row is seen and not added twice.
                        string[] allPointCodes = corrSurface.PointCodes();

                        // gather all point codes that match the corridor point codes.
                        foreach (string poinCode in regionPointCodes) {
                            if (Regex.IsMatch(poinCode, pattern, RegexOptions.IgnoreCase)
                                && !allPointCodes.Contains(poinCode)) {
                                try {
                                    // Matching point codes are added as feature line codes. An
                                    // exception for a code the surface refuses is swallowed so the
                                    // remaining codes are still processed.
                                    corrSurface.AddFeatureLineCode(poinCode);
                                } catch { }
                            }
                        }
                    }

                    // Link Codes
                    foreach (string code in pointDef[4].Split(';')) {
                        // Link code patterns follow the same wildcard rules as point codes.
                        string pattern = "^" + Regex.Escape(code).Replace("\\*", ".*") + "$";

                        string[] allLinkCodes = corrSurface.LinkCodes();

                        // gather all link codes that match the corridor link codes.
                        foreach (string linkCode in regionLinkCodes) {
                            // Each link code not yet on the surface is added with the second
                            // argument set to true, and a refused code is skipped silently.
                            if (Regex.IsMatch(linkCode, pattern, RegexOptions.IgnoreCase)
                                && !allLinkCodes.Contains(linkCode)) {
                                try {
                                    corrSurface.AddLinkCode(linkCode, true);
                                } catch { }
                            }
                        }
                    }
                }

                // The rebuild is optional: on No the surface definitions are still committed, but
                // the corridor is not rebuilt here. The corridor was opened for read, so it is
                // upgraded to write just before Rebuild.
                if (MessageBox.Show("Process complete. Rebuild Corridor?", "Create Corridor Surfaces", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    corr.UpgradeOpen();
                    corr.Rebuild();
                }

                tr.Commit();
            }

            return;
        }

        /// <summary>
        /// Repeatedly builds a TIN surface from a wall breakline along a picked feature line,
        /// survey figure or 3D polyline. The wall is raised on the picked side, either to a height
        /// above the object or to a fixed elevation. The loop ends only when a prompt is cancelled,
        /// which returns from the method, and each finished surface is committed in its own
        /// transaction.
        /// </summary>
        public static void CreateWallSurface(string defaultStyle= "Top Triangles") {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            CivilDocument civDoc = CivilApplication.ActiveDocument;

            bool keepGoing = true;

            // Falls back to the first surface style when the named default style is not in the
            // drawing.
            ObjectId progBorderId = civDoc.Styles.SurfaceStyles[0];
            if (civDoc.Styles.SurfaceStyles.Contains(defaultStyle)) { 
                progBorderId = civDoc.Styles.SurfaceStyles[defaultStyle];
            }

            while (keepGoing) {

                // Select a guardrail
                List<string> allowedTypes = new List<string>();
                allowedTypes.Add("SurveyFigure");
                allowedTypes.Add("Polyline3d");
                allowedTypes.Add("FeatureLine");
                allowedTypes.Add("AutoFeatureLine");
                allowedTypes.Add("AutoCorridorFeatureLine");

                PromptEntityOptions entOptions = new PromptEntityOptions("\nSelect Feature Line, Survey Figure, or 3D Polyline: ");
                entOptions.SetRejectMessage("\nNot a Feature Line, Survey Figure, or 3D Polyline");
                foreach (string s in allowedTypes) {
                    // Each type name is looked up first in the Civil assembly and, if Type.GetType
                    // finds nothing there, in the AutoCAD assembly. The lookup ignores case and
                    // returns null instead of throwing because throwOnError is false. The true
                    // flag passed to AddAllowedClass asks for exact class matches.
                    if (Type.GetType("Autodesk.Civil.DatabaseServices." + s + ", AeccDbMgd", false, true) == null) {
                        entOptions.AddAllowedClass(Type.GetType("Autodesk.AutoCAD.DatabaseServices." + s + ", AcDbMgd", false, true), true);
                    }
                    else {
                        entOptions.AddAllowedClass(Type.GetType("Autodesk.Civil.DatabaseServices." + s + ", AeccDbMgd", false, true), true);
                    }
                }

                entOptions.AllowNone = false;
                entOptions.AllowObjectOnLockedLayer = true;

                // A cancelled selection on any pass ends the whole command, while walls from
                // earlier passes stay committed.
                PromptEntityResult guardRailResult = ed.GetEntity(entOptions);
                if (guardRailResult.Status != PromptStatus.OK) {
                    return;
                }

                ObjectId guardRailId = guardRailResult.ObjectId;

                // Get Existing Surfaces
                List<string> surfaceNames = TinSurfaces_Support.GetSurfaceNames();

                // Find Left/Right Option
                bool rightOffset = false;
                PromptPointOptions pntOpts = new PromptPointOptions("\nPick side to offset: ");
                pntOpts.AllowArbitraryInput = false;
                pntOpts.AllowNone = false;
                PromptPointResult pntRslt = ed.GetPoint(pntOpts);
                if (pntRslt.Status != PromptStatus.OK) {
                    return;
                }

                // The picked point is converted from UCS to world coordinates and flattened to Z =
                // 0, so it can be compared with the curve projected onto the world XY plane below.
                Point3d pickPnt = pntRslt.Value.TransformBy(ed.CurrentUserCoordinateSystem);
                Point3d pickPntZero = new Point3d(pickPnt.X, pickPnt.Y, 0.0);

                // Get Up/Down option
                double height = 0.0;
                double elev = 0.0;
                // Height adds a fixed amount to each vertex Z, Elevation uses one absolute value,
                // and the minimum option raises every result to the highest one further down.
                PromptKeywordOptions keyWordOpts = new PromptKeywordOptions("\nBuild to: ");
                keyWordOpts.Keywords.Add("Height");
                keyWordOpts.Keywords.Add("Minimum Height");
                keyWordOpts.Keywords.Add("Elevation");
                keyWordOpts.Keywords.Default = "Height";
                keyWordOpts.AllowArbitraryInput = false;

                PromptResult keyWordResult = ed.GetKeywords(keyWordOpts);
                if (keyWordResult.Status != PromptStatus.OK) {
                    return;
                }

                // The height prompt serves both the "Height" result and the "Minimum" result, and
                // every other result goes to the elevation prompt. Height must be non-negative,
                // while elevation may be negative.
                if (keyWordResult.StringResult == "Height" || keyWordResult.StringResult == "Minimum") {
                    PromptDoubleOptions htOpts = new PromptDoubleOptions("\nEnter height: ");
                    htOpts.AllowNegative = false;
                    htOpts.AllowNone = false;
                    PromptDoubleResult htRslt = ed.GetDouble(htOpts);
                    if (htRslt.Status != PromptStatus.OK) {
                        return;
                    }
                    height = htRslt.Value;
                }
                else {
                    PromptDoubleOptions evlOpts = new PromptDoubleOptions("\nEnter elevation: ");
                    evlOpts.AllowNone = false;
                    PromptDoubleResult evlRslt = ed.GetDouble(evlOpts);
                    if (evlRslt.Status != PromptStatus.OK) {
                        return;
                    }
                    elev = evlRslt.Value;
                }

                // TIN Surface Name
                int wallMax = 1;
                string defWallName = "Wall" + wallMax.ToString();
                while (surfaceNames.Contains(defWallName)) {
                    wallMax++;
                    defWallName = "Wall" + wallMax.ToString();
                }

                string surfName = defWallName;

                bool askName = true;
                // Keeps asking until the user gives a name not in the list; cancelling returns
                // without creating anything.
                while (askName) {
                    PromptStringOptions surfOpts = new PromptStringOptions("\nEnter Surface name: ");
                    surfOpts.DefaultValue = defWallName;
                    surfOpts.AllowSpaces = true;
                    PromptResult surfPrompt = ed.GetString(surfOpts);
                    if (surfPrompt.Status != PromptStatus.OK) {
                        return;
                    }

                    surfName = surfPrompt.StringResult;
                    if (surfaceNames.Contains(surfName)) {
                        ed.WriteMessage("\nSurface name already exists.");
                    }
                    else {
                        askName = false;
                    }
                }

                // One transaction per wall, so each wall surface is committed independently of
                // later passes.
                using (Transaction tr = db.TransactionManager.StartTransaction()) {
                    Curve guard = tr.GetObject(guardRailId, OpenMode.ForRead) as Curve;

                    bool isConnected = false;
                    // A curve whose start and end points coincide is treated as closed, and it is
                    // later used directly as the outer boundary.
                    if (guard.StartPoint.IsEqualTo(guard.EndPoint)) {
                        isConnected = true;
                    }

                    // Orthagonalize the curve.
                    Curve guardOrtho = guard.GetOrthoProjectedCurve(new Plane());
                    double guardArea = guardOrtho.Area;

                    // Create Build Parameters
                    int max = (int)guard.EndParam;
                    double[] parsedElevs = new double[max + 1];
                    for (int ctr = 0; ctr <= max; ctr++) {
                        if (keyWordResult.StringResult == "Height" || keyWordResult.StringResult == "Minimum") {
                            parsedElevs[ctr] = guard.GetPointAtParameter(ctr).Z + height;
                        }
                        else {
                            parsedElevs[ctr] = elev;
                        }
                    }

                    // Every entry is replaced by the largest one. Vertex Z values 100, 102 and 101
                    // with height 3 give 103, 105 and 104, and all three become 105: a level top
                    // that is nowhere lower than the required height.
                    if (keyWordResult.StringResult == "Minimum") {
                        double maxElev = parsedElevs.Max();
                        for (int ctr = 0; ctr < parsedElevs.Length; ctr++) {
                            parsedElevs[ctr] = maxElev;
                        }
                    }

                    // nearOrthoPnt is the closest point on the flat curve, and nextOrthoPnt lies
                    // 0.1 parameter further along. The Math.Min cap at EndParam keeps the second
                    // point on the curve.
                    Point3d nearOrthoPnt = guardOrtho.GetClosestPointTo(pickPntZero, false);
                    Point3d nextOrthoPnt = guardOrtho.GetPointAtParameter(Math.Min(guardOrtho.GetParameterAtPoint(nearOrthoPnt) + 0.1, guardOrtho.EndParam));

                    Vector3d v1 = pickPntZero.GetVectorTo(nearOrthoPnt);
                    Vector3d v2 = pickPntZero.GetVectorTo(nextOrthoPnt);
                    // The Z of the cross product shows which side of the curve's direction the
                    // pick lies on. For a curve running along +X with the pick at (0,-1): v1 =
                    // (0,1,0), v2 = (0.1,1,0), and Z = 0*1 - 1*0.1 = -0.1, so the right side is
                    // chosen. A pick nearest the end point gives equal vectors, Z = 0, and the
                    // left side.
                    Vector3d vc = v1.CrossProduct(v2);

                    if (vc.Z < 0) rightOffset = true;

                    double offsetDist = rightOffset ? 0.001 : -0.001;

                    DBObjectCollection offsets = guardOrtho.GetOffsetCurves(offsetDist);
                    Curve offGuard = (Curve)offsets[0];
                    double offArea = offGuard.Area;

                    // Build the surface

                    ObjectId surfaceId = TinSurface.Create(surfName, progBorderId);
                    TinSurface progBorder = tr.GetObject(surfaceId, OpenMode.ForWrite) as TinSurface;

                    SurfaceDefinitionBreaklines progBorderBreaklines = progBorder.BreaklinesDefinition;
                    WallBreaklineCreationDataEx[] wallBkData = new WallBreaklineCreationDataEx[1];
                    // The single wall entry uses the original picked object, not the flat copy,
                    // together with the side flag and the elevations computed above, one per
                    // vertex.
                    WallBreaklineCreationDataEx wallBkData1 = new WallBreaklineCreationDataEx() {
                        SourceId = guardRailId,
                        IsRightSideOffset = rightOffset,
                        Elevations = parsedElevs,
                    };
                    wallBkData[0] = wallBkData1;
                    progBorderBreaklines.AddWallBreaklines(wallBkData, 0.01, 0.0, 0.0, 0.0);

                    // Create Boundary - edges of guardrail - alternate guardrail offset?
                    Point3dCollection ptsBoundary = new Point3dCollection();
                    Point3dCollection ptsAtGuardEnd = new Point3dCollection();
                    Point3dCollection ptsOffGuardEnd = new Point3dCollection();

                    // Every surface vertex goes into ptsBoundary in the order the Vertices
                    // collection yields them. Vertices are also sorted by whether the support
                    // helper finds them on the source curve.
                    foreach (TinSurfaceVertex v in progBorder.Vertices) {

                        if (TinSurfaces_Support.IsPointOnCurveGCP(guard, v.Location)) {
                            ptsAtGuardEnd.Add(v.Location);
                        }
                        else {
                            ptsOffGuardEnd.Add(v.Location);
                        }

                        ptsBoundary.Add(v.Location);
                    }

                    // The offset curves and the projected curve were never added to the database,
                    // so the transaction does not own them; they are disposed here by hand.
                    foreach (Curve c in offsets) {
                        c.Dispose();
                    }
                    guardOrtho.Dispose();
                    offsets.Dispose();

                    SurfaceDefinitionBoundaries progBorderBoundary = progBorder.BoundariesDefinition;

                    // Add Guard Rail Boundary
                    try {
                        // Closed curves become the outer boundary directly, and open ones use the
                        // collected vertex points. Any failure while adding the boundary is
                        // ignored, so the surface is still committed without it.
                        if (isConnected) {
                            progBorderBoundary.AddBoundaries(new ObjectIdCollection { guardRailId }, 0.01, SurfaceBoundaryType.Outer, true);
                        }
                        else {
                            progBorderBoundary.AddBoundaries(ptsBoundary, 0.01, SurfaceBoundaryType.Outer, true);
                        }
                    }
                    catch { }

                    // set layer to appropriate location
                    ObjectId surfaceLayer = Layers_Support.CreateDefaultObjectLayer(SettingsObjectLayerType.Surface, surfName);
                    progBorder.LayerId = surfaceLayer;

                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Builds a new existing-ground TIN from chosen PNT and FLT files, optionally clipped to a
        /// picked polyline. PNT points go in as drawing-object point data and ordinary FLT files as
        /// breaklines. FLT files whose names mark buildings, water bodies, obscured or weak areas
        /// become closed 3D polylines instead, used as hide or show boundaries.
        /// </summary>
        public static void CreateMappingSurfaceFromPntFlt() {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            CivilDocument civDoc = CivilApplication.ActiveDocument;

            // Create Temp Object for Decision Info
            int tempInfoNum = 0;

            // Open the Open File dialog
            string[] fileNames;
            // The dialog opens in the drawing's folder with the combined PNT/FLT filter
            // preselected; FilterIndex is one-based, so 3 is the third pair. Several files may be
            // chosen, and cancelling returns before any prompt.
            using (OpenFileDialog afd = new OpenFileDialog() { InitialDirectory = System.IO.Path.GetDirectoryName(db.Filename), Filter = "(*.PNT)|*.pnt|(*.FLT)|*.flt|(*.PNT;*.FLT)|*.pnt;*.flt", FilterIndex = 3, Multiselect = true }) {
                if (!(afd.ShowDialog() == DialogResult.OK)) { return; }
                fileNames = afd.FileNames;
            }

            // Outer Boundary
            PromptEntityOptions entOptions = new PromptEntityOptions("\nSelect outer boundary Polyline 'ESC' for none:");
            entOptions.SetRejectMessage("\nNot a Polyline");
            entOptions.AddAllowedClass(typeof(Polyline), false);
            entOptions.AddAllowedClass(typeof(Polyline2d), false);
            // AllowNone lets Enter skip the boundary. Esc also leaves Status not OK, and both mean
            // no outer boundary.
            entOptions.AllowNone = true;
            entOptions.AllowObjectOnLockedLayer = true;

            PromptEntityResult outerBoundaryResult = ed.GetEntity(entOptions);

            ObjectIdCollection outerBoundary = new ObjectIdCollection();
            bool useOuterBoundary = false;

            // TIN Surface Name
            List<string> surfaceNames = TinSurfaces_Support.GetSurfaceNames();
            string surfName = string.Empty;
            bool askName = true;
            while (askName) {
                PromptStringOptions surfOpts = new PromptStringOptions("\nEnter name of new Surface:");
                surfOpts.AllowSpaces = true;
                surfOpts.DefaultValue = "Exist";
                PromptResult surfPrompt = ed.GetString(surfOpts);
                // Only Cancel ends the command. Names are compared ignoring case, so "exist" is
                // rejected when "Exist" is present.
                if (surfPrompt.Status == PromptStatus.Cancel) {
                    return;
                }

                surfName = surfPrompt.StringResult;
                if (surfaceNames.Contains(surfName, StringComparer.OrdinalIgnoreCase)) {
                    ed.WriteMessage("\nSurface name already exists in this drawing.");
                }
                else {
                    askName = false;
                }
            }

            // The document lock and a single transaction wrap all writes, so an abort inside the
            // PNT loop discards the TIN and everything else created so far.
            using (doc.LockDocument()) {
                using (Transaction tr = db.TransactionManager.StartTransaction()) {
                    BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                    BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                    SurfaceStyleCollection tinSurfStyles = civDoc.Styles.SurfaceStyles;

                    // Create TIN
                    ObjectId tinId = TinSurface.Create(db, surfName);
                    TinSurface tin = tr.GetObject(tinId, OpenMode.ForWrite) as TinSurface;

                    // Uses the "EX Border" style when present, else the first style.
                    if (tinSurfStyles.Contains("EX Border")) {
                        tin.StyleId = tinSurfStyles["EX Border"];
                    }
                    else {
                        tin.StyleId = tinSurfStyles[0];
                    }

                    ObjectId surfaceLayer = Layers_Support.CreateDefaultObjectLayer(SettingsObjectLayerType.Surface, surfName);
                    tin.LayerId = surfaceLayer;

                    // Set TIN Build options for data creation
                    SurfaceBuildOptions tinBuild = tin.BuildOptions;
                    tinBuild.CopyDeletedDependentObjects = false;
                    tinBuild.ExecludeMaximumElevation = false;
                    tinBuild.ExecludeMinimumElevation = false;
                    tinBuild.UseMaximumAngle = false;
                    tinBuild.UseMaximumTriangleLength = true;
                    tinBuild.MaximumTriangleLength = 200;
                    tinBuild.CrossingBreaklinesElevationOption = 0;

                    SurfaceDefinitionBoundaries tinBoundary = tin.BoundariesDefinition;

                    // Define Data within Outer Boundary
                    MPolygon mp = new MPolygon();
                    // The picked boundary is first added as a data clip, ahead of the data, so
                    // data added after it is clipped. The same object is added again as an outer
                    // boundary once the breaklines are in.
                    if (outerBoundaryResult.Status == PromptStatus.OK) {
                        useOuterBoundary = true;

                        ObjectId obndId = outerBoundaryResult.ObjectId;
                        switch (obndId.ObjectClass.Name.ToUpper()) {
                            case "ACDBPOLYLINE":
                                Polyline pliner = tr.GetObject(obndId, OpenMode.ForRead) as Polyline;

                                mp.AppendLoopFromBoundary(pliner, true, 0.0001);
                                break;
                            case "ACDBPOLYLINE2D":
                                Polyline2d pliner2d = tr.GetObject(obndId, OpenMode.ForRead) as Polyline2d;

                                mp.AppendLoopFromBoundary(pliner2d, true, 0.0001);
                                break;
                        }

                        outerBoundary.Add(obndId);
                        tinBoundary.AddBoundaries(outerBoundary, 1, SurfaceBoundaryType.DataClip, false);
                    }

                    // Define Existing Surface Items.
                    SurfaceDefinitionBreaklines tinBreakLines = tin.BreaklinesDefinition;
                    SurfaceDefinitionDrawingObjects tinDrawingObjects = tin.DrawingObjectsDefinition;

                    // Support files to be used as TIN boundaries rather than breaklines.
                    string[] BkLineFiles = { "BLDG", "EWBDY", "OBSC", "WEAK" };

                    // DEM Files to be used as TIN boundaries.
                    List<string> demFiles = new List<string>();

                    // Read *.PNT files;
                    foreach (string s in fileNames) {
                        // Create Points
                        if (Path.GetExtension(s).ToUpper() == ".PNT") {
                            ObjectIdCollection dbPtIdCol = new ObjectIdCollection();

                            string[] fileLines = System.IO.File.ReadAllLines(s);

                            foreach (string sl in fileLines) {
                                // Split() with no arguments splits on whitespace; fields 1 to 3
                                // are x, y and z, and field 0 is not read. "101 5000.0 2000.0
                                // 150.2" gives (5000, 2000, 150.2). Adjacent separators produce
                                // empty fields that shift these positions.
                                string[] lineArray = sl.Split();

                                Point3d pnt;

                                try {
                                    pnt = new Point3d(System.Convert.ToDouble(lineArray[1]), // x
                                                      System.Convert.ToDouble(lineArray[2]), // y
                                                      System.Convert.ToDouble(lineArray[3])  // z
                                                      );
                                }
                                catch {
                                    // Any line that fails to parse, a blank or short line
                                    // included, shows the file and the line, aborts the
                                    // transaction and returns. No surface is left at all.
                                    Application.ShowAlertDialog("Incorrect PNT file format.\n" + Path.GetFileName(s) + "\n" + sl);
                                    tr.Abort();
                                    return;
                                }

                                // check if within outside boundary if boundary exists.
                                if (useOuterBoundary) {
                                    // A point lying on the boundary edge is dropped, along with
                                    // points outside.
                                    DBObjectCollection boundPnts = mp.IsPointInsideMPolygon(pnt, 0.0001);

                                    if (boundPnts.Count == 1) { // Count = 1 if inside; > 1 if on edge of boundary; 0 if outside
                                        using (DBPoint dbpt = new DBPoint(pnt)) {
                                            ObjectId dbPtId = btr.AppendEntity(dbpt);
                                            tr.AddNewlyCreatedDBObject(dbpt, true);

                                            dbPtIdCol.Add(dbPtId);
                                        }
                                    }
                                }
                                else {
                                    using (DBPoint dbpt = new DBPoint(pnt)) {
                                        ObjectId dbPtId = btr.AppendEntity(dbpt);
                                        tr.AddNewlyCreatedDBObject(dbpt, true);

                                        dbPtIdCol.Add(dbPtId);
                                    }
                                }
                            }

                            // The DBPoints exist only to be fed to the surface as point data named
                            // after the file, and they are erased right after in the same
                            // transaction. A file with no kept points adds nothing.
                            if (dbPtIdCol.Count > 0) {
                                tinDrawingObjects.AddFromPoints(dbPtIdCol, Path.GetFileName(s));

                                foreach (ObjectId id in dbPtIdCol) {
                                    DBPoint dbpt = tr.GetObject(id, OpenMode.ForWrite) as DBPoint;
                                    dbpt.Erase();
                                }
                            }
                        }

                        // Read *.FLT Files
                        if (Path.GetExtension(s).ToUpper() == ".FLT") {
                            // Import breaklines from files that are not boundary files.
                            if (!BkLineFiles.Any(Path.GetFileNameWithoutExtension(s).ToUpper().Contains)) {
                                try {
                                    tinBreakLines.ImportBreaklinesFromFile(s);
                                }
                                catch {
                                    ed.WriteMessage(Path.GetFileName(s) + " could not be imported.");
                                }
                            }
                            else {
                                demFiles.Add(s);
                            }
                        }
                    }

                    // Add Boundary after breaklines processed.
                    if (useOuterBoundary) {
                        // The outer boundary is added only after all point and breakline data.
                        tinBoundary.AddBoundaries(outerBoundary, 1, SurfaceBoundaryType.Outer, true);
                    }

                    // Read TIN Boundary Objects to be created
                    ObjectIdCollection surfBounds = new ObjectIdCollection();
                    // Layers and boundary polylines are made only when at least one boundary file
                    // was chosen.
                    if (demFiles.Count > 0) {
                        // create specific areas needed for DEM files only.
                        LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                        LinetypeTable ltt = tr.GetObject(db.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;
                        // Each DTM layer is created only if it is missing. The linetype indexer
                        // expects the named linetypes to be in the drawing already; it does not
                        // load them.
                        if (!lt.Has("E_DTM_ObscureArea")) {
                            lt.UpgradeOpen();
                            using (LayerTableRecord ltr = new LayerTableRecord()) {
                                ltr.Name = "E_DTM_ObscureArea";
                                ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, 231);
                                ltr.Description = "DTM Obsure Area";
                                ltr.LinetypeObjectId = ltt["Dalnolio7"];
                                ltr.LineWeight = LineWeight.LineWeight025;

                                lt.Add(ltr);
                                tr.AddNewlyCreatedDBObject(ltr, true);
                            }
                        }

                        if (!lt.Has("E_DTM_WeakAreaApprox")) {
                            lt.UpgradeOpen();
                            using (LayerTableRecord ltr = new LayerTableRecord()) {
                                ltr.Name = "E_DTM_WeakAreaApprox";
                                ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, 61);
                                ltr.Description = "DTM Weak Area Approximate";
                                ltr.LinetypeObjectId = ltt["Dalnolio3"];
                                ltr.LineWeight = LineWeight.LineWeight025;

                                lt.Add(ltr);
                                tr.AddNewlyCreatedDBObject(ltr, true);
                            }
                        }

                        if (!lt.Has("E_DTM_Building")) {
                            lt.UpgradeOpen();
                            using (LayerTableRecord ltr = new LayerTableRecord()) {
                                ltr.Name = "E_DTM_Building";
                                ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, 81);
                                ltr.Description = "DTM Building";
                                ltr.LinetypeObjectId = ltt["Dalnolio5"];
                                ltr.LineWeight = LineWeight.LineWeight025;

                                lt.Add(ltr);
                                tr.AddNewlyCreatedDBObject(ltr, true);
                            }
                        }

                        if (!lt.Has("E_DTM_WaterBody")) {
                            lt.UpgradeOpen();
                            using (LayerTableRecord ltr = new LayerTableRecord()) {
                                ltr.Name = "E_DTM_WaterBody";
                                ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, 81);
                                ltr.Description = "DTM WaterBody";
                                ltr.LinetypeObjectId = ltt["Dalnolio6"];
                                ltr.LineWeight = LineWeight.LineWeight018;

                                lt.Add(ltr);
                                tr.AddNewlyCreatedDBObject(ltr, true);
                            }
                        }

                        // Read Individual DEM files.
                        foreach (string s in demFiles) {
                            int i = 0;
                            string[] fileLines = System.IO.File.ReadAllLines(s);

                            // Create lines of coordinates, but ultimately create a polyline3d
                            List<List<string>> coordString = new List<List<string>>();

                            // Lines starting with S begin a new string, the rest of that line is
                            // its first coordinate, and the lines after it append to that string.
                            // i stays equal to coordString.Count - 1: the first S leaves it at 0,
                            // and each later S increments it. "S100 200 10", "110 200 11", "S300
                            // 400 12" give two strings, of two and one coordinates. A file must
                            // start with an S line and contain no empty line.
                            foreach (string sl in fileLines) {
                                if (sl.Substring(0, 1) == "S") {
                                    // Start new List
                                    List<string> coords = new List<string>();
                                    coords.Add(sl.Remove(0, 1));
                                    coordString.Add(coords);

                                    if (coordString.Count > 1) { i++; }
                                    continue;
                                }

                                coordString[i].Add(sl);
                            }

                            foreach (List<string> ls in coordString) {
                                List<bool> inOuter = new List<bool>();

                                // Create Points in a Point3dCollection
                                Point3dCollection dbPtCol = new Point3dCollection();
                                foreach (string sc in ls) {
                                    // Coordinates are split on single spaces, with x, y and z in
                                    // fields 0 to 2. They are not checked, so a parse failure
                                    // leaves the method and the uncommitted transaction is rolled
                                    // back when disposed.
                                    string[] stringArray = sc.Split(' ');

                                    Point3d pnt = new Point3d(System.Convert.ToDouble(stringArray[0]), // x
                                            System.Convert.ToDouble(stringArray[1]), // y
                                            System.Convert.ToDouble(stringArray[2])  // z
                                            );

                                    // A string is kept when at least one vertex lies strictly
                                    // inside the outer boundary, or always when there is no
                                    // boundary. A kept string keeps all its vertices, including
                                    // those outside.
                                    if (useOuterBoundary) {
                                        if (mp.IsPointInsideMPolygon(pnt, 0.0001).Count == 1) {
                                            inOuter.Add(true);
                                        }
                                    }
                                    else {
                                        inOuter.Add(true);
                                    }

                                    dbPtCol.Add(pnt);
                                }

                                if (inOuter.Contains(true)) {

                                    // create Polyline3d Boundary
                                    Polyline3d demLine = new Polyline3d(Poly3dType.SimplePoly, dbPtCol, true);
                                    ObjectId demId = btr.AppendEntity(demLine);
                                    tr.AddNewlyCreatedDBObject(demLine, true);

                                    // Handle Correct Layer Standards
                                    if (Path.GetFileNameWithoutExtension(s).ToUpper().Contains("WEAK")) {
                                        demLine.Layer = "E_DTM_WeakAreaApprox";
                                    }
                                    else {
                                        if (Path.GetFileNameWithoutExtension(s).ToUpper().Contains("BLDG")) {
                                            demLine.Layer = "E_DTM_Building";
                                        }
                                        else if (Path.GetFileNameWithoutExtension(s).ToUpper().Contains("EWBDY")) {
                                            demLine.Layer = "E_DTM_WaterBody";
                                        }
                                        else {
                                            demLine.Layer = "E_DTM_ObscureArea";
                                        }

                                        surfBounds.Add(demId);

                                        // Create temporary Mtext object.
                                        MText surfaceDataInfo = new MText();
                                        btr.AppendEntity(surfaceDataInfo);
                                        tr.AddNewlyCreatedDBObject(surfaceDataInfo, true);

                                        surfaceDataInfo.TextHeight = 10;
                                        surfaceDataInfo.Contents = tempInfoNum.ToString();
                                        surfaceDataInfo.Location = dbPtCol[0];
                                        surfaceDataInfo.Annotative = AnnotativeStates.False;

                                        tempInfoNum++;
                                    }
                                }
                            }
                        }

                        // All boundary polylines are added as hide boundaries.
                        if (surfBounds.Count > 0) {
                            // Add Regions with Hide Option
                            tinBoundary.AddBoundaries(surfBounds, 1, SurfaceBoundaryType.Hide, true);

                            ObjectIdCollection outerBound = new ObjectIdCollection();

                            // A hide boundary is also added as a show boundary when none of its
                            // vertices has a surface elevation. FindElevationAtXY throws where the
                            // surface has no data, so putOutside stays true only if every vertex
                            // throws. One vertex with an elevation keeps the polyline hide-only.
                            foreach (ObjectId id in surfBounds) {
                                bool putOutside = true;
                                Polyline3d p3d = tr.GetObject(id, OpenMode.ForRead) as Polyline3d;

                                foreach (ObjectId pid in p3d) {
                                    PolylineVertex3d pv3d = tr.GetObject(pid, OpenMode.ForRead) as PolylineVertex3d;
                                    Point3d pnt = pv3d.Position;

                                    try {
                                        tin.FindElevationAtXY(pnt.X, pnt.Y);
                                        putOutside = false;
                                        break;
                                    }
                                    catch {
                                    }
                                }

                                if (putOutside) {
                                    outerBound.Add(id);
                                }
                            }

                            if (outerBound.Count > 0) {
                                tinBoundary.AddBoundaries(outerBound, 1, SurfaceBoundaryType.Show, true);
                            }
                        }
                    }

                    mp.Dispose();

                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Rebuilds the sending surface until it is no longer out of date, then unsubscribes itself
        /// so it acts on one Modified event only. The sender must be a TinSurface, or the cast
        /// throws.
        /// </summary>
        static void Surf_Modified(object sender, EventArgs e) {
            TinSurface surf = (TinSurface)sender;

            while (surf.IsOutOfDate) {
                surf.Rebuild();
            }

            surf.Modified -= Surf_Modified;
        }

        /// <summary>
        /// Opens the modeless verification dialog only while the dialog's static IsRunning flag is
        /// false, so a second call while it is open does nothing. Because the dialog is modeless,
        /// the user keeps working in the drawing meanwhile.
        /// </summary>
        public static void CreateVerificationSurface(string templateFile, string helpKey) {
            if (!DalnoLio.Civil3D.TinSurfaces_Support.CreateVerificationSurfModelessDialog.IsRunning) {
                CreateVerificationSurfModelessDialog y = new CreateVerificationSurfModelessDialog(templateFile, helpKey);
                Application.ShowModelessDialog(
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle,
                    y, false);
            }
        }

        public static void GenerateThalwegProfile() {
            return;
        }
    }
}
