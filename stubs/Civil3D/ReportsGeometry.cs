// Stand-in for the host's curve geometry and drawing members the report jobs call (Autodesk.AutoCAD.DatabaseServices.Curve,
// Polyline, Arc, MText; Autodesk.AutoCAD.Geometry's 2D segments and sample points; the editor's user interaction from a dialog).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum SegmentType
    {
        Line = 0,
        Arc = 1,
        Coincident = 2,
        Point = 3,
        Empty = 4
    }

    public abstract partial class Curve
    {
        // the crossings in plan (the plane is the XY plane)
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Plane projectionPlane, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            IntersectWith(entityPointer, intersectType, points, thisGraphicSystemMarker, otherGraphicSystemMarker);
        }
    }

    // a polyline's segments run from each vertex to the next; the last vertex starts none
    public partial class Polyline
    {
        public int NumberOfVertices => Vertices.Count;

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            Vertices.Insert(index, new PolylineVertex { Location = new Point3d(pt.X, pt.Y, 0) });
        }

        public SegmentType GetSegmentType(int index) =>
            index >= Vertices.Count - 1 ? SegmentType.Empty : Vertices[index].Location.DistanceTo(Vertices[index + 1].Location) == 0 ? SegmentType.Coincident : SegmentType.Line;

        public LineSegment2d GetLineSegment2dAt(int index)
        {
            if (GetSegmentType(index) != SegmentType.Line)
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            }
            Point3d a = Vertices[index].Location;
            Point3d b = Vertices[index + 1].Location;
            return new LineSegment2d(new Point2d(a.X, a.Y), new Point2d(b.X, b.Y));
        }

        // the segments here are straight: none is an arc
        public CircularArc2d GetArcSegment2dAt(int index) => throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
    }

    public partial class Arc
    {
        public double Length => Radius * Sweep;
    }

    public sealed partial class Database
    {
        // PSTYLEMODE: color-dependent plot styles (a new drawing's)
        public bool PlotStyleMode { get; set; } = true;
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Vector2d
    {
        public double Length => Math.Sqrt(X * X + Y * Y);
    }

    public partial class Plane : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public partial class LineSegment2d
    {
        public LineSegment2d(Point2d point1, Point2d point2)
        {
            StartPoint = point1;
            EndPoint = point2;
        }

        public Point2d StartPoint { get; }
        public Point2d EndPoint { get; }
        public Vector2d Direction => new Vector2d((EndPoint.X - StartPoint.X) / Length, (EndPoint.Y - StartPoint.Y) / Length);
        public double Length => StartPoint.GetVectorTo(EndPoint).Length;
    }

    // an arc about its center, from its start to its end point; the parameter is the angle from the start point
    public partial class CircularArc2d
    {
        public Point2d Center { get; set; }
        public double Radius { get; set; }
        public Point2d StartPoint { get; set; }
        public Point2d EndPoint { get; set; }
        public bool IsClockWise { get; set; }

        public double GetParameterOf(Point2d point)
        {
            double from = Math.Atan2(StartPoint.Y - Center.Y, StartPoint.X - Center.X);
            double to = Math.Atan2(point.Y - Center.Y, point.X - Center.X);
            double turn = IsClockWise ? from - to : to - from;
            return turn - 2 * Math.PI * Math.Floor(turn / (2 * Math.PI));
        }

        public double GetLength(double fromParameter, double toParameter) => Math.Abs(toParameter - fromParameter) * Radius;
    }

    public partial class PointOnCurve3d : IDisposable
    {
        public void Dispose()
        {
        }
    }

    // measured along its pieces (the parameter runs over its interval, 0 to 1)
    public abstract partial class Curve3d
    {
        internal virtual List<Point3d> SamplePath() => new List<Point3d> { StartPoint, EndPoint };

        public double GetLength(double fromParameter, double toParameter, double tolerance)
        {
            List<Point3d> path = SamplePath();
            double total = Enumerable.Range(1, path.Count - 1).Sum(i => path[i - 1].DistanceTo(path[i]));
            return total * (toParameter - fromParameter);
        }

        // the points where its pieces meet, from start to end
        public PointOnCurve3d[] GetSamplePoints(double fromParameter, double toParameter, double approximationEpsilon) =>
            SamplePath().Select(p => new PointOnCurve3d(p)).ToArray();
    }

    // a circle: points around it
    public partial class CircularArc3d
    {
        internal override List<Point3d> SamplePath() =>
            start == end ? GetSamplePoints(360).Select(p => p.Point).Concat(GetSamplePoints(1).Select(p => p.Point)).ToList() : base.SamplePath();
    }

    public partial class CompositeCurve3d
    {
        internal override List<Point3d> SamplePath() => curves.SelectMany((c, i) => c.SamplePath().Skip(i == 0 ? 0 : 1)).ToList();
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    // the picks a dialog asks for while it is open: the console shows no dialog to hide, so there is nothing to give back
    public sealed partial class EditorUserInteraction : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public sealed partial class Editor
    {
        public EditorUserInteraction StartUserInteraction(System.Windows.Forms.Control modalForm) => new EditorUserInteraction();
    }

    public static partial class EditorExtension
    {
        public static EditorUserInteraction StartUserInteraction(this Editor editor, System.Windows.Forms.Control modalForm) => editor.StartUserInteraction(modalForm);
    }
}
