// Stand-in for what the report jobs call on Excel ranges and sheets: sort, fill down, range names, row height, wrap,
// the conditional formats a template holds, the active sheet.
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

        // the range's rows sorted by up to three key columns (the header row kept when there is one)
        public object Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
            XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
            XlYesNoGuess Header = XlYesNoGuess.xlNo, object OrderCustom = null, object MatchCase = null,
            XlSortOrientation Orientation = XlSortOrientation.xlSortRows, XlSortMethod SortMethod = XlSortMethod.xlPinYin,
            XlSortDataOption DataOption1 = XlSortDataOption.xlSortNormal, XlSortDataOption DataOption2 = XlSortDataOption.xlSortNormal,
            XlSortDataOption DataOption3 = XlSortDataOption.xlSortNormal)
        {
            IXLRange range = Header == XlYesNoGuess.xlYes ? sheet.Range(top + 1, left, bottom, right) : Xl();
            foreach ((object key, XlSortOrder order) in new[] { (Key1, Order1), (Key2, Order2), (Key3, Order3) })
            {
                if (key is RangeClass column)
                {
                    range.SortColumns.Add(column.left - left + 1, order == XlSortOrder.xlAscending ? XLSortOrder.Ascending : XLSortOrder.Descending);
                }
            }
            range.Sort();
            return true;
        }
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
