// Stand-in for the host's drafting objects (Autodesk.AutoCAD.DatabaseServices): entity color, linetype and moving, block
// references (exploding, dynamic properties), arcs, circles, polylines, MText, 2D solids, draw order, inserting a drawing as a block.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject
    {
        // the annotation scales the object is shown at (by name)
        public List<ObjectContext> Contexts { get; set; } = new List<ObjectContext>();

        /// <summary>
        /// Keeps drafting entities as plain property bags that the rest of the library reads and
        /// writes: colors and linetypes, text and shapes whose bounds are worked out from their own
        /// numbers, block references drawn through their block's transform, and another drawing's
        /// model space copied into a new block. TransformBy moves each shape by applying the matrix
        /// to its defining points and then working out radius, height or angle again from the moved
        /// points. Explode copies each entity of the block and moves the copy with that same
        /// TransformBy.
        /// </summary>
        public void AddContext(ObjectContext context)
        {
            if (context != null && !Contexts.Any(c => c.Name == context.Name))
            {
                Contexts.Add(context);
            }
        }
    }

    public abstract partial class Entity
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;
        public string Linetype { get; set; } = "ByLayer";
        public double LinetypeScale { get; set; } = 1;

        // 256: by layer, 0: by block
        [XmlIgnore]
        public int ColorIndex
        {
            get => Color.ColorIndex;
            set => Color = Color.FromColorIndex(value == 256 ? ColorMethod.ByLayer : value == 0 ? ColorMethod.ByBlock : ColorMethod.ByAci, (short)value);
        }

        // an entity with no geometry of its own cannot be moved
        public virtual void TransformBy(Matrix3d transform)
        {
            throw new AcRx.Exception(AcRx.ErrorStatus.NotApplicable);
        }

        // the angle in the XY plane of a direction once transformed from a point
        internal static double TransformedAngle(Matrix3d transform, Point3d from, double angle)
        {
            Vector3d v = transform.Apply(from + new Vector3d(Math.Cos(angle), Math.Sin(angle), 0)) - transform.Apply(from);
            return new Vector2d(v.X, v.Y).Angle;
        }

        // how long a unit length across a direction becomes
        internal static double TransformedLength(Matrix3d transform, Point3d from, double angle) =>
            (transform.Apply(from + new Vector3d(-Math.Sin(angle), Math.Cos(angle), 0)) - transform.Apply(from)).Length;
    }

    public partial class Line
    {
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;

        public override void TransformBy(Matrix3d transform)
        {
            StartPoint = transform.Apply(StartPoint);
            EndPoint = transform.Apply(EndPoint);
        }
    }

    public partial class DBText
    {
        public ObjectId TextStyleId { get; set; }
        public double WidthFactor { get; set; } = 1;

        [XmlIgnore]
        public string TextStyleName => TextStyles.NameOf(TextStyleId);

        // its characters side by side from its position (unrotated)
        public override Extents3d? Bounds => new Extents3d(Position, Position + new Vector3d((TextString ?? "").Length * Height * WidthFactor, Height, 0));

        public override void TransformBy(Matrix3d transform)
        {
            Height *= TransformedLength(transform, Position, Rotation);
            Rotation = TransformedAngle(transform, Position, Rotation);
            Position = transform.Apply(Position);
        }
    }

    internal static class TextStyles
    {
        internal static string NameOf(ObjectId id) => id.IsValid ? ((TextStyleTableRecord)id.GetObject(OpenMode.ForRead)).Name : "Standard";
    }

    // multiline text: its contents hold the format codes, its text is the plain text
    public partial class MText
    {
        public double Width { get; set; }
        public double Rotation { get; set; }
        public ObjectId TextStyleId { get; set; }

        [XmlIgnore]
        public string TextStyleName => TextStyles.NameOf(TextStyleId);

        [XmlIgnore]
        public string Text => Regex.Replace(Regex.Replace(Contents ?? "", @"\\P", "\n"), @"\\[A-Za-z][^;\\{}]*;|[{}]", "");

        // the height of its lines
        [XmlIgnore]
        public double Height
        {
            get => TextHeight * Text.Split('\n').Length;
            set => TextHeight = value / Text.Split('\n').Length;
        }

        // its longest line from its location (unrotated, attachment left out)
        public override Extents3d? Bounds => new Extents3d(Location, Location + new Vector3d(Text.Split('\n').Max(l => l.Length) * TextHeight, Height, 0));

        public override void TransformBy(Matrix3d transform)
        {
            TextHeight *= TransformedLength(transform, Location, Rotation);
            Rotation = TransformedAngle(transform, Location, Rotation);
            Location = transform.Apply(Location);
        }
    }

    public partial class Circle : Curve
    {
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;

        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend) => new CircularArc3d(Center, Normal, Radius).GetClosestPointTo(givenPoint).Point;
        public override Vector3d GetFirstDerivative(Point3d point) => Normal.CrossProduct(point - Center);
        public override Plane GetPlane() => new Plane(Center, Normal);

        // its path is an arc all the way around; flattened it stays a circle
        internal override List<Point3d> PathPoints() => new Arc(Center, Radius, 0, 2 * Math.PI).PathPoints();
        public override Curve GetOrthoProjectedCurve(Plane planeToProjectOn) => new Circle { Center = new Point3d(Center.X, Center.Y, 0), Radius = Radius };
        public override Curve3d GetGeCurve() => new CircularArc3d(Center, Normal, Radius);

        public override Extents3d? Bounds => new Extents3d(Center - new Vector3d(Radius, Radius, 0), Center + new Vector3d(Radius, Radius, 0));

        public override void TransformBy(Matrix3d transform)
        {
            Point3d onCircle = transform.Apply(Center + new Vector3d(Radius, 0, 0));
            Center = transform.Apply(Center);
            Radius = Center.DistanceTo(onCircle);
        }
    }

    // an arc counterclockwise from its start angle to its end angle
    public partial class Arc
    {
        public Arc()
        {
        }

        public Arc(Point3d center, double radius, double startAngle, double endAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        private static double Normalized(double angle) => angle - 2 * Math.PI * Math.Floor(angle / (2 * Math.PI));

        [XmlIgnore]
        public double TotalAngle => Normalized(EndAngle - StartAngle);

        /// <summary>
        /// Any distance gives a point here, even a negative one or one past the arc's end, by going
        /// on round the circle; the host throws for a distance off the curve.
        /// </summary>
        public override Point3d GetPointAtDist(double value) => PointAt(StartAngle + value / Radius);

        // its ends and the quadrant points it passes
        public override Extents3d? Bounds
        {
            get
            {
                Point3d[] points = new[] { 0, 0.5, 1, 1.5 }.Where(q => Normalized(q * Math.PI - StartAngle) <= TotalAngle).Select(q => PointAt(q * Math.PI))
                    .Concat(new[] { PointAt(StartAngle), PointAt(EndAngle) }).ToArray();
                return new Extents3d(new Point3d(points.Min(p => p.X), points.Min(p => p.Y), 0), new Point3d(points.Max(p => p.X), points.Max(p => p.Y), 0));
            }
        }

        // start, end and center moved; a mirrored arc runs the other way
        public override void TransformBy(Matrix3d transform)
        {
            Point3d start = transform.Apply(PointAt(StartAngle));
            Point3d end = transform.Apply(PointAt(EndAngle));
            CoordinateSystem3d axes = transform.CoordinateSystem3d;
            bool mirrored = axes.Xaxis.CrossProduct(axes.Yaxis).Z < 0;
            Center = transform.Apply(Center);
            Radius = Center.DistanceTo(start);
            double a = (start - Center).AngleOnPlane(new Plane());
            double b = (end - Center).AngleOnPlane(new Plane());
            StartAngle = mirrored ? b : a;
            EndAngle = mirrored ? a : b;
        }
    }

    // a lightweight polyline (straight segments: a bulge is not kept)
    public partial class Polyline
    {
        public Point2d GetPoint2dAt(int index) => new Point2d(Vertices[index].Location.X, Vertices[index].Location.Y);

        public override void TransformBy(Matrix3d transform)
        {
            Vertices.ForEach(v => v.Location = transform.Apply(v.Location));
        }
    }

    public partial class Vertex2d : Entity
    {
        public Point3d Position { get; set; }
    }

    // a 2D polyline: its points, as vertex objects it owns when they are gone through
    public partial class Polyline2d : IEnumerable<ObjectId>
    {
        public IEnumerator<ObjectId> GetEnumerator()
        {
            List<Vertex2d> vertices = Database.OwnedBy(ObjectId).OfType<Vertex2d>().ToList();
            if (!vertices.Select(v => v.Position).SequenceEqual(Points))
            {
                vertices.ForEach(v => v.Erase());
                Points.ForEach(p => Database.Add(new Vertex2d { Position = p }, ObjectId));
            }
            return Database.OwnedBy(ObjectId).OfType<Vertex2d>().Select(v => v.ObjectId).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // a filled area of three or four corners
    public partial class Solid : Entity
    {
        public Solid()
        {
        }

        public Solid(Point3d pointer1, Point3d pointer2, Point3d pointer3, Point3d pointer4)
        {
            Point1 = pointer1;
            Point2 = pointer2;
            Point3 = pointer3;
            Point4 = pointer4;
        }

        public Point3d Point1 { get; set; }
        public Point3d Point2 { get; set; }
        public Point3d Point3 { get; set; }
        public Point3d Point4 { get; set; }

        public override Extents3d? Bounds
        {
            get
            {
                Point3d[] points = { Point1, Point2, Point3, Point4 };
                return new Extents3d(new Point3d(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)), new Point3d(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)));
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            Point1 = transform.Apply(Point1);
            Point2 = transform.Apply(Point2);
            Point3 = transform.Apply(Point3);
            Point4 = transform.Apply(Point4);
        }
    }

    // a dynamic property of a block: its name and value (the definition gives each reference its own)
    public partial class DynamicBlockReferenceProperty
    {
        public string PropertyName { get; set; }
        public object Value { get; set; }
    }

    public partial class DynamicBlockReferencePropertyCollection : List<DynamicBlockReferenceProperty>
    {
    }

    public partial class BlockTableRecord
    {
        public Point3d Origin { get; set; }

        // the dynamic properties of the block with their default values
        public DynamicBlockReferencePropertyCollection DynamicProperties { get; set; } = new DynamicBlockReferencePropertyCollection();

        /// <summary>
        /// Only names beginning *U count as anonymous here; the host also marks other anonymous
        /// blocks as anonymous, such as the *D blocks of dimensions.
        /// </summary>
        [XmlIgnore]
        public bool IsAnonymous => Name != null && Name.StartsWith("*U", StringComparison.OrdinalIgnoreCase);

        [XmlIgnore]
        public bool IsLayout => Name != null && (Name.Equals(ModelSpace, StringComparison.OrdinalIgnoreCase) || Name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase));

        [XmlIgnore]
        public bool IsDynamicBlock => DynamicProperties.Count > 0;
    }

    public partial class DrawOrderTable
    {
        // the block's entities in the order they are drawn
        public ObjectIdCollection GetFullDrawOrder(byte honorSortentsMask) => new ObjectIdCollection(Drawn().ToArray());
    }

    // an insert of a block: drawn at its position, rotated and scaled
    public partial class BlockReference : Entity
    {
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public DynamicBlockReferencePropertyCollection DynamicBlockReferencePropertyCollection { get; set; } = new DynamicBlockReferencePropertyCollection();

        [XmlIgnore]
        public string Name => ((BlockTableRecord)BlockTableRecord.GetObject(OpenMode.ForRead)).Name;

        [XmlIgnore]
        public bool IsDynamicBlock => DynamicBlockReferencePropertyCollection.Count > 0;

        public override Extents3d? Bounds
        {
            get
            {
                List<Point3d> corners = new List<Point3d>();
                foreach (Entity entity in BlockTableRecord.Database.OwnedBy(BlockTableRecord).OfType<Entity>())
                {
                    if (entity.Bounds is Extents3d box)
                    {
                        corners.Add(BlockTransform.Apply(box.MinPoint));
                        corners.Add(BlockTransform.Apply(box.MaxPoint));
                        corners.Add(BlockTransform.Apply(new Point3d(box.MinPoint.X, box.MaxPoint.Y, 0)));
                        corners.Add(BlockTransform.Apply(new Point3d(box.MaxPoint.X, box.MinPoint.Y, 0)));
                    }
                }
                return corners.Count == 0 ? (Extents3d?)null
                    : new Extents3d(new Point3d(corners.Min(p => p.X), corners.Min(p => p.Y), 0), new Point3d(corners.Max(p => p.X), corners.Max(p => p.Y), 0));
            }
        }

        // copies of the block's entities, placed as the reference draws them
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (Entity entity in BlockTableRecord.Database.OwnedBy(BlockTableRecord).OfType<Entity>().ToList())
            {
                Entity copy = (Entity)DwgFile.Copy(entity, BlockTableRecord.Database);
                copy.TransformBy(BlockTransform);
                entitySet.Add(copy);
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            CoordinateSystem3d axes = transform.CoordinateSystem3d;
            ScaleFactors = new Scale3d(ScaleFactors.X * axes.Xaxis.Length, ScaleFactors.Y * axes.Yaxis.Length, ScaleFactors.Z * axes.Zaxis.Length);
            Rotation = TransformedAngle(transform, Position, Rotation);
            Position = transform.Apply(Position);
        }
    }

    public sealed partial class Database
    {
        // a new block of the other drawing's model space entities, with the layers and blocks they use (those this drawing
        // has are kept)
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase)
        {
            // preserveSourceDatabase is not read: the source drawing's entities are cloned and the
            // source is left as it was, while in the host false lets the insert change the source
            // database.
            BlockTableRecord block = new BlockTableRecord { Name = blockName };
            ((BlockTable)Find(BlockTableId.Handle.Value)).Add(block);
            IdMapping mapping = new IdMapping();
            List<KeyValuePair<DBObject, DBObject>> copies = new List<KeyValuePair<DBObject, DBObject>>();
            LayerTable sourceLayers = (LayerTable)dataBase.Find(dataBase.LayerTableId.Handle.Value);
            foreach (Entity entity in dataBase.OwnedBy(dataBase.ModelSpaceId).OfType<Entity>().ToList())
            {
                if (sourceLayers.Has(entity.Layer))
                {
                    Clone(sourceLayers[entity.Layer], Find(LayerTableId.Handle.Value), mapping, DuplicateRecordCloning.Ignore, copies);
                }
                Clone(entity.ObjectId, block, mapping, DuplicateRecordCloning.Ignore, copies);
            }
            TranslateCopies(mapping, copies);
            return block.ObjectId;
        }
    }
}
