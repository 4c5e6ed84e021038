// Stand-in for the host's Civil 3D surfaces and corridors (Autodesk.Civil.DatabaseServices): the Civil entity's name,
// surfaces and corridors rebuilt when out of date, and the Civil document's lists of them.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices
{
    public abstract partial class Entity
    {
        public string Name { get; set; }
    }

    // a surface; whether it (and its snapshot, when it has one) is out of date is held in the drawing
    public abstract partial class Surface : Entity
    {
        public bool IsOutOfDate { get; set; }
        public bool HasSnapshot { get; set; }
        public bool IsSnapshotOutOfDate { get; set; }

        public virtual void Rebuild()
        {
            IsOutOfDate = false;
        }

        public void RebuildSnapshot()
        {
            if (!HasSnapshot)
            {
                throw new InvalidOperationException("Surface " + Name + " has no snapshot.");
            }
            IsSnapshotOutOfDate = false;
        }
    }

    // a surface a corridor builds: its name and the surface object
    public partial class CorridorSurface
    {
        public string Name { get; set; }
        public ObjectId SurfaceId { get; set; }
    }

    public partial class CorridorSurfaceCollection : List<CorridorSurface>
    {
    }

    // a corridor; whether it is out of date is held in the drawing
    public partial class Corridor : Entity
    {
        public bool IsOutOfDate { get; set; }
        private CorridorSurfaceCollection corridorSurfaces = new CorridorSurfaceCollection();

        // the collection knows its corridor (it makes the surfaces' objects in the corridor's drawing)
        public CorridorSurfaceCollection CorridorSurfaces
        {
            get
            {
                corridorSurfaces.Corridor = this;
                return corridorSurfaces;
            }
            set => corridorSurfaces = value;
        }

        public void Rebuild()
        {
            IsOutOfDate = false;
        }
    }

    // the drawing's corridors by name
    public sealed partial class CorridorCollection
    {
        private readonly Database database;

        internal CorridorCollection(Database database)
        {
            this.database = database;
        }

        public ObjectId this[string name] =>
            database.Objects.OfType<Corridor>().FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))?.ObjectId
            ?? throw new ArgumentException("No corridor named " + name);
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public sealed partial class CivilDocument
    {
        public CorridorCollection CorridorCollection => new CorridorCollection(Database);

        public ObjectIdCollection GetSurfaceIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<Surface>().Select(s => s.ObjectId));
            return ids;
        }
    }
}
