/*
 * Builds two survey reports from the active Civil 3D drawing. ReportCourseTable parses list box
 * items naming COGO point numbers and arc handles, and validates that every arc sits between two
 * points. It pairs the items into courses, computes bearing and distance for each course, and
 * optionally computes closure. The rows are collected as lists of strings and then written to a
 * new Excel workbook through XlUtilities. ParcelLegalDesc walks the segments of each selected
 * parcel's base polyline to compose metes-and-bounds text. That text is written to a file, which
 * is then opened. Both methods read drawing objects inside a transaction on the active document's
 * database.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using DalnoLio.Acad;
using Excel = Microsoft.Office.Interop.Excel;
using Autodesk.AutoCAD.Runtime;
using System.Runtime.InteropServices;

namespace DalnoLio.Civil3D
{

    partial class Reports_Support
    {
        
        /// <summary>
        /// Each item's text before the first '-' (spaces removed) is parsed as a point number.
        /// Items starting with "ARC" carry an entity handle after the '-'. Each arc item must sit
        /// between two point items, because the course runs from the point before it to the point
        /// after it.
        /// </summary>
        internal static void ReportCourseTable(ListBox.ObjectCollection objects, string filePath, bool includeNames, bool includeDesc,
                    bool includeCoords, bool includeClosure, int distPrec, int coordPrec, int bearPrec)
        {
            Database db = acad.DocumentManager.MdiActiveDocument.Database;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
                        
            // Both values are placeholders; they are reassigned once the header row is complete.
            int tableRow = 0;
            string lastColumn = "D";
            
            List<List<string>> contentList = new List<List<string>>();
            contentList.Add(new List<string> { "COURSE TABLE" });
            contentList.Add(new List<string> { "CREATED BY: " + System.Environment.UserName });
            contentList.Add(new List<string> { "CREATED ON: " + DateTime.Now.ToString("MM/dd/yy H:mm:ss") });
            contentList.Add(new List<string> { "" });

            List<string> headerRow = new List<string>();

            List<string> fromRow = new List<string>() { "FROM PT #" };
            List<string> toRow = new List<string>() { "TO PT #" };

            if (includeNames)
            {
                fromRow.Add("FROM PT NAME");
                toRow.Add("TO PT NAME");
            }

            if (includeDesc)
            {
                fromRow.Add("FROM PT DESC");
                toRow.Add("TO PT DESC");
            }

            headerRow.AddRange(fromRow);
            headerRow.AddRange(toRow);

            headerRow.AddRange(new List<string> { "BEARING/LC BEARING", "DISTANCE/LC LENGTH" });
            // The "E" default only matters when includeCoords is true, and in that case it is
            // recomputed.
            string firstCoord = "E";

            if (includeCoords)
            {
                // headerRow.Count is taken before the coordinate headers are added, with the same
                // zero-based letter convention as the Count - 1 used for lastColumn. The result is
                // therefore the first coordinate column: with no names or descriptions, 4 columns
                // give "E"; with both, 8 columns give "I".
                firstCoord = XlUtilities.NumberToLetter(headerRow.Count);
                headerRow.AddRange(new List<string> { "FROM NORTHING", "FROM EASTING", "TO NORTHING", "TO EASTING" });
            }

            headerRow.AddRange(new List<string> { "CURVE LENGTH", "CURVE RADIUS" });
            contentList.Add(headerRow);
                            
            List<int> arcs = new List<int>();
            // isArcLast starts at -1 so that an arc at index 0 trips the check, since -1 + 1 == 0.
            int isArcLast = -1;

            for (int a = 0; a < objects.Count; a++)
            {
                if (objects[a].ToString().StartsWith("ARC"))
                {
                    // Rejects an arc directly after another arc, an arc first in the list, and an
                    // arc last in the list. For example, P,ARC,P,ARC,P passes, while P,ARC,ARC,P
                    // fails at index 2. The method returns before any report is built.
                    if (isArcLast + 1 == a || a == objects.Count - 1)
                    {
                        acad.ShowAlertDialog("Arcs must be enclosed by points.");
                        return;
                    }

                    arcs.Add(a);
                    isArcLast = a;
                }
            }

            lastColumn = XlUtilities.NumberToLetter(headerRow.Count - 1);
            // After the header is added, Count equals the header's 1-based position (4 title lines
            // + 1 = 5). That position is used below as the header's worksheet row.
            tableRow = contentList.Count;   //starting line for body of table.

            double NSTotal = 0;
            double EWTotal = 0;


            // This sums the straight-line distance of every course (the chord for arcs), which is
            // the denominator of the closure precision.
            double courseTotal = 0;

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                                    
                bool skipNext = false;

                // The loop stops at Count - 2 because each course needs a following item. Tracing
                // P1,ARC,P2,P3: i=0 pairs P1 with P2 and sets skipNext; i=1 (the arc) is skipped;
                // i=2 pairs P2 with P3.
                for (int i = 0; i < objects.Count-1; i++)
                {
                    if (skipNext)
                    {
                        skipNext = false;
                        continue;
                    }

                    uint fromId;
                    uint toId;

                    // When the next item is an arc, the course jumps over it to the point two
                    // places ahead. skipNext then stops the arc item from being treated as a
                    // from-point on the next pass.
                    if (arcs.Contains(i+1))
                    {
                        fromId = Convert.ToUInt32(objects[i].ToString().Split(new[] { '-' })[0].Replace(" ", ""));
                        toId = Convert.ToUInt32(objects[i + 2].ToString().Split(new[] { '-' })[0].Replace(" ", ""));
                        skipNext = true;

                    }
                    else
                    {

                        fromId = Convert.ToUInt32(objects[i].ToString().Split(new[] { '-' })[0].Replace(" ", ""));
                        toId = Convert.ToUInt32(objects[i + 1].ToString().Split(new[] { '-' })[0].Replace(" ", ""));
                        skipNext = false;
                    }
                                                                    
                    //get cogo points from listbox list item number
                    ObjectId fromPointId = CogoPoints_Support.GetCogoPtId(fromId);
                    ObjectId toPointId = CogoPoints_Support.GetCogoPtId(toId);

                    CogoPoint fromPoint = trans.GetObject(fromPointId, OpenMode.ForRead) as CogoPoint;
                    CogoPoint toPoint = trans.GetObject(toPointId, OpenMode.ForRead) as CogoPoint;

                    //Easting = X, Northing = Y
                    Point2d startPt = new Point2d(fromPoint.Easting, fromPoint.Northing);
                    Point2d endPt = new Point2d(toPoint.Easting, toPoint.Northing);

                    // For an arc course this is the chord from point to point, matching the "LC"
                    // (long chord) wording in the header.
                    double distance = startPt.GetDistanceTo(endPt);
                    courseTotal = courseTotal + distance;
                    double distanceRnd = Math.Round(distance, distPrec);
                    string distanceString = distanceRnd.ToString("F" + distPrec) + "'";

                    Vector2d vector = startPt.GetVectorTo(endPt);
                    double angleRad = vector.Angle;
                    // Vector2d.Angle is measured counterclockwise from the +X (east) axis.
                    // Negative results are shifted into 0–360 before being converted to a bearing.
                    double angle = angleRad * (180.0 / Math.PI); //convert radians to degrees.
                    if (angle < 0) { angle = angle + 360.0; }

                    string bearingStr = Common.AngleToBearing(angle, true, bearPrec);

                    List<string> newRow = new List<string>();
                    List<string> rowFrom = new List<string> { fromPoint.PointNumber.ToString() };
                    List<string> rowTo = new List<string> { toPoint.PointNumber.ToString() };

                    if (includeNames)
                    {
                        rowFrom.Add(fromPoint.PointName);
                        rowTo.Add(toPoint.PointName);
                    }

                    if (includeDesc)
                    {
                        rowFrom.Add(fromPoint.FullDescription);
                        rowTo.Add(toPoint.FullDescription);
                    }

                    newRow.AddRange(rowFrom);
                    newRow.AddRange(rowTo);

                    newRow.Add(bearingStr);
                    newRow.Add(distanceString);

                    if (includeCoords)
                    {
                        newRow.Add(fromPoint.Northing.ToString("F" + coordPrec));
                        newRow.Add(fromPoint.Easting.ToString("F" + coordPrec));
                        newRow.Add(toPoint.Northing.ToString("F" + coordPrec));
                        newRow.Add(toPoint.Easting.ToString("F" + coordPrec));
                    }

                    //if it's an arc we need to look for, get data from autocad directly
                    if (skipNext)
                    {
                        //get arc entity by handle
                        ObjectId arcId = Doc_Support.GetObjectIdByHandle(objects[i + 1].ToString().Split(new[] { '-' })[1].Replace(" ", ""));

                        Arc arc = trans.GetObject(arcId, OpenMode.ForRead) as Arc;

                        Point3d arcCrd = arc.StartPoint;
                        Point3d arcCrdEnd = arc.EndPoint;
                        Point2d arcCrd2d = new Point2d(arcCrd.X, arcCrd.Y);
                        Point2d arcCrdEnd2d = new Point2d(arcCrdEnd.X, arcCrdEnd.Y);

                        // The from point may match either end of the arc, because the arc's drawn
                        // direction need not follow the course. If neither end is close, the
                        // method returns without committing and no workbook is created.
                        if (arcCrd2d.GetDistanceTo(startPt) > 0.0001 && arcCrdEnd2d.GetDistanceTo(startPt) > 0.001)
                        {
                            acad.ShowAlertDialog("Arc not coincident at Point Number" + fromPoint.PointNumber.ToString());
                            return;
                        }

                        // The same check is applied to the to point, again accepting either arc
                        // end.
                        if (arcCrdEnd2d.GetDistanceTo(endPt) > 0.0001 && arcCrd2d.GetDistanceTo(endPt) > 0.001)
                        {
                            acad.ShowAlertDialog("Arc not coincident at Point Number" + toPoint.PointNumber.ToString());
                            return;
                        }
                        
                        double arcLength = arc.Length;
                        double arcRadius = arc.Radius;

                        newRow.Add(arcLength.ToString("F" + distPrec) + "'");
                        newRow.Add(arcRadius.ToString("F" + distPrec) + "'");
                    }
                    else
                    {
                        // These are placeholder cells for straight courses, so every row has the
                        // same width as the header.
                        newRow.Add("'-");
                        newRow.Add("'-");
                    }

                    contentList.Add(newRow);


                    if (includeClosure)
                    {
                        // Degrees, minutes and seconds are read from fixed character positions of
                        // the bearing string: indexes 1–2, 5–6, and 9 up to the last double quote.
                        // This relies on the layout produced by Common.AngleToBearing. tSec is
                        // then the decimal angle; for example, 45, 30 and 36 give (36/60 + 30)/60
                        // + 45 = 45.51.
                        double tDeg = Double.Parse(bearingStr[1] + "" + bearingStr[2]);      //degree
                        double tMin = Double.Parse(bearingStr[5] + "" + bearingStr[6]);      //minute
                        double tSec = (Double.Parse(bearingStr.Substring(9, bearingStr.LastIndexOf('"') - 9)) / 60 + tMin) / 60 + tDeg;
                                                    
                        double nsPos = 1;
                        double ewPos = 1;

                        // The bearing quadrant letters set the signs: S makes the latitude
                        // negative and W makes the departure negative.
                        if (bearingStr.Contains("S"))
                            nsPos = -1;

                        if (bearingStr.Contains("W"))
                            ewPos = -1;

                        // Latitude (cos) and departure (sin) are accumulated from the rounded
                        // distance, so the closure reflects the distances as printed.
                        NSTotal = NSTotal + (nsPos * Math.Cos(tSec * Math.PI / 180) * distanceRnd);
                        EWTotal = EWTotal + (ewPos * Math.Sin(tSec * Math.PI / 180) * distanceRnd);
                        
                    }
                }
                trans.Commit();
            }

            if (includeClosure)
            {
                NSTotal = Math.Abs(NSTotal);
                EWTotal = Math.Abs(EWTotal);
                // The error of closure is the hypotenuse of the two residuals.
                double ErrorClosure = Math.Pow((Math.Pow(EWTotal, 2) + Math.Pow(NSTotal, 2)), 0.5);
                // Precision is the total course length over the error; for example, 1000 / 0.05
                // gives "1:20000". A zero error yields infinity in the double division.
                double Precision = Math.Round(courseTotal / ErrorClosure, 0);

                contentList.Add(new List<string> { "ERROR NORTHING", "ERROR EASTING", "ERROR CLOSURE", "PRECISION" });
                // Closure values get one more decimal than distances, so small residuals stay
                // visible.
                contentList.Add(new List<string> { NSTotal.ToString("F" + (distPrec+1)),
                                                   EWTotal.ToString("F" + (distPrec + 1)),
                                                   ErrorClosure.ToString("F" + (distPrec + 1)),
                                                   "1:" + Precision.ToString()  });
            }

            int TotalRows = contentList.Count;

            //initialize excel application               
            Excel.Application _ExcelApp = new Excel.Application();
            // Excel is built hidden with alerts off, which keeps SaveAs from prompting over an
            // existing file. Both settings are restored at the end so the user sees the workbook.
            _ExcelApp.DisplayAlerts = false;
            _ExcelApp.Visible = false;


            Excel.Workbook ob_WorkBook = _ExcelApp.Workbooks.Add();

            Excel.Worksheet ob_WorkSheet = (Excel.Worksheet)ob_WorkBook.Worksheets[1];
            ob_WorkSheet.Name = "CourseTable";

            //set global settings
            XlUtilities.ExcelSetGlobalCellSettings(ob_WorkSheet, Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8);

            XlUtilities.ExcelAddData(ob_WorkSheet, contentList, 1, 1, true, "Building Excel Workbook...");
            XlUtilities.ExcelCellFontSettings(ob_WorkSheet, "A" + 1, "A" + 3, Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false);
            XlUtilities.ExcelCellFontSettings(ob_WorkSheet, "A" + 1, "A" + 1, Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false);
            // Bolds the header row across every table column.
            XlUtilities.ExcelCellFontSettings(ob_WorkSheet, "A" + tableRow, lastColumn + tableRow, Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false);
            if(includeClosure)
            {
                // When closure is included, its label row is second to last and its values are
                // last, both within columns A–D.
                XlUtilities.ExcelCellFontSettings(ob_WorkSheet, "A" + (TotalRows - 1), "D" + (TotalRows - 1), Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false);
            }

            XlUtilities.ExcelApplyBorderToRange(ob_WorkSheet, "A" + tableRow, lastColumn + tableRow, new Excel.XlBordersIndex[] { Excel.XlBordersIndex.xlEdgeBottom }, Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlThin);
            if(includeCoords)
            {
                // The range starts on the first data row, one row below the header, and covers all
                // four coordinate columns.
                XlUtilities.ExcelFormatNumbers(ob_WorkSheet, firstCoord + (tableRow + 1), lastColumn + TotalRows, XlUtilities.PrecToNumberFormat(coordPrec));
            }
            if (includeClosure)
            {
                XlUtilities.ExcelFormatNumbers(ob_WorkSheet, "A" + TotalRows , "C" + TotalRows, XlUtilities.PrecToNumberFormat(distPrec + 1));
            }
            XlUtilities.ExcelFitColumns(ob_WorkSheet, "A" + tableRow, lastColumn + TotalRows);

            //save file
            try { ob_WorkBook.SaveAs(filePath); } catch { };

            // The worksheet and workbook wrappers are released before the application object.
            if (Marshal.IsComObject(ob_WorkSheet)) Marshal.ReleaseComObject(ob_WorkSheet);
            if (Marshal.IsComObject(ob_WorkBook)) Marshal.ReleaseComObject(ob_WorkBook);
            _ExcelApp.Visible = true;
            _ExcelApp.DisplayAlerts = true;
            if (Marshal.IsComObject(_ExcelApp)) Marshal.ReleaseComObject(_ExcelApp);
        }

        /// <summary>
        /// controlPt is read only when usePoint is true. Each selected parcel is looked up by name
        /// and gets its own description block in one combined text.
        /// </summary>
        internal static void ParcelLegalDesc(ListBox.SelectedObjectCollection parcelNames, string filePath,
            string areaUnits, decimal coordPrec, decimal areaPrec,
            string qqSection, string qSection, string section,
            string town, string range, string township, string county,
            bool usePoint, bool addHeader, uint controlPt=0)
        {
            Database db = acad.DocumentManager.MdiActiveDocument.Database;
            CivilDocument civDoc = CivilApplication.ActiveDocument;

            string coordPrecString = coordPrec.ToString();
            string areaPrecString = areaPrec.ToString();

            string legalText = "";
            string fullDescHeader = "";

            // The header is built once and repeated under every parcel's title line.
            if (addHeader == true)
            {
                fullDescHeader = "\n\nFEE TITLE FOR THE OWNER'S INTEREST IN LAND CONTAINED WITHIN THE FOLLOWING DESCRIBED AS\n"
                          + "BEING PART OF THE " + qqSection + " 1/4 OF THE " + qSection + " 1/4 OF SECTION " + section
                          + ", T " + town + ", R " + range + "\n" + "LOCATED WITHIN THE TOWN OF " + township
                          + ", " + county + " COUNTY, WISCONSIN.";

            }
   
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // The control point stays NaN unless usePoint is set, and it is only used in that
                // case.
                double pointEast = double.NaN;
                double pointNorth = double.NaN;

                if (usePoint)
                {
                    // The control point is read once, before the loop, and shared by all parcels.
                    ObjectId pointId = civDoc.CogoPoints.GetPointByPointNumber(controlPt);
                    CogoPoint point = trans.GetObject(pointId, OpenMode.ForRead) as CogoPoint;

                    pointEast = point.Easting;
                    pointNorth = point.Northing;
                }

                foreach (string pclName in parcelNames)
                {     
                    legalText = legalText + "LEGAL DESCRIPTION FOR PARCEL " + pclName;
                    if (addHeader == true)
                    {
                        legalText = legalText + fullDescHeader;
                    }

                    ObjectId parcelId = Parcels_Support.GetParcelIdByName(pclName);
                    Parcel parcel = trans.GetObject(parcelId, OpenMode.ForRead) as Parcel;

                    string areaString = "";
                    if (areaUnits == "ACRES")
                    {
                        // Dividing by 43,560, the square feet in an acre, treats the parcel area
                        // as square feet.
                        areaString = (parcel.Area / 43560).ToString("F" + areaPrecString) + " ACRES";
                    }
                    else
                    {
                        areaString = parcel.Area.ToString("F" + areaPrecString) + " SQUARE FEET";
                    }
                                                                    
                    Point3d beginCrd = parcel.StartPoint;
                    double beginCrdX = beginCrd.X;
                    double beginCrdY = beginCrd.Y;
                    Point2d beginCrd2d = new Point2d(beginCrdX, beginCrdY);

                    //begin or start at control point if checked
                    Polyline parcelPline;
                    if (usePoint)
                    {

                        // The description starts at the control point and runs a tie course to the
                        // parcel's start point. That course's distance always uses two decimals,
                        // independent of coordPrec.
                        legalText = legalText + "\n\nBEGINNING AT N " + pointNorth.ToString("F" + coordPrecString) + " E " + pointEast.ToString("F" + coordPrecString);
                        
                        Point2d controlPoint2d = new Point2d(pointEast, pointNorth);
                        double distance = controlPoint2d.GetDistanceTo(beginCrd2d);

                        Vector2d vector = controlPoint2d.GetVectorTo(beginCrd2d);
                        double angleRad = vector.Angle;
                        double angle = angleRad * (180.0 / Math.PI); //convert radians to degrees.
                        if (angle < 0) { angle = angle + 360.0; }

                        string bearingStr = Common.AngleToBearing(angle, true);
                        legalText = legalText + "\nTHENCE " + bearingStr + " AND DISTANCE OF " + distance.ToString("0.00") + " FEET TO THE POINT OF BEGINNING;";
                    }
                    else
                    {
                        // Without a control point, the parcel's own start coordinates (Y as
                        // northing, X as easting) open the description.
                        legalText = legalText + "\nCOMMENCE AT THE POINT OF BEGINNING AT N " + beginCrdY.ToString("F" + coordPrecString) + " E " + beginCrdX.ToString("F" + coordPrecString);
                    }

                    //get polyline that parcel was created on
                    parcelPline = parcel.BaseCurve as Polyline;

                    // Index i selects the segment that starts at vertex i. Any segment that is
                    // neither a line nor an arc adds no text.
                    for (int i = 0; i < parcelPline.NumberOfVertices; i++)
                    {
                        string distString = "";
                        if (parcelPline.GetSegmentType(i) == SegmentType.Line) {

                            LineSegment2d lineSeg = parcelPline.GetLineSegment2dAt(i);
                            Vector2d lineDir = lineSeg.Direction;
                            // The bearing comes from the segment's direction vector, normalized to
                            // 0–360 degrees the same way as the tie course.
                            double lineAngleRad = lineDir.Angle;
                            double lineAngle = lineAngleRad * (180.0 / Math.PI);
                            if (lineAngle < 0) { lineAngle = lineAngle + 360.0; }
                            string lineBearingStr = Common.AngleToBearing(lineAngle, true);

                            distString = lineSeg.Length.ToString("0.00");

                            legalText += "\nTHENCE " + lineBearingStr + " A DISTANCE OF " + distString + " FEET;";

                        }

                        if (parcelPline.GetSegmentType(i) == SegmentType.Arc)
                        {
                                                                                           
                            CircularArc2d arc = parcelPline.GetArcSegment2dAt(i);

                            Point2d arcStart = arc.StartPoint;
                            Point2d arcEnd = arc.EndPoint;

                            // The arc length is measured between the parameters of its own
                            // endpoints.
                            distString = arc.GetLength(arc.GetParameterOf(arcStart), arc.GetParameterOf(arcEnd)).ToString("0.00");
                            string direction = "";

                            // A clockwise arc turns to the traveller's right, so it is described
                            // as a curve to the RIGHT.
                            if (arc.IsClockWise) { direction = "RIGHT"; } else { direction = "LEFT"; }

                            string radiusString = arc.Radius.ToString("0.00");


                            // The chord bearing and chord distance use the straight line from the
                            // arc's start to its end.
                            Vector2d chordVector = arcStart.GetVectorTo(arcEnd);
                            double chordAngleRad = chordVector.Angle;
                            double chordAngle = chordAngleRad * (180.0 / Math.PI); //convert radians to degrees.
                            if (chordAngle < 0) { chordAngle = chordAngle + 360.0; }
                            string chordBearingStr = Common.AngleToBearing(chordAngle, true);
                            string chordDistString = arcStart.GetDistanceTo(arcEnd).ToString("0.00");


                            legalText += "\nTHENCE " + distString + " FEET ALONG A CURVE TO THE " + direction + " WHOSE RADIUS IS " + radiusString + " FEET AND WHOSE CHORD BEARS " + chordBearingStr + " A DISTANCE OF " + chordDistString + " FEET;";

                        }

                    }
                    parcelPline.Dispose();

                    legalText = legalText + "\nSAID PARCEL CONTAINS " 
                                                + areaString + " OF LAND, MORE OR LESS, FOR HIGHWAY PURPOSES";
                    
                    // Inside the loop Count is at least 1, so the separator follows every parcel,
                    // including the last.
                    if (parcelNames.Count > 0)
                    {
                        legalText += "\n=======================================\n\n";
                    }
                }
                trans.Commit();

            }
            
            // All parcels are written in one call after the transaction ends. Process.Start is
            // then given the file path so it opens with its associated program.
            Common.WriteLog(filePath, legalText, false);
            System.Diagnostics.Process.Start(filePath);
        }
    
    }

}
