/*
 * Builds two Excel reports from Civil 3D data. ReportSOE walks an alignment at chosen stations,
 * taken either from a fixed major-station increment or from a span of sample lines. At each
 * station it samples one or more surfaces at listed offsets, plus offsets where chosen entities
 * cross the station, and writes a new formatted workbook. ReportPointstoSurfaceCompare copies a
 * template workbook, reads points from selected lines of a text file or from a point group,
 * measures each against a TIN surface and fills the template's PointData and Results sheets. Both
 * gather every row into lists inside a transaction opened for reading, then drive Excel through
 * COM, releasing the worksheet, workbook and application references before leaving Excel visible.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal partial class Reports_Support
    {
        /// <summary>
        /// Writes a station-offset-elevation table. staInc is used only when useSampleLines is
        /// false. Each surfNames item is cast to string and looked up by name. The offsets are
        /// sampled at every station, and the entities are intersected only when useEntities is
        /// true. The four precision values set decimal places for coordinates, elevations, stations
        /// and offsets.
        /// </summary>
        internal static void ReportSOE(string filePath, ObjectId alignId, double startSta, double endSta, int staInc, System.Windows.Forms.ListBox.SelectedObjectCollection surfNames, List<double> offsets, bool useEntities, List<ObjectId> entities, int coordPrec, int elevPrec, int staPrec, int osPrec, bool includeNE, bool useSampleLines, ObjectId startSampleLineId, ObjectId endSampleLine)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            CivilDocument civDoc = CivilApplication.ActiveDocument;

            ProgressMeter prog = new ProgressMeter();

            // Once the header is built, lastRow becomes the 1-based sheet row of the column titles
            // and endCol the letter of the last title column.
            int lastRow = 0;
            string endCol = "E";

            // Each inner list is one sheet row written from column A; the first four rows form the
            // report banner.
            List<List<string>> excelData = new List<List<string>>();
            excelData.Add(new List<string> { "STATION-OFFSET-ELEVATION REPORT" });
            excelData.Add(new List<string> { "CREATED BY: " + Environment.UserName });
            excelData.Add(new List<string> { "CREATED ON: " + DateTime.Now.ToString("MM/dd/yy H:mm:ss") });
            excelData.Add(new List<string> { "" });
            // Stations in the order their rows are written; the first and last entries also feed
            // the START and END header lines.
            List<double> stas = new List<double>();
            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                Alignment alignment = tx.GetObject(alignId, OpenMode.ForRead) as Alignment;
                string alignName = alignment.Name;
                // Default plane passed to IntersectWith when finding entity crossings below.
                Plane plane = new Plane();

                excelData.Add(new List<string> { "ALIGNMENT: " + alignName});
                // Sample-line mode: the start sample line's group supplies each station strictly
                // between the two chosen lines, bracketed by the two end stations, in the order
                // the group returns its ids.
                if (useSampleLines)
                {
                    ObjectId sampleLineGroupID = SampleLines_Support.GetSampleLineGroupIdFromSampleLine(startSampleLineId);
                    double startStation = (tx.GetObject(startSampleLineId, OpenMode.ForRead) as SampleLine).Station;
                    double endStation = (tx.GetObject(endSampleLine, OpenMode.ForRead) as SampleLine).Station;
                    stas.Add(startStation);

                    var sampleLineGroup = tx.GetObject(sampleLineGroupID, OpenMode.ForRead) as SampleLineGroup;
                    foreach (ObjectId sampleLineId in sampleLineGroup.GetSampleLineIds())
                    {
                        SampleLine sampleLine = tx.GetObject(sampleLineId, OpenMode.ForRead) as SampleLine;
                        double curStation = sampleLine.Station;
                        if (curStation > startStation && curStation < endStation)
                        {
                            stas.Add(sampleLine.Station);
                        }
                    }
                    // Without this check, equal start and end stations would appear twice.
                    if (endStation != startStation)
                    {
                        stas.Add(endStation);
                    }
                }
                else
                {
                    // Increment mode, e.g. startSta 105, endSta 340 and major stations 100, 200,
                    // 300, 400 give 105, 200, 300, 340; the ends are kept even between major
                    // stations.
                    stas.Add(startSta);
                    foreach (var sta in alignment.GetStationSet(StationTypes.Major, Convert.ToDouble(staInc)))
                    {
                        if (sta.RawStation > startSta && sta.RawStation < endSta)
                        {
                            stas.Add(sta.RawStation);
                        }
                    }
                    if (endSta != startSta)
                    {
                        stas.Add(endSta);
                    }
                }
                
                // One meter step per station, matching MeterProgress in the station loop.
                prog.SetLimit(stas.Count);
                prog.Start("Processing Stations...");
                // Both branches add the start station first, so stas is never empty here and First
                // and Last are defined.
                excelData.Add(new List<string>() { "START STATION: " + Alignments_Support.GetStationWithEqAndPrecision(alignId, stas.First(), staPrec, false) });
                excelData.Add(new List<string>() { "END STATION: " + Alignments_Support.GetStationWithEqAndPrecision(alignId, stas.Last(), staPrec, false) });
                excelData.Add(new List<string> { "" });

                List<string> titles = new List<string>();
                if (includeNE)
                {
                    titles.AddRange( new List<string>() { "STATION", "OFFSET", "NORTHING", "EASTING"});
                }
                else
                {
                    titles.AddRange(new List<string>() { "STATION", "OFFSET" });
                }
                // One surface gives a single ELEVATION column; several get numbered SURFACEn
                // header lines and ELEVATIONn columns in selection order, e.g. two surfaces give
                // ELEVATION1 and ELEVATION2.
                if (surfNames.Count == 1)
                {
                    excelData.Add(new List<string>() { "SURFACE: " + surfNames[0] });
                    titles.Add("ELEVATION");
                }
                else
                {
                    int i = 1;
                    foreach (var name in surfNames)
                    {
                        excelData.Add(new List<string>() { "SURFACE" + i.ToString() + ": " + (string)name });
                        titles.Add("ELEVATION" + i.ToString());
                        i++;
                    }
                }
                excelData.Add(new List<string> { "" });
                excelData.Add(titles);
                // Passes a zero-based column index: five titles (NE on, one surface) give index 4.
                endCol = XlUtilities.NumberToLetter(titles.Count - 1);
                // Counting rows up to and including the titles gives that row's 1-based number,
                // e.g. 11 with one surface and 12 with two.
                lastRow = excelData.Count;
                foreach (double sta in stas)
                {
                    prog.MeterProgress();
                    // Lets the progress meter repaint during long runs.
                    System.Windows.Forms.Application.DoEvents();
                    string staStr = Alignments_Support.GetStationWithEqAndPrecision(alignName, sta, staPrec, false);

                    // A fresh list per station keeps entity offsets from one station out of the
                    // next.
                    List<double> allOffsets = new List<double>();
                    allOffsets.AddRange(offsets);
                    if (useEntities)
                    {
                        // PointLocation fills its first ref with easting and its second with
                        // northing, as in the per-offset call below, so fPoint and lPoint are plan
                        // points 10 units left and right of the alignment.
                        double foffset = double.NaN;
                        double fnorthing = double.NaN;
                        alignment.PointLocation(sta, -10, ref foffset, ref fnorthing);
                        Point2d fPoint = new Point2d(foffset, fnorthing);

                        alignment.PointLocation(sta, 10, ref foffset, ref fnorthing);
                        Point2d lPoint = new Point2d(foffset, fnorthing);
                        
                        // Temporary polyline across the alignment; Intersect.ExtendThis extends
                        // it, so crossings beyond the ±10 span are also found. It is never added
                        // to the database and is disposed after use.
                        Polyline line = new Polyline();
                        line.AddVertexAt(0, fPoint, 0, 0, 0);
                        line.AddVertexAt(1, lPoint, 0, 0, 0);

                        Autodesk.AutoCAD.Geometry.Point3dCollection inters = new Autodesk.AutoCAD.Geometry.Point3dCollection();
                        foreach (ObjectId entId in entities)
                        {
                            Autodesk.AutoCAD.DatabaseServices.Entity e = tx.GetObject(entId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity;
                            line.IntersectWith(e, Intersect.ExtendThis, plane, inters, IntPtr.Zero, IntPtr.Zero);
                        }
                        line.Dispose();

                        // Each crossing is projected back onto the alignment and only its offset
                        // is kept; the returned station is ignored and the row uses the current
                        // station.
                        double stationOnIntersect = double.NaN;
                        double offsetOnIntersect = double.NaN;
                        foreach (Autodesk.AutoCAD.Geometry.Point3d intersect in inters)
                        {
                            alignment.StationOffset(intersect.X, intersect.Y, ref stationOnIntersect, ref offsetOnIntersect);
                            allOffsets.Add(offsetOnIntersect);
                        }
                    }

                    // Sorting then Distinct gives one row per offset, left to right. Distinct
                    // keeps the sorted order and merges only exactly equal values, so a crossing
                    // at a listed offset is reported once.
                    allOffsets.Sort();
                    foreach (double offset in allOffsets.Distinct().ToList())
                    {
                        // Offset is formatted with osPrec decimals, e.g. osPrec 2 turns -12.5 into
                        // -12.50.
                        List<string> rowData = new List<string>() { staStr, offset.ToString("F" + osPrec.ToString())};
                        double northing = double.NaN;
                        double easting = double.NaN;
                        // This easting and northing serve both the NE columns and every surface
                        // sample in the row.
                        alignment.PointLocation(sta, offset, ref easting, ref northing);
                        if (includeNE)
                        {
                            rowData.Add(northing.ToString("F" + coordPrec.ToString()));
                            rowData.Add(easting.ToString("F" + coordPrec.ToString()));
                        }
                        foreach (var surfName in surfNames)
                        {
                            // The surface is looked up by name again for every offset and surface.
                            var surfId = TinSurfaces_Support.GetSurfaceIdByName((string)surfName);
                            Autodesk.Civil.DatabaseServices.Surface surf = tx.GetObject(surfId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Surface;
                            // When FindElevationAtXY throws (e.g. outside the surface), the cell
                            // becomes a dash. The leading apostrophe makes Excel store it as text,
                            // and the row keeps its column count.
                            try
                            {
                                double elev = surf.FindElevationAtXY(easting, northing);
                                rowData.Add(elev.ToString("F" + elevPrec.ToString()));
                            }
                            catch
                            {
                                rowData.Add("'-");
                            }
                        }
                        excelData.Add(rowData);
                    }
                }
                // The plane and transaction are closed before Excel starts, so no drawing objects
                // stay open during COM work.
                plane.Dispose();
                tx.Commit();
            }

            // Total rows, which is also the last data row's number since data starts at A1.
            int rowCount = excelData.Count;
            Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
            // Excel stays hidden with alerts off while it is filled, so SaveAs replaces an
            // existing file without prompting.
            excel.DisplayAlerts = false;
            excel.Visible = false;
            // The station meter stops here; ExcelAddData shows its own progress message.
            prog.Stop();
            System.Windows.Forms.Application.DoEvents();

            var wb = excel.Workbooks.Add(Type.Missing);
            Worksheet sheet = wb.Worksheets[1];
            sheet.Name = "SOE";

            XlUtilities.ExcelSetGlobalCellSettings(sheet, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8);
            XlUtilities.ExcelAddData(sheet, excelData, 1, 1, true, "Building Excel Workbook...");
            // Left-aligns column A from A1 down to the last SURFACE line, two rows above the
            // titles; A1 is then restyled on its own.
            XlUtilities.ExcelCellFontSettings(sheet, "A1", "A" + (lastRow - 2), XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);
            XlUtilities.ExcelCellFontSettings(sheet, "A1", "A1", XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
            // Styles the title row across every title column and draws a thin bottom border under
            // it.
            XlUtilities.ExcelCellFontSettings(sheet, "A" + lastRow, endCol + lastRow, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
            XlUtilities.ExcelApplyBorderToRange(sheet, "A" + lastRow, endCol + lastRow, new XlBordersIndex[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlThin);
            // Number formats start on the row after the titles. Column B holds offsets; with NE,
            // C:D hold northing and easting and E onward holds elevations, otherwise C onward
            // holds elevations.
            XlUtilities.ExcelFormatNumbers(sheet, "B" + (lastRow + 1), "B" + rowCount, XlUtilities.PrecToNumberFormat(osPrec));
            if (includeNE)
            {
                XlUtilities.ExcelFormatNumbers(sheet, "C" + (lastRow + 1), "D" + rowCount, XlUtilities.PrecToNumberFormat(coordPrec));
                XlUtilities.ExcelFormatNumbers(sheet, "E" + (lastRow + 1), endCol + rowCount, XlUtilities.PrecToNumberFormat(elevPrec));
            }
            else
            {
                XlUtilities.ExcelFormatNumbers(sheet, "C" + (lastRow + 1), endCol + rowCount, XlUtilities.PrecToNumberFormat(elevPrec));
            }
            
            // Columns are fitted over the table only, from the title row to the last data row.
            XlUtilities.ExcelFitColumns(sheet, "A" + lastRow, endCol + rowCount);

            // Any exception from SaveAs is discarded; the release and hand-over steps below still
            // run.
            try
            {
                wb.SaveAs(filePath);
            }
            catch
            {
            }
            
            // Sheet and workbook are released before the application. Excel is then made visible
            // with alerts restored and left open, not quit.
            if (Marshal.IsComObject(sheet)) Marshal.ReleaseComObject(sheet);
            if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);

            excel.Visible = true;
            excel.DisplayAlerts = true;
            if (Marshal.IsComObject(excel)) Marshal.ReleaseComObject(excel);
        }

        /// <summary>
        /// Fills a copy of a template workbook with points compared to a TIN surface. A non-empty
        /// pointFileName takes points from user-selected lines of that file and ignores
        /// pointGroupName; otherwise the named point group is used. The template needs sheets named
        /// PointData and Results, with row 14 of columns G, I, K and L filled down and a
        /// conditional format on I14.
        /// </summary>
        internal static void ReportPointstoSurfaceCompare(string templatePath, string surfaceName, string saveFile, string pointGroupName = "", string pointFileName = "")
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            Database db = doc.Database;

            // The template copy is made before any prompt, so saveFile is replaced even if the
            // line dialog is cancelled.
            File.Copy(templatePath, saveFile, true);

            // Each pointInfo row is number, point name, X, Y and elevation, optionally followed by
            // the description's first word and the full description.
            List<List<string>> pointInfo = new List<List<string>>();
            List<List<string>> pointComps = new List<List<string>>();
            List<List<string>> errors = new List<List<string>>();
            string[] cols;

            var selLines = new List<string>();
            ProgressMeter prog = new ProgressMeter();

            if (pointFileName != "")
            {               
                // Every line of the file is offered, but only selected lines are parsed;
                // cancelling ends the method.
                using (ListBoxModalDialog dlg = new ListBoxModalDialog(File.ReadAllLines(pointFileName).Cast<object>().ToList(), "Points to Surface Comparison Report", "Select lines from point file", true, ""))
                {
                    if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dlg, false) != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                    foreach (var item in dlg.Selection)
                    {
                        selLines.Add((string)item);
                    }
                }
                // source and surfDesc are shared members later written into the PointData header
                // cells.
                source = pointFileName;

                int lineNo = 1;
                // The first selected line sets the format for all lines. At most three comma
                // pieces but more than three whitespace pieces means space or tab delimited; more
                // than three comma pieces means comma delimited; anything else aborts. The split
                // limit of 5 keeps all remaining text, spaces included, in cols[4].
                if (selLines[0].Split(',').Length <= 3 && selLines[0].Split().Length > 3)
                {
                    foreach (var line in selLines)
                    {
                        // Example: "101 5000.0 2000.0 100.5 EP edge" gives the row 1, 101, 5000.0,
                        // 2000.0, 100.5, EP, "EP edge". Lines with fewer than four fields are
                        // skipped but still advance lineNo.
                        cols = line.Split(new char[] { ' ', '\t' }, 5, StringSplitOptions.RemoveEmptyEntries);
                        if (cols.Length >= 5)
                        {
                            pointInfo.Add(new List<string>() { lineNo.ToString(), cols[0], cols[1], cols[2], cols[3], cols[4].Split()[0], cols[4] });
                        }
                        else if (cols.Length >= 4)
                        {
                            pointInfo.Add(new List<string>() { lineNo.ToString(), cols[0], cols[1], cols[2], cols[3] });
                        }
                        lineNo++;
                    }
                }
                else if (selLines[0].Split(',').Length > 3)
                {
                    foreach (var line in selLines)
                    {
                        // Comma splitting keeps empty fields, so "101,,2000,100" still yields four
                        // pieces.
                        cols = line.Split(new char[] { ',' }, 5);
                        if (cols.Length >= 5)
                        {
                            pointInfo.Add(new List<string>() { lineNo.ToString(), cols[0], cols[1], cols[2], cols[3], cols[4].Split()[0], cols[4] });
                        }
                        else if (cols.Length >= 4)
                        {
                            pointInfo.Add(new List<string>() { lineNo.ToString(), cols[0], cols[1], cols[2], cols[3] });
                        }
                        lineNo++;
                    }
                }
                else
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Invalid selection or file format. Process aborted.");
                    return;
                }
            }
            else
            {
                using (Transaction tx = db.TransactionManager.StartTransaction())
                {
                    PointGroupCollection pointGroups = civDoc.PointGroups;
                    CogoPointCollection cogoPoints = civDoc.CogoPoints;

                    // Point numbers are sorted so rows follow ascending number; the point number
                    // takes the place of the file line number in the first cell.
                    var pointGroup = tx.GetObject(pointGroups[pointGroupName], OpenMode.ForRead) as PointGroup;
                    uint[] ptNos = pointGroup.GetPointNumbers();
                    Array.Sort(ptNos);
                    foreach (uint ptNo in ptNos)
                    {
                        var point = tx.GetObject(cogoPoints.GetPointByPointNumber(ptNo), OpenMode.ForRead) as CogoPoint;
                        pointInfo.Add(new List<string>() { ptNo.ToString(), point.PointName, point.Easting.ToString(), point.Northing.ToString(), point.Elevation.ToString(), point.RawDescription.Split()[0], point.RawDescription });
                    }
                    tx.Commit();
                }
                source = "Point Group: " + pointGroupName;

            }
            
            // Each row's X and Y (items 2 and 3) are parsed and sampled on the surface.
            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                ObjectId surfaceId = TinSurfaces_Support.GetSurfaceIdByName(surfaceName);
                TinSurface surface = tx.GetObject(surfaceId, OpenMode.ForRead) as TinSurface;
                surfDesc = surface.Description;

                prog.SetLimit(pointInfo.Count);
                prog.Start("Comparing Points to Surface...");
                foreach (List<string> point in pointInfo)
                {
                    try
                    {
                        // The surface elevation is inserted at index 5, before the description
                        // items. A successful row becomes number, name, X, Y, Z, surface Z, then
                        // the optional description key and full description.
                        point.Insert(5, surface.FindElevationAtXY(Convert.ToDouble(point[2]), Convert.ToDouble(point[3])).ToString());
                        pointComps.Add(point);
                    }
                    catch
                    {
                        // A failed lookup or a non-numeric coordinate throws before Insert and
                        // leaves the row unchanged, so seven items means a description exists and
                        // its full text goes to the error list.
                        if (point.Count == 7)
                        {
                            errors.Add(new List<string>() { point[0], point[1], point[6] });
                        }
                        else
                        {
                            errors.Add(new List<string>() { point[0], point[1], "" });
                        }
                    }
                    prog.MeterProgress();
                    System.Windows.Forms.Application.DoEvents();
                }
                prog.Stop();
                tx.Commit();
            }
            prog.SetLimit(pointComps.Count);
            prog.Start("Building Report...");

            var excel = new Microsoft.Office.Interop.Excel.Application();
            excel.DisplayAlerts = false;
            excel.Visible = false;

            var wb = excel.Workbooks.Open(saveFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            Worksheet dataWS = wb.Sheets["PointData"];
            Worksheet resultsWS = wb.Sheets["Results"];
            dataWS.Cells[3, 1] = "CREATED BY:  " + Environment.UserName;
            dataWS.Cells[4, 1] = "CREATED ON:  " + DateTime.Today.ToString("d");
            dataWS.Cells[7, 2] = source;
            dataWS.Cells[8, 2] = surfaceName;
            dataWS.Cells[9, 2] = surfDesc;

            // Data rows start at row 14: columns A to F get items 0 to 5, J the description key
            // and M the full description.
            var row = 14;
            foreach (List<string> point in pointComps)
            {
                prog.MeterProgress();
                System.Windows.Forms.Application.DoEvents();
                var col = 1;
                for (int c = 0; c <= 5; c++)
                {
                    dataWS.Cells[row, col] = point[c];
                    col += 1;
                }
                if (point.Count > 6)
                {
                    dataWS.Cells[row, 10] = point[6];
                }
                if (point.Count > 7)
                {
                    dataWS.Cells[row, 13] = point[7];
                }
                row += 1;
            }
            // row now holds the last written row; row 14 of G, I, K and L is autofilled down to
            // it, e.g. 20 points fill rows 14 to 33.
            row -= 1;
            var start = dataWS.Range["G14", "G14"];
            start.AutoFill(dataWS.Range["G14", "G" + row.ToString()], Microsoft.Office.Interop.Excel.XlAutoFillType.xlFillDefault);
            if (Marshal.IsComObject(start)) Marshal.ReleaseComObject(start);
            var rngZAdj = dataWS.Range["I14", "I14"];
            var rngZAdj2 = dataWS.Range["I14", "I" + row.ToString()];
            rngZAdj.AutoFill(rngZAdj2, Microsoft.Office.Interop.Excel.XlAutoFillType.xlFillDefault);
            // The filled ranges are named AdjZDiff, HardDiff and SoftDiff, and A, C and D become
            // Point, X and Y, each spanning exactly the written rows.
            rngZAdj2.Name = "AdjZDiff";
            var start2 = dataWS.Range["K14", "K14"];
            var rngZD = dataWS.Range["K14", "K" + row.ToString()];
            start2.AutoFill(rngZD, Microsoft.Office.Interop.Excel.XlAutoFillType.xlFillDefault);
            rngZD.Name = "HardDiff";
            if (Marshal.IsComObject(start2)) Marshal.ReleaseComObject(start2);
            if (Marshal.IsComObject(rngZD)) Marshal.ReleaseComObject(rngZD);
            var start3 = dataWS.Range["L14", "L14"];
            var rngSD = dataWS.Range["L14", "L" + row.ToString()];
            start3.AutoFill(rngSD, Microsoft.Office.Interop.Excel.XlAutoFillType.xlFillDefault);
            rngSD.Name = "SoftDiff";
            if (Marshal.IsComObject(start3)) Marshal.ReleaseComObject(start3);
            if (Marshal.IsComObject(rngSD)) Marshal.ReleaseComObject(rngSD);

            var rngCompp = dataWS.Range["A14", "A" + row.ToString()];
            rngCompp.Name = "Point";
            if (Marshal.IsComObject(rngCompp)) Marshal.ReleaseComObject(rngCompp);
            var rngComcy = dataWS.Range["C14", "C" + row.ToString()];
            rngComcy.Name = "X";
            if (Marshal.IsComObject(rngComcy)) Marshal.ReleaseComObject(rngComcy);
            var rngComny = dataWS.Range["D14", "D" + row.ToString()];
            rngComny.Name = "Y";
            if (Marshal.IsComObject(rngComny)) Marshal.ReleaseComObject(rngComny);

            var formatting = rngZAdj.FormatConditions;
            formatting.Item(1).ModifyAppliesToRange(rngZAdj2);

            if (Marshal.IsComObject(formatting)) Marshal.ReleaseComObject(formatting);
            if (Marshal.IsComObject(rngZAdj2)) Marshal.ReleaseComObject(rngZAdj2);
            if (Marshal.IsComObject(rngZAdj)) Marshal.ReleaseComObject(rngZAdj);

            prog.Stop();

            // Error rows (number, name, description) are written from row 14, column O, so O to Q
            // hold them; the autofit covers M through Q.
            XlUtilities.ExcelAddData(dataWS, errors, 14, 15, true, "Formatting Report...");

            Range fit = dataWS.Columns["M:Q", Type.Missing];
            fit.AutoFit();
            if (Marshal.IsComObject(fit)) Marshal.ReleaseComObject(fit);

            // B26 and B27 on Results receive the failed and compared point counts.
            resultsWS.Cells[3, 1] = "CREATED BY:  " + Environment.UserName;
            resultsWS.Cells[4, 1] = "CREATED ON:  " + DateTime.Today.ToString("d");
            resultsWS.Cells[26, 2] = errors.Count;
            resultsWS.Cells[27, 2] = pointComps.Count;

            // Saves over the copied file in place.
            wb.Save();

            // Worksheets and workbook are released before the application, and Excel is left
            // visible with alerts restored.
            if (Marshal.IsComObject(resultsWS)) Marshal.ReleaseComObject(resultsWS);
            if (Marshal.IsComObject(dataWS)) Marshal.ReleaseComObject(dataWS);
            if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);
            excel.Visible = true;
            excel.DisplayAlerts = true;
            if (Marshal.IsComObject(excel)) Marshal.ReleaseComObject(excel);
        }
    }
}
