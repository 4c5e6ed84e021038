/*
 * Builds two Excel reports from Civil 3D drawing data through Excel COM interop. The storm sewer
 * report collects structures from named pipe networks and turns their pay item ids into quantity
 * columns, labelled from a comma-separated pay item file. It adds station, offset, rim, invert and
 * depth for each structure, sorts the rows naturally by structure name, and appends SUM totals and
 * remarks. The slope stake report walks a run of sample lines in one group and reads each line's
 * section for a chosen TIN surface. It can drop colinear points, then lists offset, elevation and
 * segment slope for each point. Both methods build string rows inside a read-only transaction,
 * pass them to XlUtilities for writing and formatting, save to the given path, and leave Excel
 * visible.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Schema;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil;
using Application = Microsoft.Office.Interop.Excel.Application;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace DalnoLio.Civil3D
{
    partial class Reports_Support
    {
        /// <summary>
        /// Writes one row for each non-tap structure that has pay items in the chosen networks.
        /// ringHeight is in inches and is divided by 12 wherever it enters a depth, so a 6-inch
        /// ring subtracts 0.5. The sheet has four header rows, data rows from row 5, one totals row
        /// and six closing rows, and the later Excel ranges count back from that fixed tail.
        /// </summary>
        internal static void ReportStormSewerStructures(ListBox.SelectedObjectCollection networkNames, double ringHeight, string filePath, string payItemFile)
        {
            // Works on the active drawing's database; every network, structure and alignment read
            // below comes from it.
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            ObjectIdCollection networkIds = new ObjectIdCollection();
            foreach (string networkName in networkNames)
            {
                // Network names are resolved one at a time, and the transaction below opens each
                // resulting id as a Network.
                networkIds.Add(Networks_Support.GetNetworkIdByName(networkName));
            }

            List<List<string>> structureRecordList = new List<List<string>>();
            List<string> listOfStructures = new List<string>();
            List<List<string>> rows = new List<List<string>>();
            // The four empty strings reserve the structure, station, offset and location columns.
            // They stay at indices 0 to 3 after the later Sort, because an empty string orders
            // before any non-empty one, so pay item columns start at index 4.
            List<string> structureNames = new List<string>() { "", "", "", "" };

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Collect structures from networks
                ObjectIdCollection structureIds = new ObjectIdCollection();
                foreach (ObjectId networkId in networkIds)
                {
                    Network network = tr.GetObject(networkId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Network;
                    foreach (ObjectId structureId in network.GetStructureIds())
                    {
                        structureIds.Add(structureId);
                    }
                }

                // Build a list of distinct structure names 
                foreach (ObjectId structureId in structureIds)
                {
                    // Each distinct pay item id across all structures becomes one quantity column;
                    // the Contains check keeps an id shared by many structures to a single column.
                    foreach (string QTOptid in QTOUtility.GetPayItemIds(structureId))
                    {
                        if (!structureNames.Contains(QTOptid))
                        { 
                            structureNames.Add(QTOptid);
                        }
                    }
                }

                structureNames.Sort();
                // These are sheet rows 1 to 4: title, pay item ids, pay item codes and units. The
                // ids row has no entries for the three trailing rim, invert and depth columns.
                structureRecordList.Add(new List<string>() { "STORM SEWER STRUCTURES" });
                structureRecordList.Add(structureNames);
                List<string> codes = new List<string>() { "", "", "", "" };
                List<string> units = new List<string>() { "STRUCTURE", "STATION", "OFFSET*", "LOCATION" };
                foreach (string sName in structureNames)
                {
                    // Pay item file lines are read as id,code,unit, and the first line whose first
                    // field equals the id supplies the upper-cased code and unit. The file is
                    // enumerated again for every id. The empty placeholder names are skipped, so
                    // codes and units keep their four preset leading entries.
                    IEnumerable<string> allLines = File.ReadLines(payItemFile);
                    bool found = false;
                    if (sName.Length > 0)
                    {
                        foreach (string line in allLines)
                        {
                            string[] bits = line.Split(',');
                            if (bits[0] == sName)
                            {
                                codes.Add(bits[1].ToUpper());
                                units.Add(bits[2].ToUpper());
                                found = true;
                                break;
                            }
                        }
                        // An unmatched id still adds one code entry and one unit entry, so both
                        // rows stay aligned with structureNames.
                        if (!found)
                        {
                            codes.Add("NOT IN PAY ITEM FILE");
                            units.Add("");
                        }
                    }
                }

                // For N pay items, codes and units now hold 4 + N + 3 entries, and units.Count
                // sets the data row width below. For example, N = 2 gives nine columns: 0 to 3
                // location, 4 and 5 quantities, 6 rim, 7 invert, 8 depth.
                codes.AddRange(new string[] { "RIM**", "INVERT***", "DEPTH****" });
                structureRecordList.Add(codes);

                units.AddRange(new string[] { "ELEVATION", "ELEVATION", "FT" });
                structureRecordList.Add(units);


                // Get each structure and put in a list
                foreach (ObjectId structureId in structureIds)
                {
                    // Pay item ids are fetched again for each structure; they drive both the row
                    // filter and the quantity cells.
                    StringCollection ptids = Autodesk.Civil.DatabaseServices.QTOUtility.GetPayItemIds(structureId);
                    Structure structure = tr.GetObject(structureId, OpenMode.ForRead) as Structure;
                    // Structures without pay items and tap parts get no row. listOfStructures and
                    // rows are filled in step, so index k in one matches index k in the other for
                    // the sorting pass after the transaction.
                    if (ptids.Count > 0 && structure.PartType != PartType.Tap)
                    {
                        string[] row = new string[units.Count];
                        string sName = structure.Name;
                        listOfStructures.Add(sName);
                        row[0] = sName;

                        // Station, offset and alignment cells are optional: any exception leaves
                        // the cells not yet written null. Opening the alignment, whose result is
                        // otherwise unused, makes a name that cannot be opened fail inside this
                        // try.
                        try
                        {
                            string alignmentName = structure.RefAlignmentName;
                            ObjectId alignmentId = Alignments_Support.GetAlignmentIdByName(alignmentName);
                            tr.GetObject(alignmentId, OpenMode.ForRead);
                            row[1] =
                                Alignments_Support.GetStationWithEqAndPrecision(alignmentId, structure.Station, 2, false);
                            double sOffset = structure.Offset;
                            // The offset sign becomes a side suffix: -12.345 gives "12.35' LT", 3
                            // gives "3.00' RT", and 0 gives "0.00" with no side.
                            string sDir = sOffset < 0.0 ? @"' LT" : sOffset > 0.0 ? @"' RT" : "";
                            row[2] = Math.Abs(sOffset).ToString("F2") + sDir;
                            row[3] = alignmentName.ToUpper();
                        }
                        catch
                        {
                            ;
                        }

                        // The sump elevation serves as the invert. Cover height and rim-to-sump
                        // depth stay 0 when their properties throw, and a rim equal to the sump is
                        // zeroed, which later means a depth of 0 and no rim cell.
                        double invertElevation = structure.SumpElevation;
                        double rimElevation = structure.RimElevation;
                        string structureType = structure.PartSizeName;
                        double coverHeight = 0.0;
                        double rimToInvertDepth = 0.0;

                        // Not all structures have a rim elevation, e.g. inlets
                        if (rimElevation == invertElevation)
                            rimElevation = 0.0;

                        // Not all structures have cover height, e.g. inlets
                        try
                        {
                            coverHeight = structure.FrameHeight;
                        }
                        catch
                        {
                            ;
                        }

                        // Not all structures have a bottom depth, e.g. inlets without sumps
                        try
                        {
                            rimToInvertDepth = structure.RimToSumpHeight;
                        }
                        catch
                        {
                            ;
                        }

                        // Depth is chosen by part size name. No rim gives 0. For 4S- or 4T-
                        // manholes, cover and ring are subtracted from rim minus sump: rim 100.00,
                        // sump 92.00, cover 0.50 and a 6-inch ring give 7.00. Median inlets take
                        // the larger of lowest pipe bottom depth and rim-to-sump depth. Every
                        // other part takes the larger of those two after subtracting cover and
                        // ring. Where PipeLowestBottomDepth throws, only the rim-to-sump term is
                        // used.
                        double depth;
                        // Not all structures have a rim elevation, e.g. inlets, and pipe culvert end sections
                        // If no rim elevation, depth is zero
                        if (rimElevation == 0.0)
                        {
                            depth = 0.0;
                        }
                        // If a storm sewer manhole, depth is rim less invert less cover height less ring height
                        else if (structureType.Contains("MANHOLES 4S-") || structureType.Contains("MANHOLES 4T-"))
                        {
                            depth = rimElevation - invertElevation - coverHeight - (ringHeight / 12.0);
                        }
                        else if (structureType.Contains("INLETS MEDIAN"))
                        {
                            try
                            {
                                depth = Math.Max(structure.PipeLowestBottomDepth, rimToInvertDepth);
                            }
                            catch
                            {
                                depth = rimToInvertDepth;
                            }
                        }
                        else
                        {
                            try
                            {
                                depth = Math.Max(structure.PipeLowestBottomDepth - coverHeight - (ringHeight / 12.0),
                                    rimToInvertDepth - coverHeight - (ringHeight / 12.0));
                            }
                            catch
                            {
                                depth = rimToInvertDepth - coverHeight - (ringHeight / 12.0);
                            }

                        }

                        // Are there pipes below invert? Which one is the lowest?
                        List<double> pipeBottoms = new List<double>();
                        // One candidate bottom is added for each connected pipe, measured down
                        // from the structure's RimElevation property rather than from the local
                        // rim, which may have been zeroed. A pipe whose invert depth cannot be
                        // read contributes the sump elevation.
                        for (int i = 0; i < structure.ConnectedPipesCount; i++)
                        {
                            try
                            {
                                pipeBottoms.Add(structure.RimElevation - structure.get_PipeInvertDepth(i));
                            }
                            catch
                            {
                                pipeBottoms.Add(invertElevation);
                            }
                        }

                        // When the sump is no lower than rim minus the lowest pipe bottom depth,
                        // the invert shown is the lowest pipe bottom; otherwise it is the sump. If
                        // that branch meets an empty pipe list, Min throws and the catch falls
                        // back to the sump elevation.
                        double displayInvert;
                        try
                        {
                            if (invertElevation >= rimElevation - structure.PipeLowestBottomDepth)
                                displayInvert = pipeBottoms.Min();
                            else
                                displayInvert = invertElevation;
                        }
                        catch
                        {
                            displayInvert = invertElevation;
                        }


                        // Each pay item id adds one to its column: the first hit finds null and
                        // writes 1, so a structure listing the same id twice shows 2. IndexOf
                        // finds every id here, because every id of these same structures was
                        // collected into structureNames above.
                        foreach (string ptid in ptids)
                        {
                            string rVal = row[structureNames.IndexOf(ptid)];
                            if (rVal == null)
                                row[structureNames.IndexOf(ptid)] = "1";
                            else
                                row[structureNames.IndexOf(ptid)] = Convert.ToString(Convert.ToDouble(rVal) + 1.0);
                        }

                        // These fill the three trailing cells: depth only when positive, invert
                        // always, and rim only when positive. A skipped cell stays null.
                        if (depth > 0.0)
                            row[row.Length - 1] = depth.ToString("F2");

                        row[row.Length - 2] = displayInvert.ToString("F2");

                        if (rimElevation > 0.0)
                            row[row.Length - 3] = rimElevation.ToString("F2");

                        rows.Add(row.ToList());
                    }
                }
                // Committing ends the read-only transaction; everything after this works only on
                // the collected strings.
                tr.Commit();
            }

            // Sort structureRecordList based on list of structures and their order
            string[] slormb = listOfStructures.ToArray();
            // Rows are reordered by NaturalComparer on structure names. For duplicate names,
            // IndexOf resumes past each used index: names [B, A, B] sort to [A, B, B] and map to
            // rows 1, 0, 2. Every row is therefore placed exactly once.
            System.Array.Sort(slormb, new NaturalComparer());
            List<List<string>> rowsSorted = new List<List<string>>();
            List<int> usedIndexes = new List<int>();
            foreach ( string structureName in slormb)
            {
                int rowIndex = listOfStructures.IndexOf(structureName);
                while (usedIndexes.Contains(rowIndex))
                    rowIndex = listOfStructures.IndexOf(structureName, rowIndex + 1);
                usedIndexes.Add(rowIndex);
                rowsSorted.Add(rows[rowIndex]);
            }
            structureRecordList.AddRange(rowsSorted);

            // Create and populate total row
            List<string> totalRow = new List<string>() { "", "", "", "TOTALS" };
            for (int i = 0; i < structureNames.Count - 4; i++)
            {
                string cl = XlUtilities.NumberToLetter(i + 4);
                totalRow.Add("=SUM(" + cl + "5:" + cl + (structureRecordList.Count) + ")");
            }
            structureRecordList.Add(totalRow);


            // Add annotations
            structureRecordList.Add(new List<string>() { "" });
            // With the blank row above, six rows follow the totals: the REMARKS label and four
            // notes. This is why later ranges use Count - 6 for the totals row, Count - 7 for the
            // last data row, and Count - 4 for the label.
            structureRecordList.Add(new List<string>() { "", "", "REMARKS:" });
            structureRecordList.Add(new List<string>() { "", "", "*STATIONS AND OFFSETS ARE TO CENTER OF STRUCTURE" });
            structureRecordList.Add(new List<string>() { "", "", "**RIM ELEV IS AT THE INLET COVER FLANGE LOCATION" });
            structureRecordList.Add(new List<string>() { "", "", "***FOR STRUCTURES WITH SUMPS, THE INVERT ELEVATION IS THE ELEVATION OF THE SUMP. FOR STRUCTURES WITHOUT SUMPS, THE INVERT ELEVATION IS THE ELEVATION OF THE LOWEST PIPE FLOW LINE" });
            // The ring height is printed exactly as given, in inches.
            structureRecordList.Add(new List<string>() { "", "", "****DEPTH = RIM ELEV - TOP OF STRUCTURE BASE ELEV - COVER HEIGHT - " + ringHeight + "-INCH ADJUSTMENT RING HEIGHT" });


            // EXCEL //
            Application xlApp = new Application();
            // Alerts are off and the window hidden while the sheet is built. Both are switched
            // back on after saving, so the finished workbook stays open for the user.
            xlApp.DisplayAlerts = false;
            xlApp.Visible = false;

            // Compute the letter coordinate of the last column
            string finalCol = XlUtilities.NumberToLetter(structureRecordList[2].Count - 1);

            //Open a new Workbook and get the first worksheet
            Workbook workbook = xlApp.Workbooks.Add();
            // Worksheets is 1-based in Excel interop, so index 1 is the new workbook's first
            // sheet. finalCol was taken from the codes row, the widest header row, so it names the
            // depth column.
            Worksheet structFull = workbook.Worksheets[1];
            structFull.Name = "Structures";

            // Global Settings
            XlUtilities.ExcelSetGlobalCellSettings(structFull, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8.0);

            // Add Data
            XlUtilities.ExcelAddData(structFull, structureRecordList, 1, 1, true, "Building Excel Workbook...");

            // Worksheet title
            XlUtilities.ExcelMergeRange(structFull, "A1", finalCol + "1", XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, false);
            XlUtilities.ExcelCellFontSettings(structFull, "A1", "A1", XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8.0, false, false, true);

            // Columns A:D
            XlUtilities.ExcelFitColumns(structFull, "A4", "D" + Convert.ToString(structureRecordList.Count - 6));

            // Columns E to the last column
            Range row3H = structFull.get_Range("E3", finalCol + "3");
            // Row 3 holds the pay item codes from column E onward. A fixed 22.5 height with
            // wrapping lets long codes take two lines, and the Range COM reference is released
            // right after use.
            row3H.RowHeight = 22.5;
            row3H.WrapText = true;
            XlUtilities.ExcelFitColumns(structFull, "E3", finalCol + "4");
            if (Marshal.IsComObject(row3H)) Marshal.ReleaseComObject(row3H);

            // Number Formatting
            XlUtilities.ExcelFormatNumbers(structFull, "E2", finalCol + "2", "0.0000");
            // rowHStartCol is the rim column, three entries before the end of the codes row, so
            // the rim, invert and depth columns get two decimals from the first data row down.
            string rowHStartCol = XlUtilities.NumberToLetter(structureRecordList[2].Count - 3);
            XlUtilities.ExcelFormatNumbers(structFull, rowHStartCol + "5", finalCol + Convert.ToString(structureRecordList.Count - 3), "0.00");

            // Underlines + border separation
            XlUtilities.ExcelUnderlineEveryNRows(structFull,"A", 9, finalCol, structureRecordList.Count-3, 5, true, XlLineStyle.xlContinuous, XlBorderWeight.xlThin);


            // Font
            string fontStart = "C" + Convert.ToString(structureRecordList.Count - 4);
            // Column C, from the REMARKS label at Count - 4 to the last note, is left-aligned,
            // overriding the global centred setting.
            string fontEnd = "C" + Convert.ToString(structureRecordList.Count);
            XlUtilities.ExcelCellFontSettings(structFull, fontStart, fontEnd, XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8.0, false, false, false);

            // Separations
            XlUtilities.ExcelApplyBorderToRange(structFull, "A1", finalCol + "1", new[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlMedium);
            // Medium rules run under the title row, under units row 4, and under the last data row
            // at Count - 7, framing the data block.
            XlUtilities.ExcelApplyBorderToRange(structFull, "A4", finalCol + "4", new[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlMedium);
            XlUtilities.ExcelApplyBorderToRange(structFull, "A" + Convert.ToString(structureRecordList.Count - 7), finalCol + Convert.ToString(structureRecordList.Count - 7), new[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlMedium);

            // Finish
            if (Marshal.IsComObject(structFull)) Marshal.ReleaseComObject(structFull);
            // A failed SaveAs is ignored, so the workbook still appears in Excel, unsaved.
            try
            {
                workbook.SaveAs(filePath);
            }
            catch
            {
                ;
            }
            xlApp.Visible = true;
            xlApp.DisplayAlerts = true;
            // Releasing the COM reference does not close Excel; the application stays running with
            // the workbook open.
            if (Marshal.IsComObject(xlApp)) Marshal.ReleaseComObject(xlApp);
        }

        /// <summary>
        /// Lists section points between two sample lines of one group as station, offset, elevation
        /// and slope rows. When weed is set, interior points whose two adjacent segment slopes
        /// differ by no more than tol are dropped; with the default 0.00, only points whose slopes
        /// compare equal go. The worksheet is named after the alignment.
        /// </summary>
        internal static void ReportSlopeStake(string filePath, ObjectId slgId, ObjectId slStartId, ObjectId slEndId, ObjectId surfId, bool weed, double tol=0.00)
        {
            // These row numbers get a thin bottom border. Row 11 is the column header built below,
            // and each processed sample line adds the row where its block ends.
            List<int> tableRows = new List<int>() { 11 };
            Document adDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = adDoc.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database db = adDoc.Database;
            CivilDocument civDoc = CivilApplication.ActiveDocument;

            // RECORDS
            List<List<string>> records = new List<List<string>>();
            // There are eleven leading rows: five title rows, then surface, alignment, start and
            // end station, a blank, and the header at row 11. The fixed A11:G11 and row 12 ranges
            // at the end rely on this.
            records.Add(new List<string>() { "SLOPE STAKE REPORT" });
            records.Add(new List<string>() { "CREATED BY: " + Environment.UserName });
            records.Add(new List<string>() { "CREATED ON: " + DateTime.Now.ToString("MM/dd/yy H:mm:ss") });
            records.Add(new List<string>() { "" });
            records.Add(new List<string>() { "" });

            // GATHER INFORMATION
            // Gather the alignment id and determine if the name is a valid worksheet name
            string alignmentName = SampleLines_Support.GetSampleLineAlignmentName(slStartId);
            // The alignment name becomes the sheet name, so an invalid name stops the report
            // before any transaction or Excel work.
            if (!XlUtilities.WorksheetNameIsValid(alignmentName))
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("The alignment name is used to name the Excel Worksheet. However, the alignment name is not a valid Worksheet name.");
                return;
            }

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Surface
                TinSurface ts = tr.GetObject(surfId, OpenMode.ForRead) as TinSurface;
                records.Add(new List<string>() { "SURFACE: " + ts.Name });

                // Alignment
                ObjectId alignmentId = Alignments_Support.GetAlignmentIdByName(alignmentName);
                Alignment alignment = tr.GetObject(alignmentId, OpenMode.ForRead) as Alignment;

                records.Add(new List<string>() { "ALIGNMENT: " + alignmentName });

                // Sample Lines
                SampleLineGroup slGroup = tr.GetObject(slgId, OpenMode.ForRead) as SampleLineGroup;
                ObjectIdCollection sampleLineIds = slGroup.GetSampleLineIds();
                // Lines are visited by their position in the group, from startIndex to endIndex
                // inclusive; the station check below guards their order along the alignment.
                int startIndex = sampleLineIds.IndexOf(slStartId);
                int endIndex = sampleLineIds.IndexOf(slEndId);

                SampleLine startSl = tr.GetObject(slStartId, OpenMode.ForRead) as SampleLine;
                SampleLine endSl = tr.GetObject(slEndId, OpenMode.ForRead) as SampleLine;

                // Returning here disposes the transaction without a commit, which aborts it.
                // Nothing was opened for write, so nothing is lost.
                if (startSl.Station > endSl.Station)
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("\nSample Lines selected out of order.");
                    return;
                }
                // Stations are formatted against the alignment found from the start sample line,
                // with station equations and two decimals.
                string startStation = Alignments_Support.GetStationWithEqAndPrecision(alignmentId, startSl.Station, 2, false);
                string endStation = Alignments_Support.GetStationWithEqAndPrecision(alignmentId, endSl.Station, 2, false);

                records.Add(new List<string>() { "START STATION: " + startStation });
                records.Add(new List<string>() { "END STATION: " + endStation });
                records.Add(new List<string>() { "" });

                records.Add(new List<string>() { "STATION", "OFFSET", "PLAN ELEV", "FIELD ELEV", "C/F", "POINT TYPE", "SLOPE(FT/FT)" });

                ProgressMeter pMeter = new ProgressMeter();
                pMeter.Start("Processing Sections...");
                // The limit equals the number of sample lines visited, and each line calls
                // MeterProgress once.
                pMeter.SetLimit(endIndex - startIndex + 1);
                for (int i = startIndex; i <= endIndex; i++)
                {
                    SampleLine sl = tr.GetObject(sampleLineIds[i], OpenMode.ForRead) as SampleLine;
                    string sampleStat = Alignments_Support.GetStationWithEqAndPrecision(alignmentId, sl.Station, 2, false);

                    try
                    {
                        // GetSectionId is given the surface id, so each line's section for that
                        // surface is read. LeftOffset and RightOffset bound which points are
                        // listed.
                        Autodesk.Civil.DatabaseServices.Section sect = tr.GetObject(sl.GetSectionId(surfId), OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Section;
                        double secLeftOffset = sect.LeftOffset;
                        double secRightOffset = sect.RightOffset;
                        SectionPointCollection spc = sect.SectionPoints;

                        // Weeding always keeps the first and last points and tests each interior
                        // point by comparing the slopes of its two segments. For example, (0,100),
                        // (10,99), (20,98) give -0.1 and -0.1, so with tol 0 the middle point is
                        // dropped. With weed false, every point is copied.
                        List<Autodesk.Civil.DatabaseServices.SectionPoint> weededSpc = new List<Autodesk.Civil.DatabaseServices.SectionPoint>();
                        weededSpc.Add(spc[0]);
                        for (int i1 = 1; i1 < spc.Count - 1; i1++)
                        {
                            if (!weed)
                            {
                                weededSpc.Add(spc[i1]);
                            }
                            else
                            {
                                // Calculate whether point is colinear.  if it is, remove it.
                                double lastX = spc[i1 - 1].Location.X;
                                double lastY = spc[i1 - 1].Location.Y;
                                double thisX = spc[i1].Location.X;
                                double thisY = spc[i1].Location.Y;
                                double nextX = spc[i1 + 1].Location.X;
                                double nextY = spc[i1 + 1].Location.Y;

                                double slope1 = (lastY - thisY) / (lastX - thisX);
                                double slope2 = (thisY - nextY) / (thisX - nextX);
                                if (Math.Abs(slope1 - slope2) > tol)
                                {
                                    weededSpc.Add(spc[i1]);
                                }
                            }
                        }
                        weededSpc.Add(spc[spc.Count - 1]);


                        // Points left of LeftOffset are skipped. The first in-range point gets the
                        // station, then a row with the slope to the next point in column G: (-20,
                        // 100) to (-10, 98) gives (100 - 98) / (-20 + 10) = -0.2. Later points add
                        // the same pair without the station. The run closes with an
                        // offset/elevation row and a blank row, at the last point or at the point
                        // whose successor lies beyond RightOffset.
                        int j = 0;
                        for (int i1 = 0; i1 <= weededSpc.Count; i1++)
                        {
                            double thisW = weededSpc[i1].Location.X;
                            double thisE = weededSpc[i1].Location.Y;
                            if (thisW >= secLeftOffset && thisW <= secRightOffset)
                            {
                                if (j == 0)
                                {
                                    double nextW = weededSpc[i1 + 1].Location.X;
                                    double nextE = weededSpc[i1 + 1].Location.Y;
                                    double slope = (thisE - nextE) / (thisW - nextW);
                                    records.Add(new List<string>() { sampleStat, Convert.ToString(Math.Round(thisW, 2)), Convert.ToString(Math.Round(thisE, 2)) });
                                    records.Add(new List<string>() { "", "", "", "", "", "", Convert.ToString(Math.Round(slope, 4)) });
                                    j++;
                                }
                                // Fill remaining rows with continuing offset and elev
                                else if (i1 == weededSpc.Count - 1)
                                {
                                    records.Add(new List<string>() { "", Convert.ToString(Math.Round(thisW, 2)), Convert.ToString(Math.Round(thisE, 2)) });
                                    records.Add(new List<string>() { "" });
                                    j++;
                                    break;
                                }
                                else
                                {
                                    if (weededSpc[i1 + 1].Location.X > secRightOffset)
                                    {
                                        records.Add(new List<string>() { "", Convert.ToString(Math.Round(thisW, 2)), Convert.ToString(Math.Round(thisE, 2)) });
                                        records.Add(new List<string>() { "" });
                                        j++;
                                        break;
                                    }
                                    double nextW = weededSpc[i1 + 1].Location.X;
                                    double nextE = weededSpc[i1 + 1].Location.Y;
                                    double slope = (thisE - nextE) / (thisW - nextW);
                                    records.Add(new List<string>() { "", Convert.ToString(Math.Round(thisW, 2)), Convert.ToString(Math.Round(thisE, 2)) });
                                    records.Add(new List<string>() { "", "", "", "", "", "", Convert.ToString(Math.Round(slope, 4)) });
                                    j++;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception while reading or listing a section adds a row with the
                        // station and 0, then a blank row. Rows already added for that section
                        // stay.
                        records.Add(new List<string>() { sampleStat, "0" });
                        records.Add(new List<string>() { "" });
                    }

                    // records.Count is now the sheet row of this block's closing row, since the
                    // data is written from A1, so its bottom border separates one sample line from
                    // the next.
                    tableRows.Add(records.Count);
                    pMeter.MeterProgress();
                    // DoEvents lets the progress meter and the window repaint during long runs.
                    System.Windows.Forms.Application.DoEvents();
                }
                pMeter.Stop();
                tr.Commit();
            }

            // Excel
            Application xlApp = new Application();
            xlApp.DisplayAlerts = false;
            xlApp.Visible = false;

            //Open a new Workbook and get the first worksheet
            Workbook workbook = xlApp.Workbooks.Add();
            Worksheet ws = workbook.Worksheets[1];

            // Excel sheet names are limited to 31 characters, so longer alignment names are cut to
            // their first 31.
            string excelTabName = alignmentName;
            if (alignmentName.Length > 31)
            {
                excelTabName = alignmentName.Substring(0, 31);
            }
            ws.Name = excelTabName;

            XlUtilities.ExcelSetGlobalCellSettings(ws, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8.0);

            XlUtilities.ExcelAddData(ws, records, 1, 1, true, "Building Excel Workbook...");
            // Column A is left-aligned on every row; A1 and header row A11:G11 then get their own
            // settings, with the header centred.
            XlUtilities.ExcelCellFontSettings(ws, "A1", "A" + records.Count.ToString(), XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8.0, false, false, false);
            XlUtilities.ExcelCellFontSettings(ws, "A1", "A1", XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8.0, true, false, false);
            XlUtilities.ExcelCellFontSettings(ws, "A11", "G11", XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8.0, true, false, false);

            // Thin bottom borders go under the header and under each sample line's closing row.
            foreach (int row in tableRows)
            {
                XlUtilities.ExcelApplyBorderToRange(ws, "A" + row.ToString(), "G" + row.ToString(), new[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlThin);
            }

            XlUtilities.ExcelFitColumns(ws, "A11", "G" + records.Count.ToString());
            // Offsets and elevations from row 12 down, in columns B to E, get two decimals.
            XlUtilities.ExcelFormatNumbers(ws, "B12", "E" + records.Count.ToString(), "0.00");
            XlUtilities.ExcelFormatNumbers(ws, "G12", "E" + records.Count.ToString(), "0.0000");

            try
            {
                // A failed SaveAs is swallowed; Excel is still shown with the unsaved workbook.
                workbook.SaveAs(filePath);
            }
            catch
            {
                ;
            }

            // Clean up
            if (Marshal.IsComObject(ws)) Marshal.ReleaseComObject(ws);
            // The worksheet and workbook references are released before the application's. Excel
            // is made visible first, so the user keeps the open workbook.
            if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);
            xlApp.Visible = true;
            xlApp.DisplayAlerts = true;
            if (Marshal.IsComObject(xlApp)) Marshal.ReleaseComObject(xlApp);
        }
    }
}
