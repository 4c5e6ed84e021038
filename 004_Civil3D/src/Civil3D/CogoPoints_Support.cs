/*
 * Works on the COGO points of the active Civil 3D drawing. It copies point table styles in from
 * another drawing file, looks up point groups and point numbers, names and ids, and creates points
 * from station, offset and elevation text measured against an alignment. It also writes alignment
 * and radius user-defined properties onto the points of a point group. Radius work takes two
 * calls: GetRadiusMatches builds a dictionary keyed by point number, and ApplyRadiusUDP turns each
 * entry into a distance and writes it. Each method starts its own transaction on the active
 * drawing's database. ApplySOUDPs and ApplyRadiusUDP call CogoPoints.BuildUswiUDPs when the
 * "USWI-ALIGNMENTS" classification is missing, then fetch its UDPs by name.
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
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using static DalnoLio.Civil3D.Alignments_Support;
using TableStyle = Autodesk.Civil.DatabaseServices.Styles.TableStyle;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Holds only static helpers and keeps no state of its own. Each method reads MdiActiveDocument
    /// and CivilApplication.ActiveDocument when it is called, so it acts on whichever drawing is
    /// active at that moment.
    /// </summary>
    internal class CogoPoints_Support
    {
        /// <summary>
        /// Opens the given drawing in a side database, walks its point table styles, and creates a
        /// style of the same name in the active drawing for each one. It then copies the scalar
        /// settings, the plan and model display settings, and the column layout. A missing file
        /// writes a message and returns with nothing changed.
        /// </summary>
        internal static void ImportUDPTableStylesFromFile(string fileName)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            Editor ed = acDoc.Editor;
            TableStyleCollection tableStyles = civDoc.Styles.TableStyles.PointTableStyles;

            if (File.Exists(fileName) == false)
            {
                ed.WriteMessage("\nSource file does not exist.");
                return;
            }

            // Database(false, true) builds an empty database that is not tied to any open
            // document. ReadDwgFile with FileShare.ReadWrite can read a file that another session
            // has open; the last two arguments allow code-page conversion and give an empty
            // password.
            using (Database acDb = new Database(false, true))
            {
                acDb.ReadDwgFile(fileName, FileShare.ReadWrite, true, "");
                // The Civil document is taken from the side database, so the loop below walks the
                // source file's point table styles, not the active drawing's.
                TableStyleCollection projectTableStyles = CivilDocument.GetCivilDocument(acDb).Styles.TableStyles.PointTableStyles;

                // Two transactions stay open together. Each ObjectId can only be opened through a
                // transaction on the database it belongs to, so source objects go through
                // sourceTrans and new styles through destTrans.
                using (Transaction sourceTrans = acDb.TransactionManager.StartTransaction())
                {
                    using (Transaction destTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId projTbSty in projectTableStyles)
                        {
                            TableStyle projTableStyle = (TableStyle)sourceTrans.GetObject(projTbSty, OpenMode.ForRead);
                            ColumnStyleCollection projColStyles = projTableStyle.ColumnStyles;

                            // add to civilDoc -- it will throw an error if the style already exists, hence the try block
                            try
                            {
                                // Add throws when a style of that name already exists, and the
                                // catch below then skips the whole style. Existing styles in the
                                // active drawing are left as they are, not updated. Because the
                                // style is added before its settings are copied, a failure further
                                // down leaves it in the drawing holding whatever had been copied
                                // up to that point.
                                ObjectId tbSty = tableStyles.Add(projTableStyle.Name);
                                TableStyle tableStyle = (TableStyle)destTrans.GetObject(tbSty, OpenMode.ForWrite);
                                ColumnStyleCollection colStyles = tableStyle.ColumnStyles;

                                tableStyle.DataTextHeight = projTableStyle.DataTextHeight;
                                tableStyle.EnableWordWrapping = projTableStyle.EnableWordWrapping;
                                tableStyle.HeaderTextHeight = projTableStyle.HeaderTextHeight;
                                tableStyle.HeaderTextStyle = projTableStyle.HeaderTextStyle;
                                tableStyle.RepeatHeaderInSplitTables = projTableStyle.RepeatHeaderInSplitTables;
                                tableStyle.RepeatTitleInSplitTables = projTableStyle.RepeatTitleInSplitTables;
                                tableStyle.SortData = projTableStyle.SortData;
                                tableStyle.SortingColumn = projTableStyle.SortingColumn;
                                tableStyle.SortingOrder = projTableStyle.SortingOrder;
                                tableStyle.MaintainViewOrientation = projTableStyle.MaintainViewOrientation;
                                tableStyle.Title = projTableStyle.Title;
                                tableStyle.TitleTextHeight = projTableStyle.TitleTextHeight;
                                tableStyle.TitleTextStyle = projTableStyle.TitleTextStyle;

                                // display style
                                foreach (TableDisplayStyleType type in Enum.GetValues(typeof(TableDisplayStyleType)))
                                {
                                    tableStyle.GetDisplayStylePlan(type).Visible = projTableStyle.GetDisplayStylePlan(type).Visible;
                                    tableStyle.GetDisplayStylePlan(type).Layer = projTableStyle.GetDisplayStylePlan(type).Layer;
                                    tableStyle.GetDisplayStylePlan(type).Color = projTableStyle.GetDisplayStylePlan(type).Color;
                                    tableStyle.GetDisplayStylePlan(type).Linetype = projTableStyle.GetDisplayStylePlan(type).Linetype;
                                    tableStyle.GetDisplayStylePlan(type).LinetypeScale = projTableStyle.GetDisplayStylePlan(type).LinetypeScale;
                                    tableStyle.GetDisplayStylePlan(type).Lineweight = projTableStyle.GetDisplayStylePlan(type).Lineweight;

                                    tableStyle.GetDisplayStyleModel(type).Visible = projTableStyle.GetDisplayStyleModel(type).Visible;
                                    tableStyle.GetDisplayStyleModel(type).Layer = projTableStyle.GetDisplayStyleModel(type).Layer;
                                    tableStyle.GetDisplayStyleModel(type).Color = projTableStyle.GetDisplayStyleModel(type).Color;
                                    tableStyle.GetDisplayStyleModel(type).Linetype = projTableStyle.GetDisplayStyleModel(type).Linetype;
                                    tableStyle.GetDisplayStyleModel(type).LinetypeScale = projTableStyle.GetDisplayStyleModel(type).LinetypeScale;
                                    tableStyle.GetDisplayStyleModel(type).Lineweight = projTableStyle.GetDisplayStyleModel(type).Lineweight;
                                }

                                // Copies columns by index. The code relies on the new style
                                // already holding columns 0 to 4, and it appends one column only
                                // when i passes 4. With a 7-column source, for example, i = 5 and
                                // i = 6 each call Add, so colStyles[i] then points at the column
                                // just appended. A source with fewer than five columns leaves the
                                // new style's remaining starting columns as they were.
                                for (int i = 0; i < projColStyles.Count; i++)
                                {
                                    ColumnStyle projColStyle = projColStyles[i];

                                    if (i > 4)
                                    {
                                        colStyles.Add();
                                    }

                                    ColumnStyle colStyle = colStyles[i];
                                    colStyle.ColumnWidth = projColStyle.ColumnWidth;
                                    colStyle.ContentJustification = projColStyle.ContentJustification;
                                    // Keeps only the second ';'-separated piece of the source
                                    // content text and drops every '}'. For example, "{x;y}"
                                    // becomes "y", and "a;b;c" keeps only "b". Text with no ';'
                                    // throws an IndexOutOfRangeException; the catch swallows it,
                                    // so this column and the later ones of that style are not
                                    // copied.
                                    string s = projColStyle.ContentStringFormatted.Split(new char[] { ';' })[1].Replace("}", "");
                                    colStyle.ContentStringFormatted = s;
                                    colStyle.HeaderJustification = projColStyle.HeaderJustification;
                                    // Unlike the content text, the header text is copied
                                    // unchanged.
                                    string header = projColStyle.HeaderStringFormatted;
                                    colStyle.HeaderStringFormatted = header;
                                }
                            }
                            catch
                            {

                            }
                        }

                        // The destination is committed first; nothing in the source file is
                        // changed, so committing sourceTrans only closes its reads. Everything
                        // added before this point is kept, including styles that the catch cut
                        // short.
                        destTrans.Commit();
                    }

                    sourceTrans.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the names of the available point groups.
        /// </summary>
        /// <returns>
        /// List of point group names.
        /// </returns>
        internal static List<string> GetPointGroupNames()
        {
            // Reads every point group in the active drawing through one read-only transaction and
            // collects their names.
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database acCurDb = acDoc.Database;
            List<string> ptGroupNames = new List<string>();

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                foreach (ObjectId ptGrpId in civilDoc.PointGroups)
                {
                    PointGroup ptGroup = acTrans.GetObject(ptGrpId, OpenMode.ForRead) as PointGroup;
                    ptGroupNames.Add(ptGroup.Name);
                }
                acTrans.Commit();
            }

            // List.Sort uses the default string comparer, which follows the current culture rather
            // than ordinal order. For example, "apple" sorts before "Banana" even though 'B' has
            // the lower character code.
            ptGroupNames.Sort();

            return ptGroupNames;
        }

        /// <summary>
        /// Gets the point group's number of points.
        /// </summary>
        /// <param name="pointGroupNm">The point group nm.</param>
        /// <returns>
        /// Number as an integer.
        /// </returns>
        internal static int GetPointGroupPointCount(string pointGroupNm)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database acCurDb = acDoc.Database;
            int pointCount = 0;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // The group is looked up by name through the PointGroups indexer, so the caller
                // must pass an existing group name.
                ObjectId ptGrpId = civilDoc.PointGroups[pointGroupNm];
                PointGroup ptGroup = acTrans.GetObject(ptGrpId, OpenMode.ForRead) as PointGroup;
                // Nothing is written here, so the transaction ends on dispose without a commit and
                // no change is lost.
                pointCount = Convert.ToInt32(ptGroup.PointsCount);
            }

            return pointCount;
        }

        /// <summary>
        /// Gets the COGO point numbers based on the object ids provided.
        /// </summary>
        /// <param name="objectids">The objectids.</param>
        /// <returns>
        /// Collection of cogo point numbers.
        /// </returns>
        internal static List<uint> GetCogoPtNumbers(CogoPointCollection objectids)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database acCurDb = acDoc.Database;
            List<uint> pointNumbers = new List<uint>();

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                var cogoPointCollection = civilDoc.CogoPoints;

                foreach (ObjectId pointId in objectids)
                {
                    CogoPoint point = acTrans.GetObject(pointId, OpenMode.ForRead) as CogoPoint;
                    pointNumbers.Add(point.PointNumber);
                }

                acTrans.Commit();
            }

            return pointNumbers;
        }

        /// <summary>
        /// Gets the COGO point number.
        /// </summary>
        /// <param name="objectId">The objectId.</param>
        /// <returns>
        /// Nullable uint.
        /// </returns>
        internal static uint? GetCogoPtNumber(ObjectId objectId)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;

            using (Transaction acTrans = acDoc.Database.TransactionManager.StartTransaction())
            {
                // Searches the drawing's COGO point ids one by one until one equals objectId, so
                // lookup time grows with the point count. An id outside that collection never
                // matches and gives null. Returning from inside the loop ends the read-only
                // transaction without a commit.
                foreach (ObjectId pointId in civilDoc.CogoPoints)
                {
                    if (pointId == objectId)
                    {
                        CogoPoint ptx = acTrans.GetObject(pointId, OpenMode.ForRead) as CogoPoint;
                        return ptx.PointNumber;
                    }
                }

                acTrans.Commit();
            }

            return null;
        }

        /// <summary>
        /// Gets the COGO point name based on the provided point ObjectId.
        /// </summary>
        /// <param name="objectId">The objectId.</param>
        /// <returns>
        /// String with the name.
        /// </returns>
        internal static string GetCogoPtName(ObjectId objectId)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;

            using (Transaction acTrans = acDoc.Database.TransactionManager.StartTransaction())
            {
                // Uses the same linear search as GetCogoPtNumber but returns PointName; an id with
                // no match gives null.
                foreach (ObjectId pointId in civilDoc.CogoPoints)
                {
                    if (pointId == objectId)
                    {
                        CogoPoint ptx = acTrans.GetObject(pointId, OpenMode.ForRead) as CogoPoint;
                        return ptx.PointName;
                    }
                }

                acTrans.Commit();
            }

            return null;
        }

        /// <summary>
        /// Gets the COGO point object identifier.
        /// </summary>
        /// <param name="pointNumber">The point number.</param>
        /// <returns>
        /// Cogo point ObjectId.
        /// </returns>
        public static ObjectId GetCogoPtId(uint pointNumber)
        {
            ObjectId id = ObjectId.Null;
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civDoc = CivilApplication.ActiveDocument;

            using (Transaction acTrans = acDoc.Database.TransactionManager.StartTransaction())
            {
                CogoPointCollection collection = civDoc.CogoPoints;

                // Any exception from the number lookup is swallowed and leaves id at
                // ObjectId.Null. Callers must therefore test IsNull rather than catch an
                // exception.
                try
                {
                    id = collection.GetPointByPointNumber(pointNumber);
                }
                catch { }
            }

            return id;
        }

        /// <summary>
        /// Creates Cogo points based on a list of string entries with the format "Sta Offset Elev Desc".
        /// </summary>
        /// <param name="points">List of string point entries.</param>
        /// <param name="desc">Description to apply to all points</param>
        /// <param name="alignId">Alignment object ID.</param>
        /// <param name="surfId">Surface object ID.</param>
        /// <param name="isSOD">Whether or not the elevation is to be treated as a station/offset/delta.</param>
        internal static void ImportSOE(List<string> points, string desc, ObjectId alignId, ObjectId surfId, bool isSOD)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;
            CogoPointCollection collection = CivilApplication.ActiveDocument.CogoPoints;

            // All points are added in one transaction that is committed after the last line. A
            // line that fails to parse or locate is reported and skipped; it does not stop the
            // lines after it.
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                Alignment alignment = acTrans.GetObject(alignId, OpenMode.ForRead) as Alignment;

                foreach (string point in points)
                {
                    // parse data
                    string[] ptData = point.Split();

                    // String.Split() with no arguments splits on whitespace and keeps an empty
                    // entry between repeated spaces. "1000  5 100" therefore gives four pieces,
                    // with "" in the offset slot, and that line is later reported as an error. A
                    // line with fewer than three whitespace pieces is split again on commas, so
                    // "1000,5,100" gives three pieces.
                    if (ptData.Length < 3)
                    {
                        ptData = point.Split(new char[] { ',' });
                    }

                    if (ptData.Length < 3)
                    {
                        ed.WriteMessage($"\nError reading line: {point}");
                        continue;
                    }

                    // coordinates are calculated after the inputs are parsed
                    double northing = double.NaN;
                    // Both coordinates stay NaN until PointLocation fills them in from the station
                    // and offset.
                    double easting = double.NaN;

                    // check station
                    if (double.TryParse(ptData[0].Replace("+", ""), out double sta))
                    {
                        // Removing '+' turns "10+50.25" into 1050.25 before parsing, which uses
                        // the current culture. The parsed value and two prompt texts go to
                        // GetRawStation, and its return value is the station used from here on.
                        sta = GetRawStation(alignId, sta, "Duplicate Station Selection", $"Select raw station for station {ptData[0]}");
                    }
                    else
                    {
                        ed.WriteMessage($"\nError reading line: {point}");
                        continue;
                    }

                    // check offset
                    double off;
                    if (double.TryParse(ptData[1], out off) == false)
                    {
                        ed.WriteMessage($"\nError reading line: {point}");
                        continue;
                    }

                    // check elevation
                    double elev;
                    if (double.TryParse(ptData[2], out elev) == false)
                    {
                        ed.WriteMessage($"\nError reading line: {point}");
                        continue;
                    }

                    try
                    {
                        // PointLocation turns the station and signed offset into easting and
                        // northing. The catch reports any exception it raises, such as a station
                        // beyond the alignment, as out of range and skips the line.
                        alignment.PointLocation(
                    sta,
                    off,
                    ref easting,
                    ref northing);
                    }
                    catch
                    {
                        ed.WriteMessage($"\nOut of range: {point}");
                        continue;
                    }

                    // deal with SOD
                    if (isSOD)
                    {
                        TinSurface tinSurface = acTrans.GetObject(surfId, OpenMode.ForRead) as TinSurface;

                        try
                        {
                            elev = tinSurface.FindElevationAtXY(easting, northing) + elev;
                        }
                        catch
                        {
                            ed.WriteMessage($"\nSurface not found at location: {point}");
                            continue;
                        }
                    }

                    // create cogo point
                    Point3d p3d = new Point3d(easting, northing, elev);

                    // A fourth field replaces the shared description for this point, and fields
                    // after the fourth are ignored. With whitespace splitting, "100 5 20 TREE OAK"
                    // gets the description "TREE".
                    string ptDesc = desc;
                    if (ptData.Length > 3)
                    {
                        ptDesc = ptData[3];
                    }
                    collection.Add(p3d, ptDesc, true, false, true);
                }

                acTrans.Commit();
            }

            // The alert is shown once the transaction has ended, whether any points were created
            // or not.
            Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("Process Complete.");
        }

        /// <summary>
        /// Applies COGO point UDPs for alignment relationship based on the configured settings in <see cref="DalnoLio.Civil3D.UI.Cogo.AlignmentUDP_Form"/>.
        /// </summary>
        /// <param name="applyAli1">Whether or not Alignment 1 should be applied.</param>
        /// <param name="aliName1">Alignment Name 1.</param>
        /// <param name="applyAli2">Whether or not Alignment 2 should be applied.</param>
        /// <param name="aliName2">Alignment Name 2.</param>
        /// <param name="overwrite">Whether or not to overwrite the existing alignment parameters.</param>
        /// <param name="ptGroupName">Point Group Name to iterate over.</param>
        internal static void ApplySOUDPs(bool applyAli1, string aliName1, bool applyAli2, string aliName2, bool overwrite, string ptGroupName)
        {
            // Writes station, offset, side, alignment name and description UDPs for two alignment
            // slots onto every point of the named group. Each slot either applies a chosen
            // alignment, clears itself, or recomputes against the name the point already holds.
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;
            UDPClassificationCollection classifications = civilDoc.PointUDPClassifications;

            // build classification if it doesn't exist
            if (!classifications.Contains("USWI-ALIGNMENTS"))
            {
                // After this call the classification is read by name, and each UDP below is
                // fetched by name from it. A missing UDP name makes the indexer or the [0] element
                // access fail before any point is touched.
                CogoPoints.BuildUswiUDPs();
            }

            UDPClassification classification = classifications["USWI-ALIGNMENTS"];

            // cogo point UDPs
            UDPString ali1UDP = (UDPString)classification.UDPs["ALIGNMENT1"][0];
            // Ten definitions are fetched, five per slot: name, description, station, offset and
            // side. Each is the first UDP matching its name, and each is set to use its default
            // value before any point is written.
            ali1UDP.UseDefaultValue = true;
            UDPString alidesc1UDP = (UDPString)classification.UDPs["ALIGNDESC1"][0];
            alidesc1UDP.UseDefaultValue = true;
            UDPDouble sta1UDP = (UDPDouble)classification.UDPs["STA1"][0];
            sta1UDP.UseDefaultValue = true;
            UDPDouble off1UDP = (UDPDouble)classification.UDPs["OFFSET1"][0];
            off1UDP.UseDefaultValue = true;
            UDPString alignSide1UDP = (UDPString)classification.UDPs["ALIGN_SIDE1"][0];
            alignSide1UDP.UseDefaultValue = true;

            UDPString ali2UDP = (UDPString)classification.UDPs["ALIGNMENT2"][0];
            ali2UDP.UseDefaultValue = true;
            UDPString alidesc2UDP = (UDPString)classification.UDPs["ALIGNDESC2"][0];
            alidesc2UDP.UseDefaultValue = true;
            UDPDouble sta2UDP = (UDPDouble)classification.UDPs["STA2"][0];
            sta2UDP.UseDefaultValue = true;
            UDPDouble off2UDP = (UDPDouble)classification.UDPs["OFFSET2"][0];
            off2UDP.UseDefaultValue = true;
            UDPString alignSide2UDP = (UDPString)classification.UDPs["ALIGN_SIDE2"][0];
            alignSide2UDP.UseDefaultValue = true;

            // begin processing
            using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = acDoc.LockDocument())
            {
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // get point group
                    PointGroup ptGroup = acTrans.GetObject(civilDoc.PointGroups[ptGroupName], OpenMode.ForRead) as PointGroup;
                    // Ties the group to the classification so that the group's points carry the
                    // UDPs written below.
                    ptGroup.UseCustomClassification("USWI-ALIGNMENTS");

                    // iterate over points
                    CogoPointCollection collection = civilDoc.CogoPoints;
                    // The point numbers are read once. Each point is then opened for write through
                    // its number, so every point of the group is written inside this single
                    // transaction.
                    uint[] numbers = ptGroup.GetPointNumbers();

                    foreach (uint number in numbers)
                    {
                        CogoPoint point = acTrans.GetObject(collection.GetPointByPointNumber(number), OpenMode.ForWrite) as CogoPoint;

                        // get existing alignment names
                        string existingAli1 = point.GetUDPValue(ali1UDP);
                        string existingAli2 = point.GetUDPValue(ali2UDP);
                        // Slot 1 rules: if applyAli1 is set and the request is "<Clear
                        // Properties>", the slot is cleared. If applyAli1 is set, overwrite is off
                        // and the point already names an alignment, the existing name is kept.
                        // Otherwise the requested name is used. If applyAli1 is not set, the point
                        // is recomputed against its existing name. For example, with existing
                        // "Main", requested "Side" and overwrite off, the point stays on "Main"
                        // with fresh values.
                        string pointAli1 = aliName1;
                        string pointAli2 = aliName2;

                        // NaN start values are filled in by StationOffset.
                        double sta1 = double.NaN;
                        double offset1 = double.NaN;
                        double sta2 = double.NaN;
                        double offset2 = double.NaN;

                        // process alignment 1
                        if (applyAli1)
                        {
                            // if not overwritten, look at existing alignment name
                            if (existingAli1 != "" && !overwrite)
                            {
                                // The sentinel "<Clear Properties>" is compared exactly, so a
                                // requested clear is never replaced by the existing name.
                                if (aliName1 != "<Clear Properties>")
                                {
                                    pointAli1 = existingAli1;
                                }
                            }

                            if (aliName1 != "<Clear Properties>")
                            {
                                try
                                {
                                    // ApplyCPS should have validated this is good
                                    Alignment alignment = acTrans.GetObject(Alignments_Support.GetAlignmentIdByName(pointAli1), OpenMode.ForRead) as Alignment;

                                    // StationOffset gives the raw station along the alignment and
                                    // a signed offset for the point's easting and northing.
                                    alignment.StationOffset(point.Easting, point.Northing, ref sta1, ref offset1);

                                    if (sta1 != double.NaN && offset1 != double.NaN)
                                    {
                                        // The raw station is formatted with the alignment's
                                        // station equations, then the '+' is removed and the text
                                        // parsed back, so the stored station reflects those
                                        // equations. For example, text "12+34.56" is stored as
                                        // 1234.56.
                                        sta1 = double.Parse(alignment.GetStationStringWithEquations(sta1).Replace("+", ""));
                                        point.SetUDPValue(ali1UDP, alignment.Name);
                                        point.SetUDPValue(alidesc1UDP, alignment.Description);
                                        point.SetUDPValue(sta1UDP, sta1);
                                        // Only the offset's size is stored; its sign goes to the
                                        // side UDP. A negative offset gives "LT", and zero or
                                        // positive gives "RT". For example, -12.5 is stored as
                                        // 12.5 with "LT".
                                        point.SetUDPValue(off1UDP, Math.Abs(offset1));

                                        if (offset1 < 0)
                                        {
                                            point.SetUDPValue(alignSide1UDP, "LT");
                                        }
                                        else
                                        {
                                            point.SetUDPValue(alignSide1UDP, "RT");
                                        }
                                    }
                                }
                                catch
                                {
                                    // Any failure in this block, such as a name lookup or the
                                    // station calculation, keeps the slot's name and writes
                                    // "OutOfRange" as the description, zero station and offset,
                                    // and an empty side.
                                    point.SetUDPValue(ali1UDP, pointAli1);
                                    point.SetUDPValue(alidesc1UDP, "OutOfRange");
                                    point.SetUDPValue(sta1UDP, 0.0);
                                    point.SetUDPValue(off1UDP, 0.0);
                                    point.SetUDPValue(alignSide1UDP, "");
                                }
                            }
                            else
                            {
                                // clear alignment
                                point.SetUDPValue(ali1UDP, "");
                                point.SetUDPValue(alidesc1UDP, "");
                                point.SetUDPValue(sta1UDP, 0.0);
                                point.SetUDPValue(off1UDP, 0.0);
                                point.SetUDPValue(alignSide1UDP, "");
                            }
                        }
                        else
                        {
                            // update existing
                            try
                            {
                                // Runs when slot 1 was not chosen. The point's stored name is
                                // looked up again; when the returned id is null, such as for a
                                // point with no name, the point's slot 1 values stay unchanged.
                                ObjectId aliId = Alignments_Support.GetAlignmentIdByName(existingAli1);
                                if (!aliId.IsNull)
                                {
                                    Alignment alignment = acTrans.GetObject(aliId, OpenMode.ForRead) as Alignment;

                                    alignment.StationOffset(point.Easting, point.Northing, ref sta1, ref offset1);

                                    if (sta1 != double.NaN && offset1 != double.NaN)
                                    {
                                        sta1 = double.Parse(alignment.GetStationStringWithEquations(sta1).Replace("+", ""));
                                        point.SetUDPValue(ali1UDP, alignment.Name);
                                        point.SetUDPValue(alidesc1UDP, alignment.Description);
                                        point.SetUDPValue(sta1UDP, sta1);
                                        point.SetUDPValue(off1UDP, Math.Abs(offset1));

                                        if (offset1 < 0)
                                        {
                                            point.SetUDPValue(alignSide1UDP, "LT");
                                        }
                                        else
                                        {
                                            point.SetUDPValue(alignSide1UDP, "RT");
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                // On failure the stored name is written back and the point is
                                // marked "OutOfRange" with zeroed numbers.
                                point.SetUDPValue(ali1UDP, existingAli1);
                                point.SetUDPValue(alidesc1UDP, "OutOfRange");
                                point.SetUDPValue(sta1UDP, 0.0);
                                point.SetUDPValue(off1UDP, 0.0);
                                point.SetUDPValue(alignSide1UDP, "");
                            }
                        }

                        // process alignment 2
                        if (applyAli2)
                        {
                            // if not overwritten, look at existing alignment name
                            if (existingAli2 != "" && !overwrite)
                            {
                                // Slot 2 follows exactly the rules of slot 1, using aliName2,
                                // existingAli2, its own five UDPs and its own station and offset
                                // variables, so the two slots never share values.
                                if (aliName2 != "<Clear Properties>")
                                {
                                    pointAli2 = existingAli2;
                                }
                            }

                            if (aliName2 != "<Clear Properties>")
                            {
                                try
                                {
                                    // ApplyCPS should have validated this is good
                                    Alignment alignment = acTrans.GetObject(Alignments_Support.GetAlignmentIdByName(pointAli2), OpenMode.ForRead) as Alignment;

                                    alignment.StationOffset(point.Easting, point.Northing, ref sta2, ref offset2);

                                    if (sta2 != double.NaN && offset2 != double.NaN)
                                    {
                                        sta2 = double.Parse(alignment.GetStationStringWithEquations(sta2).Replace("+", ""));
                                        point.SetUDPValue(ali2UDP, alignment.Name);
                                        point.SetUDPValue(alidesc2UDP, alignment.Description);
                                        point.SetUDPValue(sta2UDP, sta2);
                                        point.SetUDPValue(off2UDP, Math.Abs(offset2));

                                        if (offset2 < 0)
                                        {
                                            point.SetUDPValue(alignSide2UDP, "LT");
                                        }
                                        else
                                        {
                                            point.SetUDPValue(alignSide2UDP, "RT");
                                        }
                                    }
                                }
                                catch
                                {
                                    point.SetUDPValue(ali2UDP, pointAli2);
                                    point.SetUDPValue(alidesc2UDP, "OutOfRange");
                                    point.SetUDPValue(sta2UDP, 0.0);
                                    point.SetUDPValue(off2UDP, 0.0);
                                    point.SetUDPValue(alignSide2UDP, "");
                                }
                            }
                            else
                            {
                                // clear alignment
                                point.SetUDPValue(ali2UDP, "");
                                point.SetUDPValue(alidesc2UDP, "");
                                point.SetUDPValue(sta2UDP, 0.0);
                                point.SetUDPValue(off2UDP, 0.0);
                                point.SetUDPValue(alignSide2UDP, "");
                            }
                        }
                        else
                        {
                            // update existing
                            try
                            {
                                // As for slot 1, a null id for the stored name leaves slot 2's
                                // values as they are.
                                ObjectId aliId = Alignments_Support.GetAlignmentIdByName(existingAli2);
                                if (!aliId.IsNull)
                                {
                                    Alignment alignment = acTrans.GetObject(aliId, OpenMode.ForRead) as Alignment;

                                    alignment.StationOffset(point.Easting, point.Northing, ref sta2, ref offset2);

                                    if (sta2 != double.NaN && offset2 != double.NaN)
                                    {
                                        sta2 = double.Parse(alignment.GetStationStringWithEquations(sta2).Replace("+", ""));
                                        point.SetUDPValue(ali2UDP, alignment.Name);
                                        point.SetUDPValue(alidesc2UDP, alignment.Description);
                                        point.SetUDPValue(sta2UDP, sta2);
                                        point.SetUDPValue(off2UDP, Math.Abs(offset2));

                                        if (offset2 < 0)
                                        {
                                            point.SetUDPValue(alignSide2UDP, "LT");
                                        }
                                        else
                                        {
                                            point.SetUDPValue(alignSide2UDP, "RT");
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                point.SetUDPValue(ali2UDP, existingAli2);
                                point.SetUDPValue(alidesc2UDP, "OutOfRange");
                                point.SetUDPValue(sta2UDP, 0.0);
                                point.SetUDPValue(off2UDP, 0.0);
                                point.SetUDPValue(alignSide2UDP, "");
                            }
                        }
                    }

                    // Every point's writes are committed together. An exception outside the
                    // per-slot try blocks, such as failing to open a point, leaves this method
                    // before the commit, and all points in the run lose their changes.
                    acTrans.Commit();
                }
            }
        }

        /// <summary>
        /// For each point of the group, finds arcs in the listed drawings whose centre lies on the
        /// point. The dictionary key is the point number. Element 0 of the value is the point's
        /// location with Z set to 0, and each matching arc adds its midpoint after it.
        /// ApplyRadiusUDP measures from element 0 to each later element, so element 0 must stay the
        /// point location.
        /// </summary>
        internal static Dictionary<uint, Point3dCollection> GetRadiusMatches(string ptGroupName, List<string> refNames)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database acCurDb = acDoc.Database;
            Dictionary<uint, Point3dCollection> pointDict = new Dictionary<uint, Point3dCollection>();

            using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = acDoc.LockDocument())
            {
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // get point group
                    PointGroup ptGroup = acTrans.GetObject(civilDoc.PointGroups[ptGroupName], OpenMode.ForRead) as PointGroup;

                    // iterate over points
                    CogoPointCollection collection = civilDoc.CogoPoints;
                    uint[] numbers = ptGroup.GetPointNumbers();

                    foreach (uint number in numbers)
                    {
                        CogoPoint point = acTrans.GetObject(collection.GetPointByPointNumber(number), OpenMode.ForRead) as CogoPoint;
                        // Z is set to 0 so that points can be compared with arc centres, which are
                        // flattened the same way.
                        Point3d pL = new Point3d(point.Location.X, point.Location.Y, 0);
                        pointDict.Add(number, new Point3dCollection() { pL });
                    }

                    // iterate over objects in ReferenceFiles
                    XrefGraph graph = acCurDb.GetHostDwgXrefGraph(false);
                    foreach (string refName in refNames)
                    {
                        // The host drawing is picked out by comparing the reference name with the
                        // active file's name without its extension; for example, a drawing file
                        // "Site.dwg" matches "Site".
                        if (refName == Path.GetFileNameWithoutExtension(acDoc.Name))
                        {
                            BlockTable blockTable = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord modelSpace = acTrans.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;

                            foreach (ObjectId curveId in modelSpace)
                            {
                                try
                                {
                                    // Non-curve entities give null from the 'as' cast and are
                                    // skipped.
                                    Curve curve = acTrans.GetObject(curveId, OpenMode.ForRead) as Curve;
                                    if (curve == null)
                                        continue;

                                    // The host branch skips curves with zero area, such as a
                                    // single straight line, before any projection work. The xref
                                    // branch filters by DXF name instead.
                                    if (curve.Area == 0)
                                    {
                                        curve.Dispose();
                                        continue;
                                    }

                                    // Projecting onto a default Plane, the XY plane through the
                                    // origin, removes elevation. GetGeCurve gives a geometry
                                    // curve, and Explode breaks a compound curve into segments.
                                    Curve prCurve = curve.GetOrthoProjectedCurve(new Plane());
                                    Curve3d gCurve = prCurve.GetGeCurve();
                                    Curve3d[] expCurves = gCurve.Explode();
                                    Line3d line3d = new Line3d();

                                    if (expCurves != null)
                                    {
                                        foreach (Curve3d gePr in expCurves)
                                        {
                                            // Any segment that is not a line is cast to
                                            // CircularArc3d. A curved segment that is not an arc
                                            // makes the cast throw, and the catch below skips the
                                            // rest of that entity.
                                            if (!gePr.IsLinear(out line3d))
                                            {
                                                CircularArc3d radius = (CircularArc3d)gePr;
                                                Point3d center = radius.Center;
                                                Point3d cen = new Point3d(center.X, center.Y, 0);

                                                foreach (KeyValuePair<uint, Point3dCollection> pair in pointDict)
                                                {
                                                    // IsEqualTo uses the default tolerance, so the arc's
                                                    // flattened centre must match the point location
                                                    // within that tolerance. Every point is checked, so
                                                    // an arc centred on two coincident points is added
                                                    // to both.
                                                    if (pair.Value[0].IsEqualTo(cen))
                                                    {
                                                        // GetSamplePoints(3) gives the start, middle and end
                                                        // of the arc; index 1 is the midpoint, whose
                                                        // distance to the centre equals the radius. For
                                                        // example, an arc of radius 50 centred on point 101
                                                        // adds a point 50 units from dictionary[101][0].
                                                        Point3d p = radius.GetSamplePoints(3)[1].Point;
                                                        pair.Value.Add(p);
                                                    }
                                                }
                                            }
                                            gePr.Dispose();
                                        }
                                    }
                                    else
                                    {
                                        // When Explode gives null, the whole projected curve is
                                        // treated as one piece.
                                        if (!gCurve.IsLinear(out line3d))
                                        {
                                            CircularArc3d radius = (CircularArc3d)gCurve;
                                            Point3d center = radius.Center;
                                            Point3d cen = new Point3d(center.X, center.Y, 0);

                                            foreach (KeyValuePair<uint, Point3dCollection> pair in pointDict)
                                            {
                                                if (pair.Value[0].IsEqualTo(cen))
                                                {
                                                    Point3d p = radius.GetSamplePoints(3)[1].Point;
                                                    pair.Value.Add(p);
                                                }
                                            }
                                        }
                                    }

                                    line3d.Dispose();
                                    gCurve.Dispose();
                                    prCurve.Dispose();
                                    curve.Dispose();
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            // Reference drawings are read through their own database and
                            // transaction, because their ObjectIds cannot be opened through the
                            // host's acTrans.
                            using (Database db = graph.GetXrefNode(refName).Database)
                            {
                                using (Transaction xTrans = db.TransactionManager.StartTransaction())
                                {
                                    BlockTable blockTable = xTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                                    BlockTableRecord modelSpace = xTrans.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;
                                    foreach (ObjectId curveId in modelSpace)
                                    {
                                        // Only alignments, lightweight polylines, arcs and the two
                                        // feature line types are opened; every other entity is
                                        // skipped before GetObject.
                                        string type = curveId.ObjectClass.DxfName;

                                        if
                                            (
                                                          type != "AECC_ALIGNMENT"
                                                          && type != "LWPOLYLINE"
                                                          && type != "ARC"
                                                          && type != "AECC_FEATURE_LINE"
                                                          && type != "AECC_AUTO_FEATURE_LINE"
                                            )
                                        {
                                            continue;
                                        }

                                        try
                                        {
                                            Curve curve = xTrans.GetObject(curveId, OpenMode.ForRead) as Curve;
                                            if (curve == null)
                                                continue;

                                            Curve prCurve = curve.GetOrthoProjectedCurve(new Plane());
                                            Curve3d gCurve = prCurve.GetGeCurve();

                                            Curve3d[] expCurves = gCurve.Explode();

                                            Line3d l3d = new Line3d();

                                            if (expCurves == null)
                                            {
                                                // Wrapping the unexploded curve in a one-element
                                                // array lets the loop below treat it like any other
                                                // segment.
                                                expCurves = new Curve3d[] { gCurve };
                                            }

                                            foreach (Curve3d gePr in expCurves)
                                            {
                                                if (!gePr.IsLinear(out l3d))
                                                {
                                                    CircularArc3d radius = (CircularArc3d)gePr;
                                                    Point3d center = radius.Center;
                                                    Point3d cen = new Point3d(center.X, center.Y, 0);

                                                    foreach (KeyValuePair<uint, Point3dCollection> pair in pointDict)
                                                    {
                                                        if (pair.Value[0].IsEqualTo(cen))
                                                        {
                                                            Point3d p = radius.GetSamplePoints(3)[1].Point;
                                                            pair.Value.Add(p);
                                                        }
                                                    }
                                                }
                                                gePr.Dispose();
                                            }

                                            l3d.Dispose();
                                            gCurve.Dispose();
                                            prCurve.Dispose();
                                            curve.Dispose();
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return pointDict;
        }

        /// <summary>
        /// Sets the RADIUS UDP to an empty string on every point of the group. It returns at once
        /// when the classification does not exist, and it creates a string RADIUS UDP first when
        /// the classification lacks one.
        /// </summary>
        internal static void ClearRadiusProperties(string ptGroupName)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database acCurDb = acDoc.Database;
            UDPClassificationCollection classifications = civilDoc.PointUDPClassifications;

            if (!classifications.Contains("USWI-ALIGNMENTS"))
            {
                return;
            }

            UDPClassification classification = classifications["USWI-ALIGNMENTS"];

            bool noRadius = true;

            // The search stops at the first UDP named RADIUS, which is also the one that the [0]
            // lookup below fetches.
            foreach (UDP udp in classification.UDPs)
            {
                if (udp.Name == "RADIUS")
                {
                    noRadius = false;
                    break;
                }
            }

            if (noRadius)
            {
                using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = acDoc.LockDocument())
                {
                    // Creating the UDP changes the drawing, so it is done inside its own document
                    // lock.
                    AttributeTypeInfoString radiusUDP = new AttributeTypeInfoString("RADIUS");
                    classification.CreateUDP(radiusUDP);
                }
            }

            // cogo point UDPs
            UDPString radius = (UDPString)classification.UDPs["RADIUS"][0];

            using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = acDoc.LockDocument())
            {
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // get point group
                    PointGroup ptGroup = acTrans.GetObject(civilDoc.PointGroups[ptGroupName], OpenMode.ForRead) as PointGroup;

                    // iterate over points
                    CogoPointCollection collection = civilDoc.CogoPoints;
                    uint[] numbers = ptGroup.GetPointNumbers();

                    foreach (uint number in numbers)
                    {
                        CogoPoint point = acTrans.GetObject(collection.GetPointByPointNumber(number), OpenMode.ForWrite) as CogoPoint;
                        // Text is written even to points that never held a radius, so afterwards
                        // every point of the group has RADIUS set to "".
                        point.SetUDPValue(radius, "");
                    }

                    acTrans.Commit();
                }
            }
        }

        /// <summary>
        /// Turns the output of GetRadiusMatches into RADIUS text. For each point, the distance from
        /// element 0 to each arc midpoint is a candidate radius, written with prec decimals. When a
        /// point has several candidates, resolveMethod picks the smallest or the largest, or asks
        /// the user through a dialog.
        /// </summary>
        internal static void ApplyRadiusUDP(IntPtr parent, Dictionary<uint, Point3dCollection> pointDict, string resolveMethod, int prec)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            Database acCurDb = acDoc.Database;
            UDPClassificationCollection classifications = civilDoc.PointUDPClassifications;

            // build classification if it doesn't exist
            if (!classifications.Contains("USWI-ALIGNMENTS"))
            {
                CogoPoints.BuildUswiUDPs();
            }

            UDPClassification classification = classifications["USWI-ALIGNMENTS"];

            bool noRadius = true;

            foreach (UDP udp in classification.UDPs)
            {
                if (udp.Name == "RADIUS")
                {
                    noRadius = false;
                    break;
                }
            }

            if (noRadius)
            {
                using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = acDoc.LockDocument())
                {
                    AttributeTypeInfoString radiusUDP = new AttributeTypeInfoString("RADIUS");
                    classification.CreateUDP(radiusUDP);
                }
            }

            // cogo point UDPs
            UDPString radius = (UDPString)classification.UDPs["RADIUS"][0];

            // begin processing
            using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = acDoc.LockDocument())
            {
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // iterate over points
                    CogoPointCollection collection = civilDoc.CogoPoints;

                    foreach (KeyValuePair<uint, Point3dCollection> pair in pointDict)
                    {
                        Point3dCollection pts = pair.Value;

                        // Fewer than two elements means no arc was centred on the point, and its
                        // RADIUS is left as it was.
                        if (pts.Count < 2) continue; // no circular object was found

                        if (pts.Count == 2)
                        {
                            // only one circular object was found
                            double distance = pts[0].DistanceTo(pts[1]);
                            CogoPoint point = acTrans.GetObject(collection.GetPointByPointNumber(pair.Key), OpenMode.ForWrite) as CogoPoint;
                            // The "F" format rounds to prec decimal places; for example, 49.996
                            // with prec 2 is written as "50.00".
                            point.SetUDPValue(radius, distance.ToString($"F{prec}"));
                        }
                        else
                        {
                            // One distance is kept for each matched arc, in the order the arcs
                            // were found, so an arc found in more than one scanned drawing appears
                            // once per drawing.
                            List<double> distances = new List<double>();
                            for (int i = 1; i < pts.Count; i++)
                            {
                                double distance = pts[0].DistanceTo(pts[i]);
                                distances.Add(distance);
                            }

                            CogoPoint point = acTrans.GetObject(collection.GetPointByPointNumber(pair.Key), OpenMode.ForWrite) as CogoPoint;

                            // The strings are compared exactly. Any other value writes nothing for
                            // points with several candidates, while points with a single candidate
                            // are still written.
                            switch (resolveMethod)
                            {
                                case "Use Smallest":
                                    point.SetUDPValue(radius, distances.Min().ToString($"F{prec}"));
                                    break;
                                case "Use Largest":
                                    point.SetUDPValue(radius, distances.Max().ToString($"F{prec}"));
                                    break;
                                case "Prompt":
                                    using (RadChooserModalDialog dialog = new RadChooserModalDialog(pair.Key, pointDict, distances, prec))
                                    {
                                        System.Windows.Forms.DialogResult res = Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(parent, dialog, false);
                                        // Ignore skips only this point. OK writes the distance at
                                        // the dialog's SelectedIndex.
                                        if (res == System.Windows.Forms.DialogResult.Ignore)
                                        {
                                            continue; // skip point
                                        }
                                        else if (res == System.Windows.Forms.DialogResult.OK)
                                        {
                                            point.SetUDPValue(radius, distances[dialog.SelectedIndex].ToString($"F{prec}"));
                                        }
                                        else
                                        {
                                            // Any other result returns at once; the transaction is
                                            // then disposed without a commit, so the radii already
                                            // written to earlier points in this run are discarded
                                            // as well.
                                            return;
                                        }
                                    }
                                    break;
                            }
                        }
                    }

                    // Writes from all resolve methods are committed together once every point has
                    // been handled.
                    acTrans.Commit();
                }
            }
        }
    }
}
