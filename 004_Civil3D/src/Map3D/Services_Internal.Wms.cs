/*
 * Finds the active Map 3D project's current display map and builds the XML configuration that an
 * FDO WMS connection reads for one raster feature class. The EPSG overload turns the code into
 * WKT, and that WKT into a Map 3D coordinate-system code, and passes both names to the string
 * overload. That overload writes a DataStore document with three parts: a GML DerivedCRS carrying
 * the code and its WKT, an XML Schema declaring the class with FeatId and Image properties, and a
 * WMS SchemaMapping listing the layers with format, transparency, background and style. The
 * document comes back as UTF-8 bytes. An ArgumentException from any conversion yields an empty
 * array instead, so callers test the length.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Gis.Map;
using Autodesk.Gis.Map.DisplayManagement;
using OSGeo.MapGuide;

namespace DalnoLio.Map3D
{
    internal static partial class Services_Internal
    {
        // the display map of the active drawing's project (the "uidMapElementFolder" of its automap)
        internal static ObjectId FindCurrentMapId()
        {
            // A MapException from creating the manager or reading the map is reported on the
            // command line, and ObjectId.Null is returned, so callers must test IsNull.
            try
            {
                DisplayManager manager = DisplayManager.Create(HostMapApplicationServices.Application.ActiveProject);
                return manager.CurrentMapId(true);
            }
            catch (MapException)
            {
                Utility.ShowMessage("\nUnable to find the current Map.");
                return ObjectId.Null;
            }
        }

        // the FDO WMS configuration document of one raster class, its layers drawn in the system of that EPSG code;
        // empty when the catalog has no such system
        internal static byte[] CreateWmsConfig(int epsgCode, string schemaName, string layerNames, string className, MgColor backgroundColor, bool transparent, string imageFormat, string styleName)
        {
            // One factory serves both conversions: EPSG code to WKT, then WKT to the Map 3D code.
            MgCoordinateSystemFactory factory = new MgCoordinateSystemFactory();
            try
            {
                string wkt = factory.ConvertEpsgCodeToWkt(epsgCode);
                // The invariant culture keeps the "EPSG:" name independent of the current culture.
                // The WKT is used only to find the Map 3D code, which the other overload converts
                // back to WKT.
                return CreateWmsConfig("EPSG:" + epsgCode.ToString(CultureInfo.InvariantCulture), factory.ConvertWktToCoordinateSystemCode(wkt), schemaName, layerNames, className, backgroundColor, transparent, imageFormat, styleName);
            }
            catch (ArgumentException)
            {
                // Same empty result as the other overload, so both failures look alike to the
                // caller.
                return new byte[0];
            }
        }

        // the same for a spatial reference system named as the server names it, and the Map 3D code of that system
        internal static byte[] CreateWmsConfig(string srsName, string coordinateSystemCode, string schemaName, string layerNames, string className, MgColor backgroundColor, bool transparent, string imageFormat, string styleName)
        {
            string wkt;
            try
            {
                wkt = new MgCoordinateSystemFactory().ConvertCoordinateSystemCodeToWkt(coordinateSystemCode);
            }
            catch (ArgumentException)
            {
                return new byte[0];
            }
            // schemaName also becomes an xmlns prefix and a type qualifier below, so it must be a
            // valid XML name.
            XNamespace fdo = "http://fdo.osgeo.org/schemas";
            XNamespace gml = "http://www.opengis.net/gml";
            XNamespace xs = "http://www.w3.org/2001/XMLSchema";
            XNamespace wms = "http://fdowms.osgeo.org/schemas";
            XNamespace target = "http://fdo.osgeo.org/schemas/feature/" + schemaName;
            // The colour is written as six hex digits; for example Red 255, Green 128 and Blue 0
            // give "0xFF8000". SpatialContext repeats srsName, which is also the gml:id of the
            // DerivedCRS, so the raster refers to that system.
            XElement layers = new XElement(wms + "RasterDefinition", new XAttribute("name", "Image"),
                new XElement(wms + "Format", imageFormat),
                new XElement(wms + "Transparent", transparent ? "true" : "false"),
                new XElement(wms + "BackgroundColor", string.Format("0x{0:X2}{1:X2}{2:X2}", backgroundColor.Red, backgroundColor.Green, backgroundColor.Blue)),
                new XElement(wms + "Time", ""),
                new XElement(wms + "Elevation", ""),
                new XElement(wms + "SpatialContext", srsName));
            // Layer names are split on commas and trimmed, so "roads, rivers" gives two Layer
            // elements, "roads" and "rivers", both with the same style. An empty string gives one
            // layer with an empty name.
            foreach (string layerName in layerNames.Split(','))
            {
                layers.Add(new XElement(wms + "Layer", new XAttribute("name", layerName.Trim()), new XElement(wms + "Style", styleName)));
            }
            // The names tie the three parts together. With className "Roads" and schemaName "WMS",
            // the element Roads has type "WMS:RoadsType", and the wms:complexType named RoadsType
            // carries the raster definition for it.
            XDocument config = new XDocument(new XDeclaration("1.0", "UTF-8", null),
                new XElement(fdo + "DataStore",
                    new XAttribute(XNamespace.Xmlns + "fdo", fdo), new XAttribute(XNamespace.Xmlns + "gml", gml), new XAttribute(XNamespace.Xmlns + "xs", xs),
                    new XElement(gml + "DerivedCRS", new XAttribute(gml + "id", srsName),
                        new XElement(gml + "metaDataProperty", new XElement(gml + "GenericMetaData", coordinateSystemCode)),
                        new XElement(gml + "srsName", srsName),
                        new XElement(gml + "validArea", ""),
                        new XElement(gml + "definedByConversion", new XElement(gml + "Conversion", new XElement(gml + "remarks", wkt)))),
                    new XElement(xs + "schema", new XAttribute("targetNamespace", target.NamespaceName), new XAttribute(XNamespace.Xmlns + schemaName, target),
                        new XAttribute("elementFormDefault", "qualified"),
                        new XElement(xs + "element", new XAttribute("name", className), new XAttribute("type", schemaName + ":" + className + "Type"), new XAttribute("abstract", "false")),
                        new XElement(xs + "complexType", new XAttribute("name", className + "Type"), new XAttribute("abstract", "false"),
                            new XElement(xs + "sequence",
                                new XElement(xs + "element", new XAttribute("name", "FeatId"), new XAttribute("type", "xs:string")),
                                new XElement(xs + "element", new XAttribute("name", "Image"), new XAttribute("type", "fdo:RasterPropertyType"),
                                    new XAttribute(fdo + "defaultDataModel", "RGB"), new XAttribute(fdo + "srsName", srsName))))),
                    new XElement(wms + "SchemaMapping", new XAttribute("provider", "OSGeo.WMS.4.2"), new XAttribute("name", schemaName),
                        new XElement(wms + "complexType", new XAttribute("name", className + "Type"), layers))));
            // XDocument.Save writes the writer's Encoding into the XML declaration. A plain
            // StringWriter reports UTF-16, so Utf8Writer makes the declaration say UTF-8, matching
            // the bytes produced by Encoding.UTF8.GetBytes.
            StringBuilder text = new StringBuilder();
            using (System.IO.StringWriter writer = new Utf8Writer(text))
            {
                config.Save(writer);
            }
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        private class Utf8Writer : System.IO.StringWriter
        {
            internal Utf8Writer(StringBuilder text) : base(text, CultureInfo.InvariantCulture)
            {
            }

            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }
    }
}
