// Stand-in for what the report jobs call on Excel ranges and sheets: sort, fill down, range names, row height, wrap,
// the conditional formats a template holds, the active sheet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSortOrder
    {
        xlAscending = 1,
        xlDescending = 2
    }

    public enum XlYesNoGuess
    {
        xlGuess = 0,
        xlYes = 1,
        xlNo = 2
    }

    public enum XlSortOrientation
    {
        xlSortRows = 2,
        xlSortColumns = 1
    }

    public enum XlSortMethod
    {
        xlPinYin = 1,
        xlStroke = 2
    }

    public enum XlSortDataOption
    {
        xlSortNormal = 0,
        xlSortTextAsNumbers = 1
    }

    public enum XlAutoFillType
    {
        xlFillDefault = 0,
        xlFillCopy = 1
    }

    public interface FormatCondition
    {
        void ModifyAppliesToRange(Range Range);
    }

    internal partial class WorksheetClass
    {
        public void Activate()
        {
            workbook.Active = Sheet;
        }
    }

    public partial class RangeClass
    {

        public object RowHeight
        {
            // Gives the first row's height even when the rows of the range differ; Excel gives
            // null in that case.
            get => sheet.Row(top).Height;
            set => sheet.Rows(top, bottom).Height = System.Convert.ToDouble(value);
        }

        public object WrapText
        {
            get => Xl().Style.Alignment.WrapText;
            set => Xl().Style.Alignment.WrapText = System.Convert.ToBoolean(value);
        }

        // a workbook name referring to the range
        public object Name
        {
            get => sheet.Workbook.DefinedNames.FirstOrDefault(n => n.Ranges.Any(r => r.RangeAddress.ToString() == Xl().RangeAddress.ToString()))?.Name;
            set => sheet.Workbook.DefinedNames.Add((string)value, Xl());
        }

        public FormatConditions FormatConditions => new FormatConditionsClass(sheet, Xl());

        // the range's first row copied down the destination (formulas move with their rows)
        public object AutoFill(Range Destination, XlAutoFillType Type = XlAutoFillType.xlFillDefault)
        {
            RangeClass destination = (RangeClass)Destination;
            for (int row = destination.top + 1; row <= destination.bottom; row++)
            {
                sheet.Range(top, left, top, right).CopyTo(sheet.Cell(row, destination.left));
            }
            return true;
        }

        // the range's rows sorted by up to three key columns (the header row kept when there is one), as Excel sorts: numbers
        // (and text Excel would have taken as one) before text, blanks last
        public object Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
            XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
            XlYesNoGuess Header = XlYesNoGuess.xlNo, object OrderCustom = null, object MatchCase = null,
            XlSortOrientation Orientation = XlSortOrientation.xlSortRows, XlSortMethod SortMethod = XlSortMethod.xlPinYin,
            XlSortDataOption DataOption1 = XlSortDataOption.xlSortNormal, XlSortDataOption DataOption2 = XlSortDataOption.xlSortNormal,
            XlSortDataOption DataOption3 = XlSortDataOption.xlSortNormal)
        {
            // xlGuess is treated like xlNo in this stub, so the first row is sorted with the rest;
            // Excel would guess whether that row is a header.
            int first = Header == XlYesNoGuess.xlYes ? top + 1 : top;
            List<XLCellValue[]> rows = Enumerable.Range(first, bottom - first + 1)
                .Select(r => Enumerable.Range(left, right - left + 1).Select(c => sheet.Cell(r, c).Value).ToArray()).ToList();
            IOrderedEnumerable<XLCellValue[]> sorted = rows.OrderBy(r => 0);
            // Type, OrderCustom, MatchCase, Orientation, SortMethod and the DataOption arguments
            // are ignored: rows are always sorted top to bottom, and text always compares without
            // regard to case.
            foreach ((object key, XlSortOrder order) in new[] { (Key1, Order1), (Key2, Order2), (Key3, Order3) })
            {
                if (key is RangeClass column)
                {
                    int index = column.left - left;
                    sorted = order == XlSortOrder.xlAscending ? sorted.ThenBy(r => SortKey(r[index]), SortKeys) : sorted.ThenByDescending(r => SortKey(r[index]), SortKeys);
                }
            }
            List<XLCellValue[]> result = sorted.ToList();
            for (int r = 0; r < result.Count; r++)
            {
                for (int c = 0; c < result[r].Length; c++)
                {
                    sheet.Cell(first + r, left + c).Value = result[r][c];
                }
            }
            return true;
        }

        private static (int, double, string) SortKey(XLCellValue value)
        {
            if (value.IsBlank)
            {
                return (2, 0, "");
            }
            if (value.IsUnifiedNumber)
            {
                return (0, value.GetUnifiedNumber(), "");
            }
            string text = value.ToString();
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? (0, number, "") : (1, 0, text);
        }

        private static readonly IComparer<(int, double, string)> SortKeys = Comparer<(int, double, string)>.Create((a, b) =>
            a.Item1 != b.Item1 ? a.Item1.CompareTo(b.Item1) : a.Item2 != b.Item2 ? a.Item2.CompareTo(b.Item2) : string.Compare(a.Item3, b.Item3, StringComparison.OrdinalIgnoreCase));
    }

    internal class FormatConditionsClass : FormatConditions
    {
        private readonly IXLConditionalFormat[] formats;

        internal FormatConditionsClass(IXLWorksheet sheet, IXLRange range)
        {
            formats = sheet.ConditionalFormats.Where(f => f.Ranges.Any(r => r.Intersects(range))).ToArray();
        }

        public dynamic Item(object Index) => new FormatConditionClass(formats[System.Convert.ToInt32(Index) - 1]);

        public System.Collections.IEnumerator GetEnumerator() => formats.Select(f => new FormatConditionClass(f)).GetEnumerator();
    }

    // public: the project reaches it through the dynamic FormatConditions.Item
    public class FormatConditionClass : FormatCondition
    {
        private readonly IXLConditionalFormat format;

        internal FormatConditionClass(IXLConditionalFormat format)
        {
            this.format = format;
        }

        // the format moved onto the range
        public void ModifyAppliesToRange(Range Range)
        {
            format.Ranges.RemoveAll();
            format.Ranges.Add(((RangeClass)Range).Xl());
        }
    }
}
