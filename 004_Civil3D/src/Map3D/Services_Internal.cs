/*
 * Connects the drawing to the map platform's resource and feature services: it lists the current
 * map's layers, writes a WMS feature source and raster layer definitions into the Library
 * repository, and reads or rewrites the grid styling of raster layers. Layer styling always
 * follows one round trip: fetch the stored XML, parse it into the LayerDefinition object model,
 * change it, serialize it, convert it to UTF-8 bytes and store it with SetResource. The
 * display-settings methods share a dictionary keyed "opacity", "brightness", "contrast" and
 * "color", and they read the single scale range and colour rule that
 * CreateRasterLayerDefinitionXml builds. MoveElementToTop depends on FindElementId and
 * FindTopElementId, and each of these resolves the element folder through FindCurrentMapId in its
 * own transaction. Other helpers convert coordinates through the coordinate system catalog, parse
 * an image-service JSON reply, attach or detach drawings, and query attached drawings for images.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Gis.Map;
using Autodesk.Gis.Map.Constants;
using Autodesk.Gis.Map.DisplayManagement;
using Autodesk.Gis.Map.Platform;
using Autodesk.Gis.Map.Project;
using Autodesk.Gis.Map.Query;
using Autodesk.Gis.Map.Utilities;
using Autodesk.Gis.ObjectModels.FeatureSource;
using Autodesk.Gis.ObjectModels.LayerDefinition;
using OSGeo.MapGuide;
using Line = Autodesk.AutoCAD.DatabaseServices.Line;
using Path = System.IO.Path;

namespace DalnoLio.Map3D
{
    internal static partial class Services_Internal
    {
        /// <summary>
        /// Returns the layer names in the order the current map's layer collection enumerates them.
        /// Group paths are not added, so a layer nested in a group appears under its plain name.
        /// </summary>
        internal static List<string> GetMapLayerList()
        {
            MgLayerCollection layers = AcMapMap.GetCurrentMap().GetLayers();
            List<string> names = new List<string>();
            foreach (MgLayerBase layer in layers)
            {
                names.Add(layer.Name);
            }
            return names;
        }


        internal static bool ConnectWMS(string url, string connectionName, string configFile)
        {
            //create connection to WMS
            AcMapFeatureService fsService = AcMapServiceFactory.GetService(MgServiceType.FeatureService) as AcMapFeatureService;
            AcMapResourceService resourceService = AcMapServiceFactory.GetService(MgServiceType.ResourceService) as AcMapResourceService;
            // Because the identifier has no folder, AddRasterLayerToMap later places layer
            // definitions for this source at the Library root.
            MgResourceIdentifier resourceId = new MgResourceIdentifier("Library://" + connectionName + ".FeatureSource");
            FeatureSource fs = new FeatureSource();
            // The provider name selects the WMS provider, and the server URL goes in the
            // FeatureServer parameter. The credential and proxy parameters are present but empty.
            fs.Provider = "OSGeo.WMS.4.2";
            NameValuePair par = new NameValuePair();
            par.Name = "FeatureServer";
            par.Value = url;
            fs.Parameters.Add(par);
            par = new NameValuePair();
            par.Name = "Password";
            par.Value = "";
            fs.Parameters.Add(par);
            par = new NameValuePair();
            par.Name = "ProxyServerPort";
            par.Value = "";
            fs.Parameters.Add(par);
            par = new NameValuePair();
            par.Name = "Username";
            par.Value = "";
            fs.Parameters.Add(par);
            par = new NameValuePair();
            par.Name = "ProxyServerUsername";
            par.Value = "";
            fs.Parameters.Add(par);
            par = new NameValuePair();
            par.Name = "ProxyServerPassword";
            par.Value = "";
            fs.Parameters.Add(par);
            par = new NameValuePair();
            par.Name = "ProxyServerName";
            par.Value = "";
            fs.Parameters.Add(par);
            fs.LongTransaction = "";
            // Holds the caller's configuration document text or reference as given. It is
            // serialized with the other fields.
            fs.ConfigurationDocument = configFile;
            //write to repository; need to encode with UTF-8, since using .NET string objects here leads to issues with the path encoding
            byte[] uc = Encoding.Unicode.GetBytes(fs.Serialize(false));
            byte[] uf8 = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, uc);
            // The byte source is told the UTF-8 length explicitly. SetResource receives its reader
            // with a null header.
            MgByteSource data = new MgByteSource(uf8, uf8.Length);
            resourceService.SetResource(resourceId, data.GetReader(), null);

            // Stays false on a failed test, so callers must not query the source unless this
            // returns true.
            bool connectionSucess = false;
            //test the connection
            if (fsService.TestConnection(resourceId))
            {
                connectionSucess = true;
                fsService.BindConnection(resourceId); // *always* call this method before executing queries or calling MgFeatureReader's methods
            }
            return connectionSucess;
        }

        /// <summary>
        /// Streams the XML at url and returns the text of the first element named Abstract that
        /// sits at depth 3, where the root element has depth 0. Returns an empty string when no
        /// such element exists. The name match is exact, so a prefixed name such as "wms:Abstract"
        /// would not match.
        /// </summary>
        internal static string GetWMSAbstract(string url)
        {
            //use xml reader to parse the wms info page; the length of the WMS server abstract will vary,
            //so look for the correct element; all WMS servers seem to have 5 levels or nodes
            XmlTextReader reader = new XmlTextReader(url);
            // Ignoring the DTD lets the reader skip a DOCTYPE declaration without fetching or
            // validating it.
            reader.DtdProcessing = DtdProcessing.Ignore;
            while (reader.Read())
            {
                // Abstract elements at other depths are skipped, so only the one at the expected
                // nesting level is returned.
                if (reader.Name == "Abstract" && reader.Depth == 3)
                {
                    return reader.ReadElementContentAsString();
                }
            }
            return "";
        }


        /// <summary>
        /// Returns an empty dictionary when the exact name is not in the current map's layer
        /// collection. Otherwise it returns four entries in the format that SetLayerDisplaySettings
        /// accepts.
        /// </summary>
        internal static Dictionary<string, double> GetRasterLayerDisplaySettings(string layerName)
        {
            //Layer could be in a subgroup, if so pass in full path opacity, color, grayscale,brightness, contrast
            Dictionary<string, double> settings = new Dictionary<string, double>();
            MgLayerCollection layers = AcMapMap.GetCurrentMap().GetLayers();
            MgResourceService resourceService = AcMapServiceFactory.GetService(MgServiceType.ResourceService) as MgResourceService;
            if (layers.Contains(layerName))
            {
                // The layer must be a grid layer with at least one scale range and one colour
                // rule. The cast and the [0] indexes below depend on the structure that
                // CreateRasterLayerDefinitionXml writes.
                MgResourceIdentifier reStyleId = layers.GetItem(layerName).GetLayerDefinition();
                LayerDefinition defn = new LayerDefinition(resourceService.GetResourceContent(reStyleId).ToString());
                GridLayerDefinition gLayerDefn = defn.BaseLayerDefinition as GridLayerDefinition;
                // Only the first scale range is inspected, which is the only range
                // CreateRasterLayerDefinitionXml creates.
                GridColorStylization style = gLayerDefn.GridScaleRanges[0].ColorStyle;
                settings.Add("opacity", gLayerDefn.Opacity);
                settings.Add("brightness", style.BrightnessFactor);
                settings.Add("contrast", style.ContrastFactor);
                //since we are setting this value for existing layers the same as the new named layer, it should not be possible 
                //to have grayscale and color raster layers in the same session unless the user restarts the session
                if (style.ColorRules[0].Color.Band == "1")
                {
                    // A colour rule with Band "1" is reported as color 1. Any other value becomes
                    // 0, which SetLayerDisplaySettings treats as grayscale.
                    settings.Add("color", 1);
                }
                else
                {
                    settings.Add("color", 0);
                }
            }
            return settings;
        }


        /// <summary>
        /// Needs the "color", "opacity", "brightness" and "contrast" keys whenever the layer
        /// exists, otherwise the indexer throws KeyNotFoundException. When the layer is absent
        /// nothing is written, and only the collection is disposed.
        /// </summary>
        internal static void SetLayerDisplaySettings(string layerName, Dictionary<string, double> settings, bool refreshLayer)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            MgLayerCollection col = AcMapMap.GetCurrentMap().GetLayers();
            MgResourceService resourceService = AcMapServiceFactory.GetService(MgServiceType.ResourceService) as MgResourceService;
            if (col.Contains(layerName))
            {
                MgLayerBase layer = col.GetItem(layerName);
                MgResourceIdentifier reStyleId = layer.GetLayerDefinition();
                LayerDefinition defn = new LayerDefinition(resourceService.GetResourceContent(reStyleId).ToString());
                GridLayerDefinition gLayerDefn = defn.BaseLayerDefinition as GridLayerDefinition;
                GridColorStylization style = gLayerDefn.GridScaleRanges[0].ColorStyle;
                GridColor color = style.ColorRules[0].Color;
                // The comparison is exact, so only a stored 0 selects grayscale. Values such as
                // 0.5 or 2 follow the colour branch.
                if (settings["color"] == 0) //gray scale
                {
                    //https://help.autodesk.com/view/MAPDEV/2017/ENU/?guid=GUID-A444F3C9-B63C-4C12-9D15-59FD36538580
                    GridColorBands newBand = new GridColorBands();
                    // One ChannelBand instance is shared by the red, green and blue channels. Each
                    // channel therefore reads band "1" over the same range, which renders a single
                    // band as gray.
                    ChannelBand channelBand = new ChannelBand();
                    channelBand.Band = "1";
                    // The high bound is uint.MaxValue, which is 4294967295, converted to the
                    // double 4294967295.0. With a low bound of 0, the range covers every 32-bit
                    // unsigned value.
                    channelBand.HighBand = Convert.ToDouble(uint.MaxValue);
                    channelBand.LowBand = 0;
                    newBand.BlueBand = channelBand;
                    newBand.GreenBand = channelBand;
                    newBand.RedBand = channelBand;
                    color.Bands = newBand;
                }
                else
                {
                    // The colour branch clears any grayscale channel mapping and selects band "1".
                    // This is the same form that CreateRasterLayerDefinitionXml produces.
                    color.Bands = null;
                    color.Band = "1";
                }
                gLayerDefn.Opacity = settings["opacity"];//takes values 0 to 1
                style.BrightnessFactor = settings["brightness"]; //expects -1 to 1
                style.ContrastFactor = settings["contrast"]; //expects 0 to 10?
                //have to convert back to UTF-8 to match byte source format
                byte[] bufferContent = Encoding.Unicode.GetBytes(defn.Serialize(false));
                byte[] tf8 = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, bufferContent);
                MgByteSource byteSource = new MgByteSource(tf8, tf8.Length);
                // The new XML replaces the resource at the layer's LayerDefinition identifier, the
                // definition the layer was loaded from above.
                resourceService.SetResource(layer.LayerDefinition, byteSource.GetReader(), null);
            }
            col.Dispose();
        }

        /// <summary>
        /// Adds one layer for every class in every schema of the feature source, and each layer
        /// receives the same layerName. Every call derives the same definition identifier from that
        /// name, so each class overwrites the previous class's LayerDefinition resource. For
        /// example, two classes produce two map layers named layerName.
        /// </summary>
        internal static List<MgLayerBase> AddAllRasterLayersToMap(MgResourceIdentifier featureSourceId, string layerName)
        {
            MgFeatureService service = Autodesk.Gis.Map.Platform.Utils.Util.FeatureService;
            List<MgLayerBase> mgLayerList = new List<MgLayerBase>();
            foreach (string schemaName in (StringCollection)service.GetSchemas(featureSourceId))
            {
                foreach (string className in (StringCollection)service.GetClasses(featureSourceId, schemaName))
                {
                    MgLayerBase layer = AddRasterLayerToMap(featureSourceId, schemaName, className, layerName);
                    // Only non-null layers are collected, so the list can be shorter than the
                    // number of classes.
                    if (layer != null) mgLayerList.Add(layer);
                }
            }
            return mgLayerList;
        }

        /// <summary>
        /// Writes a raster layer definition next to the feature source, creates a map layer from it
        /// and adds that layer to the current map. Returns the created layer.
        /// </summary>
        internal static MgLayerBase AddRasterLayerToMap(MgResourceIdentifier featureSourceId, string schemaName, string className, string layerName)
        {

            AcMapMap map = Autodesk.Gis.Map.Platform.AcMapMap.GetCurrentMap();
            //create a new layer definition in the resource service dir
            string temp = featureSourceId.ToString();
            int i = temp.LastIndexOf('/');
            MgResourceIdentifier layerDefId = new MgResourceIdentifier(temp.Substring(0, (i + 1)) + layerName + ".LayerDefinition");
            // Feature names are qualified as "schema:class", for example "WMS:Roads". The same
            // string is set as the layer's feature class name below.
            byte[] bytes = Autodesk.Gis.Map.Platform.Utils.Util.StringToBytes(CreateRasterLayerDefinitionXml(featureSourceId, schemaName + ":" + className));
            MgByteSource source = new MgByteSource(bytes, bytes.Length);
            // The definition must be stored before AcMapLayer.Create, because Create loads the
            // layer from this identifier.
            Autodesk.Gis.Map.Platform.Utils.Util.ResourceService.SetResource(layerDefId, source.GetReader(), null);
            //setup the Layer, with layerName as the new layer name
            AcMapLayer mapLayer = AcMapLayer.Create(layerDefId, Autodesk.Gis.Map.Platform.Utils.Util.ResourceService);
            AcMapLayer mapLayer2 = mapLayer as AcMapLayer;
            mapLayer2.SetName(layerName);
            mapLayer2.Name = layerName;
            mapLayer2.SetFeatureClassName(schemaName + ":" + className);
            MgLayerCollection layers = map.GetLayers();
            layers.Add(mapLayer2);
            // Only the collection wrapper is disposed after adding. The layer itself is returned
            // to the caller.
            layers.Dispose();
            return mapLayer;

        }

        /// <summary>
        /// Builds the smallest grid layer definition these helpers rely on. It has one scale range
        /// with RebuildFactor 1 and one colour rule with an empty legend label and Band "1", so the
        /// layer starts in the state the other methods report as colour.
        /// </summary>
        internal static string CreateRasterLayerDefinitionXml(MgResourceIdentifier featureSourceId, string featureName)
        {
            // create a basic Grid LayerDefinition in the MDF
            LayerDefinition layerDefn = new LayerDefinition();
            layerDefn.BaseLayerDefinition = new GridLayerDefinition();
            GridLayerDefinition gLayerDefn = layerDefn.BaseLayerDefinition as GridLayerDefinition;
            gLayerDefn.ResourceId = featureSourceId.ToString();
            gLayerDefn.FeatureName = featureName;
            // Geometry names the feature class property that supplies the raster, and it is fixed
            // here as "Image".
            gLayerDefn.Geometry = "Image";
            //grayscale or color stylization
            GridScaleRangeCollection rangeCol = new GridScaleRangeCollection();
            gLayerDefn.GridScaleRanges = rangeCol;
            rangeCol.Add(new GridScaleRange());
            rangeCol[0].ColorStyle = new GridColorStylization();
            rangeCol[0].ColorStyle.ColorRules = new GridColorRuleCollection();
            rangeCol[0].ColorStyle.ColorRules.Add(new GridColorRule());
            rangeCol[0].ColorStyle.ColorRules[0].LegendLabel = "";
            rangeCol[0].ColorStyle.ColorRules[0].Color = new GridColor();
            rangeCol[0].ColorStyle.ColorRules[0].Color.Band = "1";
            rangeCol[0].RebuildFactor = 1;
            return layerDefn.Serialize(false);
        }

        /// <summary>
        /// Looks through the current map's element folder for the first Element whose name equals
        /// elementName. The match is exact and case-sensitive, so among duplicate names the first
        /// one in iteration order wins. Returns ObjectId.Null, after a message, when no map exists,
        /// no element matches or the map cannot be opened.
        /// </summary>
        private static ObjectId FindElementId(string elementName)
        {
            ObjectId elementId = ObjectId.Null;
            // get the "uidMapElementFolder" view object for the automap
            ObjectId elementFolderId = FindCurrentMapId();
            if (elementFolderId.IsNull)
            {
                return elementId;
            }
            try
            {
                // open it
                using (Transaction tr = Utility.TransactionManager.StartTransaction())
                {
                    Map elementFolder = ((Map)tr.GetObject(elementFolderId, OpenMode.ForRead));

                    // get an iterator on the contents of the folder
                    System.Collections.IEnumerator itr = elementFolder.NewIterator(true, true);

                    // find the right element
                    while (itr.MoveNext())
                    {
                        ObjectId nextItemId = (ObjectId)itr.Current;
                        Item item = (Item)tr.GetObject(nextItemId, OpenMode.ForRead);
                        // Accepts Element and any subclass of it, so items of other types in the
                        // folder are skipped whatever their name.
                        if (item.GetType().Equals(typeof(Element)) ||
                             item.GetType().IsSubclassOf(typeof(Element)))
                        {
                            if (item.Name.Equals(elementName))
                            {
                                elementId = item.ObjectId;
                                break;
                            }
                        }
                    }
                    // The message is printed only after the whole folder was searched without a
                    // match.
                    if (elementId.IsNull)
                    {
                        Utility.ShowMessage(
                            string.Format("\nUnable to find the object ID for element {0}.", elementName));
                    }
                    // Only reads happen here, so committing just closes the transaction.
                    tr.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                Utility.ShowMessage("\nUnable to open the current Map for read.");
            }

            return elementId;
        }

        /// <summary>
        /// Returns the first Element in the folder's iteration order, which MoveElementToTop treats
        /// as the top of the draw order. A folder without elements yields ObjectId.Null and a
        /// message.
        /// </summary>
        private static ObjectId FindTopElementId()
        {
            ObjectId elementId = ObjectId.Null;
            // get the "uidMapElementFolder" view object for the automap
            ObjectId elementFolderId = FindCurrentMapId();
            if (elementFolderId.IsNull)
            {
                return elementId;
            }
            try
            {
                // open it
                using (Transaction tr = Utility.TransactionManager.StartTransaction())
                {
                    Map elementFolder = ((Map)tr.GetObject(elementFolderId, OpenMode.ForRead));
                    // get an iterator on the contents of the folder
                    System.Collections.IEnumerator itr = elementFolder.NewIterator(true, true);

                    // find the right element
                    while (itr.MoveNext())
                    {
                        ObjectId nextItemId = (ObjectId)itr.Current;
                        Item item = (Item)tr.GetObject(nextItemId, OpenMode.ForRead);
                        if (item.GetType().Equals(typeof(Element)) ||
                             item.GetType().IsSubclassOf(typeof(Element)))
                        {
                            elementId = item.ObjectId;
                            break;
                        }
                    }
                    if (elementId.IsNull)
                    {
                        Utility.ShowMessage(
                            string.Format("\nUnable to find the top element object ID"));
                    }
                    tr.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                Utility.ShowMessage("\nUnable to open the current Map for read.");
            }
            return elementId;
        }

        /// <summary>
        /// Moves the named element in front of the folder's first element and returns true only
        /// after MoveItem and Commit both complete. It returns false, with no message of its own,
        /// when there is no current map, the element is not found, or no top element exists.
        /// </summary>
        internal static bool MoveElementToTop(string elementName)
        {
            bool success = false;
            // get the "uidMapElementFolder" view object for the automap
            ObjectId elementFolderId = FindCurrentMapId();
            if (elementFolderId.IsNull)
            {
                return success;
            }

            // find the element ID
            ObjectId elementId = FindElementId(elementName);
            if (elementId.IsNull)
            {
                return success;
            }

            // find the top element ID
            ObjectId topElementId = FindTopElementId();

            // find the moveBeforeObject's iterator
            if (!topElementId.IsNull)
            {
                // The two lookups above used read-only transactions that are already closed. This
                // transaction opens the folder for write so MoveItem can reorder it.
                try
                {
                    // open the element folder
                    using (Transaction tr = Utility.TransactionManager.StartTransaction())
                    {
                        Map elementFolder = ((Map)tr.GetObject(elementFolderId, OpenMode.ForWrite));
                        System.Collections.IEnumerator itr = elementFolder.NewIterator(true, true);
                        while (itr.MoveNext())
                        {
                            // The loop stops with the iterator positioned on the top element.
                            // MoveItem uses that position as the place to insert before.
                            if ((ObjectId)itr.Current == topElementId)
                            {
                                break;
                            }
                        }
                        System.Collections.IEnumerator moveBeforeObjectItr = itr;

                        // call it's MoveItem function to move the element correctly
                        elementFolder.MoveItem(elementId, moveBeforeObjectItr);
                        tr.Commit();
                        success = true;
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception)
                {
                    Utility.ShowMessage("\nFailed to move element.");
                }
            }
            return success;
        }

        /// <summary>
        /// Transforms one point between coordinate systems identified by their codes. If either
        /// code is missing from the dictionary, an alert is shown and Point2d.Origin (0,0) is
        /// returned, so callers cannot tell that case from a real result at the origin. Errors from
        /// the transform itself are not caught.
        /// </summary>
        internal static Point2d TransformPoint(double x, double y, string srcCSCode, string destCSCode)
        {
            MgCoordinateSystemFactory factory = new MgCoordinateSystemFactory();
            MgCoordinateSystemDictionary dictionary = factory.GetCatalog().GetCoordinateSystemDictionary();
            Point2d res = Point2d.Origin;
            MgCoordinateSystem from;
            try
            {
                // Any exception from the lookup is treated as a missing code, whatever its actual
                // cause.
                from = dictionary.GetCoordinateSystem(srcCSCode);
            }
            catch
            {
                Application.ShowAlertDialog("Coordinate system library does not contain " + srcCSCode + ".");
                return res;
            }
            MgCoordinateSystem to;
            try
            {
                to = dictionary.GetCoordinateSystem(destCSCode);
            }
            catch
            {
                Application.ShowAlertDialog("Coordinate system library does not contain " + destCSCode + ".");
                return res;
            }
            MgCoordinate outPosition = factory.GetTransform(from, to).Transform(x, y);
            res = new Point2d(outPosition.X, outPosition.Y);
            return res;
        }

        /// <summary>
        /// Returns longitude in X and latitude in Y. An unknown csCode throws from
        /// GetCoordinateSystem, and nothing here catches it. Every catalog object created here is
        /// disposed before returning.
        /// </summary>
        internal static Point2d ConvertXYToLongLat(string csCode, double x, double y)
        {
            MgCoordinateSystemFactory factory = new MgCoordinateSystemFactory();
            MgCoordinateSystemCatalog catalog = factory.GetCatalog();
            MgCoordinateSystemDictionary dictionary = catalog.GetCoordinateSystemDictionary();
            MgCoordinateSystem cs = dictionary.GetCoordinateSystem(csCode);
            MgCoordinate longLat = cs.ConvertToLonLat(x, y);
            Point2d res = new Point2d(longLat.X, longLat.Y);
            longLat.Dispose();
            cs.Dispose();
            dictionary.Dispose();
            catalog.Dispose();
            factory.Dispose();
            return res;
        }

        /// <summary>
        /// Takes longitude first and latitude second, the reverse of the usual "lat, long" wording.
        /// Returns projected X and Y in the units of csCode.
        /// </summary>
        internal static Point2d ConvertLongLatToXY(string csCode, double lo, double la)
        {
            MgCoordinateSystemFactory factory = new MgCoordinateSystemFactory();
            MgCoordinateSystemCatalog catalog = factory.GetCatalog();
            MgCoordinateSystemDictionary dictionary = catalog.GetCoordinateSystemDictionary();
            MgCoordinateSystem cs = dictionary.GetCoordinateSystem(csCode);
            MgCoordinate xy = cs.ConvertFromLonLat(lo, la);
            Point2d res = new Point2d(xy.X, xy.Y);
            xy.Dispose();
            cs.Dispose();
            dictionary.Dispose();
            catalog.Dispose();
            factory.Dispose();
            return res;
        }

        /// <summary>
        /// Reports "Color" when the layer's first colour rule uses Band "1" and "Grayscale"
        /// otherwise. When no layer has that name, the initial value of state is returned. Every
        /// layer is scanned, so with duplicate names the last match decides.
        /// </summary>
        internal static string GetMapImageColorState(string layerName)
        {
            string state = "Unknowwn";
            MgLayerCollection col = AcMapMap.GetCurrentMap().GetLayers();
            MgResourceService resourceService = AcMapServiceFactory.GetService(MgServiceType.ResourceService) as MgResourceService;
            foreach (MgLayerBase lal in col)
            {
                if (lal.Name == layerName)
                {
                    MgResourceIdentifier layerDefnResource = lal.GetLayerDefinition();
                    LayerDefinition defn = new LayerDefinition(resourceService.GetResourceContent(layerDefnResource).ToString());
                    GridLayerDefinition gldefn = defn.BaseLayerDefinition as GridLayerDefinition;
                    GridScaleRange scaleRange = gldefn.GridScaleRanges[0];
                    // The rule is the same one GetRasterLayerDisplaySettings uses, so both methods
                    // always agree on a layer.
                    if (scaleRange.ColorStyle.ColorRules[0].Color.Band == "1")
                    {
                        state = "Color";
                    }
                    else
                    {
                        state = "Grayscale";
                    }
                }
            }
            col.Dispose();
            return state;
        }

        /// <summary>
        /// Returns the EPSG number that the catalog stores for the given coordinate system code. An
        /// unknown code throws from GetCoordinateSystem.
        /// </summary>
        internal static int GetEPSGCode(string systemCode)
        {
            MgCoordinateSystemFactory factory = new MgCoordinateSystemFactory();
            MgCoordinateSystemCatalog catalog = factory.GetCatalog();
            MgCoordinateSystemDictionary dictionary = catalog.GetCoordinateSystemDictionary();
            MgCoordinateSystem cs = dictionary.GetCoordinateSystem(systemCode);
            return cs.EpsgCode;
        }

        /// <summary>
        /// Transforms an axis-aligned box and returns the bounds of the transformed shape together
        /// with how far it turned from north, in radians. The rectangle becomes a closed five-point
        /// ring so the whole polygon is projected. An unknown code throws, and the partly filled
        /// dictionary is never returned.
        /// </summary>
        internal static Dictionary<string, double> TransformEnvelope(double minX,
            double minY,
            double maxX,
            double maxY,
            string srcCSCode,
            string destCSCode)
        {
            // These defaults hold the inputs with no rotation. Each key is overwritten below once
            // the transform succeeds.
            Dictionary<string, double> res = new Dictionary<string, double>()
            {
                {"xmin", minX },{ "ymin", minY }, { "xmax", maxX }, {"ymax", maxY }, { "rotation", 0 }
            };
            MgGeometryFactory factory = new MgGeometryFactory();
            MgCoordinateCollection cc = new MgCoordinateCollection();
            // The ring starts at the lower-left corner and goes up the left edge first. The
            // rotation computed below depends on that order.
            cc.Add(factory.CreateCoordinateXY(minX, minY));
            cc.Add(factory.CreateCoordinateXY(minX, maxY));
            cc.Add(factory.CreateCoordinateXY(maxX, maxY));
            cc.Add(factory.CreateCoordinateXY(maxX, minY));
            cc.Add(factory.CreateCoordinateXY(minX, minY));
            MgLinearRing lr = factory.CreateLinearRing(cc);
            MgPolygon pl = factory.CreatePolygon(lr, new MgLinearRingCollection());
            MgEnvelope env = new MgEnvelope(minX, minY, maxX, maxY);//no rotation so this is the same as the above
            MgCoordinateSystemFactory mgFactory = new MgCoordinateSystemFactory();
            MgCoordinateSystemCatalog mgCatalog = mgFactory.GetCatalog();
            MgCoordinateSystemDictionary dictionary = mgCatalog.GetCoordinateSystemDictionary();
            MgCoordinateSystem sourceCs = dictionary.GetCoordinateSystem(srcCSCode);
            MgCoordinateSystem destCs = dictionary.GetCoordinateSystem(destCSCode);
            MgCoordinateSystemTransform transform = mgFactory.GetTransform(sourceCs, destCs);
            MgPolygon derStuff = (MgPolygon)pl.Transform(transform);
            MgCoordinateIterator cci = derStuff.Coordinates;
            // After the two MoveNext calls, mgc1 is the transformed (minX,minY) and mgc2 is the
            // transformed (minX,maxY), which are the ends of the left edge.
            cci.MoveNext();
            MgCoordinate mgc1 = cci.GetCurrent();
            cci.MoveNext();
            MgCoordinate mgc2 = cci.GetCurrent();
            Vector2d vec = new Point2d(mgc1.X, mgc1.Y).GetVectorTo(new Point2d(mgc2.X, mgc2.Y));
            // Vector2d.Angle is measured from the X axis, so an edge still pointing north has
            // angle π/2 and rotation 0. An edge at 100° gives about +0.1745 rad, and one at 80°
            // gives about -0.1745 rad.
            double rotationFromNorth = (vec.Angle - Math.PI / 2);
            res["rotation"] = rotationFromNorth;

            // The envelope is axis-aligned in the destination system. When the shape is rotated it
            // encloses the tilted box, so it is larger than the original extent.
            MgEnvelope env2 = derStuff.Envelope();
            MgCoordinate secondC = env2.LowerLeftCoordinate;
            MgCoordinate c = env2.UpperRightCoordinate;
            res["xmin"] = secondC.X;
            res["ymin"] = secondC.Y;
            res["xmax"] = c.X;
            res["ymax"] = c.Y;
            c.Dispose();
            secondC.Dispose();
            env2.Dispose();
            transform.Dispose();
            destCs.Dispose();
            sourceCs.Dispose();
            dictionary.Dispose();
            mgCatalog.Dispose();
            mgCatalog.Dispose();
            mgFactory.Dispose();
            env.Dispose();
            return res;
        }

        /// <summary>
        /// Deserializes an image-service JSON reply into ImageResponse and flattens it into a
        /// dictionary. Width and height become ints, and the extent values become doubles. A
        /// missing extent or a value that cannot be parsed throws, because nothing is caught here.
        /// </summary>
        internal static Dictionary<string, object> ReadImageResponseInfo(string json)
        {
            Dictionary<string, object> min = new Dictionary<string, object>(){
                {"href", string.Empty },
                {"width",0 },{"height",0 },
                {"xmin",0 },{"ymin",0 },{"xmax",0 }, {"ymax",0 }
            };
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new
            System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ImageResponse));
            // The JSON text is fed to the serializer as UTF-8 bytes.
            System.IO.MemoryStream stream = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(json));
            ImageResponse obj = (ImageResponse)ser.ReadObject(stream);
            min["href"] = obj.href;
            // int.Parse uses the current culture. It accepts plain digits such as "800", but it
            // rejects decimals such as "800.0".
            min["width"] = int.Parse(obj.width);
            min["height"] = int.Parse(obj.height);
            // The extent uses the invariant culture, so "1234.5" parses as 1234.5 on any system. A
            // comma-decimal value such as "1234,5" would throw.
            min["xmin"] = double.Parse(obj.extent.xmin, CultureInfo.InvariantCulture);
            min["ymin"] = double.Parse(obj.extent.ymin, CultureInfo.InvariantCulture);
            min["xmax"] = double.Parse(obj.extent.xmax, CultureInfo.InvariantCulture);
            min["ymax"] = double.Parse(obj.extent.ymax, CultureInfo.InvariantCulture);
            return min;
        }

        /// <summary>
        /// Attaches the drawing to the active project's drawing set. Returns false with the message
        /// when the Map API throws MapException, while other exceptions propagate. filePath must be
        /// rooted, because the first character of its root is read as the drive letter.
        /// </summary>
        internal static bool MapAttachDWG(string filePath)
        {
            MapApplication map = HostMapApplicationServices.Application;
            ProjectModel activeProject = map.ActiveProject;
            ProjectCollection allProjects = map.Projects;
            DrawingSet activeDrawingSet = activeProject.DrawingSet;
            char newDrive = Path.GetPathRoot(filePath)[0];
            // (Mono on Linux has no system directory: the drawing's own root stands for it)
            char rootDrive = Directory.GetDirectoryRoot(Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : filePath)[0];
            // A drawing on another drive gets an alias named after its letter. For example, with
            // the system on C:, "D:\maps\a.dwg" adds alias "D" for "D:".
            if (newDrive != rootDrive)
            { //AcMapAlias.Aliases already exists for mapping drive letter, so need to use this to create a new drive alias
                Autodesk.Gis.Map.Aliases aliasObject = map.Aliases;
                // Errors from AddAlias are ignored, such as an alias with that name already
                // existing, and attaching continues.
                try { aliasObject.AddAlias(newDrive.ToString(), newDrive.ToString() + ":"); } catch { }
            }
            try
            {
                activeDrawingSet.AttachDrawing(filePath);
                return true;
            }
            catch (Autodesk.Gis.Map.MapException e)
            {
                Utility.Editor.WriteMessage(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Detaches by the same path string used to attach. A MapException is echoed to the editor
        /// and turned into false.
        /// </summary>
        internal static bool MapDetachDWG(string filePath)
        {
            MapApplication map = HostMapApplicationServices.Application;
            ProjectModel activeProject = map.ActiveProject;
            ProjectCollection allProjects = map.Projects;
            DrawingSet activeDrawingSet = activeProject.DrawingSet;
            try
            {
                activeDrawingSet.DetachDrawing(filePath);
                return true;
            }
            catch (Autodesk.Gis.Map.MapException e)
            {
                Utility.Editor.WriteMessage(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs a query across the attached drawings for every object whose GIS class is "Image",
        /// with no location limit. Objects the query appends to the active database go through
        /// ImageAdded while Run executes.
        /// </summary>
        internal static void QueryDWGImages()
        {
            Autodesk.AutoCAD.DatabaseServices.Database database
                = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            QueryModel qm = HostMapApplicationServices.Application.ActiveProject.CreateQuery();
            // Clear removes any earlier definition so only the conditions built here apply.
            qm.Clear();
            LocationCondition lc = new LocationCondition();
            AllBoundary ab = AllBoundary.Create();
            lc.Boundary = ab;
            // The branch joins the unrestricted location condition and the class condition with
            // And, so only the class test actually filters.
            QueryBranch qb = new QueryBranch(JoinOperator.And);
            qb.AppendOperand(lc);
            PropertyCondition pc = new PropertyCondition();
            pc.PropertyType = Autodesk.Gis.Map.Constants.PropertyType.GisClass;
            pc.Value = "Image";
            pc.JoinOperator = JoinOperator.And;
            qb.AppendOperand(pc);
            qm.Define(qb);
            qm.Mode = Autodesk.Gis.Map.Constants.QueryType.Intersect;
            // The handler is attached only for the duration of Run, so appends made outside the
            // query are not inspected.
            database.ObjectAppended += new ObjectEventHandler(ImageAdded);
            qm.Run();
            // Removing the handler with a new delegate works because delegates compare equal when
            // they wrap the same static method.
            database.ObjectAppended -= new ObjectEventHandler(ImageAdded);

        }

        /// <summary>
        /// Reacts only to objects whose type is exactly RasterImageDef. When the definition has no
        /// active file name, meaning the image file was not resolved, it tells the user which
        /// source file is missing. The transaction is never committed, but only reads happen inside
        /// it.
        /// </summary>
        private static void ImageAdded(object sender, ObjectEventArgs e)
        {
            if (e.DBObject.GetType() != typeof(RasterImageDef)) return;
            using (Transaction tr = ((Database)sender).TransactionManager.StartTransaction())
            {
                RasterImageDef def = tr.GetObject(e.DBObject.ObjectId, OpenMode.ForWrite) as RasterImageDef;
                string active = def.ActiveFileName;
                string source = def.SourceFileName;
                // An empty active name is the only condition checked. Images that resolved produce
                // no output.
                if (active == "")
                {
                    Utility.Editor.WriteMessage("\n" + Path.GetFileName(source) + " could not be found. An image placeholder has been created. Use the External References Palette to remap the image or move the image file relative to this drawing.");
                }
            }
        }

        /// <summary>
        /// Collects, in layer order, the DefaultRasterFileLocation value of each raster layer's
        /// feature source. Raster sources without that parameter contribute nothing, and layers
        /// that share a source contribute the same value more than once.
        /// </summary>
        internal static List<string> GetRasterLayerConnectionStrings()
        {
            AcMapResourceService resourceService = AcMapServiceFactory.GetService(MgServiceType.ResourceService) as AcMapResourceService;
            List<string> connections = new List<string>();
            MgLayerCollection col = AcMapMap.GetCurrentMap().GetLayers();
            foreach (MgLayerBase layer in col)
            {
                MgResourceIdentifier layerResource = new MgResourceIdentifier(layer.FeatureSourceId);
                if (Autodesk.Gis.Map.Platform.Utils.Util.IsRasterLayer(layerResource))
                {
                    foreach (NameValuePair fsPair in new FeatureSource(resourceService.GetResourceContent(layerResource).ToString()).Parameters)
                    {
                        // Only the first parameter with this exact name is taken, and the break
                        // skips any later duplicates.
                        if(fsPair.Name== "DefaultRasterFileLocation")
                        {
                            connections.Add(fsPair.Value);
                            break;
                        }
                    }
                }
            }
            col.Dispose();
            return connections;
        }
    }
}
