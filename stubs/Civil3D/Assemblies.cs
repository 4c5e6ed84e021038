// Stand-in for the host's assemblies (Autodesk.Civil.DatabaseServices): assemblies and their subassemblies with their
// parameters, importing an assembly from a drawing, the expressions of the general link/marker/shape labels; and
// multiline text with a field (Autodesk.AutoCAD.DatabaseServices).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Assembly
    {
        public Point3d Location { get; set; }
        public string CodeSetStyleName { get; set; } = "";
    }

    // the subassembly's macro or class ("Subassembly.BasicLane")
    public partial class SubassemblyGenerator
    {
        public string MacroOrClassName { get; set; }
    }

    public partial class ParamString
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public partial class ParamStringCollection : List<ParamString>
    {
    }

    // a subassembly of an assembly, its string parameters (the codes among them) held
    public partial class Subassembly
    {
        public ObjectId AssemblyId { get; set; }
        public SubassemblyGenerator GeometryGenerator { get; set; } = new SubassemblyGenerator();
        public ParamStringCollection ParamsString { get; set; } = new ParamStringCollection();
    }

    // the drawing's assemblies by name
    public sealed partial class AssemblyCollection : IEnumerable<ObjectId>
    {
        private readonly Database database;

        internal AssemblyCollection(Database database)
        {
            this.database = database;
        }

        private static Assembly Find(Database database, string name) =>
            database.Objects.OfType<Assembly>().FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));

        public int Count => database.Objects.OfType<Assembly>().Count();

        public Assembly this[string name] => Find(database, name) ?? throw new ArgumentException("No assembly named " + name);

        // a copy of the source drawing's assembly and its subassemblies, under the new name at the location
        public ObjectId ImportAssembly(string assemblyName, Database sourceDatabase, string sourceAssemblyName, Point3d location)
        {
            if (Find(database, assemblyName) != null)
            {
                throw new ArgumentException("An assembly named " + assemblyName + " already exists");
            }
            Assembly source = Find(sourceDatabase, sourceAssemblyName) ?? throw new ArgumentException("No assembly named " + sourceAssemblyName);
            ObjectId id = database.Add(new Assembly { Name = assemblyName, Description = source.Description, Layer = source.Layer, Location = location }, database.ModelSpaceId);
            foreach (Subassembly sub in sourceDatabase.Objects.OfType<Subassembly>().Where(s => s.AssemblyId == source.ObjectId).ToList())
            {
                ParamStringCollection parameters = new ParamStringCollection();
                parameters.AddRange(sub.ParamsString.Select(p => new ParamString { Key = p.Key, Value = p.Value }));
                database.Add(new Subassembly
                {
                    Name = sub.Name,
                    Description = sub.Description,
                    Layer = sub.Layer,
                    AssemblyId = id,
                    GeometryGenerator = new SubassemblyGenerator { MacroOrClassName = sub.GeometryGenerator.MacroOrClassName },
                    ParamsString = parameters
                }, database.ModelSpaceId);
            }
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator() => database.Objects.OfType<Assembly>().Select(a => a.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    // an expression of a kind of labels: its name and formula
    public partial class Expression : DBObject
    {
        public string Kind { get; set; }
        public string Name { get; set; }
        public string ExpressionString { get; set; }
    }

    public sealed partial class ExpressionCollection
    {
        private readonly Database database;
        private readonly string kind;

        internal ExpressionCollection(Database database, string kind)
        {
            this.database = database;
            this.kind = kind;
        }

        public Expression this[string name] => database.Objects.OfType<Expression>()
            .FirstOrDefault(e => e.Kind == kind && string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("No expression named " + name);
    }

    // the label styles, and the expressions of one kind of labels
    public sealed partial class LabelStyleCollection
    {
        private readonly Database expressionsDatabase;
        private readonly string kind;

        internal LabelStyleCollection(Database database, string kind) : this(database)
        {
            expressionsDatabase = database;
            this.kind = kind;
        }

        public ExpressionCollection Expressions => new ExpressionCollection(expressionsDatabase, kind);
    }

    public sealed partial class LabelStylesRoot
    {
        public LabelStyleCollection GeneralLinkLabelStyles => new LabelStyleCollection(database, "GeneralLink");
        public LabelStyleCollection GeneralMarkerLabelStyles => new LabelStyleCollection(database, "GeneralMarker");
        public LabelStyleCollection GeneralShapeLabelStyles => new LabelStyleCollection(database, "GeneralShape");
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public sealed partial class CivilDocument
    {
        public AssemblyCollection AssemblyCollection => new AssemblyCollection(Database);
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum AnnotativeStates
    {
        NotApplicable = 0,
        True = 1,
        False = 2
    }

    public enum AttachmentPoint
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
        BottomRight = 9
    }

    public partial struct ObjectId
    {
        // the id as a number (a field names the object by it): here its handle
        public IntPtr OldIdPtr => new IntPtr(handle);
    }

    // a field: its code and the value it evaluates to; an object property field reads the property of the object it names
    public partial class Field : DBObject
    {
        public Field()
        {
        }

        public Field(string value)
        {
            FieldCode = value;
        }

        public string FieldCode { get; set; }
        public string Value { get; set; }

        public string GetFieldCode() => FieldCode;

        public void Evaluate()
        {
            // Only object property fields are worked out here, and any other field code simply
            // becomes its own value. AutoCAD evaluates its other kinds of fields too.
            Match match = Regex.Match(FieldCode ?? "", @"AcObjProp Object\(%<\\_ObjId (\d+)>%\)\.(\w+)");
            if (!match.Success)
            {
                Value = FieldCode;
                return;
            }
            // The number in the field code is looked up as a handle, to match OldIdPtr in this
            // stub. In AutoCAD, that number is the object's in-memory id, which is not its handle.
            DBObject target = Database?.Find(long.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture));
            // An object or property that cannot be found gives "####", the text AutoCAD shows for
            // a field it cannot evaluate.
            Value = target?.GetType().GetProperty(match.Groups[2].Value)?.GetValue(target)?.ToString() ?? "####";
        }
    }

    public partial class MText : Entity
    {
        public Point3d Location { get; set; }
        public double TextHeight { get; set; }
        public string Contents { get; set; } = "";
        public AnnotativeStates Annotative { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public ObjectId FieldId { get; set; }

        public bool HasFields => !FieldId.IsNull;

        public ObjectId GetField() => FieldId;

        // the field joins the drawing with the text (which must be in it) and gives the text its value
        public void SetField(Field field)
        {
            if (ObjectId.IsNull)
            {
                throw new AcRx.Exception(AcRx.ErrorStatus.NotApplicable);
            }
            if (field.ObjectId.IsNull)
            {
                Database.Add(field, ObjectId);
            }
            field.Evaluate();
            FieldId = field.ObjectId;
            Contents = field.Value;
        }
    }
}
