// Stand-in for the host's Civil object types the code names by type only (Autodesk.Civil.DatabaseServices): pipe
// networks, intersections, view frame groups, and the other kinds the drawing settings give a layer.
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

namespace Autodesk.Civil.DatabaseServices
{
    public partial class AlignmentTable : Entity
    {
    }

    public partial class Assembly : Entity
    {
    }

    public partial class Catchment : Entity
    {
    }

    public partial class CorridorSection : Entity
    {
    }

    public partial class FeatureLine : Feature
    {
    }

    public partial class GeneralSegmentLabel : Entity
    {
    }

    public partial class Grading : Entity
    {
    }

    public partial class GridSurface : Surface
    {
    }

    public partial class Interference : Entity
    {
    }

    public partial class MassHaulLine : Entity
    {
    }

    public partial class MatchLine : Entity
    {
    }

    public partial class MaterialSection : Entity
    {
    }

    public partial class ParcelSegment : Entity
    {
    }

    public partial class ParcelTable : Entity
    {
    }

    public partial class PointTable : Entity
    {
    }

    public partial class Section : Entity
    {
    }

    public partial class SectionView : Entity
    {
    }

    public partial class Sheet : Entity
    {
    }

    public partial class Subassembly : Entity
    {
    }

    public partial class SurveyFigure : Entity
    {
    }

    public partial class ViewFrame : Entity
    {
    }
}
