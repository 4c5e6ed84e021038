// Stand-in for Excel (Microsoft.Office.Interop.Excel): the interop interfaces and enums the callers use beyond 004_Civil3D/src/SDLandXML/Excel.cs.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    // Excel.cs marks its interfaces [TypeIdentifier], as a compiler marks the interop types it embeds. Within this
    // namespace that name is this attribute, not System.Runtime.InteropServices.TypeIdentifierAttribute: compilers
    // hide embedded types of referenced assemblies, and the callers must see Border, Borders, Font... as plain types.
    [AttributeUsage(AttributeTargets.Interface)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
    }

    // `new Application()` creates an ApplicationClass, as with the real interop assembly.
    [ComImport]
    [Guid("00024500-0000-0000-C000-000000000046")]
    [CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks
    {
        Workbook Add(object Template = null);
        Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null);
    }

    public interface Workbook
    {
        Sheets Worksheets { get; }
        Sheets Sheets { get; }
        Names Names { get; }
        void Save();
        void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null,
            XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null);
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    // Workbook.Worksheets and Workbook.Sheets: indexed by 1-based position or by name.
    public interface Sheets : IEnumerable
    {
        Worksheet this[object Index] { get; }
        int Count { get; }
        Worksheet Add(object Before = null, object After = null, object Count = null, object Type = null);
    }

    public interface Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        WorksheetRange Range { get; }
        Range get_Range(object Cell1, object Cell2 = null);
        void Delete();
        void Activate();
    }

    // sht.Range["A1"], sht.Range["A1", "C3"]: the interop's indexed property Worksheet.Range (C# can use indexed
    // properties but not declare them).
    public interface WorksheetRange
    {
        Range this[object Cell1, object Cell2 = null] { get; }
    }

    // Indexer: [row, column] (1-based, relative to the range), [n] (n-th column of Columns, n-th row of Rows,
    // else n-th cell) or [address] / [address1, address2] (on the sheet). Like the interop, it gives dynamic,
    // and setting it sets the value of what it designates.
    public interface Range : IEnumerable
    {
        dynamic this[object RowIndex, object ColumnIndex = null] { get; set; }
        object Value2 { get; set; }
        Range Cells { get; }
        Range Columns { get; }
        Font Font { get; }
        Borders Borders { get; }
        object HorizontalAlignment { get; set; }
        object VerticalAlignment { get; set; }
        object NumberFormat { get; set; }
        object AutoFit();
        void Merge(object Across = null);
        object Clear();
        object RowHeight { get; set; }
        object WrapText { get; set; }
        object Name { get; set; }
        FormatConditions FormatConditions { get; }
        object AutoFill(Range Destination, XlAutoFillType Type = XlAutoFillType.xlFillDefault);
        object Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
            XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
            XlYesNoGuess Header = XlYesNoGuess.xlNo, object OrderCustom = null, object MatchCase = null,
            XlSortOrientation Orientation = XlSortOrientation.xlSortRows, XlSortMethod SortMethod = XlSortMethod.xlPinYin,
            XlSortDataOption DataOption1 = XlSortDataOption.xlSortNormal, XlSortDataOption DataOption2 = XlSortDataOption.xlSortNormal,
            XlSortDataOption DataOption3 = XlSortDataOption.xlSortNormal);
    }

    public enum XlHAlign
    {
        xlHAlignCenter = -4108,
        xlHAlignCenterAcrossSelection = 7,
        xlHAlignDistributed = -4117,
        xlHAlignFill = 5,
        xlHAlignGeneral = 1,
        xlHAlignJustify = -4130,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152
    }

    public enum XlVAlign
    {
        xlVAlignBottom = -4107,
        xlVAlignCenter = -4108,
        xlVAlignDistributed = -4117,
        xlVAlignJustify = -4130,
        xlVAlignTop = -4160
    }

    public enum XlLineStyle
    {
        xlContinuous = 1,
        xlDash = -4115,
        xlDashDot = 4,
        xlDashDotDot = 5,
        xlDot = -4118,
        xlDouble = -4119,
        xlSlantDashDot = 13,
        xlLineStyleNone = -4142
    }

    public enum XlBorderWeight
    {
        xlHairline = 1,
        xlMedium = -4138,
        xlThick = 4,
        xlThin = 2
    }

    public enum XlBordersIndex
    {
        xlDiagonalDown = 5,
        xlDiagonalUp = 6,
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10,
        xlInsideVertical = 11,
        xlInsideHorizontal = 12
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3
    }
}
