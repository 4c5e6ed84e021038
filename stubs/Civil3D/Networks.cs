// Stand-in for the host's pipe networks (Autodesk.Civil.DatabaseServices): networks, pipes, structures, parts lists, families and
// sizes, pay items, catchments, computed from the data they hold; and the styles and parts lists inserting a drawing brings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil.Settings;

namespace Autodesk.Civil.Land.Extension
{
    // the menus name this namespace only
    internal static class NetworkMenusNamespaceHolder
    {
    }
}

namespace Autodesk.Civil.DatabaseServices.Stormsewers
{
    // Networks.cs names this namespace only
    internal static class NetworksNamespaceHolder
    {
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    // what a part is, as its part family says
    public enum PartType
    {
        Undefined = 0,
        PipeNetwork = 1,
        Circular = 2,
        Tap = 3
    }

    // the parts of a parts list: pipes, structures, or the whole network
    public enum DomainType
    {
        Network = 0,
        Pipe = 1,
        Structure = 2
    }

    public enum BoundingShapeType
    {
        Cylinder = 0,
        Box = 1
    }

    public enum StructureControlSumpType
    {
        Elevation = 0,
        Depth = 1
    }

    public enum PayItemFileFormat
    {
        Version3 = 3
    }

    public enum LandXMLLinearUnits
    {
        Foot = 0,
        USSurveyFoot = 1,
        Meter = 2
    }

    public partial class Network
    {
        public ObjectIdCollection GetPipeIds() => PartIds<Pipe>();

        public ObjectIdCollection GetStructureIds() => PartIds<Structure>();

        private ObjectIdCollection PartIds<T>() where T : Part
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<T>().Where(p => p.NetworkId == ObjectId).Select(p => p.ObjectId));
            return ids;
        }
    }

    public partial class PartDataField
    {
        public string Name { get; set; }
        public int Index { get; set; }
    }

    public partial class PartDataRecord : IDisposable
    {
        public PartDataField[] GetAllDataFields() => Fields.ToArray();

        public void Dispose()
        {
        }

        // a copy holding copies of the fields
        internal PartDataRecord Copy() => new PartDataRecord
        {
            Fields = Fields.Select(f => new PartDataField { Name = f.Name, Index = f.Index, Context = f.Context, Value = f.Value, Units = f.Units }).ToList()
        };
    }

    // the size parameters of a part family (as its catalog gives them) to be filled in for a new size
    public partial class SizeFilterField
    {
        public string Name { get; set; }
        public PartContextType Context { get; set; }
        public int Index { get; set; }
        public object Value { get; set; }
        public string Units { get; set; }
        public bool IsReadOnly { get; set; }
    }

    public partial class SizeFilterRecord : IDisposable
    {
        private readonly List<SizeFilterField> fields;

        // the parameters of the family's sizes in the catalog: those of a size of a family of the same GUID in the drawing
        public SizeFilterRecord(PartFamily family)
        {
            PartSize size = family.Database.Objects.OfType<PartFamily>().Where(f => f.GUID == family.GUID)
                .SelectMany(f => f.Sizes).FirstOrDefault();
            fields = size == null ? new List<SizeFilterField>()
                : size.SizeDataRecord.Fields.Select(f => new SizeFilterField { Name = f.Name, Context = f.Context, Index = f.Index, Value = f.Value, Units = f.Units }).ToList();
        }

        public int ParamCount => fields.Count;

        public SizeFilterField this[int index] => fields[index];

        public SizeFilterField GetParamByContextAndIndex(PartContextType context, int index) =>
            fields.FirstOrDefault(f => f.Context == context && f.Index == index) ?? throw new ArgumentException("No parameter " + context + " " + index);

        internal PartDataRecord ToDataRecord() => new PartDataRecord
        {
            Fields = fields.Select(f => new PartDataField { Name = f.Name, Context = f.Context, Index = f.Index, Value = f.Value, Units = f.Units }).ToList()
        };

        public void Dispose()
        {
        }
    }

    public abstract partial class Part
    {
        public ObjectId NetworkId { get; set; }
        public ObjectId PartFamilyId { get; set; }
        public string PartSizeName { get; set; }
        public PartType PartType { get; set; }
        public ObjectId StyleId { get; set; }

        // a part of a network referenced from another drawing (a data shortcut, IsReferenceObject) is not changed here

        // the style of the part's kind of that name
        [XmlIgnore]
        public string StyleName
        {
            get { return StyleId.IsValid ? ((StyleBase)StyleId.GetObject(OpenMode.ForRead)).Name : ""; }
            set
            {
                StylesRoot styles = new CivilDocument(Database).Styles;
                StyleId = this is Pipe ? styles.PipeStyles[value] : styles.StructureStyles[value];
            }
        }

        // takes the family's kind and the size's data; a family of the other domain does not fit the part
        public void SwapPartFamilyAndSize(ObjectId partFamilyId, ObjectId partSizeId)
        {
            PartFamily family = (PartFamily)partFamilyId.GetObject(OpenMode.ForRead);
            PartSize size = (PartSize)partSizeId.GetObject(OpenMode.ForRead);
            if (IsReferenceObject || family.Domain != (this is Pipe ? DomainType.Pipe : DomainType.Structure) || size.OwnerId != partFamilyId)
            {
                throw new ArgumentException(Name + " cannot take part " + family.Name + " " + size.Name);
            }
            PartFamilyId = partFamilyId;
            PartSizeName = size.Name;
            PartType = family.PartType;
            PartData = size.SizeDataRecord;
        }

        // a dimension of the part data in drawing units (feet from inches; meters from millimeters), 0 when the data has none
        internal double Dimension(PartContextType context)
        {
            PartDataField field = PartData.GetDataFieldBy(context);
            if (field == null)
            {
                return 0;
            }
            double value = Convert.ToDouble(field.Value, CultureInfo.InvariantCulture);
            return field.Units == "inch" ? value / 12 : field.Units == "mm" ? value / 1000 : value;
        }

        // the section views of the stand-in show no parts
        public ObjectIdCollection GetSectionViewsDisplayingMe() => new ObjectIdCollection();
    }

    public partial class Pipe
    {
        public double InnerHeight => Dimension(PartContextType.PipeInnerDiameter);

        // the outer diameter, or the inner one and two walls
        public double OuterHeight => PartData.GetDataFieldBy(PartContextType.PipeOuterDiameter) != null
            ? Dimension(PartContextType.PipeOuterDiameter) : InnerHeight + 2 * Dimension(PartContextType.PipeWallThickness);

        // a cylinder along the centerline
        public Solid3d Solid3dBody => new Solid3d(StartPoint, EndPoint - StartPoint, OuterHeight / 2);

        // the invert and bottom of the end at the structure
        internal double InvertAt(ObjectId structureId) => EndAt(structureId).Z - InnerHeight / 2;

        internal double BottomAt(ObjectId structureId) => EndAt(structureId).Z - OuterHeight / 2;

        private Point3d EndAt(ObjectId structureId) => StartStructureId == structureId ? StartPoint : EndPoint;
    }

    public partial class Structure
    {
        public double RimElevation { get; set; }
        public double SumpElevation { get; set; }
        public StructureControlSumpType ControlSumpBy { get; set; }
        public BoundingShapeType BoundingShape { get; set; }
        public string Cover { get; set; }

        public double Northing => Position.Y;
        public double Easting => Position.X;

        public double InnerDiameterOrWidth => Dimension(PartContextType.StructInnerDiameter);
        public double WallThickness => Dimension(PartContextType.StructWallThickness);
        public double FloorThickness => Dimension(PartContextType.StructFloorThickness);

        private List<Pipe> ConnectedPipes => Database.Objects.OfType<Pipe>().Where(p => p.StartStructureId == ObjectId || p.EndStructureId == ObjectId).ToList();

        public int ConnectedPipesCount => ConnectedPipes.Count;

        public ObjectId get_ConnectedPipe(int index) => ConnectedPipes[index].ObjectId;

        // from the rim down to the bottom of the lowest connected pipe
        public double PipeLowestBottomDepth
        {
            get
            {
                if (ConnectedPipes.Count == 0)
                {
                    throw new InvalidOperationException("Structure " + Name + " has no connected pipe.");
                }
                return RimElevation - ConnectedPipes.Min(p => p.BottomAt(ObjectId));
            }
        }

        // the sump below the lowest invert of the connected pipes
        [XmlIgnore]
        public double SumpDepth
        {
            get { return LowestInvert - SumpElevation; }
            set { SumpElevation = LowestInvert - value; }
        }

        private double LowestInvert => ConnectedPipes.Count == 0 ? SumpElevation : ConnectedPipes.Min(p => p.InvertAt(ObjectId));

        // the outer body: floor under the sump up to the rim
        public Solid3d Solid3dBody
        {
            get
            {
                double bottom = SumpElevation - FloorThickness;
                return new Solid3d(new Point3d(Position.X, Position.Y, bottom), new Vector3d(0, 0, RimElevation - bottom), InnerDiameterOrWidth / 2 + WallThickness);
            }
        }

        public ObjectIdCollection GetProfileViewsDisplayingMe()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(ProfileViewParts.Select(p => p.ProfileViewId).Distinct());
            return ids;
        }
    }

    public partial class Catchment
    {
        public ObjectId ReferencePipeNetworkId { get; set; }
        public string ReferencePipeNetworkStructureName { get; set; }
        public double Area2d { get; set; }
        public double TimeOfConcentration { get; set; }
    }

    // the drawing's pay item files (held with its settings)
    public static partial class QTOUtility
    {
        private static SettingsDrawing Settings => new CivilDocument(AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database).Settings.DrawingSettings;

        public static string PayItemFilePath => Settings.PayItemFilePath ?? "";

        public static void OpenPayItemFile(PayItemFileFormat format, string payItemFileName, string categorizationFileName)
        {
            if (!File.Exists(payItemFileName))
            {
                throw new FileNotFoundException("No pay item file", payItemFileName);
            }
            Settings.PayItemFilePath = Path.GetFullPath(payItemFileName);
            Settings.PayItemCategoryFilePath = categorizationFileName;
        }
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    // a parts list: the part families it offers (owned by it)
    public partial class PartsList : StyleBase
    {
        private IEnumerable<PartFamily> Families => Database.OwnedBy(ObjectId).OfType<PartFamily>();

        public ObjectId this[string familyName] =>
            Families.FirstOrDefault(f => f.Name == familyName)?.ObjectId ?? throw new ArgumentException("No part family " + familyName + " in " + Name);

        public ObjectIdCollection GetPartFamilyIdsByDomain(DomainType domain)
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Families.Where(f => domain == DomainType.Network || f.Domain == domain).Select(f => f.ObjectId));
            return ids;
        }

        // the catalog's family of that GUID (a family of the drawing holding it), without sizes
        public void AddPartFamilyByGuid(DomainType domain, string guid)
        {
            PartFamily known = Database.Objects.OfType<PartFamily>().FirstOrDefault(f => f.GUID == guid && f.Domain == domain)
                ?? throw new ArgumentException("No part family " + guid + " in the catalog");
            if (!Families.Any(f => f.GUID == guid))
            {
                Database.Add(new PartFamily { Name = known.Name, GUID = guid, Domain = domain, PartType = known.PartType }, ObjectId);
            }
        }
    }

    // a part family: its sizes (owned by it) in order
    public partial class PartFamily : StyleBase
    {
        public string GUID { get; set; }
        public DomainType Domain { get; set; }
        public PartType PartType { get; set; }

        internal List<PartSize> Sizes => Database.OwnedBy(ObjectId).OfType<PartSize>().ToList();

        public int PartSizeCount => Sizes.Count;

        public ObjectId this[int index] => Sizes[index].ObjectId;

        public ObjectId this[string sizeName] =>
            Sizes.FirstOrDefault(s => s.Name == sizeName)?.ObjectId ?? throw new ArgumentException("No part size " + sizeName + " in " + Name);

        // a size of those parameters, unless the family has one already
        public void AddPartSize(SizeFilterRecord record)
        {
            PartDataRecord data = record.ToDataRecord();
            string values = string.Join(" ", data.Fields.Select(f => Convert.ToString(f.Value, CultureInfo.InvariantCulture)));
            if (!Sizes.Any(s => string.Join(" ", s.SizeDataRecord.Fields.Select(f => Convert.ToString(f.Value, CultureInfo.InvariantCulture))) == values))
            {
                Database.Add(new PartSize { Name = Name + " " + values, SizeDataRecord = data }, ObjectId);
            }
        }

        public void RemovePartSize(ObjectId partSizeId)
        {
            partSizeId.GetObject(OpenMode.ForWrite).Erase();
        }
    }

    public partial class PartSize : StyleBase
    {
        private PartDataRecord sizeDataRecord = new PartDataRecord();

        // the size's data (a copy each way)
        public PartDataRecord SizeDataRecord
        {
            get { return sizeDataRecord.Copy(); }
            set { sizeDataRecord = value.Copy(); }
        }

        public ObjectId PartStyleId { get; set; }
        public ObjectId RulesStyleId { get; set; }
        public ObjectId MaterialStyleId { get; set; }
        public List<string> PayItems { get; set; } = new List<string>();
    }

    public sealed partial class PartsListCollection : StyleCollectionBase<PartsList>
    {
        internal PartsListCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class StylesRoot
    {
        public PartsListCollection PartsListSet => new PartsListCollection(database);
    }
}

namespace Autodesk.Civil.Settings
{
    using Autodesk.Civil.DatabaseServices;

    public partial class SettingsDrawing
    {
        public string PayItemFilePath { get; set; }
        public string PayItemCategoryFilePath { get; set; }
        public SettingsLandXML LandXMLSettings { get; set; } = new SettingsLandXML();
    }

    public partial class SettingsRoot
    {
        public SettingsLandXML LandXMLSettings => DrawingSettings.LandXMLSettings;
    }

    public partial class SettingsLandXML
    {
        public SettingsLandXMLExport Export { get; set; } = new SettingsLandXMLExport();
    }

    public partial class SettingsLandXMLExport
    {
        public SettingsLandXMLExportData Data { get; set; } = new SettingsLandXMLExportData();
    }

    public partial class SettingsLandXMLExportData
    {
        public LandXMLLinearUnits ImperialUnits { get; set; } = LandXMLLinearUnits.USSurveyFoot;
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    public sealed partial class RXClass
    {
        // the host's class name (AcDb or AeccDb and the type's name, but for those named otherwise)
        public string Name => Type == typeof(Civil.DatabaseServices.Catchment) ? "AeccDbCatchmentArea"
            : (Type.Namespace.StartsWith("Autodesk.Civil", StringComparison.Ordinal) ? "AeccDb" : "AcDb") + Type.Name;
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public sealed partial class CivilDocument
    {
        public ObjectIdCollection GetPipeNetworkIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<DatabaseServices.Network>().Select(n => n.ObjectId));
            return ids;
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Transaction
    {
        // objects are not erased in place nor layers locked here: opening is the same
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer) => GetObject(id, mode);
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    using Autodesk.Civil.DatabaseServices;

    public sealed partial class Editor
    {
        // the object snap's point near the input: the closest point of the nearest curve or pipe of model space (none: the input)
        public Point3d Snap(string snapMode, Point3d input)
        {
            if (!snapMode.TrimStart('_').Equals("near", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Object snap mode not known: " + snapMode);
            }
            IEnumerable<Point3d> candidates = document.Database.Objects.OfType<Curve>().Select(c => c.GetClosestPointTo(input, false))
                .Concat(document.Database.Objects.OfType<Pipe>().Select(p => new Line(p.StartPoint, p.EndPoint).GetClosestPointTo(input, false)));
            return candidates.DefaultIfEmpty(input).OrderBy(p => p.DistanceTo(input)).First();
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public sealed partial class Database
    {
        // what inserting the other drawing brings along: its Civil styles and parts lists (with what they own) that this drawing
        // lacks by kind and name; the ids the copies hold name the copies, or the styles this drawing kept
        internal void InsertStyles(Database source)
        {
            ObjectIdCollection styles = new ObjectIdCollection(source.Objects.OfType<StyleBase>().Where(s => s.OwnerId.IsNull).Select(s => s.ObjectId).ToArray());
            WblockCloneObjects(styles, ObjectId.Null, new IdMapping(), DuplicateRecordCloning.Ignore, false);
        }
    }
}
