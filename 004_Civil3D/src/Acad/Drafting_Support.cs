/*
 * Helpers for AutoCAD drafting commands. Each public step opens the active document's database in
 * its own transaction and either reads entities, edits model space or changes draw order. The
 * tasks are: reading polyline vertices, importing another drawing's contents into model space,
 * restyling text, reading GPS position from a photo's EXIF data, and drawing arcs of a given
 * radius tangent to two circles or lines. The three tangent-arc methods share one pattern. They
 * prompt until the radius is in range, ask Tangents for candidate arcs, turn each candidate into a
 * database Arc spanning the shorter way between its two contact directions, and record the new ids
 * in Drafting.TanArcsIds. No state is kept between calls apart from that shared id collection.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.IO;

namespace DalnoLio.Acad
{
    /// <summary>
    /// Stateless container of static helpers that always act on
    /// Application.DocumentManager.MdiActiveDocument, so callers must run with a document active.
    /// </summary>
    internal class Drafting_Support
    {
        /// <summary>
        /// Returns the vertex positions of a lightweight, 2D or 3D polyline in vertex order; any
        /// other object type yields an empty collection rather than an error.
        /// </summary>
        internal static Point3dCollection GetPolylineVertices(ObjectId polylineId)
        {
            Database database = Application.DocumentManager.MdiActiveDocument.Database;
            Point3dCollection point3dCollection = new Point3dCollection();
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                DBObject dbObject = transaction.GetObject(polylineId, OpenMode.ForRead);
                Polyline polyline = dbObject as Polyline;
                if (polyline != null)
                {
                    // Lightweight polyline vertices are stored as 2D points, so each one is lifted
                    // to 3D with Z fixed at 0.0 rather than the polyline's elevation.
                    int numberOfVertices = polyline.NumberOfVertices;
                    for (int i = 0; i < numberOfVertices; i++)
                    {
                        Point2d point2dAt = polyline.GetPoint2dAt(i);
                        point3dCollection.Add(new Point3d(point2dAt.X, point2dAt.Y, 0.0));
                    }
                }
                else
                {
                    Polyline2d polyline2d = dbObject as Polyline2d;
                    if (polyline2d != null)
                    {
                        // Enumerating a Polyline2d yields the ObjectIds of its vertex subentities,
                        // and each must be opened through the same transaction to read its
                        // Position.
                        foreach (ObjectId item in polyline2d)
                        {
                            Vertex2d vertex2d = (Vertex2d)transaction.GetObject(item, OpenMode.ForRead);
                            point3dCollection.Add(vertex2d.Position);
                        }
                    }
                    else
                    {
                        Polyline3d polyline3d = dbObject as Polyline3d;
                        if (polyline3d != null)
                        {
                            // Polyline3d enumerates PolylineVertex3d ids the same way, giving full
                            // 3D positions.
                            foreach (ObjectId item2 in polyline3d)
                            {
                                PolylineVertex3d polylineVertex3d = (PolylineVertex3d)transaction.GetObject(item2, OpenMode.ForRead);
                                point3dCollection.Add(polylineVertex3d.Position);
                            }
                        }
                    }
                }
                // Nothing was modified, but committing ends the read transaction normally instead
                // of aborting it on dispose.
                transaction.Commit();
            }
            return point3dCollection;
        }

        /// <summary>
        /// Copies every entity of the drawing at sourceFileName into model space at the origin as
        /// loose entities, normalises their display properties, rescales nested block references,
        /// then switches the annotation scale, regenerates, and queues a purge and zoom-extents.
        /// </summary>
        internal static void InsertMappingDWG(string sourceFileName)
        {
            Document activeDocument = Application.DocumentManager.MdiActiveDocument;
            Editor editor = activeDocument.Editor;
            Database database = activeDocument.Database;
            // The current annotation scale is set before the import, while the entities are
            // created; a different one is set after the import.
            Application.SetSystemVariable("CANNOSCALE", "1 IN:1 FT");
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                BlockTable blockTable = transaction.GetObject(database.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord blockTableRecord = transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                ObjectId objectId = ObjectId.Null;
                // The source drawing is read into a separate in-memory database that is not tied
                // to a document window; the using block disposes it once its contents are copied.
                using (Database database2 = new Database(false, true))
                {
                    database2.ReadDwgFile(sourceFileName, FileShare.Read, true, "");
                    // Insert copies the whole source database into this one as a block definition
                    // named after the file without its extension, e.g. "C:\\maps\\site.dwg"
                    // becomes block "site", and returns that definition's id.
                    objectId = database.Insert(Path.GetFileNameWithoutExtension(sourceFileName), database2, true);
                }
                // A temporary reference at the origin is created only so it can be exploded; its
                // definition stays in the block table until the queued purge removes it.
                BlockReference blockReference = new BlockReference(new Point3d(0.0, 0.0, 0.0), objectId);
                blockTableRecord.AppendEntity(blockReference);
                transaction.AddNewlyCreatedDBObject(blockReference, true);
                using (DBObjectCollection dBObjectCollection = new DBObjectCollection())
                {
                    // Explode returns new, non-database entities in the collection without adding
                    // them anywhere, which is why the reference can be erased at once and each
                    // piece is then appended and registered with the transaction below.
                    blockReference.Explode(dBObjectCollection);
                    blockReference.Erase();
                    foreach (object item in dBObjectCollection)
                    {
                        Entity entity = (Entity)item;
                        ObjectId objectId2 = blockTableRecord.AppendEntity(entity);
                        transaction.AddNewlyCreatedDBObject(entity, true);
                        // Colour, lineweight and linetype are forced to ByLayer so the imported
                        // geometry takes its look from the layers it sits on.
                        entity.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 256);
                        entity.LineWeight = LineWeight.ByLayer;
                        entity.Linetype = "ByLayer";
                        // Only exploded pieces that are themselves block references (DXF name
                        // INSERT) are rescaled; other entities keep their geometry.
                        if (objectId2.ObjectClass.DxfName == "INSERT")
                        {
                            BlockReference blockReference2 = transaction.GetObject(objectId2, OpenMode.ForRead) as BlockReference;
                            Scale3d scaleFactors = blockReference2.ScaleFactors;
                            // Scales within 0.001 of 0.5 on X and Y are set to exactly 1.0 on all
                            // axes; any other scale not already about 1.0 is doubled on all three
                            // axes. For example 0.5 becomes 1, 0.25 becomes 0.5, 3 becomes 6, and
                            // 1.0004 stays as is. Z is never tested, only changed.
                            if (Math.Abs(scaleFactors.X - 0.5) <= 0.001 && Math.Abs(scaleFactors.Y - 0.5) <= 0.001)
                            {
                                // The reference was fetched for read, so it must be upgraded to
                                // write before its scale can be set.
                                blockReference2.UpgradeOpen();
                                Scale3d scaleFactors2 = new Scale3d(1.0, 1.0, 1.0);
                                blockReference2.ScaleFactors = scaleFactors2;
                            }
                            else if (!(Math.Abs(scaleFactors.X - 1.0) <= 0.001) || !(Math.Abs(scaleFactors.Y - 1.0) <= 0.001))
                            {
                                blockReference2.UpgradeOpen();
                                Scale3d scaleFactors3 = new Scale3d(scaleFactors.X * 2.0, scaleFactors.Y * 2.0, scaleFactors.Z * 2.0);
                                blockReference2.ScaleFactors = scaleFactors3;
                            }
                        }
                    }
                }
                transaction.Commit();
            }
            // After the import the annotation scale changes to a second value, so the entities
            // were created under the first scale but the drawing is left at the second.
            Application.SetSystemVariable("CANNOSCALE", "1 IN:40 FT");
            editor.Regen();
            // SendStringToExecute only queues the text; the purge and zoom-extents run after the
            // current command returns, not before this method exits.
            activeDocument.SendStringToExecute("_-purge _all\n\n_n\n_zoom\n_extents\n", true, false, false);
        }

        /// <summary>
        /// Gives every TEXT and MTEXT entity directly in model space the named text style while
        /// keeping each one's size; when the style is not defined in the drawing it only writes a
        /// message and changes nothing.
        /// </summary>
        internal static void ReplaceTextStyles(string newTextStyle)
        {
            Document activeDocument = Application.DocumentManager.MdiActiveDocument;
            Editor editor = activeDocument.Editor;
            Database database = activeDocument.Database;
            int num = 0;
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                TextStyleTable textStyleTable = (TextStyleTable)transaction.GetObject(database.TextStyleTableId, OpenMode.ForRead);
                // The name has to exist in the text style table, because the indexer below looks
                // the style id up by name.
                if (!textStyleTable.Has(newTextStyle))
                {
                    editor.WriteMessage("\n" + newTextStyle + " is not available in this drawing.");
                }
                else
                {
                    BlockTable blockTable = transaction.GetObject(database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    // Only entities directly owned by model space are visited; text inside block
                    // definitions or on layouts is left alone.
                    foreach (ObjectId item in transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord)
                    {
                        if (item.ObjectClass.DxfName == "TEXT")
                        {
                            // The trailing true forces the object open even on a locked layer, so
                            // text on locked layers is restyled as well.
                            DBText dBText = (DBText)transaction.GetObject(item, OpenMode.ForWrite, false, true);
                            if (dBText.TextStyleName != newTextStyle)
                            {
                                // Height and width factor are captured before the style change and
                                // written back afterwards, so each text keeps its size whatever
                                // the new style specifies.
                                double height = dBText.Height;
                                double widthFactor = dBText.WidthFactor;
                                dBText.TextStyleId = textStyleTable[newTextStyle];
                                dBText.Height = height;
                                dBText.WidthFactor = widthFactor;
                                num++;
                            }
                        }
                        else if (item.ObjectClass.DxfName == "MTEXT")
                        {
                            MText mText = (MText)transaction.GetObject(item, OpenMode.ForWrite, false, true);
                            if (mText.TextStyleName != newTextStyle)
                            {
                                // For MText the preserved pair is text height and the column width
                                // instead of a width factor.
                                double height2 = mText.Height;
                                double width = mText.Width;
                                mText.TextStyleId = textStyleTable[newTextStyle];
                                mText.Height = height2;
                                mText.Width = width;
                                num++;
                            }
                        }
                    }
                    // The commit happens only in this branch, so when the style is missing the
                    // transaction is disposed uncommitted and nothing changes.
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Reads the GPS property items of an image through System.Drawing and writes
        /// decimal-degree latitude and longitude plus altitude into the ref parameters, using 0.0
        /// for a part that cannot be read. An exception from opening the image is not caught and
        /// reaches the caller.
        /// </summary>
        internal static void GetPhotoLocation(string filePath, ref double latitude, ref double longitude, ref double altitude)
        {
            using (var bitmap = new System.Drawing.Bitmap(filePath))
            {
                System.Drawing.Imaging.PropertyItem[] propertyItems = bitmap.PropertyItems;

                // The id list runs parallel to propertyItems, so IndexOf on it gives the array
                // index of a tag, or -1 when the image lacks it.
                System.Collections.Generic.List<int> propertyItemsIdList = new System.Collections.Generic.List<int>();
                foreach (var item in propertyItems)
                {
                    propertyItemsIdList.Add(item.Id);
                }

                // A missing tag makes IndexOf return -1, and indexing the array with it throws,
                // which lands in the catch. Since latitude and longitude share this try, a failure
                // reading longitude also resets an already computed latitude to 0.0.
                try
                {
                    // Latitude
                    int iLatitudeRef = propertyItemsIdList.IndexOf(1);
                    // Only the first byte of the reference item is used; it decides the sign
                    // below.
                    byte[] bLatitudeRef = propertyItems[iLatitudeRef].Value;
                    byte bSign = bLatitudeRef[0];

                    int iLatitude = propertyItemsIdList.IndexOf(2);
                    System.Drawing.Imaging.PropertyItem propertyItem = propertyItems[iLatitude];

                    // The coordinate value holds three rationals, each an unsigned 32-bit
                    // numerator followed by its denominator, at byte offsets 0/4, 8/12 and 16/20.
                    // A zero denominator gives infinity or NaN rather than an exception, so that
                    // case does not reach the catch.
                    double degrees = Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 0)) / Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 4));
                    double minutes = Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 8)) / Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 12));
                    // Seconds are divided by 60 here and again when combined, so e.g. 40/1, 30/1,
                    // 36/1 gives seconds 0.6 and latitude 40 + (30 + 0.6) / 60 = 40.51.
                    double seconds = (Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 16)) / Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 20))) / 60;

                    // A minutes value of 60 or more takes the other formula and ignores seconds,
                    // e.g. degrees 40 and minutes 3030 give 40 + 3030 / 100 / 60 = 40.505.
                    if (minutes >= 60)
                    {
                        latitude = degrees + (minutes / 100.0 / 60.0);
                    }
                    else
                    {
                        latitude = degrees + ((minutes + seconds) / 60.0);
                    }

                    // The computed magnitude is negated only when the reference byte equals 83;
                    // any other byte keeps it positive.
                    if (bSign == 83)
                    {
                        latitude = latitude * -1;
                    }

                    // Longitude
                    int iLongitudeRef = propertyItemsIdList.IndexOf(3);
                    // Longitude repeats the latitude steps with the next pair of tag ids, reusing
                    // the same variables.
                    byte[] bLongitudeRef = propertyItems[iLongitudeRef].Value;
                    byte bSign2 = bLongitudeRef[0];

                    int iLongitude = propertyItemsIdList.IndexOf(4);
                    propertyItem = propertyItems[iLongitude];

                    degrees = Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 0)) / Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 4));
                    minutes = Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 8)) / Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 12));
                    seconds = Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 16)) / Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 20)) / 60;

                    if (minutes >= 60)
                    {
                        longitude = degrees + (minutes / 100.0 / 60.0);
                    }
                    else
                    {
                        longitude = degrees + ((minutes + seconds) / 60.0);
                    }
                    // Longitude is negated only when its reference byte equals 87.
                    if (bSign2 == 87)
                    {
                        longitude = longitude * -1;
                    }
                }
                catch
                {
                    // Both coordinates are reset together, whichever of the reads failed.
                    latitude = 0.0;
                    longitude = 0.0;
                }
                try
                {
                    // Altitude
                    int iAltitude = propertyItemsIdList.IndexOf(6);
                    // Altitude is a single rational, numerator at offset 0 and denominator at 4,
                    // read separately so a missing altitude does not disturb the coordinates.
                    System.Drawing.Imaging.PropertyItem propertyItem = propertyItems[iAltitude];
                    altitude = Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 0)) / Convert.ToDouble(BitConverter.ToUInt32(propertyItem.Value, 4));
                    int iAltitudeRef = propertyItemsIdList.IndexOf(5);
                    // The reference item is optional: when it is absent the altitude stays
                    // positive, and when its first byte is 1 the value is negated.
                    if (iAltitudeRef >= 0 && propertyItems[iAltitudeRef].Value[0] == 1)
                    {
                        altitude = -altitude;
                    }
                }
                catch
                {
                    altitude = 0.0;
                }

                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Moves one entity to the bottom of the draw order of the block that owns it, so it is
        /// drawn beneath that space's other entities.
        /// </summary>
        internal static void SendObjectToBack(ObjectId objectId)
        {
            Database database = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                Entity entity = transaction.GetObject(objectId, OpenMode.ForRead) as Entity;
                // The draw order table belongs to the owning block table record, so the entity's
                // BlockId is used rather than assuming model space.
                BlockTableRecord blockTableRecord = transaction.GetObject(entity.BlockId, OpenMode.ForRead) as BlockTableRecord;
                DrawOrderTable drawOrderTable = (transaction.GetObject(blockTableRecord.DrawOrderTableId, OpenMode.ForWrite) as DrawOrderTable);
                ObjectIdCollection objectIdCollection = new ObjectIdCollection();
                objectIdCollection.Add(objectId);
                // MoveToBottom takes a collection, so the single id is wrapped in one.
                drawOrderTable.MoveToBottom(objectIdCollection);
                transaction.Commit();
            }
        }

        /// <summary>
        /// The counterpart of SendObjectToBack: same lookup of the owner's draw order table, but
        /// the entity is moved to the top.
        /// </summary>
        internal static void BringObjectToFront(ObjectId objectId)
        {
            Database database = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                Entity entity = transaction.GetObject(objectId, OpenMode.ForRead) as Entity;
                BlockTableRecord blockTableRecord = transaction.GetObject(entity.BlockId, OpenMode.ForRead) as BlockTableRecord;
                DrawOrderTable drawOrderTable = (transaction.GetObject(blockTableRecord.DrawOrderTableId, OpenMode.ForWrite) as DrawOrderTable);
                ObjectIdCollection objectIdCollection = new ObjectIdCollection();
                objectIdCollection.Add(objectId);
                drawOrderTable.MoveToTop(objectIdCollection);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Draws, in model space, every arc of radius rad that Tangents finds tangent to two
        /// circles given by centre, normal and radius. The arcs are highlighted, and their ids are
        /// appended to Drafting.TanArcsIds.
        /// </summary>
        internal static void ArcArcArc(double minRadius, double maxRadius, Autodesk.AutoCAD.Geometry.Point3d centerPt1, Autodesk.AutoCAD.Geometry.Vector3d normal1, double radius1, Autodesk.AutoCAD.Geometry.Point3d centerPt2, Autodesk.AutoCAD.Geometry.Vector3d normal2, double radius2, double rad)
        {
            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Database database = mdiActiveDocument.Database;
            Editor editor = mdiActiveDocument.Editor;
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                // A radius outside [minRadius, maxRadius] triggers repeated prompts until the user
                // supplies one inside the range; a passed-in value already in range skips the
                // prompt.
                while (rad < minRadius || rad > maxRadius)
                {
                    PromptDoubleOptions promptDoubleOptions = new PromptDoubleOptions("\nEnter radius greater than " + minRadius.ToString() + ": ");
                    // When there is no finite upper bound, the message mentions only the lower
                    // bound.
                    if (maxRadius < double.PositiveInfinity)
                    {
                        promptDoubleOptions.Message = "\nEnter radius greater than " + minRadius.ToString() + " and less than " + maxRadius.ToString() + ": ";
                    }
                    promptDoubleOptions.AllowZero = false;
                    promptDoubleOptions.AllowNegative = false;
                    promptDoubleOptions.AllowNegative = false;
                    promptDoubleOptions.AllowNone = false;
                    PromptDoubleResult PromptDoubleResult = editor.GetDouble(promptDoubleOptions);
                    if (PromptDoubleResult.Status != PromptStatus.OK)
                    {
                        // Cancelling leaves the method with the transaction uncommitted, so
                        // nothing is drawn.
                        return;
                    }
                    rad = PromptDoubleResult.Value;
                }
                CircularArc3d circularArc3d = new CircularArc3d(centerPt1, normal1, radius1);
                CircularArc3d circularArc3d2 = new CircularArc3d(centerPt2, normal2, radius2);
                System.Collections.Generic.List<CircularArc3d> list = new System.Collections.Generic.List<CircularArc3d>();
                try
                {
                    // A runtime exception from the solver is reported and leaves the list empty,
                    // so the method then reports no solution.
                    list = Tangents.GetArcsTangentToCircle(circularArc3d, circularArc3d2, rad);
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    editor.WriteMessage("\n" + ex.Message);
                }
                if (list.Count == 0)
                {
                    circularArc3d.Dispose();
                    circularArc3d2.Dispose();
                    editor.WriteMessage("\nNo solution.");
                }
                else
                {
                    BlockTable blockTable = transaction.GetObject(database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord blockTableRecord = transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    foreach (CircularArc3d item in list)
                    {
                        // Each arc must end where it touches circle 1, and that point lies on the
                        // line from the candidate centre toward circle 1's centre.
                        Vector3d vector3d = item.Center.GetVectorTo(centerPt1);
                        if (circularArc3d.IsInside(item.Center))
                        {
                            // Mirroring a vector across the plane normal to itself reverses it;
                            // this is done when the candidate centre lies inside circle 1, so the
                            // direction points away from that centre.
                            vector3d = vector3d.Mirror(vector3d.GetNormal());
                        }
                        Vector3d vector3d2 = item.Center.GetVectorTo(centerPt2);
                        if (circularArc3d2.IsInside(item.Center))
                        {
                            vector3d2 = vector3d2.Mirror(vector3d2.GetNormal());
                        }
                        // A default Plane is the world XY plane, so both contact directions become
                        // angles measured in WCS XY, which is what the Arc constructor expects.
                        double num = vector3d.AngleOnPlane(new Autodesk.AutoCAD.Geometry.Plane());
                        double num2 = vector3d2.AngleOnPlane(new Autodesk.AutoCAD.Geometry.Plane());
                        using (Autodesk.AutoCAD.DatabaseServices.Arc arc = new Autodesk.AutoCAD.DatabaseServices.Arc(item.Center, rad, num, num2))
                        {
                            // An Arc always sweeps counterclockwise from start to end angle. When
                            // that sweep exceeds half a turn the angles are swapped to keep the
                            // shorter arc: start 0.5 and end 5.0 sweep 4.5 rad, so after the swap
                            // the sweep is about 1.78 rad.
                            if (arc.TotalAngle > Math.PI)
                            {
                                arc.StartAngle = num2;
                                arc.EndAngle = num;
                            }
                            // The id is recorded before AddNewlyCreatedDBObject; disposing the
                            // wrapper at the end of the using does not remove an arc that is
                            // already in the database.
                            Drafting.TanArcsIds.Add(blockTableRecord.AppendEntity(arc));
                            transaction.AddNewlyCreatedDBObject(arc, true);
                            // Draw and Highlight show each new arc as it is created.
                            arc.Draw();
                            arc.Highlight();
                        }
                        // Each candidate from the solver is disposed once its database arc exists.
                        item.Dispose();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Same flow as ArcArcArc for a circle and a line: the radius has only a lower bound, and
        /// the second contact direction comes from the line.
        /// </summary>
        internal static void ArcArcLine(double minRadius, Autodesk.AutoCAD.Geometry.Point3d centerPt1, Autodesk.AutoCAD.Geometry.Vector3d normal1, double radius1, Autodesk.AutoCAD.Geometry.Point3d startPt, Autodesk.AutoCAD.Geometry.Point3d endPt, double rad)
        {
            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Database database = mdiActiveDocument.Database;
            Editor editor = mdiActiveDocument.Editor;
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                // There is no upper bound here, so any radius at or above minRadius is accepted.
                while (rad < minRadius)
                {
                    PromptDoubleOptions promptDoubleOptions = new PromptDoubleOptions("\nEnter radius greater than " + minRadius.ToString() + ": ");
                    promptDoubleOptions.AllowZero = false;
                    promptDoubleOptions.AllowNegative = false;
                    promptDoubleOptions.AllowNegative = false;
                    promptDoubleOptions.AllowNone = false;
                    PromptDoubleResult PromptDoubleResult = editor.GetDouble(promptDoubleOptions);
                    if (PromptDoubleResult.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    rad = PromptDoubleResult.Value;
                }
                CircularArc3d circularArc3d = new CircularArc3d(centerPt1, normal1, radius1);
                // Line3d is unbounded, so tangency is computed against the infinite line through
                // startPt and endPt, not the segment.
                Line3d line3d = new Line3d(startPt, endPt);
                System.Collections.Generic.List<CircularArc3d> list = new System.Collections.Generic.List<CircularArc3d>();
                try
                {
                    // This overload of GetArcsTangentToLine takes the circle and the line.
                    list = Tangents.GetArcsTangentToLine(circularArc3d, line3d, rad);
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    editor.WriteMessage("\n" + ex.Message);
                }
                if (list.Count == 0)
                {
                    circularArc3d.Dispose();
                    line3d.Dispose();
                    editor.WriteMessage("\nNo solution.");
                }
                else
                {
                    BlockTable blockTable = transaction.GetObject(database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord blockTableRecord = transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    foreach (CircularArc3d item in list)
                    {
                        Vector3d vector3d = item.Center.GetVectorTo(centerPt1);
                        if (circularArc3d.IsInside(item.Center))
                        {
                            vector3d = vector3d.Mirror(vector3d.GetNormal());
                        }
                        // The contact with a line lies at the foot of the perpendicular from the
                        // arc centre, which GetNormalPoint returns.
                        PointOnCurve3d normalPoint = line3d.GetNormalPoint(item.Center);
                        Vector3d vector3d2 = item.Center.GetVectorTo(normalPoint.Point);
                        double num = vector3d.AngleOnPlane(new Autodesk.AutoCAD.Geometry.Plane());
                        double num2 = vector3d2.AngleOnPlane(new Autodesk.AutoCAD.Geometry.Plane());
                        using (Autodesk.AutoCAD.DatabaseServices.Arc arc = new Autodesk.AutoCAD.DatabaseServices.Arc(item.Center, rad, num, num2))
                        {
                            if (arc.TotalAngle > Math.PI)
                            {
                                arc.StartAngle = num2;
                                arc.EndAngle = num;
                            }
                            Drafting.TanArcsIds.Add(blockTableRecord.AppendEntity(arc));
                            transaction.AddNewlyCreatedDBObject(arc, true);
                            arc.Draw();
                            arc.Highlight();
                        }
                        item.Dispose();
                    }
                    // On success the solver inputs are disposed only after the loop, because every
                    // candidate is tested against them.
                    circularArc3d.Dispose();
                    line3d.Dispose();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Draws the arcs of radius rad that Tangents finds tangent to two unbounded lines, each
        /// given by two points, using the same radius prompt and shorter-sweep rule as the other
        /// tangent-arc methods.
        /// </summary>
        internal static void LineArcLine(double minRadius, Point3d startPt1, Point3d endPt1, Point3d startPt2, Point3d endPt2, double rad)
        {
            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Database database = mdiActiveDocument.Database;
            Editor editor = mdiActiveDocument.Editor;
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                while (rad < minRadius)
                {
                    PromptDoubleOptions promptDoubleOptions = new PromptDoubleOptions("\nEnter radius greater than " + minRadius.ToString() + ": ");
                    promptDoubleOptions.AllowZero = false;
                    promptDoubleOptions.AllowNegative = false;
                    promptDoubleOptions.AllowNegative = false;
                    promptDoubleOptions.AllowNone = false;
                    PromptDoubleResult PromptDoubleResult = editor.GetDouble(promptDoubleOptions);
                    if (PromptDoubleResult.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    rad = PromptDoubleResult.Value;
                }
                Line3d line3d = new Line3d(startPt1, endPt1);
                Line3d line3d2 = new Line3d(startPt2, endPt2);
                System.Collections.Generic.List<CircularArc3d> list = new System.Collections.Generic.List<CircularArc3d>();
                try
                {
                    // The two-line overload of GetArcsTangentToLine supplies the candidates.
                    list = Tangents.GetArcsTangentToLine(line3d, line3d2, rad);
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    editor.WriteMessage("\n" + ex.Message);
                }
                if (list.Count == 0)
                {
                    line3d.Dispose();
                    line3d2.Dispose();
                    editor.WriteMessage("\nNo solution.");
                }
                else
                {
                    BlockTable blockTable = transaction.GetObject(database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord blockTableRecord = transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    foreach (CircularArc3d item in list)
                    {
                        // Both ends of each arc are the perpendicular feet from the candidate
                        // centre onto the two lines, so no inside test or mirroring is needed.
                        PointOnCurve3d normalPoint = line3d.GetNormalPoint(item.Center);
                        Vector3d vector3d = item.Center.GetVectorTo(normalPoint.Point);
                        PointOnCurve3d normalPoint2 = line3d2.GetNormalPoint(item.Center);
                        Vector3d vector3d2 = item.Center.GetVectorTo(normalPoint2.Point);
                        double num = vector3d.AngleOnPlane(new Autodesk.AutoCAD.Geometry.Plane());
                        double num2 = vector3d2.AngleOnPlane(new Autodesk.AutoCAD.Geometry.Plane());
                        using (Autodesk.AutoCAD.DatabaseServices.Arc arc = new Autodesk.AutoCAD.DatabaseServices.Arc(item.Center, rad, num, num2))
                        {
                            // The same swap keeps the sweep at or below half a turn, so each arc
                            // is the short connecting arc between the two lines.
                            if (arc.TotalAngle > Math.PI)
                            {
                                arc.StartAngle = num2;
                                arc.EndAngle = num;
                            }
                            Drafting.TanArcsIds.Add(blockTableRecord.AppendEntity(arc));
                            transaction.AddNewlyCreatedDBObject(arc, true);
                            arc.Draw();
                            arc.Highlight();
                        }
                        item.Dispose();
                    }
                    line3d.Dispose();
                    line3d2.Dispose();
                    transaction.Commit();
                }
            }
        }
    }
}
