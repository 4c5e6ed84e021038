// Stand-in for the host's Autodesk.AutoCAD.DatabaseServices: the drawing, its objects, ids and transactions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1,
        ForNotify = 2
    }

    public enum DwgVersion
    {
        Current = 0
    }

    public partial struct Handle
    {
        public Handle(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public override string ToString() => Value.ToString("X");
    }

    public partial struct ObjectId
    {
        private readonly Database database;
        private readonly long handle;

        internal ObjectId(Database database, long handle)
        {
            this.database = database;
            this.handle = handle;
        }

        public static ObjectId Null => default;
        public bool IsNull => handle == 0;
        public Database Database => database;
        public Handle Handle => new Handle(handle);
        public bool IsValid => database != null && database.Find(handle) != null;

        public static bool operator ==(ObjectId a, ObjectId b) => a.handle == b.handle && (a.handle == 0 || a.database == b.database);
        public static bool operator !=(ObjectId a, ObjectId b) => !(a == b);
        public override bool Equals(object obj) => obj is ObjectId id && id == this;
        public override int GetHashCode() => handle.GetHashCode();
        public override string ToString() => "(" + handle.ToString("X") + ")";
    }

    public partial class ObjectIdCollection : List<ObjectId>
    {
    }

    public partial struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
    }

    public partial struct Extents2d
    {
        public Extents2d(double minX, double minY, double maxX, double maxY)
        {
            MinPoint = new Point2d(minX, minY);
            MaxPoint = new Point2d(maxX, maxY);
        }

        public Point2d MinPoint { get; }
        public Point2d MaxPoint { get; }
    }

    public abstract partial class DBObject : Drawable, IDisposable
    {
        public ObjectId ObjectId { get; internal set; }
        public ObjectId Id => ObjectId;
        public ObjectId OwnerId { get; internal set; }
        public Database Database => ObjectId.Database;
        public Handle Handle => ObjectId.Handle;

        /// <summary>
        /// Does nothing in this stub; in AutoCAD, disposing an object that was opened with Open
        /// closes it, and disposing one that is not in a database frees its native object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public partial class DBObjectCollection : List<DBObject>
    {
    }

    public partial class HyperLink
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public partial class HyperLinkCollection : List<HyperLink>
    {
    }

    public abstract partial class Entity : DBObject
    {
        public string Layer { get; set; } = "0";
        public HyperLinkCollection Hyperlinks { get; set; } = new HyperLinkCollection();

        public virtual Extents3d? Bounds => null;

        public Extents3d GeometricExtents => Bounds ?? throw new AcRx.Exception(AcRx.ErrorStatus.InvalidExtents);

        // an entity with no parts of its own does not explode
        public virtual void Explode(DBObjectCollection entitySet)
        {
            throw new AcRx.Exception(AcRx.ErrorStatus.NotApplicable);
        }
    }

    public abstract partial class Curve : Entity
    {
        public virtual bool IsPlanar => true;

        public abstract Point3d GetClosestPointTo(Point3d givenPoint, bool extend);
        public abstract Vector3d GetFirstDerivative(Point3d point);
        public abstract Plane GetPlane();
    }

    public partial class Line : Curve
    {
        public Line()
        {
        }

        public Line(Point3d pointer1, Point3d pointer2)
        {
            StartPoint = pointer1;
            EndPoint = pointer2;
        }

        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }

        public override Extents3d? Bounds => new Extents3d(
            new Point3d(Math.Min(StartPoint.X, EndPoint.X), Math.Min(StartPoint.Y, EndPoint.Y), Math.Min(StartPoint.Z, EndPoint.Z)),
            new Point3d(Math.Max(StartPoint.X, EndPoint.X), Math.Max(StartPoint.Y, EndPoint.Y), Math.Max(StartPoint.Z, EndPoint.Z)));

        public override Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            Vector3d direction = EndPoint - StartPoint;
            double t = (givenPoint - StartPoint).DotProduct(direction) / direction.DotProduct(direction);
            return StartPoint + direction * (extend ? t : Math.Min(Math.Max(t, 0), 1));
        }

        public override Vector3d GetFirstDerivative(Point3d point) => EndPoint - StartPoint;

        // the plane holding the line and the Z axis direction, or the XY plane for a flat line
        public override Plane GetPlane()
        {
            Vector3d direction = EndPoint - StartPoint;
            Vector3d normal = direction.CrossProduct(Vector3d.ZAxis).CrossProduct(direction);
            return new Plane(StartPoint, Math.Abs(direction.Z) < 1e-12 || normal.Length < 1e-12 ? Vector3d.ZAxis : normal);
        }

        // angle of the line in the XY plane, 0 to 2 pi
        public double Angle
        {
            get
            {
                double angle = Math.Atan2(EndPoint.Y - StartPoint.Y, EndPoint.X - StartPoint.X);
                return angle < 0 ? angle + 2 * Math.PI : angle;
            }
        }
    }

    public partial class DBText : Entity
    {
        public Point3d Position { get; set; }
        public string TextString { get; set; }
        public double Rotation { get; set; }
        public double Height { get; set; } = 0.2;
    }

    public abstract partial class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public abstract partial class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        public bool Has(string key) => Records().Any(r => string.Equals(r.Name, key, StringComparison.OrdinalIgnoreCase));

        public ObjectId this[string key]
        {
            get
            {
                SymbolTableRecord record = Records().FirstOrDefault(r => string.Equals(r.Name, key, StringComparison.OrdinalIgnoreCase));
                if (record == null)
                {
                    throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput);
                }
                return record.ObjectId;
            }
        }

        private IEnumerable<SymbolTableRecord> Records() => Database.OwnedBy(ObjectId).OfType<SymbolTableRecord>();

        // what it holds now: the drawing may gain objects while the caller goes through them
        public IEnumerator<ObjectId> GetEnumerator() => Records().Select(r => r.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class BlockTable : SymbolTable
    {
    }

    public partial class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";

        public ObjectId AppendEntity(Entity entity) => Database.Add(entity, ObjectId);

        // what it holds now: the drawing may gain objects while the caller goes through them
        public IEnumerator<ObjectId> GetEnumerator() => Database.OwnedBy(ObjectId).Select(o => o.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // a view: its center (in the view's plane), size, twist and direction
    public partial class ViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Height { get; set; } = 10;
        public double Width { get; set; } = 10;
        public double ViewTwist { get; set; }
        public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
        public Point3d Target { get; set; }
    }

    public static partial class SymbolUtilityServices
    {
        public static ObjectId GetBlockModelSpaceId(Database database) => database.ModelSpaceId;
    }

    public partial class LayerTable : SymbolTable
    {
    }

    public partial class LayerTableRecord : SymbolTableRecord
    {
    }

    public sealed partial class Database : IDisposable
    {
        private readonly SortedDictionary<long, DBObject> objects = new SortedDictionary<long, DBObject>();
        // the highest handle given out
        private long lastHandle;

        /// <summary>
        /// The noDocument argument is ignored here, unlike AutoCAD, where it decides whether the
        /// new database is tied to the current document.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            if (buildDefaultDrawing)
            {
                AddDefaults();
            }
        }

        public string Filename { get; internal set; } = "";
        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId => TableId<BlockTable>();
        public ObjectId LayerTableId => TableId<LayerTable>();

        public ObjectId CurrentSpaceId => ModelSpaceId;

        internal ObjectId ModelSpaceId => OwnedBy(BlockTableId).OfType<BlockTableRecord>().First(r => r.Name == BlockTableRecord.ModelSpace).ObjectId;

        /// <summary>
        /// The share mode, code page conversion flag and password are all ignored in this stub,
        /// while AutoCAD uses them when it opens the file.
        /// </summary>
        public void ReadDwgFile(string fileName, FileShare mode, bool allowCPConversion, string password)
        {
            if (!File.Exists(fileName))
            {
                throw new AcRx.Exception(AcRx.ErrorStatus.FileNotFound);
            }
            objects.Clear();
            lastHandle = 0;
            DwgFile.Read(this, fileName);
            AddDefaults();
            Filename = Path.GetFullPath(fileName);
        }

        /// <summary>
        /// The version argument is ignored here, so the file is always written the one way DwgFile
        /// writes it, while AutoCAD saves in the DWG release it is given.
        /// </summary>
        public void SaveAs(string fileName, DwgVersion version)
        {
            DwgFile.Write(this, fileName);
            Filename = Path.GetFullPath(fileName);
        }

        /// <summary>
        /// Empty in this stub; in AutoCAD, disposing a database made with this constructor frees
        /// the drawing and its native memory.
        /// </summary>
        public void Dispose()
        {
        }

        internal IEnumerable<DBObject> Objects => objects.Values;

        internal DBObject Find(long handle) => objects.TryGetValue(handle, out DBObject obj) ? obj : null;

        internal IEnumerable<DBObject> OwnedBy(ObjectId owner) => objects.Values.Where(o => o.OwnerId == owner);

        // puts an object in the drawing under the given handle (0: the next never given out, not even to an erased object)
        internal ObjectId Add(DBObject obj, ObjectId owner, long handle = 0)
        {
            handle = handle == 0 ? ++lastHandle : handle;
            lastHandle = Math.Max(lastHandle, handle);
            obj.ObjectId = new ObjectId(this, handle);
            obj.OwnerId = owner;
            objects[handle] = obj;
            RaiseObjectAppended(obj);
            return obj.ObjectId;
        }

        internal ObjectId IdOf(long handle) => handle == 0 ? ObjectId.Null : new ObjectId(this, handle);

        // the symbol tables (put in when asked for) and model space every drawing has; entities read without an owner go to model space
        private void AddDefaults()
        {
            if (!OwnedBy(BlockTableId).OfType<BlockTableRecord>().Any(r => r.Name == BlockTableRecord.ModelSpace))
            {
                Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace }, BlockTableId);
            }
            if (!OwnedBy(LayerTableId).OfType<LayerTableRecord>().Any(r => r.Name == "0"))
            {
                Add(new LayerTableRecord { Name = "0" }, LayerTableId);
            }
            ObjectId modelSpace = ModelSpaceId;
            foreach (Entity entity in objects.Values.OfType<Entity>().Where(e => e.OwnerId.IsNull))
            {
                entity.OwnerId = modelSpace;
            }
        }
    }

    public sealed partial class TransactionManager
    {
        private readonly Database database;

        internal TransactionManager(Database database)
        {
            this.database = database;
        }

        public Transaction StartTransaction() => new Transaction(database);

        public OpenCloseTransaction StartOpenCloseTransaction() => new OpenCloseTransaction(database);
    }

    public partial class Transaction : IDisposable
    {
        private readonly Database database;
        // settable properties of each object opened for write, as they stood when it was opened
        private readonly Dictionary<DBObject, Dictionary<PropertyInfo, object>> saved = new Dictionary<DBObject, Dictionary<PropertyInfo, object>>();
        private bool ended;

        internal Transaction(Database database)
        {
            this.database = database;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            if (id.IsNull)
            {
                throw new AcRx.Exception(AcRx.ErrorStatus.NullObjectId);
            }
            DBObject obj = id.GetObject(mode);
            if (mode == OpenMode.ForWrite && !saved.ContainsKey(obj))
            {
                saved[obj] = DwgFile.SettableProperties(obj.GetType()).ToDictionary(p => p, p => p.GetValue(obj));
            }
            return obj;
        }

        /// <summary>
        /// Only marks the transaction as ended in this stub: edits were made directly on the live
        /// objects, so there is nothing to write; in AutoCAD, Commit saves the changes and closes
        /// the objects the transaction opened.
        /// </summary>
        public void Commit()
        {
            ended = true;
        }

        // puts back what the objects opened for write held
        public void Abort()
        {
            if (ended)
            {
                return;
            }
            ended = true;
            foreach (KeyValuePair<DBObject, Dictionary<PropertyInfo, object>> entry in saved)
            {
                foreach (KeyValuePair<PropertyInfo, object> value in entry.Value)
                {
                    value.Key.SetValue(entry.Key, value.Value);
                }
            }
        }

        public void Dispose()
        {
            Abort();
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class OpenCloseTransaction : Transaction
    {
        internal OpenCloseTransaction(Database database) : base(database)
        {
        }
    }
}
