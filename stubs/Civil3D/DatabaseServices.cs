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

    public struct Handle
    {
        public Handle(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId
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

    public class ObjectIdCollection : List<ObjectId>
    {
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
    }

    public abstract class DBObject : Drawable, IDisposable
    {
        public ObjectId ObjectId { get; internal set; }
        public ObjectId Id => ObjectId;
        public ObjectId OwnerId { get; internal set; }
        public Database Database => ObjectId.Database;
        public Handle Handle => ObjectId.Handle;

        public void Dispose()
        {
        }
    }

    public abstract class Entity : DBObject
    {
        public string Layer { get; set; } = "0";

        public virtual Extents3d? Bounds => null;
    }

    public class Line : Entity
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

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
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

        public IEnumerator<ObjectId> GetEnumerator() => Records().Select(r => r.ObjectId).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockTable : SymbolTable
    {
    }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";

        public IEnumerator<ObjectId> GetEnumerator() => Database.OwnedBy(ObjectId).Select(o => o.ObjectId).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class LayerTable : SymbolTable
    {
    }

    public class LayerTableRecord : SymbolTableRecord
    {
    }

    public sealed class Database : IDisposable
    {
        private readonly SortedDictionary<long, DBObject> objects = new SortedDictionary<long, DBObject>();

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            if (buildDefaultDrawing)
            {
                AddDefaults();
            }
        }

        public string Filename { get; private set; } = "";
        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId => objects.Values.OfType<BlockTable>().First().ObjectId;
        public ObjectId LayerTableId => objects.Values.OfType<LayerTable>().First().ObjectId;

        internal ObjectId ModelSpaceId => OwnedBy(BlockTableId).OfType<BlockTableRecord>().First(r => r.Name == BlockTableRecord.ModelSpace).ObjectId;

        public void ReadDwgFile(string fileName, FileShare mode, bool allowCPConversion, string password)
        {
            objects.Clear();
            DwgFile.Read(this, fileName);
            AddDefaults();
            Filename = Path.GetFullPath(fileName);
        }

        public void SaveAs(string fileName, DwgVersion version)
        {
            DwgFile.Write(this, fileName);
            Filename = Path.GetFullPath(fileName);
        }

        public void Dispose()
        {
        }

        internal IEnumerable<DBObject> Objects => objects.Values;

        internal DBObject Find(long handle) => objects.TryGetValue(handle, out DBObject obj) ? obj : null;

        internal IEnumerable<DBObject> OwnedBy(ObjectId owner) => objects.Values.Where(o => o.OwnerId == owner);

        // puts an object in the drawing under the given handle (0: the next free one)
        internal ObjectId Add(DBObject obj, ObjectId owner, long handle = 0)
        {
            if (handle == 0)
            {
                handle = objects.Count == 0 ? 1 : objects.Keys.Max() + 1;
            }
            obj.ObjectId = new ObjectId(this, handle);
            obj.OwnerId = owner;
            objects[handle] = obj;
            return obj.ObjectId;
        }

        internal ObjectId IdOf(long handle) => handle == 0 ? ObjectId.Null : new ObjectId(this, handle);

        // the symbol tables and model space every drawing has; entities read without an owner go to model space
        private void AddDefaults()
        {
            if (!objects.Values.OfType<BlockTable>().Any())
            {
                Add(new BlockTable(), ObjectId.Null);
            }
            if (!OwnedBy(BlockTableId).OfType<BlockTableRecord>().Any(r => r.Name == BlockTableRecord.ModelSpace))
            {
                Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace }, BlockTableId);
            }
            if (!objects.Values.OfType<LayerTable>().Any())
            {
                Add(new LayerTable(), ObjectId.Null);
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

    public sealed class TransactionManager
    {
        private readonly Database database;

        internal TransactionManager(Database database)
        {
            this.database = database;
        }

        public Transaction StartTransaction() => new Transaction(database);
    }

    public class Transaction : IDisposable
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
            DBObject obj = id.Database?.Find(id.Handle.Value);
            if (obj == null)
            {
                throw new AcRx.Exception(AcRx.ErrorStatus.UnknownHandle);
            }
            if (mode == OpenMode.ForWrite && !saved.ContainsKey(obj))
            {
                saved[obj] = DwgFile.SettableProperties(obj.GetType()).ToDictionary(p => p, p => p.GetValue(obj));
            }
            return obj;
        }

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
