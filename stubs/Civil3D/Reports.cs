// Stand-in for what the report jobs call on the host: Map 3D's coordinate system catalog (OSGeo.MapGuide; its systems from Map3DCoordinateSystems.cs);
// feature lines, sections of a surface along a sample line, a parcel's boundary polyline, style history, cross slopes,
// the stations of network parts on their alignment and their pay items.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace OSGeo.MapGuide
{
    public partial class MgStringCollection
    {
        internal List<string> Items { get; } = new List<string>();

        public int GetCount() => Items.Count;

        public string GetItem(int index) => Items[index];
    }

    // a coordinate system of the catalog: its code, description and the categories that list it
    public partial class MgCoordinateSystem
    {
        internal string Code { get; set; }
        public string Description { get; set; }

        public MgStringCollection GetCategories()
        {
            MgStringCollection names = new MgStringCollection();
            names.Items.AddRange(MgCoordinateSystemCatalog.Categories.Values.Where(c => c.Codes.Contains(Code)).Select(c => c.Name));
            return names;
        }
    }

    public partial class MgCoordinateSystemCategory
    {
        internal string Name { get; set; }
        internal List<string> Codes { get; set; } = new List<string>();

        public MgStringCollection GetCoordinateSystems()
        {
            MgStringCollection codes = new MgStringCollection();
            codes.Items.AddRange(Codes);
            return codes;
        }

        public void AddCoordinateSystem(string code)
        {
            if (!Codes.Contains(code)) Codes.Add(code);
        }

        public void RemoveCoordinateSystem(string code) => Codes.Remove(code);
    }

    public partial class MgCoordinateSystemDictionary
    {
        public MgCoordinateSystem GetCoordinateSystem(string code) =>
            MgCoordinateSystemCatalog.Systems.TryGetValue(code, out MgCoordinateSystem system) ? system : throw new ArgumentException("No coordinate system " + code + " in the catalog.");
    }

    public partial class MgCoordinateSystemCategoryDictionary
    {
        public MgCoordinateSystemCategory GetCategory(string name) =>
            MgCoordinateSystemCatalog.Categories.TryGetValue(name, out MgCoordinateSystemCategory category) ? category : throw new ArgumentException("No category " + name + " in the catalog.");

        // the catalog's categories are its live objects: a modified one is already in place
        public void Modify(MgCoordinateSystemCategory category) => MgCoordinateSystemCatalog.Categories[category.Name] = category;
    }

    // the catalog (one for the session): coordinate systems by code, categories by name
    public partial class MgCoordinateSystemCatalog
    {
        internal static Dictionary<string, MgCoordinateSystem> Systems { get; } = MgCoordinateSystem.ReadCatalog();
        internal static Dictionary<string, MgCoordinateSystemCategory> Categories { get; } = Systems.Values.GroupBy(s => s.Category, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => new MgCoordinateSystemCategory { Name = g.Key, Codes = g.Select(s => s.Code).ToList() }, StringComparer.OrdinalIgnoreCase);

        public MgCoordinateSystemDictionary GetCoordinateSystemDictionary() => new MgCoordinateSystemDictionary();

        public MgCoordinateSystemCategoryDictionary GetCategoryDictionary() => new MgCoordinateSystemCategoryDictionary();
    }

    public partial class MgCoordinateSystemFactory
    {
        public MgCoordinateSystemCatalog GetCatalog() => new MgCoordinateSystemCatalog();
    }
}

namespace Autodesk.Civil
{
    public enum FeatureLinePointType
    {
        PIPoint = 1,
        ElevationPoint = 2,
        AllPoints = 3
    }
}

namespace Autodesk.Civil.Settings
{
    public partial class SettingsUnitZone
    {
        public string CoordinateSystemCode { get; set; } = "";
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    // who made and changed the style, and when (held as written); used when an object of the drawing refers to it
    public abstract partial class StyleBase
    {
        public string CreateBy { get; set; }
        public string DateCreated { get; set; }
        public string ModifiedBy { get; set; }
        public string DateModified { get; set; }

        public bool IsUsed => Database.Objects.ToList().Any(o => o != this && DwgFile.IdProperties(o.GetType()).Any(p => (ObjectId)p.GetValue(o) == ObjectId));
    }

    // the style collections seen without their kind: count and id by index
    public abstract partial class StyleCollectionBase
    {
        public abstract int Count { get; }

        public abstract ObjectId this[int index] { get; }
    }

    public abstract partial class StyleCollectionBase<T> : StyleCollectionBase
    {
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    // the Civil objects that are features of the site (alignments, feature lines)
    public abstract partial class Feature : Entity
    {
    }

    // a point of a feature line: a PI, or an elevation point between two PIs
    public partial class FeatureLineVertex
    {
        public Point3d Location { get; set; }
        public bool IsElevationPoint { get; set; }
    }

    // a feature line through its points, in order
    public partial class FeatureLine
    {
        public List<FeatureLineVertex> Vertices { get; set; } = new List<FeatureLineVertex>();

        public Point3dCollection GetPoints(FeatureLinePointType type)
        {
            Point3dCollection points = new Point3dCollection();
            points.AddRange(Vertices.Where(v => type == FeatureLinePointType.AllPoints || v.IsElevationPoint == (type == FeatureLinePointType.ElevationPoint)).Select(v => v.Location));
            return points;
        }

        public double Length3D => Enumerable.Range(1, Math.Max(Vertices.Count - 1, 0)).Sum(i => Vertices[i - 1].Location.DistanceTo(Vertices[i].Location));

        public Curve GetOrthoProjectedCurve(Plane planeToProjectOn) => new Polyline(Vertices.Select(v => new Point3d(v.Location.X, v.Location.Y, 0)));
    }

    public partial class Alignment
    {
        // the alignment's path: the ends of its lines, its arcs in steps of about a drawing unit
        private List<Point3d> PathPoints()
        {
            List<Point3d> path = new List<Point3d>();
            foreach (AlignmentEntity entity in Entities)
            {
                int steps = entity is AlignmentArc ? Math.Max((int)Math.Ceiling(entity.Length), 1) : 1;
                for (int i = path.Count == 0 ? 0 : 1; i <= steps; i++)
                {
                    path.Add(entity.PointAt(entity.Length * i / steps, 0));
                }
            }
            return path;
        }

        public Curve GetOrthoProjectedCurve(Plane planeToProjectOn) => new Polyline(PathPoints());

        public Point3d GetClosestPointTo(Point3d givenPoint, bool extend) => new Polyline(PathPoints()).GetClosestPointTo(givenPoint, extend);

        // the segment's cross slope at the station: that of a critical station there, else read linearly between the
        // critical stations around it (before the first or after the last: theirs)
        public double GetCrossSlopeAtStation(double station, SuperelevationCrossSegmentType crossSegmentType, bool ignoreStationEquation)
        {
            List<SuperelevationCriticalStation> held = SuperelevationCriticalStations.Where(s => s.Slopes.Any(l => l.Segment == crossSegmentType)).ToList();
            if (held.Count == 0)
            {
                throw new InvalidOperationException("No " + crossSegmentType + " cross slope on alignment " + Name);
            }
            SuperelevationCriticalStation before = held.LastOrDefault(s => s.Station <= station) ?? held.First();
            SuperelevationCriticalStation after = held.FirstOrDefault(s => s.Station >= station) ?? held.Last();
            double a = before.GetSlope(crossSegmentType);
            double b = after.GetSlope(crossSegmentType);
            return after.Station == before.Station ? a : a + (b - a) * (station - before.Station) / (after.Station - before.Station);
        }
    }

    public partial class CogoPoint
    {
        public double Elevation => Location.Z;

        // the description as the description keys leave it: the drawing has none here, so the raw one
        public string FullDescription => RawDescription;
    }

    public partial class Parcel
    {
        // the parcel's boundary as a polyline, back to its first corner
        public Curve BaseCurve => new Polyline(Boundary.Select(v => v.Location).Concat(Boundary.Take(1).Select(v => v.Location)));
    }

    // a sample line reaches across its alignment this far to the left and to the right
    public partial class SampleLine
    {
        public double LeftWidth { get; set; }
        public double RightWidth { get; set; }

        // the section of the surface along the line (made when first asked)
        public ObjectId GetSectionId(ObjectId surfaceId)
        {
            Section section = Database.OwnedBy(ObjectId).OfType<Section>().FirstOrDefault(s => s.SourceId == surfaceId);
            return section != null ? section.ObjectId : Database.Add(new Section { SourceId = surfaceId }, ObjectId);
        }
    }

    // a point of a section: offset, elevation
    public partial class SectionPoint
    {
        public Point3d Location { get; set; }
    }

    public partial class SectionPointCollection : List<SectionPoint>
    {
    }

    // a surface's section along its sample line: a point at each end and where the line crosses a triangle's edge
    public partial class Section
    {
        public ObjectId SourceId { get; set; }

        private SampleLine Line => (SampleLine)OwnerId.GetObject(OpenMode.ForRead);

        public double LeftOffset => -Line.LeftWidth;
        public double RightOffset => Line.RightWidth;

        public SectionPointCollection SectionPoints
        {
            get
            {
                SampleLine line = Line;
                Alignment alignment = (Alignment)((SampleLineGroup)line.GroupId.GetObject(OpenMode.ForRead)).ParentAlignmentId.GetObject(OpenMode.ForRead);
                TinSurface surface = (TinSurface)SourceId.GetObject(OpenMode.ForRead);
                double x1 = 0, y1 = 0, x2 = 0, y2 = 0;
                alignment.PointLocation(line.Station, LeftOffset, ref x1, ref y1);
                alignment.PointLocation(line.Station, RightOffset, ref x2, ref y2);
                List<double> along = new List<double> { 0, 1 };
                foreach ((Point3d a, Point3d b) in surface.Edges())
                {
                    double dx = x2 - x1, dy = y2 - y1, ex = b.X - a.X, ey = b.Y - a.Y;
                    double cross = dx * ey - dy * ex;
                    if (Math.Abs(cross) < 1e-12)
                    {
                        continue;
                    }
                    double t = ((a.X - x1) * ey - (a.Y - y1) * ex) / cross;
                    double u = ((a.X - x1) * dy - (a.Y - y1) * dx) / cross;
                    if (t > 0 && t < 1 && u >= 0 && u <= 1)
                    {
                        along.Add(t);
                    }
                }
                SectionPointCollection points = new SectionPointCollection();
                foreach (double t in along.Distinct().OrderBy(t => t))
                {
                    try
                    {
                        double z = surface.FindElevationAtXY(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t);
                        points.Add(new SectionPoint { Location = new Point3d(LeftOffset + (RightOffset - LeftOffset) * t, z, 0) });
                    }
                    catch (PointNotOnEntityException)
                    {
                    }
                }
                return points;
            }
        }
    }

    public partial class TinSurface
    {
        internal IEnumerable<(Point3d, Point3d)> Edges() => Triangles().SelectMany(t => t.Edges);
    }

    public abstract partial class Part
    {
        // the alignment the part is referenced to
        public ObjectId RefAlignmentId { get; set; }

        public string RefAlignmentName => RefAlignmentId.IsValid ? ((Alignment)RefAlignmentId.GetObject(OpenMode.ForRead)).Name : "";

        internal double[] StationOffsetOf(Point3d point)
        {
            double station = double.NaN, offset = double.NaN;
            ((Alignment)RefAlignmentId.GetObject(OpenMode.ForRead)).StationOffset(point.X, point.Y, ref station, ref offset);
            return new[] { station, offset };
        }
    }

    public partial class Pipe
    {
        public double Length3DCenterToCenter => StartPoint.DistanceTo(EndPoint);
        public double StartStation => StationOffsetOf(StartPoint)[0];
        public double StartOffset => StationOffsetOf(StartPoint)[1];
        public double EndStation => StationOffsetOf(EndPoint)[0];
        public double EndOffset => StationOffsetOf(EndPoint)[1];
    }

    public partial class Structure
    {
        public double FrameHeight { get; set; }

        public double RimToSumpHeight => RimElevation - SumpElevation;
        public double Station => StationOffsetOf(Position)[0];
        public double Offset => StationOffsetOf(Position)[1];

        // from the rim down to the invert of the connected pipe
        public double get_PipeInvertDepth(int index) => RimElevation - ConnectedPipes[index].InvertAt(ObjectId);
    }

    public static partial class QTOUtility
    {
        // the pay items of the part's size
        public static StringCollection GetPayItemIds(ObjectId partId)
        {
            Part part = (Part)partId.GetObject(OpenMode.ForRead);
            StringCollection ids = new StringCollection();
            PartSize size = part.PartFamilyId.IsValid ? ((PartFamily)part.PartFamilyId.GetObject(OpenMode.ForRead)).Sizes.FirstOrDefault(s => s.Name == part.PartSizeName) : null;
            ids.AddRange((size?.PayItems ?? new List<string>()).ToArray());
            return ids;
        }
    }
}
