/*
 * Collects parcel names from the active drawing, opening each id read-only inside one transaction
 * and returning the names in the order of the ids, or an empty list for an empty collection.
 */
using System.Collections.Generic;

using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;

using Autodesk.Civil.DatabaseServices;

namespace DalnoLio.Civil3D
{
    partial class Parcels_Support
    {
        internal static System.Collections.Generic.List<string> GetParcelNames(ObjectIdCollection objectIds)
        {
            List<string> parcelNames = new List<string>();

            using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId oid in objectIds)
                {
                    // Every id must refer to a Parcel: the as cast gives null for any other
                    // object, and reading Name on the next line would then throw.
                    Parcel parcel = (tr.GetObject(oid, OpenMode.ForRead) as Parcel);
                    parcelNames.Add(parcel.Name);
                }
            }

            return parcelNames;
        }
    }
}
