/*
 * Walks the active drawing's model space and block table in one read transaction. It returns, in
 * that order, the ids of Civil entities that are reference objects and the ids of block table
 * records from external references.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace DalnoLio
{
    public static partial class Common
    {
        /// <summary>
        /// Ids of the current drawing's references: the Civil objects in model space taken by data reference, then the xref blocks.
        /// </summary>
        internal static List<ObjectId> GetReferences()
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            List<ObjectId> ids = new List<ObjectId>();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord modelSpace = tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead) as BlockTableRecord;
                foreach (ObjectId id in modelSpace)
                {
                    // The pattern match skips plain AutoCAD entities, which are not Civil
                    // entities.
                    if (tr.GetObject(id, OpenMode.ForRead) is Autodesk.Civil.DatabaseServices.Entity civilEntity && civilEntity.IsReferenceObject)
                    {
                        ids.Add(id);
                    }
                }

                BlockTable blockTable = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                foreach (ObjectId id in blockTable)
                {
                    // Each record is opened, model and paper space included; those are not
                    // external references and are left out. The ids added are the records' own,
                    // not those of their inserts.
                    if ((tr.GetObject(id, OpenMode.ForRead) as BlockTableRecord).IsFromExternalReference)
                    {
                        ids.Add(id);
                    }
                }
                tr.Commit();
            }
            return ids;
        }
    }
}
