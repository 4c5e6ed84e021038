// Stand-in for the host's Civil profiles (Autodesk.Civil.DatabaseServices.Profile): a profile held as its PVIs, with straight
// grades between them and a symmetric parabola at each PVI holding a curve length; its entities, elevations and grades computed from them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.DatabaseServices
{
    public enum ProfileType
    {
        EG = 0,
        FG = 1,
        File = 2,
        CorridorFeature = 3,
        OffsetProfile = 4,
        QuickProfile = 5,
        SuperimposedProfile = 6
    }

    public enum ProfileUpdateType
    {
        Static = 0,
        Dynamic = 1
    }

    public enum ProfileEntityType
    {
        None = 0,
        Tangent = 1,
        Circular = 2,
        ParabolaSymmetric = 3,
        ParabolaAsymmetric = 4
    }

    // a point of vertical intersection: station, elevation and the length of its vertical curve (0: none)
    public partial class ProfilePVI
    {
        internal ProfilePVICollection Owner { get; set; }

        public double RawStation { get; set; }
        public double Elevation { get; set; }
        public double VerticalCurveLength { get; set; }

        private int Index => Owner?.IndexOf(this) ?? -1;

        // grade from the PVI before (the first PVI has none)
        public double GradeIn
        {
            get
            {
                int i = Index;
                if (i < 1)
                {
                    throw new InvalidOperationException("The first PVI has no grade in.");
                }
                return Owner.Grade(i - 1);
            }
        }

        // grade to the PVI after (the last PVI has none)
        public double GradeOut
        {
            get
            {
                int i = Index;
                if (i < 0 || i >= Owner.Count - 1)
                {
                    throw new InvalidOperationException("The last PVI has no grade out.");
                }
                return Owner.Grade(i);
            }
        }
    }

    // a profile's PVIs, in station order
    public partial class ProfilePVICollection : List<ProfilePVI>
    {
        private const double SameStation = 1e-6;

        // adds a PVI (a PVI already at the station takes the elevation)
        public ProfilePVI AddPVI(double station, double elevation)
        {
            ProfilePVI pvi = this.FirstOrDefault(p => Math.Abs(p.RawStation - station) < SameStation);
            if (pvi == null)
            {
                pvi = new ProfilePVI { RawStation = station };
                Add(pvi);
                Arrange();
            }
            pvi.Elevation = elevation;
            return pvi;
        }

        // removes the PVI nearest to the point (station, elevation)
        public void RemoveAt(double station, double elevation)
        {
            if (Count == 0)
            {
                throw new InvalidOperationException("The profile has no PVI.");
            }
            Remove(this.OrderBy(p => Math.Pow(p.RawStation - station, 2) + Math.Pow(p.Elevation - elevation, 2)).First());
        }

        internal void Arrange()
        {
            Sort((a, b) => a.RawStation.CompareTo(b.RawStation));
            ForEach(p => p.Owner = this);
        }

        // grade of the straight line from PVI i to PVI i + 1
        internal double Grade(int i) => (this[i + 1].Elevation - this[i].Elevation) / (this[i + 1].RawStation - this[i].RawStation);

        // half of PVI i's vertical curve (none at the first and last PVI)
        internal double HalfCurve(int i) => i > 0 && i < Count - 1 ? Math.Max(this[i].VerticalCurveLength, 0) / 2 : 0;

        // elevation on the straight grades, then on the parabola where the station falls in a vertical curve
        internal double ElevationAt(double station)
        {
            CheckStation(station);
            int i = CurveAt(station);
            if (i > 0)
            {
                double half = HalfCurve(i);
                double g1 = Grade(i - 1);
                double g2 = Grade(i);
                double x = station - (this[i].RawStation - half);
                return this[i].Elevation - g1 * half + g1 * x + (g2 - g1) * x * x / (4 * half);
            }
            int k = Segment(station);
            return this[k].Elevation + Grade(k) * (station - this[k].RawStation);
        }

        internal double GradeAt(double station)
        {
            CheckStation(station);
            int i = CurveAt(station);
            if (i > 0)
            {
                double half = HalfCurve(i);
                double g1 = Grade(i - 1);
                double g2 = Grade(i);
                double x = station - (this[i].RawStation - half);
                return g1 + (g2 - g1) * x / (2 * half);
            }
            return Grade(Segment(station));
        }

        // the PVI whose vertical curve holds the station, or -1
        private int CurveAt(double station)
        {
            for (int i = 1; i < Count - 1; i++)
            {
                double half = HalfCurve(i);
                if (half > 0 && station > this[i].RawStation - half && station < this[i].RawStation + half)
                {
                    return i;
                }
            }
            return -1;
        }

        // the straight grade the station is on (at a PVI: the grade out, at the last PVI: the grade in)
        private int Segment(double station)
        {
            int k = 0;
            while (k < Count - 2 && station >= this[k + 1].RawStation)
            {
                k++;
            }
            return k;
        }

        private void CheckStation(double station)
        {
            if (Count < 2 || station < this[0].RawStation - SameStation || station > this[Count - 1].RawStation + SameStation)
            {
                throw new PointNotOnEntityException("Station " + station + " is not on the profile.");
            }
        }
    }

    // a tangent or vertical curve of a profile, from its start to its end
    public partial class ProfileEntity
    {
        internal ProfileEntity(uint entityId, ProfileEntityType entityType, double startStation, double startElevation, double endStation, double endElevation, int pviIndex)
        {
            EntityId = entityId;
            EntityType = entityType;
            StartStation = startStation;
            StartElevation = startElevation;
            EndStation = endStation;
            EndElevation = endElevation;
            PVIIndex = pviIndex;
        }

        public uint EntityId { get; }
        public ProfileEntityType EntityType { get; }
        public double StartStation { get; }
        public double StartElevation { get; }
        public double EndStation { get; }
        public double EndElevation { get; }
        public double Length => EndStation - StartStation;

        // the PVI a tangent starts at, or the PVI of a curve
        internal int PVIIndex { get; }
    }

    // the tangents and curves of a profile, computed from its PVIs; changing them changes the PVIs
    public sealed partial class ProfileEntityCollection : IEnumerable<ProfileEntity>
    {
        private readonly Profile profile;

        internal ProfileEntityCollection(Profile profile)
        {
            this.profile = profile;
        }

        private List<ProfileEntity> Entities
        {
            get
            {
                ProfilePVICollection pvis = profile.PVIs;
                List<ProfileEntity> entities = new List<ProfileEntity>();
                for (int i = 0; i < pvis.Count - 1; i++)
                {
                    if (pvis.HalfCurve(i) > 0)
                    {
                        double s = pvis[i].RawStation - pvis.HalfCurve(i);
                        double e = pvis[i].RawStation + pvis.HalfCurve(i);
                        entities.Add(new ProfileEntity((uint)entities.Count + 1, ProfileEntityType.ParabolaSymmetric, s, pvis.ElevationAt(s), e, pvis.ElevationAt(e), i));
                    }
                    double start = pvis[i].RawStation + pvis.HalfCurve(i);
                    double end = pvis[i + 1].RawStation - pvis.HalfCurve(i + 1);
                    entities.Add(new ProfileEntity((uint)entities.Count + 1, ProfileEntityType.Tangent, start, pvis.ElevationAt(start), end, pvis.ElevationAt(end), i));
                }
                return entities;
            }
        }

        public int Count => Entities.Count;

        public ProfileEntity this[int index] => Entities[index];

        public uint FirstEntity => Entities.FirstOrDefault()?.EntityId ?? 0;

        public uint LastEntity => Entities.LastOrDefault()?.EntityId ?? 0;

        public ProfileEntity EntityAtId(uint entityId) =>
            Entities.FirstOrDefault(e => e.EntityId == entityId) ?? throw new ArgumentException("No profile entity " + entityId);

        public void Clear()
        {
            profile.PVIs.Clear();
        }

        // a curve goes (its PVI keeps no curve); the first or last tangent goes with its outer PVI
        public void Remove(ProfileEntity entity)
        {
            ProfilePVICollection pvis = profile.PVIs;
            if (entity.EntityType != ProfileEntityType.Tangent)
            {
                pvis[entity.PVIIndex].VerticalCurveLength = 0;
                return;
            }
            if (entity.PVIIndex == 0)
            {
                pvis.RemoveAt(0);
            }
            else if (entity.PVIIndex == pvis.Count - 2)
            {
                pvis.RemoveAt(pvis.Count - 1);
            }
            else
            {
                throw new InvalidOperationException("Only the first or last tangent of a profile can be removed.");
            }
            if (pvis.Count > 0)
            {
                pvis[0].VerticalCurveLength = 0;
                pvis[pvis.Count - 1].VerticalCurveLength = 0;
            }
        }

        // a tangent through the two points: a PVI at each (a PVI already at a station takes the elevation)
        public ProfileEntity AddFixedTangent(Point2d startPoint, Point2d endPoint)
        {
            ProfilePVICollection pvis = profile.PVIs;
            pvis.AddPVI(startPoint.X, startPoint.Y);
            pvis.AddPVI(endPoint.X, endPoint.Y);
            double low = Math.Min(startPoint.X, endPoint.X);
            return Entities.First(e => e.EntityType == ProfileEntityType.Tangent && e.EndStation > low);
        }

        public IEnumerator<ProfileEntity> GetEnumerator() => Entities.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Profile : Entity
    {
        private ProfilePVICollection pvis = new ProfilePVICollection();

        public ObjectId AlignmentId { get; set; }
        public ProfileType ProfileType { get; set; } = ProfileType.FG;
        public ProfileUpdateType UpdateMode { get; set; } = ProfileUpdateType.Dynamic;
        public ObjectId StyleId { get; set; }

        public ProfilePVICollection PVIs
        {
            get
            {
                pvis.Arrange();
                return pvis;
            }
            set
            {
                pvis = value ?? new ProfilePVICollection();
            }
        }

        // the name of the profile style (setting it looks the style up in the drawing)
        public string StyleName
        {
            get => StyleId.IsNull || !StyleId.IsValid ? "" : ((StyleBase)StyleId.GetObject(OpenMode.ForRead)).Name;
            set
            {
                if (Database == null)
                {
                    return;
                }
                StyleId = string.IsNullOrEmpty(value) ? ObjectId.Null : new ProfileStyleCollection(Database)[value];
            }
        }

        public ProfileEntityCollection Entities => new ProfileEntityCollection(this);

        public double StartingStation => PVIs.Count == 0 ? 0 : PVIs[0].RawStation;
        public double EndingStation => PVIs.Count == 0 ? 0 : PVIs[PVIs.Count - 1].RawStation;
        public double Length => EndingStation - StartingStation;

        public double ElevationAt(double station) => PVIs.ElevationAt(station);

        public double GradeAt(double station) => PVIs.GradeAt(station);

        public double ElevationMin => Elevations().Min();
        public double ElevationMax => Elevations().Max();

        // elevations at the PVIs, the curves' ends and a curve's high or low point: the profile's extremes are among them
        private IEnumerable<double> Elevations()
        {
            ProfilePVICollection all = PVIs;
            if (all.Count < 2)
            {
                throw new InvalidOperationException("Profile " + Name + " has no length.");
            }
            for (int i = 0; i < all.Count; i++)
            {
                double half = all.HalfCurve(i);
                if (half == 0)
                {
                    yield return all[i].Elevation;
                    continue;
                }
                yield return all.ElevationAt(all[i].RawStation - half);
                yield return all.ElevationAt(all[i].RawStation + half);
                double g1 = all.Grade(i - 1);
                double g2 = all.Grade(i);
                if (g1 != g2)
                {
                    double x = -g1 * 2 * half / (g2 - g1);
                    if (x > 0 && x < 2 * half)
                    {
                        yield return all.ElevationAt(all[i].RawStation - half + x);
                    }
                }
            }
        }

        // a new layout profile of the alignment, on the layer, labelled with the label set in the alignment's profile views
        public static ObjectId CreateByLayout(string profileName, ObjectId alignmentId, ObjectId layerId, ObjectId styleId, ObjectId labelSetId)
        {
            Alignment alignment = (Alignment)alignmentId.GetObject(OpenMode.ForRead);
            Database database = alignmentId.Database;
            Profile profile = new Profile
            {
                Name = profileName,
                AlignmentId = alignmentId,
                ProfileType = ProfileType.FG,
                StyleId = styleId,
                Layer = ((SymbolTableRecord)layerId.GetObject(OpenMode.ForRead)).Name
            };
            ObjectId profileId = database.Add(profile, database.ModelSpaceId);
            if (!labelSetId.IsNull)
            {
                foreach (ObjectId profileViewId in alignment.GetProfileViewIds())
                {
                    ProfileLabelGroup.ApplyLabelSet(profileId, profileViewId, labelSetId);
                }
            }
            return profileId;
        }
    }

    public partial class Alignment
    {
        public ObjectIdCollection GetProfileIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<Profile>().Where(p => p.AlignmentId == ObjectId).Select(p => p.ObjectId));
            return ids;
        }
    }
}
