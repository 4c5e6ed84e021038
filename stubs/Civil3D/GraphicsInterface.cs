// Stand-in for the host's Autodesk.AutoCAD.GraphicsInterface: what a jig draws with (no screen here).
namespace Autodesk.AutoCAD.GraphicsInterface
{
    public abstract class Drawable
    {
    }

    public class WorldGeometry
    {
        public bool Draw(Drawable value) => value != null;
    }

    public class WorldDraw
    {
        public WorldGeometry Geometry { get; } = new WorldGeometry();
    }
}
