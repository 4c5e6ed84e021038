/*
 * Finds circles of a given radius tangent to two curves by offsetting each curve by that radius
 * and intersecting the offsets, since every such intersection is a valid center. Circles are
 * offset outward and inward, lines to both sides, and every pair of offsets is intersected.
 * Centers are pooled without duplicates, then turned into new circles on the first circle's normal
 * or on the two lines' common normal.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace DalnoLio.Acad
{
    // circles of a given radius tangent to two curves: their centers lie on the curves' offsets at that radius
    internal static class Tangents
    {
        // tangent to two circles (outside or inside each)
        internal static List<CircularArc3d> GetArcsTangentToCircle(CircularArc3d circle1, CircularArc3d circle2, double radius)
        {
            List<Point3d> centers = new List<Point3d>();
            foreach (double r1 in Offsets(circle1.Radius, radius))
            {
                foreach (double r2 in Offsets(circle2.Radius, radius))
                {
                    // The offset circles are temporary and disposed right after intersecting; only
                    // the points are kept.
                    using (CircularArc3d c1 = new CircularArc3d(circle1.Center, circle1.Normal, r1))
                    using (CircularArc3d c2 = new CircularArc3d(circle2.Center, circle2.Normal, r2))
                    {
                        // For example, radius 2 with circle1 of radius 5 and circle2 of radius 1
                        // gives offsets 7 and 3 against 3 and 1, so four pairs are intersected.
                        AddCenters(centers, c1.IntersectWith(c2));
                    }
                }
            }
            return Circles(centers, circle1.Normal, radius);
        }

        // tangent to a circle and a line
        internal static List<CircularArc3d> GetArcsTangentToLine(CircularArc3d circle, Line3d line, double radius)
        {
            List<Point3d> centers = new List<Point3d>();
            foreach (double r in Offsets(circle.Radius, radius))
            {
                using (CircularArc3d c = new CircularArc3d(circle.Center, circle.Normal, r))
                {
                    foreach (Curve3d offset in LineOffsets(line, circle.Normal, radius))
                    {
                        AddCenters(centers, c.IntersectWith(offset));
                    }
                }
            }
            return Circles(centers, circle.Normal, radius);
        }

        // tangent to two lines
        internal static List<CircularArc3d> GetArcsTangentToLine(Line3d line1, Line3d line2, double radius)
        {
            // Parallel directions give a near-zero cross product and no plane to offset in, so the
            // input is rejected.
            Vector3d normal = line1.Direction.CrossProduct(line2.Direction);
            if (normal.Length < 1e-12) { throw new Autodesk.AutoCAD.Runtime.Exception(Autodesk.AutoCAD.Runtime.ErrorStatus.InvalidInput); }
            normal = normal.GetNormal();
            List<Point3d> centers = new List<Point3d>();
            // Two crossing lines give four offset pairs, and so up to four centers, one per
            // corner.
            foreach (Curve3d offset1 in LineOffsets(line1, normal, radius))
            {
                foreach (Curve3d offset2 in LineOffsets(line2, normal, radius))
                {
                    AddCenters(centers, offset1.IntersectWith(offset2));
                }
            }
            return Circles(centers, normal, radius);
        }

        // radii of the circles, concentric with one of radius r, on which centers at distance radius from it lie
        private static IEnumerable<double> Offsets(double r, double radius)
        {
            yield return r + radius;
            // When r equals radius the inner offset would shrink to a point, so it is skipped; r 5
            // with radius 2 yields 7 and 3.
            if (Math.Abs(r - radius) > 1e-10) { yield return Math.Abs(r - radius); }
        }

        private static IEnumerable<Curve3d> LineOffsets(Line3d line, Vector3d normal, double radius)
        {
            // A negative distance offsets to the other side; Extend keeps each offset unbounded so
            // it can reach the other curve.
            yield return line.GetTrimmedOffset(radius, normal, OffsetCurveExtensionType.Extend)[0];
            yield return line.GetTrimmedOffset(-radius, normal, OffsetCurveExtensionType.Extend)[0];
        }

        private static void AddCenters(List<Point3d> centers, Point3d[] points)
        {
            // A null array (no intersection) adds nothing.
            if (points == null) { return; }
            foreach (Point3d point in points)
            {
                // Duplicates within global tolerance are dropped, so touching offsets produce one
                // circle, not two.
                if (!centers.Exists(c => c.IsEqualTo(point, Tolerance.Global))) { centers.Add(point); }
            }
        }

        private static List<CircularArc3d> Circles(List<Point3d> centers, Vector3d normal, double radius)
        {
            return centers.ConvertAll(c => new CircularArc3d(c, normal, radius));
        }
    }
}
