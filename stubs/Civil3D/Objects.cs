// Stand-in for the host's object handling (Autodesk.AutoCAD.DatabaseServices and Runtime.RXClass): erasing,
// opening by id or handle, object classes and their DXF names, highlighting.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Runtime;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject
    {
        public bool IsErased { get; private set; }

        public void Erase()
        {
            Erase(true);
        }

        // erasing takes the object (and what it owns: a block's entities) out of the drawing; unerasing puts it back under its handle
        public void Erase(bool erasing)
        {
            if (erasing && !IsErased)
            {
                Database.OwnedBy(ObjectId).ToList().ForEach(o => o.Erase());
                Database.Remove(this);
            }
            else if (!erasing && IsErased)
            {
                Database.Add(this, OwnerId, Handle.Value);
            }
            IsErased = erasing;
        }

        // objects are live: opening for write needs nothing more
        public void UpgradeOpen()
        {
        }
    }

    public abstract partial class Entity
    {
        // no screen here: a highlighted entity is only marked
        internal bool Highlighted { get; private set; }

        public void Highlight()
        {
            Highlighted = true;
        }

        public void Unhighlight()
        {
            Highlighted = false;
        }

        public void Draw()
        {
        }
    }

    public partial struct ObjectId
    {
        public DBObject GetObject(OpenMode mode) => Open();

        public RXClass ObjectClass => RXClass.Of(Open().GetType());

        private DBObject Open()
        {
            if (IsNull)
            {
                throw new AcRx.Exception(AcRx.ErrorStatus.NullObjectId);
            }
            return database?.Find(handle) ?? throw new AcRx.Exception(AcRx.ErrorStatus.UnknownHandle);
        }
    }

    public partial class ObjectIdCollection
    {
        public ObjectIdCollection()
        {
        }

        public ObjectIdCollection(ObjectId[] ids) : base(ids)
        {
        }
    }

    public partial class Transaction
    {
        // the object is already in the drawing (added by its table or block)
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
        }
    }

    public partial class OpenCloseTransaction
    {
        // opens objects of whichever drawing their ids belong to
        public OpenCloseTransaction() : base(null)
        {
        }
    }

    public sealed partial class Database
    {
        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            if (Find(objHandle.Value) == null && !createIfNotFound)
            {
                throw new AcRx.Exception(AcRx.ErrorStatus.UnknownHandle);
            }
            return IdOf(objHandle.Value);
        }

        internal void Remove(DBObject obj)
        {
            objects.Remove(obj.Handle.Value);
        }
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    // the class of a drawing object; its DXF name is the class name in capitals, words joined by '_'
    // and, for Civil objects, after "AECC_" (Alignment: AECC_ALIGNMENT, ProfileView: AECC_PROFILE_VIEW, Line: LINE),
    // but for the classes whose host names follow no such rule
    public sealed partial class RXClass
    {
        private static readonly System.Collections.Generic.Dictionary<string, string> hostNames = new System.Collections.Generic.Dictionary<string, string>
        {
            ["Polyline"] = "LWPOLYLINE",
            ["BlockReference"] = "INSERT",
            ["DBText"] = "TEXT",
            ["MLeader"] = "MULTILEADER",
            ["Polyline2d"] = "POLYLINE",
            ["Polyline3d"] = "POLYLINE",
            ["CorridorSection"] = "AECC_SECTION_CORRIDOR",
            ["MatchLine"] = "AECC_MATCHLINE",
            ["MaterialSection"] = "AECC_QUANTITY_TAKEOFF_MATERIAL_SECTION",
            ["SectionView"] = "AECC_GRAPH_SECTION_VIEW",
            ["SurveyFigure"] = "AECC_SVFIGURE",
            ["ViewFrame"] = "AECC_VIEWFRAME"
        };

        private RXClass(Type type)
        {
            Type = type;
            bool civil = type.Namespace != null && type.Namespace.StartsWith("Autodesk.Civil", StringComparison.Ordinal);
            DxfName = hostNames.TryGetValue(type.Name, out string hostName) ? hostName
                : civil ? "AECC_" + Regex.Replace(type.Name, "(?<=[a-z0-9])(?=[A-Z])", "_").ToUpperInvariant() : type.Name.ToUpperInvariant();
        }

        public string DxfName { get; }

        internal Type Type { get; }

        internal static RXClass Of(Type type) => new RXClass(type);

        public static RXClass GetClass(Type type) => new RXClass(type);
    }
}
