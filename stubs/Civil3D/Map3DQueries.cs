// Stand-in for Map 3D's drawing-side API (Autodesk.Gis.Map, .Project, .Query, .Constants, .DisplayManagement): the project of the
// active drawing with its attached drawings, queries bringing their objects into the drawing, and the display map's elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Gis.Map.Constants;
using Autodesk.Gis.Map.Project;
using Autodesk.Gis.Map.Query;

namespace Autodesk.Gis.Map.Constants
{
    /// <summary>
    /// Imitates Map 3D's project, drawing-set and query API. The active drawing's project keeps a
    /// list of attached drawing paths. A query's Run reads each attached drawing and copies into
    /// the active drawing every model-space object that its condition tree accepts. The display
    /// map's elements are kept as an ordered list of ids.
    /// </summary>
    public enum PropertyType
    {
        GisClass = 6
    }

    public enum JoinOperator
    {
        And = 1,
        Or = 2
    }

    public enum QueryType
    {
        Draw = 2,
        Intersect = 4
    }
}

namespace Autodesk.Gis.Map.Utilities
{
    // the namespace's utilities: the jobs call none
    internal static class Utilities
    {
    }
}

namespace Autodesk.Gis.Map
{
    public partial class MapException : Exception
    {
        public MapException(string message) : base(message)
        {
        }
    }

    public static partial class HostMapApplicationServices
    {
        public static MapApplication Application { get; } = new MapApplication();
    }

    // the Map 3D application: the project of the active drawing, and the drive aliases
    public partial class MapApplication
    {
        private readonly Dictionary<Database, ProjectModel> projects = new Dictionary<Database, ProjectModel>();

        public ProjectModel ActiveProject
        {
            get
            {
                Database database = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                return projects.TryGetValue(database, out ProjectModel project) ? project : projects[database] = new ProjectModel(database);
            }
        }

        public ProjectCollection Projects => new ProjectCollection(projects.Values);
        public Aliases Aliases { get; } = new Aliases();
    }

    public partial class ProjectCollection : List<ProjectModel>
    {
        internal ProjectCollection(IEnumerable<ProjectModel> projects) : base(projects)
        {
        }
    }

    public partial class Aliases
    {
        private readonly Dictionary<string, string> aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void AddAlias(string name, string path)
        {
            if (aliases.ContainsKey(name))
            {
                throw new MapException("Alias already exists: " + name);
            }
            aliases[name] = path;
        }
    }
}

namespace Autodesk.Gis.Map.Project
{
    public partial class ProjectModel
    {
        internal ProjectModel(Database database)
        {
            Database = database;
            DrawingSet = new DrawingSet();
        }

        internal Database Database { get; }
        public DrawingSet DrawingSet { get; }

        public QueryModel CreateQuery() => new QueryModel(this);
    }

    // the drawings attached to the project, by their path
    public partial class DrawingSet
    {
        internal List<string> Drawings { get; } = new List<string>();

        /// <summary>
        /// The path is taken as a plain file path here and nothing is returned, whereas Map 3D
        /// names attached drawings through a drive alias and returns the attached drawing.
        /// </summary>
        public void AttachDrawing(string path)
        {
            if (!File.Exists(path))
            {
                throw new MapException("Drawing not found: " + path);
            }
            if (Drawings.Contains(Path.GetFullPath(path)))
            {
                throw new MapException("Drawing already attached: " + path);
            }
            Drawings.Add(Path.GetFullPath(path));
        }

        public void DetachDrawing(string path)
        {
            if (!Drawings.Remove(Path.GetFullPath(path)))
            {
                throw new MapException("Drawing not attached: " + path);
            }
        }
    }
}

namespace Autodesk.Gis.Map.Query
{
    public abstract partial class Operand
    {
        public JoinOperator JoinOperator { get; set; } = JoinOperator.And;

        internal abstract bool Matches(Entity entity);
    }

    public abstract partial class LocationBoundary
    {
    }

    // every object, wherever it lies
    public partial class AllBoundary : LocationBoundary
    {
        public static AllBoundary Create() => new AllBoundary();
    }

    public partial class LocationCondition : Operand
    {
        public LocationBoundary Boundary { get; set; }

        /// <summary>
        /// Any boundary other than AllBoundary matches no object in this stub, unlike Map 3D, where
        /// a location condition selects objects by where they lie against the boundary.
        /// </summary>
        internal override bool Matches(Entity entity) => Boundary is AllBoundary;
    }

    // the object's class: Image (raster images), Polyline, Text... (its type name otherwise)
    public partial class PropertyCondition : Operand
    {
        public PropertyType PropertyType { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// PropertyType is not read, so every condition compares only the class name, whereas Map
        /// 3D also queries other properties such as layer or color.
        /// </summary>
        internal override bool Matches(Entity entity) =>
            string.Equals(entity is RasterImage ? "Image" : entity.GetType().Name, Value, StringComparison.OrdinalIgnoreCase);
    }

    public partial class QueryBranch : Operand
    {
        private readonly List<Operand> operands = new List<Operand>();

        public QueryBranch(JoinOperator joinOperator)
        {
            JoinOperator = joinOperator;
        }

        public void AppendOperand(Operand operand) => operands.Add(operand);

        internal override bool Matches(Entity entity)
        {
            bool result = true;
            for (int i = 0; i < operands.Count; i++)
            {
                bool match = operands[i].Matches(entity);
                result = i == 0 ? match : operands[i].JoinOperator == JoinOperator.Or ? result || match : result && match;
            }
            return result;
        }
    }

    // a query of the attached drawings: Run brings the objects it finds into the project's drawing (an image with its definition)
    public partial class QueryModel
    {
        private readonly ProjectModel project;
        private QueryBranch branch;

        internal QueryModel(ProjectModel project)
        {
            this.project = project;
        }

        public QueryType Mode { get; set; }

        public void Clear() => branch = null;

        public void Define(QueryBranch queryBranch) => branch = queryBranch;

        /// <summary>
        /// Mode is not read, so every run copies the found objects into the drawing, whereas in Map
        /// 3D other query modes, such as preview or report, do not.
        /// </summary>
        public void Run()
        {
            Database target = project.Database;
            foreach (string drawing in project.DrawingSet.Drawings)
            {
                using (Database source = new Database(false, true))
                {
                    source.ReadDwgFile(drawing, FileShare.Read, true, "");
                    IdMapping mapping = new IdMapping();
                    foreach (Entity entity in source.OwnedBy(source.ModelSpaceId).OfType<Entity>().Where(e => branch == null || branch.Matches(e)).ToList())
                    {
                        if (entity is RasterImage image && image.ImageDefId.IsValid)
                        {
                            ObjectId dictionaryId = RasterImageDef.GetImageDictionary(target);
                            target.WblockCloneObjects(new ObjectIdCollection { image.ImageDefId }, dictionaryId.IsNull ? RasterImageDef.CreateImageDictionary(target) : dictionaryId, mapping, DuplicateRecordCloning.Ignore, false);
                        }
                        target.WblockCloneObjects(new ObjectIdCollection { entity.ObjectId }, target.ModelSpaceId, mapping, DuplicateRecordCloning.Ignore, false);
                    }
                }
            }
        }
    }
}

namespace Autodesk.Gis.Map.DisplayManagement
{
    public abstract partial class Item : DBObject
    {
        public string Name { get; set; }
    }

    // a layer's element of the display map
    public partial class Element : Item
    {
    }

    // the display map of a drawing: its elements in order, the first drawn on top
    public partial class Map : Item
    {
        [XmlIgnore]
        internal List<ObjectId> Items { get; } = new List<ObjectId>();

        // the drawing's display map (made when asked to)
        internal static Map Of(Database database, bool create)
        {
            Map map = database.Objects.OfType<Map>().FirstOrDefault();
            if (map == null && create)
            {
                map = new Map { Name = "Current Map" };
                database.Add(map, ObjectId.Null);
            }
            return map;
        }

        internal void AddElement(string name)
        {
            Element element = new Element { Name = name };
            Database.Add(element, ObjectId);
            Items.Insert(0, element.ObjectId);
        }

        internal void RemoveElement(string name)
        {
            ObjectId id = Items.FirstOrDefault(i => ((Item)i.GetObject(OpenMode.ForRead)).Name == name);
            if (!id.IsNull)
            {
                Items.Remove(id);
                id.GetObject(OpenMode.ForWrite).Erase();
            }
        }

        public IEnumerator NewIterator(bool recurse, bool includeGroups) => Items.ToList().GetEnumerator();

        // moves the item before the one the iterator stands on
        public void MoveItem(ObjectId itemId, IEnumerator moveBefore)
        {
            ObjectId before = (ObjectId)moveBefore.Current;
            Items.Remove(itemId);
            Items.Insert(Items.IndexOf(before) < 0 ? Items.Count : Items.IndexOf(before), itemId);
        }
    }

    // the display manager of a project: the id of its current map
    public partial class DisplayManager
    {
        private readonly ProjectModel project;

        private DisplayManager(ProjectModel project)
        {
            this.project = project;
        }

        public static DisplayManager Create(ProjectModel project) => new DisplayManager(project);

        public ObjectId CurrentMapId(bool createIfNotExists) => Map.Of(project.Database, createIfNotExists)?.ObjectId ?? ObjectId.Null;
    }
}
