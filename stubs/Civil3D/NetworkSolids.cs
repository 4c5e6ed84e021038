// Stand-in for the host's solids (Autodesk.AutoCAD.DatabaseServices.Solid3d, Autodesk.AutoCAD.BoundaryRepresentation) as
// the pipe network parts give them: a cylinder less the cylinders taken from it, its edges found by sampling its surface.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum BooleanOperationType
    {
        BoolSubtract = 2
    }

    // a cylinder from its base center along its axis, less the solids subtracted from it
    public partial class Solid3d : Entity
    {
        private const int Around = 360;
        private const int Along = 200;
        private readonly List<Solid3d> subtracted = new List<Solid3d>();

        internal Solid3d(Point3d basePoint, Vector3d axis, double radius)
        {
            BasePoint = basePoint;
            Axis = axis;
            Radius = radius;
        }

        internal Point3d BasePoint { get; private set; }
        internal Vector3d Axis { get; private set; }
        internal double Radius { get; private set; }

        public object Clone()
        {
            Solid3d copy = new Solid3d(BasePoint, Axis, Radius);
            copy.subtracted.AddRange(subtracted.Select(s => (Solid3d)s.Clone()));
            return copy;
        }

        // every face moved out by the offset (in for a negative one)
        public void OffsetBody(double offsetDistance)
        {
            Vector3d direction = Axis.GetNormal();
            BasePoint -= direction * offsetDistance;
            Axis = Sum(Axis, direction * (2 * offsetDistance));
            Radius += offsetDistance;
        }

        public void TransformBy(Matrix3d transform)
        {
            Point3d top = (BasePoint + Axis).TransformBy(transform);
            BasePoint = BasePoint.TransformBy(transform);
            Axis = top - BasePoint;
            subtracted.ForEach(s => s.TransformBy(transform));
        }

        public void BooleanOperation(BooleanOperationType operation, Solid3d solid)
        {
            subtracted.Add((Solid3d)solid.Clone());
        }

        // the body is kept clean as it is made
        public void CleanBody()
        {
        }

        private static Vector3d Sum(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        // whether a point is inside the solid's cylinder
        private bool InCylinder(Point3d point)
        {
            Vector3d offset = point - BasePoint;
            double along = offset.DotProduct(Axis) / Axis.DotProduct(Axis);
            return along > 0 && along < 1 && Sum(offset, -(Axis * along)).Length < Radius;
        }

        private bool Kept(Point3d point) => !subtracted.Any(s => s.InCylinder(point));

        // the point of the side at an angle around and a part of the way along
        private Point3d OnSide(double angle, double along)
        {
            Vector3d direction = Axis.GetNormal();
            Vector3d u = (Math.Abs(direction.Z) < 0.9 ? Vector3d.ZAxis : Vector3d.XAxis).CrossProduct(direction).GetNormal();
            Vector3d v = direction.CrossProduct(u);
            return BasePoint + Axis * along + Sum(u * Math.Cos(angle), v * Math.Sin(angle)) * Radius;
        }

        // the edges: what is kept of each end circle, and the curves where the side meets a subtracted solid
        internal List<Curve3d> Edges()
        {
            List<Curve3d> edges = new List<Curve3d>();
            foreach (double end in new[] { 0.0, 1.0 })
            {
                List<Point3d> circle = Enumerable.Range(0, Around).Select(i => OnSide(2 * Math.PI * i / Around, end)).Where(Kept).ToList();
                if (circle.Count > 0)
                {
                    edges.Add(new PolylineCurve3d(circle));
                }
            }
            List<Point3d> meeting = new List<Point3d>();
            for (int i = 0; i < Around; i++)
            {
                double angle = 2 * Math.PI * i / Around;
                for (int j = 0; j < Along; j++)
                {
                    double from = (double)j / Along;
                    double to = (double)(j + 1) / Along;
                    bool kept = Kept(OnSide(angle, from));
                    if (kept == Kept(OnSide(angle, to)))
                    {
                        continue;
                    }
                    for (int k = 0; k < 30; k++)
                    {
                        double middle = (from + to) / 2;
                        if (Kept(OnSide(angle, middle)) == kept)
                        {
                            from = middle;
                        }
                        else
                        {
                            to = middle;
                        }
                    }
                    meeting.Add(OnSide(angle, (from + to) / 2));
                }
            }
            if (meeting.Count > 0)
            {
                edges.Add(new PolylineCurve3d(meeting));
            }
            return edges;
        }
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public abstract partial class Curve3d
    {
        // the points the curve is measured by
        internal virtual IList<Point3d> Samples => throw new NotSupportedException(GetType().Name + " is not measured here.");

        // the least distance between the two curves
        public double GetDistanceTo(Curve3d entity)
        {
            IList<Point3d> others = entity.Samples;
            return Samples.Min(p => others.Min(q => p.DistanceTo(q)));
        }
    }

    // a curve through its points
    public partial class PolylineCurve3d : Curve3d
    {
        private readonly List<Point3d> points;

        internal PolylineCurve3d(IEnumerable<Point3d> points)
        {
            this.points = points.ToList();
        }

        internal override IList<Point3d> Samples => points;
    }
}

namespace Autodesk.AutoCAD.BoundaryRepresentation
{
    using Autodesk.AutoCAD.DatabaseServices;

    public partial class Brep : IDisposable
    {
        private readonly Solid3d solid;

        public Brep(Solid3d entity)
        {
            solid = entity;
        }

        public BrepEdgeCollection Edges => new BrepEdgeCollection(solid.Edges().Select(c => new Edge(c)).ToList());

        public void Dispose()
        {
        }
    }

    public partial class Edge
    {
        internal Edge(Curve3d curve)
        {
            Curve = curve;
        }

        public Curve3d Curve { get; }
    }

    public partial class BrepEdgeCollection : IEnumerable<Edge>
    {
        private readonly List<Edge> edges;

        internal BrepEdgeCollection(List<Edge> edges)
        {
            this.edges = edges;
        }

        public BrepEdgeEnumerator GetEnumerator() => new BrepEdgeEnumerator(edges.GetEnumerator());
        IEnumerator<Edge> IEnumerable<Edge>.GetEnumerator() => GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class BrepEdgeEnumerator : IEnumerator<Edge>
    {
        private List<Edge>.Enumerator edges;

        internal BrepEdgeEnumerator(List<Edge>.Enumerator edges)
        {
            this.edges = edges;
        }

        public Edge Current => edges.Current;
        object IEnumerator.Current => Current;

        public bool MoveNext() => edges.MoveNext();

        public void Reset()
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
        }
    }
}
