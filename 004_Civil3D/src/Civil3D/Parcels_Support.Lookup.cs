using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;

using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

namespace DalnoLio.Civil3D
{
    partial class Parcels_Support
    {
        /// <summary>
        /// Returns the ObjectIds of all parcels in the drawing, site by site
        /// </summary>
        /// <returns>an empty collection when the drawing has no parcel</returns>
        internal static ObjectIdCollection GetParcelIds()
        {
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            ObjectIdCollection parcelIds = new ObjectIdCollection();

            // The read transaction is on the active document's database, so only that drawing's
            // sites are read.
            using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // Ids are added site by site and, within a site, in the order the site returns
                // them.
                foreach (ObjectId siteId in civDoc.GetSiteIds())
                {
                    Site site = tr.GetObject(siteId, OpenMode.ForRead) as Site;
                    foreach (ObjectId parcelId in site.GetParcelIds())
                    {
                        parcelIds.Add(parcelId);
                    }
                }
                // Nothing is modified; committing just ends the read transaction.
                tr.Commit();
            }

            return parcelIds;
        }

        /// <summary>
        /// Returns the ObjectId of the parcel with the given name
        /// </summary>
        /// <param name="name"></param>
        /// <returns>ObjectId.Null when no parcel has the name</returns>
        internal static ObjectId GetParcelIdByName(string name)
        {
            ObjectId found = ObjectId.Null;

            using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // GetParcelIds opens and commits its own transaction while this one is still open.
                foreach (ObjectId parcelId in GetParcelIds())
                {
                    Parcel parcel = tr.GetObject(parcelId, OpenMode.ForRead) as Parcel;
                    // The comparison is exact and case-sensitive. With duplicate names, the first
                    // match in site order wins.
                    if (parcel.Name == name)
                    {
                        found = parcelId;
                        break;
                    }
                }
                tr.Commit();
            }

            return found;
        }
    }
}
