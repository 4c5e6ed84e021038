// Stand-in for the host's Civil styles (Autodesk.Civil.DatabaseServices.Styles): styles and label sets held in the drawing, found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.DatabaseServices.Styles
{
    // a named style held in the drawing
    public abstract partial class StyleBase : DBObject
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public partial class AlignmentStyle : StyleBase
    {
    }

    public partial class ProfileViewStyle : StyleBase
    {
    }

    public partial class ProfileViewBandSetStyle : StyleBase
    {
    }

    public partial class PipeStyle : StyleBase
    {
    }

    public partial class StructureStyle : StyleBase
    {
    }

    // a label style (the item of a label set)
    public partial class LabelStyle : StyleBase
    {
    }

    public enum ProfileDisplayStyleProfileType
    {
        Line = 0,
        LineExtensions = 1,
        Curve = 2,
        ParabolicCurveExtensions = 3,
        SymmetricalParabola = 4,
        AsymmetricalParabola = 5,
        CurveExtensions = 6
    }

    // whether one component of a style is drawn
    public partial class DisplayStyle
    {
        public string Component { get; set; }
        public bool Visible { get; set; } = true;
    }

    // a profile style: its components drawn or not (a component not held yet is drawn)
    public partial class ProfileStyle : StyleBase
    {
        public List<DisplayStyle> DisplayStylesProfile { get; set; } = new List<DisplayStyle>();

        public DisplayStyle GetDisplayStyleProfile(ProfileDisplayStyleProfileType type)
        {
            // A component that is not yet in the list is created here on first request and is
            // drawn by default. The host's profile style already holds every component with its
            // own visibility setting.
            DisplayStyle style = DisplayStylesProfile.FirstOrDefault(s => s.Component == type.ToString());
            if (style == null)
            {
                style = new DisplayStyle { Component = type.ToString() };
                DisplayStylesProfile.Add(style);
            }
            return style;
        }
    }

    // the kind of label a label set item makes
    public enum LabelStyleType
    {
        ProfileLine = 0,
        ProfileCrestCurve = 1,
        ProfileSagCurve = 2,
        ProfileGradeBreak = 3,
        ProfileMajorStation = 4,
        ProfileMinorStation = 5,
        ProfileHorizontalGeometryPoint = 6,
        AlignmentMajorStation = 10,
        AlignmentMinorStation = 11,
        AlignmentGeometryPoint = 12
    }

    // one label of a label set: its kind and its label style
    public partial class LabelSetItem
    {
        public LabelStyleType LabelStyleType { get; set; }
        public ObjectId LabelStyleId { get; set; }
    }

    // a set of labels applied together, in order
    public abstract partial class LabelSetStyle : StyleBase, IEnumerable<LabelSetItem>
    {
        public List<LabelSetItem> Items { get; set; } = new List<LabelSetItem>();

        public int Count => Items.Count;

        public LabelSetItem this[int index] => Items[index];

        public IEnumerator<LabelSetItem> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class AlignmentLabelSetStyle : LabelSetStyle
    {
    }

    public partial class ProfileLabelSetStyle : LabelSetStyle
    {
    }

    // the drawing's styles of one kind, in the order they were added: by index or by name (any case)
    public abstract partial class StyleCollectionBase<T> : IEnumerable<ObjectId> where T : StyleBase, new()
    {
        private readonly Database database;

        internal StyleCollectionBase(Database database)
        {
            this.database = database;
        }

        private IEnumerable<T> Styles => database.Objects.OfType<T>();

        public override int Count => Styles.Count();

        public override ObjectId this[int index]
        {
            get
            {
                T style = Styles.ElementAtOrDefault(index);
                if (style == null)
                {
                    throw new ArgumentOutOfRangeException(nameof(index), "No " + typeof(T).Name + " at " + index);
                }
                return style.ObjectId;
            }
        }

        public ObjectId this[string name] =>
            Find(name)?.ObjectId ?? throw new ArgumentException("No " + typeof(T).Name + " named " + name);

        public bool Contains(string name) => Find(name) != null;

        public bool Contains(ObjectId id) => Styles.Any(s => s.ObjectId == id);

        // a new style of this kind, held in the drawing
        public ObjectId Add(string name)
        {
            if (Contains(name))
            {
                throw new ArgumentException("A " + typeof(T).Name + " named " + name + " already exists");
            }
            return database.Add(new T { Name = name }, ObjectId.Null);
        }

        private T Find(string name) => Styles.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<ObjectId> GetEnumerator() => Styles.Select(s => s.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed partial class AlignmentStyleCollection : StyleCollectionBase<AlignmentStyle>
    {
        internal AlignmentStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class ProfileStyleCollection : StyleCollectionBase<ProfileStyle>
    {
        internal ProfileStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class ProfileViewStyleCollection : StyleCollectionBase<ProfileViewStyle>
    {
        internal ProfileViewStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class ProfileViewBandSetStyleCollection : StyleCollectionBase<ProfileViewBandSetStyle>
    {
        internal ProfileViewBandSetStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class PipeStyleCollection : StyleCollectionBase<PipeStyle>
    {
        internal PipeStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class StructureStyleCollection : StyleCollectionBase<StructureStyle>
    {
        internal StructureStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class AlignmentLabelSetStyleCollection : StyleCollectionBase<AlignmentLabelSetStyle>
    {
        internal AlignmentLabelSetStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class ProfileLabelSetStyleCollection : StyleCollectionBase<ProfileLabelSetStyle>
    {
        internal ProfileLabelSetStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class LabelSetStylesRoot
    {
        private readonly Database database;

        internal LabelSetStylesRoot(Database database)
        {
            this.database = database;
        }

        public AlignmentLabelSetStyleCollection AlignmentLabelSetStyles => new AlignmentLabelSetStyleCollection(database);
        public ProfileLabelSetStyleCollection ProfileLabelSetStyles => new ProfileLabelSetStyleCollection(database);
    }

    // the drawing's styles by kind
    public sealed partial class StylesRoot
    {
        private readonly Database database;

        internal StylesRoot(Database database)
        {
            this.database = database;
        }

        public AlignmentStyleCollection AlignmentStyles => new AlignmentStyleCollection(database);
        public ProfileStyleCollection ProfileStyles => new ProfileStyleCollection(database);
        public ProfileViewStyleCollection ProfileViewStyles => new ProfileViewStyleCollection(database);
        public ProfileViewBandSetStyleCollection ProfileViewBandSetStyles => new ProfileViewBandSetStyleCollection(database);
        public PipeStyleCollection PipeStyles => new PipeStyleCollection(database);
        public StructureStyleCollection StructureStyles => new StructureStyleCollection(database);
        public LabelSetStylesRoot LabelSetStyles => new LabelSetStylesRoot(database);
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public sealed partial class CivilDocument
    {
        public StylesRoot Styles => new StylesRoot(Database);
    }
}
