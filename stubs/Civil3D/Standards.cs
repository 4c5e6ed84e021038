// Stand-in for the host's drawing standards (Autodesk.AutoCAD.DatabaseServices): dictionaries, text and dimension styles,
// multileader and table styles, materials, page setups, named views, and WblockCloneObjects copying them between drawings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum DuplicateRecordCloning
    {
        NotApplicable = 0,
        Ignore = 1,
        Replace = 2
    }

    public enum FileOpenMode
    {
        OpenForReadAndReadShare = 1,
        OpenForReadAndAllShare = 3
    }

    public enum ContentType
    {
        NoneContent = 0,
        BlockContent = 1,
        MTextContent = 2
    }

    // one entry of a dictionary: its key and the object it holds
    public partial class DBDictionaryEntry
    {
        public string Key { get; set; }
        public ObjectId Value { get; set; }
    }

    // objects by key; the entries are the dictionary's own data, so they go to the drawing file with it
    public partial class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        public List<DBDictionaryEntry> Entries { get; set; } = new List<DBDictionaryEntry>();
        public bool TreatElementsAsHard { get; set; }
        public DuplicateRecordCloning MergeStyle { get; set; }

        // the entries whose objects are still in the drawing
        private IEnumerable<DBDictionaryEntry> Live => Entries.Where(e => e.Value.IsValid);

        public bool Contains(string entryName) => Live.Any(e => string.Equals(e.Key, entryName, StringComparison.OrdinalIgnoreCase));

        public ObjectId GetAt(string entryName)
        {
            DBDictionaryEntry entry = Live.FirstOrDefault(e => string.Equals(e.Key, entryName, StringComparison.OrdinalIgnoreCase));
            return entry != null ? entry.Value : throw new AcRx.Exception(AcRx.ErrorStatus.KeyNotFound);
        }

        // puts the object in the drawing (when it is not yet) under the key, in place of what the key held
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            if (newValue.ObjectId.IsNull)
            {
                Database.Add(newValue, ObjectId);
            }
            Entries.RemoveAll(e => string.Equals(e.Key, searchKey, StringComparison.OrdinalIgnoreCase));
            Entries.Add(new DBDictionaryEntry { Key = searchKey, Value = newValue.ObjectId });
            return newValue.ObjectId;
        }

        internal string KeyOf(ObjectId id) => Live.FirstOrDefault(e => e.Value == id)?.Key;

        public IEnumerator<DBDictionaryEntry> GetEnumerator() => Live.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class TextStyleTable : SymbolTable
    {
    }

    public partial class TextStyleTableRecord : SymbolTableRecord
    {
        public string FileName { get; set; } = "txt.shx";
        public double TextSize { get; set; }
    }

    public partial class DimStyleTable : SymbolTable
    {
    }

    public partial class DimStyleTableRecord : SymbolTableRecord
    {
    }

    public partial class ViewTable : SymbolTable
    {
    }

    public partial class ViewTableRecord
    {
        public bool IsPaperspaceView { get; set; }
        public double LensLength { get; set; } = 50;
        public bool PerspectiveEnabled { get; set; }
        public bool FrontClipAtEye { get; set; } = true;
        public double FrontClipDistance { get; set; }
        public bool FrontClipEnabled { get; set; }
        public double BackClipDistance { get; set; }
        public bool BackClipEnabled { get; set; }
    }

    public partial class MLeaderStyle : DBObject
    {
        public string Name { get; set; }
        public ContentType ContentType { get; set; } = ContentType.MTextContent;
        public ObjectId BlockId { get; set; }
    }

    public partial class TableStyle : DBObject
    {
        public string Name { get; set; }
    }

    public partial class Material : DBObject
    {
        public string Name { get; set; }
    }

    // a named page setup
    public partial class PlotSettings : DBObject
    {
        private PlotSettings()
        {
        }

        public PlotSettings(bool modelType)
        {
            ModelType = modelType;
        }

        public bool ModelType { get; set; }
        public string PlotSettingsName { get; set; } = "";
        public string PlotConfigurationName { get; set; } = "None";
        public string CanonicalMediaName { get; set; } = "";

        // takes every setting of the other page setup (a layout keeps its name and block)
        public void CopyFrom(DBObject otherObject)
        {
            foreach (System.Reflection.PropertyInfo property in DwgFile.SettableProperties(typeof(PlotSettings)))
            {
                property.SetValue(this, property.GetValue(otherObject));
            }
        }

        // the drawing's page setups hold this one under its name, in place of one of the same name
        public void AddToPlotSettingsDictionary(Database towhichDb)
        {
            DBDictionary setups = (DBDictionary)towhichDb.Find(towhichDb.PlotSettingsDictionaryId.Handle.Value);
            if (setups.Contains(PlotSettingsName))
            {
                setups.GetAt(PlotSettingsName).GetObject(OpenMode.ForWrite).Erase();
            }
            setups.SetAt(PlotSettingsName, this);
        }
    }

    public sealed partial class IdPair
    {
        internal IdPair(ObjectId key, ObjectId value, bool isCloned)
        {
            Key = key;
            Value = value;
            IsCloned = isCloned;
        }

        public ObjectId Key { get; }
        public ObjectId Value { get; }
        public bool IsCloned { get; }
    }

    // what a clone made of each source object
    public sealed partial class IdMapping : IEnumerable<IdPair>, IDisposable
    {
        private readonly Dictionary<ObjectId, IdPair> pairs = new Dictionary<ObjectId, IdPair>();

        public IdPair this[ObjectId key] => pairs[key];

        internal bool Has(ObjectId key) => pairs.ContainsKey(key);

        internal void Add(IdPair pair)
        {
            pairs[pair.Key] = pair;
        }

        public IEnumerator<IdPair> GetEnumerator() => pairs.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
        }
    }

    public abstract partial class SymbolTable
    {
        public DuplicateRecordCloning MergeStyle { get; set; }
    }

    public sealed partial class Database
    {
        public double Textsize { get; set; } = 0.2;

        public ObjectId TextStyleTableId => TableId<TextStyleTable>();
        public ObjectId DimStyleTableId => TableId<DimStyleTable>();
        public ObjectId ViewTableId => TableId<ViewTable>();

        public ObjectId TableStyleDictionaryId => DictionaryId("ACAD_TABLESTYLE");
        public ObjectId MaterialDictionaryId => DictionaryId("ACAD_MATERIAL");
        public ObjectId MLeaderStyleDictionaryId => DictionaryId("ACAD_MLEADERSTYLE");
        public ObjectId PlotSettingsDictionaryId => DictionaryId("ACAD_PLOTSETTINGS");

        public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password)
        {
            ReadDwgFile(fileName, FileShare.Read, allowCPConversion, password);
        }

        // the drawing's table of the kind (put in the drawing the first time it is asked for)
        internal ObjectId TableId<T>() where T : SymbolTable, new()
        {
            T table = objects.Values.OfType<T>().FirstOrDefault();
            return table != null ? table.ObjectId : Add(new T(), ObjectId.Null);
        }

        // the named objects dictionary's entry of that key (a dictionary put there the first time it is asked for)
        internal ObjectId DictionaryId(string key)
        {
            DBDictionary named = objects.Values.OfType<DBDictionary>().FirstOrDefault(d => d.OwnerId.IsNull) ?? (DBDictionary)Find(Add(new DBDictionary(), ObjectId.Null).Handle.Value);
            return named.Contains(key) ? named.GetAt(key) : named.SetAt(key, new DBDictionary());
        }

        // copies the objects of another drawing into the owner (a symbol table or dictionary, none for Civil styles) of this one. A
        // record, entry or style of the same name is left (Ignore) or takes the source's properties (Replace); the ids the copies
        // hold are translated once all are copied, and the table records they name come along.
        public void WblockCloneObjects(ObjectIdCollection identifiers, ObjectId id, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            if (!id.IsNull && id.Database != this)
            {
                // called on the source drawing: the copies go to the owner's drawing
                id.Database.WblockCloneObjects(identifiers, id, mapping, cloning, deferTranslation);
                return;
            }
            DBObject owner = id.IsNull ? null : Find(id.Handle.Value) ?? throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput);
            List<KeyValuePair<DBObject, DBObject>> copies = new List<KeyValuePair<DBObject, DBObject>>();
            foreach (ObjectId sourceId in identifiers)
            {
                Clone(sourceId, owner, mapping, cloning, copies);
            }
            TranslateCopies(mapping, copies);
        }

        // the ids each copy holds, named as in this drawing; the list grows while the records they name are brought along
        private void TranslateCopies(IdMapping mapping, List<KeyValuePair<DBObject, DBObject>> copies)
        {
            for (int i = 0; i < copies.Count; i++)
            {
                foreach (System.Reflection.PropertyInfo property in DwgFile.IdProperties(copies[i].Key.GetType()))
                {
                    property.SetValue(copies[i].Value, Translate((ObjectId)property.GetValue(copies[i].Key), mapping, copies));
                }
            }
        }

        private ObjectId Clone(ObjectId sourceId, DBObject owner, IdMapping mapping, DuplicateRecordCloning cloning, List<KeyValuePair<DBObject, DBObject>> copies)
        {
            if (mapping.Has(sourceId))
            {
                return mapping[sourceId].Value;
            }
            DBObject source = sourceId.Database.Find(sourceId.Handle.Value) ?? throw new AcRx.Exception(AcRx.ErrorStatus.UnknownHandle);
            string key = source is SymbolTableRecord record ? record.Name
                : (sourceId.Database.Find(source.OwnerId.Handle.Value) as DBDictionary)?.KeyOf(sourceId);
            DBObject existing = owner is SymbolTable table ? (key != null && table.Has(key) ? Find(table[key].Handle.Value) : null)
                : owner is DBDictionary dictionary ? (key != null && dictionary.Contains(key) ? Find(dictionary.GetAt(key).Handle.Value) : null)
                : owner == null && source is Civil.DatabaseServices.Styles.StyleBase style ? Objects.OfType<Civil.DatabaseServices.Styles.StyleBase>()
                    .FirstOrDefault(s => s.OwnerId.IsNull && s.GetType() == style.GetType() && string.Equals(s.Name, style.Name, StringComparison.OrdinalIgnoreCase))
                : null;
            if (existing != null && cloning == DuplicateRecordCloning.Ignore)
            {
                mapping.Add(new IdPair(sourceId, existing.ObjectId, false));
                return existing.ObjectId;
            }
            DBObject copy = (DBObject)DwgFile.Copy(source, this);
            DBObject target = existing ?? copy;
            if (existing != null)
            {
                foreach (System.Reflection.PropertyInfo property in DwgFile.SettableProperties(copy.GetType()))
                {
                    property.SetValue(existing, property.GetValue(copy));
                }
                foreach (DBObject child in OwnedBy(existing.ObjectId).ToList())
                {
                    child.Erase();
                }
            }
            else if (owner is DBDictionary entries)
            {
                entries.SetAt(key, copy);
            }
            else
            {
                Add(copy, owner?.ObjectId ?? ObjectId.Null);
            }
            mapping.Add(new IdPair(sourceId, target.ObjectId, true));
            copies.Add(new KeyValuePair<DBObject, DBObject>(source, target));
            // the objects it owns (a block's entities)
            foreach (DBObject child in sourceId.Database.OwnedBy(sourceId).ToList())
            {
                Clone(child.ObjectId, target, mapping, cloning, copies);
            }
            return target.ObjectId;
        }

        // the id in this drawing of what a source id names: a record or style of the same name, brought along when missing
        private ObjectId Translate(ObjectId sourceId, IdMapping mapping, List<KeyValuePair<DBObject, DBObject>> copies)
        {
            DBObject source = sourceId.IsNull ? null : sourceId.Database.Find(sourceId.Handle.Value);
            DBObject sourceOwner = source == null ? null : sourceId.Database.Find(source.OwnerId.Handle.Value);
            if (sourceOwner is SymbolTable)
            {
                return Clone(sourceId, Find(TableIdOf(sourceOwner.GetType()).Handle.Value), mapping, DuplicateRecordCloning.Ignore, copies);
            }
            return mapping.Has(sourceId) ? mapping[sourceId].Value : ObjectId.Null;
        }

        private ObjectId TableIdOf(Type tableType) =>
            (ObjectId)typeof(Database).GetMethod(nameof(TableId), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).MakeGenericMethod(tableType).Invoke(this, null);
    }

    internal static partial class DwgFile
    {
        // a copy of an object for another drawing, made as the drawing file would write and read it back
        internal static object Copy(object item, Database into) => ReadItem(into, WriteItem(item));
    }
}
