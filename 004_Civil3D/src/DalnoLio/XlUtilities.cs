using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Autodesk.AutoCAD.Runtime;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System;
using System.Linq;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace DalnoLio
{
    internal class XlUtilities
    {
        private const string ALPHABET = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        // Applies best fit to range columns. Accepts spreadsheet object. Start cell designation as string. End cell designation as string.
        public static void ExcelFitColumns(Worksheet sht, string startcell, string endcell) 
        {
            Range rng = sht.Range[startcell, endcell];
            Range columns = rng.Columns;
            foreach (Range column in columns) 
            { 
                column.AutoFit();
            }          
            // Releasing the runtime wrappers now, rather than at garbage collection, stops them
            // keeping references to Excel alive.
            if (Marshal.IsComObject(columns)) Marshal.ReleaseComObject(columns); 
            if (Marshal.IsComObject(rng)) Marshal.ReleaseComObject(rng);
        }

        // Adds data to sheet. Accepts spreadsheet object. Data from parameters.
        public static void ExcelAddData (Worksheet sht, List<List<string>> dataByrows, int startRow = 1, int startColumn = 1, bool progressMeter = true, string progressMessage = "Building Excel Workbook...") 
        { 
            // The meter limit is the count of all cells over rows of any length, so it ends as the
            // last cell is written.
            int total = 0;
            foreach (List<string> row in dataByrows)
            {
                total += row.Count;
            }
            // The meter is created even when it is not shown; Stop is called only when Start was.
            ProgressMeter pm = new ProgressMeter();
            if (progressMeter)
            {
                pm.Start(progressMessage);
                pm.SetLimit(total);
            }
            int row_num = startRow;
            // The whole sheet's cells, indexed [row, column] from 1, so startRow and startColumn
            // are absolute 1-based positions.
            Range r = sht.Cells;
            foreach (List<string> row in dataByrows)
            {
                int column_num = startColumn;
                foreach (string column in row)
                {
                    // Every value is written as text, one COM call per cell.
                    r[row_num, column_num] = column;
                    column_num++;
                    if (progressMeter)
                    {
                        pm.MeterProgress();
                        // DoEvents lets the meter redraw during a long write, and lets other
                        // queued window messages run meanwhile.
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                row_num++;
            }
            if (Marshal.IsComObject(r)) Marshal.ReleaseComObject(r);
            if (progressMeter) { pm.Stop(); }
        }

        // Sets default settings for all cells. Accepts spreadsheet object. Horizontal alignment for all cells, values declared in Microsoft.Office.Interop.Excel.XlHAlign. Vertical alignment for all cells, values declared in Microsoft.Office.Interop.Excel.XlVAlign. Font name. Font size.
        public static void ExcelSetGlobalCellSettings (Worksheet sht, XlHAlign horizontalAlign = XlHAlign.xlHAlignCenter, XlVAlign verticalAlign = XlVAlign.xlVAlignBottom, string fontName = "Calibri Light", double fontSize = 8) 
        {
            // Rows of the sheet cover every cell, so these settings become the sheet-wide default.
            Range rows = sht.Rows;
            rows.HorizontalAlignment = horizontalAlign;
            rows.VerticalAlignment = verticalAlign;
            Font f = rows.Font;
            f.Name = fontName;
            f.Size = fontSize;
            if (Marshal.IsComObject(f)) Marshal.ReleaseComObject(f);
            if (Marshal.IsComObject(rows)) Marshal.ReleaseComObject(rows);
        }
        
        // Underlines a row every n rows. Accepts spreadsheet object. Start column designation as string. Start row designation as int. End column designation as string. End row designation as int. Number of rows between each underline as int. Boolean of whether or not to underline last row. LineStyle to be applied, values defined in Microsoft.Office.Interop.Excel.XlLineStyle. Border weight to be applied, values defined in Microsoft.Office.Interop.Excel.Excel.XlBorderWeight.
        public static void ExcelUnderlineEveryNRows (Worksheet sht, string startColumn, int startRow, string endColumn, int endRow, int numberOfRows, bool lastRow = true, XlLineStyle lineStyle = XlLineStyle.xlContinuous, XlBorderWeight weight = XlBorderWeight.xlThin) 
        {
            XlBordersIndex[] indices = 
            {
                XlBordersIndex.xlEdgeBottom
            };

            // numberOfRows must be positive. startRow 2, endRow 10, step 4 underlines rows 2, 6
            // and 10.
            for (int row = startRow; row <= endRow; row += numberOfRows)
            {                
                // The address is built by joining letters and number, as "A" + "6" → "A6".
                ExcelApplyBorderToRange (sht, startColumn+row.ToString(), endColumn+row.ToString(), indices, lineStyle, weight);
            }

            // When endRow falls on the step it is bordered again with the same style, which shows
            // no difference.
            if (lastRow)
            {
                ExcelApplyBorderToRange (sht, startColumn+endRow.ToString(), endColumn+endRow.ToString(), indices, lineStyle, weight);
            }
        }

        // Applies border to range. Accepts spreadsheet object. Start cell designation as string. End cell designation as string. Array of XlBordersIndex values to be applied to range, values declared in Microsoft.Office.Interop.Excel.XlBordersIndex. LineStyle to be applied, values defined in Microsoft.Office.Interop.Excel.XlLineStyle. Border weight to be applied, values defined in Microsoft.Office.Interop.Excel.Excel.XlBorderWeight.
        public static void ExcelApplyBorderToRange (Worksheet sht, string startCell, string endCell, XlBordersIndex[] borderIndices, XlLineStyle lineStyle = XlLineStyle.xlContinuous, XlBorderWeight weight = XlBorderWeight.xlThin) 
        {
            Range rng = sht.Range[startCell, endCell];
            Borders borders = rng.Borders;
            foreach (XlBordersIndex borderIndex in borderIndices)
            {
                // Only the edges named in borderIndices change; the others keep their style.
                Border border = borders[borderIndex];
                border.LineStyle = lineStyle;
                border.Weight = weight;
                if (Marshal.IsComObject(border)) Marshal.ReleaseComObject(border);
            }
            if (Marshal.IsComObject(borders)) Marshal.ReleaseComObject(borders); 
            if (Marshal.IsComObject(rng)) Marshal.ReleaseComObject(rng);
        }

        // Applies border to all cells in range. Accepts spreadsheet object. Start cell designation as string. End cell designation as string. LineStyle to be applied, values defined in Microsoft.Office.Interop.Excel.XlLineStyle. Border weight to be applied, values defined in Microsoft.Office.Interop.Excel.Excel.XlBorderWeight.
        public static void ExcelApplyBorderToCells (Worksheet sht, string startCell, string endCell, XlLineStyle lineStyle = XlLineStyle.xlContinuous, XlBorderWeight weight = XlBorderWeight.xlThin) 
        {
            Range rng = sht.Range[startCell, endCell];
            Range cells = rng.Cells;
            // Setting the whole collection draws every edge of every cell, inner lines included.
            Borders borders = cells.Borders;
            borders.LineStyle = lineStyle;
            borders.Weight = weight;
            if (Marshal.IsComObject(borders)) Marshal.ReleaseComObject(borders); 
            if (Marshal.IsComObject(cells)) Marshal.ReleaseComObject(cells); 
            if (Marshal.IsComObject(rng)) Marshal.ReleaseComObject(rng);
        }

        // Changes font settings of range. Accepts spreadsheet object. Start cell designation as string. End cell designation as string. HorizontalAlignment to be applied, values defined in Microsoft.Office.Interop.Excel.XlHAlign. VerticalAlignment to be applied, values defined in Microsoft.Office.Interop.Excel.XlVAlign. Font name as string. Font size as double. Bold K/F (True/False). Italic K/F. Underline K/F.
        public static void ExcelCellFontSettings(Worksheet sht, string startCell, string endCell, XlHAlign horizontalAlignment = XlHAlign.xlHAlignCenter, XlVAlign verticalAlignment = XlVAlign.xlVAlignBottom, string fontName = "Calibri Light", double fontSize = 8, bool bold = false, bool italic = false, bool underline = false) 
        {
            Range rng = sht.Range[startCell, endCell];
            rng.HorizontalAlignment = horizontalAlignment;
            rng.VerticalAlignment = verticalAlignment;
            Font font = rng.Font;
            font.Name = fontName;
            font.Size = fontSize;
            font.Bold = bold;
            font.Italic = italic;
            font.Underline = underline;
            if (Marshal.IsComObject(font)) Marshal.ReleaseComObject(font); 
            if (Marshal.IsComObject(rng)) Marshal.ReleaseComObject(rng);
            
        }

        // Merges range. Accepts spreadsheet object. Start cell designation as string. End cell designation as string. Horizontal alignment after merge, values declared in Microsoft.Office.Interop.Excel.XlHAlign. Vertical alignment after merge, values declared in Microsoft.Office.Interop.Excel.XlVAlign.
        public static void ExcelMergeRange (Worksheet sht, string startCell, string endCell, XlHAlign horizongalAlign = XlHAlign.xlHAlignCenter, XlVAlign verticalAlign = XlVAlign.xlVAlignBottom, bool separateRows = false) 
        {
            Range range = sht.Range[startCell, endCell];
            // With separateRows true each row merges into its own cell. Otherwise the range
            // becomes one cell, and Excel keeps only the top-left value.
            range.Merge(separateRows);
            range.HorizontalAlignment = horizongalAlign;
            range.VerticalAlignment = verticalAlign;
            if (Marshal.IsComObject(range)) Marshal.ReleaseComObject(range);
        }

        // Changes number formatting of range. Accepts spreadsheet object. Start cell designation as string. End cell designation as string. New format. 
        public static void ExcelFormatNumbers(Worksheet sht, string startCell, string endCell, string numberFormat = "0.0000") 
        {
            Range rng = sht.Range[startCell, endCell];
            rng.NumberFormat = numberFormat;
            if (Marshal.IsComObject(rng)) Marshal.ReleaseComObject(rng);
        }

        // Converts column numbers to letters (as cell headings in spreadsheets). Accepts column reference number. Returns letter column header.
        public static string NumberToLetter (int number)
        {
            string letter = "";
            
            // The number is zero-based and must be 0 to 701. For example 0 → "A", 25 → "Z", 27 →
            // 27/26−1 = 0 "A" plus 27%26 = 1 "B" → "AB".
            if (number >= ALPHABET.Length)
            {
                letter += ALPHABET[(number / ALPHABET.Length)-1];
            }
            
            letter += ALPHABET[number % ALPHABET.Length];

            return letter;
        }

        // Turns number of decimals into number format for excel cells
        public static string PrecToNumberFormat(int precision) 
        {
            string format = "0";

            // 3 gives "0.000"; 0 or a negative precision gives "0".
            if (precision > 0) 
            { 
                format += ".";
                for (int i = 1; i < precision+1; i++) 
                {
                    format += "0";
                }
            }

            return format;
        }

        public static bool WorksheetNameIsValid (string name) 
        {
            char[] illegal = {'/', '\\', '?', '*', ':', '[', ']'};
            // These are Excel's sheet-name rules: at most 31 characters, none of the listed
            // characters, and no apostrophe at either end. "History" is rejected in any casing.
            // name must not be null.
            if (name.Length > 31 || name.IndexOfAny(illegal) != -1 || name.Length == 0 || name.ToLower() == "history" || name.StartsWith("\'") || name.EndsWith("\'"))
            {
                return false;
            }
            return true;
        }
    }
}
