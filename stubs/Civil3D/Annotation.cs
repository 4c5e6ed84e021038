// Stand-in for the host's annotation objects (Autodesk.AutoCAD.DatabaseServices, EditorInput and GraphicsInterface): text
// style fonts, data links to Excel ranges (read with ClosedXML, as the host's AcExcel adapter reads them) and the tables they
// fill, fields (an object's property), annotation scales of objects, multileaders, Civil section sheets, selection keywords.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Autodesk.AutoCAD.Geometry;
using ClosedXML.Excel;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public partial struct FontDescriptor
    {
        /// <summary>
        /// characterSet and pitchAndFamily are dropped here and the struct has no properties for
        /// them, whereas AutoCAD's FontDescriptor keeps both as CharacterSet and PitchAndFamily.
        /// </summary>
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
        /// <summary>
        /// openErased is ignored here and the call behaves like the two-argument GetObject, whereas
        /// in AutoCAD a true value lets an erased object be opened.
        /// </summary>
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

        /// <summary>
        /// Empty in this stub, so the link stays open as it was, whereas AutoCAD's DowngradeOpen
        /// turns an object opened for write into one open for read.
        /// </summary>
        public void DowngradeOpen()
        {
        }

        // the range's values, row by row (as text)
        internal List<List<string>> ReadRange()
        {
            string[] parts = ConnectionString.Split('!');
            string file = Database.ResolvePath(parts[0]);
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

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject
    {
        public bool HasContext(ObjectContext context) => Contexts.Any(c => c.Name == context.Name);

        public void RemoveContext(ObjectContext context)
        {
            Contexts.RemoveAll(c => c.Name == context.Name);
        }
    }

    // the drawing's annotation scales: the current one, those of the viewports and those objects are shown at
    public partial class ObjectContextCollection : IEnumerable<ObjectContext>
    {
        public IEnumerator<ObjectContext> GetEnumerator()
        {
            Database database = ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            IEnumerable<string> names = new[] { database.Cannoscale.Name }
                .Concat(database.Objects.OfType<Viewport>().Where(v => v.AnnotationScale != null).Select(v => v.AnnotationScale.Name))
                .Concat(database.Objects.SelectMany(o => o.Contexts).Select(c => c.Name));
            return names.Distinct().Select(n => (ObjectContext)AnnotationScale.Parse(n) ?? new ObjectContext { Name = n }).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum MoveType
    {
        MoveAllPoints = 0,
        MoveAllExceptArrowHeaderPoints = 1,
        MoveContentAndDoglegPoints = 2
    }

    // a multileader: leader lines from their first vertices (the arrowheads) to the dogleg, and its text or block
    public partial class MLeader : Entity
    {
        public ContentType ContentType { get; set; } = ContentType.MTextContent;
        public MText MText { get; set; }
        public ObjectId BlockContentId { get; set; }
        public Point3d BlockPosition { get; set; }
        public double BlockRotation { get; set; }
        public Vector3d Dogleg { get; set; } = Vector3d.XAxis;
        public List<PolylineVertex> FirstVertices { get; set; } = new List<PolylineVertex>();

        // one leader, of as many lines as first vertices
        public ArrayList GetLeaderIndexes() => new ArrayList { 0 };

        public ArrayList GetLeaderLineIndexes(int leaderIndex) => new ArrayList(Enumerable.Range(0, FirstVertices.Count).ToList());

        /// <summary>
        /// leaderIndex is ignored and every leader gets the one shared Dogleg, whereas an AutoCAD
        /// multileader keeps a dogleg for each of its leaders.
        /// </summary>
        public Vector3d GetDogleg(int leaderIndex) => Dogleg;

        public Point3d GetFirstVertex(int leaderLineIndex) => FirstVertices[leaderLineIndex].Location;

        public void SetFirstVertex(int leaderLineIndex, Point3d point)
        {
            FirstVertices[leaderLineIndex].Location = point;
        }

        public override void TransformBy(Matrix3d transform)
        {
            FirstVertices.ForEach(v => v.Location = transform.Apply(v.Location));
            Dogleg = transform.Apply(Point3d.Origin + Dogleg) - transform.Apply(Point3d.Origin);
            BlockRotation = TransformedAngle(transform, BlockPosition, BlockRotation);
            BlockPosition = transform.Apply(BlockPosition);
            MText?.TransformBy(transform);
        }

        public void MoveMLeader(Vector3d moveVector, MoveType moveType)
        {
            List<Point3d> arrowheads = FirstVertices.Select(v => v.Location).ToList();
            TransformBy(Matrix3d.Displacement(moveVector));
            if (moveType != MoveType.MoveAllPoints)
            {
                FirstVertices.Select((v, i) => v.Location = arrowheads[i]).ToList();
            }
        }

        // its content (a block reference or the text) and a line from each first vertex to the content
        public override void Explode(DBObjectCollection entitySet)
        {
            Point3d landing = ContentType == ContentType.BlockContent ? BlockPosition : MText?.Location ?? BlockPosition;
            if (ContentType == ContentType.BlockContent)
            {
                entitySet.Add(new BlockReference(BlockPosition, BlockContentId) { Rotation = BlockRotation });
            }
            else if (MText != null)
            {
                entitySet.Add((Entity)DwgFile.Copy(MText, Database));
            }
            FirstVertices.ForEach(v => entitySet.Add(new Line(v.Location, landing)));
        }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    using Autodesk.AutoCAD.DatabaseServices;

    // a section sheet: its frame, from its lower left corner
    public partial class Sheet
    {
        public Point3d Position { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public override Extents3d? Bounds => new Extents3d(Position, Position + new Vector3d(Width, Height, 0));
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    public partial class Exception
    {
        public Exception(ErrorStatus errorStatus, string message) : base(message)
        {
            ErrorStatus = errorStatus;
        }
    }

}

namespace Autodesk.AutoCAD.EditorInput
{
    public delegate void SelectionTextInputEventHandler(object sender, SelectionTextInputEventArgs e);

    public sealed partial class SelectionTextInputEventArgs : EventArgs
    {
        internal SelectionTextInputEventArgs(string input)
        {
            Input = input;
        }

        public string Input { get; }
    }

    public partial class KeywordCollection
    {
        /// <summary>
        /// showNoDefault is ignored and only the trimmed Display text comes back, whereas in
        /// AutoCAD the flag decides whether the default keyword is shown in the string.
        /// </summary>
        public string GetDisplayString(bool showNoDefault) => Display.Trim();
    }

    public partial class PromptSelectionOptions
    {
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public string MessageForRemoval { get; set; }

        // a keyword answered at the selection prompt
        public event SelectionTextInputEventHandler KeywordInput;

        internal void OnKeywordInput(string keyword)
        {
            KeywordInput?.Invoke(this, new SelectionTextInputEventArgs(keyword));
        }
    }
}
