// Stand-in for the host's terrain properties of a TIN surface (Autodesk.Civil.DatabaseServices.TerrainSurfaceProperties):
// its plan (2D) and sloped (3D) areas, summed over its triangles.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class TerrainSurfaceProperties
    {
        public double SurfaceArea2D { get; internal set; }
        public double SurfaceArea3D { get; internal set; }
    }

    public partial class TinSurface
    {
        public TerrainSurfaceProperties GetTerrainProperties()
        {
            TerrainSurfaceProperties properties = new TerrainSurfaceProperties();
            foreach (Triangle triangle in Triangles())
            {
                Point3d a = triangle.Corners[0], b = triangle.Corners[1], c = triangle.Corners[2];
                properties.SurfaceArea2D += triangle.TwiceArea / 2;
                properties.SurfaceArea3D += (b - a).CrossProduct(c - a).Length / 2;
            }
            return properties;
        }
    }
}
