// Stand-in for the host's layer filters (Autodesk.AutoCAD.LayerManager) and layer states (DatabaseServices), both held in the drawing
// (owned by its layer table).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.LayerManager
{
    // a layer property filter: FilterExpression is terms FIELD=="pattern" (fields NAME and COLOR, patterns with * and ?)
    // joined by AND and OR; an empty expression lets every layer through. Its nested filters are the filters it owns.
    public partial class LayerFilter : DBObject
    {
        // the object the nested filters belong to (the root filter: the layer table)
        private ObjectId nestedOwner;

        public string Name { get; set; }
        public string FilterExpression { get; set; } = "";

        public LayerFilterCollection NestedFilters
        {
            get
            {
                LayerFilterCollection filters = new LayerFilterCollection();
                ObjectId owner = nestedOwner.IsNull ? ObjectId : nestedOwner;
                if (!owner.IsNull)
                {
                    filters.AddRange(owner.Database.OwnedBy(owner).OfType<LayerFilter>());
                }
                return filters;
            }
        }

        internal static LayerFilter Root(Database database) => new LayerFilter { Name = "All", nestedOwner = database.LayerTableId };

        public bool Filter(LayerTableRecord layer)
        {
            if (string.IsNullOrWhiteSpace(FilterExpression))
            {
                return true;
            }
            return Regex.Split(FilterExpression, @"\s+OR\s+", RegexOptions.IgnoreCase)
                .Any(all => Regex.Split(all, @"\s+AND\s+", RegexOptions.IgnoreCase).All(term => Passes(term.Trim(), layer)));
        }

        private static bool Passes(string term, LayerTableRecord layer)
        {
            Match match = Regex.Match(term, "^(\\w+)\\s*==\\s*\"(.*)\"$");
            if (!match.Success)
            {
                throw new FormatException("Layer filter term not understood: " + term);
            }
            string value;
            switch (match.Groups[1].Value.ToUpperInvariant())
            {
                case "NAME":
                    value = layer.Name;
                    break;
                case "COLOR":
                    value = layer.Color.ColorIndex.ToString();
                    break;
                default:
                    throw new FormatException("Layer filter field not known: " + match.Groups[1].Value);
            }
            return EditorInput.Wildcard.IsMatch(value, match.Groups[2].Value);
        }
    }

    public partial class LayerFilterCollection : List<LayerFilter>
    {
    }

    public partial class LayerFilterTree
    {
        internal LayerFilterTree(LayerFilter root)
        {
            Root = root;
        }

        public LayerFilter Root { get; }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    [Flags]
    public enum LayerStateMasks
    {
        None = 0,
        On = 1,
        Frozen = 2,
        Locked = 4,
        Plot = 8,
        NewViewport = 16,
        Color = 32,
        LineType = 64,
        LineWeight = 128,
        PlotStyle = 256,
        CurrentViewport = 512,
        Transparency = 1024
    }

    // a saved layer state: what it saved (Mask) and the saved properties of each layer
    public partial class LayerState : DBObject
    {
        public string Name { get; set; }
        public LayerStateMasks Mask { get; set; }
        public List<LayerStateLayer> Layers { get; set; } = new List<LayerStateLayer>();

        internal LayerState Copy() => new LayerState { Name = Name, Mask = Mask, Layers = Layers.Select(l => l.Copy()).ToList() };
    }

    // one layer's properties in a layer state; the linetype by name, so that a state can go to another drawing
    public partial class LayerStateLayer
    {
        public string Name { get; set; }
        public bool IsOff { get; set; }
        public bool IsFrozen { get; set; }
        public bool IsLocked { get; set; }
        public bool IsPlottable { get; set; }
        public Color Color { get; set; }
        public string Linetype { get; set; }
        public LineWeight LineWeight { get; set; }
        public string PlotStyleName { get; set; }
        public Transparency Transparency { get; set; }

        internal LayerStateLayer Copy() => new LayerStateLayer
        {
            Name = Name,
            IsOff = IsOff,
            IsFrozen = IsFrozen,
            IsLocked = IsLocked,
            IsPlottable = IsPlottable,
            Color = Color == null ? null : new Color { ColorMethod = Color.ColorMethod, ColorIndex = Color.ColorIndex, Red = Color.Red, Green = Color.Green, Blue = Color.Blue },
            Linetype = Linetype,
            LineWeight = LineWeight,
            PlotStyleName = PlotStyleName,
            Transparency = Transparency
        };
    }

    // the layer states of a drawing
    public sealed partial class LayerStateManager
    {
        private readonly Database database;

        internal LayerStateManager(Database database)
        {
            this.database = database;
        }

        private IEnumerable<LayerState> States => database.OwnedBy(database.LayerTableId).OfType<LayerState>();

        private LayerState Find(string name) => States.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        private IEnumerable<LayerTableRecord> Layers => database.OwnedBy(database.LayerTableId).OfType<LayerTableRecord>();

        private LayerState Get(string name) => Find(name) ?? throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput);

        // the drawing holds only its own states: none is hidden or comes from an xref
        public ArrayList GetLayerStateNames(bool includeHidden, bool includeXref) => new ArrayList(States.Select(s => s.Name).ToList());

        // the layers the state saved; inverted: the drawing's layers it did not save
        public ArrayList GetLayerStateLayers(string name, bool invert)
        {
            HashSet<string> saved = new HashSet<string>(Get(name).Layers.Select(l => l.Name), StringComparer.OrdinalIgnoreCase);
            return new ArrayList(invert ? Layers.Select(l => l.Name).Where(n => !saved.Contains(n)).ToList() : saved.ToList());
        }

        public bool DeleteLayerState(string name)
        {
            LayerState state = Find(name);
            state?.Erase();
            return state != null;
        }

        // saves every layer's properties under the name (replacing a state of that name)
        public void SaveLayerState(string name, LayerStateMasks mask, ObjectId viewportId)
        {
            LayerState state = new LayerState { Name = name, Mask = mask };
            foreach (LayerTableRecord layer in Layers)
            {
                LinetypeTableRecord linetype = layer.LinetypeObjectId.IsNull ? null : database.Find(layer.LinetypeObjectId.Handle.Value) as LinetypeTableRecord;
                state.Layers.Add(new LayerStateLayer
                {
                    Name = layer.Name,
                    IsOff = layer.IsOff,
                    IsFrozen = layer.IsFrozen,
                    IsLocked = layer.IsLocked,
                    IsPlottable = layer.IsPlottable,
                    Color = layer.Color,
                    Linetype = linetype?.Name,
                    LineWeight = layer.LineWeight,
                    PlotStyleName = layer.PlotStyleName,
                    Transparency = layer.Transparency
                });
            }
            Put(state.Copy());
        }

        // sets the saved properties (those both saved and asked for) on the drawing's layers of the same names, adding
        // the layers the drawing lacks; layers the state did not save are left as they are
        public void RestoreLayerState(string name, ObjectId viewportId, int restoreFlags, LayerStateMasks mask)
        {
            LayerState state = Get(name);
            LayerStateMasks restore = state.Mask & mask;
            LinetypeTable linetypes = (LinetypeTable)database.Find(database.LinetypeTableId.Handle.Value);
            foreach (LayerStateLayer saved in state.Layers)
            {
                LayerTableRecord layer = Layers.FirstOrDefault(l => string.Equals(l.Name, saved.Name, StringComparison.OrdinalIgnoreCase));
                if (layer == null)
                {
                    layer = new LayerTableRecord { Name = saved.Name };
                    database.Add(layer, database.LayerTableId);
                }
                LayerStateLayer copy = saved.Copy();
                if (restore.HasFlag(LayerStateMasks.On))
                {
                    layer.IsOff = copy.IsOff;
                }
                if (restore.HasFlag(LayerStateMasks.Frozen))
                {
                    layer.IsFrozen = copy.IsFrozen;
                }
                if (restore.HasFlag(LayerStateMasks.Locked))
                {
                    layer.IsLocked = copy.IsLocked;
                }
                if (restore.HasFlag(LayerStateMasks.Plot))
                {
                    layer.IsPlottable = copy.IsPlottable;
                }
                if (restore.HasFlag(LayerStateMasks.Color) && copy.Color != null)
                {
                    layer.Color = copy.Color;
                }
                if (restore.HasFlag(LayerStateMasks.LineType) && copy.Linetype != null && linetypes.Has(copy.Linetype))
                {
                    layer.LinetypeObjectId = linetypes[copy.Linetype];
                }
                if (restore.HasFlag(LayerStateMasks.LineWeight))
                {
                    layer.LineWeight = copy.LineWeight;
                }
                if (restore.HasFlag(LayerStateMasks.PlotStyle))
                {
                    layer.PlotStyleName = copy.PlotStyleName;
                }
                if (restore.HasFlag(LayerStateMasks.Transparency))
                {
                    layer.Transparency = copy.Transparency;
                }
            }
        }

        // copies the named state of another drawing into this one
        public void ImportLayerStateFromDb(string name, Database source)
        {
            Put(source.LayerStateManager.Get(name).Copy());
        }

        // a layer state file (stand-in content) is a drawing file holding the states: each is imported
        public void ImportLayerState(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput);
            }
            using (Database source = new Database(false, true))
            {
                source.ReadDwgFile(fileName, FileShare.Read, true, "");
                foreach (LayerState state in source.LayerStateManager.States.ToList())
                {
                    Put(state.Copy());
                }
            }
        }

        private void Put(LayerState state)
        {
            DeleteLayerState(state.Name);
            database.Add(state, database.LayerTableId);
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public sealed partial class Database
    {
        public LayerManager.LayerFilterTree LayerFilters => new LayerManager.LayerFilterTree(LayerManager.LayerFilter.Root(this));

        public LayerStateManager LayerStateManager => new LayerStateManager(this);
    }
}
