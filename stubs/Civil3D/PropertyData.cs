// Stand-in for the host's Autodesk.Aec.PropertyData (property sets): no member is used yet (this keeps the namespaces).
namespace Autodesk.Aec.PropertyData
{
    internal static class NamespaceHolder
    {
    }
}

namespace Autodesk.Aec.PropertyData.DatabaseServices
{
    internal static class NamespaceHolder
    {
    }
}
