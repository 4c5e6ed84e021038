// Stand-in for the host's Civil object types the code names by type only (Autodesk.Civil.DatabaseServices): pipe
// networks, intersections, view frame groups.
namespace Autodesk.Civil.DatabaseServices
{
    public partial class Network : Entity
    {
    }

    public partial class Intersection : Entity
    {
    }

    public partial class ViewFrameGroup : Entity
    {
    }
}
