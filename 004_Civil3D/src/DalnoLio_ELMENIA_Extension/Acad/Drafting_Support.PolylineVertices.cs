using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;

namespace DalnoLio.Acad
{
    // (Drafting_Support.cs holds this one with the drafting helpers: this file leaves the build when that one joins)
    internal partial class Drafting_Support
    {
        internal static Point3dCollection GetPolylineVertices(ObjectId polylineId)
        {
            Database database = Application.DocumentManager.MdiActiveDocument.Database;
            Point3dCollection point3dCollection = new Point3dCollection();
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                DBObject dbObject = transaction.GetObject(polylineId, OpenMode.ForRead);
                Polyline polyline = dbObject as Polyline;
                if (polyline != null)
                {
                    int numberOfVertices = polyline.NumberOfVertices;
                    for (int i = 0; i < numberOfVertices; i++)
                    {
                        Point2d point2dAt = polyline.GetPoint2dAt(i);
                        point3dCollection.Add(new Point3d(point2dAt.X, point2dAt.Y, 0.0));
                    }
                }
                else
                {
                    Polyline2d polyline2d = dbObject as Polyline2d;
                    if (polyline2d != null)
                    {
                        foreach (ObjectId item in polyline2d)
                        {
                            Vertex2d vertex2d = (Vertex2d)transaction.GetObject(item, OpenMode.ForRead);
                            point3dCollection.Add(vertex2d.Position);
                        }
                    }
                    else
                    {
                        Polyline3d polyline3d = dbObject as Polyline3d;
                        if (polyline3d != null)
                        {
                            foreach (ObjectId item2 in polyline3d)
                            {
                                PolylineVertex3d polylineVertex3d = (PolylineVertex3d)transaction.GetObject(item2, OpenMode.ForRead);
                                point3dCollection.Add(polylineVertex3d.Position);
                            }
                        }
                    }
                }
                transaction.Commit();
            }
            return point3dCollection;
        }
    }
}
