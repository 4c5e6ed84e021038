/*
 * Exposes static Civil 3D commands for pipe networks. Some commands only open modal dialogs.
 * Others prompt in the editor, read or change pipes and structures inside a transaction on the
 * active drawing, and report on the command line or in Excel. The interactive commands share a
 * pattern: they look at the implied (pre-picked) selection first, fall back to keyword and object
 * prompts, and clear the selection so later prompts start empty. Edits are made in one transaction
 * committed at the end, while the pipe separation check only measures and aborts. Part swapping,
 * sump adjustment and drawing-wide id lists are handed to Networks_Support and Doc_Support.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Settings;
using Autodesk.Civil.DatabaseServices.Styles;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DalnoLio.Acad;
using System.Security.Permissions;
using System.Collections;
using Autodesk.AutoCAD.BoundaryRepresentation;
using BrepEdge = Autodesk.AutoCAD.BoundaryRepresentation.Edge;
using Autodesk.AutoCAD.Runtime;
using BrepEdgeCollection = Autodesk.AutoCAD.BoundaryRepresentation.BrepEdgeCollection;
using Autodesk.Civil.DatabaseServices.Stormsewers;

using Microsoft.Office.Interop.Excel;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Holds no state; each method reads the active document and editor at the moment it is called,
    /// so it acts on whichever drawing is current.
    /// </summary>
    public static class Networks
    {
        #region PartsList

        //--------------------------------------------------------------------------------------------
        // PartsList
        //--------------------------------------------------------------------------------------------

        /// <summary>
        ///     Provides the user the ability to directly edit the XML file for a part list.
        /// </summary>
        /// <param name="helpKey"></param>
        public static void PartsListOrganizer(string helpKey)
        {
            // The dialog is owned by the AutoCAD main window, and false tells ShowModalDialog not
            // to persist the dialog's size and position; the using block disposes the form once it
            // closes.
            using (PartsListOrganizerModalDialog dialog = new PartsListOrganizerModalDialog(helpKey))
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dialog, false);
            }
        }

        /// <summary>
        ///     Provides the user the ability swap one parts list style for another.
        /// </summary>
        /// <param name="helpKey"></param>
        public static void SwapPartsListStyles(string helpKey)
        {
            // Same modal pattern as the parts list organizer; the dialog does all the work and its
            // result is not inspected here.
            using (SwapPartsListStylesModalDialog dialog = new SwapPartsListStylesModalDialog(helpKey))
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dialog, false);
            }
        }

        #endregion PartsList

        #region StructuresToXML

        public static void ExportStructuresToCogoPtXML(string xmlTemplate, string helpKey)
        {
            // The XML template path and help key pass straight to the dialog, which performs the
            // export; nothing is checked after it closes.
            using (StructuresToXMLModalDialog dialog = new StructuresToXMLModalDialog(xmlTemplate, helpKey))
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dialog, false);
            }
        }

        #endregion

        #region MovePipeEnd

        /// <summary>
        ///     Snaps a pipe end to a new location. 
        /// </summary>
        public static void MovePipeEnd()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // The loop has no exit of its own: it ends only when one of the three prompts is not
            // answered with OK, and each of those exits puts DYNMODE back to the value saved
            // below.
            bool repeat = true;

            // switch dynamic mode off so tooltip doesn't appear when snapping to objects.
            int dynValue = Convert.ToInt16(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("DYNMODE"));
            // The prior value is held in dynValue so every cancel path can restore it before
            // returning.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("DYNMODE", 0);

            while (repeat)
            {
                // deselect everything, deselecting any selection will abort the operation.
                ed.SetImpliedSelection(new ObjectId[] { });

                // The false flag accepts only Pipe itself, not derived classes, and pipes on
                // locked layers may still be picked.
                PromptEntityOptions option = new PromptEntityOptions("\nSelect Pipe end to move: ");
                option.SetRejectMessage("\nNot a Pipe");
                option.AddAllowedClass(typeof(Autodesk.Civil.DatabaseServices.Pipe), false);
                option.AllowNone = false;
                option.AllowObjectOnLockedLayer = true;

                // The pick point kept in per.PickedPoint is used later to decide which end of the
                // pipe moves.
                PromptEntityResult per = ed.GetEntity(option);
                if (per.Status != PromptStatus.OK)
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("DYNMODE", dynValue);
                    return;
                }

                PromptPointOptions opt1 = new PromptPointOptions("\nSnap to new location:");

                // This point is where the chosen reference of the pipe end will land; only its X
                // and Y are kept as picked, while Z is shifted below.
                PromptPointResult ptResult1 = ed.GetPoint(opt1);
                Point3d newPoint = ptResult1.Value;

                if (ptResult1.Status != PromptStatus.OK)
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("DYNMODE", dynValue);
                    return;
                }

                PromptKeywordOptions opt2 = new PromptKeywordOptions("")
                {
                    Message = "\nSelect Pipe reference location: ",
                };

                opt2.Keywords.Add("Bottom");
                opt2.Keywords.Add("Flowline");
                opt2.Keywords.Add("Centerline");
                // Capital letters mark the shortcut each keyword answers to, so cRown is chosen
                // with R while Centerline takes C.
                opt2.Keywords.Add("cRown");
                opt2.Keywords.Add("Top");
                opt2.AllowNone = false;
                opt2.AllowArbitraryInput = false;
                // Centerline is the default, which places the pipe's centre exactly on the picked
                // point.
                opt2.Keywords.Default = "Centerline";

                PromptResult res2 = ed.GetKeywords(opt2);
                if (res2.Status != PromptStatus.OK)
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("DYNMODE", dynValue);
                    return;
                }
                // StringResult holds the keyword as declared, which the switch below matches
                // case-sensitively, so the case label must read cRown exactly.
                string measure = res2.StringResult;

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // Opened for write because one of its end points is reassigned below.
                    Pipe pipe = tr.GetObject(per.ObjectId, OpenMode.ForWrite) as Pipe;

                    // The original pick is snapped with the nearest osnap so it lies on the pipe
                    // before the distances to each end are measured.
                    Point3d pickedPoint = ed.Snap("_near", per.PickedPoint);

                    double distanceToStart = pickedPoint.DistanceTo(pipe.StartPoint);
                    // These two distances choose the end to move; the start moves only when
                    // strictly nearer, so an exact tie moves the end point.
                    double distanceToEnd = pickedPoint.DistanceTo(pipe.EndPoint);

                    Point3d toMove = new Point3d();
                    // Each case shifts Z by half a pipe height so the named surface, not the
                    // centre, ends at the picked point. Example: a pick at Z 100.00 with
                    // OuterHeight 2.0 and InnerHeight 1.5 gives Top 99.00, cRown 99.25, Centerline
                    // 100.00, Flowline 100.75, Bottom 101.00.
                    switch (measure)
                    {
                        case "Centerline":
                            toMove = newPoint;
                            break;

                        case "Top":
                            toMove = new Point3d(newPoint.X, newPoint.Y, newPoint.Z - (pipe.OuterHeight / 2.0));
                            break;

                        case "cRown":
                            toMove = new Point3d(newPoint.X, newPoint.Y, newPoint.Z - (pipe.InnerHeight / 2.0));
                            break;

                        case "Flowline":
                            toMove = new Point3d(newPoint.X, newPoint.Y, newPoint.Z + (pipe.InnerHeight / 2.0));
                            break;

                        case "Bottom":
                            toMove = new Point3d(newPoint.X, newPoint.Y, newPoint.Z + (pipe.OuterHeight / 2.0));
                            break;
                    }

                    // if it is closer to the start point
                    if (distanceToStart < distanceToEnd)
                        pipe.StartPoint = toMove;
                    else
                        pipe.EndPoint = toMove;

                    // Each pass commits its own transaction, so a pipe moved in an earlier pass
                    // stays moved even if a later prompt is cancelled.
                    tr.Commit();
                }
            }
        }

        #endregion MovePipeEnd

        #region CheckPayItems

        /// <summary>
        ///    Checks if parts in a document have a valid pay item.
        /// </summary>
        public static void CheckPayItems()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;


            // QTOUtility.PayItemFilePath is the pay item file attached to the drawing; the
            // variable pipe holds that path, and the check stops with a message when the file is
            // not on disk.
            string pipe = Autodesk.Civil.DatabaseServices.QTOUtility.PayItemFilePath;
            if (!(File.Exists(pipe)))
            {
                ed.WriteMessage("\nNo valid pay item file attached.");
                return;
            }

            // List containing info for Excel
            List<List<string>> ExcelData = new List<List<string>>();

            // Part catalog
            PartsListCollection plc = civDoc.Styles.PartsListSet;

            // Loop thru parts
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Walks every parts list in the drawing's parts list set, then each network-domain
                // part family, then each size of that family, all opened read-only; the
                // transaction only reads and is disposed without a commit.
                foreach (ObjectId p in plc)
                {
                    PartsList pl = tr.GetObject(p, OpenMode.ForRead) as PartsList;

                    foreach (ObjectId partFamilyId in pl.GetPartFamilyIdsByDomain(DomainType.Network))
                    {
                        PartFamily pf = tr.GetObject(partFamilyId, OpenMode.ForRead) as PartFamily;

                        // pf[i] yields the ObjectId of the i-th size, which is then opened as a
                        // PartSize.
                        for (int i = 0; i < pf.PartSizeCount; i++)
                        {
                            PartSize ps = tr.GetObject(pf[i], OpenMode.ForRead) as PartSize;

                            // A size can carry several pay items; each one is looked up on its
                            // own.
                            foreach (string n in ps.PayItems)
                            {
                                // The file is read again for each pay item. A line matches when
                                // the text before its first comma equals the pay item exactly,
                                // case and spaces included. Example: the line 'A100,Pipe,LF'
                                // matches pay item 'A100' but not 'A1000' or 'a100'.
                                IEnumerable<string> lines = System.IO.File.ReadLines(pipe);
                                bool foundPayItem = false;

                                // Empty pay item strings are skipped, so they are never reported
                                // as missing.
                                if (n.Length > 0)
                                {
                                    foreach (string l in lines)
                                    {
                                        if (l.Split(',')[0] == n)
                                        {
                                            foundPayItem = true;
                                            break;
                                        }
                                    }

                                    if (!foundPayItem)
                                    {
                                        // Each missing pay item becomes one row: parts list,
                                        // family, size, and the pay item followed by ' Not Found'.
                                        // A pay item missing from several sizes gives several
                                        // rows.
                                        List<string> Line = new List<string>();
                                        Line.Add(pl.Name);
                                        Line.Add(pf.Name);
                                        Line.Add(ps.Name);
                                        Line.Add(n + " Not Found");
                                        ExcelData.Add(Line);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // With nothing missing, the command stops here and no Excel instance is started.
            if (ExcelData.Count == 0)
            {
                ed.WriteMessage("\nAll pay items are valid.");
                return;
            }

            // Open Excel
            Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            // Alerts and the window stay off while the rows are written, then are turned back on
            // so the user is left with a visible, unsaved workbook.
            xlApp.DisplayAlerts = false;
            xlApp.Visible = false;

            // Type.Missing adds a workbook from the default template; Worksheets[1] is the first
            // sheet, since Excel collections are 1-based.
            Microsoft.Office.Interop.Excel.Workbook xlWb = xlApp.Workbooks.Add(Type.Missing);
            Worksheet xlSht = xlWb.Worksheets[1];

            // Using the Excel Dynamic Helper
            XlUtilities.ExcelAddData(xlSht, ExcelData, 1, 1, true, "Building Excel Workbook...");

            // The sheet, workbook and application COM references are released from this side only;
            // Excel is not closed, so the workbook stays open for the user.
            if (System.Runtime.InteropServices.Marshal.IsComObject(xlSht)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlSht);
            if (System.Runtime.InteropServices.Marshal.IsComObject(xlWb)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWb);

            xlApp.Visible = true;
            xlApp.DisplayAlerts = true;
            if (System.Runtime.InteropServices.Marshal.IsComObject(xlApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlApp);
        }

        #endregion

        #region CheckPipeSeparationAtStructure
        /// <summary>
        /// Repeatedly asks for a cylindrical structure and reports, in whole inches, the smallest
        /// distance between edges of its connected pipes' solids after a shrunken copy of the
        /// structure body is subtracted from each pipe; nothing in the drawing is changed.
        /// </summary>
        public static void CheckPipeSeparationAtStructure()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            string structName = "";
            // structName and minDist live outside the loop but are rewritten for every structure
            // that reaches the measurement.
            string minDist = "Unknown";

            bool go = true;
            // go is cleared only just before returning, so the loop ends only when the structure
            // prompt is not answered with OK.
            while (go)
            {
                ObjectId structId = ObjectId.Null;

                // Both branches below clear the implied selection, so later passes fall through to
                // the prompt unless objects are picked again.
                PromptSelectionResult resTemp = ed.SelectImplied();

                //Check for presence of implied selection
                if (resTemp.Status == PromptStatus.OK && resTemp.Value.GetObjectIds()[0].ObjectClass.DxfName=="AECC_STRUCTURE" && resTemp.Value.Count == 1 && resTemp.Value.GetObjectIds()[0].IsNull == false)
                {
                    // Exactly one pre-picked object whose DXF class is AECC_STRUCTURE is taken as
                    // the structure without prompting.
                    structId = resTemp.Value.GetObjectIds()[0];
                    ed.SetImpliedSelection(new ObjectId[0]);
                }
                else
                {
                    //Deselect all objects when selecting
                    ed.SetImpliedSelection(new ObjectId[0]);

                    PromptEntityOptions opt1 = new PromptEntityOptions("\nSelect Pipe Network Structure: ");
                    opt1.SetRejectMessage("\nNot a Structure");
                    opt1.AddAllowedClass(typeof(Autodesk.Civil.DatabaseServices.Structure), false);
                    // With AllowNone set, pressing Enter returns a non-OK status and so ends the
                    // command.
                    opt1.AllowNone = true;
                    opt1.AllowObjectOnLockedLayer = true;

                    PromptEntityResult res = ed.GetEntity(opt1);
                    if (res.Status != PromptStatus.OK)
                    {
                        go = false;
                        return;
                    }
                    structId = res.ObjectId;
                }

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // Opened read-only; the transaction is aborted at the end of each pass.
                    Autodesk.Civil.DatabaseServices.Structure struc = tr.GetObject(structId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Structure;
                    string structDesc = struc.Description;
                    structName = struc.Name;

                    // removes full height barrels and headwalls from this calculation
                    if (struc.BoundingShape == BoundingShapeType.Cylinder && !structDesc.Contains("MANHOLES 4S-") && !structDesc.Contains("MANHOLES 4T-"))
                    {
                        // Must have at least two pipes connected to structure
                        if (struc.ConnectedPipesCount < 2)
                        {
                            // A structure with fewer than two pipes has no pair to measure, so
                            // only a message is written.
                            ed.WriteMessage("\nStructure only has 1 connected pipe.");
                        }
                        else
                        {
                            // Create master 3d solid for structure, offset distance from wall thichness equal to depth of structure, then move so tops match
                            Solid3d solid = struc.Solid3dBody;
                            // OffsetBody with the negative wall thickness shrinks the body inward
                            // by that amount, and the displacement lowers it by the same amount.
                            // Example: with a 0.5 ft wall the body shrinks by 0.5 ft and then
                            // drops 0.5 ft.
                            solid.OffsetBody(-struc.WallThickness);
                            solid.TransformBy(Matrix3d.Displacement(new Vector3d(0, 0, -struc.WallThickness)));

                            List<Solid3d> pipeSolids = new List<Solid3d>();
                            ObjectIdCollection pipeIds = new ObjectIdCollection();

                            // pipeSolids holds the structure solid at index 0 followed by one
                            // clone per connected pipe. The subtraction loop pairs pipe i with
                            // entry i, so the first pipe uses the original solid and later pipes
                            // use clones.
                            pipeSolids.Add(solid);

                            for (int i = 0; i < struc.ConnectedPipesCount; i++)
                            {
                                // A separate solid is kept for each subtraction because
                                // BooleanOperation consumes the solid it is given.
                                Solid3d testSolid = solid.Clone() as Solid3d;
                                pipeSolids.Add(testSolid);
                                // get_ConnectedPipe(i) returns the id of the i-th connected pipe;
                                // those ids are opened in the next loop for their bodies.
                                pipeIds.Add(struc.get_ConnectedPipe(i));
                            }

                            // Get Pipes
                            List<Solid3d> pSolids = new List<Solid3d>();

                            foreach (ObjectId pId in pipeIds)
                            {
                                Pipe p = tr.GetObject(pId, OpenMode.ForRead) as Pipe;
                                Solid3d pSolid = p.Solid3dBody;
                                pSolids.Add(pSolid);
                            }

                            // Helper Function - Take each pipe solid and subtract it from the structure solid to make a new solid container model
                            for (int i = 0; i < pSolids.Count; i++)
                            {
                                // After BoolSubtract, the pipe solid keeps only what lies outside
                                // the structure solid; CleanBody then removes redundant edges and
                                // faces left by the operation.
                                pSolids[i].BooleanOperation(BooleanOperationType.BoolSubtract, pipeSolids[i]);
                                pSolids[i].CleanBody();
                            }

                            // Helper function - create a list of lists containing the edges of each pipe's solid container model
                            List<List<Curve3d>> pipeEdges = new List<List<Curve3d>>();

                            foreach (Solid3d pSolid in pSolids)
                            {
                                // Brep exposes the topology of the trimmed pipe solid; each edge's
                                // Curve is kept as a Curve3d so distances can be measured between
                                // curves rather than between solids.
                                Brep brep = new Brep(pSolid);
                                BrepEdgeCollection brepEdges = brep.Edges;

                                List<Curve3d> Edges = new List<Curve3d>();

                                using (BrepEdgeEnumerator edEnumerator = brepEdges.GetEnumerator())
                                {
                                    while (edEnumerator.MoveNext())
                                    {
                                        BrepEdge edge = edEnumerator.Current;
                                        Edges.Add(edge.Curve);
                                    }
                                }
                                pipeEdges.Add(Edges);
                            }

                            // Helper function - create a list with the distances between edges of pipes
                            List<double> distances = new List<double>();
                            // Every ordered pair of different pipes is compared edge against edge,
                            // so each pair is measured in both directions and edges of the same
                            // pipe are never compared. With three pipes of 12 edges each, this
                            // gives 6 ordered pairs times 144, or 864 distances.
                            for (int i = 0; i < pipeEdges.Count; i++)
                            {
                                for (int j = 0; j < pipeEdges.Count; j++)
                                {
                                    if (i != j)
                                    {
                                        foreach (Curve3d c1 in pipeEdges[i])
                                        {
                                            foreach (Curve3d c2 in pipeEdges[j])
                                            {
                                                double distance = c1.GetDistanceTo(c2);
                                                distances.Add(distance);
                                           }
                                        }
                                    }
                                }
                            }
                            // Take minimum distance between pipes and convert result from feet to inches
                            minDist = Math.Round(distances.Min() * 12).ToString();
                            // Example: a minimum of 0.7 ft becomes 8.4, which rounds to 8 and is
                            // shown as '8-inches'.
                            ed.WriteMessage("\nThe minimum pipe separation at structure '" + structName + "' is approximately " + minDist + "-inches.");
                        }

                    }
                    else
                    {
                        // Non-cylindrical structures and those whose description contains either
                        // excluded text both get this message.
                        ed.WriteMessage("\nNot a Cylinder Structure.");
                    }
                // Abort discards everything opened in this pass; the command only reports.
                tr.Abort();
                }
            }
        }
        #endregion CheckPipeSeparationAtStructure

        #region RenamePipes
        /// <summary>
        /// Renames pipes after the structures at their two ends, with the structure at the higher
        /// end first. It works either on hand-picked pipes or on all pipes of each network touched
        /// by the selection.
        /// </summary>
        public static void RenamePipes()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            PromptKeywordOptions opt1 = new PromptKeywordOptions("")
            {
                Message = "\nSelect Pipes by: "
            };
            opt1.Keywords.Add("Individual");
            opt1.Keywords.Add("Network");
            opt1.AllowNone = false;
            opt1.AllowArbitraryInput = false;
            opt1.Keywords.Default = "Network";

            PromptResult res1 = ed.GetKeywords(opt1);
            if (res1.Status != PromptStatus.OK)
                return;

            string choice = res1.StringResult;

            // DXF group code 0 is the entity type, so the selection accepts only objects whose
            // type name is AECC_PIPE.
            TypedValue[] filter = new TypedValue[1];
            filter.SetValue(new TypedValue(0, "AECC_PIPE"), 0);
            SelectionFilter selFilter = new SelectionFilter(filter);

            PromptSelectionOptions selOpts = new PromptSelectionOptions();
            selOpts.AllowDuplicates = false;
            if (choice == "Network")
                selOpts.MessageForAdding = "\nSelect a Pipe in each Pipe Network: ";
            else
                selOpts.MessageForAdding = "\nSelect Pipe(s): ";

            PromptSelectionResult res = ed.GetSelection(selOpts, selFilter);
            if (res.Status != PromptStatus.OK)
                return;

            SelectionSet ss = res.Value;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {

                ObjectId[] ids = ss.GetObjectIds();
                ObjectIdCollection pipeIds = new ObjectIdCollection();

                // In Network mode the picked pipes only identify networks. Each network id is
                // recorded once, then every pipe of those networks is collected, so one pick per
                // network is enough.
                if (choice == "Network")
                {
                    ObjectIdCollection networkIds = new ObjectIdCollection();
                    foreach (ObjectId id in ids)
                    {
                        Pipe p = tr.GetObject(id, OpenMode.ForRead) as Pipe;
                        ObjectId nid = p.NetworkId;
                        if (!(networkIds.Contains(nid)))
                            networkIds.Add(p.NetworkId);
                    }
                    foreach (ObjectId nId in networkIds)
                    {
                        Autodesk.Civil.DatabaseServices.Network n = tr.GetObject(nId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Network;
                        foreach (ObjectId pId in n.GetPipeIds())
                        {
                            pipeIds.Add(pId);
                        }
                    }
                }
                else
                {
                    // In Individual mode only the picked pipes are renamed.
                    foreach (ObjectId id in ids)
                    {
                        pipeIds.Add(id);
                    }
                }

                // n2 counts only pipes whose name actually changed; pipes already named correctly
                // are left untouched and not counted.
                int n2 = 0;

                foreach (ObjectId id in pipeIds)
                {
                    Pipe p = tr.GetObject(id, OpenMode.ForWrite) as Pipe;

                    try
                    {
                        // Both end structures are opened just for their names. Any exception
                        // during lookup or renaming is caught below and reported for that pipe
                        // alone, and the loop goes on.
                        string startStrucID = (tr.GetObject((p.StartStructureId), OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Structure).Name;
                        string endStrucID = (tr.GetObject((p.EndStructureId), OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Structure).Name;

                        // The structure at the higher end comes first, joined by '-'. Example:
                        // start at MH1 with Z 98.2 and end at MH2 with Z 99.0 gives 'MH2-MH1';
                        // with the Z values swapped it gives 'MH1-MH2'. Equal Z puts the end
                        // structure first.
                        if (p.StartPoint.Z <= p.EndPoint.Z)
                        {
                            if ((p.Name != endStrucID + '-' + startStrucID))
                            {
                                p.Name = endStrucID + '-' + startStrucID;
                                n2++;
                            }
                        }
                        else
                        {
                            if ((p.Name != startStrucID + '-' + endStrucID))
                            {
                                p.Name = startStrucID + '-' + endStrucID;
                                n2++;
                            }
                        }
                    }
                    catch
                    {
                        ed.WriteMessage("\n"+ p.Name + " could not be renamed.");
                    }
                }
                ed.WriteMessage("\n" + n2.ToString() + " Pipe renamed.");
                // One commit after the loop keeps all successful renames together.
                tr.Commit();
            }
        }
        #endregion

        #region SwapNetworkParts
        /// <summary>
        /// Collects either structures or pipes, never a mix, asks for the replacement part in a
        /// dialog matching that kind, and hands both to Networks_Support.SwapParts.
        /// </summary>
        public static void SwapNetworkParts(string helpKey)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            CivilDocument civDoc = CivilApplication.ActiveDocument;

            ObjectIdCollection selectIds = new ObjectIdCollection();
            string partPath = "";

            PromptKeywordOptions pkOptions = new PromptKeywordOptions("\nSelect Parts(s): ");
            pkOptions.Keywords.Add("Structures");
            pkOptions.Keywords.Add("Pipes");
            pkOptions.AllowArbitraryInput = false;

            PromptSelectionResult resTemp = ed.SelectImplied();
            // Both flags start true and are cleared by any implied object of another class. After
            // the checks below, at most one stays true, and it decides which dialog is shown.
            bool structureFlag = true;
            bool pipeFlag = true;

            //Check for presence of implied selection
            if (resTemp.Status == PromptStatus.OK)
            {
                // If implied selection is not all structures or all pipes, don't use it
                foreach (ObjectId o in resTemp.Value.GetObjectIds())
                {
                    if (o.ObjectClass.DxfName != "AECC_STRUCTURE")
                        structureFlag = false;
                    if (o.ObjectClass.DxfName != "AECC_PIPE")
                        pipeFlag = false;
                }

                // A pre-picked set is taken whole only when every object is of one class;
                // otherwise it is ignored and the user is prompted as if nothing were picked.
                if ((structureFlag || pipeFlag)&& !resTemp.Value.GetObjectIds()[0].IsNull)
                {
                    foreach (ObjectId id in resTemp.Value.GetObjectIds())
                    {
                        selectIds.Add(id);
                    }
                    ed.SetImpliedSelection(new ObjectId[0]);
                }
                else
                {
                    // If no selections are used
                    PromptResult resKeyword = ed.GetKeywords(pkOptions);
                    if (resKeyword.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    if (resKeyword.StringResult == "Structures")
                    {
                        // The DXF name given to Doc_Support.SelectObjects matches the kind chosen,
                        // and both flags are reset to that choice.
                        selectIds = (Doc_Support.SelectObjects("\nSelect Structures: ", "AECC_STRUCTURE", false));
                        structureFlag = true;
                        pipeFlag = false;
                    }
                    else
                    {
                        selectIds = (Doc_Support.SelectObjects("\nSelect Pipes: ", "AECC_PIPE", false));
                        pipeFlag = true;
                        structureFlag = false;
                    }
                }
            }
            else
            {
                // If no selections are used
                PromptResult resKeyword = ed.GetKeywords(pkOptions);
                if (resKeyword.Status != PromptStatus.OK)
                {
                    return;
                }
                if (resKeyword.StringResult == "Structures")
                {
                    selectIds = (Doc_Support.SelectObjects("\nSelect Structures: ", "AECC_STRUCTURE", false));
                    // structureFlag is still true from its initial value here, so clearing
                    // pipeFlag is enough; the pipe branch clears structureFlag the same way.
                    pipeFlag = false;
                }
                else
                {
                    selectIds = (Doc_Support.SelectObjects("\nSelect Pipes: ", "AECC_PIPE", false));
                    structureFlag = false;
                }
            }


            // Select a structure style 
            if (structureFlag)
            {
                // Structures are checked first. The dialog supplies the replacement part through
                // PartPath, and any result other than OK ends the command with nothing swapped.
                using (SwapStructuresModalDialog dlg = new SwapStructuresModalDialog(helpKey))
                {
                    DialogResult dlgResult = Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dlg, false);

                    if (dlgResult != DialogResult.OK)
                        return;

                    partPath = dlg.PartPath;
                }
            } 
            else if (pipeFlag)
            {
                // The pipe dialog works the same way and also returns the chosen part through
                // PartPath.
                using (SwapPipesModalDialog dlg = new SwapPipesModalDialog(helpKey))
                {
                    DialogResult dlgResult = Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dlg, false);

                    if (dlgResult != DialogResult.OK)
                        return;
                    partPath = dlg.PartPath;
                }
            }
            
            // The selected ids and the chosen part path go together to Networks_Support.SwapParts,
            // which performs the replacement.
            Networks_Support.SwapParts(selectIds, partPath);
        }
        #endregion
    
        #region AdjustStructureSumps
        /// <summary>
        /// Gathers structures from a pre-picked set, a pick, or the whole drawing, and passes them
        /// to Networks_Support.AdjustSumps.
        /// </summary>
        public static void AdjustStructureSumps()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            CivilDocument civDoc = CivilApplication.ActiveDocument;

            ObjectIdCollection selectIds = new ObjectIdCollection();

            PromptKeywordOptions pkOptions = new PromptKeywordOptions("\nSelect Structure(s): ");
            pkOptions.Keywords.Add("All");
            pkOptions.Keywords.Add("Individual");
            pkOptions.Keywords.Default = "All";
            pkOptions.AllowArbitraryInput = false;

            PromptSelectionResult resTemp = ed.SelectImplied();
            // flag drops to false if any pre-picked object is not a structure; the pre-picked set
            // is then ignored and the user is prompted instead.
            bool flag = true;

            //Check for presence of implied selection
            if (resTemp.Status == PromptStatus.OK)
            {
                foreach (ObjectId o in resTemp.Value.GetObjectIds())
                {
                    if (o.ObjectClass.DxfName != "AECC_STRUCTURE")
                        flag = false;
                }

                if (flag && !resTemp.Value.GetObjectIds()[0].IsNull)
                {
                    foreach (ObjectId id in resTemp.Value.GetObjectIds())
                    {
                        selectIds.Add(id);
                    }
                    ed.SetImpliedSelection(new ObjectId[0]);
                }
                else
                {
                    PromptResult resKeyword = ed.GetKeywords(pkOptions);
                    if (resKeyword.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    // Individual asks for a pick; All, which is also the default, uses
                    // Networks_Support.GetStructureIds.
                    if (resKeyword.StringResult == "Individual")
                    {
                        selectIds = (Doc_Support.SelectObjects("\nSelect Structures: ", "AECC_STRUCTURE", false));
                    }
                    else
                    {
                        selectIds = Networks_Support.GetStructureIds();
                    }
                }
            }
            else
            {
                PromptResult resKeyword = ed.GetKeywords(pkOptions);
                if (resKeyword.Status != PromptStatus.OK)
                {
                    return;
                }
                if (resKeyword.StringResult == "Individual")
                {
                    selectIds = (Doc_Support.SelectObjects("\nSelect Structure(s): ", "AECC_STRUCTURE", false));
                }
                else
                {
                    selectIds = Networks_Support.GetStructureIds();
                }
            }

            // Reached on every branch that was not cancelled, with whichever ids were collected.
            Networks_Support.AdjustSumps(selectIds);
        }
        #endregion

        /// <summary>
        ///     Provides the user the ability assign a pipe network style.
        /// </summary>
        /// <param name="defaultCsv"></param>
        public static void AssignPipeNetworkStyles(string defaultCsv)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            Editor  ed = doc.Editor;
            Database db = doc.Database;

            // Common.PromptFilePath returns the text 'Cancelled' when the user backs out; that
            // value and a path to a missing file both end the command before anything is read.
            string path = Common.PromptFilePath(defaultCsv, "NetworkStyleData", "\nSelect Style data file:  ", "csv", true);

            if (path == "Cancelled" || !File.Exists(path))
                return;

            List<string> st_pipe = new List<string>();
            List<string> st_pipeStyle = new List<string>();
            List<string> st_structure = new List<string>();
            List<string> st_structureStyle = new List<string>();

            // FileShare.ReadWrite lets the CSV be read while another process has it open for
            // writing.
            using (StreamReader sr = new StreamReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                string line;

                while ((line = sr.ReadLine()) != null)
                {
                    // A usable row is name pattern, part kind, style name. Rows with fewer than
                    // three comma-separated fields are skipped, fields beyond the third are
                    // ignored, and a kind other than pipe or structure (compared in lower case)
                    // drops the row. Example: 'SD-*,Pipe,Storm Pipe' adds pattern 'SD-*' with
                    // style 'Storm Pipe'.
                    if (line.Split(',').Length < 3)
                        continue;

                    if (line.Split(',')[1].ToLower() == "pipe")
                    {
                        // The parallel lists keep pattern i aligned with style i in file order,
                        // and that order decides which pattern wins below.
                        st_pipe.Add(line.Split(',')[0]);
                        st_pipeStyle.Add(line.Split(',')[2]);
                    }
                    else if (line.Split(',')[1].ToLower() == "structure")
                    {
                        st_structure.Add(line.Split(',')[0]);
                        st_structureStyle.Add(line.Split(',')[2]);
                    }
                }
            }

            ObjectIdCollection ids = new ObjectIdCollection();

            PromptKeywordOptions pkOpts = new PromptKeywordOptions("")
            {
                Message = "\nAssign Part styles:  "
            };
            pkOpts.Keywords.Add("All");
            pkOpts.Keywords.Add("Select");
            pkOpts.AllowNone = true;
            pkOpts.AllowArbitraryInput = false;
            pkOpts.Keywords.Default = "All";

            PromptResult res = ed.GetKeywords(pkOpts);

            if (res.Status != PromptStatus.OK)
                return;

            string choice = res.StringResult;

            switch (choice)
            {
                case "All":
                    // All combines every structure id and then every pipe id from Networks_Support
                    // into one collection.
                    ObjectIdCollection structIds = Networks_Support.GetStructureIds();
                    ObjectIdCollection pipeIds = Networks_Support.GetPipeIds();
                    foreach (ObjectId o in structIds)
                    {
                        ids.Add(o);
                    }
                    foreach (ObjectId o in pipeIds)
                    {
                        ids.Add(o);
                    }
                    break;

                case "Select":
                    // Both DXF names are passed in one comma-separated string so pipes and
                    // structures can be picked together.
                    ids = (Doc_Support.SelectObjects("\nSelect parts", "AECC_STRUCTURE,AECC_PIPE", false));

                break;
                // Any other result ends the command without changes.
                default:
                    return;
            }

            PipeStyleCollection pipeStyleCollection = civDoc.Styles.PipeStyles;
            StructureStyleCollection structStyleCollection = civDoc.Styles.StructureStyles;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in ids)
                {
                    // Each part is opened for write as the common Part type, so one loop handles
                    // both pipes and structures.
                    Autodesk.Civil.DatabaseServices.Part pt = tr.GetObject(id, OpenMode.ForWrite) as Autodesk.Civil.DatabaseServices.Part;
                    string name = pt.Name;

                    // Parts whose PartType is PipeNetwork are matched against the pipe rows; all
                    // others use the structure rows.
                    if (pt.PartType == PartType.PipeNetwork)
                    {
                        for (int i = 0; i < st_pipe.Count; i++)
                        {
                            // Only '*' acts as a wildcard: the name is escaped, the escaped \* is
                            // turned into .*, and the pattern is anchored at both ends; matching
                            // is case-sensitive. Example: 'SD-*' becomes '^SD-.*$', which matches
                            // 'SD-12' but not 'sd-12' or 'XSD-12'.
                            string pattern = "^" + Regex.Escape(st_pipe[i]).Replace("\\*", ".*") + "$";
                            if (Regex.IsMatch(name, pattern))
                            {
                                // The style is assigned only when the drawing's pipe style
                                // collection has a style of that name; otherwise a message names
                                // the part and style, and the part keeps its current style.
                                if (pipeStyleCollection.Contains(st_pipeStyle[i]))
                                    pt.StyleName = st_pipeStyle[i];
                                else
                                    ed.WriteMessage("\n" + name + ": " + st_pipeStyle[i] + " style does not exist.");
                                // The first matching row decides even when its style is missing,
                                // so later rows are not tried and the order of rows in the CSV
                                // matters.
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < st_structure.Count; i++)
                        {
                            string pattern = "^" + Regex.Escape(st_structure[i]).Replace("\\*", ".*") + "$";
                            if (Regex.IsMatch(name, pattern))
                            {
                                // Same rule for structures, checked against the drawing's
                                // structure style collection.
                                if (structStyleCollection.Contains(st_structureStyle[i]))
                                    pt.StyleName = st_structureStyle[i];
                                else
                                    ed.WriteMessage("\n" + name + ": " + st_structureStyle[i] + " style does not exist.");
                                break;
                            }
                        }
                    }
                }

                tr.Commit();
            }

            // Regen redraws the drawing so the new styles show at once.
            ed.Regen();
        }

    }
}
