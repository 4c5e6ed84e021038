// Stand-in for the host's drafting commands the plug-ins send: LINE and PLINE (drawn with the current layer, linetype and
// linetype scale), ZOOM Extents, and -PURGE All.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace AcCoreConsole
{
    public partial class HostConsole
    {
        // the points answered, until Enter or Esc
        private List<Point3d> AskPoints(string first, string next)
        {
            List<Point3d> points = new List<Point3d>();
            while (true)
            {
                PromptPointResult result = Document.Editor.GetPoint(new PromptPointOptions(points.Count == 0 ? first : next) { AllowNone = true });
                if (result.Status != PromptStatus.OK)
                {
                    return points;
                }
                points.Add(result.Value);
            }
        }

        // an entity of the current space on the current layer, with the current linetype and linetype scale
        private void AddCurrent(Entity entity)
        {
            string linetype = (string)Application.GetSystemVariable("CELTYPE");
            entity.Layer = (string)Application.GetSystemVariable("CLAYER");
            entity.Linetype = linetype.Equals("BYLAYER", StringComparison.OrdinalIgnoreCase) ? "ByLayer" : linetype.Equals("BYBLOCK", StringComparison.OrdinalIgnoreCase) ? "ByBlock" : linetype;
            entity.LinetypeScale = Convert.ToDouble(Application.GetSystemVariable("CELTSCALE"));
            using (Transaction tr = Document.Database.TransactionManager.StartTransaction())
            {
                ((BlockTableRecord)tr.GetObject(Document.Database.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(entity);
                tr.Commit();
            }
        }

        // LINE: one line from each point answered to the next
        private void DrawLines(string args)
        {
            List<Point3d> points = AskPoints("Specify first point", "Specify next point");
            for (int i = 1; i < points.Count; i++)
            {
                AddCurrent(new Line(points[i - 1], points[i]));
            }
        }

        // PLINE: one polyline through the points answered
        private void DrawPolyline(string args)
        {
            List<Point3d> points = AskPoints("Specify start point", "Specify next point");
            if (points.Count > 1)
            {
                Polyline polyline = new Polyline();
                // Only X and Y are kept, and every bulge and width is zero; PLINE also offers arc
                // and width options, which this stub never asks for.
                points.ForEach(p => polyline.AddVertexAt(polyline.NumberOfVertices, new Point2d(p.X, p.Y), 0, 0, 0));
                AddCurrent(polyline);
            }
        }

        private void ZoomExtents()
        {
            List<Extents3d> boxes = Document.Database.OwnedBy(Document.Database.ModelSpaceId).OfType<Entity>().Select(e => e.Bounds).Where(b => b.HasValue).Select(b => b.Value).ToList();
            if (boxes.Count > 0)
            {
                double minX = boxes.Min(b => b.MinPoint.X), minY = boxes.Min(b => b.MinPoint.Y), maxX = boxes.Max(b => b.MaxPoint.X), maxY = boxes.Max(b => b.MaxPoint.Y);
                Document.Editor.View.CenterPoint = new Point2d((minX + maxX) / 2, (minY + maxY) / 2);
                Document.Editor.View.Height = Math.Max(maxY - minY, (maxX - minX) * Document.Editor.View.Height / Document.Editor.View.Width);
            }
        }

        // -PURGE: the kind (All only), the names (Enter: all) and whether to verify each; deletes the blocks, layers, linetypes
        // and text styles nothing uses, pass after pass until none is left
        private void Purge(string args)
        {
            Editor ed = Document.Editor;
            string kind = args.Length > 0 ? args : ed.GetString(new PromptStringOptions("Enter type of unused objects to purge [All]")).StringResult;
            // The names and verify answers are read but ignored, so every unused record is deleted
            // without asking, where -PURGE keeps to the names given and asks about each one when
            // verification is on.
            ed.GetString(new PromptStringOptions("Enter name(s) to purge <*>"));
            ed.GetString(new PromptStringOptions("Verify each name to be purged? [Yes/No] <Y>"));
            if (kind == null || !kind.TrimStart('_').StartsWith("A", StringComparison.OrdinalIgnoreCase))
            {
                output.WriteLine("Only All is known here.");
                return;
            }
            Database db = Document.Database;
            int deleted = 0;
            while (true)
            {
                ObjectIdCollection ids = new ObjectIdCollection();
                // Only blocks, layers, linetypes and text styles are purged; -PURGE All also
                // removes unused dimension styles and other named objects.
                foreach (ObjectId tableId in new[] { db.BlockTableId, db.LayerTableId, db.LinetypeTableId, db.TextStyleTableId })
                {
                    ids.AddRange(db.OwnedBy(tableId).OfType<SymbolTableRecord>().Where(r => !(r is BlockTableRecord block && block.IsLayout)).Select(r => r.ObjectId));
                }
                db.Purge(ids);
                if (ids.Count == 0)
                {
                    break;
                }
                foreach (ObjectId id in ids)
                {
                    SymbolTableRecord record = (SymbolTableRecord)id.GetObject(OpenMode.ForWrite);
                    output.WriteLine("Deleting " + record.GetType().Name.Replace("TableRecord", "").ToLowerInvariant() + " \"" + record.Name + "\".");
                    record.Erase();
                    deleted++;
                }
            }
            output.WriteLine(deleted + " items deleted.");
        }
    }
}
