// Stand-in for the host's alignment end points (Autodesk.Civil.DatabaseServices.Alignment.StartPoint, EndPoint), from its entities.
using System;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Alignment
    {
        public Point3d StartPoint => Entities.Count == 0 ? throw new InvalidOperationException("Alignment " + Name + " has no entity.") : Entities.First().StartPoint;

        public Point3d EndPoint => Entities.Count == 0 ? throw new InvalidOperationException("Alignment " + Name + " has no entity.") : Entities.Last().EndPoint;
    }
}
