/*
 * Builds two Excel quantity reports, a culvert summary and a storm sewer pipe list, from the Civil
 * 3D pipe networks whose names the user picked. Each method opens one transaction and gathers the
 * pipe ids of those networks. The pay item ids found on them become sorted report columns,
 * labelled with the description and unit read from a comma-separated pay item file. Each pipe
 * carrying pay items gets one row, and the rows are naturally sorted before a SUM totals row and
 * footnotes are appended. The grid is then written to a new hidden Excel worksheet through
 * XlUtilities, formatted, saved to filePath and shown. Both reports share one row layout: title,
 * pay item numbers, descriptions, units or labels, then data from worksheet row 5.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Microsoft.Office.Interop.Excel;

namespace DalnoLio.Civil3D
{
    internal partial class Reports_Support
    {

        /// <summary>
        /// Writes the culvert summary. The first two columns are STATION and LOCATION, then one
        /// column per pay item found on the pipes or their start and end structures, then five
        /// fixed columns: joint ties, aluminum thickness, steel thickness, inlet and outlet
        /// elevation. A pipe gets a row only if it or one of its end structures has at least one
        /// pay item. Save failures are swallowed, so Excel still opens with the unsaved workbook.
        /// </summary>
        internal static void ReportCulverts(ListBox.SelectedObjectCollection networkNames, string filePath, string payItemFile)
        {

            // AutoCAD/Civil3d/ST object declarations
            Document acadDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = acadDoc.Editor;
            Database db = acadDoc.Database;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;

            /// Pipe data        
            // Populate a list of network object id's based on user selection 
            ObjectIdCollection networkIds = new ObjectIdCollection();
            foreach (string networkName in networkNames)
            {
                // Network ids are collected in selection order; every later pipe lookup walks this
                // collection.
                networkIds.Add(Networks_Support.GetNetworkIdByName(networkName));
            }

            // Create a 2d list to hold the report descriptions and units (row 0)
            List<List<string>> reportData = new List<List<string>>();

            // Create a 1d list to hold culvert station and alignment to sort (has to be an array to use natural sort
            List<string> stationLocations = new List<string>();

            // Create a 2d list to hold report data; used for sorting
            List<List<string>> reportDataTemp = new List<List<string>>();

            // Create a 1d list to hold pay item ID's that will become the column headers
            // Initialize with blanks where values will be added in the report (row 0)
            List<string> payItemNumbers = new List<string> { "", "" };
            // Everything from pipe reads to the Excel output runs inside this using block, so the
            // transaction is disposed only after the workbook is shown.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Get list of Pipes
                ObjectIdCollection pipeIds = new ObjectIdCollection();
                foreach (ObjectId networkId in networkIds)
                {
                    // Networks and pipes are opened read-only; nothing in the drawing is changed,
                    // and the Commit below only closes the transaction.
                    Network storm = tr.GetObject(networkId, OpenMode.ForRead) as Network;
                    ObjectIdCollection ids = storm.GetPipeIds();
                    foreach (ObjectId id in ids)
                    {
                        pipeIds.Add(id);
                    }
                }

                // Build common item ID list that will become the column headers
                foreach (ObjectId pipeId in pipeIds)
                {
                    StringCollection ids = QTOUtility.GetPayItemIds(pipeId);
                    foreach (string id in ids)
                    {
                        if (!payItemNumbers.Contains(id))
                        {
                            payItemNumbers.Add(id);
                        }
                    }
                    // Structure pay items also become columns, because culvert rows count end
                    // treatments and similar items attached to the structures at either pipe end.
                    Pipe pipe = tr.GetObject(pipeId, OpenMode.ForRead) as Pipe;
                    // A pipe with no structure at one end can make this lookup throw; the empty
                    // catch skips that end and keeps the pipe.
                    try
                    {
                        StringCollection sids = QTOUtility.GetPayItemIds(pipe.StartStructureId);
                        foreach (string id in sids)
                        {
                            if (!payItemNumbers.Contains(id))
                            {
                                payItemNumbers.Add(id);
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        StringCollection sids = QTOUtility.GetPayItemIds(pipe.EndStructureId);
                        foreach (string id in sids)
                        {
                            if (!payItemNumbers.Contains(id))
                            {
                                payItemNumbers.Add(id);
                            }
                        }
                    }
                    catch { }
                }
                // Sorting moves the two leading "" placeholders to indexes 0 and 1, since an empty
                // string sorts before any non-empty id. That keeps the pay item columns starting
                // at index 2, in line with STATION and LOCATION in columnLabels.
                payItemNumbers.Sort();

                // Add Descriptions and Unit to the report header
                reportData.Add(new List<string> { "CULVERT PIPE SUMMARY" });
                // The list is added by reference, so reportData row 1 is the same list whose
                // indexes are used below to place values.
                reportData.Add(payItemNumbers);

                // Build pay item descriptions and units list
                // Create a 1d list to hold report header information
                List<string> descriptionAndUnits = new List<string> { "", "" };

                // Create a 1d list to hold the report column labels
                List<string> columnLabels = new List<string> { "STATION", "LOCATION" };

                // Build item descriptions and units
                foreach (string number in payItemNumbers)
                {
                    // The pay item file is re-enumerated for each number. Each line is read as id,
                    // description, unit, and the unit becomes the column label that later decides
                    // between LF and EACH handling.
                    IEnumerable<string> itemList = System.IO.File.ReadLines(payItemFile);
                    bool found = false;
                    // The empty placeholders are skipped because descriptionAndUnits and
                    // columnLabels already start with their own two blanks. That keeps all three
                    // lists index-aligned: entry i in each describes the same column.
                    if (number.Length > 0)
                    {
                        foreach (string item in itemList)
                        {
                            string[] itemValues = item.Split(',');
                            if (itemValues[0] == number)
                            {
                                descriptionAndUnits.Add(itemValues[1].ToUpper());
                                columnLabels.Add(itemValues[2].ToUpper());
                                found = true;
                                break;
                            }
                        }
                        // An id missing from the file still gets a column so the alignment holds,
                        // but its label is "" and matches neither LF nor EACH, so its cells stay
                        // empty.
                        if (!found)
                        {
                            descriptionAndUnits.Add("NOT IN PAY ITEM FILE");
                            columnLabels.Add("");
                        }
                    }
                }
                descriptionAndUnits.AddRange(new string[] { "JOINT TIES*", "ALUMINUM THICKNESS", "STEEL THICKNESS", "INLET**", "OUTLET**" });
                reportData.Add(descriptionAndUnits);
                // These five labels pair with the five fixed descriptions above. values is sized
                // from columnLabels, so the last two slots are inlet and outlet elevation.
                columnLabels.AddRange(new string[] { "EACH", "(INCHES)", "(INCHES)", "ELEVATION", "ELEVATION" });
                reportData.Add(columnLabels);

                // Add culvert pipe information to reportData
                foreach (ObjectId pipeId in pipeIds)
                {
                    // Start and end structure ids are appended to the pipe's own ids without
                    // de-duplication. If the same item sits on both end structures it is counted
                    // twice in an EACH column.
                    StringCollection ids = QTOUtility.GetPayItemIds(pipeId);
                    Pipe pipe = tr.GetObject(pipeId, OpenMode.ForRead) as Pipe;
                    try
                    {
                        StringCollection sids = QTOUtility.GetPayItemIds(pipe.StartStructureId);
                        foreach (string id in sids)
                        {
                            ids.Add(id);
                        }
                    }
                    catch { }
                    try
                    {
                        StringCollection sids = QTOUtility.GetPayItemIds(pipe.EndStructureId);
                        foreach (string id in sids)
                        {
                            ids.Add(id);
                        }
                    }
                    catch { }

                    // Add counts where there are intersecting pay items
                    if (ids.Count > 0)
                    {
                        string[] values = new string[columnLabels.Count];
                        // Invert is the end point's Z minus half the inner height. For example, Z
                        // 100.50 with inner height 1.50 gives 99.75, rounded to two decimals.
                        double sh = Math.Round(pipe.StartPoint.Z - (pipe.InnerHeight / 2), 2);
                        double eh = Math.Round(pipe.EndPoint.Z - (pipe.InnerHeight / 2), 2);
                        // Math.Round with no digits returns a whole number using
                        // round-half-to-even, so 44.5 becomes 44 and 45.5 becomes 46.
                        double ol = Math.Round(pipe.Length3DCenterToCenter);

                        // Calulate station and location
                        try
                        {
                            String alignmentName = pipe.RefAlignmentName;
                            ObjectId alignmentId = Alignments_Support.GetAlignmentIdByName(alignmentName);
                            Alignment alignment = tr.GetObject(alignmentId, OpenMode.ForRead) as Alignment;
                            // The station is taken at the pipe midpoint. Start 1200 and end 1260
                            // give 1230, formatted to two decimals by the alignment helper.
                            string station = Alignments_Support.GetStationWithEqAndPrecision(alignmentId, (pipe.StartStation + pipe.EndStation) / 2, 2, false);
                            double soff = pipe.StartOffset;
                            double eoff = pipe.EndOffset;
                            string loc;
                            // LT is used only when both end offsets are negative and RT only when
                            // both are positive. A pipe crossing the alignment or with a zero
                            // offset gets no side suffix.
                            if (soff < 0 && eoff < 0) { loc = "' LT"; }
                            else if (soff > 0 && eoff > 0) { loc = "' RT"; }
                            else { loc = ""; }
                            values[0] = station + loc;
                            values[1] = alignmentName.ToUpper();
                        }
                        catch
                        {
                        }

                        // Populate invert based on elevations
                        if (sh > eh)
                        {
                            values[values.Length - 2] = sh.ToString();
                            values[values.Length - 1] = eh.ToString();
                        }
                        else
                        {
                            values[values.Length - 1] = sh.ToString();
                            values[values.Length - 2] = eh.ToString();
                        }

                        // Populate intersecting values
                        foreach (string id in ids)
                        {
                            // The column index comes from payItemNumbers and is used against
                            // columnLabels, which is valid only because the two lists share
                            // indexes. An LF item receives the rounded 3D length; repeated ids
                            // simply rewrite the same value.
                            if (columnLabels[payItemNumbers.IndexOf(id)] == "LF")
                            {
                                values[payItemNumbers.IndexOf(id)] = ol.ToString();
                            }
                            // EACH cells accumulate as text: the first hit sets "1" and each
                            // further hit parses and adds 1. For example, one pipe item plus the
                            // same item on both end structures gives "3".
                            if (columnLabels[payItemNumbers.IndexOf(id)] == "EACH")
                            {
                                var value = values[payItemNumbers.IndexOf(id)];
                                if (value == null)
                                    values[payItemNumbers.IndexOf(id)] = "1";
                                else
                                    values[payItemNumbers.IndexOf(id)] = Convert.ToString(Convert.ToDouble(value) + 1);
                            }
                        }
                        // The station key and the row are appended together, so
                        // stationLocations[i] always describes reportDataTemp[i].
                        stationLocations.Add(values[0]);
                        reportDataTemp.Add(values.ToList());
                    }
                }

                //End transaction
                tr.Commit();

                //Populate reportDataTemp with station before sorting and then sort based on updated list
                var a = stationLocations.ToArray();
                // Array.Sort with a keys array and an items array reorders order in step with the
                // keys, so order ends up listing original row indexes in natural station order.
                // For example, keys "10+00" and "2+00" give order [1, 0].
                int[] order = Enumerable.Range(0, a.Length).ToArray();
                Array.Sort(a, order, new NaturalComparer());
                List<List<string>> reportDataTemp2 = new List<List<string>>();
                foreach (int index in order)
                {
                    reportDataTemp2.Add(reportDataTemp[index]);
                }
                reportData.AddRange(reportDataTemp2);

                // Build totals row
                var t = new List<string> { "", "TOTALS" };
                // Data starts at worksheet row 5, after the four header rows. reportData.Count
                // here equals 4 plus the number of data rows, so with three pipes each formula
                // reads =SUM(C5:C7). One formula is added per pay item, starting at the column
                // just after LOCATION.
                for (int j = 0; j < payItemNumbers.Count - 2; j++)
                {
                    var val = XlUtilities.NumberToLetter(j + 2);
                    t.Add("=SUM(" + val + "5:" + val + reportData.Count + ")");
                }
                reportData.Add(t);
                reportData.Add(new List<string> { "" });
                reportData.Add(new List<string> { "*NON-BID ITEM: FOR INFORMATION ONLY" });
                // After these rows, reportData.Count - 3 is the totals row, Count - 4 the last
                // data row, and Count - 1 and Count the two footnotes. The formatting calls below
                // depend on that offset.
                reportData.Add(new List<string> { "**PIPE INVERT AT END OF PIPE FOR INFORMATION ONLY. FIELD VERIFY" });


                // Open new instance of MS Excel
                Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application
                {
                    DisplayAlerts = false,
                    Visible = false
                };
                // Row 2 (descriptions) has one entry per output column. Count - 1 gives the last
                // column letter, used to span the title merge, header borders and number formats.
                string ltr = XlUtilities.NumberToLetter(reportData[2].Count - 1);
                var xlWorkBook = xlApp.Workbooks.Add(Type.Missing);
                Microsoft.Office.Interop.Excel.Worksheet xlWorkSheet = xlWorkBook.Worksheets[1];
                xlWorkSheet.Name = "Culverts";


                XlUtilities.ExcelSetGlobalCellSettings(xlWorkSheet, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8);
                XlUtilities.ExcelAddData(xlWorkSheet, reportData, 1, 1, true, "Building Excel Workbook...");
                XlUtilities.ExcelMergeRange(xlWorkSheet, "A1", ltr + "1", XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, false);
                XlUtilities.ExcelCellFontSettings(xlWorkSheet, "A1", "A1", XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, true);
                XlUtilities.ExcelFitColumns(xlWorkSheet, "A4", "D" + Convert.ToString(reportData.Count - 3));
                // The description row from the first pay item column to the end gets a fixed
                // height and wrapped text so long pay item descriptions fit in narrow columns.
                Microsoft.Office.Interop.Excel.Range myXlRange = xlWorkSheet.Range["C3", ltr + "3"];
                myXlRange.RowHeight = 22.5;
                myXlRange.WrapText = true;
                XlUtilities.ExcelFitColumns(xlWorkSheet, "C3", ltr + "4");
                if (System.Runtime.InteropServices.Marshal.IsComObject(myXlRange)) System.Runtime.InteropServices.Marshal.ReleaseComObject(myXlRange);
                // The pay item numbers in row 2 are formatted to four decimals.
                XlUtilities.ExcelFormatNumbers(xlWorkSheet, "C2", ltr + "2", "0.0000");
                var ltr1 = XlUtilities.NumberToLetter(reportData[2].Count - 2);
                // The two-decimal format covers the inlet and outlet columns from the first data
                // row through the totals row.
                XlUtilities.ExcelFormatNumbers(xlWorkSheet, ltr1 + "5", (ltr + Convert.ToString(reportData.Count - 3)), "0.00");
                XlUtilities.ExcelUnderlineEveryNRows(xlWorkSheet, "A", 9, ltr, reportData.Count - 3, 5, true, XlLineStyle.xlContinuous, XlBorderWeight.xlThin);
                var fontRange1 = "A" + Convert.ToString(reportData.Count - 1);
                string fontRange2 = "A" + Convert.ToString(reportData.Count);
                // Only the two footnote rows are left-aligned, so their long text reads from
                // column A.
                XlUtilities.ExcelCellFontSettings(xlWorkSheet, fontRange1, fontRange2, XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8);
                XlUtilities.ExcelApplyBorderToRange(xlWorkSheet, "A1", ltr + "1", new XlBordersIndex[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlMedium);
                XlUtilities.ExcelApplyBorderToRange(xlWorkSheet, "A4", ltr + "4", new XlBordersIndex[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlMedium);
                // The medium border sits under the last data row, separating the pipes from the
                // totals row.
                XlUtilities.ExcelApplyBorderToRange(xlWorkSheet, "A" + Convert.ToString(reportData.Count - 4), ltr + Convert.ToString(reportData.Count - 4), new XlBordersIndex[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlMedium);
                if (System.Runtime.InteropServices.Marshal.IsComObject(xlWorkSheet)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWorkSheet);

                // Save workbook
                try
                {
                    // Save errors, such as a locked or invalid path, are ignored; Excel is still
                    // made visible with the report, so the user can save it manually.
                    xlWorkBook.SaveAs(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                catch
                {
                }

                // Show Excel Document
                xlApp.Visible = true;
                xlApp.DisplayAlerts = true;
                // Only the interop reference is released; Excel itself stays open for the user,
                // and the workbook reference is not released here.
                if (System.Runtime.InteropServices.Marshal.IsComObject(xlApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlApp);
            }
        }

        /// <summary>
        /// Writes the storm sewer pipe report with FROM, "-", TO and LOCATION columns, one column
        /// per pay item found on pipes only, then joint ties, inlet and discharge elevations and
        /// slope. Rows are keyed by the name of the structure at the higher-invert end and
        /// naturally sorted. Unlike the culvert report, the transaction closes before the rows are
        /// sorted and Excel is built.
        /// </summary>
        internal static void ReportStormSewerPipes(ListBox.SelectedObjectCollection networkNames, string filePath, string payItemFile)
        {
            // AutoCAD/Civil3d/ST object declarations
            Document acadDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = acadDoc.Editor;
            Database db = acadDoc.Database;
            CivilDocument civilDoc = CivilApplication.ActiveDocument;

            /// Pipe data        
            // Populate a list of network object id's based on user selection 
            ObjectIdCollection networkIds = new ObjectIdCollection();
            foreach (string networkName in networkNames)
            {
                networkIds.Add(Networks_Support.GetNetworkIdByName(networkName));
            }

            // Create a 2d list to hold the report descriptions and units (row 0)
            List<List<string>> reportData = new List<List<string>>();

            // Create a 1d list to hold intersecting pipe from and to names to sort (has to be an array to use natural sort
            List<string> fromTo = new List<string>();

            // Create a 2d list to hold report data; used for sorting
            List<List<string>> reportDataTemp = new List<List<string>>();

            // Create a 1d list to hold pay item ID's that will become the column headers including blanks where other information already exists (row 0)
            List<string> payItemNumbers = new List<string> { "", "", "", "" };
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Get list of Pipes
                ObjectIdCollection pipeIds = new ObjectIdCollection();
                foreach (ObjectId networkId in networkIds)
                {
                    Network storm = tr.GetObject(networkId, OpenMode.ForRead) as Network;
                    ObjectIdCollection ids = storm.GetPipeIds();
                    foreach (ObjectId id in ids)
                    {
                        pipeIds.Add(id);
                    }
                }

                // Build common item ID list that will become the column headers
                foreach (ObjectId pipeId in pipeIds)
                {
                    // Only pipe pay items build the columns here; structure pay items are not read
                    // in this report.
                    StringCollection ids = QTOUtility.GetPayItemIds(pipeId);
                    foreach (string id in ids)
                    {
                        if (!payItemNumbers.Contains(id))
                        {
                            payItemNumbers.Add(id);
                        }
                    }
                }
                payItemNumbers.Sort();

                // Add Descriptions and Unit to the report header
                reportData.Add(new List<string> { "STORM SEWER PIPES" });
                reportData.Add(payItemNumbers);

                // Build pay item descriptions and units list
                // Create a 1d list to hold report header information
                List<string> descriptionAndUnits = new List<string> { "", "", "", "" };

                // Create a 1d list to hold the report column labels
                List<string> columnLabels = new List<string> { "FROM", "-", "TO", "LOCATION" };

                // Build item descriptions and units
                foreach (string number in payItemNumbers)
                {
                    IEnumerable<string> itemList = System.IO.File.ReadLines(payItemFile);
                    bool found = false;
                    // Empty placeholders add nothing, since both header lists already start with
                    // four blanks, so descriptions, labels and pay item numbers stay
                    // index-aligned.
                    if (number.Length > 0)
                    {
                        foreach (string item in itemList)
                        {
                            string[] itemValues = item.Split(',');
                            if (itemValues[0] == number)
                            {
                                descriptionAndUnits.Add(itemValues[1].ToUpper());
                                columnLabels.Add(itemValues[2].ToUpper());
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            descriptionAndUnits.Add("NOT IN PAY ITEM FILE");
                            columnLabels.Add("");
                        }
                    }
                }
                descriptionAndUnits.AddRange(new string[] { "JOINT TIES*", "INLET", "DISCHARGE", "SLOPE" });
                reportData.Add(descriptionAndUnits);

                // The four fixed labels pair with the four fixed descriptions, so the last three
                // slots of values are inlet, discharge and slope.
                columnLabels.AddRange(new string[] { "EACH", "ELEVATION", "ELEVATION", "FT/FT" });
                reportData.Add(columnLabels);

                // Add pipe information to reportData
                foreach (ObjectId pipeId in pipeIds)
                {
                    StringCollection ids = QTOUtility.GetPayItemIds(pipeId);
                    // The message pump is run once per pipe so the AutoCAD window stays responsive
                    // while large networks are processed.
                    System.Windows.Forms.Application.DoEvents();

                    // Add counts where there are intersecting pay items
                    if (ids.Count > 0)
                    {
                        string[] values = new string[columnLabels.Count];
                        Pipe pipe = tr.GetObject(pipeId, OpenMode.ForRead) as Pipe;
                        double sh = Math.Round(pipe.StartPoint.Z - (pipe.InnerHeight / 2), 2);
                        double eh = Math.Round(pipe.EndPoint.Z - (pipe.InnerHeight / 2), 2);
                        double ol = Math.Round(pipe.Length3DCenterToCenter);
                        double ps = Math.Round(pipe.Slope, 4);
                        string str1 = "";
                        string str2 = "";
                        // A missing or unreadable start structure leaves its name as "", and the
                        // same holds for the end structure below. The row is still written with a
                        // blank FROM or TO.
                        try
                        {
                            Structure startStructure = tr.GetObject(pipe.StartStructureId, OpenMode.ForRead) as Structure;
                            str1 = startStructure.Name;
                        }
                        catch
                        {
                        }
                        try
                        {
                            Structure endStructure = tr.GetObject(pipe.EndStructureId, OpenMode.ForRead) as Structure;
                            str2 = endStructure.Name;
                        }
                        catch
                        {
                        }
                        // The sort key is the name of the structure at the higher-invert end. The
                        // higher invert goes to INLET (third-from-last column) and the lower to
                        // DISCHARGE (second-from-last). Equal rounded inverts take the else
                        // branch, keying the row by the end structure.
                        if (sh > eh)
                        {
                            fromTo.Add(str1);
                            values[values.Length - 3] = sh.ToString();
                            values[values.Length - 2] = eh.ToString();
                        }
                        else
                        {
                            fromTo.Add(str2);
                            values[values.Length - 2] = sh.ToString();
                            values[values.Length - 3] = eh.ToString();
                        }

                        // Create location
                        string loc = "";
                        try
                        {
                            // A pipe with no reference alignment name leaves LOCATION blank
                            // instead of dropping the row.
                            loc = pipe.RefAlignmentName.ToUpper();
                        }
                        catch { }

                        values[0] = str1;
                        values[1] = "-";
                        values[2] = str2;
                        values[3] = loc;

                        // The rounded 3D length goes only into the column of the pipe's first pay
                        // item id, located through payItemNumbers.
                        values[payItemNumbers.IndexOf(ids[0])] = ol.ToString();
                        // Slope is rounded to four decimals, so 0.012345 becomes 0.0123.
                        values[values.Length - 1] = ps.ToString();
                        reportDataTemp.Add(values.ToList());
                    }
                }

                //End transaction
                tr.Commit();
            }

            //Populate reportDataTemp with station before sorting and then sort based on updated list
            var a = fromTo.ToArray();
            int[] order = Enumerable.Range(0, a.Length).ToArray();
            // Same parallel sort as the culvert report, with structure names as keys. fromTo gets
            // exactly one entry per kept row, so each sorted index maps back into reportDataTemp.
            Array.Sort(a, order, new NaturalComparer());
            List<List<string>> reportDataTemp2 = new List<List<string>>();
            foreach (int index in order)
            {
                reportDataTemp2.Add(reportDataTemp[index]);
            }
            reportData.AddRange(reportDataTemp2);

            // Build totals row
            var t = new List<string> { "", "", "", "TOTALS" };
            // The first formula column sits just after LOCATION, and rows again run from 5 to the
            // last data row. For two pipes reportData.Count is 6, giving =SUM(E5:E6).
            for (int j = 0; j < payItemNumbers.Count - 3; j++)
            {
                var val = XlUtilities.NumberToLetter(j + 4);
                t.Add("=SUM(" + val + "5:" + val + reportData.Count + ")");
            }
            reportData.Add(t);
            reportData.Add(new List<string> { "" });
            // The footnote sits in column B. With a single footnote, reportData.Count - 3 is the
            // last data row and reportData.Count is the footnote row, which the ranges below rely
            // on.
            reportData.Add(new List<string> { "", "*NON-BID ITEM: FOR INFORMATION ONLY" });

            // Open new instance of MS Excel
            var xlApp = new Microsoft.Office.Interop.Excel.Application
            {
                DisplayAlerts = false,
                Visible = false
            };
            string ltr = XlUtilities.NumberToLetter(reportData[2].Count - 1);
            var xlWorkBook = xlApp.Workbooks.Add(Type.Missing);
            Microsoft.Office.Interop.Excel.Worksheet xlWorkSheet = xlWorkBook.Worksheets[1];
            xlWorkSheet.Name = "Pipe";

            // Operations 
            XlUtilities.ExcelSetGlobalCellSettings(xlWorkSheet, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8);
            XlUtilities.ExcelAddData(xlWorkSheet, reportData, 1, 1, true, "Building Excel Workbook...");
            XlUtilities.ExcelMergeRange(xlWorkSheet, "A1", ltr + "1", XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, false);
            XlUtilities.ExcelCellFontSettings(xlWorkSheet, "A1", "A1", XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, true);
            XlUtilities.ExcelFitColumns(xlWorkSheet, "A4", "D" + Convert.ToString(reportData.Count - 3));
            // The pay item description cells in row 3, from the first pay item column to the end,
            // get a fixed height and wrapped text.
            Microsoft.Office.Interop.Excel.Range myXlRange = xlWorkSheet.Range["E3", ltr + "3"];
            myXlRange.RowHeight = 22.5;
            myXlRange.WrapText = true;
            XlUtilities.ExcelFitColumns(xlWorkSheet, "E3", ltr + "4");
            if (System.Runtime.InteropServices.Marshal.IsComObject(myXlRange)) System.Runtime.InteropServices.Marshal.ReleaseComObject(myXlRange);
            XlUtilities.ExcelFormatNumbers(xlWorkSheet, "E2", ltr + "2", "0.0000");
            var ltr1 = XlUtilities.NumberToLetter(reportData[2].Count - 3);
            var ltr2 = XlUtilities.NumberToLetter(reportData[2].Count - 2);
            // Counting from the end of the description row, Count - 3 and Count - 2 select the
            // INLET and DISCHARGE columns, formatted to two decimals over the data rows.
            XlUtilities.ExcelFormatNumbers(xlWorkSheet, ltr1 + "5", ltr2 + Convert.ToString(reportData.Count - 3), "0.00");
            var ltr3 = XlUtilities.NumberToLetter(reportData[2].Count - 1);
            // The slope column keeps four decimals, matching the rounding applied to pipe.Slope.
            XlUtilities.ExcelFormatNumbers(xlWorkSheet, ltr3 + "5", ltr3 + Convert.ToString(reportData.Count - 3), "0.0000");
            XlUtilities.ExcelUnderlineEveryNRows(xlWorkSheet, "A", 9, ltr3, reportData.Count - 3, 5, true, XlLineStyle.xlContinuous, XlBorderWeight.xlThin);
            var fontRange = "B" + Convert.ToString(reportData.Count);
            XlUtilities.ExcelCellFontSettings(xlWorkSheet, fontRange, fontRange, XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8);
            XlUtilities.ExcelApplyBorderToRange(xlWorkSheet, "A1", ltr + "1", new XlBordersIndex[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlMedium);
            XlUtilities.ExcelApplyBorderToRange(xlWorkSheet, "A4", ltr + "4", new XlBordersIndex[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlMedium);
            // The medium border is drawn under the last data row, above the totals row.
            XlUtilities.ExcelApplyBorderToRange(xlWorkSheet, "A" + Convert.ToString(reportData.Count - 3), ltr3 + Convert.ToString(reportData.Count - 3), new XlBordersIndex[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlMedium);
            if (System.Runtime.InteropServices.Marshal.IsComObject(xlWorkSheet)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWorkSheet);

            // Save workbook
            try
            {
                // As in the culvert report, save failures are ignored and the workbook is still
                // shown to the user.
                xlWorkBook.SaveAs(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch
            {
            }

            // Show Excel Document
            xlApp.Visible = true;
            xlApp.DisplayAlerts = true;
            if (System.Runtime.InteropServices.Marshal.IsComObject(xlApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlApp);
        }
    }

}
