/*
 * Static entry points for the report commands. Most methods only build a report dialog, show it
 * modally over the main window and dispose it once it closes. EarthworkDetail shows a modeless
 * dialog instead, and only when one is not already running. The two feature line reports do their
 * own work: they prompt for objects, read point coordinates inside a transaction, collect string
 * rows in a list of lists, then write those rows to a hidden Excel workbook, style it by row
 * shape, show Excel and release their COM references. StylesReport writes a CSV header and hands
 * the styles walk to Reports_Support.GetStylesInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DalnoLio.Civil3D;
using DalnoLio.Acad;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using AcAp = Autodesk.AutoCAD.ApplicationServices;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Each public method is a thin command body; the dialog classes they construct do the report
    /// work, except in the feature line and styles reports, which are implemented inline.
    /// </summary>
    public static class Reports
    {
        //REPORT - Area by Corridor AreaID REPORT
        public static void Areas(string helpKey)
        {
            // ShowModalDialog blocks until the dialog closes, so the using block disposes the
            // dialog only after the user is finished; the final false means AutoCAD does not
            // persist the dialog's size and position.
            using (ReportAreasModalDialog dlg = new ReportAreasModalDialog(helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - LENGTH REPORT
        public static void Lengths(string helpKey)
        {
            using (ReportLengthsModalDialog dlg = new ReportLengthsModalDialog(helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - ALIGNMENT DESCRIPTION REPORT
        public static void AlignmentDescriptions(string helpKey)
        {
            using (ReportAlignDescModalDialog dlg = new ReportAlignDescModalDialog(helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - SUPERELEVATION REPORT
        public static void Superelevation(string helpKey)
        {
            using (ReportSuperelevationModalDialog dlg = new ReportSuperelevationModalDialog(helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - COURSE TABLE REPORT
        public static void CourseTable(string helpKey)
        {
            using (ReportCourseTableModalDialog dlg = new ReportCourseTableModalDialog(helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - CULVERT AND STORM QTO REPORT
        public static void CulvertAndStormQTO(string helpKey)
        {
            using (ReportPipeNetworkQTOModalDialog dlg = new ReportPipeNetworkQTOModalDialog(helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - CDP INTEGRITY REPORT
        public static void CDPIntegrity(string helpKey, bool batch)
        {
            // The batch flag is passed straight to the dialog, which decides how it changes the
            // integrity run.
            using (ReportCDPIntegrityModalDialog dlg = new ReportCDPIntegrityModalDialog(helpKey, batch))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - EARTHWORK DETAIL
        public static void EarthworkDetail(string templatePath, string helpKey)
        {
            // The static IsRunning flag keeps a second modeless instance from opening; when it is
            // already true, the command does nothing.
            if (ReportEarthworkDetailModelessDialog.IsRunning == false)
            {
                // No using here: ShowModelessDialog returns at once, so disposing would close the
                // dialog; its lifetime is left to the dialog itself.
                ReportEarthworkDetailModelessDialog dlg = new ReportEarthworkDetailModelessDialog(templatePath, helpKey);
                AcAp.Application.ShowModelessDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - FEATURE LINE DESCRIPTIONS
        public static void FeatureLineDescriptions()
        {
            Document doc = AcAp.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // Each inner list becomes one sheet row and each string one cell; the three header
            // rows land in sheet rows 1 to 3.
            List<List<string>> data = new List<List<string>>();
            data.Add(new List<string> { "DESCRIBE FEATURE LINE REPORT" });
            data.Add(new List<string> { "CREATED BY: " + Environment.UserName });
            data.Add(new List<string> { "CREATED ON: " + DateTime.Now.ToString("MM/dd/yy H:mm:ss") });

            // Only the three feature line object types can be picked; an empty selection ends the
            // command before any further prompt.
            ObjectIdCollection oidcCollection = Doc_Support.SelectObjects("\nSelect Feature Lines: ",
                    "AECC_FEATURE_LINE,AECC_AUTO_CORRIDOR_FEATURE_LINE,AECC_AUTO_FEATURE_LINE", false);
            if (oidcCollection.Count == 0) return;

            PromptKeywordOptions pkops = new PromptKeywordOptions("\nInclude elevation points? ");
            pkops.AllowArbitraryInput = false;
            pkops.AllowNone = true;
            pkops.Keywords.Add("Yes");
            pkops.Keywords.Add("No");
            pkops.Keywords.Default = "No";

            // Any status other than OK, such as a cancel, ends the command before the progress
            // meter or transaction start.
            PromptResult pkrResults = ed.GetKeywords(pkops);
            if (pkrResults.Status != PromptStatus.OK) return;

            ProgressMeter meter = new ProgressMeter();
            // The limit is one tick per feature line plus one final tick taken after the
            // transaction, just before the workbook is built.
            meter.SetLimit(oidcCollection.Count + 1);
            meter.Start("Processing Feature Lines...");
            using (Transaction trax = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId oid in oidcCollection)
                {
                    meter.MeterProgress();
                    // DoEvents pumps the message queue so the meter can repaint during the long
                    // loop.
                    System.Windows.Forms.Application.DoEvents();

                    Autodesk.Civil.DatabaseServices.FeatureLine featureLine = trax.GetObject(oid, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.FeatureLine;

                    string featureLineName = featureLine.Name + "(" + featureLine.Handle.ToString() + ")";
                    // Each feature line gets a blank separator row and a one-cell name row; later
                    // styling finds these one-cell rows to emphasize the names.
                    data.Add(new List<string> { "" });
                    data.Add(new List<string> { featureLineName + ":" });

                    Point3dCollection points3d = new Point3dCollection();

                    // Yes requests every point, elevation points included; any other result
                    // requests PI points only.
                    if (pkrResults.StringResult == "Yes")
                        points3d = featureLine.GetPoints(FeatureLinePointType.AllPoints);
                    else
                        points3d = featureLine.GetPoints(FeatureLinePointType.PIPoint);

                    for (int i = 0; i < points3d.Count; i++)
                    {
                        // Every point except the last writes a coordinate row and then a segment
                        // row to the next point, so three points give P0, segment 0-1, P1, segment
                        // 1-2, P2: five rows. Northing is the Y value and easting the X value.
                        if (i < points3d.Count - 1)
                        {
                            Point2d pt1 = new Point2d(points3d[i].X, points3d[i].Y);
                            Point2d pt2 = new Point2d(points3d[i + 1].X, points3d[i + 1].Y);
                            data.Add(new List<string> { "", "N", points3d[i].Y.ToString("F2"), "E", points3d[i].X.ToString("F2"), "Z", points3d[i].Z.ToString("F2") });

                            // Z is dropped when the 2D points are built, so distance and bearing
                            // are planimetric.
                            Vector2d vec = pt1.GetVectorTo(pt2);

                            // The vector angle is converted from radians to degrees; a negative
                            // result is wrapped into 0 to 360, for example -30 becomes 330, before
                            // it is formatted as a bearing.
                            double angle = vec.Angle * 180 / Math.PI;
                            if (angle < 0.0) angle = angle + 360;
                            string formatBearing = Common.AngleToBearing(angle, true, 0);
                            // The distance is rounded to two decimals and a foot mark is appended
                            // as literal text.
                            string formatDist = vec.Length.ToString("F2") + "'";

                            data.Add(new List<string> { "", "2D DISTANCE", formatDist, "BEARING", formatBearing });
                        }
                        else
                        {
                            data.Add(new List<string> { "", "N", points3d[i].Y.ToString("F2"), "E", points3d[i].X.ToString("F2"), "Z", points3d[i].Z.ToString("F2") });
                        }
                    }
                }
                // The transaction only reads, but it is committed so it ends normally before Excel
                // work begins.
                trax.Commit();
            }

            // Data starts in sheet row 1, so the row count is also the last sheet row used by the
            // column ranges below.
            int endRows = data.Count;

            // Excel stays hidden with alerts off while the sheet is filled; both settings are
            // restored just before the reference is released.
            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
            excelApp.DisplayAlerts = false;
            excelApp.Visible = false;

            meter.MeterProgress();
            System.Windows.Forms.Application.DoEvents();
            meter.Stop();

            Workbook workbook = excelApp.Workbooks.Add(Type.Missing);
            // Excel worksheet indexes are one-based, so index 1 is the first sheet of the new
            // workbook.
            Worksheet sheet = workbook.Worksheets[1];

            sheet.Name = "FeatureLineReport";

            // Every cell first gets centered alignment and the small font; the calls below
            // override alignment for specific ranges.
            XlUtilities.ExcelSetGlobalCellSettings(sheet, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8);
            XlUtilities.ExcelAddData(sheet, data, 1, 1, true, "Building Excel Workbook...");

            //Styling
            XlUtilities.ExcelCellFontSettings(sheet, "A1", "A3", XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);
            // From row 6, the first coordinate row of the first feature line, columns B to G
            // alternate label and value cells, so labels (N, E, Z, distance, bearing) are
            // right-aligned and the values beside them left-aligned.
            XlUtilities.ExcelCellFontSettings(sheet, "B6", "B" + endRows, XlHAlign.xlHAlignRight, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);
            XlUtilities.ExcelCellFontSettings(sheet, "C6", "C" + endRows, XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);
            XlUtilities.ExcelCellFontSettings(sheet, "D6", "D" + endRows, XlHAlign.xlHAlignRight, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);
            XlUtilities.ExcelCellFontSettings(sheet, "E6", "E" + endRows, XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);
            XlUtilities.ExcelCellFontSettings(sheet, "F6", "F" + endRows, XlHAlign.xlHAlignRight, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);
            XlUtilities.ExcelCellFontSettings(sheet, "G6", "G" + endRows, XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);

            // The title in A1 gets the first of the three flags set, the same setting used later
            // for feature line name rows.
            XlUtilities.ExcelCellFontSettings(sheet, "A1", "A1", XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);

            // Data index i is sheet row i + 1. Seven-cell rows are coordinate rows whose northing,
            // easting and elevation sit in C, E and G; five-cell segment rows are left as text.
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].Count == 7)
                {
                    XlUtilities.ExcelFormatNumbers(sheet, "C" + (i + 1).ToString(), "C" + (i + 1).ToString(), "0.00");
                    XlUtilities.ExcelFormatNumbers(sheet, "E" + (i + 1).ToString(), "E" + (i + 1).ToString(), "0.00");
                    XlUtilities.ExcelFormatNumbers(sheet, "G" + (i + 1).ToString(), "G" + (i + 1).ToString(), "0.00");
                }
                // Starting past index 3 skips the three header rows and the first blank row; later
                // one-cell rows are name rows and blank separators, and both get the emphasized
                // style.
                if (i > 3 && data[i].Count == 1)
                {
                    XlUtilities.ExcelCellFontSettings(sheet, "A" + (i + 1).ToString(), "A" + (i + 1).ToString(), XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
                }
            }

            // The fit starts at row 5 so that the long header text in rows 1 to 3 does not set
            // column widths.
            XlUtilities.ExcelFitColumns(sheet, "A5", "G" + endRows);
            // Releasing the COM references lets the workbook and Excel stay open for the user
            // without this process holding them; nothing here closes or saves the workbook.
            if (Marshal.IsComObject(sheet)) Marshal.ReleaseComObject(sheet);
            if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);

            excelApp.Visible = true;
            excelApp.DisplayAlerts = true;
            if (Marshal.IsComObject(excelApp)) Marshal.ReleaseComObject(excelApp);
        }

        //REPORT - FEATURE LINE STATION/OFFSET
        public static void FeatureLineStationOffsets()
        {
            Document doc = AcAp.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            List<List<string>> data = new List<List<string>>();
            data.Add(new List<string> { "FEATURE LINE STATION/OFFSET REPORT" });
            data.Add(new List<string> { "CREATED BY: " + Environment.UserName });
            data.Add(new List<string> { "CREATED ON: " + DateTime.Now.ToString("MM/dd/yy H:mm:ss") });

            // A null id means nothing valid was picked, and the command ends before the feature
            // line prompt.
            ObjectId alignmentId = Doc_Support.SelectObject("\nSelect Alignment: ", "\nNot an Alignment ",
                    new List<string> { "Alignment" }, true, true, true);
            if (alignmentId == ObjectId.Null) return;

            ObjectIdCollection oidcCollection = Doc_Support.SelectObjects("\nSelect Feature Lines: ",
                    "AECC_FEATURE_LINE,AECC_AUTO_CORRIDOR_FEATURE_LINE,AECC_AUTO_FEATURE_LINE", false);
            if (oidcCollection.Count == 0) return;

            PromptKeywordOptions pkops = new PromptKeywordOptions("\nInclude elevation points? ");
            pkops.AllowArbitraryInput = false;
            pkops.AllowNone = true;
            pkops.Keywords.Add("Yes");
            pkops.Keywords.Add("No");
            pkops.Keywords.Default = "No";

            PromptResult pkrResults = ed.GetKeywords(pkops);
            // As in the descriptions report, any status other than OK ends the command before the
            // meter or transaction start.
            if (pkrResults.Status != PromptStatus.OK) return;

            ProgressMeter meter = new ProgressMeter();
            // One tick per feature line plus one final tick before the workbook is built.
            meter.SetLimit(oidcCollection.Count + 1);
            meter.Start("Processing Feature Lines...");

            using (Transaction trax = db.TransactionManager.StartTransaction())
            {
                Autodesk.Civil.DatabaseServices.Alignment alignment = trax.GetObject(alignmentId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Alignment;
                // A blank row and the alignment name fill sheet rows 4 and 5, so the first feature
                // line header row is sheet row 7 (data index 6).
                data.Add(new List<string> { "" });
                data.Add(new List<string> { "ALIGNMENT: " + alignment.Name });

                foreach (ObjectId oid in oidcCollection)
                {
                    meter.MeterProgress();
                    System.Windows.Forms.Application.DoEvents();

                    Autodesk.Civil.DatabaseServices.FeatureLine featureLine = trax.GetObject(oid, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.FeatureLine;

                    string featureLineName = featureLine.Name + "(" + featureLine.Handle.ToString() + ")";
                    data.Add(new List<string> { "" });
                    // The header row per feature line is the only row kind with text in its first
                    // cell; the styling loop below relies on that to tell it apart from point
                    // rows.
                    data.Add(new List<string> { featureLineName + ":", "STATION", "OFFSET", "NORTHING", "EASTING", "ELEVATION" });

                    Point3dCollection points3d = new Point3dCollection();

                    if (pkrResults.StringResult == "Yes")
                        points3d = featureLine.GetPoints(FeatureLinePointType.AllPoints);
                    else
                        points3d = featureLine.GetPoints(FeatureLinePointType.PIPoint);

                    foreach (Point3d pt in points3d)
                    {
                        // The station and offset values are filled by reference; the call accepts
                        // points beyond the alignment's extent and reports them through the
                        // out-of-range flag.
                        double station = double.NaN;
                        double offset = double.NaN;
                        bool bOutOfRange = false;
                        alignment.StationOffsetAcceptOutOfRange(pt.X, pt.Y, ref station, ref offset, ref bOutOfRange);

                        string pt1 = pt.Y.ToString("F2");
                        string pt2 = pt.X.ToString("F2");
                        string pt3 = pt.Z.ToString("F2");

                        if (bOutOfRange == false)
                        {
                            // The station string applies the alignment's station equations, so it
                            // can differ from the raw station value.
                            string sta = alignment.GetStationStringWithEquations(station);
                            string off = offset.ToString("F2");
                            data.Add(new List<string> { "", sta, off, pt1, pt2, pt3 });

                        }
                        else
                        {
                            // Points beyond the alignment keep their coordinates but show a marker
                            // text in place of a station and leave the offset cell blank.
                            data.Add(new List<string> { "", "OUT OF RANGE", "", pt1, pt2, pt3 });
                        }
                    }
                }
                trax.Commit();
            }

            // Rows start at sheet row 1, so this count is the last sheet row styled and fitted
            // below.
            int endRows = data.Count;

            // Excel is kept hidden with alerts off while building and is made visible at the end,
            // as in the descriptions report.
            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
            excelApp.DisplayAlerts = false;
            excelApp.Visible = false;

            meter.MeterProgress();
            System.Windows.Forms.Application.DoEvents();
            meter.Stop();

            Workbook workbook = excelApp.Workbooks.Add(Type.Missing);
            Worksheet sheet = workbook.Worksheets[1];

            sheet.Name = "FeatureLineStationOffset";

            XlUtilities.ExcelSetGlobalCellSettings(sheet, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8);
            XlUtilities.ExcelAddData(sheet, data, 1, 1, true, "Building Excel Workbook...");

            XlUtilities.ExcelCellFontSettings(sheet, "A1", "A" + endRows, XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);
            // Column B is centered from row 7, the first feature line header row, down to the end.
            XlUtilities.ExcelCellFontSettings(sheet, "B7", "B" + endRows, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);

            XlUtilities.ExcelCellFontSettings(sheet, "A1", "A1", XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);

            // The loop starts at index 6 (sheet row 7). A row with an empty first cell is a point
            // row or a blank separator, and its C to F cells get two-decimal number format; any
            // other row is a feature line header, whose title cells and name are emphasized.
            for (int i = 6; i < data.Count; i++)
            {
                if (data[i][0].Length == 0)
                {
                    XlUtilities.ExcelFormatNumbers(sheet, "C" + (i + 1).ToString(), "F" + (i + 1).ToString(), "0.00");
                }
                else
                {
                    XlUtilities.ExcelCellFontSettings(sheet, "B" + (i + 1).ToString(), "F" + (i + 1).ToString(), XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
                    XlUtilities.ExcelCellFontSettings(sheet, "A" + (i + 1).ToString(), "A" + (i + 1).ToString(), XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
                }
            }

            // The fit starts at row 7 so that the header and alignment rows above do not drive
            // column widths.
            XlUtilities.ExcelFitColumns(sheet, "A7", "F" + endRows);
            // The sheet and workbook references are released before Excel is shown; Excel itself
            // stays open for the user.
            if (Marshal.IsComObject(sheet)) Marshal.ReleaseComObject(sheet);
            if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);

            excelApp.Visible = true;
            excelApp.DisplayAlerts = true;
            if (Marshal.IsComObject(excelApp)) Marshal.ReleaseComObject(excelApp);
        }

        //REPORT - PARCEL LEGAL DESCRIPTION
        public static void ParcelLegalDescription(string helpKey, string[] counties)
        {
            using (ReportParcelLegalDescModalDialog dlg = new ReportParcelLegalDescModalDialog(helpKey, counties))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - POINTS TO SURFACE COMPARISON
        public static void PointsToSurfaceComparison(string templatePath, string helpKey)
        {
            using (ReportPointsToSurfaceModalDialog dlg = new ReportPointsToSurfaceModalDialog(templatePath, helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - 3D SURFACE AREAS
        public static void SurfaceAreas(string helpKey)
        {
            using (Report3DSurfAreasModalDialog dlg = new Report3DSurfAreasModalDialog(helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - SLOPE STAKES
        public static void SlopeStakes(string helpKey)
        {
            using (ReportSlopeStakeModalDialog dlg = new ReportSlopeStakeModalDialog(helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - STATION OFFSET ELEVATION
        public static void StationOffsetElevation(string helpKey)
        {
            using (ReportSOEModalDialog dlg = new ReportSOEModalDialog(helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - UNITS AND ZONE
        public static void UnitsAndZone(string helpKey)
        {
            using (ReportUnitsZoneModalDialog dlg = new ReportUnitsZoneModalDialog(helpKey))
            {
                AcAp.Application.ShowModalDialog(AcAp.Core.Application.MainWindow.Handle, dlg, false);
            }
        }

        //REPORT - STYLES
        public static void StylesReport()
        {
            Document doc = AcAp.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            // The CSV is named from the drawing's database file name with a style report suffix,
            // placed next to the active document.
            string reportPath = Path.Combine(Path.GetDirectoryName(doc.Name), db.Filename + "_StyleReport.csv");
            // The header row names the seven columns that GetStylesInfo is expected to fill, one
            // line per style found under the Civil 3D styles root.
            Common.WriteLog(reportPath, "StyleType,Name,CreatedBy,DateCreated,ModifiedBy,DateModified,IsUsed", false);
            StylesRoot stylesRoot = civDoc.Styles;
            Reports_Support.GetStylesInfo(db, stylesRoot, reportPath);
        }
    }
}
