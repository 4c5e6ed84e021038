// Stand-in for the host's COGO points (Autodesk.Civil.DatabaseServices): points by number with their user-defined
// property values, point groups (points by number ranges and raw description patterns), user-defined property
// classifications and their properties, and the point table styles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.DatabaseServices
{
    // the value of a user-defined property on a point
    public partial class UDPValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public partial class CogoPoint : Entity
    {
        public uint PointNumber { get; set; }
        public string PointName { get; set; } = "";
        public string RawDescription { get; set; } = "";
        public Point3d Location { get; set; }
        public List<UDPValue> UDPValues { get; set; } = new List<UDPValue>();

        public double Easting => Location.X;
        public double Northing => Location.Y;

        // a property never set has the property's default
        public string GetUDPValue(UDPString udp) => Value(udp.Name) ?? udp.DefaultValue ?? "";

        public double GetUDPValue(UDPDouble udp)
        {
            string value = Value(udp.Name);
            return value == null ? udp.DefaultValue : double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public void SetUDPValue(UDPString udp, string value)
        {
            Set(udp.Name, value);
        }

        public void SetUDPValue(UDPDouble udp, double value)
        {
            Set(udp.Name, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        }

        private string Value(string name) => UDPValues.FirstOrDefault(v => v.Name == name)?.Value;

        private void Set(string name, string value)
        {
            UDPValues.RemoveAll(v => v.Name == name);
            UDPValues.Add(new UDPValue { Name = name, Value = value });
        }
    }

    // the drawing's COGO points by number
    public sealed partial class CogoPointCollection : IEnumerable<ObjectId>
    {
        private readonly Database database;

        internal CogoPointCollection(Database database)
        {
            this.database = database;
        }

        private IEnumerable<CogoPoint> Points => database.Objects.OfType<CogoPoint>();

        public int Count => Points.Count();

        public ObjectId GetPointByPointNumber(uint pointNumber) =>
            Points.FirstOrDefault(p => p.PointNumber == pointNumber)?.ObjectId ?? throw new ArgumentException("No point numbered " + pointNumber);

        // a point numbered after the highest one, in model space
        public ObjectId Add(Point3d location, string description, bool useDescriptionKey, bool useNextPointNumber, bool flag)
        {
            // The three flags are ignored here: description keys are never applied. The number is
            // always one above the highest, which is 1 in an empty drawing. Civil 3D applies
            // description keys when asked and takes the drawing's next point number setting.
            uint number = Points.Select(p => p.PointNumber).DefaultIfEmpty(0u).Max() + 1;
            return database.Add(new CogoPoint { PointNumber = number, Location = location, RawDescription = description }, database.ModelSpaceId);
        }

        public IEnumerator<ObjectId> GetEnumerator() => Points.Select(p => p.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // a point group: the points whose number is in its ranges ("1-10,15") or whose raw description matches one of its
    // patterns ("MH*,CB*"), and the classification of user-defined properties its points use
    public partial class PointGroup : DBObject
    {
        public string Name { get; set; }
        public string IncludeNumbers { get; set; } = "";
        public string IncludeRawDescriptions { get; set; } = "";
        public string Classification { get; set; }

        public uint PointsCount => (uint)GetPointNumbers().Length;

        /// <summary>
        /// Membership is worked out from the drawing's points at each call, so it always reflects
        /// changed points. In Civil 3D, a point group must be updated before it takes in changes to
        /// points.
        /// </summary>
        public uint[] GetPointNumbers() => Database.Objects.OfType<CogoPoint>().Where(Includes).Select(p => p.PointNumber).OrderBy(n => n).ToArray();

        public void UseCustomClassification(string classificationName)
        {
            Classification = classificationName;
        }

        private bool Includes(CogoPoint point)
        {
            // Only number ranges and raw description patterns are held. A range such as "1-10"
            // covers 1 to 10, and a lone "15" covers 15 to 15. Civil 3D point groups also have
            // exclude lists and other criteria.
            foreach (string range in IncludeNumbers.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] ends = range.Split('-');
                if (point.PointNumber >= uint.Parse(ends[0].Trim()) && point.PointNumber <= uint.Parse(ends[ends.Length - 1].Trim()))
                {
                    return true;
                }
            }
            return IncludeRawDescriptions.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(pattern => AutoCAD.EditorInput.Wildcard.IsMatch(point.RawDescription, pattern.Trim()));
        }
    }

    public sealed partial class PointGroupCollection : IEnumerable<ObjectId>
    {
        private readonly Database database;

        internal PointGroupCollection(Database database)
        {
            this.database = database;
        }

        public ObjectId this[string name] => database.Objects.OfType<PointGroup>()
            .FirstOrDefault(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase))?.ObjectId ?? throw new ArgumentException("No point group named " + name);

        public IEnumerator<ObjectId> GetEnumerator() => database.Objects.OfType<PointGroup>().Select(g => g.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // a user-defined property of points
    public abstract partial class UDP
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public bool UseDefaultValue { get; set; }
    }

    public partial class UDPString : UDP
    {
        public string DefaultValue { get; set; } = "";
    }

    public partial class UDPDouble : UDP
    {
        public double DefaultValue { get; set; }
    }

    // the properties of a classification; by name, those of that name
    public partial class UDPCollection : List<UDP>
    {
        public UDP[] this[string name] => this.Where(u => u.Name == name).ToArray();
    }

    // what a new property is: its name, description and default
    public partial class AttributeTypeInfoString
    {
        public AttributeTypeInfoString(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Description { get; set; }
        public string DefaultValue { get; set; } = "";
    }

    public partial class AttributeTypeInfoDouble
    {
        public AttributeTypeInfoDouble(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Description { get; set; }
        public double DefaultValue { get; set; }
    }

    // a named set of user-defined properties of points, held in the drawing
    public partial class UDPClassification : DBObject
    {
        public string Name { get; set; }
        public UDPCollection UDPs { get; set; } = new UDPCollection();

        public UDPString CreateUDP(AttributeTypeInfoString attributeTypeInfo) =>
            Created(new UDPString { Name = attributeTypeInfo.Name, Description = attributeTypeInfo.Description, DefaultValue = attributeTypeInfo.DefaultValue });

        public UDPDouble CreateUDP(AttributeTypeInfoDouble attributeTypeInfo) =>
            Created(new UDPDouble { Name = attributeTypeInfo.Name, Description = attributeTypeInfo.Description, DefaultValue = attributeTypeInfo.DefaultValue });

        private T Created<T>(T udp) where T : UDP
        {
            if (UDPs[udp.Name].Length > 0)
            {
                throw new ArgumentException("Classification " + Name + " already has a property named " + udp.Name);
            }
            UDPs.Add(udp);
            return udp;
        }
    }

    public sealed partial class UDPClassificationCollection : IEnumerable<UDPClassification>
    {
        private readonly Database database;

        internal UDPClassificationCollection(Database database)
        {
            this.database = database;
        }

        private UDPClassification Find(string name) =>
            database.Objects.OfType<UDPClassification>().FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Contains(string name) => Find(name) != null;

        public UDPClassification this[string name] => Find(name) ?? throw new ArgumentException("No classification named " + name);

        public UDPClassification Add(string classificationName)
        {
            if (Contains(classificationName))
            {
                throw new ArgumentException("A classification named " + classificationName + " already exists");
            }
            UDPClassification classification = new UDPClassification { Name = classificationName };
            database.Add(classification, ObjectId.Null);
            return classification;
        }

        public IEnumerator<UDPClassification> GetEnumerator() => database.Objects.OfType<UDPClassification>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public enum TableDisplayStyleType
    {
        Title = 0,
        Header = 1,
        Data = 2,
        Border = 3
    }

    // a component of a style as drawn
    public partial class DisplayStyle
    {
        public string Layer { get; set; } = "0";
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 256);
        public string Linetype { get; set; } = "ByLayer";
        public double LinetypeScale { get; set; } = 1;
        public LineWeight Lineweight { get; set; } = LineWeight.ByLayer;
    }

    public partial class ColumnStyle
    {
        public double ColumnWidth { get; set; } = 1;
        public int ContentJustification { get; set; }
        public string ContentStringFormatted { get; set; } = "";
        public int HeaderJustification { get; set; }
        public string HeaderStringFormatted { get; set; } = "";
    }

    // a table style's columns; a table style starts with five
    public partial class ColumnStyleCollection : List<ColumnStyle>
    {
        public new ColumnStyle this[int index]
        {
            get
            {
                while (Count <= index && Count < 5)
                {
                    base.Add(new ColumnStyle());
                }
                return base[index];
            }
        }

        public ColumnStyle Add()
        {
            while (Count < 5)
            {
                base.Add(new ColumnStyle());
            }
            ColumnStyle column = new ColumnStyle();
            base.Add(column);
            return column;
        }
    }

    public partial class TableStyle : StyleBase
    {
        public double DataTextHeight { get; set; }
        public bool EnableWordWrapping { get; set; }
        public double HeaderTextHeight { get; set; }
        public string HeaderTextStyle { get; set; }
        public bool RepeatHeaderInSplitTables { get; set; }
        public bool RepeatTitleInSplitTables { get; set; }
        public bool SortData { get; set; }
        public int SortingColumn { get; set; }
        public int SortingOrder { get; set; }
        public bool MaintainViewOrientation { get; set; }
        public string Title { get; set; }
        public double TitleTextHeight { get; set; }
        public string TitleTextStyle { get; set; }
        public ColumnStyleCollection ColumnStyles { get; set; } = new ColumnStyleCollection();
        public List<DisplayStyle> DisplayStylesPlan { get; set; } = new List<DisplayStyle>();
        public List<DisplayStyle> DisplayStylesModel { get; set; } = new List<DisplayStyle>();

        public DisplayStyle GetDisplayStylePlan(TableDisplayStyleType type) => Component(DisplayStylesPlan, type);

        public DisplayStyle GetDisplayStyleModel(TableDisplayStyleType type) => Component(DisplayStylesModel, type);

        private static DisplayStyle Component(List<DisplayStyle> styles, TableDisplayStyleType type)
        {
            DisplayStyle style = styles.FirstOrDefault(s => s.Component == type.ToString());
            if (style == null)
            {
                style = new DisplayStyle { Component = type.ToString() };
                styles.Add(style);
            }
            return style;
        }
    }

    public sealed partial class TableStyleCollection : StyleCollectionBase<TableStyle>
    {
        internal TableStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class TableStylesRoot
    {
        private readonly Database database;

        internal TableStylesRoot(Database database)
        {
            this.database = database;
        }

        public TableStyleCollection PointTableStyles => new TableStyleCollection(database);
    }

    public sealed partial class StylesRoot
    {
        public TableStylesRoot TableStyles => new TableStylesRoot(database);
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public sealed partial class CivilDocument
    {
        public CogoPointCollection CogoPoints => new CogoPointCollection(Database);
        public PointGroupCollection PointGroups => new PointGroupCollection(Database);
        public UDPClassificationCollection PointUDPClassifications => new UDPClassificationCollection(Database);
    }
}
