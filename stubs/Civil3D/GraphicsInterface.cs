// Stand-in for the host's Autodesk.AutoCAD.GraphicsInterface: what a jig draws with (no screen here).
namespace Autodesk.AutoCAD.GraphicsInterface
{
    public abstract partial class Drawable
    {
    }

    public partial class WorldGeometry
    {
        public bool Draw(Drawable value) => value != null;
    }

    public partial class WorldDraw
    {
        public WorldGeometry Geometry { get; } = new WorldGeometry();
    }
}
