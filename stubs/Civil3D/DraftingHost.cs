// Stand-in for the host's drafting services: entity jigs, integer prompts, annotation scales (CANNOSCALE), the current
// multileader style, point monitor and system variable events, command classes, and Map 3D's coordinate systems
// (OSGeo.MapGuide: LL84 longitude/latitude and the spherical Web Mercator WGS84.PseudoMercator in meters).
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Runtime
{
    // names the class holding an assembly's commands (the host looks no further than the attributes of the methods here)
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed partial class CommandClassAttribute : Attribute
    {
        public CommandClassAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}

namespace Autodesk.AutoCAD.Publishing
{
    // no member is used yet (this keeps the namespace)
    internal static class DraftingNamespaceHolder
    {
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class ObjectContext
    {
        public string Name { get; set; }
    }

    // an annotation scale named "<paper>:<drawing>", each a number and an optional unit (IN, FT, MM, CM, M)
    public partial class AnnotationScale : ObjectContext
    {
        public double PaperUnits { get; internal set; }
        public double DrawingUnits { get; internal set; }
        public double Scale => PaperUnits / DrawingUnits;

        private static readonly System.Collections.Generic.Dictionary<string, double> inches = new System.Collections.Generic.Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
        {
            [""] = 1, ["IN"] = 1, ["\""] = 1, ["FT"] = 12, ["'"] = 12, ["MM"] = 1 / 25.4, ["CM"] = 1 / 2.54, ["M"] = 1000 / 25.4
        };

        // null when the name is no scale
        internal static AnnotationScale Parse(string name)
        {
            Match match = Regex.Match(name ?? "", @"^\s*([\d.]+)\s*(\S*)\s*:\s*([\d.]+)\s*(\S*)\s*$");
            if (!match.Success || !inches.ContainsKey(match.Groups[2].Value) || !inches.ContainsKey(match.Groups[4].Value))
            {
                return null;
            }
            double paper = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) * inches[match.Groups[2].Value];
            double drawing = double.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture) * inches[match.Groups[4].Value];
            return new AnnotationScale { Name = name.Trim(), PaperUnits = paper / Math.Min(paper, drawing), DrawingUnits = drawing / Math.Min(paper, drawing) };
        }
    }

    public partial class ObjectContextCollection
    {
        internal ObjectContextCollection(string name)
        {
            Name = name;
        }

        public string Name { get; }

        // an annotation scale by its name (null when the name is none)
        public ObjectContext GetContext(string name) => Name == "ACDB_ANNOTATIONSCALES" ? AnnotationScale.Parse(name) : null;
    }

    public partial class ObjectContextManager
    {
        public ObjectContextCollection GetContextCollection(string collectionName) => new ObjectContextCollection(collectionName);
    }

    public sealed partial class Database
    {
        public ObjectContextManager ObjectContextManager { get; } = new ObjectContextManager();

        // the current annotation scale (CANNOSCALE)
        public AnnotationScale Cannoscale => AnnotationScale.Parse((string)Application.GetSystemVariable("CANNOSCALE"));
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);

    public sealed partial class SystemVariableChangedEventArgs : EventArgs
    {
        internal SystemVariableChangedEventArgs(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public static partial class Application
    {
        public static event SystemVariableChangedEventHandler SystemVariableChanged;

        // what the host refuses to set: a current multileader style the drawing does not have (every drawing has Standard)
        // or an annotation scale of a name that is none
        private static void CheckSystemVariable(string name, object value)
        {
            Database database = DocumentManager.MdiActiveDocument?.Database;
            bool known = true;
            if (name.Equals("CMLEADERSTYLE", StringComparison.OrdinalIgnoreCase) && database != null && !"Standard".Equals(value))
            {
                known = ((DBDictionary)database.MLeaderStyleDictionaryId.GetObject(OpenMode.ForRead)).Contains(Convert.ToString(value));
            }
            else if (name.Equals("CANNOSCALE", StringComparison.OrdinalIgnoreCase))
            {
                known = AnnotationScale.Parse(Convert.ToString(value)) != null;
            }
            if (!known)
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            }
        }

        private static void SystemVariableSet(string name)
        {
            SystemVariableChanged?.Invoke(null, new SystemVariableChangedEventArgs(name));
        }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    using Autodesk.AutoCAD.Geometry;

    public enum ObjectSnapMasks
    {
        NoSnap = 0,
        Perpendicular = 128,
        Tangent = 256
    }

    public partial class InputPointContext
    {
        public ObjectSnapMasks ObjectSnapOverrides { get; internal set; }
    }

    public partial class PointMonitorEventArgs : EventArgs
    {
        public InputPointContext Context { get; } = new InputPointContext();
    }

    // a jig that drags one entity: the sampler takes the input, the update reshapes the entity
    public abstract partial class EntityJig : Jig
    {
        protected EntityJig(Entity entity)
        {
            Entity = entity;
        }

        protected Entity Entity { get; }

        protected abstract SamplerStatus Sampler(JigPrompts prompts);
        protected abstract bool Update();

        internal override SamplerStatus Sample(JigPrompts prompts)
        {
            SamplerStatus status = Sampler(prompts);
            if (status == SamplerStatus.OK && prompts.LastResult?.Status == PromptStatus.OK)
            {
                Update();
            }
            return status;
        }
    }

    public partial class JigPromptPointOptions
    {
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    // what the host refuses at an integer prompt
    public partial class PromptIntegerOptions
    {
        public bool AllowNegative { get; set; }
        public bool AllowZero { get; set; } = true;
        public bool AllowArbitraryInput { get; set; }
    }
}

namespace OSGeo.MapGuide
{
    public partial class MgCoordinate
    {
        internal MgCoordinate(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public partial class MgCoordinateSystem
    {
        internal bool IsGeographic => Code == "LL84";
    }

    // the catalog knows the longitude/latitude system LL84 and the spherical Web Mercator
    public partial class MgCoordinateSystemCatalog
    {
        static MgCoordinateSystemCatalog()
        {
            Systems["LL84"] = new MgCoordinateSystem { Code = "LL84", Description = "Lat Long WGS84, degrees" };
            Systems["WGS84.PseudoMercator"] = new MgCoordinateSystem { Code = "WGS84.PseudoMercator", Description = "WGS84 Web Mercator (spherical), meters" };
        }
    }

    public partial class MgCoordinateSystemFactory
    {
        public MgTransform GetTransform(MgCoordinateSystem source, MgCoordinateSystem target) => new MgTransform(source, target);
    }

    // from one coordinate system to another: longitude/latitude (degrees) to and from spherical Web Mercator (meters)
    public partial class MgTransform
    {
        private const double Radius = 6378137;
        private const double MaxLatitude = 85.0511287798;
        private readonly MgCoordinateSystem source;
        private readonly MgCoordinateSystem target;

        internal MgTransform(MgCoordinateSystem source, MgCoordinateSystem target)
        {
            this.source = source;
            this.target = target;
        }

        // a point outside the target's range throws
        public MgCoordinate Transform(double x, double y)
        {
            if (source.IsGeographic == target.IsGeographic)
            {
                return new MgCoordinate(x, y);
            }
            if (source.IsGeographic)
            {
                if (Math.Abs(y) > MaxLatitude || Math.Abs(x) > 180)
                {
                    throw new ArgumentOutOfRangeException(nameof(y), "Outside of the coordinate system's range.");
                }
                return new MgCoordinate(Radius * x * Math.PI / 180, Radius * Math.Log(Math.Tan(Math.PI / 4 + y * Math.PI / 360)));
            }
            return new MgCoordinate(x / Radius * 180 / Math.PI, (2 * Math.Atan(Math.Exp(y / Radius)) - Math.PI / 2) * 180 / Math.PI);
        }
    }
}
