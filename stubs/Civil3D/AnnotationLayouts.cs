// Stand-in for the host's layouts as the annotation jobs see them (Autodesk.AutoCAD.DatabaseServices, EditorInput): layouts
// and the layout manager (CTAB), paper space viewports with their view and annotation scale, sort handles of the draw order,
// the editor's switch between paper space and a viewport, crossing window selections; the matrix and vector operations they use.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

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
            return ((DBDictionary)database.LayoutDictionaryId.GetObject(OpenMode.ForRead)).GetAt(name);
        }
    }

    // a window of paper space on the drawing: its place and size on the sheet, and the view it shows
    // (ViewHeight drawing units over its Height, around ViewCenter, turned by TwistAngle), at its annotation scale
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
        public AnnotationScale AnnotationScale { get; set; }

        // its CVPORT number: its place among its layout's viewports
        [XmlIgnore]
        public short Number => (short)(Database.OwnedBy(OwnerId).OfType<Viewport>().ToList().IndexOf(this) + 1);

        public override Extents3d? Bounds => new Extents3d(
            new Point3d(CenterPoint.X - Width / 2, CenterPoint.Y - Height / 2, 0), new Point3d(CenterPoint.X + Width / 2, CenterPoint.Y + Height / 2, 0));
    }

    public partial class DrawOrderTable
    {
        // the handle at the entity's place in the draw order, among the handles of the block's entities sorted
        public Handle GetSortHandle(ObjectId id)
        {
            List<ObjectId> drawn = GetFullDrawOrder(0).ToList();
            List<long> handles = drawn.Select(d => d.Handle.Value).OrderBy(h => h).ToList();
            int place = drawn.IndexOf(id);
            return place < 0 ? id.Handle : new Handle(handles[place]);
        }
    }

    public partial class BlockTableRecord
    {
        public const string PaperSpace = "*Paper_Space";
    }

    public sealed partial class Database
    {
        public ObjectId LayoutDictionaryId => DictionaryId("ACAD_LAYOUT");
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed partial class Editor
    {
        // CVPORT 1 is paper space; a viewport's number, the model space seen through it
        public void SwitchToPaperSpace()
        {
            Application.SetSystemVariable("CVPORT", (short)1);
        }

        public void SwitchToModelSpace()
        {
            if (System.Convert.ToInt16(Application.GetSystemVariable("CVPORT")) == 1)
            {
                Application.SetSystemVariable("CVPORT", (short)2);
            }
        }

        // the model space entities passing the filter that lie in the window or cross it
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter) =>
            Selected(Selectable(filter).Where(e => e.Bounds is Extents3d box
                && box.MinPoint.X <= System.Math.Max(pt1.X, pt2.X) && box.MaxPoint.X >= System.Math.Min(pt1.X, pt2.X)
                && box.MinPoint.Y <= System.Math.Max(pt1.Y, pt2.Y) && box.MaxPoint.Y >= System.Math.Min(pt1.Y, pt2.Y)).Select(e => e.ObjectId));
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Matrix3d
    {
        public Matrix3d PreMultiplyBy(Matrix3d leftSide) => leftSide * this;

        public static Matrix3d Scaling(double scaleAll, Point3d center) =>
            Displacement(center - Point3d.Origin) * Scaling(new Scale3d(scaleAll)) * Displacement(Point3d.Origin - center);
    }

    public partial struct Vector3d
    {
        // the vector of those coordinates in the plane's axes
        public Vector3d(Plane plane, Vector2d vector) : this(0, 0, 0)
        {
            CoordinateSystem3d axes = Matrix3d.PlaneToWorld(plane.Normal).CoordinateSystem3d;
            Vector3d v = axes.Xaxis * vector.X + axes.Yaxis * vector.Y;
            X = v.X;
            Y = v.Y;
            Z = v.Z;
        }

        public Vector3d RotateBy(double angle, Vector3d axis) => Matrix3d.Rotation(angle, axis, Point3d.Origin).Apply(Point3d.Origin + this) - Point3d.Origin;
    }
}
