// Stand-in for the host's curve geometry the alignment jobs use (Autodesk.AutoCAD.DatabaseServices.Curve, Polyline,
// BlockReference, Group; Autodesk.AutoCAD.Geometry.Curve3d and its kinds): a curve is measured along the points of its path.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Intersect
    {
        OnBothOperands = 0,
        ExtendThis = 1,
        ExtendArgument = 2,
        ExtendBoth = 3
    }

    public abstract partial class Curve
    {
        // the points the curve runs through, in order (straight between them)
        internal virtual List<Point3d> PathPoints() => throw new AcRx.Exception(AcRx.ErrorStatus.NotApplicable);

        public virtual void ReverseCurve() => throw new AcRx.Exception(AcRx.ErrorStatus.NotApplicable);

        public Point3d StartPoint => PathPoints().First();
        public Point3d EndPoint => PathPoints().Last();

        // the parameter is the distance along the path
        public double GetDistanceAtParameter(double value) => value;

        /// <summary>
        /// Parameter and distance along the path are the same in this stub; in AutoCAD a polyline's
        /// parameter instead runs from 0 at the first vertex, rising by one at each vertex.
        /// </summary>
        public virtual double GetParameterAtPoint(Point3d point) => GetDistAtPoint(point);

        public double GetDistAtPoint(Point3d point)
        {
            List<Point3d> path = PathPoints();
            double along = 0;
            for (int i = 0; i < path.Count - 1; i++)
            {
                double length = path[i].DistanceTo(path[i + 1]);
                if (Math.Abs(path[i].DistanceTo(point) + point.DistanceTo(path[i + 1]) - length) < 1e-6)
                {
                    return along + path[i].DistanceTo(point);
                }
                along += length;
            }
            throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput);
        }

        public virtual Point3d GetPointAtDist(double value)
        {
            List<Point3d> path = PathPoints();
            for (int i = 0; i < path.Count - 1; i++)
            {
                double length = path[i].DistanceTo(path[i + 1]);
                if (value <= length + 1e-9 && value >= -1e-9)
                {
                    return path[i] + (path[i + 1] - path[i]) * (Math.Max(value, 0) / length);
                }
                value -= length;
            }
            throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput);
        }

        // the curve flattened onto the XY plane
        public virtual Curve GetOrthoProjectedCurve(Plane planeToProjectOn) => new Polyline(PathPoints().Select(p => new Point3d(p.X, p.Y, 0)));

        // the points where the curve crosses the argument (the ends extended as asked)
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            List<Point3d> mine = PathPoints();
            List<Point3d> other = ((Curve)entityPointer).PathPoints();
            bool extendOther = intersectType == Intersect.ExtendArgument || intersectType == Intersect.ExtendBoth;
            bool extendThis = intersectType == Intersect.ExtendThis || intersectType == Intersect.ExtendBoth;
            for (int i = 0; i < mine.Count - 1; i++)
            {
                for (int j = 0; j < other.Count - 1; j++)
                {
                    Vector3d d1 = mine[i + 1] - mine[i];
                    Vector3d d2 = other[j + 1] - other[j];
                    double cross = d1.X * d2.Y - d1.Y * d2.X;
                    if (Math.Abs(cross) < 1e-12)
                    {
                        continue;
                    }
                    Vector3d w = other[j] - mine[i];
                    double t = (w.X * d2.Y - w.Y * d2.X) / cross;
                    double u = (w.X * d1.Y - w.Y * d1.X) / cross;
                    if ((extendThis || (t >= -1e-9 && t <= 1 + 1e-9)) && (extendOther || (u >= -1e-9 && u <= 1 + 1e-9)))
                    {
                        Point3d hit = mine[i] + d1 * t;
                        if (!points.Any(p => p.DistanceTo(hit) < 1e-6))
                        {
                            points.Add(hit);
                        }
                    }
                }
            }
        }

        public virtual Curve3d GetGeCurve()
        {
            List<Point3d> path = PathPoints();
            List<Curve3d> pieces = new List<Curve3d>();
            for (int i = 0; i < path.Count - 1; i++)
            {
                pieces.Add(new LineSegment3d(path[i], path[i + 1]));
            }
            return pieces.Count == 1 ? pieces[0] : new CompositeCurve3d(pieces.ToArray());
        }
    }

    public partial class Line
    {
        internal override List<Point3d> PathPoints() => new List<Point3d> { StartPoint, EndPoint };
    }

    public partial class PolylineVertex
    {
        public Point3d Location { get; set; }
    }

    // a lightweight polyline through its vertices (straight segments)
    public partial class Polyline : Curve
    {
        public Polyline()
        {
        }

        internal Polyline(IEnumerable<Point3d> points)
        {
            Vertices = points.Select(p => new PolylineVertex { Location = p }).ToList();
        }

        public List<PolylineVertex> Vertices { get; set; } = new List<PolylineVertex>();

        internal override List<Point3d> PathPoints() => Vertices.Select(v => v.Location).Concat(Closed && Vertices.Count > 0 ? new[] { Vertices[0].Location } : new Point3d[0]).ToList();

        public override void ReverseCurve()
        {
            Vertices.Reverse();
        }

        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            List<Point3d> path = PathPoints();
            Point3d best = path[0];
            for (int i = 0; i < path.Count - 1; i++)
            {
                Point3d onSegment = new Line(path[i], path[i + 1]).GetClosestPointTo(givenPoint, false);
                if (onSegment.DistanceTo(givenPoint) < best.DistanceTo(givenPoint))
                {
                    best = onSegment;
                }
            }
            return best;
        }

        // the direction of the segment holding the point
        public override Vector3d GetFirstDerivative(Point3d point)
        {
            List<Point3d> path = PathPoints();
            double along = GetDistAtPoint(point);
            for (int i = 0; i < path.Count - 1; i++)
            {
                along -= path[i].DistanceTo(path[i + 1]);
                if (along <= 1e-9 || i == path.Count - 2)
                {
                    return path[i + 1] - path[i];
                }
            }
            return Vector3d.XAxis;
        }

        /// <summary>
        /// Always the XY plane through the origin here, whatever the polyline's elevation or
        /// normal, unlike AutoCAD, which gives the polyline's own plane.
        /// </summary>
        public override Plane GetPlane() => new Plane();
    }

    // an insert of a block: its block's entities (from its origin) scaled, turned by the rotation and moved to the position
    public partial class BlockReference : Entity
    {
        private ObjectId dynamicBlockTableRecord;

        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public ObjectId BlockTableRecord { get; set; }

        // the dynamic block the insert comes from (its own block when it is no anonymous copy of one; not written, so that a
        // copy of the insert follows its own block)
        [System.Xml.Serialization.XmlIgnore]
        public ObjectId DynamicBlockTableRecord
        {
            get => dynamicBlockTableRecord.IsNull ? BlockTableRecord : dynamicBlockTableRecord;
            set => dynamicBlockTableRecord = value;
        }

        public Matrix3d BlockTransform => Matrix3d.Displacement(Position - Point3d.Origin) * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin)
            * Matrix3d.Scaling(ScaleFactors) * Matrix3d.Displacement(Point3d.Origin - ((BlockTableRecord)BlockTableRecord.GetObject(OpenMode.ForRead)).Origin);
    }

    public partial class GroupMember
    {
        public ObjectId EntityId { get; set; }
    }

    // a named group of entities, held in the drawing's group dictionary
    public partial class Group : DBObject
    {
        public Group()
        {
        }

        public Group(string name, bool selectable)
        {
            Name = name;
            Selectable = selectable;
        }

        public string Name { get; set; }
        public bool Selectable { get; set; }
        public List<GroupMember> Members { get; set; } = new List<GroupMember>();

        public void InsertAt(int index, ObjectIdCollection ids)
        {
            Members.InsertRange(index, ids.Cast<ObjectId>().Select(id => new GroupMember { EntityId = id }));
        }
    }

    public sealed partial class Database
    {
        public ObjectId GroupDictionaryId => DictionaryId("ACAD_GROUP");
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial class Plane
    {
        // the XY plane
        public Plane() : this(Point3d.Origin, Vector3d.ZAxis)
        {
        }
    }

    public partial struct Vector3d
    {
        // the angle of the vector projected on the plane, from the plane's X axis (the XY plane: from the X axis), 0 to 2 pi
        public double AngleOnPlane(Plane plane)
        {
            // The plane argument is never read: the angle is taken from the world X axis, where
            // AutoCAD measures from the given plane's own axis.
            double angle = Math.Atan2(Y, X);
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }

    public partial class Interval
    {
        public Interval(double lowerBound, double upperBound)
        {
            LowerBound = lowerBound;
            UpperBound = upperBound;
        }

        public double LowerBound { get; }
        public double UpperBound { get; }
    }

    // a curve from its start to its end point
    public abstract partial class Curve3d : IDisposable
    {
        protected Point3d start;
        protected Point3d end;

        public virtual Point3d StartPoint => start;
        public virtual Point3d EndPoint => end;

        public virtual Curve3d TransformBy(Matrix3d leftSide)
        {
            start = start.TransformBy(leftSide);
            end = end.TransformBy(leftSide);
            return this;
        }

        public virtual Curve3d GetReverseParameterCurve()
        {
            Point3d first = start;
            start = end;
            end = first;
            return this;
        }

        public Interval GetInterval() => new Interval(0, 1);

        public bool IsLinear(out Line3d line)
        {
            line = this is LineSegment3d ? new Line3d(StartPoint, EndPoint) : null;
            return line != null;
        }

        /// <summary>
        /// Frees nothing, unlike AutoCAD's geometry classes, which release their native object on
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public partial class Line3d : IDisposable
    {
        public Line3d(Point3d point1, Point3d point2)
        {
            PointOnLine = point1;
            Direction = point2 - point1;
        }

        public Point3d PointOnLine { get; }
        public Vector3d Direction { get; }
    }

    public partial class LineSegment3d : Curve3d
    {
        public LineSegment3d(Point3d point1, Point3d point2)
        {
            start = point1;
            end = point2;
        }
    }

    // an arc (the host gives them for polyline bulges; the curves here are straight)
    public partial class CircularArc3d : Curve3d
    {
        public CircularArc3d(Point3d startPoint, Point3d endPoint, double radius, Vector3d normal)
        {
            start = startPoint;
            end = endPoint;
            Radius = radius;
            Normal = normal;
        }

        public double Radius { get; }
        public Vector3d Normal { get; }
    }

    // curves joined end to end
    public partial class CompositeCurve3d : Curve3d
    {
        private List<Curve3d> curves;

        public CompositeCurve3d(Curve3d[] curves)
        {
            this.curves = curves.ToList();
        }

        public override Point3d StartPoint => curves.First().StartPoint;
        public override Point3d EndPoint => curves.Last().EndPoint;

        public override Curve3d TransformBy(Matrix3d leftSide)
        {
            curves.ForEach(c => c.TransformBy(leftSide));
            return this;
        }

        public override Curve3d GetReverseParameterCurve()
        {
            curves.Reverse();
            curves.ForEach(c => c.GetReverseParameterCurve());
            return this;
        }

        public Curve3d[] Explode(Interval interval) => curves.ToArray();
    }
}
