/*
 * Block-table helpers for the active drawing: listing named block definitions, finding one by
 * name, and copying one named definition in from a drawing file. Each method opens and ends its
 * own transaction.
 */
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace DalnoLio.Acad
{
    internal static class Blocks_Support
    {
        // names of the drawing's block definitions (no layouts or anonymous blocks)
        internal static List<string> GetBlocknames()
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            List<string> names = new List<string>();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable blkTbl = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                foreach (ObjectId id in blkTbl)
                {
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(id, OpenMode.ForRead);
                    // Same filter as the bulk copy in Blocks: layouts and anonymous blocks are
                    // left out, and names come in block table order.
                    if (!btr.IsLayout && !btr.IsAnonymous) { names.Add(btr.Name); }
                }
                tr.Commit();
            }

            return names;
        }

        // the block definition of that name, or ObjectId.Null
        internal static ObjectId GetIdFromBlockName(string blockName)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable blkTbl = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                // Has is checked first, so a missing name yields ObjectId.Null instead of going
                // through the indexer.
                return blkTbl.Has(blockName) ? blkTbl[blockName] : ObjectId.Null;
            }
        }

        // copies the named block definition of a drawing file into the current drawing (one already there is kept)
        internal static bool InsertBlockFromFile(string sourceFileName, string blockName)
        {
            Database destDb = Application.DocumentManager.MdiActiveDocument.Database;

            using (Database sourceDb = new Database(false, true))
            {
                // There is no try block, so a file that cannot be read throws to the caller
                // instead of returning false.
                sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");

                ObjectIdCollection blockIds = new ObjectIdCollection();
                using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                {
                    BlockTable blkTbl = (BlockTable)tr.GetObject(sourceDb.BlockTableId, OpenMode.ForRead);
                    // False means only that the file lacks the block; returning here still
                    // disposes the transaction and the side database.
                    if (!blkTbl.Has(blockName)) { return false; }
                    blockIds.Add(blkTbl[blockName]);
                }

                IdMapping mapping = new IdMapping();
                // Ignore keeps any same-named definition already in the active drawing, so true is
                // returned even when nothing new was copied.
                sourceDb.WblockCloneObjects(blockIds, destDb.BlockTableId, mapping, DuplicateRecordCloning.Ignore, false);
            }

            return true;
        }
    }
}
