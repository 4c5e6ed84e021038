// Stand-in for the host's alignment layout (Autodesk.Civil.DatabaseServices.Alignment: creation, offset alignments, fixed
// lines and curves, styles and label sets, station sets, offset curves, station/offset labels, superelevation critical
// station kinds), the folders' entities, marker styles, surface ray intersection and split profile views.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil
{
    public enum SuperelevationStationType
    {
        EnterSuperelevation = 0,
        LevelPoint = 1,
        CrossSlopeROCrown = 2,
        StartFullSuperelevation = 3
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public partial class MarkerStyle : StyleBase
    {
    }

    public sealed partial class MarkerStyleCollection : StyleCollectionBase<MarkerStyle>
    {
        internal MarkerStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class StylesRoot
    {
        public MarkerStyleCollection MarkerStyles => new MarkerStyleCollection(database);
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class SuperelevationCriticalStation
    {
        public SuperelevationStationType StationType { get; set; }

        // the segment's cross slope, the segment added when the station has none for it
        public void SetSlope(SuperelevationCrossSegmentType crossSegmentType, double slope)
        {
            SuperelevationSlope held = Slopes.FirstOrDefault(s => s.Segment == crossSegmentType);
            if (held == null)
            {
                Slopes.Add(held = new SuperelevationSlope { Segment = crossSegmentType });
            }
            held.Slope = slope;
        }
    }

    public partial class AlignmentEntityCollection
    {
        public AlignmentLine AddFixedLine(Point3d point1, Point3d point2)
        {
            AlignmentLine line = new AlignmentLine { StartPoint = point1, EndPoint = point2 };
            Add(line);
            return line;
        }

        public AlignmentArc AddFixedCurve(Point3d startPoint, Point3d endPoint, double radius, bool isClockwise)
        {
            AlignmentArc arc = new AlignmentArc { StartPoint = startPoint, EndPoint = endPoint, Radius = radius, Clockwise = isClockwise };
            Add(arc);
            return arc;
        }
    }

    [Flags]
    public enum StationTypes
    {
        Major = 1,
        Minor = 2
    }

    public partial class Station
    {
        public double RawStation { get; set; }
        public StationTypes StationType { get; set; }
    }

    public partial class StationCollection : List<Station>
    {
    }

    public partial class Alignment
    {
        // the station of the alignment's start point
        [System.Xml.Serialization.XmlIgnore]
        public double ReferencePointStation
        {
            get => StartingStation;
            set => StartingStation = value;
        }

        public ObjectId StyleId { get; set; }
        public ObjectId LabelSetId { get; set; }

        // the name of the alignment style (setting it looks the style up in the drawing)
        public string StyleName
        {
            get => StyleId.IsNull || !StyleId.IsValid ? "" : ((StyleBase)StyleId.GetObject(AutoCAD.DatabaseServices.OpenMode.ForRead)).Name;
            set
            {
                if (Database == null)
                {
                    return;
                }
                StyleId = string.IsNullOrEmpty(value) ? ObjectId.Null : new AlignmentStyleCollection(Database)[value];
            }
        }

        public void ImportLabelSet(string labelSetStyleName)
        {
            LabelSetId = new AlignmentLabelSetStyleCollection(Database)[labelSetStyleName];
        }

        // a new alignment with no entities, on the layer, in model space; its name must be new
        public static ObjectId Create(CivilDocument civilDocument, string alignmentName, ObjectId siteId, ObjectId layerId, ObjectId styleId, ObjectId labelSetId, AlignmentType alignmentType)
        {
            Database database = civilDocument.Database;
            if (database.Objects.OfType<Alignment>().Any(a => string.Equals(a.Name, alignmentName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("An alignment named " + alignmentName + " already exists");
            }
            Alignment alignment = new Alignment
            {
                Name = alignmentName,
                Layer = ((AutoCAD.DatabaseServices.SymbolTableRecord)layerId.GetObject(AutoCAD.DatabaseServices.OpenMode.ForRead)).Name,
                StyleId = styleId,
                LabelSetId = labelSetId,
                AlignmentType = alignmentType
            };
            return database.Add(alignment, database.ModelSpaceId);
        }

        // an offset alignment beside the parent from the start to the end station (right positive), stationed as the parent
        public static ObjectId CreateOffsetAlignment(string alignmentName, ObjectId parentAlignmentId, double offset, ObjectId styleId, double startStation, double endStation)
        {
            Alignment parent = (Alignment)parentAlignmentId.GetObject(AutoCAD.DatabaseServices.OpenMode.ForRead);
            Database database = parentAlignmentId.Database;
            Alignment alignment = (Alignment)Create(new CivilDocument(database), alignmentName, ObjectId.Null, parent.LayerId, styleId, ObjectId.Null, AlignmentType.Offset)
                .GetObject(AutoCAD.DatabaseServices.OpenMode.ForWrite);
            alignment.StartingStation = startStation;
            double entityStart = parent.StartingStation;
            foreach (AlignmentEntity entity in parent.Entities)
            {
                double from = Math.Max(startStation, entityStart) - entityStart;
                double to = Math.Min(endStation, entityStart + entity.Length) - entityStart;
                if (to - from > 1e-9)
                {
                    Point3d start = entity.PointAt(from, offset);
                    Point3d end = entity.PointAt(to, offset);
                    if (entity is AlignmentArc arc)
                    {
                        alignment.Entities.AddFixedCurve(start, end, arc.Radius + (arc.Clockwise ? -offset : offset), arc.Clockwise);
                    }
                    else
                    {
                        alignment.Entities.AddFixedLine(start, end);
                    }
                }
                entityStart += entity.Length;
            }
            return alignment.ObjectId;
        }

        // the station and offset of the point; beyond the alignment's ends they are measured along the end's tangent, out of range
        public void StationOffsetAcceptOutOfRange(double easting, double northing, ref double station, ref double offset, ref bool outOfRange)
        {
            try
            {
                StationOffset(easting, northing, ref station, ref offset);
                outOfRange = false;
                return;
            }
            catch (PointNotOnEntityException)
            {
                outOfRange = true;
            }
            Point3d point = new Point3d(easting, northing, 0);
            bool atStart = point.DistanceTo(StartPoint) <= point.DistanceTo(EndPoint);
            AlignmentEntity end = atStart ? Entities.First() : Entities.Last();
            double along = atStart ? 0 : end.Length;
            Point3d onLine = end.PointAt(along, 0);
            Vector3d right = end.PointAt(along, 1) - onLine;
            Vector3d ahead = new Vector3d(-right.Y, right.X, 0);
            station = (atStart ? StartingStation : EndingStation) + (point - onLine).DotProduct(ahead);
            offset = (point - onLine).DotProduct(right);
        }

        // the stations of the kind: the major ones at each multiple of the interval within the alignment
        public StationCollection GetStationSet(StationTypes stationTypes, double majorInterval)
        {
            StationCollection stations = new StationCollection();
            for (double station = Math.Ceiling(StartingStation / majorInterval) * majorInterval; station <= EndingStation + 1e-9; station += majorInterval)
            {
                stations.Add(new Station { RawStation = station, StationType = StationTypes.Major });
            }
            return stations;
        }

        // the line at the offset (right positive) from start to end, arcs followed every unit of length
        public AutoCAD.DatabaseServices.DBObjectCollection GetOffsetCurves(double offsetDist)
        {
            List<Point3d> points = new List<Point3d>();
            foreach (AlignmentEntity entity in Entities)
            {
                int steps = entity is AlignmentArc ? Math.Max(1, (int)Math.Ceiling(entity.Length)) : 1;
                for (int i = points.Count == 0 ? 0 : 1; i <= steps; i++)
                {
                    points.Add(entity.PointAt(entity.Length * i / steps, offsetDist));
                }
            }
            return new AutoCAD.DatabaseServices.DBObjectCollection { new AutoCAD.DatabaseServices.Polyline(points) };
        }
    }

    public partial class ReferenceTextTarget
    {
        public ObjectId ComponentId { get; set; }
        public ObjectId TargetId { get; set; }
    }

    // a label of a station and offset from an alignment, at its location; its reference texts name the objects they show
    public partial class StationOffsetLabel : Entity
    {
        public ObjectId FeatureId { get; set; }
        public ObjectId StyleId { get; set; }
        public ObjectId AnchorMarkerStyleId { get; set; }
        public Point2d Location { get; set; }
        public List<ReferenceTextTarget> ReferenceTexts { get; set; } = new List<ReferenceTextTarget>();

        public static ObjectId Create(ObjectId alignmentId, ObjectId labelStyleId, ObjectId markerStyleId, Point2d location)
        {
            Database database = alignmentId.Database;
            StationOffsetLabel label = new StationOffsetLabel { FeatureId = alignmentId, StyleId = labelStyleId, AnchorMarkerStyleId = markerStyleId, Location = location };
            return database.Add(label, database.ModelSpaceId);
        }

        public ObjectIdCollection GetTextComponentIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(ReferenceTexts.Select(r => r.ComponentId));
            return ids;
        }

        public ObjectId GetReferenceTextTarget(ObjectId componentId) =>
            ReferenceTexts.FirstOrDefault(r => r.ComponentId == componentId)?.TargetId ?? throw new InvalidOperationException("Not a reference text component");

        public void SetReferenceTextTarget(ObjectId componentId, ObjectId targetId)
        {
            ReferenceTexts.RemoveAll(r => r.ComponentId == componentId);
            ReferenceTexts.Add(new ReferenceTextTarget { ComponentId = componentId, TargetId = targetId });
        }
    }

    public partial class FolderItem
    {
        public ObjectId EntityId { get; set; }
    }

    public partial class Folder
    {
        public List<FolderItem> Items { get; set; } = new List<FolderItem>();

        public void AddEntity(ObjectId entityId)
        {
            Items.Add(new FolderItem { EntityId = entityId });
        }
    }

    public partial class TinSurface
    {
        // the first point where the ray from the start along the direction meets the surface: walked a unit at a time over the
        // surface's points, the crossing then halved down
        public Point3d GetIntersectionPoint(Point3d startPoint, Vector3d direction)
        {
            Vector3d step = direction.GetNormal();
            List<Point3d> corners = Points.Select(p => p.Location).ToList();
            double reach = corners.Count == 0 ? 0 : corners.Max(p => startPoint.DistanceTo(new Point3d(p.X, p.Y, startPoint.Z)));
            double top = corners.Count == 0 ? 0 : corners.Max(p => p.Z);
            double before = 0;
            for (double along = 1; along <= reach + 1 && !(startPoint.Z + step.Z * before > top && step.Z >= 0); along += 1)
            {
                if (Below(startPoint + step * along))
                {
                    double low = before;
                    double high = along;
                    while (high - low > 1e-4)
                    {
                        double middle = (low + high) / 2;
                        if (Below(startPoint + step * middle))
                        {
                            high = middle;
                        }
                        else
                        {
                            low = middle;
                        }
                    }
                    return startPoint + step * high;
                }
                before = along;
            }
            throw new PointNotOnEntityException("The ray does not meet surface " + Name);
        }

        // whether the point is on or under the surface (off the surface: not)
        private bool Below(Point3d point)
        {
            try
            {
                return point.Z <= FindElevationAtXY(point.X, point.Y);
            }
            catch (PointNotOnEntityException)
            {
                return false;
            }
        }
    }

    public partial class ProfileView
    {
        // whether the view is split into stacked parts (held)
        public bool SplitProfileView { get; set; }

        // the drawing point of a station and elevation in the view (one unit a station and an elevation unit)
        public void FindXYAtStationAndElevation(double station, double elevation, ref double x, ref double y)
        {
            if (station < StationStart || station > StationEnd)
            {
                throw new PointNotOnEntityException("Station " + station + " is outside profile view " + Name);
            }
            x = Location.X + station - StationStart;
            y = Location.Y + elevation - ElevationMin;
        }
    }
}
