// Stand-in for the host's Civil folders (Autodesk.Civil.DatabaseServices.Folder, FolderUtil): the prospector's folder
// tree held in the drawing, one root folder per kind of object.
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.DatabaseServices
{
    // a folder: its name, under its parent folder (its owner); a root folder names the kind of object it holds
    public partial class Folder : DBObject
    {
        // characters a Civil object name cannot hold
        private static readonly char[] restrictedCharacters = { '<', '>', '/', '\\', '"', ':', ';', '?', '*', '|', ',', '=', '`' };

        public string Name { get; set; } = "";
        public string RootOf { get; set; } = "";

        // the folder at the path (folder names joined by '\') under this one, or the null id
        public ObjectId GetFolder(string path)
        {
            ObjectId id = ObjectId;
            foreach (string name in path.Split('\\'))
            {
                Folder child = Database.OwnedBy(id).OfType<Folder>()
                    .FirstOrDefault(f => !f.IsErased && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                if (child == null)
                {
                    return ObjectId.Null;
                }
                id = child.ObjectId;
            }
            return id;
        }

        // a new folder under this one; the name must be new here and free of restricted characters
        public ObjectId CreateFolder(string name)
        {
            if (string.IsNullOrWhiteSpace(name) || name.IndexOfAny(restrictedCharacters) >= 0 || !GetFolder(name).IsNull)
            {
                throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput);
            }
            return Database.Add(new Folder { Name = name }, ObjectId);
        }
    }

    public static partial class FolderUtil
    {
        public static ObjectId GetAlignmentRootFolder(AlignmentType alignmentType, Database db) => RootFolder("Alignment " + alignmentType, db);

        public static ObjectId GetNonAlignmentRootFolder(RXClass rxClass, Database db) => RootFolder(rxClass.DxfName, db);

        // each kind of object has one root folder in the drawing, made the first time it is asked for
        private static ObjectId RootFolder(string kind, Database db)
        {
            Folder root = db.Objects.OfType<Folder>().FirstOrDefault(f => !f.IsErased && f.RootOf == kind);
            return root != null ? root.ObjectId : db.Add(new Folder { RootOf = kind }, ObjectId.Null);
        }
    }
}
