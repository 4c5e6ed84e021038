// Stand-in for the host's drawing API the Map 3D jobs use (Autodesk.AutoCAD.*): closed polylines and their area, regions
// (a closed loop clipped by another), corner prompts, the point monitor and transient graphics, objects appended
// to a drawing, an image definition's found file, and the end of a command.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    // a closed polyline runs back to its first vertex
    public partial class Polyline
    {
        public bool Closed { get; set; }

        public override Extents3d? Bounds => Vertices.Count == 0 ? (Extents3d?)null
            : new Extents3d(new Point3d(Vertices.Min(v => v.Location.X), Vertices.Min(v => v.Location.Y), 0), new Point3d(Vertices.Max(v => v.Location.X), Vertices.Max(v => v.Location.Y), 0));

        // keeps the first vertices when reused, else none
        public void Reset(bool reuse, int vertices)
        {
            Vertices.RemoveRange(reuse ? vertices : 0, Vertices.Count - (reuse ? vertices : 0));
        }
    }

    // the area inside a closed loop of straight edges
    public partial class Region : Entity
    {
        internal List<Point3d> Loop { get; private set; } = new List<Point3d>();

        public Vector3d Normal => Vector3d.ZAxis;

        // a region for each closed polyline (flagged, or ending where it starts)
        public static DBObjectCollection CreateFromCurves(DBObjectCollection curveSegments)
        {
            DBObjectCollection regions = new DBObjectCollection();
            foreach (Polyline polyline in curveSegments.OfType<Polyline>().Where(p => p.StartPoint == p.EndPoint))
            {
                regions.Add(new Region { Loop = polyline.Vertices.Select(v => v.Location).ToList() });
            }
            return regions;
        }

        // intersect: the loop clipped by the other's (a convex one), edge by edge (Sutherland-Hodgman)
        public void BooleanOperation(BooleanOperationType operation, Region otherRegion)
        {
            if (operation != BooleanOperationType.BoolIntersect)
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.NotApplicable);
            }
            List<Point3d> clip = otherRegion.Loop;
            double orientation = Math.Sign(Enumerable.Range(0, clip.Count).Sum(i => clip[i].X * clip[(i + 1) % clip.Count].Y - clip[(i + 1) % clip.Count].X * clip[i].Y));
            for (int i = 0; i < clip.Count && Loop.Count > 0; i++)
            {
                Point3d a = clip[i], b = clip[(i + 1) % clip.Count];
                if (a.DistanceTo(b) < 1e-12)
                {
                    continue;
                }
                Func<Point3d, double> side = p => orientation * ((b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X));
                List<Point3d> kept = new List<Point3d>();
                for (int j = 0; j < Loop.Count; j++)
                {
                    Point3d p = Loop[j], q = Loop[(j + 1) % Loop.Count];
                    if (side(p) >= 0)
                    {
                        kept.Add(p);
                    }
                    if ((side(p) >= 0) != (side(q) >= 0))
                    {
                        kept.Add(p + (q - p) * (side(p) / (side(p) - side(q))));
                    }
                }
                Loop = kept;
            }
        }

        // its edges, as lines
        public override void Explode(DBObjectCollection entitySet)
        {
            for (int i = 0; i < Loop.Count; i++)
            {
                entitySet.Add(new Line(Loop[i], Loop[(i + 1) % Loop.Count]));
            }
        }
    }

    public partial class IntegerCollection : List<int>
    {
    }

    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);

    public partial class ObjectEventArgs : EventArgs
    {
        internal ObjectEventArgs(DBObject obj)
        {
            DBObject = obj;
        }

        public DBObject DBObject { get; }
    }

    public sealed partial class Database
    {
        public event ObjectEventHandler ObjectAppended;

        internal void RaiseObjectAppended(DBObject obj) => ObjectAppended?.Invoke(this, new ObjectEventArgs(obj));
    }

    public partial class RasterImage
    {
        public bool ImageTransparency { get; set; }
    }

    public partial class RasterImageDef
    {
        // the file found for the image (from the drawing's folder), empty when there is none
        public string ActiveFileName => File.Exists(Database.ResolvePath(SourceFileName)) ? Database.ResolvePath(SourceFileName) : "";
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public partial class PromptCornerOptions : PromptOptions
    {
        public PromptCornerOptions(string message, Point3d basePoint) : base(message)
        {
            BasePoint = basePoint;
        }

        public Point3d BasePoint { get; set; }
    }

    public partial class PointMonitorEventArgs
    {
        internal PointMonitorEventArgs(Point3d rawPoint)
        {
            Context.RawPoint = rawPoint;
        }
    }

    public partial class InputPointContext
    {
        public Point3d RawPoint { get; internal set; }
    }

    public delegate void PointMonitorEventHandler(object sender, PointMonitorEventArgs e);

    public sealed partial class Editor
    {
        // the cursor passes each point answered on its way
        public event PointMonitorEventHandler PointMonitor;

        public PromptPointResult GetCorner(PromptCornerOptions options)
        {
            PromptPointResult result = AskPoint(options);
            if (result.Status == PromptStatus.OK)
            {
                PointMonitor?.Invoke(this, new PointMonitorEventArgs(result.Value));
            }
            return result;
        }
    }
}

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public enum TransientDrawingMode
    {
        DirectShortTerm = 1
    }

    // the graphics drawn over the drawing for a while: kept until erased (the console shows none)
    public partial class TransientManager
    {
        private readonly List<Drawable> transients = new List<Drawable>();

        public static TransientManager CurrentTransientManager { get; } = new TransientManager();

        internal int Count => transients.Count;

        public bool AddTransient(Drawable drawable, TransientDrawingMode mode, int subDrawingMode, IntegerCollection viewportNumbers)
        {
            transients.Add(drawable);
            return true;
        }

        public bool EraseTransient(Drawable drawable, IntegerCollection viewportNumbers) => transients.Remove(drawable);
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed partial class Document
    {
        public event CommandEventHandler CommandEnded;

        // the host calls this with the command's global name as the command ends
        internal void RaiseCommandEnded(string globalCommandName)
        {
            CommandEnded?.Invoke(this, new CommandEventArgs(globalCommandName));
        }
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point3d
    {
        // the point in the plane's own coordinates (its origin, the axes the normal gives)
        public Point2d Convert2d(Plane plane)
        {
            Point3d local = Matrix3d.PlaneToWorld(plane.Normal).Inverse().Apply(new Point3d(X - plane.PointOnPlane.X, Y - plane.PointOnPlane.Y, Z - plane.PointOnPlane.Z));
            return new Point2d(local.X, local.Y);
        }
    }
}
