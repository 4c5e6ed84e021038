// Stand-in for the host's layers and linetypes (Autodesk.AutoCAD.DatabaseServices): layer records, line weights,
// the linetype table, adding records to a table and purging what nothing uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Colors;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum LineWeight
    {
        ByLineWeightDefault = -3,
        ByLayer = -1,
        LineWeight018 = 18,
        LineWeight025 = 25,
        LineWeight040 = 40
    }

    public partial class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;
        public ObjectId LinetypeObjectId { get; set; }
        public string Description { get; set; }
        public bool IsOff { get; set; }
        public bool IsFrozen { get; set; }
        public bool IsLocked { get; set; }
        public bool IsPlottable { get; set; } = true;
        public string PlotStyleName { get; set; }
        public Transparency Transparency { get; set; } = new Transparency();
    }

    public partial class LinetypeTable : SymbolTable
    {
    }

    public partial class LinetypeTableRecord : SymbolTableRecord
    {
    }

    public abstract partial class SymbolTable
    {
        public bool Has(ObjectId id) => Records().Any(r => r.ObjectId == id);

        // puts the record in the drawing, owned by this table
        public ObjectId Add(SymbolTableRecord value)
        {
            if (string.IsNullOrEmpty(value.Name) || Has(value.Name))
            {
                throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput);
            }
            return Database.Add(value, ObjectId);
        }
    }

    public sealed partial class Database
    {
        // the drawing's linetype table (put in the drawing the first time it is asked for)
        public ObjectId LinetypeTableId => TableId<LinetypeTable>();

        // takes out of the ids those of objects the drawing uses: an object another one refers to by id or owns (a block
        // is not used by its own entities), a layer an entity is on, the current layer, the layers 0 and Defpoints, a
        // linetype an entity names, the linetypes ByLayer, ByBlock and Continuous, and the text style Standard
        public void Purge(ObjectIdCollection ids)
        {
            List<DBObject> all = objects.Values.ToList();
            HashSet<ObjectId> referenced = new HashSet<ObjectId>();
            foreach (DBObject obj in all)
            {
                if (!obj.OwnerId.IsNull && !(obj is Entity))
                {
                    referenced.Add(obj.OwnerId);
                }
                foreach (PropertyInfo property in DwgFile.IdProperties(obj.GetType()))
                {
                    referenced.Add((ObjectId)property.GetValue(obj));
                }
            }
            HashSet<string> layersInUse = new HashSet<string>(all.OfType<Entity>().Select(e => e.Layer), StringComparer.OrdinalIgnoreCase)
                { "0", "Defpoints", (string)ApplicationServices.Application.GetSystemVariable("CLAYER") };
            HashSet<string> linetypesInUse = new HashSet<string>(all.OfType<Entity>().Select(e => e.Linetype), StringComparer.OrdinalIgnoreCase) { "ByLayer", "ByBlock", "Continuous" };
            ids.RemoveAll(id => referenced.Contains(id) || (Find(id.Handle.Value) is LayerTableRecord layer && layersInUse.Contains(layer.Name))
                || (Find(id.Handle.Value) is LinetypeTableRecord linetype && linetypesInUse.Contains(linetype.Name))
                || (Find(id.Handle.Value) is TextStyleTableRecord style && style.Name == "Standard"));
        }
    }
}
