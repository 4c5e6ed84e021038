// Stand-in for the host's arcs as the point radius search reads them (Autodesk.AutoCAD.DatabaseServices.Arc,
// Autodesk.AutoCAD.Geometry): an arc's path, projection and 3D curve (its circle), a circle's center and sample points,
// exploding a 3D curve, an empty 3D line.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    // an arc counterclockwise from its start angle to its end angle, in the plane of its normal (XY here)
    public partial class Arc : Curve
    {
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;

        private double Sweep
        {
            get
            {
                double sweep = (EndAngle - StartAngle) % (2 * Math.PI);
                return sweep <= 0 ? sweep + 2 * Math.PI : sweep;
            }
        }

        private Point3d PointAt(double angle) => Center + new Vector3d(Math.Cos(angle), Math.Sin(angle), 0) * Radius;

        // points every degree along it
        internal override List<Point3d> PathPoints()
        {
            int steps = Math.Max(1, (int)Math.Ceiling(Sweep * 180 / Math.PI));
            return Enumerable.Range(0, steps + 1).Select(i => PointAt(StartAngle + Sweep * i / steps)).ToList();
        }

        public override Curve GetOrthoProjectedCurve(Plane planeToProjectOn) =>
            new Arc { Center = new Point3d(Center.X, Center.Y, 0), Radius = Radius, StartAngle = StartAngle, EndAngle = EndAngle };

        public override Curve3d GetGeCurve() => new CircularArc3d(Center, Normal, Radius);

        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend) =>
            PathPoints().OrderBy(p => p.DistanceTo(givenPoint)).First();

        public override Vector3d GetFirstDerivative(Point3d point) => Normal.CrossProduct(point - Center);

        public override Plane GetPlane() => new Plane(Center, Normal);
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial class PointOnCurve3d
    {
        internal PointOnCurve3d(Point3d point)
        {
            Point = point;
        }

        public Point3d Point { get; }
    }

    public abstract partial class Curve3d
    {
        // a curve of one piece does not explode
        public virtual Curve3d[] Explode() => null;
    }

    public partial class CompositeCurve3d
    {
        public override Curve3d[] Explode() => curves.ToArray();
    }

    public partial class Line3d
    {
        public Line3d()
        {
        }
    }

    // a circle about its center
    public partial class CircularArc3d
    {
        public CircularArc3d(Point3d center, Vector3d normal, double radius)
        {
            Center = center;
            Normal = normal;
            Radius = radius;
        }

        public Point3d Center { get; }

        // points spread evenly around it
        public PointOnCurve3d[] GetSamplePoints(int numSample) => Enumerable.Range(0, numSample)
            .Select(i => new PointOnCurve3d(Center + new Vector3d(Math.Cos(2 * Math.PI * i / numSample), Math.Sin(2 * Math.PI * i / numSample), 0) * Radius)).ToArray();
    }
}
