// Stand-in for the host's annotation objects (Autodesk.AutoCAD.DatabaseServices and GraphicsInterface): text style fonts,
// data links to Excel ranges (read with ClosedXML, as the host's AcExcel adapter reads them) and the tables they fill.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.AutoCAD.Geometry;
using ClosedXML.Excel;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public partial struct FontDescriptor
    {
        public FontDescriptor(string typeFace, bool bold, bool italic, int characterSet, int pitchAndFamily)
        {
            TypeFace = typeFace;
            Bold = bold;
            Italic = italic;
        }

        public string TypeFace { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    using Autodesk.AutoCAD.GraphicsInterface;

    public partial class TextStyleTableRecord
    {
        public FontDescriptor Font { get; set; }
    }

    public partial class Transaction
    {
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => GetObject(id, mode);
    }

    public enum DataLinkOption
    {
        None = 0,
        PersistCache = 4
    }

    [Flags]
    public enum UpdateOption
    {
        None = 0,
        SkipFormat = 0x20000,
        UpdateRowHeight = 0x40000,
        UpdateColumnWidth = 0x80000,
        AllowSourceUpdate = 0x100000
    }

    // a link to a range of a workbook: "<file>!<sheet>!<range or name>" (a relative file from the drawing's folder)
    public partial class DataLink : DBObject
    {
        public string DataAdapterId { get; set; }
        public string Name { get; set; }
        public string ConnectionString { get; set; }
        public DataLinkOption DataLinkOption { get; set; }
        public int UpdateOption { get; set; }

        public void DowngradeOpen()
        {
        }

        // the range's values, row by row (as text)
        internal List<List<string>> ReadRange()
        {
            string[] parts = ConnectionString.Split('!');
            string file = parts[0];
            if (!Path.IsPathRooted(file) && Database.Filename.Length > 0)
            {
                file = Path.Combine(Path.GetDirectoryName(Database.Filename), file);
            }
            if (!File.Exists(file))
            {
                throw new AcRx.Exception(AcRx.ErrorStatus.FileNotFound);
            }
            using (XLWorkbook book = new XLWorkbook(file))
            {
                IXLRange range = book.DefinedNames.TryGetValue(parts[2], out IXLDefinedName name) ? name.Ranges.First()
                    : book.Worksheet(parts[1]).Range(parts[2]);
                return range.Rows().Select(r => r.Cells().Select(c => c.GetFormattedString()).ToList()).ToList();
            }
        }
    }

    // the drawing's data links, in the named objects dictionary's ACAD_DATALINK
    public sealed partial class DataLinkManager
    {
        private readonly Database database;

        internal DataLinkManager(Database database)
        {
            this.database = database;
        }

        private DBDictionary Links => (DBDictionary)database.DataLinkDictionaryId.GetObject(OpenMode.ForWrite);

        public ObjectId GetDataLink(string name) => Links.Contains(name) ? Links.GetAt(name) : ObjectId.Null;

        public ObjectId AddDataLink(DataLink dataLink) => Links.SetAt(dataLink.Name, dataLink);

        public void RemoveDataLink(ObjectId dataLinkId)
        {
            dataLinkId.GetObject(OpenMode.ForWrite).Erase();
        }
    }

    public sealed partial class Database
    {
        public ObjectId DataLinkDictionaryId => DictionaryId("ACAD_DATALINK");

        public DataLinkManager DataLinkManager => new DataLinkManager(this);
    }

    // a cell's text
    public partial class Cell
    {
        public int Row { get; set; }
        public int Column { get; set; }
        public string TextString { get; set; }
    }

    public partial class CellRange
    {
        private readonly Table table;

        internal CellRange(Table table)
        {
            this.table = table;
        }

        // the table takes the link and, when asked, the linked range's values
        public void SetDataLink(ObjectId dataLink, bool update)
        {
            DataLink link = (DataLink)dataLink.GetObject(OpenMode.ForRead);
            table.DataLinkId = dataLink;
            if (update)
            {
                List<List<string>> rows = link.ReadRange();
                table.Values = rows.SelectMany((row, r) => row.Select((text, c) => new Cell { Row = r, Column = c, TextString = text })).ToList();
            }
        }
    }

    // a table at its position: its cells' texts, laid out in columns as wide as their longest text
    public partial class Table : Entity
    {
        private const double TextHeight = 0.18;
        private const double Margin = 0.06;

        public Point3d Position { get; set; }
        public ObjectId TableStyle { get; set; }
        public ObjectId DataLinkId { get; set; }
        public List<Cell> Values { get; set; } = new List<Cell>();
        public double Width { get; set; }
        public double Height { get; set; }

        [XmlIgnore]
        public CellRange Cells => new CellRange(this);

        [XmlIgnore]
        public int Rows => Values.Count == 0 ? 0 : Values.Max(c => c.Row) + 1;

        [XmlIgnore]
        public int Columns => Values.Count == 0 ? 0 : Values.Max(c => c.Column) + 1;

        public void GenerateLayout()
        {
            Width = Enumerable.Range(0, Columns).Sum(c => Values.Where(v => v.Column == c).Max(v => (v.TextString ?? "").Length) * TextHeight + 2 * Margin);
            Height = Rows * (TextHeight + 2 * Margin);
        }

        public override Extents3d? Bounds => new Extents3d(new Point3d(Position.X, Position.Y - Height, 0), new Point3d(Position.X + Width, Position.Y, 0));
    }
}
