// Stand-in for the host's Autodesk.AutoCAD.BoundaryRepresentation (solid topology): no member is used yet (this keeps the namespace).
namespace Autodesk.AutoCAD.BoundaryRepresentation
{
    internal static class NamespaceHolder
    {
    }
}
