// Stand-in for the host's curves and entities the surface jobs read (Autodesk.AutoCAD.DatabaseServices): a curve's
// parameters (a 3D polyline's count its vertices), area and offset; 2D and 3D polylines (3D vertices are objects of the
// polyline), points, MPolygon loops; whether a runtime class derives from another.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.AutoCAD.Geometry;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Imitates the AutoCAD curves and entities that the surface code reads. Curve parameters,
    /// areas, offsets, closest points and inside tests are all worked out in XY by one shared
    /// vertex-path helper. The 3D polyline vertices become drawing objects owned by the polyline
    /// once it is in a drawing.
    /// </summary>
    public enum Poly3dType
    {
        SimplePoly = 0
    }

    public partial class DBObjectCollection : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public abstract partial class DBObject
    {
        public event EventHandler Modified;
    }

    // a curve's parameter is the distance along its path (a 3D polyline's: one a segment)
    public abstract partial class Curve
    {
        public virtual double StartParam => 0;
        /// <summary>
        /// Every curve without an override takes its parameter as the distance along its path, so a
        /// 2D polyline's end parameter is its length, while in AutoCAD a polyline's parameter
        /// counts its vertices.
        /// </summary>
        public virtual double EndParam
        {
            get
            {
                List<Point3d> path = PathPoints();
                return Enumerable.Range(0, Math.Max(path.Count - 1, 0)).Sum(i => path[i].DistanceTo(path[i + 1]));
            }
        }

        // shoelace area in XY, the path closed by its chord
        public double Area => new VertexPath(PathPoints(), true).Area;

        public virtual Point3d GetPointAtParameter(double value) => GetPointAtDist(value);

        // right of the direction of travel for a positive distance
        public DBObjectCollection GetOffsetCurves(double offsetDist) =>
            new DBObjectCollection { new Polyline(new VertexPath(PathPoints(), false).Offset(offsetDist)) };
    }

    // straight segments through points, closed or not
    internal sealed class VertexPath
    {
        internal VertexPath(IEnumerable<Point3d> points, bool closed)
        {
            Points = points.ToList();
            Closed = closed && Points.Count > 2;
        }

        internal List<Point3d> Points { get; }
        internal bool Closed { get; }
        internal int Segments => Math.Max(Points.Count - (Closed ? 0 : 1), 0);

        private Point3d Vertex(int index) => Points[index % Points.Count];

        internal Point3d PointAt(double parameter)
        {
            if (Points.Count == 0 || parameter < -1e-9 || parameter > Segments + 1e-9)
            {
                throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput);
            }
            int index = Math.Min((int)Math.Floor(parameter), Math.Max(Segments - 1, 0));
            return Segments == 0 ? Points[0] : Vertex(index) + (Vertex(index + 1) - Vertex(index)) * (parameter - index);
        }

        // the parameter of the nearest point of the path
        internal double ParameterAt(Point3d point)
        {
            double best = double.MaxValue, parameter = 0;
            for (int i = 0; i < Segments; i++)
            {
                Vector3d direction = Vertex(i + 1) - Vertex(i);
                double length = direction.DotProduct(direction);
                double t = length == 0 ? 0 : Math.Min(Math.Max((point - Vertex(i)).DotProduct(direction) / length, 0), 1);
                double distance = (Vertex(i) + direction * t).DistanceTo(point);
                if (distance < best)
                {
                    best = distance;
                    parameter = i + t;
                }
            }
            return parameter;
        }

        internal Point3d ClosestPoint(Point3d point) => PointAt(ParameterAt(point));

        // shoelace area in XY, the path closed by its chord
        internal double Area => Math.Abs(Enumerable.Range(0, Points.Count)
            .Sum(i => Points[i].X * Points[(i + 1) % Points.Count].Y - Points[(i + 1) % Points.Count].X * Points[i].Y)) / 2;

        internal Point3dCollection ProjectedOn(Plane plane)
        {
            Point3dCollection projected = new Point3dCollection();
            projected.AddRange(Points.Select(p => p.Project(plane, plane.Normal)));
            return projected;
        }

        // each vertex moved right (positive) by the distance, square to its segments in XY (mitred at the corners)
        internal Point3dCollection Offset(double distance)
        {
            Point3dCollection offset = new Point3dCollection();
            for (int i = 0; i < Points.Count; i++)
            {
                Vector3d before = i > 0 || Closed ? RightNormal(Vertex(i + Points.Count - 1), Points[i]) : RightNormal(Points[i], Vertex(i + 1));
                Vector3d after = i < Points.Count - 1 || Closed ? RightNormal(Points[i], Vertex(i + 1)) : before;
                Vector3d mitre = new Vector3d(before.X + after.X, before.Y + after.Y, 0);
                double scale = distance / Math.Max(mitre.DotProduct(after), 1e-9);
                offset.Add(Points[i] + mitre * scale);
            }
            return offset;
        }

        private static Vector3d RightNormal(Point3d from, Point3d to)
        {
            double length = Math.Sqrt(Math.Pow(to.X - from.X, 2) + Math.Pow(to.Y - from.Y, 2));
            return length == 0 ? new Vector3d(0, 0, 0) : new Vector3d((to.Y - from.Y) / length, -(to.X - from.X) / length, 0);
        }

        // inside the closed outline in XY (edges count as inside)
        internal bool Holds(double x, double y)
        {
            bool inside = false;
            for (int i = 0, j = Points.Count - 1; i < Points.Count; j = i++)
            {
                Point3d a = Points[i], b = Points[j];
                if (OnEdge(a, b, x, y))
                {
                    return true;
                }
                if ((a.Y > y) != (b.Y > y) && x < (b.X - a.X) * (y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        internal bool OnEdge(double x, double y, double tolerance = 1e-9)
        {
            for (int i = 0, j = Points.Count - 1; i < Points.Count; j = i++)
            {
                if (OnEdge(Points[i], Points[j], x, y, tolerance))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool OnEdge(Point3d a, Point3d b, double x, double y, double tolerance = 1e-9)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, length = dx * dx + dy * dy;
            double t = length == 0 ? 0 : Math.Min(Math.Max(((x - a.X) * dx + (y - a.Y) * dy) / length, 0), 1);
            return Math.Sqrt(Math.Pow(a.X + t * dx - x, 2) + Math.Pow(a.Y + t * dy - y, 2)) <= tolerance;
        }

        // the outline of an entity made of vertices (polylines), for boundaries
        internal static VertexPath Of(Entity entity) => entity is Curve curve ? new VertexPath(curve.PathPoints(), false)
            : throw new AcRx.Exception(AcRx.ErrorStatus.NotApplicable);
    }

    public partial class PolylineVertex3d : Entity
    {
        public Point3d Position { get; set; }
    }

    // a 3D polyline: its vertices are objects of the drawing owned by it (those given before it is in a drawing join it then)
    public partial class Polyline3d : IEnumerable<ObjectId>
    {
        private readonly List<Point3d> pending = new List<Point3d>();

        public Polyline3d()
        {
        }

        public Polyline3d(Poly3dType polyType, Point3dCollection vertices, bool closed)
        {
            pending.AddRange(vertices);
            Closed = closed;
        }

        public bool Closed { get; set; }

        private IEnumerable<PolylineVertex3d> Vertices()
        {
            if (ObjectId.IsNull)
            {
                return pending.Select(p => new PolylineVertex3d { Position = p });
            }
            foreach (Point3d point in pending)
            {
                Database.Add(new PolylineVertex3d { Position = point }, ObjectId);
            }
            pending.Clear();
            return Database.OwnedBy(ObjectId).OfType<PolylineVertex3d>().ToList();
        }

        private VertexPath Path => new VertexPath(Vertices().Select(v => v.Position), Closed);

        // the vertices in order (a closed one back to its first)
        internal override List<Point3d> PathPoints()
        {
            List<Point3d> points = Vertices().Select(v => v.Position).ToList();
            return Path.Closed ? points.Concat(points.Take(1)).ToList() : points;
        }

        public override double EndParam => Path.Segments;
        public override Point3d GetPointAtParameter(double value) => Path.PointAt(value);
        public override double GetParameterAtPoint(Point3d point) => Path.ParameterAt(point);

        /// <summary>
        /// The extend argument is ignored here, unlike AutoCAD, which extends the curve to find the
        /// point when it is true.
        /// </summary>
        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend) => Path.ClosestPoint(givenPoint);

        public override Vector3d GetFirstDerivative(Point3d point)
        {
            VertexPath path = Path;
            int index = Math.Min((int)Math.Floor(path.ParameterAt(point)), path.Segments - 1);
            return path.PointAt(index + 1) - path.PointAt(index);
        }

        public override Plane GetPlane() => new Plane(StartPoint, Vector3d.ZAxis);

        public IEnumerator<ObjectId> GetEnumerator() => Vertices().Select(v => v.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // a 2D polyline: its vertices as held
    public partial class Polyline2d : Curve
    {
        public List<Point3d> Points { get; set; } = new List<Point3d>();
        public bool Closed { get; set; }

        internal override List<Point3d> PathPoints() => Closed ? Points.Concat(Points.Take(1)).ToList() : Points.ToList();

        /// <summary>
        /// The extend argument is ignored here too, unlike AutoCAD.
        /// </summary>
        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend) => new VertexPath(Points, Closed).ClosestPoint(givenPoint);
        /// <summary>
        /// Always throws in this stub, where AutoCAD returns the polyline's first derivative at the
        /// point.
        /// </summary>
        public override Vector3d GetFirstDerivative(Point3d point) => throw new AcRx.Exception(AcRx.ErrorStatus.NotApplicable);
        /// <summary>
        /// A fixed XY plane through the origin whatever the polyline's elevation or normal, unlike
        /// AutoCAD, which gives the polyline's own plane.
        /// </summary>
        public override Plane GetPlane() => new Plane(Point3d.Origin, Vector3d.ZAxis);
    }

    public partial class DBPoint : Entity
    {
        public DBPoint()
        {
        }

        public DBPoint(Point3d position)
        {
            Position = position;
        }

        public Point3d Position { get; set; }
    }

    // a polygon of loops taken from closed polylines
    public partial class MPolygon : Entity
    {
        private readonly List<VertexPath> loops = new List<VertexPath>();

        /// <summary>
        /// The excludeCrossing and tolerance arguments are ignored in this stub, unlike AutoCAD.
        /// </summary>
        public void AppendLoopFromBoundary(Polyline polyline, bool excludeCrossing, double tolerance)
        {
            loops.Add(new VertexPath(polyline.PathPoints(), true));
        }

        public void AppendLoopFromBoundary(Polyline2d polyline, bool excludeCrossing, double tolerance)
        {
            loops.Add(new VertexPath(polyline.PathPoints(), true));
        }

        // the loops holding the point, and each loop whose edge it is on once more
        public DBObjectCollection IsPointInsideMPolygon(Point3d worldPoint, double tolerance)
        {
            DBObjectCollection holding = new DBObjectCollection();
            foreach (VertexPath loop in loops.Where(l => l.Holds(worldPoint.X, worldPoint.Y)))
            {
                holding.Add(this);
                if (loop.OnEdge(worldPoint.X, worldPoint.Y, tolerance))
                {
                    holding.Add(this);
                }
            }
            return holding;
        }
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    public sealed partial class RXClass
    {
        public bool IsDerivedFrom(RXClass other) => other.Type.IsAssignableFrom(Type);
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point3d
    {
        public bool IsEqualTo(Point3d point) => IsEqualTo(point, Tolerance.Global);
    }
}
