// Stand-in for the host's style export between drawings (Autodesk.Civil.DatabaseServices.Styles.StyleBase.ExportTo):
// styles copied into another drawing by kind and name, with the conflict rule; point styles; the Civil document of a drawing.
using System;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil
{
    public enum StyleConflictResolverType
    {
        Override = 0,
        Rename = 1,
        OverwriteAlways = 2,
        Ignore = 3
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public abstract partial class StyleBase
    {
        // each style goes to the other drawing: one of the same kind and name there is overwritten (OverwriteAlways,
        // Override) or kept (Ignore), or the copy gets a new name (Rename)
        public static void ExportTo(ObjectIdCollection objectIds, Database destinationDatabase, StyleConflictResolverType resolver)
        {
            foreach (ObjectId id in objectIds)
            {
                StyleBase source = (StyleBase)id.GetObject(OpenMode.ForRead);
                PropertyInfo[] properties = DwgFile.SettableProperties(source.GetType()).ToArray();
                StyleBase existing = destinationDatabase.Objects.OfType<StyleBase>().FirstOrDefault(s => s.GetType() == source.GetType()
                    && string.Equals(s.Name, source.Name, StringComparison.OrdinalIgnoreCase) && (s as LabelStyle)?.Kind == (source as LabelStyle)?.Kind);
                if (existing != null && resolver == StyleConflictResolverType.Ignore)
                {
                    continue;
                }
                StyleBase target = existing != null && resolver != StyleConflictResolverType.Rename ? existing : (StyleBase)Activator.CreateInstance(source.GetType(), true);
                foreach (PropertyInfo property in properties)
                {
                    property.SetValue(target, property.GetValue(source));
                }
                if (target != existing)
                {
                    for (int n = 1; existing != null && destinationDatabase.Objects.OfType<StyleBase>().Any(s => s.GetType() == source.GetType() && s.Name == target.Name); n++)
                    {
                        target.Name = source.Name + " (" + n + ")";
                    }
                    destinationDatabase.Add(target, ObjectId.Null);
                }
            }
        }
    }

    public partial class PointStyle : StyleBase
    {
    }

    public sealed partial class PointStyleCollection : StyleCollectionBase<PointStyle>
    {
        internal PointStyleCollection(Database database) : base(database)
        {
        }
    }

    public sealed partial class StylesRoot
    {
        public PointStyleCollection PointStyles => new PointStyleCollection(database);
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public sealed partial class CivilDocument
    {
        public static CivilDocument GetCivilDocument(Database database) => new CivilDocument(database);
    }
}
