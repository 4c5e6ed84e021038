// Stand-in for the host's Civil 3D API (Autodesk.Civil.*): the Civil document, alignments, profile views and pipe networks,
// computing what their callers read from the data they hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil
{
    public partial class PointNotOnEntityException : ArgumentException
    {
        public PointNotOnEntityException(string message) : base(message)
        {
        }
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public static partial class CivilApplication
    {
        public static CivilDocument ActiveDocument => new CivilDocument(AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database);
    }

    public sealed partial class CivilDocument
    {
        internal CivilDocument(Database database)
        {
            Database = database;
        }

        internal Database Database { get; }

        public ObjectIdCollection GetAlignmentIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<DatabaseServices.Alignment>().Select(a => a.ObjectId));
            return ids;
        }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public enum FlowDirectionMethodType
    {
        BySlope = 0,
        StartToEnd = 1,
        EndToStart = 2
    }

    public enum ConnectorPositionType
    {
        Start = 0,
        End = 1
    }

    public enum PartContextType
    {
        PipeInnerDiameter = 0,
        PipeOuterDiameter = 1,
        PipeWallThickness = 2,
        StructInnerDiameter = 3,
        StructWallThickness = 4,
        StructFloorThickness = 5
    }

    // the Civil objects' base: an AutoCAD entity with a description
    public abstract partial class Entity : AutoCAD.DatabaseServices.Entity
    {
        public string Description { get; set; }
    }

    // a line or arc of an alignment, from its start to its end point
    public abstract partial class AlignmentEntity
    {
        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }

        public abstract double Length { get; }

        // x,y at a distance along the entity and an offset (right positive)
        internal abstract Point3d PointAt(double distance, double offset);
    }

    public partial class AlignmentLine : AlignmentEntity
    {
        public override double Length => Math.Sqrt(Math.Pow(EndPoint.X - StartPoint.X, 2) + Math.Pow(EndPoint.Y - StartPoint.Y, 2));

        internal override Point3d PointAt(double distance, double offset)
        {
            double dx = (EndPoint.X - StartPoint.X) / Length;
            double dy = (EndPoint.Y - StartPoint.Y) / Length;
            return new Point3d(StartPoint.X + distance * dx + offset * dy, StartPoint.Y + distance * dy - offset * dx, 0);
        }
    }

    // a circular arc of the given radius, the minor arc from start to end
    public partial class AlignmentArc : AlignmentEntity
    {
        public double Radius { get; set; }
        public bool Clockwise { get; set; }

        private double Chord => Math.Sqrt(Math.Pow(EndPoint.X - StartPoint.X, 2) + Math.Pow(EndPoint.Y - StartPoint.Y, 2));

        public Point3d CenterPoint
        {
            get
            {
                double c = Chord;
                double h = Math.Sqrt(Math.Max(Radius * Radius - c * c / 4, 0)) * (Clockwise ? -1 : 1);
                double nx = -(EndPoint.Y - StartPoint.Y) / c;
                double ny = (EndPoint.X - StartPoint.X) / c;
                return new Point3d((StartPoint.X + EndPoint.X) / 2 + h * nx, (StartPoint.Y + EndPoint.Y) / 2 + h * ny, 0);
            }
        }

        public override double Length => Radius * 2 * Math.Asin(Math.Min(Chord / (2 * Radius), 1));

        internal override Point3d PointAt(double distance, double offset)
        {
            Point3d center = CenterPoint;
            double side = Clockwise ? -1 : 1;
            double angle = Math.Atan2(StartPoint.Y - center.Y, StartPoint.X - center.X) + side * distance / Radius;
            // right of the direction of travel: outward on a counterclockwise arc, inward on a clockwise one
            double r = Radius + side * offset;
            return new Point3d(center.X + r * Math.Cos(angle), center.Y + r * Math.Sin(angle), 0);
        }
    }

    public partial class AlignmentEntityCollection : List<AlignmentEntity>
    {
    }

    public enum AlignmentType
    {
        Centerline = 1,
        Offset = 2,
        CurbReturn = 3,
        Utility = 4,
        Rail = 5
    }

    public enum StationEquationType
    {
        Increasing = 0,
        Decreasing = 1
    }

    // from the raw station RawStationBack on, the alignment is stationed from StationAhead (the station before it was StationBack)
    public partial class StationEquation
    {
        public double RawStationBack { get; set; }
        public double StationBack { get; set; }
        public double StationAhead { get; set; }
        public StationEquationType EquationType { get; set; }
    }

    // the superelevation data of a curve, as held
    public partial class SuperelevationCurve
    {
        public string Name { get; set; }
        public double StartStation { get; set; }
        public double EndStation { get; set; }
    }

    public partial class Alignment : Feature
    {
        public AlignmentType AlignmentType { get; set; } = AlignmentType.Centerline;
        public double StartingStation { get; set; }
        public AlignmentEntityCollection Entities { get; set; } = new AlignmentEntityCollection();
        public List<StationEquation> StationEquations { get; set; } = new List<StationEquation>();
        public List<SuperelevationCurve> SuperelevationCurves { get; set; } = new List<SuperelevationCurve>();

        public double Length => Entities.Sum(e => e.Length);
        public double EndingStation => StartingStation + Length;

        public void PointLocation(double station, double offset, ref double easting, ref double northing)
        {
            double distance = station - StartingStation;
            if (Entities.Count == 0 || distance < -1e-8 || distance > Length + 1e-8)
            {
                throw new PointNotOnEntityException("Station " + station + " is not on alignment " + Name);
            }
            foreach (AlignmentEntity entity in Entities)
            {
                if (distance <= entity.Length || entity == Entities.Last())
                {
                    Point3d point = entity.PointAt(Math.Min(Math.Max(distance, 0), entity.Length), offset);
                    easting = point.X;
                    northing = point.Y;
                    return;
                }
                distance -= entity.Length;
            }
        }

        // the raw station and offset (right positive) of the nearest point of the alignment, found by stepping along each entity
        public void StationOffset(double easting, double northing, ref double station, ref double offset)
        {
            double best = double.MaxValue;
            double start = StartingStation;
            foreach (AlignmentEntity entity in Entities)
            {
                // Each entity is sampled every 0.1 units or closer, and the station is that of the
                // best sample. It can therefore miss the exact foot of the perpendicular by up to
                // half a step, about 0.05 on a line. Civil 3D projects the point onto the
                // alignment exactly.
                int steps = Math.Max(1, (int)Math.Ceiling(entity.Length * 10));
                for (int i = 0; i <= steps; i++)
                {
                    double along = entity.Length * i / steps;
                    Point3d onLine = entity.PointAt(along, 0);
                    Point3d right = entity.PointAt(along, 1);
                    double dx = easting - onLine.X;
                    double dy = northing - onLine.Y;
                    double normal = dx * (right.X - onLine.X) + dy * (right.Y - onLine.Y);
                    double tangential = Math.Sqrt(Math.Max(dx * dx + dy * dy - normal * normal, 0));
                    if (tangential < best - 1e-9)
                    {
                        best = tangential;
                        station = start + along;
                        offset = normal;
                    }
                }
                start += entity.Length;
            }
            if (Entities.Count == 0 || best > 0.1)
            {
                throw new PointNotOnEntityException("The point is not beside alignment " + Name);
            }
        }

        // the station of a raw station, with the station equations applied, as 12+34.56
        public string GetStationStringWithEquations(double rawStation)
        {
            double station = rawStation;
            foreach (StationEquation equation in StationEquations.OrderBy(e => e.RawStationBack).Where(e => rawStation >= e.RawStationBack))
            {
                station = equation.StationAhead + (rawStation - equation.RawStationBack) * (equation.EquationType == StationEquationType.Decreasing ? -1 : 1);
            }
            // The station is always written as hundreds, a plus sign and two decimals in the
            // invariant culture, whereas Civil 3D formats it by the drawing's station settings.
            // For example, 1234.567 rounds to 1234.57, which is 12 hundreds and 34.57, giving
            // "12+34.57". 5.2 gives "0+05.20".
            double rounded = Math.Round(Math.Abs(station), 2);
            double hundreds = Math.Floor(rounded / 100);
            return (station < 0 ? "-" : "") + hundreds.ToString("0", CultureInfo.InvariantCulture) + "+" + (rounded - hundreds * 100).ToString("00.00", CultureInfo.InvariantCulture);
        }
    }

    // a profile grid: its lower left corner is at Location, one drawing unit a station and an elevation unit
    public partial class ProfileView : Entity
    {
        public ObjectId AlignmentId { get; set; }
        public Point3d Location { get; set; }
        public double StationStart { get; set; }
        public double StationEnd { get; set; }
        public double ElevationMin { get; set; }
        public double ElevationMax { get; set; }

        public override Extents3d? Bounds => new Extents3d(Location, new Point3d(Location.X + StationEnd - StationStart, Location.Y + ElevationMax - ElevationMin, 0));

        public void FindStationAndElevationAtXY(double x, double y, ref double station, ref double elevation)
        {
            Extents3d bounds = Bounds.Value;
            if (x < bounds.MinPoint.X || x > bounds.MaxPoint.X || y < bounds.MinPoint.Y || y > bounds.MaxPoint.Y)
            {
                throw new PointNotOnEntityException("The point is outside profile view " + Name);
            }
            // No vertical exaggeration is applied: the point's height above the grid's bottom is
            // added to ElevationMin as is. In Civil 3D, the profile view style's vertical scale
            // stretches elevations on the grid.
            station = StationStart + x - Location.X;
            elevation = ElevationMin + y - Location.Y;
        }
    }

    // a pipe network part shown in a profile view
    public partial class ProfileViewPart : Entity
    {
        public ObjectId ModelPartId { get; set; }
        public ObjectId ProfileViewId { get; set; }
    }

    public partial class PartDataField
    {
        public PartContextType Context { get; set; }
        public object Value { get; set; }
        public string Units { get; set; }
    }

    public partial class PartDataRecord
    {
        public List<PartDataField> Fields { get; set; } = new List<PartDataField>();

        public PartDataField GetDataFieldBy(PartContextType context) => Fields.FirstOrDefault(f => f.Context == context);
    }

    public abstract partial class Part : Entity
    {
        public PartDataRecord PartData { get; set; } = new PartDataRecord();

        internal IEnumerable<ProfileViewPart> ProfileViewParts => Database.Objects.OfType<ProfileViewPart>().Where(p => p.ModelPartId == ObjectId);
    }

    public partial class Pipe : Part
    {
        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
        public ObjectId StartStructureId { get; set; }
        public ObjectId EndStructureId { get; set; }
        public FlowDirectionMethodType FlowDirectionMethod { get; set; }

        // rise over run from start to end
        public double Slope => (EndPoint.Z - StartPoint.Z) / Math.Sqrt(Math.Pow(EndPoint.X - StartPoint.X, 2) + Math.Pow(EndPoint.Y - StartPoint.Y, 2));

        public ObjectIdCollection GetProfileViewsDisplayingMe()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(ProfileViewParts.Select(p => p.ProfileViewId).Distinct());
            return ids;
        }

        public void ConnectToStructure(ConnectorPositionType position, ObjectId structureId, bool dontTransform)
        {
            // dontTransform is ignored, and only the structure's id is stored, so the pipe's end
            // point never moves. In Civil 3D, passing false moves the pipe's end onto the
            // structure.
            if (position == ConnectorPositionType.Start)
            {
                StartStructureId = structureId;
            }
            else
            {
                EndStructureId = structureId;
            }
        }
    }

    public partial class Structure : Part
    {
        public Point3d Position { get; set; }
        public double Rotation { get; set; }

        public ObjectId ProfileViewPartId => ProfileViewParts.Select(p => p.ObjectId).FirstOrDefault();

        public void ConnectToPipe(ObjectId pipeId, ConnectorPositionType position)
        {
            ((Pipe)Database.Find(pipeId.Handle.Value)).ConnectToStructure(position, ObjectId, true);
        }
    }
}
