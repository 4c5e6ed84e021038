/*
 * Copies block definitions into the active drawing and puts masks under the content of block
 * definitions. InsertBlocksFromFile reads a drawing file into a side database, gathers its named
 * block definitions and clones them into the active drawing, overwriting any with the same name.
 * AddMaskToBlockRef takes the pickfirst selection or prompts for block references, and calls
 * Layers_Support.CreateLayer for the mask layer. For each reference's definition it then erases
 * any earlier mask solid, measures the remaining entities and adds a new solid at the bottom of
 * the draw order.
 */
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace DalnoLio.Acad
{
    public static class Blocks
    {
        // copies every block definition of a drawing file into the current drawing, replacing those of the same name
        public static void InsertBlocksFromFile(string sourceFileName, bool showResult = false)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database destDb = doc.Database;

            ObjectIdCollection blockIds = new ObjectIdCollection();

            // A database built without default objects and with no document, used only to read the
            // source file; it is disposed when the using block ends.
            using (Database sourceDb = new Database(false, true))
            {
                try
                {
                    sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");

                    using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                    {
                        BlockTable blkTbl = (BlockTable)tr.GetObject(sourceDb.BlockTableId, OpenMode.ForRead);
                        foreach (ObjectId id in blkTbl)
                        {
                            BlockTableRecord btr = (BlockTableRecord)tr.GetObject(id, OpenMode.ForRead);
                            // Layout blocks and anonymous blocks are left out, so only named block
                            // definitions are cloned.
                            if (!btr.IsLayout && !btr.IsAnonymous) { blockIds.Add(id); }
                        }
                    }

                    IdMapping mapping = new IdMapping();
                    // Replace overwrites a same-named definition in the active drawing with the
                    // source's version.
                    sourceDb.WblockCloneObjects(blockIds, destDb.BlockTableId, mapping, DuplicateRecordCloning.Replace, false);

                    // The count covers every definition sent to the clone, including those that
                    // replaced existing ones.
                    if (showResult) { ed.WriteMessage("\n" + blockIds.Count.ToString() + " Blocks added."); }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    // Only AutoCAD runtime errors are caught here; when showResult is false they
                    // produce no message.
                    if (showResult) { ed.WriteMessage("\nError during copy: " + Ex.Message); }
                }
            }
        }

        // puts a mask (a solid of the mask color on the mask layer, over the block's extents) under the entities of the
        // selected block references' definitions; a mask already there is replaced
        public static void AddMaskToBlockRef(string maskLayerName, Color maskColor)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // A pickfirst selection is used as is and is not filtered to block references, so the
            // null check below skips other entity types.
            PromptSelectionResult selRes = ed.SelectImplied();
            if (selRes.Status != PromptStatus.OK)
            {
                // DXF group code 0 filters by entity type, so this prompt accepts only block
                // references.
                TypedValue[] filterList = new TypedValue[1] { new TypedValue(0, "INSERT") };
                PromptSelectionOptions selOpts = new PromptSelectionOptions();
                selOpts.MessageForAdding = "\nSelect block references to mask: ";
                selRes = ed.GetSelection(selOpts, new SelectionFilter(filterList));
                if (selRes.Status != PromptStatus.OK) { return; }
            }

            Layers_Support.CreateLayer(maskLayerName, maskColor, LineWeight.LineWeight025, null, "Block masks", false);

            int iMasked = 0;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId brefId in selRes.Value.GetObjectIds())
                {
                    BlockReference bref = tr.GetObject(brefId, OpenMode.ForRead) as BlockReference;
                    if (bref == null) { continue; }
                    // Several references to one definition each pass through here, but because the
                    // earlier mask is erased first, the definition ends with a single mask.
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bref.BlockTableRecord, OpenMode.ForWrite);

                    // remove the old mask, then measure what is left
                    Extents3d? ext = null;
                    foreach (ObjectId id in btr)
                    {
                        Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;
                        if (ent == null) { continue; }
                        // A solid on the mask layer is taken as a mask from an earlier run, so it
                        // is erased and kept out of the extents.
                        if (ent is Solid && ent.Layer == maskLayerName) { ent.Erase(); continue; }
                        try
                        {
                            // Entities without geometric extents throw, and the empty catch skips
                            // them.
                            Extents3d e = ent.GeometricExtents;
                            // Extents are merged in the definition's coordinates with Z set to 0;
                            // for example, boxes (0,0)-(4,2) and (1,-1)-(6,3) merge to
                            // (0,-1)-(6,3).
                            ext = ext == null ? e : new Extents3d(
                                new Point3d(System.Math.Min(ext.Value.MinPoint.X, e.MinPoint.X), System.Math.Min(ext.Value.MinPoint.Y, e.MinPoint.Y), 0),
                                new Point3d(System.Math.Max(ext.Value.MaxPoint.X, e.MaxPoint.X), System.Math.Max(ext.Value.MaxPoint.Y, e.MaxPoint.Y), 0));
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception) { }
                    }
                    // A definition with nothing measurable gets no mask and is not counted.
                    if (ext == null) { continue; }

                    Point3d min = ext.Value.MinPoint;
                    Point3d max = ext.Value.MaxPoint;
                    // A Solid takes its third and fourth points along the far edge in the same
                    // direction, so min (0,0) and max (10,5) give corners (0,0), (10,0), (0,5),
                    // (10,5), which fill a rectangle.
                    Solid mask = new Solid(min, new Point3d(max.X, min.Y, 0), new Point3d(min.X, max.Y, 0), max);
                    mask.Layer = maskLayerName;
                    // Color index 256 is ByLayer, so the mask takes the mask layer's color.
                    mask.ColorIndex = 256;
                    btr.AppendEntity(mask);
                    tr.AddNewlyCreatedDBObject(mask, true);

                    DrawOrderTable dot = (DrawOrderTable)tr.GetObject(btr.DrawOrderTableId, OpenMode.ForWrite);
                    // Moving the mask to the bottom of the definition's draw order places it
                    // behind the block's other entities.
                    dot.MoveToBottom(new ObjectIdCollection(new ObjectId[] { mask.ObjectId }));
                    iMasked++;
                }
                tr.Commit();
            }

            ed.WriteMessage("\n" + iMasked.ToString() + " block(s) masked.");
        }
    }
}
