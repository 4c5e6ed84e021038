using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.Settings;
using Autodesk.Civil;
using Excel = Microsoft.Office.Interop.Excel;
using Autodesk.AutoCAD.ApplicationServices.Core;
using OSGeo.MapGuide;
using SECurve = Autodesk.Civil.DatabaseServices.SuperelevationCurve;

namespace DalnoLio.Civil3D
{
    internal partial class Reports_Support
    {
        // Gets the superelevation report
        internal static void ReportSuperelevation(List<string> alignments, List<string> lanes, string filePath)
        {
            // sets things up and starts writing the excel document
            Autodesk.AutoCAD.ApplicationServices.Document cdoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = cdoc.Editor;
            Database db = cdoc.Database;
            CivilDocument civDoc = CivilApplication.ActiveDocument;
            Excel.Application excel = new Excel.Application();
            excel.DisplayAlerts = false;
            excel.Visible = false;
            Excel.Workbook wb = excel.Workbooks.Add();
            
            // starting the transaction for the rest of the command
            using (Transaction myT = db.TransactionManager.StartTransaction())
            {
                // looping through all of the alignments that the user had in the list that was passed in to create a report for each of them
                for (int k = 0; k < alignments.Count; k++)
                {
                    string alignName = alignments[k];
                    // lanes is read in step with alignments, so it needs at least one entry per
                    // alignment. Each entry is "2 Lane" or "4 Lane".
                    string lane = lanes[k];
                    // getting the alignment for the current loop
                    Alignment al = myT.GetObject(Alignments_Support.GetAlignmentIdByName(alignName), OpenMode.ForRead) as Alignment;
                    // deciding on whether this lane configuration is a 2 or 4 lane, if it is going to be a 4 lane but it is only a 2 lane then there will be an error and thus it will read in as a two lane
                    if (lane == "4 Lane")
                    {
                        try
                        {
                            // This is a probe only: both slopes are discarded. Any exception,
                            // including one from an alignment without critical stations,
                            // downgrades the report to the 2-lane layout.
                            double first = al.GetCrossSlopeAtStation(al.SuperelevationCriticalStations[0].Station, SuperelevationCrossSegmentType.LeftOutLane, false);
                            double second = al.GetCrossSlopeAtStation(al.SuperelevationCriticalStations[0].Station, SuperelevationCrossSegmentType.LeftInLane, false);
                        }
                        catch
                        {
                            lane = "2 Lane";
                        }
                    }

                    // adding a worksheet to the workbook
                    Excel.Worksheet ws = wb.Worksheets.Add();
                    // Worksheets.Add inserts before the active sheet and activates the new one, so
                    // the sheets end up in reverse alignment order. Each sheet is named after its
                    // alignment.
                    ws.Name = alignName;
                    // setting the font for the entire worksheet
                    XlUtilities.ExcelSetGlobalCellSettings(ws, Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8);
                    // lists for the report file
                    List<List<string>> dwgsContents = new List<List<string>>();
                    List<string> title = new List<string>() { "SUPERELEVATION REPORT FOR " + "'" + alignName.ToUpper() + "'" };
                    // Rows 1 to 4 hold the title, the group headings, the location and side
                    // headings, and the lane names. Curve data starts in row 5.
                    List<string> col2Headers = new List<string>() { "TRANSITION EVENT POINTS", "", "RATE (FT/FT)" };
                    List<string> col3Headers = new List<string>();
                    List<string> col4Headers = new List<string>();
                    List<string> boldRows = new List<string>();
                    int dwgsCount;
                   
                    // adds rows to the column header rows to match up with how the local matches tables 
                    // Lane names are: Left Shoulder, Left Lane, Right Lane, Right Shoulder, Left Outside Lane, Left Inside Lane, Right Inside Lane, Right Outside Lane
                    if (lane == "2 Lane")
                    {
                        string[] col3 = new string[] { "LOCATION", "STATION", "LEFT OF CROWNLINE", "", "RIGHT OF CROWNLINE" };
                        col3Headers.AddRange(col3);
                        string[] col4 = new string[] { "", "", "LEFT SHOULDER", "LEFT LANE", "RIGHT LANE", "RIGHT SHOULDER" };
                        col4Headers.AddRange(col4);
                    }
                    if (lane == "4 Lane")
                    {
                        string[] col3 = new string[] { "LOCATION", "STATION", "LEFT OF CROWNLINE", "", "", "RIGHT OF CROWNLINE" };
                        col3Headers.AddRange(col3);
                        string[] col4 = new string[] { "", "", "LEFT SHOULDER", "LEFT OUTSIDE LANE", "LEFT INSIDE LANE", "RIGHT INSIDE LANE", "RIGHT OUTSIDE LANE", "RIGHT SHOULDER" };
                        col4Headers.AddRange(col4);
                    }

                    // adds the headers lists to the main dwgsContents list
                    dwgsContents.Add(title);
                    dwgsContents.Add(col2Headers);
                    dwgsContents.Add(col3Headers);
                    dwgsContents.Add(col4Headers);

                    // the rows to be bolded dependent on the number of curves in the alignment
                    boldRows = new List<string>() { "5" }; // starts at 5 because the curve categorizing rows need to change every time they are added
                    dwgsCount = 1;
                    // loops through the super curves and adds to the rows that need to be made bold
                    foreach (SuperelevationCurve superCurve in al.SuperelevationCurves)
                    {
                        List<string> tempList = new List<string>() { "CURVE " + dwgsCount.ToString() };
                        dwgsContents.Add(tempList);
                        // it is direfferent for both lane configurations
                        if (lane == "2 Lane")
                        {
                            double station;
                            // looping through the superelevation critical stations of the curve to find out what to report
                            foreach (SuperelevationCriticalStation critStats in ((SECurve)superCurve).CriticalStations)
                            {
                                station = critStats.Station;
                                // Inside the alignment range, slopes are evaluated on the
                                // alignment. Outside it, the slopes stored on the critical station
                                // itself are used, because the alignment has no cross slope there.
                                if (station >= al.StartingStation && station <= al.EndingStation)
                                {
                                    List<string> newRow = new List<string>();

                                    // adding the elements
                                    newRow.Add(critStats.StationType.ToString());
                                    // The station text includes any station equations.
                                    newRow.Add(al.GetStationStringWithEquations(station));
                                    // Slopes are rounded to three decimals, matching the FT/FT
                                    // heading.
                                    newRow.Add(Convert.ToString(Math.Round(al.GetCrossSlopeAtStation(station, SuperelevationCrossSegmentType.LeftOutShoulder, false), 3)));
                                    newRow.Add(Convert.ToString(Math.Round(al.GetCrossSlopeAtStation(station, SuperelevationCrossSegmentType.LeftOutLane, false), 3)));
                                    newRow.Add(Convert.ToString(Math.Round(al.GetCrossSlopeAtStation(station, SuperelevationCrossSegmentType.RightOutLane, false), 3)));
                                    newRow.Add(Convert.ToString(Math.Round(al.GetCrossSlopeAtStation(station, SuperelevationCrossSegmentType.RightOutShoulder, false), 3)));

                                    // compiling the row and adding it to the column
                                    List<string> curveRow = newRow;
                                    dwgsContents.Add(curveRow);
                                }
                                else if (station < al.StartingStation) // critical stations before the starting station
                                {
                                    // Before the start, the raw station is reported without
                                    // equations. The first apostrophe makes Excel keep the cell as
                                    // text and is not shown, which leaves the station inside
                                    // single quotes.
                                    dwgsContents.Add(new List<string> { critStats.StationType.ToString(),
                                        "''" + Alignments_Support.GetStationStringWithPrecision(station, 2) + "' is outside of alignment range.",
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.LeftOutShoulder), 3)),
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.LeftOutLane), 3)),
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.RightOutLane), 3)),
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.RightOutShoulder), 3))});
                                }
                                else // critical stations after the ending station
                                {
                                    // getting the station number for the ending station, the station number is converted from a potential format of xxx+xx.xx to a double that just adds that number to the base high station of the alignment
                                    double newNumber = Double.Parse(al.GetStationStringWithEquations(al.EndingStation).Replace("+", ""));
                                    double diffNumber = station - al.EndingStation;
                                    station = newNumber + diffNumber;

                                    dwgsContents.Add(new List<string> { critStats.StationType.ToString(),
                                        "''" + Alignments_Support.GetStationStringWithPrecision(station, 2) + "' is outside of alignment range.",
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.LeftOutShoulder), 3)),
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.LeftOutLane), 3)),
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.RightOutLane), 3)),
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.RightOutShoulder), 3))});
                                }
                            }
                        }
                        if (lane == "4 Lane")
                        {
                            // looping through the superelevation critical stations of the curve to find out what to report
                            foreach (SuperelevationCriticalStation critStats in ((SECurve)superCurve).CriticalStations)
                            {
                                double station = critStats.Station;
                                if (station >= al.StartingStation && station <= al.EndingStation)
                                {
                                    List<string> newRow = new List<string>();

                                    // adding the elements
                                    newRow.Add(critStats.StationType.ToString());
                                    newRow.Add(al.GetStationStringWithEquations(station));
                                    newRow.Add(Convert.ToString(Math.Round(al.GetCrossSlopeAtStation(station, SuperelevationCrossSegmentType.LeftOutShoulder, false), 3)));
                                    newRow.Add(Convert.ToString(Math.Round(al.GetCrossSlopeAtStation(station, SuperelevationCrossSegmentType.LeftOutLane, false), 3)));
                                    newRow.Add(Convert.ToString(Math.Round(al.GetCrossSlopeAtStation(station, SuperelevationCrossSegmentType.LeftInLane, false), 3)));
                                    newRow.Add(Convert.ToString(Math.Round(al.GetCrossSlopeAtStation(station, SuperelevationCrossSegmentType.RightInLane, false), 3)));
                                    newRow.Add(Convert.ToString(Math.Round(al.GetCrossSlopeAtStation(station, SuperelevationCrossSegmentType.RightOutLane, false), 3)));
                                    newRow.Add(Convert.ToString(Math.Round(al.GetCrossSlopeAtStation(station, SuperelevationCrossSegmentType.RightOutShoulder, false), 3)));

                                    // compiling the row and adding it to the column
                                    List<string> curveRow = newRow;
                                    dwgsContents.Add(curveRow);
                                }
                                else // critical stations outside of the alignment range
                                {
                                    // Out-of-range rows in the 4-lane layout leave both
                                    // inside-lane columns blank, which keeps the outside lanes and
                                    // shoulders in their eight-column positions.
                                    dwgsContents.Add(new List<string> { critStats.StationType.ToString(),
                                        "Raw Station " + "'" + Alignments_Support.GetStationStringWithPrecision(station, 2) + "' is outside of alignment range.",
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.LeftOutShoulder), 3)),
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.LeftOutLane), 3)), "", "",
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.RightOutLane), 3)),
                                        Convert.ToString(Math.Round(critStats.GetSlope(SuperelevationCrossSegmentType.RightOutShoulder), 3))});
                                }
                            }
                        }
                        dwgsCount++; // adds to the curves count
                        // dwgsContents.Count is the last row written for this curve, so adding one
                        // gives the row of the next curve heading. Four header rows, the CURVE 1
                        // row and six stations make 11, so CURVE 2 sits in row 12.
                        boldRows.Add(Convert.ToString(dwgsContents.Count + 1)); // +1 because earlier, a row was added
                    }

                    // sets the fonts
                    XlUtilities.ExcelCellFontSettings(ws, "A5", "A" + Convert.ToString(dwgsContents.Count), Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);
                    XlUtilities.ExcelCellFontSettings(ws, "A1", "H4", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
                    XlUtilities.ExcelMergeRange(ws, "A2", "B2", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                    Excel.XlBordersIndex[] borderEdges = new Excel.XlBordersIndex[] { Excel.XlBordersIndex.xlEdgeBottom, Excel.XlBordersIndex.xlEdgeLeft, Excel.XlBordersIndex.xlEdgeRight, Excel.XlBordersIndex.xlEdgeTop };

                    // merges the cells and adds managerial things to the report
                    if (lane == "2 Lane")
                    {
                        // Column spans differ by layout: six columns, A to F, for 2 lanes, and
                        // eight, A to H, for 4 lanes.
                        XlUtilities.ExcelMergeRange(ws, "A1", "F1", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                        XlUtilities.ExcelMergeRange(ws, "C2", "F2", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                        XlUtilities.ExcelMergeRange(ws, "A3", "A4", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                        XlUtilities.ExcelMergeRange(ws, "B3", "B4", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                        XlUtilities.ExcelMergeRange(ws, "C3", "D3", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                        XlUtilities.ExcelMergeRange(ws, "E3", "F3", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                       
                        // making the contents of the curve rows bold
                        foreach (string num in boldRows)
                        {
                            XlUtilities.ExcelMergeRange(ws, "A" + num, "F" + num, Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom);
                            XlUtilities.ExcelCellFontSettings(ws, "A" + num, "A" + num, Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
                            
                            // applying the border
                            XlUtilities.ExcelApplyBorderToCells(ws, "A1", "F" + Convert.ToString(dwgsContents.Count), Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlThin);
                        }
                    }
                    if (lane == "4 Lane") // a repeat for 4 lane, except with 8 columns
                    {
                        XlUtilities.ExcelMergeRange(ws, "A1", "H1", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                        XlUtilities.ExcelMergeRange(ws, "C2", "H2", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                        XlUtilities.ExcelMergeRange(ws, "A3", "A4", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                        XlUtilities.ExcelMergeRange(ws, "B3", "B4", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                        XlUtilities.ExcelMergeRange(ws, "C3", "E3", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);
                        XlUtilities.ExcelMergeRange(ws, "F3", "H3", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);

                        // making the contents of the curve rows bold
                        foreach (string num in boldRows)
                        {
                            XlUtilities.ExcelMergeRange(ws, "A" + num, "H" + num, Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom);
                            XlUtilities.ExcelCellFontSettings(ws, "A" + num, "A" + num, Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);

                            // applying the border
                            XlUtilities.ExcelApplyBorderToCells(ws, "A1", "H" + Convert.ToString(dwgsContents.Count), Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlThin);
                        }
                    }

                    // performing an util to add the data to the excel worksheet
                    XlUtilities.ExcelAddData(ws, dwgsContents, 1, 1, true, "Building Excel Workbook...");
                    XlUtilities.ExcelFitColumns(ws, "A4", "H" + Convert.ToString(dwgsContents.Count));

                    // release the objects
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ws)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ws);
                }

                // delete the original worksheet that comes with the excel file
                Excel.Worksheet wsDel = wb.Worksheets["Sheet1"];
                wsDel.Delete();
                if (System.Runtime.InteropServices.Marshal.IsComObject(wsDel)) System.Runtime.InteropServices.Marshal.ReleaseComObject(wsDel);

                // save the wb
                try { wb.SaveAs(filePath); }
                catch { }
                // This is reached whether or not the save succeeded. The workbook is still shown
                // to the user.
                if (System.Runtime.InteropServices.Marshal.IsComObject(wb)) System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);

                // make the excel file visible to the user
                excel.Visible = true;
                excel.DisplayAlerts = true;
                // Excel is left running and visible. Only this reference is released.
                if (System.Runtime.InteropServices.Marshal.IsComObject(excel)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excel);

                // commits the transaction
                myT.Commit();
            }
        }

        // Gets the units and zoning for a file based on it's file name
        internal static List<string> GetDWGUnitsZone(string fileName)
        {
            // Result order is file name, drawing units, foot definition, INSUNITS name, LandXML
            // export imperial units, plot style kind, then coordinate system code.
            List<string> results = new List<string>() { fileName };
            // sets up the database for the dwg prior to reading it
            using (Database db = new Database(false, true))
            {
                // On any failure, entries already added stay in place. Four "File error" entries
                // and "." are appended after them.
                try
                {
                    db.ReadDwgFile(fileName, FileOpenMode.OpenForReadAndAllShare, false, null); // this allows for the program to read a file that is open already, it changes the FileOpenMode to OpenForReadAndAllShare
                    CivilDocument civdoc = CivilDocument.GetCivilDocument(db);
                    SettingsDrawing settingsDraw = civdoc.Settings.DrawingSettings;
                    // Any drawing unit other than feet is reported as meters.
                    if (settingsDraw.UnitZoneSettings.DrawingUnits == DrawingUnitType.Feet)
                    {
                        results.Add("Feet");
                    }
                    else
                    {
                        results.Add("Meters");
                    }
                    // Only this exact setting value is reported as US survey foot. Every other
                    // value is reported as international foot.
                    if (Convert.ToInt32(settingsDraw.UnitZoneSettings.ImperialToMetricConversion) == 1073741824)
                    {
                        results.Add("USSurveyFoot");
                    }
                    else
                    {
                        results.Add("InternationalFoot");
                    }
                    // INSUNITS codes 0 to 21 map to names. Any other code gives an empty string.
                    switch (Convert.ToInt16(db.Insunits))
                    {
                        case 0:
                            results.Add("Unspecified");
                            break;
                        case 1:
                            results.Add("Inches");
                            break;
                        case 2:
                            results.Add("Feet");
                            break;
                        case 3:
                            results.Add("Miles");
                            break;
                        case 4:
                            results.Add("Millimeters");
                            break;
                        case 5:
                            results.Add("Centimeters");
                            break;
                        case 6:
                            results.Add("Meters");
                            break;
                        case 7:
                            results.Add("Kilometers");
                            break;
                        case 8:
                            results.Add("Microinches");
                            break;
                        case 9:
                            results.Add("Mils");
                            break;
                        case 10:
                            results.Add("Yards");
                            break;
                        case 11:
                            results.Add("Angstroms");
                            break;
                        case 12:
                            results.Add("Nanometers");
                            break;
                        case 13:
                            results.Add("Microns");
                            break;
                        case 14:
                            results.Add("Decimeters");
                            break;
                        case 15:
                            results.Add("Dekameters");
                            break;
                        case 16:
                            results.Add("Hectometers");
                            break;
                        case 17:
                            results.Add("Gigameters");
                            break;
                        case 18:
                            results.Add("Astronomical Units");
                            break;
                        case 19:
                            results.Add("Light Years");
                            break;
                        case 20:
                            results.Add("Parsecs");
                            break;
                        case 21:
                            results.Add("US Survey Feet");
                            break;
                        default:
                            results.Add("");
                            break;
                    }
                    try 
                    {
                        // A setting that fails to read gives an empty entry instead of sending the
                        // whole row to the error branch.
                        results.Add(civdoc.Settings.LandXMLSettings.Export.Data.ImperialUnits.ToString());
                    }
                    catch 
                    {
                        results.Add("");
                    };
                    
                    // PlotStyleMode true means the drawing uses color-dependent plot styles.
                    if (db.PlotStyleMode == true)
                    {
                        results.Add("CTB");
                    }
                    else
                    {
                        results.Add("STB");
                    }
                    try
                    {
                        results.Add(settingsDraw.UnitZoneSettings.CoordinateSystemCode);
                    }
                    catch
                    {
                        results.Add("");
                    }
                }
                catch
                {
                    results.Add("File error");
                    results.Add("File error");
                    results.Add("File error");
                    results.Add("File error");
                    results.Add(".");
                }
            }
            return results;
        }


        // function that determines what coordinate system it is given from whether it is a name or code
        internal static List<string> GetCSDescAndCat(string csCode, bool csCat)
        {
            // Returns the description, plus the first category when csCat is true. An unknown code
            // or any lookup failure puts "None" in each position, so the list length depends only
            // on csCat.
            List<string> results = new List<string>();

            // sets up the catalog and directory
            MgCoordinateSystemCatalog cat = new MgCoordinateSystemFactory().GetCatalog();
            MgCoordinateSystemDictionary dict = cat.GetCoordinateSystemDictionary();
            try
            {
                MgCoordinateSystem coordSys = dict.GetCoordinateSystem(csCode);
                results.Add(coordSys.Description);
                if (csCat == true)
                {
                    results.Add(coordSys.GetCategories().GetItem(0));
                }
            }
            catch
            {
                results.Add("None");
                if (csCat == true)
                {
                    results.Add("None");
                }
            }

            return results;
        }

        // function that changes the category of all of the coordinate systems of an old category to a new category
        internal static void ChangeCategoryOfAll(string oldCategory, string newCategory)
        {
            // Moves every coordinate system in oldCategory into newCategory in the catalog.
            MgCoordinateSystemCatalog cat = new MgCoordinateSystemFactory().GetCatalog();
            MgCoordinateSystemDictionary dict = cat.GetCoordinateSystemDictionary();
            MgCoordinateSystemCategoryDictionary catDict = cat.GetCategoryDictionary();
            MgCoordinateSystemCategory category = catDict.GetCategory(oldCategory);
            MgCoordinateSystemCategory addCategory = catDict.GetCategory(newCategory);
            MgStringCollection toChangeCSCodes = category.GetCoordinateSystems();
            // The codes are copied into a List first, and the move loop reads only this copy while
            // the category changes.
            List<string> toChangeCSCodesList = new List<string>();
            for (int i = 0; i < toChangeCSCodes.GetCount(); i++) // converting the MgStringCollection to a list of strings
            {
                toChangeCSCodesList.Add(toChangeCSCodes.GetItem(i));
            }
            for (int j = 0; j < toChangeCSCodesList.Count; j++) // changing the category of all of the coordinate systems
            {
                MgCoordinateSystem coordSys = dict.GetCoordinateSystem(toChangeCSCodesList[j]);
                // Each code is added to the new category before being removed from the old one, so
                // it always belongs to one of them.
                addCategory.AddCoordinateSystem(toChangeCSCodesList[j]);
                category.RemoveCoordinateSystem(toChangeCSCodesList[j]);
            }
            // Both categories are written back: the old one without the moved codes and the new
            // one with them.
            catDict.Modify(category);
            catDict.Modify(addCategory); // modifies the data without resetting it
        }
        
        // writes unit and zoning data to an excel sheet
        internal static void ExportUnitsZoneToExcel(string fileName, List<List<string>> contents)
        {
            // the main two things that need to be determined, the number of dwgs and the max amount of columns that need to be created
            Excel.Application excel = new Excel.Application();
            excel.DisplayAlerts = false;
            excel.Visible = false;
            // The first row sets the table width, so contents must hold at least that header row.
            string letter = XlUtilities.NumberToLetter(contents[0].Count - 1);
            int dwgsCount = contents.Count;

            // data for the excel workbook
            Excel.Workbook wb = excel.Workbooks.Add();
            // Excel collections are 1-based, so this is the new workbook's first sheet.
            Excel.Worksheet ws = wb.Worksheets[1];
            ws.Name = "UnitsAndZone";

            // sets the font settings for the worksheet
            XlUtilities.ExcelSetGlobalCellSettings(ws, Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8);

            // Adds the data to the excel worksheet
            XlUtilities.ExcelAddData(ws, contents, 1, 1, false, "Building Excel Workbook...");

            // bolds the headers and adds a border to the bottom of the column headers
            XlUtilities.ExcelCellFontSettings(ws, "A1", letter + "1", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
            XlUtilities.ExcelApplyBorderToRange(ws, "A1", letter + "1", new Excel.XlBordersIndex[] { Excel.XlBordersIndex.xlEdgeBottom }, Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlThin);

            // makes the headers able to wrap text
            Excel.Range headers = ws.Range["A1", letter + "1"];
            // The header row gets a fixed height with wrapping so long headings fit.
            headers.RowHeight = 22.5;
            headers.WrapText = true;
            if (System.Runtime.InteropServices.Marshal.IsComObject(headers)) System.Runtime.InteropServices.Marshal.ReleaseComObject(headers);


            // dwgsCount includes the header row, so the fitted range covers exactly the rows
            // written.
            XlUtilities.ExcelFitColumns(ws, "A1", letter + Convert.ToString(dwgsCount));

            // save
            try { wb.SaveAs(fileName); }
            catch { }
            // Excel stays open and visible. Only the references are released.
            if (System.Runtime.InteropServices.Marshal.IsComObject(ws)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ws);
            if (System.Runtime.InteropServices.Marshal.IsComObject(wb)) System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
            excel.Visible = true;
            excel.DisplayAlerts = true;
            if (System.Runtime.InteropServices.Marshal.IsComObject(excel)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excel);
        }
    }
}
