// Stand-in for the host's profile view creation and display (Autodesk.Civil.DatabaseServices.ProfileView): a view made for an
// alignment, its elevation range, and whether (and with which style) each of the alignment's profiles is drawn in it.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.DatabaseServices
{
    public enum ElevationRangeType
    {
        Automatic = 0,
        UserSpecified = 1
    }

    // how one profile of the alignment is drawn in a profile view
    public partial class ProfileOverride
    {
        public ObjectId ProfileId { get; set; }
        public bool Draw { get; set; } = true;
        public bool UseOverrideStyle { get; set; }
        public ObjectId OverrideStyleId { get; set; }

        public string ProfileName => ProfileId.IsValid ? ((Profile)ProfileId.GetObject(OpenMode.ForRead)).Name : "";
    }

    public partial class ProfileOverrideCollection : List<ProfileOverride>
    {
    }

    public partial class ProfileView
    {
        public ObjectId StyleId { get; set; }
        public ObjectId BandSetId { get; set; }
        public ElevationRangeType ElevationRangeMode { get; set; }

        // the display of the profiles drawn in the view, as held
        public ProfileOverrideCollection ProfileOverrides { get; set; } = new ProfileOverrideCollection();

        // one entry a profile of the alignment, in the alignment's order (a profile not held yet is drawn, in its own style)
        public ProfileOverrideCollection GraphOverrides
        {
            get
            {
                ProfileOverrideCollection overrides = new ProfileOverrideCollection();
                foreach (ObjectId profileId in ((Alignment)AlignmentId.GetObject(OpenMode.ForRead)).GetProfileIds())
                {
                    ProfileOverride entry = ProfileOverrides.FirstOrDefault(o => o.ProfileId == profileId);
                    if (entry == null)
                    {
                        entry = new ProfileOverride { ProfileId = profileId };
                        ProfileOverrides.Add(entry);
                    }
                    overrides.Add(entry);
                }
                return overrides;
            }
        }

        // a view of the whole alignment with its lower left corner at the point, its elevations spanning the alignment's profiles
        public static ObjectId Create(ObjectId alignmentId, Point3d insertPosition, string profileViewName, ObjectId bandSetId, ObjectId profileViewStyleId)
        {
            Alignment alignment = (Alignment)alignmentId.GetObject(OpenMode.ForRead);
            Database database = alignmentId.Database;
            List<double> elevations = new List<double>();
            foreach (ObjectId profileId in alignment.GetProfileIds())
            {
                Profile profile = (Profile)profileId.GetObject(OpenMode.ForRead);
                if (profile.PVIs.Count >= 2)
                {
                    elevations.Add(profile.ElevationMin);
                    elevations.Add(profile.ElevationMax);
                }
            }
            if (database.Objects.OfType<ProfileView>().Any(v => string.Equals(v.Name, profileViewName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("A profile view named " + profileViewName + " already exists");
            }
            ProfileView view = new ProfileView
            {
                Name = profileViewName,
                AlignmentId = alignmentId,
                Location = insertPosition,
                StationStart = alignment.StartingStation,
                StationEnd = alignment.EndingStation,
                ElevationMin = elevations.Count == 0 ? 0 : Math.Floor(elevations.Min()),
                ElevationMax = elevations.Count == 0 ? 0 : Math.Ceiling(elevations.Max()),
                BandSetId = bandSetId,
                StyleId = profileViewStyleId
            };
            return database.Add(view, database.ModelSpaceId);
        }
    }

    public partial class Alignment
    {
        public ObjectIdCollection GetProfileViewIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<ProfileView>().Where(v => v.AlignmentId == ObjectId).Select(v => v.ObjectId));
            return ids;
        }
    }
}
