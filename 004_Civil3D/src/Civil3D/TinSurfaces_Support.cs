/*
 * Helpers in this partial class query Civil 3D surfaces in the active drawing. BreaklineExists
 * scans a TIN surface's breakline definitions for a segment whose ends match a given line.
 * IsPointOnCurveGCP tests whether a point lies on a curve within the global point tolerance.
 * GetSurfaceNames and GetSurfaceIdByName each open their own transaction on the active document's
 * database and walk its surface ids. The methods share no state, and each reads the active
 * document at the time it is called.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using System;
using System.Collections.Generic;

namespace DalnoLio.Civil3D
{
    partial class TinSurfaces_Support
    {
        /// <summary>
        /// Boolean representing whether or not a line already exists as a breakline definition in the surface's breakline definition.
        /// </summary>
        /// <param name="surf">A TIN surface</param>
        /// <param name="line">An AutoCAD line coincident with potential Civil 3D surface breakline </param>
        /// <returns></returns>
        internal static bool BreaklineExists(TinSurface surf, Autodesk.AutoCAD.DatabaseServices.Line line)
        {
            // Get the active civil document
            CivilDocument civDoc = CivilApplication.ActiveDocument;

            // Initialize boolean
            bool bl = false;

            // Get the breakline definitions
            SurfaceDefinitionBreaklines breaklines = surf.BreaklinesDefinition;

            // Make sure the line is not already a breakline (specifically from the LandXML)
            Autodesk.AutoCAD.Geometry.Point3d startPt = line.StartPoint;
            Autodesk.AutoCAD.Geometry.Point3d endPt = line.EndPoint;

            // iterate breakline definitons 
            for (int i = 0; i < breaklines.Count; i++)
            {
                // Each add-breakline operation can hold several breaklines, so the scan goes
                // through operations, then the breaklines in each, then each breakline's vertices.
                SurfaceOperationAddBreakline sOpAdd = breaklines[i];

                for (int j = 0; j < sOpAdd.Count; j++)
                {
                    Autodesk.AutoCAD.Geometry.Point3dCollection vts = sOpAdd[j].Vertices;
                    for (int k = 0; k < vts.Count; k++)
                    {
                        // check for startpoints
                        if (vts[k].Equals(startPt))
                        {
                            // A match needs startPt at vertex k and endPt at a neighbouring
                            // vertex, so the segment is found whichever way the breakline runs.
                            // For example, with vertices A, B, C and a line from C to B, k=2
                            // matches the start and vts[1] is B, giving true. The bound checks
                            // keep k-1 and k+1 inside the collection at either end.
                            if (k > 0)
                            {
                                if (vts[k - 1].Equals(endPt))
                                {
                                    bl = true;
                                    break;
                                }
                            }
                            if (k < vts.Count - 1)
                            {
                                if (vts[k + 1].Equals(endPt))
                                {
                                    bl = true;
                                    break;
                                }
                            }
                        }
                        // A break only leaves the innermost loop, so the flag is checked again at
                        // each level to stop the whole scan at the first match.
                        if (bl) { break; }
                    }
                    if (bl) { break; }
                }
                if (bl) { break; }
            }
            // False when the surface has no breakline definitions or no adjacent vertex pair
            // matches the line's ends.
            return bl;
        }

        /// <summary>
        /// Returns a boolean whether a point lies on a curve.
        /// Replaces the Civil3D .net api method "IsPointOnCurve"
        /// </summary>
        /// <param name="cv">Curve key</param>
        /// <param name="pt">3d Point</param>
        /// <returns></returns>
        internal static bool IsPointOnCurveGCP(Autodesk.AutoCAD.DatabaseServices.Curve cv, Point3d pt)
        {
            try
            {
                // Passing false means the curve is not extended, so a point beyond either end of
                // the curve gives a nonzero gap.
                Vector3d returnVal = cv.GetClosestPointTo(pt, false) - pt;
                // A gap no longer than Tolerance.Global.EqualPoint counts as lying on the curve.
                if (returnVal.Length <= Autodesk.AutoCAD.Geometry.Tolerance.Global.EqualPoint)
                {
                    return true;
                }
                return false;
            }
            catch
            {
            }
            // An exception from the closest-point query falls through to here and is reported as
            // not on the curve.
            return false;
        }

        internal static List<string> GetSurfaceNames()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = doc.Database;

            // Names are added in the order GetSurfaceIds returns them, and duplicate names are
            // kept.
            List<string> surfNames = new List<string>();

            using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId surfId in civDoc.GetSurfaceIds())
                {
                    Autodesk.Civil.DatabaseServices.Surface surf = acTrans.GetObject(surfId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Surface;
                    surfNames.Add(surf.Name);
                }

                // Save and exit            
                acTrans.Commit();
            }
            return surfNames;
        }

        internal static Autodesk.AutoCAD.DatabaseServices.ObjectId GetSurfaceIdByName(string name)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = doc.Database;
            // Stays ObjectId.Null when no surface has the given name, so callers can compare the
            // result with ObjectId.Null to detect a miss.
            Autodesk.AutoCAD.DatabaseServices.ObjectId found = Autodesk.AutoCAD.DatabaseServices.ObjectId.Null;

            using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId surfId in civDoc.GetSurfaceIds())
                {
                    Autodesk.Civil.DatabaseServices.Surface surf = acTrans.GetObject(surfId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Surface;

                    // Uses an exact, case-sensitive string comparison, and the first surface with
                    // that name wins.
                    if (surf.Name == name)
                    {
                        found = surf.ObjectId;
                        break;
                    }
                }
                acTrans.Commit();
            }
            return found;
        }
    }
}
