// Stand-in for the host's point lists (Autodesk.AutoCAD.Geometry.Point3dCollection) and a point prompt's AllowNone.
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public partial class Point3dCollection : List<Point3d>
    {
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public partial class PromptPointOptions
    {
        // whether Enter alone answers the prompt (PromptStatus.None)
        public bool AllowNone { get; set; }
    }
}
