// Stand-in for the host's TIN surface definitions (Autodesk.Civil.DatabaseServices): creating a TIN surface with a
// style, its build options (maximum triangle length), boundaries (outer, hide, show, data clip) that the elevations
// follow, points from drawing points, wall breaklines, breaklines imported from an .flt file, and the surface styles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices.Styles;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil
{
    public enum SurfaceBoundaryType
    {
        Outer = 0,
        Hide = 1,
        Show = 2,
        DataClip = 3
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public abstract partial class Surface
    {
        public ObjectId StyleId { get; set; }
    }

    public partial class SurfaceBuildOptions
    {
        public bool CopyDeletedDependentObjects { get; set; }
        public bool ExecludeMaximumElevation { get; set; }
        public bool ExecludeMinimumElevation { get; set; }
        public bool UseMaximumAngle { get; set; }
        public bool UseMaximumTriangleLength { get; set; }
        public double MaximumTriangleLength { get; set; }
        public int CrossingBreaklinesElevationOption { get; set; }
    }

    // one boundary of a surface: its kind and outline
    public partial class SurfaceBoundary
    {
        public SurfaceBoundaryType BoundaryType { get; set; }
        public List<Point3d> Points { get; set; } = new List<Point3d>();
    }

    public sealed partial class SurfaceDefinitionBoundaries
    {
        private readonly TinSurface surface;

        internal SurfaceDefinitionBoundaries(TinSurface surface)
        {
            this.surface = surface;
        }

        public int Count => surface.Boundaries.Count;

        // the outlines of the polylines given
        public void AddBoundaries(ObjectIdCollection boundaryEntities, double midOrdinateDistance, SurfaceBoundaryType boundaryType, bool useNonDestructiveBreakline)
        {
            foreach (ObjectId id in boundaryEntities)
            {
                AutoCAD.DatabaseServices.Entity entity = (AutoCAD.DatabaseServices.Entity)id.GetObject(OpenMode.ForRead);
                surface.Boundaries.Add(new SurfaceBoundary { BoundaryType = boundaryType, Points = VertexPath.Of(entity).Points });
            }
        }

        public void AddBoundaries(Point3dCollection points, double midOrdinateDistance, SurfaceBoundaryType boundaryType, bool useNonDestructiveBreakline)
        {
            surface.Boundaries.Add(new SurfaceBoundary { BoundaryType = boundaryType, Points = points.ToList() });
        }
    }

    public sealed partial class SurfaceDefinitionDrawingObjects
    {
        private readonly TinSurface surface;

        internal SurfaceDefinitionDrawingObjects(TinSurface surface)
        {
            this.surface = surface;
        }

        // the surface keeps the points' positions (the points themselves may go)
        public void AddFromPoints(ObjectIdCollection pointEntities, string description)
        {
            foreach (ObjectId id in pointEntities)
            {
                surface.Points.Add(new TinSurfaceVertex { Location = ((DBPoint)id.GetObject(OpenMode.ForRead)).Position });
            }
        }
    }

    // a wall along a curve: its vertices, and the top of the wall at the elevations given, just off to one side
    public partial class WallBreaklineCreationDataEx
    {
        public ObjectId SourceId { get; set; }
        public bool IsRightSideOffset { get; set; }
        public double[] Elevations { get; set; }
    }

    public sealed partial class SurfaceDefinitionBreaklines
    {
        // how far the top of a wall stands off its foot
        private const double WallOffset = 0.001;

        // each wall adds its foot (the source's vertices) and its top (back the other way, so the two outline the wall)
        public void AddWallBreaklines(WallBreaklineCreationDataEx[] wallBreaklines, double midOrdinateDistance, double maximumDistance, double weedingDistance, double weedingAngle)
        {
            SurfaceOperationAddBreakline operation = new SurfaceOperationAddBreakline { Description = "Wall breaklines" };
            foreach (WallBreaklineCreationDataEx wall in wallBreaklines)
            {
                Curve source = (Curve)wall.SourceId.GetObject(OpenMode.ForRead);
                List<Point3d> foot = Enumerable.Range(0, (int)source.EndParam + 1).Select(i => source.GetPointAtParameter(i)).ToList();
                Point3dCollection offset = new VertexPath(foot, false).Offset(wall.IsRightSideOffset ? WallOffset : -WallOffset);
                List<TinSurfaceVertex> top = offset.Select((p, i) => new TinSurfaceVertex { Location = new Point3d(p.X, p.Y, wall.Elevations[i]) }).ToList();
                top.Reverse();
                operation.Breaklines.Add(new SurfaceBreakline { Points = foot.Select(p => new TinSurfaceVertex { Location = p }).ToList() });
                operation.Breaklines.Add(new SurfaceBreakline { Points = top });
            }
            operations.Add(operation);
        }

        // an .flt file: a line starting with S starts a breakline, each line holds x y z
        public void ImportBreaklinesFromFile(string fileName)
        {
            SurfaceOperationAddBreakline operation = new SurfaceOperationAddBreakline { Description = Path.GetFileName(fileName) };
            foreach (string line in File.ReadAllLines(fileName).Where(l => l.Trim().Length > 0))
            {
                string text = line.Trim();
                if (text.StartsWith("S", StringComparison.OrdinalIgnoreCase) || operation.Breaklines.Count == 0)
                {
                    operation.Breaklines.Add(new SurfaceBreakline());
                    text = text.TrimStart('S', 's');
                }
                double[] values = text.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(v => double.Parse(v, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
                operation.Breaklines.Last().Points.Add(new TinSurfaceVertex { Location = new Point3d(values[0], values[1], values[2]) });
            }
            operations.Add(operation);
        }
    }

    public partial class TinSurface
    {
        public SurfaceBuildOptions BuildOptions { get; set; } = new SurfaceBuildOptions();
        public List<SurfaceBoundary> Boundaries { get; set; } = new List<SurfaceBoundary>();

        public SurfaceDefinitionBoundaries BoundariesDefinition => new SurfaceDefinitionBoundaries(this);
        public SurfaceDefinitionDrawingObjects DrawingObjectsDefinition => new SurfaceDefinitionDrawingObjects(this);

        // the points the surface is made of
        public IEnumerable<TinSurfaceVertex> Vertices => Points.Concat(BreaklineOperations.SelectMany(o => o.Breaklines).SelectMany(b => b.Points))
            .Where(v => Clips(v.Location)).ToList();

        // a new TIN surface of the active drawing, in model space
        public static ObjectId Create(string surfaceName, ObjectId styleId)
        {
            Database database = AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            return database.Add(new TinSurface { Name = surfaceName, StyleId = styleId }, database.ModelSpaceId);
        }

        public static ObjectId Create(Database database, string surfaceName)
        {
            SurfaceStyleCollection styles = new SurfaceStyleCollection(database);
            return database.Add(new TinSurface { Name = surfaceName, StyleId = styles.Count > 0 ? styles[0] : ObjectId.Null }, database.ModelSpaceId);
        }

        // inside every data clip boundary
        private bool Clips(Point3d point) => Boundaries.Where(b => b.BoundaryType == SurfaceBoundaryType.DataClip)
            .All(b => new VertexPath(b.Points, true).Holds(point.X, point.Y));

        // the boundaries in the order added: outside an outer one or within a hide one (its edge still shows) hides, inside
        // a show one shows again
        private bool Shows(double x, double y)
        {
            bool shown = true;
            foreach (SurfaceBoundary boundary in Boundaries)
            {
                VertexPath outline = new VertexPath(boundary.Points, true);
                bool inside = outline.Holds(x, y);
                if (boundary.BoundaryType == SurfaceBoundaryType.Outer && !inside || boundary.BoundaryType == SurfaceBoundaryType.Hide && inside && !outline.OnEdge(x, y))
                {
                    shown = false;
                }
                else if (boundary.BoundaryType == SurfaceBoundaryType.Show && inside)
                {
                    shown = true;
                }
            }
            return shown;
        }

        // no side longer than the maximum triangle length, when it is used
        private bool Fits(Triangle triangle) => !BuildOptions.UseMaximumTriangleLength
            || triangle.Edges.All(e => Math.Sqrt(Math.Pow(e.Item2.X - e.Item1.X, 2) + Math.Pow(e.Item2.Y - e.Item1.Y, 2)) <= BuildOptions.MaximumTriangleLength);
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public partial class SurfaceStyle : StyleBase
    {
    }

    public sealed partial class SurfaceStyleCollection : StyleCollectionBase<SurfaceStyle>
    {
        internal SurfaceStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class StylesRoot
    {
        public SurfaceStyleCollection SurfaceStyles => new SurfaceStyleCollection(database);
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class TinSurface
    {
        public void AddVertices(Point3dCollection points)
        {
            Points.AddRange(points.Select(p => new TinSurfaceVertex { Location = p }));
        }
    }
}
