/*
 * Reads corridors of the active Civil 3D drawing for a dialog's lists and moves the subassembly
 * targets of one baseline region between the drawing and a CSV file. Each method opens its own
 * transaction on the active document and finds the corridor by name. Baselines and regions are
 * then found by index, so those indexes must come from the lists that
 * GetCorridorBaselineObjectNames and GetCorridorBaselineRegionLimits return for the same corridor.
 * AssignCrdrTargets either exports the region's targets or matches CSV rows to them. It draws
 * candidate objects from Candidates and filters offset and elevation targets through
 * WithinDistance, while ZoomtoRegion frames the view around points that RegionPoints samples.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Corridor lookups and the assignment of subassembly targets (AssignCrdrTargetsModalDialog).
    /// A targets CSV holds a header, then one row a target: Subassembly,Target,Type,Objects (object names or wildcards separated by ';').
    /// </summary>
    internal static class Corridors_Support
    {
        internal static List<string> GetCorridorNames()
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            List<string> names = new List<string>();
            // The transaction only reads, and names come back in the order the corridor collection
            // enumerates them.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in CivilApplication.ActiveDocument.CorridorCollection)
                {
                    names.Add((tr.GetObject(id, OpenMode.ForRead) as Corridor).Name);
                }
                tr.Commit();
            }
            return names;
        }

        /// <summary>
        /// Each baseline of the corridor as "Alignment - Profile", or its feature line's name.
        /// </summary>
        internal static List<string> GetCorridorBaselineObjectNames(string corridorName)
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            List<string> names = new List<string>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Indexing the collection by name gives the corridor's id, and this list follows
                // Baselines order, so each position is the baselineIndex the other methods take.
                Corridor corridor = tr.GetObject(CivilApplication.ActiveDocument.CorridorCollection[corridorName], OpenMode.ForRead) as Corridor;
                foreach (Baseline baseline in corridor.Baselines)
                {
                    // A baseline built on a feature line is listed by that name alone; otherwise
                    // the alignment and profile names are joined.
                    if (!baseline.FeatureLineId.IsNull)
                    {
                        names.Add((tr.GetObject(baseline.FeatureLineId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Entity).Name);
                    }
                    else
                    {
                        string alignmentName = (tr.GetObject(baseline.AlignmentId, OpenMode.ForRead) as Alignment).Name;
                        // A baseline with no profile id is listed as the alignment name followed
                        // by " - " and an empty profile part.
                        string profileName = baseline.ProfileId.IsNull ? "" : (tr.GetObject(baseline.ProfileId, OpenMode.ForRead) as Profile).Name;
                        names.Add(alignmentName + " - " + profileName);
                    }
                }
                tr.Commit();
            }
            return names;
        }

        /// <summary>
        /// Each region of the baseline as "Name (start - end)".
        /// </summary>
        internal static List<string> GetCorridorBaselineRegionLimits(string corridorName, int baselineIndex)
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            List<string> limits = new List<string>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Corridor corridor = tr.GetObject(CivilApplication.ActiveDocument.CorridorCollection[corridorName], OpenMode.ForRead) as Corridor;
                Baseline baseline = corridor.Baselines[baselineIndex];
                // Without an alignment, stations print as plain numbers with two decimals, so
                // 1234.5 becomes "1234.50"; with one, they are formatted with its station
                // equations.
                Alignment alignment = baseline.AlignmentId.IsNull ? null : tr.GetObject(baseline.AlignmentId, OpenMode.ForRead) as Alignment;
                foreach (BaselineRegion region in baseline.BaselineRegions)
                {
                    string start = alignment == null ? region.StartStation.ToString("0.00") : alignment.GetStationStringWithEquations(region.StartStation);
                    string end = alignment == null ? region.EndStation.ToString("0.00") : alignment.GetStationStringWithEquations(region.EndStation);
                    limits.Add(region.Name + " (" + start + " - " + end + ")");
                }
                tr.Commit();
            }
            return limits;
        }

        /// <summary>
        /// Zooms to the stretch of the baseline's alignment the region covers.
        /// </summary>
        internal static void ZoomtoRegion(string corridorName, int baselineIndex, int regionIndex)
        {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                Corridor corridor = tr.GetObject(CivilApplication.ActiveDocument.CorridorCollection[corridorName], OpenMode.ForRead) as Corridor;
                Baseline baseline = corridor.Baselines[baselineIndex];
                // The region index is the position in the list GetCorridorBaselineRegionLimits
                // builds for the same baseline.
                BaselineRegion region = baseline.BaselineRegions[regionIndex];
                Alignment alignment = baseline.AlignmentId.IsNull ? null : tr.GetObject(baseline.AlignmentId, OpenMode.ForRead) as Alignment;
                if (alignment == null)
                {
                    doc.Editor.WriteMessage("\nThe baseline has no alignment to zoom along.");
                    return;
                }
                // Taking the extremes of 21 samples rather than the two ends keeps the whole curve
                // in view where the alignment bows between them.
                List<Point3d> points = RegionPoints(alignment, region);
                double minX = points.Min(p => p.X), maxX = points.Max(p => p.X);
                double minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);

                ViewTableRecord view = doc.Editor.GetCurrentView();
                view.CenterPoint = new Point2d((minX + maxX) / 2, (minY + maxY) / 2);
                // Each side gets 10% margin and is never below 1.1, so samples lying on a line
                // still give a usable view; a 500 by 0 box becomes 550 by 1.1.
                view.Width = Math.Max(maxX - minX, 1) * 1.1;
                view.Height = Math.Max(maxY - minY, 1) * 1.1;
                doc.Editor.SetCurrentView(view);
                tr.Commit();
            }
        }

        /// <summary>
        /// Assigns the targets of the region from the CSV file (objects of the target's kind named in the row; offset and
        /// elevation targets only when their alignment comes within the search distance of the region, if the baseline has an alignment), or exports them to one.
        /// </summary>
        internal static void AssignCrdrTargets(string corridorName, int baselineIndex, int regionIndex, double searchDistance,
            bool retainTargets, bool rebuild, bool assign, string openPath, string savePath)
        {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // The lock is taken because the corridor is opened for write, its region's targets are
            // replaced and it may be rebuilt.
            using (doc.LockDocument())
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Corridor corridor = tr.GetObject(CivilApplication.ActiveDocument.CorridorCollection[corridorName], OpenMode.ForWrite) as Corridor;
                Baseline baseline = corridor.Baselines[baselineIndex];
                BaselineRegion region = baseline.BaselineRegions[regionIndex];
                // The collection is edited in memory and reaches the region only through
                // SetTargets at the end; the export branch never writes it back.
                SubassemblyTargetInfoCollection targets = region.GetTargets();

                if (!assign)
                {
                    // Export uses the same four-column layout the import reads, so an exported
                    // file can be edited and read back in.
                    List<string> lines = new List<string> { "Subassembly,Target,Type,Objects" };
                    foreach (SubassemblyTargetInfo target in targets)
                    {
                        // Ids that fail IsValid are left out of the row; the remaining names are
                        // joined with ';'.
                        IEnumerable<string> names = target.TargetIds.Cast<ObjectId>().Where(id => id.IsValid)
                            .Select(id => (tr.GetObject(id, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Entity).Name);
                        lines.Add(target.SubassemblyName + "," + target.DisplayName + "," + target.TargetType + "," + string.Join(";", names));
                    }
                    File.WriteAllLines(savePath, lines);
                    // The count is of all targets in the region, including those exported with no
                    // objects.
                    ed.WriteMessage("\n" + targets.Count + " targets exported to " + savePath);
                    tr.Commit();
                    return;
                }

                Alignment baseAlignment = baseline.AlignmentId.IsNull ? null : tr.GetObject(baseline.AlignmentId, OpenMode.ForRead) as Alignment;
                int assigned = 0;
                // The first line is skipped by position, not by content, and blank or
                // whitespace-only lines are ignored.
                foreach (string line in File.ReadAllLines(openPath).Skip(1).Where(l => l.Trim().Length > 0))
                {
                    // Every comma splits, so the Objects column cannot hold a comma; columns past
                    // the fourth are ignored and rows with fewer than four are skipped without a
                    // message.
                    string[] cols = line.Split(',');
                    if (cols.Length < 4)
                    {
                        continue;
                    }
                    // A row matches on subassembly name and target display name, both trimmed and
                    // compared ignoring case; only the first matching target is used.
                    SubassemblyTargetInfo target = targets.FirstOrDefault(t => string.Equals(t.SubassemblyName, cols[0].Trim(), StringComparison.OrdinalIgnoreCase)
                        && string.Equals(t.DisplayName, cols[1].Trim(), StringComparison.OrdinalIgnoreCase));
                    if (target == null)
                    {
                        ed.WriteMessage("\nNo target '" + cols[1] + "' of '" + cols[0] + "' in the region.");
                        continue;
                    }

                    // With retainTargets false the target's current objects are dropped before the
                    // row's objects are added; with true, they stay and new ones are appended.
                    if (!retainTargets)
                    {
                        target.TargetIds.Clear();
                    }

                    foreach (string pattern in cols[3].Split(';').Where(p => p.Trim().Length > 0))
                    {
                        // Only * is a wildcard and the match is anchored: "EOP*" becomes ^EOP.*$,
                        // matching "EOP-Left" but not "Left EOP", while other characters such as ?
                        // match literally.
                        string regex = "^" + Regex.Escape(pattern.Trim()).Replace("\\*", ".*") + "$";
                        // Candidates runs again for every pattern, so each pattern rescans all
                        // objects of the target's kind.
                        foreach (Autodesk.Civil.DatabaseServices.Entity candidate in Candidates(tr, db, target.TargetType))
                        {
                            // An id already in the target is not added again, so overlapping
                            // patterns or retained objects neither duplicate it nor raise the
                            // count; surface targets, and all targets on a baseline without an
                            // alignment, skip the distance test.
                            if (Regex.IsMatch(candidate.Name ?? "", regex, RegexOptions.IgnoreCase) && !target.TargetIds.Contains(candidate.ObjectId)
                                && (target.TargetType == SubassemblyLogicalNameType.Surface || baseAlignment == null || WithinDistance(tr, candidate, baseAlignment, region, searchDistance)))
                            {
                                target.TargetIds.Add(candidate.ObjectId);
                                // The total counts objects added across all rows, not rows or
                                // targets.
                                assigned++;
                            }
                        }
                    }
                }

                // The edited collection is written back before the optional rebuild, so the
                // rebuild sees the new targets.
                region.SetTargets(targets);
                if (rebuild)
                {
                    corridor.Rebuild();
                }
                ed.WriteMessage("\n" + assigned + " targets assigned.");
                tr.Commit();
            }
        }

        // the objects a target of that kind can follow: alignments (offset), profiles (elevation), surfaces
        private static IEnumerable<Autodesk.Civil.DatabaseServices.Entity> Candidates(Transaction tr, Database db, SubassemblyLogicalNameType type)
        {
            // Any type other than Surface or Offset falls through to the profiles of every
            // alignment; each list is built with ToList so the objects are opened while the
            // caller's transaction is live.
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            if (type == SubassemblyLogicalNameType.Surface)
            {
                return civDoc.GetSurfaceIds().Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Entity).ToList();
            }
            List<Alignment> alignments = civDoc.GetAlignmentIds().Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead) as Alignment).ToList();
            if (type == SubassemblyLogicalNameType.Offset)
            {
                return alignments;
            }
            return alignments.SelectMany(a => a.GetProfileIds().Cast<ObjectId>()).Select(id => tr.GetObject(id, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Entity).ToList();
        }

        // whether the target's alignment comes within the distance of the baseline over the region
        private static bool WithinDistance(Transaction tr, Autodesk.Civil.DatabaseServices.Entity candidate, Alignment baseAlignment, BaselineRegion region, double searchDistance)
        {
            // A profile is tested through the alignment it belongs to.
            Alignment alignment = candidate as Alignment ?? tr.GetObject((candidate as Profile).AlignmentId, OpenMode.ForRead) as Alignment;
            // The baseline's own alignment, and any profile on it, is never reported as within the
            // distance.
            if (alignment.ObjectId == baseAlignment.ObjectId)
            {
                return false;
            }
            // About one sample per unit of length, at least one step: a 250.4-long alignment gives
            // 251 steps and 252 points, both ends included.
            int steps = Math.Max(1, (int)Math.Ceiling(alignment.Length));
            for (int i = 0; i <= steps; i++)
            {
                double x = 0, y = 0, station = 0, offset = 0;
                // An offset of 0 puts each sample on the candidate alignment's centerline.
                alignment.PointLocation(alignment.StartingStation + alignment.Length * i / steps, 0, ref x, ref y);
                try
                {
                    // A point that cannot be projected onto the baseline's alignment throws; it is
                    // skipped, and the remaining samples are still tested.
                    baseAlignment.StationOffset(x, y, ref station, ref offset);
                }
                catch (PointNotOnEntityException)
                {
                    continue;
                }
                // The 1e-6 tolerance keeps a sample that lies exactly on a region end from being
                // lost to rounding, and the first sample inside both the station range and the
                // offset band ends the search.
                if (station >= region.StartStation - 1e-6 && station <= region.EndStation + 1e-6 && Math.Abs(offset) <= searchDistance)
                {
                    return true;
                }
            }
            return false;
        }

        // points of the baseline's alignment over the region
        private static List<Point3d> RegionPoints(Alignment alignment, BaselineRegion region)
        {
            List<Point3d> points = new List<Point3d>();
            // Samples 21 evenly spaced stations with both ends included, so a region from 100 to
            // 300 is sampled every 10 units.
            for (int i = 0; i <= 20; i++)
            {
                double x = 0, y = 0;
                alignment.PointLocation(region.StartStation + (region.EndStation - region.StartStation) * i / 20, 0, ref x, ref y);
                points.Add(new Point3d(x, y, 0));
            }
            return points;
        }
    }
}
