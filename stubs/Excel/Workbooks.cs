// Stand-in for Excel (Microsoft.Office.Interop.Excel): the application and its workbooks, held in memory as ClosedXML workbooks.
//
// Workbooks.Open reads an .xlsx and Workbook.Save/SaveAs write one, through ClosedXML: cell values (and whatever an
// opened file already had); the formatting set through Range (font, borders, alignment, number format) is not written.
// A workbook made by Workbooks.Add and never saved is what a user would be left looking at in Excel: so that it can
// still be read after the program ends, it is written as Book<N>.xlsx (N: its number in this process, as Excel's
// "Book1", "Book2") whenever Application.Visible is set to true and on Application.Quit, into the folder named by
// the environment variable EXCEL_STANDIN_OUTPUT (default: <system temp folder>/excel-standin). Workbook.Save on
// such a workbook writes the same file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        private readonly WorkbooksClass workbooks = new WorkbooksClass();
        private bool visible;

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (value)
                {
                    workbooks.WriteUnsaved();
                }
            }
        }

        public bool DisplayAlerts { get; set; } = true;

        public Workbooks Workbooks => workbooks;

        public void Quit()
        {
            workbooks.WriteUnsaved();
            foreach (WorkbookClass workbook in workbooks.Opened.ToArray())
            {
                workbook.Close(false);
            }
        }
    }

    internal class WorkbooksClass : Workbooks
    {
        private static int bookCount;
        internal readonly List<WorkbookClass> Opened = new List<WorkbookClass>();

        public Workbook Add(object Template = null)
        {
            var workbook = new WorkbookClass(this, new XLWorkbook(), ++bookCount, null);
            workbook.Sheets.Add();
            Opened.Add(workbook);
            return workbook;
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            string path = Path.GetFullPath(Filename);
            var workbook = new WorkbookClass(this, new XLWorkbook(path), 0, path);
            Opened.Add(workbook);
            return workbook;
        }

        internal static string BookPath(int number)
        {
            string folder = Environment.GetEnvironmentVariable("EXCEL_STANDIN_OUTPUT");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetTempPath(), "excel-standin");
            }
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "Book" + number + ".xlsx");
        }

        internal void WriteUnsaved()
        {
            foreach (WorkbookClass workbook in Opened)
            {
                if (workbook.FullName == null)
                {
                    workbook.Book.SaveAs(BookPath(workbook.Number));
                }
            }
        }
    }

    internal class WorkbookClass : Workbook
    {
        private readonly WorkbooksClass owner;
        private readonly SheetsClass sheets;
        internal readonly XLWorkbook Book;
        internal readonly int Number;
        internal string FullName;
        internal IXLWorksheet Active;

        internal WorkbookClass(WorkbooksClass owner, XLWorkbook book, int number, string fullName)
        {
            this.owner = owner;
            Book = book;
            Number = number;
            FullName = fullName;
            sheets = new SheetsClass(this);
            Active = book.Worksheets.Count > 0 ? book.Worksheet(1) : null;
        }

        public Sheets Worksheets => sheets;

        public Sheets Sheets => sheets;

        public Names Names => new NamesClass(Book);

        public void Save()
        {
            if (FullName == null)
            {
                FullName = WorkbooksClass.BookPath(Number);
            }
            Book.SaveAs(FullName);
        }

        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null,
            XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            string path = Path.GetFullPath((string)Filename);
            Book.SaveAs(path);
            FullName = path;
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool save && save)
            {
                Save();
            }
            owner.Opened.Remove(this);
            Book.Dispose();
        }
    }

    internal class SheetsClass : Sheets
    {
        private const int DISP_E_BADINDEX = unchecked((int)0x8002000B);
        private readonly WorkbookClass workbook;
        private int sheetCount;

        internal SheetsClass(WorkbookClass workbook)
        {
            this.workbook = workbook;
        }

        public Worksheet this[object Index]
        {
            get
            {
                IXLWorksheet sheet;
                if (Index is string name ? workbook.Book.TryGetWorksheet(name, out sheet) : TryGet(Convert.ToInt32(Index), out sheet))
                {
                    return new WorksheetClass(workbook, sheet);
                }
                throw new COMException("Invalid index.", DISP_E_BADINDEX);
            }
        }

        public int Count => workbook.Book.Worksheets.Count;

        // A new sheet goes before Before, after After, or else before the active sheet; it becomes the active sheet.
        public Worksheet Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int position = Before is WorksheetClass before ? before.Sheet.Position
                : After is WorksheetClass after ? after.Sheet.Position + 1
                : workbook.Active != null ? workbook.Active.Position : 1;
            string name;
            do
            {
                name = "Sheet" + ++sheetCount;
            }
            while (workbook.Book.Worksheets.Contains(name));
            workbook.Active = workbook.Book.Worksheets.Add(name, position);
            return new WorksheetClass(workbook, workbook.Active);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (IXLWorksheet sheet in workbook.Book.Worksheets)
            {
                yield return new WorksheetClass(workbook, sheet);
            }
        }

        private bool TryGet(int position, out IXLWorksheet sheet)
        {
            sheet = position >= 1 && position <= Count ? workbook.Book.Worksheet(position) : null;
            return sheet != null;
        }
    }
}
