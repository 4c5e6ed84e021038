using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Civil3D {
    internal partial class ProfileViews_Support {
        /// <summary>
        /// Applies the profile label set of the given name to the profile as drawn in the profile view.
        /// A name that is no profile label set of the drawing leaves the labels as they are.
        /// </summary>
        internal static void LabelProfile(ObjectId profileId, ObjectId profileViewId, string labelSetName) {
            // Looking the name up here means callers need no ObjectId for the set.
            Document acDoc = AcAp.DocumentManager.MdiActiveDocument;
            CivilDocument acCivDoc = CivilApplication.ActiveDocument;
            ProfileLabelSetStyleCollection labelSets = acCivDoc.Styles.LabelSetStyles.ProfileLabelSetStyles;
            // Checked first so the name indexer below is only reached with a name the collection
            // holds.
            if (!labelSets.Contains(labelSetName)) {
                acDoc.Editor.WriteMessage("\nProfile label set '" + labelSetName + "' not found: labels left as they are.");
                return;
            }
            LabelProfile(profileId, profileViewId, labelSets[labelSetName]);
        }

        /// <summary>
        /// Applies the profile label set to the profile as drawn in the profile view: the labels the profile has
        /// in that view are replaced by one label group for each label of the set.
        /// </summary>
        internal static void LabelProfile(ObjectId profileId, ObjectId profileViewId, ObjectId labelSetId) {
            Document acDoc = AcAp.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;

            // Writes to the drawing need the document locked. The lock stays held until the
            // transaction is committed or disposed.
            using (DocumentLock docLock = acDoc.LockDocument()) {
                using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                    // profileId must name a Profile and labelSetId a ProfileLabelSetStyle.
                    // Otherwise the as casts give null and the loops below throw.
                    Profile profile = tr.GetObject(profileId, OpenMode.ForRead) as Profile;
                    ProfileLabelSetStyle labelSet = tr.GetObject(labelSetId, OpenMode.ForRead) as ProfileLabelSetStyle;

                    // remove the labels the profile has in this profile view
                    foreach (ObjectId labelGroupId in profile.GetLabelGroupIds()) {
                        // Every group of the profile is opened for write. Only those drawn in this
                        // view are erased, so labels in other profile views stay.
                        ProfileLabelGroup labelGroup = tr.GetObject(labelGroupId, OpenMode.ForWrite) as ProfileLabelGroup;
                        if (labelGroup.ProfileViewId == profileViewId) {
                            labelGroup.Erase();
                        }
                    }

                    // add the labels of the set
                    foreach (LabelSetItem item in labelSet) {
                        // Erasing comes before creating so the new groups are not among those
                        // removed. Label style types not listed here get no label group.
                        switch (item.LabelStyleType) {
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
                    // Without the commit, disposing the transaction rolls the erasures back.
                    tr.Commit();
                }
            }
        }
    }
}
