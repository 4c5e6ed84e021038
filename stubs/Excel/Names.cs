// Stand-in for Excel's defined names (Workbook.Names): the workbook's names and its sheets' own ("<sheet>!<name>"),
// each referring to its range ("=<sheet>!<range>").
using System.Collections;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// This stub has only Count and enumeration, while Excel's Names also has Item and Add.
    /// </summary>
    public interface Names : IEnumerable
    {
        int Count { get; }
    }

    internal class NamesClass : Names
    {
        private readonly NameClass[] names;

        internal NamesClass(XLWorkbook book)
        {
            names = book.DefinedNames.Select(n => new NameClass(n.Name, n.RefersTo))
                .Concat(book.Worksheets.SelectMany(s => s.DefinedNames.Select(n => new NameClass(s.Name + "!" + n.Name, n.RefersTo)))).ToArray();
        }

        public int Count => names.Length;

        public IEnumerator GetEnumerator() => names.GetEnumerator();
    }

    internal class NameClass : Name
    {
        internal NameClass(string name, string refersTo)
        {
            Name = name;
            RefersTo = "=" + refersTo.TrimStart('=');
        }

        public string _Default => (string)RefersTo;
        public string Name { get; set; }
        public object RefersTo { get; set; }
    }
}
