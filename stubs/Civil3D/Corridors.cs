// Stand-in for the host's corridors (Autodesk.Civil.DatabaseServices): baselines along an alignment and profile, their
// regions with an assembly and the subassembly targets, the point and link codes the regions' subassemblies give, and
// corridor surfaces made of chosen codes, with boundaries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil
{
    public enum SubassemblyLogicalNameType
    {
        Offset = 0,
        Elevation = 1,
        Surface = 2
    }

    public enum CorridorSurfaceBoundaryType
    {
        InsideBoundary = 0,
        OutsideBoundary = 1
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    // a target of a region's subassembly: the objects it follows
    public partial class SubassemblyTargetInfo
    {
        public string SubassemblyName { get; set; }
        public string DisplayName { get; set; }
        public SubassemblyLogicalNameType TargetType { get; set; }
        public ObjectIdCollection TargetIds { get; set; } = new ObjectIdCollection();
    }

    public partial class SubassemblyTargetInfoCollection : List<SubassemblyTargetInfo>
    {
    }

    // a stretch of a baseline built with one assembly
    public partial class BaselineRegion
    {
        public string Name { get; set; }
        public double StartStation { get; set; }
        public double EndStation { get; set; }
        public ObjectId AssemblyId { get; set; }
        public SubassemblyTargetInfoCollection Targets { get; set; } = new SubassemblyTargetInfoCollection();

        // a copy: the region takes the targets only through SetTargets
        public SubassemblyTargetInfoCollection GetTargets()
        {
            SubassemblyTargetInfoCollection copy = new SubassemblyTargetInfoCollection();
            copy.AddRange(Targets.Select(t => new SubassemblyTargetInfo
            {
                SubassemblyName = t.SubassemblyName,
                DisplayName = t.DisplayName,
                TargetType = t.TargetType,
                TargetIds = new ObjectIdCollection(t.TargetIds.ToArray())
            }));
            return copy;
        }

        public void SetTargets(SubassemblyTargetInfoCollection targets)
        {
            Targets = targets;
        }
    }

    public partial class BaselineRegionCollection : List<BaselineRegion>
    {
    }

    // a corridor baseline: an alignment with its profile (or a feature line)
    public partial class Baseline
    {
        public ObjectId AlignmentId { get; set; }
        public ObjectId ProfileId { get; set; }
        public ObjectId FeatureLineId { get; set; }
        public BaselineRegionCollection BaselineRegions { get; set; } = new BaselineRegionCollection();
    }

    public partial class BaselineCollection : List<Baseline>
    {
    }

    public partial class CorridorSurfaceBoundary
    {
        public string Name { get; set; }
        public CorridorSurfaceBoundaryType BoundaryType { get; set; }
        public bool IsCorridorExtents { get; set; }
    }

    public partial class CorridorSurfaceBoundaryCollection : List<CorridorSurfaceBoundary>
    {
        // the corridor's extents as the outside boundary
        public CorridorSurfaceBoundary AddCorridorExtentsBoundary(string boundaryName)
        {
            if (this.Any(b => string.Equals(b.Name, boundaryName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("A boundary named " + boundaryName + " already exists");
            }
            CorridorSurfaceBoundary boundary = new CorridorSurfaceBoundary { Name = boundaryName, BoundaryType = CorridorSurfaceBoundaryType.OutsideBoundary, IsCorridorExtents = true };
            Add(boundary);
            return boundary;
        }
    }

    public partial class CorridorSurface
    {
        public bool IsBuild { get; set; }
        public List<string> FeatureLineCodes { get; set; } = new List<string>();
        public List<string> LinkCodesAdded { get; set; } = new List<string>();
        public CorridorSurfaceBoundaryCollection Boundaries { get; set; } = new CorridorSurfaceBoundaryCollection();

        public string[] PointCodes() => FeatureLineCodes.ToArray();

        public string[] LinkCodes() => LinkCodesAdded.ToArray();

        public void AddFeatureLineCode(string code)
        {
            if (FeatureLineCodes.Contains(code))
            {
                throw new ArgumentException("Code " + code + " is already in surface " + Name);
            }
            FeatureLineCodes.Add(code);
        }

        /// <summary>
        /// The breakline flag is ignored in this stub, which only records the code; in Civil 3D the
        /// flag decides whether the link code's links are also added to the surface as breaklines.
        /// </summary>
        public void AddLinkCode(string code, bool addAsBreakline)
        {
            if (LinkCodesAdded.Contains(code))
            {
                throw new ArgumentException("Code " + code + " is already in surface " + Name);
            }
            LinkCodesAdded.Add(code);
        }
    }

    public partial class CorridorSurfaceCollection
    {
        // the corridor the collection belongs to (set when it is read)
        internal Corridor Corridor { get; set; }

        public string[] SurfaceNames() => this.Select(s => s.Name).ToArray();

        public CorridorSurface this[string name] =>
            this.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("No corridor surface named " + name);

        // a corridor surface and the surface object it makes, named as the drawing's other surfaces are not
        public CorridorSurface Add(string surfaceName, ObjectId styleId)
        {
            Database database = Corridor.Database;
            if (database.Objects.OfType<Surface>().Any(s => string.Equals(s.Name, surfaceName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("A surface named " + surfaceName + " already exists");
            }
            ObjectId surfaceId = database.Add(new TinSurface { Name = surfaceName, StyleId = styleId }, database.ModelSpaceId);
            CorridorSurface surface = new CorridorSurface { Name = surfaceName, SurfaceId = surfaceId };
            Add(surface);
            return surface;
        }
    }

    public partial class Corridor
    {
        public BaselineCollection Baselines { get; set; } = new BaselineCollection();

        // the codes of the subassemblies of the regions' assemblies, each once
        public string[] GetPointCodes() => Codes("PTCode");

        public string[] GetLinkCodes() => Codes("LKCode");

        private string[] Codes(string kind)
        {
            HashSet<ObjectId> assemblies = new HashSet<ObjectId>(Baselines.SelectMany(b => b.BaselineRegions).Select(r => r.AssemblyId));
            return Database.Objects.OfType<Subassembly>().Where(s => assemblies.Contains(s.AssemblyId))
                .SelectMany(s => s.ParamsString).Where(p => p.Key.StartsWith(kind, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(p.Value))
                .Select(p => p.Value).Distinct().ToArray();
        }
    }

    public sealed partial class CorridorCollection : IEnumerable<ObjectId>
    {
        public IEnumerator<ObjectId> GetEnumerator() => database.Objects.OfType<Corridor>().Select(c => c.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
