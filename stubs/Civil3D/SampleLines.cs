// Stand-in for the host's sample lines (Autodesk.Civil.DatabaseServices.SampleLineGroup, SampleLine): groups of an alignment
// held in the drawing with the sources they sample, their material lists and section view groups.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices
{
    public enum SectionSourceType
    {
        TinSurface = 0,
        GridSurface = 1,
        Corridor = 2,
        CorridorSurface = 3
    }

    // a surface or corridor of the drawing and whether the group samples it
    public partial class SectionSource
    {
        public ObjectId SourceId { get; set; }
        public bool IsSampled { get; set; }

        public SectionSourceType SourceType
        {
            get
            {
                DBObject source = SourceId.IsValid ? SourceId.GetObject(OpenMode.ForRead) : null;
                return source is Corridor ? SectionSourceType.Corridor : source is TinSurface ? SectionSourceType.TinSurface : SectionSourceType.GridSurface;
            }
        }
    }

    public partial class SectionSourceCollection : List<SectionSource>
    {
    }

    // a material list of the group (its quantity takeoff mapping)
    public partial class QTOMaterialList
    {
        public string Name { get; set; }
    }

    public partial class SectionViewGroup
    {
        public string Name { get; set; }
    }

    public partial class SectionViewGroupCollection : List<SectionViewGroup>
    {
    }

    public partial class SampleLineGroup : Entity
    {
        public ObjectId ParentAlignmentId { get; set; }
        public SectionSourceCollection SectionSources { get; set; } = new SectionSourceCollection();
        public List<QTOMaterialList> MaterialLists { get; set; } = new List<QTOMaterialList>();
        public SectionViewGroupCollection SectionViewGroups { get; set; } = new SectionViewGroupCollection();

        // the group's sample lines, by station
        public ObjectIdCollection GetSampleLineIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<SampleLine>().Where(l => l.GroupId == ObjectId).OrderBy(l => l.Station).Select(l => l.ObjectId));
            return ids;
        }

        // every TIN surface and corridor of the drawing, each sampled or not (one not held yet is not sampled)
        public SectionSourceCollection GetSectionSources()
        {
            IEnumerable<ObjectId> candidates = Database.Objects.Where(o => o is TinSurface || o is Corridor).Select(o => o.ObjectId);
            foreach (ObjectId id in candidates.Where(id => !SectionSources.Any(s => s.SourceId == id)).ToList())
            {
                SectionSources.Add(new SectionSource { SourceId = id });
            }
            SectionSourceCollection sources = new SectionSourceCollection();
            sources.AddRange(SectionSources.Where(s => s.SourceId.IsValid));
            return sources;
        }

        public string[] GetQTOMappingNames() => MaterialLists.Select(m => m.Name).ToArray();
    }

    // a sample line at a station of its group's alignment
    public partial class SampleLine : Entity
    {
        public ObjectId GroupId { get; set; }
        public double Station { get; set; }
    }

    public partial class Alignment
    {
        public ObjectIdCollection GetSampleLineGroupIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<SampleLineGroup>().Where(g => g.ParentAlignmentId == ObjectId).Select(g => g.ObjectId));
            return ids;
        }
    }
}
