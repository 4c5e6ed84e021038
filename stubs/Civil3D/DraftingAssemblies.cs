// Stand-in for the host's Civil assemblies as drafting sees them (Autodesk.Civil.DatabaseServices): an assembly's groups,
// its subassemblies (by their AssemblyId, each in a named group) drawn by lines and texts around their origin, which they
// explode into.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Assembly
    {
        // one group a group name of its subassemblies, in the order they come
        [XmlIgnore]
        public AssemblyGroupCollection Groups
        {
            get
            {
                AssemblyGroupCollection groups = new AssemblyGroupCollection();
                groups.AddRange(Database.Objects.OfType<Subassembly>().Where(s => s.AssemblyId == ObjectId).Select(s => s.GroupName).Distinct().Select(name => new AssemblyGroup(this, name)));
                return groups;
            }
        }
    }

    public partial class AssemblyGroupCollection : List<AssemblyGroup>
    {
    }

    public partial class AssemblyGroup
    {
        private readonly Assembly assembly;

        internal AssemblyGroup(Assembly assembly, string name)
        {
            this.assembly = assembly;
            Name = name;
        }

        public string Name { get; }

        public ObjectIdCollection GetSubassemblyIds() =>
            new ObjectIdCollection(assembly.Database.Objects.OfType<Subassembly>().Where(s => s.AssemblyId == assembly.ObjectId && s.GroupName == Name).Select(s => s.ObjectId).ToArray());
    }

    public partial class Subassembly
    {
        public Point3d Origin { get; set; }
        public string GroupName { get; set; } = "";

        // what it draws: lines and texts, placed from its origin
        public DBObjectCollection Geometry { get; set; } = new DBObjectCollection();

        // a reference, at the origin, to a new anonymous block of what it draws
        public override void Explode(DBObjectCollection entitySet)
        {
            BlockTable blocks = (BlockTable)Database.BlockTableId.GetObject(OpenMode.ForWrite);
            int number = 1;
            while (blocks.Has("*U" + number))
            {
                number++;
            }
            BlockTableRecord block = new BlockTableRecord { Name = "*U" + number };
            ObjectId blockId = blocks.Add(block);
            foreach (AutoCAD.DatabaseServices.Entity entity in Geometry.OfType<AutoCAD.DatabaseServices.Entity>())
            {
                block.AppendEntity((AutoCAD.DatabaseServices.Entity)DwgFile.Copy(entity, Database));
            }
            entitySet.Add(new BlockReference(Origin, blockId));
        }

    }
}
