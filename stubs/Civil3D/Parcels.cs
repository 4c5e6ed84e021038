// Stand-in for the host's sites and parcels (Autodesk.Civil.DatabaseServices.Site, Parcel): parcels held with their site
// and boundary, their area computed from the boundary.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Site : Entity
    {
        public ObjectIdCollection GetParcelIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<Parcel>().Where(p => p.SiteId == ObjectId).Select(p => p.ObjectId));
            return ids;
        }
    }

    // a corner of a parcel's boundary
    public partial class ParcelVertex
    {
        public Point3d Location { get; set; }
    }

    // a parcel: its site and its closed boundary (corners in order)
    public partial class Parcel : Entity
    {
        public ObjectId SiteId { get; set; }
        public List<ParcelVertex> Boundary { get; set; } = new List<ParcelVertex>();

        public Point3d StartPoint => Boundary.Count == 0 ? throw new InvalidOperationException("Parcel " + Name + " has no boundary.") : Boundary[0].Location;

        // the plan area enclosed by the boundary (shoelace formula)
        public double Area
        {
            get
            {
                double twice = 0;
                for (int i = 0; i < Boundary.Count; i++)
                {
                    Point3d a = Boundary[i].Location;
                    Point3d b = Boundary[(i + 1) % Boundary.Count].Location;
                    twice += a.X * b.Y - b.X * a.Y;
                }
                return Math.Abs(twice) / 2;
            }
        }
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public sealed partial class CivilDocument
    {
        public ObjectIdCollection GetSiteIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.OfType<Site>().Select(s => s.ObjectId));
            return ids;
        }
    }
}
