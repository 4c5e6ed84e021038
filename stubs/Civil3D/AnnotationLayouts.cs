// Stand-in for the host's viewports and selections as the annotation jobs see them (Autodesk.AutoCAD.DatabaseServices,
// EditorInput): a viewport's annotation scale, crossing window selections; the matrix and vector operations they use.
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Viewport
    {
        // the scale its annotation is shown at
        public AnnotationScale AnnotationScale { get; set; }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed partial class Editor
    {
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
