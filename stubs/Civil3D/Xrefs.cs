// Stand-in for the host's external references (Autodesk.AutoCAD.DatabaseServices): xref blocks and their paths, the xref
// graph, block references, drawing units, raster image definitions and images, and PDF/DGN/DWF underlays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.AutoCAD.Geometry;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum UnitsValue
    {
        Undefined = 0,
        Inches = 1,
        Feet = 2,
        Miles = 3,
        Millimeters = 4,
        Centimeters = 5,
        Meters = 6,
        Kilometers = 7,
        UsSurveyFeet = 21
    }

    public enum ClipBoundaryType
    {
        Rectangle = 1,
        Poly = 2
    }

    public enum XrefStatus
    {
        NotAnXref = 0,
        Resolved = 1,
        FileNotFound = 3
    }

    public static partial class UnitsConverter
    {
        // the size of each unit in meters
        private static readonly Dictionary<UnitsValue, double> meters = new Dictionary<UnitsValue, double>
        {
            [UnitsValue.Inches] = 0.0254,
            [UnitsValue.Feet] = 0.3048,
            [UnitsValue.Miles] = 1609.344,
            [UnitsValue.Millimeters] = 0.001,
            [UnitsValue.Centimeters] = 0.01,
            [UnitsValue.Meters] = 1,
            [UnitsValue.Kilometers] = 1000,
            [UnitsValue.UsSurveyFeet] = 1200.0 / 3937
        };

        public static double GetConversionFactor(UnitsValue from, UnitsValue to) =>
            meters.TryGetValue(from, out double f) && meters.TryGetValue(to, out double t) ? f / t : 1;
    }

    // an insert of a block (or an xref) at a point
    public partial class BlockReference : Entity
    {
        private BlockReference()
        {
        }

        // takes the block's dynamic properties with their default values
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
            foreach (DynamicBlockReferenceProperty property in ((BlockTableRecord)blockTableRecord.GetObject(OpenMode.ForRead)).DynamicProperties)
            {
                DynamicBlockReferencePropertyCollection.Add(new DynamicBlockReferenceProperty { PropertyName = property.PropertyName, Value = property.Value });
            }
        }

        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
    }

    // an xref is a block record with the path of its drawing; a relative path is taken from the host drawing's folder
    public partial class BlockTableRecord
    {
        public string PathName { get; set; } = "";
        public bool IsFromExternalReference { get; set; }
        public bool IsFromOverlayReference { get; set; }
        public UnitsValue Units { get; set; }

        [XmlIgnore]
        public XrefStatus XrefStatus => !IsFromExternalReference ? XrefStatus.NotAnXref : File.Exists(Database.ResolvePath(PathName)) ? XrefStatus.Resolved : XrefStatus.FileNotFound;

        /// <summary>
        /// This stub does nothing here, while AutoCAD switches an object opened for write back to
        /// read-only.
        /// </summary>
        public void DowngradeOpen()
        {
        }

        /// <summary>
        /// This stub ignores both arguments and returns only the references found directly among
        /// the database's objects, while AutoCAD also returns nested references when directOnly is
        /// false.
        /// </summary>
        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity) =>
            new ObjectIdCollection(Database.Objects.OfType<BlockReference>().Where(r => r.BlockTableRecord == ObjectId).Select(r => r.ObjectId).ToArray());
    }

    public sealed partial class Database
    {
        public UnitsValue Insunits { get; set; }

        // a path as the host finds it: a relative one from this drawing's folder
        internal string ResolvePath(string path)
        {
            string normal = path.Replace('\\', Path.DirectorySeparatorChar);
            return Path.IsPathRooted(normal) || Filename.Length == 0 ? Path.GetFullPath(normal) : Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Filename), normal));
        }

        public ObjectId OverlayXref(string fileName, string blockName)
        {
            BlockTable blocks = (BlockTable)Find(BlockTableId.Handle.Value);
            using (Database xref = new Database(false, true))
            {
                xref.ReadDwgFile(ResolvePath(fileName), FileShare.Read, false, "");
                return blocks.Add(new BlockTableRecord { Name = blockName, PathName = fileName, IsFromExternalReference = true, IsFromOverlayReference = true, Units = xref.Insunits });
            }
        }

        // reads each xref's drawing again, saying on the command line what it found
        public void ReloadXrefs(ObjectIdCollection xrefIds)
        {
            foreach (BlockTableRecord xref in xrefIds.Select(id => (BlockTableRecord)Find(id.Handle.Value)))
            {
                if (xref == null || !xref.IsFromExternalReference)
                {
                    throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput);
                }
                ApplicationServices.Application.DocumentManager.Output.WriteLine("Reload Xref \"" + xref.Name + "\": " + xref.PathName);
                ApplicationServices.Application.DocumentManager.Output.WriteLine(xref.XrefStatus == XrefStatus.Resolved ? "\"" + xref.Name + "\" loaded." : "\"" + xref.Name + "\" not found.");
            }
        }

        // the xref block record and its inserts go
        public void DetachXref(ObjectId xrefId)
        {
            BlockTableRecord xref = (BlockTableRecord)Find(xrefId.Handle.Value);
            foreach (ObjectId reference in xref.GetBlockReferenceIds(true, false))
            {
                Find(reference.Handle.Value).Erase();
            }
            xref.Erase();
        }

        // the host drawing (node 0) and the xrefs it holds
        public XrefGraph GetHostDwgXrefGraph(bool includeGhosts) => new XrefGraph(this);
    }

    public partial class XrefGraph
    {
        private readonly List<XrefGraphNode> nodes;

        internal XrefGraph(Database host)
        {
            nodes = new[] { new XrefGraphNode(Path.GetFileNameWithoutExtension(host.Filename), ObjectId.Null, host) }
                .Concat(host.Objects.OfType<BlockTableRecord>().Where(b => b.IsFromExternalReference).Select(b => new XrefGraphNode(b.Name, b.ObjectId, null))).ToList();
        }

        public int NumNodes => nodes.Count;

        public XrefGraphNode GetXrefNode(int index) => nodes[index];

        public XrefGraphNode GetXrefNode(string name) => nodes.FirstOrDefault(n => string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public partial class XrefGraphNode
    {
        private Database database;

        internal XrefGraphNode(string name, ObjectId blockTableRecordId, Database database)
        {
            Name = name;
            BlockTableRecordId = blockTableRecordId;
            this.database = database;
        }

        public string Name { get; }
        public ObjectId BlockTableRecordId { get; }

        public XrefStatus XrefStatus => BlockTableRecordId.IsNull ? XrefStatus.NotAnXref : ((BlockTableRecord)BlockTableRecordId.GetObject(OpenMode.ForRead)).XrefStatus;

        // the xref's drawing, read when it is found
        public Database Database
        {
            get
            {
                if (database == null && XrefStatus == XrefStatus.Resolved)
                {
                    BlockTableRecord xref = (BlockTableRecord)BlockTableRecordId.GetObject(OpenMode.ForRead);
                    database = new Database(false, true);
                    database.ReadDwgFile(xref.Database.ResolvePath(xref.PathName), FileShare.Read, false, "");
                }
                return database;
            }
        }
    }

    // an image file the drawing refers to, held in the image dictionary under its name
    public partial class RasterImageDef : DBObject
    {
        public string SourceFileName { get; set; } = "";

        [XmlIgnore]
        public bool IsLoaded { get; private set; }

        // the file is found from the drawing's folder
        public void Load()
        {
            IsLoaded = File.Exists((Database ?? ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database).ResolvePath(SourceFileName));
        }

        public static ObjectId GetImageDictionary(Database database)
        {
            DBDictionary named = (DBDictionary)database.Find(database.NamedObjectsDictionaryId.Handle.Value);
            return named.Contains("ACAD_IMAGE_DICT") ? named.GetAt("ACAD_IMAGE_DICT") : ObjectId.Null;
        }

        public static ObjectId CreateImageDictionary(Database database) => database.DictionaryId("ACAD_IMAGE_DICT");
    }

    // an image placed in the drawing: its corner and the vectors of its bottom and left sides
    public partial class RasterImage : Entity
    {
        public ObjectId ImageDefId { get; set; }
        public CoordinateSystem3d Orientation { get; set; }
        public double Rotation { get; set; }
        public bool Visible { get; set; } = true;
        public sbyte Brightness { get; set; } = 50;
        public sbyte Contrast { get; set; } = 50;
        public bool IsClipped { get; set; }

        // the boundary it is clipped to, in the image's own coordinates (not kept in the drawing file)
        [XmlIgnore]
        public Point2dCollection ClipBoundary { get; private set; }

        /// <summary>
        /// This stub ignores the boundary type and keeps the points as given, while AutoCAD treats
        /// a Rectangle boundary's two points as opposite corners.
        /// </summary>
        public void SetClipBoundary(ClipBoundaryType type, Point2dCollection value)
        {
            ClipBoundary = value;
            IsClipped = true;
        }

        // the name it has in the image dictionary, and its file
        public string Name => DefinitionDictionary?.KeyOf(ImageDefId) ?? "";
        public string Path => ImageDefId.IsValid ? ((RasterImageDef)ImageDefId.GetObject(OpenMode.ForRead)).SourceFileName : "";

        private DBDictionary DefinitionDictionary => ImageDefId.IsValid ? Database.Find(ImageDefId.GetObject(OpenMode.ForRead).OwnerId.Handle.Value) as DBDictionary : null;

        public override Extents3d? Bounds
        {
            get
            {
                Point3d[] corners = { Orientation.Origin, Orientation.Origin + Orientation.Xaxis, Orientation.Origin + Orientation.Yaxis, Orientation.Origin + Orientation.Xaxis + Orientation.Yaxis };
                return new Extents3d(new Point3d(corners.Min(c => c.X), corners.Min(c => c.Y), 0), new Point3d(corners.Max(c => c.X), corners.Max(c => c.Y), 0));
            }
        }

        /// <summary>
        /// This stub does nothing, while AutoCAD turns on the reactors that keep images linked to
        /// their definitions.
        /// </summary>
        public static void EnableReactors(bool enable)
        {
        }

        public void AssociateRasterDef(RasterImageDef imageDef)
        {
            ImageDefId = imageDef.ObjectId;
        }
    }

    // PDF, DGN and DWF underlays: definitions in their dictionaries, references placing them
    public abstract partial class UnderlayDefinition : DBObject
    {
        public string SourceFileName { get; set; } = "";

        public static string GetDictionaryKey(Type underlayDefinitionType) =>
            "ACAD_" + underlayDefinitionType.Name.Replace("Definition", "").ToUpperInvariant() + "DEFINITIONS";
    }

    public partial class PdfDefinition : UnderlayDefinition
    {
    }

    public partial class DgnDefinition : UnderlayDefinition
    {
    }

    public partial class DwfDefinition : UnderlayDefinition
    {
    }

    public abstract partial class UnderlayReference : Entity
    {
        public ObjectId DefinitionId { get; set; }
    }

    public partial class PdfReference : UnderlayReference
    {
    }

    public partial class DgnReference : UnderlayReference
    {
    }

    public partial class DwfReference : UnderlayReference
    {
    }

    public sealed partial class Database
    {
        public ObjectId NamedObjectsDictionaryId => objects.Values.OfType<DBDictionary>().FirstOrDefault(d => d.OwnerId.IsNull)?.ObjectId ?? Add(new DBDictionary(), ObjectId.Null);
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial class Point2dCollection : List<Point2d>
    {
    }
}
