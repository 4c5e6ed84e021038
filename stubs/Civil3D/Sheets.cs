// Stand-in for the host's sheets (Autodesk.AutoCAD.DatabaseServices): layouts and the layout manager, paper space
// viewports, the draw order of a block, and the editor's switch between paper space and a viewport.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    // a layout: its page setup, and the paper space block it shows
    public partial class Layout : PlotSettings
    {
        public Layout() : base(false)
        {
        }

        public string LayoutName { get; set; }
        public ObjectId BlockTableRecordId { get; set; }
        public int TabOrder { get; set; }

        // the layout's viewports in the order they were made; the first is the paper space viewport
        public ObjectIdCollection GetViewports() =>
            new ObjectIdCollection(Database.OwnedBy(BlockTableRecordId).OfType<Viewport>().Select(v => v.ObjectId).ToArray());

        public void AddToLayoutDictionary(Database towhichDb, ObjectId blockTableRecordId)
        {
            BlockTableRecordId = blockTableRecordId;
            DBDictionary layouts = (DBDictionary)towhichDb.Find(towhichDb.LayoutDictionaryId.Handle.Value);
            TabOrder = layouts.Count;
            layouts.SetAt(LayoutName, this);
        }
    }

    public sealed partial class LayoutManager
    {
        private LayoutManager()
        {
        }

        public static LayoutManager Current { get; } = new LayoutManager();

        public string CurrentLayout => (string)Application.GetSystemVariable("CTAB");

        public ObjectId GetLayoutId(string name)
        {
            Database database = Application.DocumentManager.MdiActiveDocument.Database;
            return ((DBDictionary)database.Find(database.LayoutDictionaryId.Handle.Value)).GetAt(name);
        }
    }

    // a window of paper space on the drawing: its place and size on the sheet, and the view it shows
    // (ViewHeight drawing units over its Height, around ViewTarget, turned by TwistAngle)
    public partial class Viewport : Entity
    {
        public Point3d CenterPoint { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Point2d ViewCenter { get; set; }
        public Point3d ViewTarget { get; set; }
        public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
        public double ViewHeight { get; set; } = 1;
        public double TwistAngle { get; set; }
        public bool Locked { get; set; }

        [XmlIgnore]
        public double CustomScale
        {
            get { return Height / ViewHeight; }
            set { ViewHeight = Height / value; }
        }

        // its CVPORT number: its place among its layout's viewports
        public short Number => (short)(Database.OwnedBy(OwnerId).OfType<Viewport>().ToList().IndexOf(this) + 1);

        public override Extents3d? Bounds => new Extents3d(
            new Point3d(CenterPoint.X - Width / 2, CenterPoint.Y - Height / 2, 0), new Point3d(CenterPoint.X + Width / 2, CenterPoint.Y + Height / 2, 0));

        // from the view's coordinates to the world
        public Matrix3d DCS2WCS() =>
            Matrix3d.Rotation(-TwistAngle, ViewDirection, ViewTarget) * Matrix3d.Displacement(ViewTarget - Point3d.Origin) * Matrix3d.PlaneToWorld(ViewDirection);

        // from paper space to the view's coordinates
        public Matrix3d PSDCS2DCS() =>
            (Matrix3d.Scaling(CustomScale, CenterPoint) * Matrix3d.Displacement(CenterPoint - new Point3d(ViewCenter.X, ViewCenter.Y, 0))).Inverse();
    }

    // the order a block's entities are drawn in: later on top. Each entity's sort handle is the handle at its place
    // in that order, among the handles of the block's entities sorted
    public partial class DrawOrderTable : DBObject
    {
        public ObjectId BlockId { get; set; }

        // the handles moved, in the order they are drawn (hexadecimal, spaces between)
        public string Order { get; set; } = "";

        private List<ObjectId> Drawn()
        {
            List<ObjectId> entities = Database.OwnedBy(BlockId).OfType<Entity>().Select(e => e.ObjectId).ToList();
            List<ObjectId> ordered = Order.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(h => Database.IdOf(long.Parse(h, NumberStyles.HexNumber))).Where(entities.Contains).ToList();
            return ordered.Concat(entities.Except(ordered)).ToList();
        }

        public Handle GetSortHandle(ObjectId id)
        {
            List<ObjectId> drawn = Drawn();
            List<long> handles = drawn.Select(d => d.Handle.Value).OrderBy(h => h).ToList();
            int place = drawn.IndexOf(id);
            return place < 0 ? id.Handle : new Handle(handles[place]);
        }

        public void MoveToBottom(ObjectIdCollection objectIds)
        {
            List<ObjectId> rest = Drawn().Except(objectIds).ToList();
            Keep(objectIds.Concat(rest));
        }

        public void MoveToTop(ObjectIdCollection objectIds)
        {
            Keep(Drawn().Except(objectIds).Concat(objectIds));
        }

        private void Keep(IEnumerable<ObjectId> drawn)
        {
            Order = string.Join(" ", drawn.Select(id => id.Handle.ToString()));
        }
    }

    public partial class BlockTableRecord
    {
        public const string PaperSpace = "*Paper_Space";

        // the block's draw order (made the first time it is asked for)
        public ObjectId DrawOrderTableId =>
            Database.Objects.OfType<DrawOrderTable>().FirstOrDefault(t => t.BlockId == ObjectId)?.ObjectId ?? Database.Add(new DrawOrderTable { BlockId = ObjectId }, ObjectId.Null);
    }

    public abstract partial class Entity
    {
        [XmlIgnore]
        public ObjectId BlockId => OwnerId;
    }

    public partial class DBDictionary
    {
        public int Count => Live.Count();
    }

    public sealed partial class Database
    {
        public ObjectId LayoutDictionaryId => DictionaryId("ACAD_LAYOUT");
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed partial class Document
    {
        // the layout shown (CTAB); the last paper layout comes back when TILEMODE goes to 0
        internal string CurrentLayout { get; set; } = "Model";
        internal string LastLayout { get; set; }

        // DWGTITLED: the drawing was read from its file or saved to it (a new one keeps its template's name)
        internal bool Titled => string.Equals(Database.Filename, System.IO.Path.GetFullPath(Name), StringComparison.Ordinal);
    }

    public static partial class Application
    {
        // the variables each document holds: its current layout, and whether it was read from or saved to its file
        private static object DocumentVariable(string name)
        {
            Document document = DocumentManager.MdiActiveDocument;
            switch (name)
            {
                case "CTAB":
                    return document.CurrentLayout;
                case "TILEMODE":
                    return (short)(document.CurrentLayout == "Model" ? 1 : 0);
                case "DWGTITLED":
                    return (short)(document.Titled ? 1 : 0);
                default:
                    return System.IO.Path.GetFileName(document.Name);
            }
        }

        private static bool SetDocumentVariable(string name, object value)
        {
            Document document = DocumentManager.MdiActiveDocument;
            switch (name.ToUpperInvariant())
            {
                case "CTAB":
                    Database database = document.Database;
                    ((DBDictionary)database.Find(database.LayoutDictionaryId.Handle.Value)).GetAt((string)value);
                    document.CurrentLayout = (string)value;
                    document.LastLayout = (string)value == "Model" ? document.LastLayout : (string)value;
                    return true;
                case "TILEMODE":
                    // Any value but 1 goes to paper space here; the host rejects a TILEMODE other
                    // than 0 or 1.
                    document.CurrentLayout = Convert.ToInt16(value) == 1 ? "Model" : document.LastLayout ?? FirstLayout(document.Database);
                    return true;
                default:
                    return false;
            }
        }

        private static string FirstLayout(Database database) =>
            ((DBDictionary)database.Find(database.LayoutDictionaryId.Handle.Value)).Select(e => (Layout)e.Value.GetObject(OpenMode.ForRead))
                .Where(l => l.LayoutName != "Model").OrderBy(l => l.TabOrder).First().LayoutName;
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point2d
    {
        public static Point2d Origin => new Point2d(0, 0);

        public double GetDistanceTo(Point2d point) => Math.Sqrt((point.X - X) * (point.X - X) + (point.Y - Y) * (point.Y - Y));
    }

    public partial struct Matrix3d
    {
        public static Matrix3d Scaling(double scaleAll, Point3d center) =>
            Displacement(center - Point3d.Origin) * new Matrix3d(new double[] { scaleAll, 0, 0, 0, 0, scaleAll, 0, 0, 0, 0, scaleAll, 0, 0, 0, 0, 1 }) * Displacement(Point3d.Origin - center);
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public partial class SelectionSet
    {
        public static SelectionSet FromObjectIds(ObjectId[] ids) => new SelectionSet(ids);
    }

    public sealed partial class Editor
    {
        public void SetImpliedSelection(SelectionSet selectionSet)
        {
            SetImpliedSelection(selectionSet.GetObjectIds());
        }

        // paper space of the layout, or its first floating viewport
        public void SwitchToPaperSpace()
        {
            Application.SetSystemVariable("CVPORT", (short)1);
        }

        public void SwitchToModelSpace()
        {
            Application.SetSystemVariable("CVPORT", (short)2);
        }
    }
}
