/*
 * Three Civil 3D report helpers share this partial class. GetStylesInfo walks a style root by
 * reflection: it goes down through every property value that is not a style collection, and
 * appends one comma-separated line per style to a report file through Common.WriteLog. ReportAreas
 * flattens each selected curve onto the XY plane and samples it. When an alignment name is given,
 * it also measures station and offset from that alignment and writes the rows to an Excel
 * worksheet with formatting and a SUM total. AddAreaLabels repeats the projection and area step,
 * then places an MText label at the centre of each curve's sampled extents in model space. Both
 * area methods divide the raw area by 9 when the units string is "SY".
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using System.Reflection;
using Autodesk.AutoCAD.Geometry;
using Civil = Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace DalnoLio.Civil3D
{
    partial class Reports_Support
    {
        /// <summary>
        /// Each recursive call starts its own transaction, nested inside the caller's, and only
        /// reads the styles it finds.
        /// </summary>
        internal static void GetStylesInfo(Database db, object root, string reportPath)
        {
            // This namespace check is the recursion's base case: strings, numbers and any other
            // non-style property values end the descent here.
            if (root.GetType().Namespace != "Autodesk.Civil.DatabaseServices.Styles") return;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // Every public property of the current node is read; a style collection is
                // expanded into its styles, and any other value is passed back into this method.
                foreach (PropertyInfo matchinfo in root.GetType().GetProperties())
                {
                    var nodeControl = matchinfo.GetValue(root);
                    var nodename = root.GetType().Name;
                    var childname = matchinfo.Name;

                    // Accepts StyleCollectionBase itself as well as any collection type derived
                    // from it.
                    if (nodeControl.GetType().IsSubclassOf(typeof(StyleCollectionBase)) || nodeControl.GetType()
                    == typeof(StyleCollectionBase))
                    {
                        StyleCollectionBase style = (StyleCollectionBase)nodeControl;
                        for (int j = 0; j < style.Count; j++)
                        {
                            // Each collection entry is an ObjectId that is opened read-only to
                            // reach the style's metadata.
                            StyleBase styleBase = trans.GetObject(style[j], OpenMode.ForRead) as StyleBase;
                            string styletype = styleBase.GetType().Name;
                            // Label and table style classes have generic names, so the
                            // collection's property name supplies the type instead, e.g. a
                            // property "XLabelStyles" gives "XLabelStyle".
                            if (styletype.StartsWith("LabelStyle") || styletype.StartsWith("TableStyle")) styletype = childname.Replace("Styles", "Style");
                            // If the property name also begins with one of those prefixes, the
                            // node's class name with "Root" removed is used instead.
                            if (styletype.StartsWith("LabelStyle") || styletype.StartsWith("TableStyle")) styletype = nodename.Replace("Root", "");
                            // Fields in order are type, name, creator, creation date, modifier,
                            // modification date and in-use flag, joined with commas without
                            // quoting.
                            string infostring = styletype + "," + styleBase.Name + "," + styleBase.CreateBy + "," + styleBase.DateCreated + "," + styleBase.ModifiedBy + "," + styleBase.DateModified + "," + styleBase.IsUsed.ToString();
                            Common.WriteLog(reportPath, infostring, true);
                        }
                    }
                    else GetStylesInfo(db, nodeControl, reportPath);
                }
            }
        }
        
        /// <summary>
        /// Rows are built in memory first: two header rows, then one row per curve, so data starts
        /// at sheet row 3. The SUM formula, number formats, borders and sort range all depend on
        /// that. Excel is opened only when aliName is not the empty string.
        /// </summary>
        internal static void ReportAreas(ObjectIdCollection objects, string aliName, int areaPrecision, int stationPrecision, string areaUnits, string filepath, string worksheetName)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            CivilDocument civilDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;

            double areaSum = 0;
            string areaSF = "0";
            double conversionFactor = 1;
            // There are 9 square feet in a square yard, so an area of 1800 becomes 200 in "SY";
            // any other units string leaves the factor at 1.
            if (areaUnits == "SY") conversionFactor = 9;

            List<List<string>> rows = new List<List<string>>();

            List<string> header = new List<string>() { "2D AREAS" };
            // Seven header cells: begin station, dash, end station, a blank header over the LT/RT
            // column, location, the units, and layer.
            List<string> subheader = new List<string>() { "STATION", "-", "STATION", "", "LOCATION", areaUnits, "LAYER" };
            rows.Add(header);
            rows.Add(subheader);

            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in objects)
                    {
                        List<string> cellsList = new List<string>();

                        Curve objCurve = trans.GetObject(id, OpenMode.ForRead) as Curve;
                        // Civil 3D Site objects are skipped; the type test is exact, so derived
                        // types are not excluded.
                        if (objCurve.GetType() != typeof(Civil.Site))
                        {
                            string areaLayer = objCurve.Layer;

                            // Projecting onto the default Plane, which is the world XY plane,
                            // flattens 3D curves so that the area and the sample points are plan
                            // values.
                            Curve objPC = objCurve.GetOrthoProjectedCurve(new Autodesk.AutoCAD.Geometry.Plane());
                            Curve3d objC3d = objPC.GetGeCurve();
                            Interval objInt = objC3d.GetInterval();
                            double lb = objInt.LowerBound;
                            double ub = objInt.UpperBound;
                            // Samples the whole parameter range using 0.01 as the sampling
                            // tolerance; these points drive both the station range and the offset
                            // side.
                            PointOnCurve3d[] objPoC3d = objC3d.GetSamplePoints(lb, ub, 0.01);

                            List<double> stations = new List<double>();
                            List<double> offsets = new List<double>();
                            List<double> xValues = new List<double>();
                            List<double> yValues = new List<double>();

                            double station = double.NaN;
                            double offset = double.NaN;
                            string beginStation;
                            string endStation;
                            string offsetDirection;
                            string errString = "";

                            // A curve whose start and end points differ is marked "NOT CLOSED" in
                            // the last cell but is still reported.
                            if (objC3d.StartPoint != objC3d.EndPoint) errString = "NOT CLOSED";

                            foreach (PointOnCurve3d thePoint in objPoC3d)
                            {
                                Point3d p3d = thePoint.Point;
                                xValues.Add(p3d.X);
                                yValues.Add(p3d.Y);
                                // The alignment is looked up by name again for every sample point.
                                if (aliName != "" && aliName != null)
                                {
                                    Alignment alignment = trans.GetObject(Alignments_Support.GetAlignmentIdByName(aliName), OpenMode.ForRead) as Alignment;

                                    // If StationOffset throws for a sample point, the nearest
                                    // point on the alignment (no extension) is tried next; if that
                                    // also throws, station and offset become 0, and that 0 then
                                    // takes part in the Min and Max below.
                                    try
                                    {
                                        alignment.StationOffset(p3d.X, p3d.Y, ref station, ref offset);
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            Point3d point = alignment.GetClosestPointTo(p3d, false);
                                            alignment.StationOffset(point.X, point.Y, ref station, ref offset);
                                        }
                                        catch
                                        {
                                            station = 0; offset = 0;
                                        }
                                    }

                                    stations.Add(station);
                                    offsets.Add(offset);
                                }
                                thePoint.Dispose();
                            }

                            if (aliName != "")
                            {
                                // Begin and end are the smallest and largest sampled stations,
                                // formatted with station equations and precision; "+" is stripped
                                // so Excel can hold a number and redisplay it, e.g. "12+34.56"
                                // becomes "1234.56", shown again as 12+34.56 by the format applied
                                // later.
                                beginStation = Alignments_Support.GetStationWithEqAndPrecision(aliName, stations.Min(), stationPrecision, false).Replace("+", "");
                                endStation = Alignments_Support.GetStationWithEqAndPrecision(aliName, stations.Max(), stationPrecision, false).Replace("+", "");

                                // All offsets zero or positive gives "RT", all zero or negative
                                // gives "LT", and a shape straddling the alignment gets a blank;
                                // all-zero offsets give "RT" because that test runs first.
                                if (offsets.All(val => val >= 0)) offsetDirection = "RT";
                                else if (offsets.All(val => val <= 0)) offsetDirection = "LT";
                                else offsetDirection = "";

                                cellsList.Add(beginStation);
                                // The leading apostrophe makes Excel keep the dash as text.
                                cellsList.Add("'-");
                                cellsList.Add(endStation);
                                cellsList.Add(offsetDirection);
                            }

                            // With precision 2, an area of 1800 in "SY" is written as "200.00"; an
                            // exception from Area is swallowed and the row keeps the current
                            // areaSF text.
                            try
                            {
                                double areaSF2 = objPC.Area;
                                areaSum = areaSum + areaSF2;
                                double theAreaSF = areaSF2 / conversionFactor;
                                areaSF = theAreaSF.ToString("F" + areaPrecision.ToString());
                            }
                            catch { }                           

                            // The projected curve and its Curve3d are new objects outside the
                            // database, created only for this loop pass.
                            objC3d.Dispose();
                            objPC.Dispose();
                            objCurve.Dispose();
                            // Final cells are location (the alignment name), area, layer and the
                            // closure flag; with a station block they fall in columns E to H, and
                            // without one they start at column A.
                            cellsList.Add(aliName);
                            cellsList.Add(areaSF);
                            cellsList.Add(areaLayer);
                            cellsList.Add(errString);
                            rows.Add(cellsList);
                        }
                    }
                    trans.Commit();
                }
            }
            if (aliName != "")
            {
                // At this point rows.Count is the sheet row of the last curve, so 5 curves give
                // rows.Count 7 and "=SUM(F3:F7)", and this summary lands in row 8.
                List<string> summary = new List<string>() { "", "", "", "", "TOTAL", "=SUM(F3:F" + Convert.ToString(rows.Count) + ")" };
                rows.Add(summary);

                // Excel runs hidden with alerts off, so that SaveAs can replace an existing file
                // without a prompt; it is made visible at the end.
                Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
                xlApp.Visible = false;
                xlApp.DisplayAlerts = false;
                Workbook wb;

                if (File.Exists(filepath))
                {
                    // An exception while opening an existing file is reported to the user as the
                    // workbook being open elsewhere.
                    try
                    {
                        wb = xlApp.Workbooks.Open(filepath);
                    }
                    catch
                    {
                        MessageBox.Show("Workbook is open.\nClose the Workbook and try again.", "Areas Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        xlApp.Quit();
                        return;
                    }
                }
                else
                {
                    // Add a new Excel workbook   
                    try
                    {
                        wb = xlApp.Workbooks.Add();
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.Message, "Areas Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        xlApp.Quit();
                        return;
                    }
                }

                // When a sheet with the requested name exists, answering No closes the workbook
                // without saving and stops; Yes clears all its cells so it can be refilled.
                foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in wb.Sheets)
                {
                    if (sheet.Name == worksheetName)
                    {
                        string msg = MessageBox.Show("Worksheet already exists.\nOverwrite?", "Areas Report", MessageBoxButtons.YesNo, MessageBoxIcon.Warning).ToString();
                        if (msg == "No")
                        {
                            wb.Close();
                            if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);
                            xlApp.Quit();
                            return;
                        }
                        else
                        {
                            sheet.Cells.Clear();
                            break;
                        }
                    }
                }

                Microsoft.Office.Interop.Excel.Worksheet sheet1;

                try
                {
                    // The Sheets indexer throws when no sheet has this name; the catch then adds a
                    // sheet after the last one and names it, and a rejected name ends the report.
                    sheet1 = wb.Sheets[worksheetName];
                }
                catch
                {
                    sheet1 = wb.Sheets.Add(After: wb.Sheets[wb.Sheets.Count]);
                    try
                    {
                        sheet1.Name = worksheetName;
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.Message, "Areas Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (Marshal.IsComObject(sheet1)) Marshal.ReleaseComObject(sheet1);
                        if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);
                        xlApp.Quit();
                        return;
                    }
                }
                sheet1.Activate();

                // Global font and alignment are set before the data is written, so the later range
                // calls only change what they target.
                XlUtilities.ExcelSetGlobalCellSettings(sheet1, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8);

                XlUtilities.ExcelAddData(sheet1, rows, 1, 1, true, progressMessage: "Building Excel Workbook...");

                // The "2D AREAS" title is merged across A1:F1 to span the report columns.
                XlUtilities.ExcelMergeRange(sheet1, "A1", "F1", XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom);

                XlUtilities.ExcelFitColumns(sheet1, "A2", "F" + Convert.ToString(rows.Count));

                // The arguments ask for a thin line on every fifth row from row 7 up to the last
                // curve row, which matches groups of five data rows starting at row 3.
                XlUtilities.ExcelUnderlineEveryNRows(sheet1, "A", 7, "F", rows.Count - 1, 5, lineStyle: XlLineStyle.xlContinuous, weight: XlBorderWeight.xlThin);

                XlBordersIndex[] borders = new XlBordersIndex[] { XlBordersIndex.xlEdgeBottom };
                // Medium bottom borders go under the last curve row (rows.Count - 1, since the
                // summary row is now included) and under the column headings in row 2.
                XlUtilities.ExcelApplyBorderToRange(sheet1, "A" + Convert.ToString(rows.Count - 1), "F" + Convert.ToString(rows.Count - 1), borders, weight: XlBorderWeight.xlMedium);
                XlUtilities.ExcelApplyBorderToRange(sheet1, "A2", "F2", borders, weight: XlBorderWeight.xlMedium);
                XlUtilities.ExcelCellFontSettings(sheet1, "A1", "A1", XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignCenter, "Calibri Light", 8, bold: true);

                Microsoft.Office.Interop.Excel.Range range1 = sheet1.Range["A3", "A" + Convert.ToString(rows.Count - 1)];
                Microsoft.Office.Interop.Excel.Range range2 = sheet1.Range["C3", "C" + Convert.ToString(rows.Count - 1)];
                string formatter = "";
                // With stationPrecision 2 the format is "0+00.00", so 1234.56 displays as
                // 12+34.56; precision 0 gives "0+00".
                if (stationPrecision > 0) formatter = "." + new string('0', stationPrecision);
                range1.NumberFormat = "0+00" + formatter;
                range2.NumberFormat = "0+00" + formatter;
                if (Marshal.IsComObject(range1)) Marshal.ReleaseComObject(range1);
                if (Marshal.IsComObject(range2)) Marshal.ReleaseComObject(range2);

                // The sort covers the data rows A3 to H and stops above the summary row; the first
                // key is column A (begin station) and the second is column D (LT/RT). Header xlNo
                // keeps row 3 inside the sort.
                Microsoft.Office.Interop.Excel.Range range = sheet1.Range["A3", "H" + Convert.ToString(rows.Count - 1)];
                Microsoft.Office.Interop.Excel.Range tool1 = range.Columns[4];
                Microsoft.Office.Interop.Excel.Range tool2 = range.Columns[1];
                range.Sort(tool2, XlSortOrder.xlAscending, tool1, Type.Missing, XlSortOrder.xlAscending, Type.Missing, XlSortOrder.xlAscending, XlYesNoGuess.xlNo);
                
                try
                {
                    // Any failure of SaveAs is ignored; Excel is still shown with the workbook as
                    // built.
                    wb.SaveAs(filepath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange);                    
                }
                catch { }

                // COM references are released from the innermost range out to the workbook before
                // Excel itself is released.
                if (Marshal.IsComObject(tool1)) Marshal.ReleaseComObject(tool1);
                if (Marshal.IsComObject(tool2)) Marshal.ReleaseComObject(tool2);
                if (Marshal.IsComObject(range)) Marshal.ReleaseComObject(range);
                if (Marshal.IsComObject(sheet1)) Marshal.ReleaseComObject(sheet1);
                if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);

                // Excel is left running and visible so the user can review the sheet; it is not
                // quit here.
                xlApp.Visible = true;
                xlApp.DisplayAlerts = true;
                if (Marshal.IsComObject(xlApp)) Marshal.ReleaseComObject(xlApp);
            }
        }

        /// <summary>
        /// Applies the same Site filter, XY projection, sampling and unit conversion as ReportAreas
        /// but needs no alignment; each curve receives one MText area label and the transaction is
        /// committed at the end.
        /// </summary>
        internal static void AddAreaLabels(ObjectIdCollection objects, int areaPrecision, string areaUnits)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            string areaSF = "0";
            double conversionFactor = 1;
            if (areaUnits == "SY") conversionFactor = 9;

            using (DocumentLock docLock = doc.LockDocument())
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in objects)
                    {
                        Curve objCurve = trans.GetObject(id, OpenMode.ForRead) as Curve;
                        if (objCurve.GetType() != typeof(Civil.Site))
                        {
                            string areaLayer = objCurve.Layer;

                            Curve objPC = objCurve.GetOrthoProjectedCurve(new Autodesk.AutoCAD.Geometry.Plane());
                            Curve3d objC3d = objPC.GetGeCurve();
                            Interval objInt = objC3d.GetInterval();
                            double lb = objInt.LowerBound;
                            double ub = objInt.UpperBound;
                            PointOnCurve3d[] objPoC3d = objC3d.GetSamplePoints(lb, ub, 0.01);

                            List<double> xValues = new List<double>();
                            List<double> yValues = new List<double>();

                            foreach (PointOnCurve3d thePoint in objPoC3d)
                            {
                                Point3d p3d = thePoint.Point;
                                xValues.Add(p3d.X);
                                yValues.Add(p3d.Y);
                                thePoint.Dispose();
                            }

                            // The label goes at the centre of the sampled bounding box, e.g. x
                            // from 0 to 100 and y from 0 to 50 gives (50, 25, 0); on a concave
                            // outline this point can lie outside the shape.
                            Point3d centerPoint = new Point3d((xValues.Max() + xValues.Min()) / 2, 
                                                              (yValues.Max() + yValues.Min()) / 2, 
                                                              0);                            

                            // An exception from Area is swallowed, so the label shows the areaSF
                            // text from before this step.
                            try
                            {
                                double theAreaSF = objPC.Area / conversionFactor;
                                areaSF = theAreaSF.ToString("F" + areaPrecision.ToString());
                            }
                            catch { }

                            BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                            // Model space is opened for write on each curve, so labels always go
                            // to model space whatever space is current.
                            BlockTableRecord btr = trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            using (MText text = new MText())
                            {
                                text.Location = centerPoint;
                                text.Contents = areaSF + " " + areaUnits;
                                text.Annotative = AnnotativeStates.False;
                                // Middle-centre attachment centres the text on the computed point.
                                text.Attachment = AttachmentPoint.MiddleCenter;
                                btr.AppendEntity(text);
                                trans.AddNewlyCreatedDBObject(text, true);
                            }

                            objC3d.Dispose();
                            objPC.Dispose();
                            objCurve.Dispose();
                        }
                    }
                    trans.Commit();
                    // Regen refreshes the display so the new labels appear after the commit.
                    ed.Regen();
                }
            }
        }
    }
}
