// Stand-in for the host's data references (Autodesk.Civil.DatabaseServices): a Civil object taken by reference from
// another drawing (its source file), pressure networks, and synchronizing the references with their sources.
using System;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices
{
    public abstract partial class Entity
    {
        public bool IsReferenceObject { get; set; }

        // the drawing the referenced object comes from (a relative path from this drawing's folder)
        public string SourceFilePath { get; set; } = "";
    }

    public partial class PressureNetwork : Entity
    {
    }

    // what SYNCHRONIZEREFERENCES does: each referenced object takes the data of the object of its kind and name in its
    // source drawing (its own name, reference and what it refers to by id stay)
    internal static partial class DataReferences
    {
        internal static int Synchronize(Database database, Action<string> say)
        {
            int count = 0;
            foreach (Entity reference in database.Objects.OfType<Entity>().Where(e => e.IsReferenceObject).ToList())
            {
                string source = database.ResolvePath(reference.SourceFilePath);
                Entity original = null;
                if (System.IO.File.Exists(source))
                {
                    Database sourceDb = new Database(false, true);
                    sourceDb.ReadDwgFile(source, System.IO.FileShare.Read, false, "");
                    original = sourceDb.Objects.OfType<Entity>().FirstOrDefault(e => e.GetType() == reference.GetType() && e.Name == reference.Name);
                }
                if (original == null)
                {
                    say("\"" + reference.Name + "\" could not be synchronized: not found in " + reference.SourceFilePath + ".");
                    continue;
                }
                Entity copy = (Entity)DwgFile.Copy(original, database);
                foreach (PropertyInfo property in DwgFile.SettableProperties(reference.GetType())
                    .Where(p => p.PropertyType != typeof(ObjectId) && p.Name != "Name" && p.Name != "IsReferenceObject" && p.Name != "SourceFilePath"))
                {
                    property.SetValue(reference, property.GetValue(copy));
                }
                count++;
            }
            say(count + " data reference(s) synchronized.");
            return count;
        }
    }
}
