using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Civil3D
{
    internal static class Alignments_Support
    {
        #region Names and ids
        // names of the drawing's alignments, naturally sorted: all of them, or those with superelevation
        // (data references left out on request)
        internal static List<string> GetAlignmentNames(bool withSuperelevation, bool includeReferences = true)
        {
            return AlignmentNames(a => (!withSuperelevation || a.SuperelevationCurves.Count > 0) && (includeReferences || !a.IsReferenceObject));
        }

        // names of the drawing's alignments of one type, naturally sorted
        internal static List<string> GetAlignmentNames(AlignmentType alignmentType)
        {
            return AlignmentNames(a => a.AlignmentType == alignmentType);
        }

        private static List<string> AlignmentNames(Func<Alignment, bool> filter)
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            List<string> names = new List<string>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in CivilApplication.ActiveDocument.GetAlignmentIds())
                {
                    Alignment alignment = tr.GetObject(id, OpenMode.ForRead) as Alignment;
                    if (filter(alignment))
                    {
                        names.Add(alignment.Name);
                    }
                }
                tr.Commit();
            }
            using (NaturalComparer comparer = new NaturalComparer())
            {
                names.Sort(comparer);
            }
            return names;
        }

        // the id of the alignment of that name (any case), or ObjectId.Null
        internal static ObjectId GetAlignmentIdByName(string alignmentName)
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in CivilApplication.ActiveDocument.GetAlignmentIds())
                {
                    Alignment alignment = tr.GetObject(id, OpenMode.ForRead) as Alignment;
                    if (string.Equals(alignment.Name, alignmentName, StringComparison.OrdinalIgnoreCase))
                    {
                        return id;
                    }
                }
                tr.Commit();
            }
            return ObjectId.Null;
        }
        #endregion

        #region Stations
        // raw start and end stations
        internal static List<double> GetAlignStartEndRawStation(ObjectId alignId)
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                return new List<double> { alignment.StartingStation, alignment.EndingStation };
            }
        }

        // the stretches of raw stations between station equations: raw start and end, the station at the start and its direction
        private static List<double[]> StationRegions(Alignment alignment)
        {
            List<double[]> regions = new List<double[]> { new double[] { alignment.StartingStation, alignment.EndingStation, alignment.StartingStation, 1 } };
            foreach (StationEquation equation in alignment.StationEquations.OrderBy(e => e.RawStationBack))
            {
                regions.Last()[1] = equation.RawStationBack;
                regions.Add(new double[] { equation.RawStationBack, alignment.EndingStation, equation.StationAhead, equation.EquationType == StationEquationType.Decreasing ? -1 : 1 });
            }
            return regions;
        }

        // the station of a raw station, the station equations applied
        private static double EquationStation(Alignment alignment, double rawStation)
        {
            List<double[]> regions = StationRegions(alignment);
            return RegionStation(regions.LastOrDefault(r => rawStation >= r[0]) ?? regions[0], rawStation);
        }

        // the station of a raw station within one stretch between equations
        private static double RegionStation(double[] region, double rawStation)
        {
            return region[2] + (rawStation - region[0]) * region[3];
        }

        // a station as 12+34.56, to the given number of decimals (rounded, or cut when truncate)
        internal static string GetStationStringWithPrecision(double station, int precision, bool truncate = false)
        {
            double factor = Math.Pow(10, precision);
            double value = truncate ? Math.Truncate(Math.Abs(station) * factor + 1e-9) / factor : Math.Round(Math.Abs(station), precision, MidpointRounding.AwayFromZero);
            double hundreds = Math.Floor(value / 100 + 1e-12);
            string format = precision > 0 ? "00." + new string('0', precision) : "00";
            return (station < 0 && value > 0 ? "-" : "") + hundreds.ToString("0", CultureInfo.InvariantCulture) + "+" + Math.Max(value - hundreds * 100, 0).ToString(format, CultureInfo.InvariantCulture);
        }

        // the station of a raw station, the station equations applied, as 12+34.56 to the given decimals;
        // truncate cuts the decimals instead of rounding them, so that an end station does not pass the alignment's end
        internal static string GetStationWithEqAndPrecision(ObjectId alignId, double rawStation, int precision = 2, bool truncate = false)
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                return GetStationStringWithPrecision(EquationStation(alignment, rawStation), precision, truncate);
            }
        }

        internal static string GetStationWithEqAndPrecision(string alignName, double rawStation, int precision = 2, bool truncate = false)
        {
            ObjectId alignId = GetAlignmentIdByName(alignName);
            return alignId.IsNull ? string.Empty : GetStationWithEqAndPrecision(alignId, rawStation, precision, truncate);
        }

        // the raw station of a station (equations applied); NaN when no part of the alignment has that station
        // (unless allowOutOfRange: then it is taken on from the nearest end) or when the user cancels the choice
        // between the raw stations that have it
        internal static double GetRawStation(ObjectId alignId, double station, string title, string caption, bool allowOutOfRange = false, bool multiSelect = false)
        {
            const double tolerance = 1e-6;
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            List<double> candidates = new List<double>();
            List<double[]> regions;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                regions = StationRegions(alignment);
            }
            foreach (double[] region in regions)
            {
                double raw = region[0] + (station - region[2]) * region[3];
                if (raw >= region[0] - tolerance && raw <= region[1] + tolerance && !candidates.Any(c => Math.Abs(c - raw) < tolerance))
                {
                    candidates.Add(raw);
                }
            }
            if (candidates.Count == 0)
            {
                if (!allowOutOfRange || double.IsNaN(station))
                {
                    return double.NaN;
                }
                double[] nearest = station < regions[0][2] ? regions[0] : regions.Last();
                return nearest[0] + (station - nearest[2]) * nearest[3];
            }
            if (candidates.Count == 1)
            {
                return candidates[0];
            }
            using (ListBoxModalDialog dialog = new ListBoxModalDialog(candidates.Cast<object>().ToList(), title, caption, multiSelect, ""))
            {
                if (AcadApp.ShowModalDialog(AcadApp.MainWindow.Handle, dialog, false) != DialogResult.OK || dialog.Selection.Count == 0)
                {
                    return double.NaN;
                }
                return (double)dialog.Selection[0];
            }
        }

        // the raw station of the station typed in the box (with or without '+'), NaN and the box red when it is none of the alignment's
        internal static double GetRawStation(ObjectId alignId, System.Windows.Forms.TextBox txtBx)
        {
            double raw = double.NaN;
            if (double.TryParse(txtBx.Text.Replace("+", ""), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double sta))
            {
                raw = GetRawStation(alignId, sta, "Duplicate Station Selection", "Select raw station for station ");
            }
            if (double.IsNaN(raw))
            {
                txtBx.BackColor = System.Drawing.Color.Red;
            }
            return raw;
        }

        // the raw stations between two raw stations (either order) whose station is a whole number of increments, in order
        internal static List<double> GetRawStationSet(ObjectId alignId, double rawStation1, double rawStation2, double increment)
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            List<double> rawStations = new List<double>();
            double low = Math.Min(rawStation1, rawStation2);
            double high = Math.Max(rawStation1, rawStation2);
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                foreach (double[] region in StationRegions(alignment))
                {
                    double from = Math.Max(low, region[0]);
                    double to = Math.Min(high, region[1]);
                    if (from > to)
                    {
                        continue;
                    }
                    double fromStation = RegionStation(region, from);
                    double toStation = RegionStation(region, to);
                    double first = Math.Min(fromStation, toStation);
                    double last = Math.Max(fromStation, toStation);
                    for (double station = Math.Ceiling(first / increment - 1e-9) * increment; station <= last + 1e-9; station += increment)
                    {
                        double raw = region[0] + (station - region[2]) * region[3];
                        if (!rawStations.Any(r => Math.Abs(r - raw) < 1e-6))
                        {
                            rawStations.Add(raw);
                        }
                    }
                }
            }
            rawStations.Sort();
            return rawStations;
        }

        // asks for a point beside the alignment: [0] its raw station, [1] its offset; NaN, NaN when cancelled
        internal static List<double> SelectStationOffset(string message, string alignName)
        {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            ObjectId alignId = GetAlignmentIdByName(alignName);
            while (true)
            {
                PromptPointResult ppr = ed.GetPoint(new PromptPointOptions(message));
                if (ppr.Status != PromptStatus.OK || alignId.IsNull)
                {
                    return new List<double> { double.NaN, double.NaN };
                }
                Point3d point = ppr.Value.TransformBy(ed.CurrentUserCoordinateSystem);
                double station = double.NaN;
                double offset = double.NaN;
                using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                {
                    Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                    try
                    {
                        alignment.StationOffset(point.X, point.Y, ref station, ref offset);
                        return new List<double> { station, offset };
                    }
                    catch (PointNotOnEntityException)
                    {
                        ed.WriteMessage("\nSelected point is out of the alignment range.");
                    }
                }
            }
        }
        #endregion

        #region Sight distance
        // draws a sight line from the eye to the target, at the given elevation, with its text at the middle
        // along the line's angle; returns the ids of the line and the text
        internal static ObjectId[] DrawSightLine(Point3d eye, Point3d target, string text, string layer, double angle, double elevation)
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                Line line = new Line(new Point3d(eye.X, eye.Y, elevation), new Point3d(target.X, target.Y, elevation));
                line.Layer = layer;
                ObjectId lineId = btr.AppendEntity(line);
                tr.AddNewlyCreatedDBObject(line, true);

                DBText label = new DBText();
                label.Position = new Point3d((eye.X + target.X) / 2, (eye.Y + target.Y) / 2, elevation);
                label.TextString = text;
                label.Rotation = angle;
                label.Layer = layer;
                ObjectId textId = btr.AppendEntity(label);
                tr.AddNewlyCreatedDBObject(label, true);

                tr.Commit();
                return new ObjectId[] { lineId, textId };
            }
        }

        // a layout profile of the available sight distance: one PVI a [raw station, distance] pair, on the alignment's layer
        internal static ObjectId CreateSSDProfile(List<double[]> stationDistances, ObjectId alignId, string profileName, ObjectId styleId, ObjectId labelSetId)
        {
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Alignment alignment = tr.GetObject(alignId, OpenMode.ForRead) as Alignment;
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                // the profile of that name the user chose to replace
                ObjectId oldProfileId = Profiles_Support.GetProfileIdByName(alignId, profileName);
                if (!oldProfileId.IsNull)
                {
                    tr.GetObject(oldProfileId, OpenMode.ForWrite).Erase();
                }
                ObjectId profileId = Profile.CreateByLayout(profileName, alignId, lt[alignment.Layer], styleId, labelSetId);
                Profile profile = tr.GetObject(profileId, OpenMode.ForWrite) as Profile;
                foreach (double[] stationDistance in stationDistances)
                {
                    profile.PVIs.AddPVI(stationDistance[0], stationDistance[1]);
                }
                tr.Commit();
                return profileId;
            }
        }
        #endregion
    }
}
