// Stand-in for the host's drawing file: the .dwg is XML, one element per object with its type, handle,
// owner and public settable properties (plain values as attributes, lists as child elements); [XmlIgnore] ones are computed, not held.
// The drawing's own (header) values are the root's attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    internal static partial class DwgFile
    {
        private static readonly Dictionary<string, Type> types = typeof(DwgFile).Assembly.GetTypes()
            .Where(t => (t.IsClass || (t.IsValueType && !t.IsEnum)) && !t.IsAbstract && t.IsPublic)
            .GroupBy(t => t.Name)
            .ToDictionary(g => g.Key, g => g.OrderBy(t => t.Namespace.StartsWith("Autodesk.Civil", StringComparison.Ordinal)).First()); // an AutoCAD type before a Civil one of its name

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, PropertyInfo[]> settable = new System.Collections.Concurrent.ConcurrentDictionary<Type, PropertyInfo[]>();

        internal static IEnumerable<PropertyInfo> SettableProperties(Type type) => settable.GetOrAdd(type, t =>
            t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(XmlIgnoreAttribute)))
                .ToArray());

        // the settable properties holding the id of another object
        internal static IEnumerable<PropertyInfo> IdProperties(Type type) => SettableProperties(type).Where(p => p.PropertyType == typeof(ObjectId));

        /// <summary>
        /// Writes the database as one XML document, with header values as the root's attributes and
        /// every object as a child element carrying its handle and owner; the host's .dwg files are
        /// a binary format, not XML.
        /// </summary>
        internal static void Write(Database database, string path)
        {
            XElement root = new XElement("Drawing", WriteItem(database).Attributes());
            foreach (DBObject obj in database.Objects)
            {
                root.Add(WriteItem(obj, new XAttribute("Handle", obj.Handle.ToString()), obj.OwnerId.IsNull ? null : new XAttribute("Owner", obj.OwnerId.Handle.ToString())));
            }
            new XDocument(root).Save(path);
        }

        /// <summary>
        /// Reads the drawing as XML text and rebuilds each object by reflection, by its element
        /// name and settable properties, where the host reads .dwg files as a binary format.
        /// </summary>
        internal static void Read(Database database, string path)
        {
            // a drawing may start with its version line (AC1024: AutoCAD 2010), as a .dwg file starts with its version
            string text = File.ReadAllText(path);
            if (text.StartsWith("AC", StringComparison.Ordinal))
            {
                text = text.Substring(text.IndexOf('\n') + 1);
            }
            XElement root = XDocument.Parse(text).Root;
            foreach (PropertyInfo property in SettableProperties(typeof(Database)).Where(p => root.Attribute(p.Name) != null))
            {
                property.SetValue(database, Parse(database, property.PropertyType, root.Attribute(property.Name).Value));
            }
            foreach (XElement element in root.Elements())
            {
                DBObject obj = (DBObject)ReadItem(database, element);
                database.Add(obj, database.IdOf(ParseHandle((string)element.Attribute("Owner"))), ParseHandle((string)element.Attribute("Handle")));
            }
        }

        private static XElement WriteItem(object item, params XAttribute[] head)
        {
            XElement element = new XElement(item.GetType().Name, head);
            List<XElement> children = new List<XElement>();
            foreach (PropertyInfo property in SettableProperties(item.GetType()))
            {
                object value = property.GetValue(item);
                if (value == null)
                {
                    continue;
                }
                if (value is IList list && !(value is string))
                {
                    if (list.Count == 0)
                    {
                        continue;
                    }
                    children.Add(new XElement(property.Name, list.Cast<object>().Select(i => IsPlain(i.GetType()) ? new XElement(i.GetType().Name, Format(i)) : WriteItem(i))));
                }
                else if (IsPlain(property.PropertyType))
                {
                    element.Add(new XAttribute(property.Name, Format(value)));
                }
                else
                {
                    children.Add(new XElement(property.Name, WriteItem(value)));
                }
            }
            element.Add(children);
            return element;
        }

        private static object ReadItem(Database database, XElement element)
        {
            if (!types.TryGetValue(element.Name.LocalName, out Type type))
            {
                throw new FormatException("Unknown object type in drawing: " + element.Name.LocalName);
            }
            object item = Activator.CreateInstance(type, true);
            foreach (PropertyInfo property in SettableProperties(type))
            {
                XAttribute attribute = element.Attribute(property.Name);
                XElement child = element.Element(property.Name);
                if (attribute != null)
                {
                    property.SetValue(item, Parse(database, property.PropertyType, attribute.Value));
                }
                else if (child != null && typeof(IList).IsAssignableFrom(property.PropertyType))
                {
                    IList list = (IList)(property.GetValue(item) ?? Activator.CreateInstance(property.PropertyType));
                    Type itemType = property.PropertyType.GetInterface(typeof(IList<>).Name)?.GetGenericArguments()[0] ?? typeof(object);
                    foreach (XElement itemElement in child.Elements())
                    {
                        list.Add(IsPlain(itemType) && itemType != typeof(object) ? Parse(database, itemType, itemElement.Value) : ReadItem(database, itemElement));
                    }
                    property.SetValue(item, list);
                }
                else if (child != null)
                {
                    property.SetValue(item, ReadItem(database, child.Elements().First()));
                }
            }
            return item;
        }

        private static bool IsPlain(Type type) =>
            type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object) || type == typeof(Point3d) || type == typeof(Point2d) || type == typeof(Vector3d) || type == typeof(ObjectId);

        private static string Format(object value)
        {
            switch (value)
            {
                case Point3d p:
                    return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", p.X, p.Y, p.Z);
                case Point2d p:
                    return string.Format(CultureInfo.InvariantCulture, "{0},{1}", p.X, p.Y);
                case Vector3d v:
                    return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.X, v.Y, v.Z);
                case ObjectId id:
                    return id.IsNull ? "0" : id.Handle.ToString();
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        private static object Parse(Database database, Type type, string text)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type == typeof(Point3d))
            {
                return Point3d.Parse(text);
            }
            if (type == typeof(Point2d))
            {
                Point3d point = Point3d.Parse(text);
                return new Point2d(point.X, point.Y);
            }
            if (type == typeof(Vector3d))
            {
                return Point3d.Parse(text) - Point3d.Origin;
            }
            if (type == typeof(ObjectId))
            {
                return database.IdOf(ParseHandle(text));
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            if (type == typeof(object))
            {
                return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? (object)number : text;
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static long ParseHandle(string text) => string.IsNullOrEmpty(text) ? 0 : long.Parse(text, NumberStyles.HexNumber);
    }
}
