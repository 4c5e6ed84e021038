// Stand-in for the host's geometry of drafting (Autodesk.AutoCAD.Geometry): scales, coordinate systems, angles on planes,
// and the 3D curves the tangent tools use (lines, circles: offsets, normal and closest points, intersections).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.Geometry
{
    public enum OffsetCurveExtensionType
    {
        Fillet = 0,
        Chamfer = 1,
        Extend = 2
    }

    // settable so that a block reference's scale can be read back from the drawing file
    public partial struct Scale3d
    {
        public Scale3d(double factor) : this(factor, factor, factor)
        {
        }

        public Scale3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    // settable so that an image's orientation can be read back from the drawing file
    public partial struct CoordinateSystem3d
    {
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis)
        {
            Origin = origin;
            Xaxis = xAxis;
            Yaxis = yAxis;
        }

        public Point3d Origin { get; set; }
        public Vector3d Xaxis { get; set; }
        public Vector3d Yaxis { get; set; }
        public Vector3d Zaxis => Xaxis.CrossProduct(Yaxis);
    }

    public partial struct Matrix3d
    {
        public CoordinateSystem3d CoordinateSystem3d
        {
            get
            {
                Point3d origin = Apply(Point3d.Origin);
                return new CoordinateSystem3d(origin, Apply(new Point3d(1, 0, 0)) - origin, Apply(new Point3d(0, 1, 0)) - origin);
            }
        }

        // scales along the axes about the origin
        internal static Matrix3d Scaling(Scale3d scale) =>
            new Matrix3d(new double[] { scale.X, 0, 0, 0, 0, scale.Y, 0, 0, 0, 0, scale.Z, 0, 0, 0, 0, 1 });
    }

    public partial class Plane
    {
        // the plane of two axes
        public Plane(Point3d origin, Vector3d uAxis, Vector3d vAxis) : this(origin, uAxis.CrossProduct(vAxis))
        {
        }
    }

    public partial struct Vector3d
    {
        // the angle, 0 to 2 pi counterclockwise about the reference vector, from this vector to the other
        public double GetAngleTo(Vector3d vector, Vector3d referenceVector)
        {
            Vector3d normal = referenceVector.GetNormal();
            double angle = Math.Atan2(CrossProduct(vector).DotProduct(normal), DotProduct(vector));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        // the vector mirrored in the plane through the origin with that normal
        public Vector3d Mirror(Vector3d normalToPlane)
        {
            Vector3d n = normalToPlane.GetNormal();
            return this - n * (2 * DotProduct(n));
        }

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    }

    public abstract partial class Curve3d
    {
        // the points both curves pass through, or null when they have none
        public Point3d[] IntersectWith(Curve3d entity)
        {
            List<Point3d> points = Intersections(entity);
            return points.Count == 0 ? null : points.ToArray();
        }

        internal virtual List<Point3d> Intersections(Curve3d entity) => throw new NotSupportedException(GetType().Name + " is not intersected here.");
    }

    // an unbounded line through two points
    public partial class Line3d : Curve3d
    {
        private Vector3d Unit => Direction.GetNormal();

        public PointOnCurve3d GetNormalPoint(Point3d point) => new PointOnCurve3d(PointOnLine + Unit * (point - PointOnLine).DotProduct(Unit));

        public double GetDistanceTo(Point3d point) => point.DistanceTo(GetNormalPoint(point).Point);

        // the line moved by the distance to the right of its direction seen from the normal's side
        public Curve3d[] GetTrimmedOffset(double distance, Vector3d planeNormal, OffsetCurveExtensionType extensionType)
        {
            Vector3d side = Direction.CrossProduct(planeNormal).GetNormal() * distance;
            return new Curve3d[] { new Line3d(PointOnLine + side, PointOnLine + side + Unit) };
        }

        internal override List<Point3d> Intersections(Curve3d entity)
        {
            if (entity is CircularArc3d circle)
            {
                return circle.Intersections(this);
            }
            Line3d other = (Line3d)entity;
            Vector3d across = Unit.CrossProduct(other.Unit);
            if (across.Length < 1e-12)
            {
                return new List<Point3d>();
            }
            double t = (other.PointOnLine - PointOnLine).CrossProduct(other.Unit).DotProduct(across) / across.DotProduct(across);
            return new List<Point3d> { PointOnLine + Unit * t };
        }
    }

    // a circle (the whole of it) in the plane of its normal
    public partial class CircularArc3d : Curve3d
    {
        private Vector3d InPlane(Point3d point)
        {
            Vector3d v = point - Center;
            return v - Normal * v.DotProduct(Normal);
        }

        public bool IsInside(Point3d point) => InPlane(point).Length < Radius - Tolerance.Global.EqualPoint;

        public bool IsOn(Point3d point) => Math.Abs(InPlane(point).Length - Radius) <= Tolerance.Global.EqualPoint;

        public PointOnCurve3d GetClosestPointTo(Point3d point)
        {
            Vector3d v = InPlane(point);
            Vector3d direction = v.Length < 1e-12 ? Matrix3d.PlaneToWorld(Normal).CoordinateSystem3d.Xaxis : v.GetNormal();
            return new PointOnCurve3d(Center + direction * Radius);
        }

        internal override List<Point3d> Intersections(Curve3d entity)
        {
            List<Point3d> points = new List<Point3d>();
            if (entity is Line3d line)
            {
                Point3d foot = line.GetNormalPoint(Center).Point;
                double d = foot.DistanceTo(Center);
                if (d <= Radius + Tolerance.Global.EqualPoint)
                {
                    double half = Math.Sqrt(Math.Max(0, Radius * Radius - d * d));
                    points.Add(foot - line.Direction.GetNormal() * half);
                    if (half > Tolerance.Global.EqualPoint)
                    {
                        points.Add(foot + line.Direction.GetNormal() * half);
                    }
                }
                return points;
            }
            CircularArc3d other = (CircularArc3d)entity;
            Vector3d between = other.Center - Center;
            double distance = between.Length;
            if (distance < 1e-12 || distance > Radius + other.Radius + Tolerance.Global.EqualPoint || distance < Math.Abs(Radius - other.Radius) - Tolerance.Global.EqualPoint)
            {
                return points;
            }
            double a = (Radius * Radius - other.Radius * other.Radius + distance * distance) / (2 * distance);
            double h = Math.Sqrt(Math.Max(0, Radius * Radius - a * a));
            Vector3d along = between.GetNormal();
            Vector3d across = Normal.CrossProduct(along);
            Point3d middle = Center + along * a;
            points.Add(middle + across * h);
            if (h > Tolerance.Global.EqualPoint)
            {
                points.Add(middle - across * h);
            }
            return points;
        }
    }
}
