// Stand-in for the host's Civil style import (Autodesk.Civil.DatabaseServices.Styles.StyleBase.ExportTo) and the style
// collections Styles.cs reads: point, label and code set styles, and the Civil document of any drawing.
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public enum StyleConflictResolverType
    {
        OverwriteAlways = 0
    }

    public abstract partial class StyleBase
    {
        // copies the styles into the drawing; one of the same kind and name there takes the copy's settings
        public static void ExportTo(ObjectIdCollection objectIds, Database destination, StyleConflictResolverType resolverType)
        {
            // The resolver type is ignored in this stub. A style of the same kind and name in the
            // destination is always replaced. The host's ExportTo resolves that conflict by the
            // resolver it is given.
            destination.WblockCloneObjects(objectIds, ObjectId.Null, new IdMapping(), DuplicateRecordCloning.Replace, false);
        }
    }

    public partial class PointStyle : StyleBase
    {
    }

    public partial class CodeSetStyle : StyleBase
    {
    }

    public sealed partial class PointStyleCollection : StyleCollectionBase<PointStyle>
    {
        internal PointStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class CodeSetStyleCollection : StyleCollectionBase<CodeSetStyle>
    {
        internal CodeSetStyleCollection(Database database) : base(database)
        {
        }
    }

    // the drawing's label styles
    public sealed partial class LabelStyleCollection : StyleCollectionBase<LabelStyle>
    {
        internal LabelStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class LabelStylesPointRoot
    {
        private readonly Database database;

        internal LabelStylesPointRoot(Database database)
        {
            this.database = database;
        }

        public LabelStyleCollection LabelStyles => new LabelStyleCollection(database);
    }

    public sealed partial class LabelStylesRoot
    {
        private readonly Database database;

        internal LabelStylesRoot(Database database)
        {
            this.database = database;
        }

        public LabelStylesPointRoot PointLabelStyles => new LabelStylesPointRoot(database);
    }

    public sealed partial class StylesRoot
    {
        public PointStyleCollection PointStyles => new PointStyleCollection(database);
        public CodeSetStyleCollection CodeSetStyles => new CodeSetStyleCollection(database);
        public LabelStylesRoot LabelStyles => new LabelStylesRoot(database);
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public sealed partial class CivilDocument
    {
        public static CivilDocument GetCivilDocument(Database database) => new CivilDocument(database);
    }
}
