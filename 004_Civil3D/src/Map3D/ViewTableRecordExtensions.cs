/*
 * Builds the DCS-to-WCS matrix: plane-to-world on the view direction first, then a shift to the
 * target, then a turn by minus the twist about that direction. WCS2DCS is its inverse.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace DalnoLio.Map3D
{
    // the transforms between the world (WCS) and a view's display coordinates (DCS)
    internal static class ViewTableRecordExtensions
    {
        internal static Matrix3d DCS2WCS(this ViewTableRecord view)
        {
            return Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) *
                Matrix3d.Displacement(view.Target - Point3d.Origin) *
                Matrix3d.PlaneToWorld(view.ViewDirection);
        }

        internal static Matrix3d WCS2DCS(this ViewTableRecord view)
        {
            return view.DCS2WCS().Inverse();
        }
    }
}
