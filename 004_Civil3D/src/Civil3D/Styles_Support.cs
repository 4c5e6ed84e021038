/*
 * Builds sorted lists of style names from the drawing that is active in Civil 3D, with one method
 * per kind of style: alignment, alignment label set, profile, profile view, profile label set,
 * profile view band set, pipe and structure styles. Each method takes the Civil document's
 * collection of style ids, opens every id read-only in one transaction on the active database, and
 * collects each style's Name. It then sorts the list before returning it. The methods share no
 * state, so they can be called in any order.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using System.Collections.Generic;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Static lookups that read from whichever drawing is active at the moment of the call, so
    /// results change when the user switches drawings.
    /// </summary>
    internal class Styles_Support
    {
        /// <summary>
        /// Returns alignment style names in ascending order, or an empty list when the drawing
        /// holds no alignment styles; for example, styles named "Proposed" and "Existing" come back
        /// as "Existing", "Proposed".
        /// </summary>
        internal static List<string> GetAlignmentStyleNames()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // The Civil document and the database both come from the active drawing, so the ids
            // taken from the Civil collection resolve in the transaction opened on db.
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database db = doc.Database;
            List<string> styles = new List<string>();
            AlignmentStyleCollection cld = civilDoc.Styles.AlignmentStyles;
            // Style collections enumerate ObjectIds rather than objects, so each id has to be
            // opened through a transaction before its name can be read.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId styleId in cld)
                {
                    AlignmentStyle style = tr.GetObject(styleId, OpenMode.ForRead) as AlignmentStyle;
                    styles.Add(style.Name);
                }
                // Commit ends the read-only transaction; no style was modified, so it only
                // releases the objects opened above.
                tr.Commit();
            }
            // Sorting happens after the transaction with the default string comparer, so the order
            // follows the current culture rather than the order in which the drawing stores the
            // styles.
            styles.Sort();

            return styles;
        }
        /// <summary>
        /// Same pattern as the alignment style list, applied to the label set styles used for
        /// alignment labels.
        /// </summary>
        internal static List<string> GetAlignmentLabelSetNames()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database db = doc.Database;

            List<string> styles = new List<string>();
            // Alignment label sets are reached through LabelSetStyles, a separate branch from the
            // AlignmentStyles collection read above.
            AlignmentLabelSetStyleCollection cld = civilDoc.Styles.LabelSetStyles.AlignmentLabelSetStyles;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId styleId in cld)
                {
                    AlignmentLabelSetStyle style = tr.GetObject(styleId, OpenMode.ForRead) as AlignmentLabelSetStyle;
                    styles.Add(style.Name);
                }
                tr.Commit();
            }
            styles.Sort();

            return styles;
        }
        /// <summary>
        /// Same pattern, applied to the profile styles of the active drawing.
        /// </summary>
        internal static List<string> GetProfileStyleNames()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database db = doc.Database;
            List<string> styles = new List<string>();
            ProfileStyleCollection cld = civilDoc.Styles.ProfileStyles;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId styleId in cld)
                {
                    ProfileStyle style = tr.GetObject(styleId, OpenMode.ForRead) as ProfileStyle;
                    styles.Add(style.Name);
                }
                tr.Commit();
            }
            styles.Sort();

            return styles;
        }
        /// <summary>
        /// Same pattern, applied to profile view styles, which are a separate collection from
        /// profile styles.
        /// </summary>
        internal static List<string> GetProfileViewStyleNames()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database db = doc.Database;
            List<string> styles = new List<string>();
            ProfileViewStyleCollection cld = civilDoc.Styles.ProfileViewStyles;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId styleId in cld)
                {
                    ProfileViewStyle style = tr.GetObject(styleId, OpenMode.ForRead) as ProfileViewStyle;
                    styles.Add(style.Name);
                }
                tr.Commit();
            }
            styles.Sort();

            return styles;
        }
        /// <summary>
        /// Same pattern, applied to the label set styles used for profile labels.
        /// </summary>
        internal static List<string> GetProfileLabelSetNames()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database db = doc.Database;

            List<string> styles = new List<string>();
            // Profile label sets sit under LabelSetStyles, next to the alignment label sets.
            ProfileLabelSetStyleCollection cld = civilDoc.Styles.LabelSetStyles.ProfileLabelSetStyles;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId styleId in cld)
                {
                    ProfileLabelSetStyle style = tr.GetObject(styleId, OpenMode.ForRead) as ProfileLabelSetStyle;
                    styles.Add(style.Name);
                }
                tr.Commit();
            }
            styles.Sort();

            return styles;
        }
        /// <summary>
        /// Same pattern, applied to the band set styles of profile views.
        /// </summary>
        internal static List<string> GetProfileViewBandSetStyleNames()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database db = doc.Database;

            List<string> styles = new List<string>();
            // Band set styles hang directly off Styles, unlike the label sets, which are nested
            // one level deeper.
            ProfileViewBandSetStyleCollection cld = civilDoc.Styles.ProfileViewBandSetStyles;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId styleId in cld)
                {
                    ProfileViewBandSetStyle style = tr.GetObject(styleId, OpenMode.ForRead) as ProfileViewBandSetStyle;
                    styles.Add(style.Name);

                }
                tr.Commit();
            }
            styles.Sort();

            return styles;
        }
        /// <summary>
        /// Same pattern, applied to the pipe styles of the active drawing.
        /// </summary>
        internal static List<string> GetPipeStyleNames()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database db = doc.Database;
            List<string> styles = new List<string>();
            PipeStyleCollection cld = civilDoc.Styles.PipeStyles;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId styleId in cld)
                {
                    PipeStyle style = tr.GetObject(styleId, OpenMode.ForRead) as PipeStyle;
                    styles.Add(style.Name);
                }
                tr.Commit();
            }
            styles.Sort();

            return styles;
        }
        /// <summary>
        /// Same pattern, applied to the structure styles used by pipe network structures.
        /// </summary>
        internal static List<string> GetStructureStyleNames()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database db = doc.Database;
            List<string> styles = new List<string>();
            StructureStyleCollection cld = civilDoc.Styles.StructureStyles;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId styleId in cld)
                {
                    StructureStyle style = tr.GetObject(styleId, OpenMode.ForRead) as StructureStyle;
                    styles.Add(style.Name);
                }
                tr.Commit();
            }
            // As in every method here, an empty collection yields an empty list, and names keep
            // their original spelling and case.
            styles.Sort();

            return styles;
        }
    }
}
