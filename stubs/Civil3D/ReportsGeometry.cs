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

    public enum AttachmentPoint
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
        BottomRight = 9
    }

    public enum AnnotativeStates
    {
        NotApplicable = 0,
        False = 1,
        True = 2
    }

    public abstract partial class Curve
    {
        // the plan area its path encloses (closed back to its start)
        public double Area
        {
            get
            {
                List<Point3d> path = PathPoints();
                double twice = 0;
                for (int i = 0; i < path.Count; i++)
                {
                    Point3d a = path[i];
                    Point3d b = path[(i + 1) % path.Count];
                    twice += a.X * b.Y - b.X * a.Y;
                }
                return Math.Abs(twice) / 2;
            }
        }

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

    // an arc counterclockwise from its start angle to its end angle
    public partial class Arc : Curve
    {
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

        private double TotalAngle => (EndAngle - StartAngle) - 2 * Math.PI * Math.Floor((EndAngle - StartAngle) / (2 * Math.PI));

        public double Length => Radius * TotalAngle;

        private Point3d PointAt(double angle) => Center + new Vector3d(Math.Cos(angle), Math.Sin(angle), 0) * Radius;

        public new Point3d StartPoint => PointAt(StartAngle);
        public new Point3d EndPoint => PointAt(EndAngle);

        internal override List<Point3d> PathPoints()
        {
            int steps = Math.Max((int)Math.Ceiling(Length), 1);
            return Enumerable.Range(0, steps + 1).Select(i => PointAt(StartAngle + TotalAngle * i / steps)).ToList();
        }

        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend) => new Polyline(PathPoints()).GetClosestPointTo(givenPoint, extend);
        public override Vector3d GetFirstDerivative(Point3d point) => Vector3d.ZAxis.CrossProduct(point - Center);
        public override Plane GetPlane() => new Plane();
    }

    public partial class MText : Entity
    {
        public Point3d Location { get; set; }
        public string Contents { get; set; } = "";
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public AnnotativeStates Annotative { get; set; } = AnnotativeStates.False;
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
        internal PointOnCurve3d(Point3d point)
        {
            Point = point;
        }

        public Point3d Point { get; }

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

    public partial class PromptStringOptions
    {
        public bool UseDefaultValue { get; set; }

        internal override string DefaultText => UseDefaultValue ? DefaultValue : null;
    }
}
