// Stand-in for Excel (Microsoft.Office.Interop.Excel): worksheets and the ranges over their cells.
// Cell values live in the workbook's ClosedXML sheet; the formatting set on a range (font, borders, alignment,
// number format, merge) is only held by that range object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    internal partial class WorksheetClass : Worksheet, WorksheetRange
    {
        private readonly WorkbookClass workbook;
        internal readonly IXLWorksheet Sheet;

        internal WorksheetClass(WorkbookClass workbook, IXLWorksheet sheet)
        {
            this.workbook = workbook;
            Sheet = sheet;
        }

        public string Name
        {
            get { return Sheet.Name; }
            set { Sheet.Name = value; }
        }

        public Range Cells => Whole(RangeKind.Cells);

        public Range Rows => Whole(RangeKind.Rows);

        public Range Columns => Whole(RangeKind.Columns);

        public WorksheetRange Range => this;

        public Range this[object Cell1, object Cell2 = null] => get_Range(Cell1, Cell2);

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            return Whole(RangeKind.Cells).At(Cell1, Cell2);
        }

        // Excel keeps at least one sheet in a workbook.
        public void Delete()
        {
            if (workbook.Book.Worksheets.Count == 1)
            {
                throw new COMException("A workbook must contain at least one visible worksheet.", RangeClass.XlError);
            }
            Sheet.Delete();
            if (workbook.Active == Sheet)
            {
                workbook.Active = workbook.Book.Worksheet(1);
            }
        }

        private RangeClass Whole(RangeKind kind)
        {
            return new RangeClass(Sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, kind);
        }
    }

    internal enum RangeKind
    {
        Cells,
        Rows,
        Columns
    }

    // Public, so that what the dynamic indexer gives can be used dynamically (sht.Cells[1, 1].Value2).
    public partial class RangeClass : Range
    {
        internal const int XlError = unchecked((int)0x800A03EC);
        private readonly IXLWorksheet sheet;
        private readonly int top, left, bottom, right;
        private readonly RangeKind kind;
        private FontClass font;
        private BordersClass borders;

        internal RangeClass(IXLWorksheet sheet, int top, int left, int bottom, int right, RangeKind kind)
        {
            this.sheet = sheet;
            this.top = top;
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            this.kind = kind;
        }

        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get { return At(RowIndex, ColumnIndex); }
            set { At(RowIndex, ColumnIndex).Value2 = (object)value; }
        }

        // A single cell's value (null when empty, double for numbers and dates, string, bool), else a 1-based array.
        public object Value2
        {
            get
            {
                if (top == bottom && left == right)
                {
                    return FromXl(sheet.Cell(top, left).Value);
                }
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { bottom - top + 1, right - left + 1 }, new[] { 1, 1 });
                foreach (IXLCell cell in Xl().CellsUsed())
                {
                    values[cell.Address.RowNumber - top + 1, cell.Address.ColumnNumber - left + 1] = FromXl(cell.Value);
                }
                return values;
            }
            set
            {
                if (value is string text && text.StartsWith("="))
                {
                    Xl().FormulaA1 = text;
                    return;
                }
                Xl().Value = value == null || value as string == "" ? Blank.Value
                    : double.TryParse(value as string, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number
                    : XLCellValue.FromObject(value, CultureInfo.InvariantCulture);
            }
        }

        public Range Cells => new RangeClass(sheet, top, left, bottom, right, RangeKind.Cells);

        public Range Columns => new RangeClass(sheet, top, left, bottom, right, RangeKind.Columns);

        public Font Font => font ?? (font = new FontClass());

        public Borders Borders => borders ?? (borders = new BordersClass());

        public object HorizontalAlignment { get; set; }

        public object VerticalAlignment { get; set; }

        public object NumberFormat { get; set; }

        /// <summary>
        /// Nothing is resized in this stub; Excel fits the column widths or row heights to the
        /// contents.
        /// </summary>
        public object AutoFit()
        {
            return true;
        }

        /// <summary>
        /// The empty body merges nothing and ignores Across, while Excel merges the cells of the
        /// range.
        /// </summary>
        public void Merge(object Across = null)
        {
        }

        public object Clear()
        {
            Xl().Clear();
            return true;
        }

        // Columns gives its columns, Rows its rows, any other range its cells (row by row).
        public IEnumerator GetEnumerator()
        {
            if (kind == RangeKind.Columns)
            {
                for (int column = left; column <= right; column++)
                {
                    yield return new RangeClass(sheet, top, column, bottom, column, RangeKind.Cells);
                }
            }
            else if (kind == RangeKind.Rows)
            {
                for (int row = top; row <= bottom; row++)
                {
                    yield return new RangeClass(sheet, row, left, row, right, RangeKind.Cells);
                }
            }
            else
            {
                for (int row = top; row <= bottom; row++)
                {
                    for (int column = left; column <= right; column++)
                    {
                        yield return new RangeClass(sheet, row, column, row, column, RangeKind.Cells);
                    }
                }
            }
        }

        internal RangeClass At(object RowIndex, object ColumnIndex)
        {
            bool twoIndices = ColumnIndex != null && !(ColumnIndex is Missing);
            if (RowIndex is string address)
            {
                IXLRangeAddress first = sheet.Range(address).RangeAddress;
                IXLRangeAddress last = twoIndices ? sheet.Range((string)ColumnIndex).RangeAddress : first;
                return new RangeClass(sheet,
                    Math.Min(first.FirstAddress.RowNumber, last.FirstAddress.RowNumber),
                    Math.Min(first.FirstAddress.ColumnNumber, last.FirstAddress.ColumnNumber),
                    Math.Max(first.LastAddress.RowNumber, last.LastAddress.RowNumber),
                    Math.Max(first.LastAddress.ColumnNumber, last.LastAddress.ColumnNumber), RangeKind.Cells);
            }
            int n = Convert.ToInt32(RowIndex);
            if (twoIndices)
            {
                int column = left + Convert.ToInt32(ColumnIndex) - 1;
                return new RangeClass(sheet, top + n - 1, column, top + n - 1, column, RangeKind.Cells);
            }
            switch (kind)
            {
                case RangeKind.Columns:
                    return new RangeClass(sheet, top, left + n - 1, bottom, left + n - 1, RangeKind.Cells);
                case RangeKind.Rows:
                    return new RangeClass(sheet, top + n - 1, left, top + n - 1, right, RangeKind.Cells);
                default:
                    int width = right - left + 1;
                    return At(1 + (n - 1) / width, 1 + (n - 1) % width);
            }
        }

        internal IXLRange Xl()
        {
            return sheet.Range(top, left, bottom, right);
        }

        private static object FromXl(XLCellValue value)
        {
            // Error cells come back as their text in this stub; Excel's Value2 gives an Int32
            // error code for them instead.
            return value.IsBlank ? null
                : value.IsText ? value.GetText()
                : value.IsBoolean ? value.GetBoolean()
                : value.IsUnifiedNumber ? value.GetUnifiedNumber()
                : (object)value.ToString();
        }
    }

    internal class FontClass : Font
    {
        /// <summary>
        /// Properties never set read as null in this stub, while Excel reports the font the cells
        /// actually have, such as Bold false.
        /// </summary>
        public object Bold { get; set; }

        public object Italic { get; set; }

        public object Name { get; set; }

        public object Size { get; set; }

        public object Underline { get; set; }
    }

    internal class BorderClass : Border
    {
        public object LineStyle { get; set; }

        public object Weight { get; set; }
    }

    internal class BordersClass : Borders
    {
        private readonly Dictionary<XlBordersIndex, BorderClass> edges =
            new Dictionary<XlBordersIndex, BorderClass>();

        /// <summary>
        /// Setting these touches no edge in this stub, while Excel's Borders.LineStyle and
        /// Borders.Weight apply to every edge of the range.
        /// </summary>
        public object LineStyle { get; set; }

        public object Weight { get; set; }

        public Border this[XlBordersIndex Index]
        {
            get
            {
                if (!edges.TryGetValue(Index, out BorderClass border))
                {
                    border = edges[Index] = new BorderClass();
                }
                return border;
            }
        }

        /// <summary>
        /// Only the edges already fetched through the indexer are enumerated, whereas Excel's
        /// collection holds every edge.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return edges.Values.GetEnumerator();
        }
    }
}
