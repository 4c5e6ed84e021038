// Stand-in for the host's profile labels in profile views (Autodesk.Civil.DatabaseServices.Profile*LabelGroup): one label
// group a kind of label, held in the drawing with the profile, the view and the label style it labels them with.
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.DatabaseServices
{
    // the labels of one kind on a profile as drawn in one profile view
    public abstract partial class ProfileLabelGroup : Entity
    {
        /// <summary>
        /// Label groups are kept as drawing objects that record a profile, a profile view and a
        /// label style. Each typed Create goes through the generic Create, which throws unless the
        /// profile's alignment is the view's alignment and the style id is valid, then adds the
        /// group to model space. ApplyLabelSet first erases the profile's groups in that view, then
        /// creates one group for each item of the label set that has one of the seven profile style
        /// types; items of other types are skipped. GetLabelGroupIds finds a profile's groups in
        /// every view.
        /// </summary>
        public ObjectId ProfileId { get; set; }
        public ObjectId ProfileViewId { get; set; }
        public ObjectId StyleId { get; set; }

        internal static ObjectId Create<T>(ObjectId profileViewId, ObjectId profileId, ObjectId styleId) where T : ProfileLabelGroup, new()
        {
            Profile profile = (Profile)profileId.GetObject(OpenMode.ForRead);
            ProfileView view = (ProfileView)profileViewId.GetObject(OpenMode.ForRead);
            if (view.AlignmentId != profile.AlignmentId)
            {
                throw new System.ArgumentException("Profile " + profile.Name + " is not drawn in profile view " + view.Name);
            }
            if (!styleId.IsValid)
            {
                throw new System.ArgumentException("No label style " + styleId);
            }
            Database database = profileId.Database;
            return database.Add(new T { ProfileId = profileId, ProfileViewId = profileViewId, StyleId = styleId }, database.ModelSpaceId);
        }

        // the profile's labels in the view become those of the label set: one group an item of the set
        internal static void ApplyLabelSet(ObjectId profileId, ObjectId profileViewId, ObjectId labelSetId)
        {
            Database database = profileId.Database;
            foreach (ProfileLabelGroup group in database.Objects.OfType<ProfileLabelGroup>().Where(g => g.ProfileId == profileId && g.ProfileViewId == profileViewId).ToList())
            {
                group.Erase();
            }
            foreach (LabelSetItem item in (ProfileLabelSetStyle)labelSetId.GetObject(OpenMode.ForRead))
            {
                switch (item.LabelStyleType)
                {
                    case LabelStyleType.ProfileLine:
                        ProfileLineLabelGroup.Create(profileViewId, profileId, item.LabelStyleId);
                        break;
                    case LabelStyleType.ProfileCrestCurve:
                        ProfileCrestCurveLabelGroup.Create(profileViewId, profileId, item.LabelStyleId);
                        break;
                    case LabelStyleType.ProfileSagCurve:
                        ProfileSagCurveLabelGroup.Create(profileViewId, profileId, item.LabelStyleId);
                        break;
                    case LabelStyleType.ProfileGradeBreak:
                        ProfileGradeBreakLabelGroup.Create(profileViewId, profileId, item.LabelStyleId);
                        break;
                    case LabelStyleType.ProfileMajorStation:
                        ProfileMajorStationLabelGroup.Create(profileViewId, profileId, item.LabelStyleId);
                        break;
                    case LabelStyleType.ProfileMinorStation:
                        ProfileMinorStationLabelGroup.Create(profileViewId, profileId, item.LabelStyleId);
                        break;
                    case LabelStyleType.ProfileHorizontalGeometryPoint:
                        ProfileHorizontalGeometryPointLabelGroup.Create(profileViewId, profileId, item.LabelStyleId);
                        break;
                }
            }
        }
    }

    public partial class ProfileLineLabelGroup : ProfileLabelGroup
    {
        public static ObjectId Create(ObjectId profileViewId, ObjectId profileId, ObjectId styleId) => Create<ProfileLineLabelGroup>(profileViewId, profileId, styleId);
    }

    public partial class ProfileCrestCurveLabelGroup : ProfileLabelGroup
    {
        public static ObjectId Create(ObjectId profileViewId, ObjectId profileId, ObjectId styleId) => Create<ProfileCrestCurveLabelGroup>(profileViewId, profileId, styleId);
    }

    public partial class ProfileSagCurveLabelGroup : ProfileLabelGroup
    {
        public static ObjectId Create(ObjectId profileViewId, ObjectId profileId, ObjectId styleId) => Create<ProfileSagCurveLabelGroup>(profileViewId, profileId, styleId);
    }

    public partial class ProfileGradeBreakLabelGroup : ProfileLabelGroup
    {
        public static ObjectId Create(ObjectId profileViewId, ObjectId profileId, ObjectId styleId) => Create<ProfileGradeBreakLabelGroup>(profileViewId, profileId, styleId);
    }

    public partial class ProfileMajorStationLabelGroup : ProfileLabelGroup
    {
        public static ObjectId Create(ObjectId profileViewId, ObjectId profileId, ObjectId styleId) => Create<ProfileMajorStationLabelGroup>(profileViewId, profileId, styleId);
    }

    public partial class ProfileMinorStationLabelGroup : ProfileLabelGroup
    {
        public static ObjectId Create(ObjectId profileViewId, ObjectId profileId, ObjectId styleId) => Create<ProfileMinorStationLabelGroup>(profileViewId, profileId, styleId);
    }

    public partial class ProfileHorizontalGeometryPointLabelGroup : ProfileLabelGroup
    {
        public static ObjectId Create(ObjectId profileViewId, ObjectId profileId, ObjectId styleId) => Create<ProfileHorizontalGeometryPointLabelGroup>(profileViewId, profileId, styleId);
    }

    public partial class Profile
    {
        // the labels of this profile, in every profile view
        public ObjectIdCollection GetLabelGroupIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<ProfileLabelGroup>().Where(g => g.ProfileId == ObjectId).Select(g => g.ObjectId));
            return ids;
        }
    }
}
