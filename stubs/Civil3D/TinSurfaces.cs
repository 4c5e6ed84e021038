// Stand-in for the host's TIN surfaces (Autodesk.Civil.DatabaseServices.TinSurface): a surface held as its points and
// breaklines, triangulated (Delaunay) over them; its elevation at x,y read on the triangle the point falls in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.DatabaseServices
{
    public abstract partial class Surface
    {
        // a surface with no elevation model of its own here has no elevation anywhere
        public virtual double FindElevationAtXY(double x, double y)
        {
            throw new PointNotOnEntityException("Surface " + Name + " has no elevation at " + x + "," + y);
        }
    }

    // a point of a TIN surface (or of a breakline)
    public partial class TinSurfaceVertex
    {
        public Point3d Location { get; set; }
    }

    // one breakline: its vertices in order
    public partial class SurfaceBreakline
    {
        public List<TinSurfaceVertex> Points { get; set; } = new List<TinSurfaceVertex>();

        public Point3dCollection Vertices
        {
            get
            {
                Point3dCollection vertices = new Point3dCollection();
                vertices.AddRange(Points.Select(p => p.Location));
                return vertices;
            }
        }
    }

    // one "add breaklines" operation of the surface's definition: the breaklines it added
    public partial class SurfaceOperationAddBreakline
    {
        public string Description { get; set; }
        public List<SurfaceBreakline> Breaklines { get; set; } = new List<SurfaceBreakline>();

        public int Count => Breaklines.Count;

        public SurfaceBreakline this[int index] => Breaklines[index];
    }

    public sealed partial class SurfaceDefinitionBreaklines : IEnumerable<SurfaceOperationAddBreakline>
    {
        private readonly List<SurfaceOperationAddBreakline> operations;

        internal SurfaceDefinitionBreaklines(List<SurfaceOperationAddBreakline> operations)
        {
            this.operations = operations;
        }

        public int Count => operations.Count;

        public SurfaceOperationAddBreakline this[int index] => operations[index];

        public IEnumerator<SurfaceOperationAddBreakline> GetEnumerator() => operations.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // a TIN surface: its points and the vertices of its breaklines, triangulated
    public partial class TinSurface : Surface
    {
        private List<Point3d> triangulatedFrom;
        private List<Triangle> triangles = new List<Triangle>();

        public List<TinSurfaceVertex> Points { get; set; } = new List<TinSurfaceVertex>();
        public List<SurfaceOperationAddBreakline> BreaklineOperations { get; set; } = new List<SurfaceOperationAddBreakline>();

        public SurfaceDefinitionBreaklines BreaklinesDefinition => new SurfaceDefinitionBreaklines(BreaklineOperations);

        // the elevation on the triangle holding x,y; outside every triangle the point is not on the surface
        public override double FindElevationAtXY(double x, double y)
        {
            foreach (Triangle triangle in Shows(x, y) ? Triangles() : new List<Triangle>())
            {
                if (triangle.Elevation(x, y, out double elevation))
                {
                    return elevation;
                }
            }
            throw new PointNotOnEntityException("The point " + x + "," + y + " is not on surface " + Name);
        }

        // the triangles, made again when the points have changed
        private List<Triangle> Triangles()
        {
            List<Point3d> points = Points.Select(p => p.Location)
                .Concat(BreaklineOperations.SelectMany(o => o.Breaklines).SelectMany(b => b.Points).Select(p => p.Location))
                .Where(p => Clips(p)).ToList();
            if (triangulatedFrom == null || !triangulatedFrom.SequenceEqual(points))
            {
                triangles = Triangulate(points).Where(Fits).ToList();
                triangulatedFrom = points;
            }
            return triangles;
        }

        // Bowyer-Watson: each point in turn takes out the triangles whose circumcircle holds it and joins the hole's edges;
        // the triangles of a large enclosing triangle are dropped at the end (points at the same x,y: the last one counts)
        internal static List<Triangle> Triangulate(List<Point3d> input)
        {
            List<Point3d> points = input.GroupBy(p => (p.X, p.Y)).Select(g => g.Last()).ToList();
            if (points.Count < 3)
            {
                return new List<Triangle>();
            }
            double minX = points.Min(p => p.X), maxX = points.Max(p => p.X);
            double minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);
            double size = Math.Max(Math.Max(maxX - minX, maxY - minY), 1) * 100;
            double midX = (minX + maxX) / 2, midY = (minY + maxY) / 2;
            Point3d[] super =
            {
                new Point3d(midX - 2 * size, midY - size, 0),
                new Point3d(midX + 2 * size, midY - size, 0),
                new Point3d(midX, midY + 2 * size, 0)
            };
            List<Triangle> mesh = new List<Triangle> { new Triangle(super[0], super[1], super[2]) };
            foreach (Point3d point in points)
            {
                List<Triangle> bad = mesh.Where(t => t.CircumcircleHolds(point)).ToList();
                List<(Point3d, Point3d)> edges = bad.SelectMany(t => t.Edges).ToList();
                Dictionary<(Point3d, Point3d), int> uses = new Dictionary<(Point3d, Point3d), int>();
                foreach ((Point3d, Point3d) edge in edges)
                {
                    (Point3d, Point3d) key = Key(edge);
                    uses[key] = uses.TryGetValue(key, out int count) ? count + 1 : 1;
                }
                List<(Point3d, Point3d)> hole = edges.Where(e => uses[Key(e)] == 1).ToList();
                HashSet<Triangle> gone = new HashSet<Triangle>(bad);
                mesh.RemoveAll(gone.Contains);
                mesh.AddRange(hole.Select(e => new Triangle(e.Item1, e.Item2, point)));
            }
            return mesh.Where(t => !t.Corners.Any(c => super.Contains(c)) && t.TwiceArea > 1e-12).ToList();
        }

        // an edge the same whichever way it runs
        private static (Point3d, Point3d) Key((Point3d, Point3d) edge) =>
            edge.Item1.X < edge.Item2.X || (edge.Item1.X == edge.Item2.X && edge.Item1.Y <= edge.Item2.Y) ? edge : (edge.Item2, edge.Item1);

        internal sealed class Triangle
        {
            internal Triangle(Point3d a, Point3d b, Point3d c)
            {
                Corners = new[] { a, b, c };
            }

            internal Point3d[] Corners { get; }

            internal IEnumerable<(Point3d, Point3d)> Edges =>
                new[] { (Corners[0], Corners[1]), (Corners[1], Corners[2]), (Corners[2], Corners[0]) };

            internal double TwiceArea => Math.Abs(Cross(Corners[0], Corners[1], Corners[2]));

            private static double Cross(Point3d a, Point3d b, Point3d c) => (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);

            internal bool CircumcircleHolds(Point3d p)
            {
                Point3d a = Corners[0], b = Corners[1], c = Corners[2];
                if (Cross(a, b, c) < 0)
                {
                    Point3d t = b;
                    b = c;
                    c = t;
                }
                double ax = a.X - p.X, ay = a.Y - p.Y;
                double bx = b.X - p.X, by = b.Y - p.Y;
                double cx = c.X - p.X, cy = c.Y - p.Y;
                double det = (ax * ax + ay * ay) * (bx * cy - cx * by) - (bx * bx + by * by) * (ax * cy - cx * ay) + (cx * cx + cy * cy) * (ax * by - bx * ay);
                return det > 0;
            }

            // the plane through the corners at x,y, when x,y is on the triangle (edges included)
            internal bool Elevation(double x, double y, out double elevation)
            {
                Point3d a = Corners[0], b = Corners[1], c = Corners[2];
                Point3d p = new Point3d(x, y, 0);
                double total = Cross(a, b, c);
                double wa = Cross(p, b, c) / total;
                double wb = Cross(a, p, c) / total;
                double wc = 1 - wa - wb;
                const double tolerance = -1e-9;
                elevation = wa * a.Z + wb * b.Z + wc * c.Z;
                return wa >= tolerance && wb >= tolerance && wc >= tolerance;
            }
        }
    }
}
