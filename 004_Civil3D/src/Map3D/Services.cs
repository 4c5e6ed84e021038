/*
 * Drives the AutoCAD Map session's layer model. It loads layer definition files, shows, hides and
 * unloads layers by their feature source, and edits raster display settings by rewriting the layer
 * definition XML. It also reconnects WMS layers and downloads tiled imagery from an image service
 * into a georeferenced raster image. Several methods save the current view into shared static
 * fields and hook CommandEnded, so that when a ZOOM ends the saved view is put back.
 * UnloadMapLayer stores the removed layer's resource identifiers in other static fields, and the
 * LayerRemoved handler deletes those resources from the repository.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Net;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Gis.Map.Platform;
using Autodesk.Gis.Map.Platform.Utils;
using OSGeo.MapGuide;
using Autodesk.Gis.ObjectModels.FeatureSource;
using Autodesk.Gis.ObjectModels.LayerDefinition;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Windows;
using DalnoLio.Acad;
using Autodesk.Civil.DatabaseServices;
using System.Windows.Forms;

namespace DalnoLio.Map3D
{
    public static class Services
    {
        /// <summary>
        /// Center, height and twist of a view snapshot, written by every method that saves the view
        /// and read by Doc_MapZoomCommandEnded. Only the most recent snapshot is kept.
        /// </summary>
        static Point2d ViewCenter;
        static double ViewHeight;
        static double ViewTwist;
        /// <summary>
        /// Set by UnloadMapLayer just before a removal and read by Map_LayerRemoved once the layer
        /// is gone. Each unload overwrites them, so they only describe the latest removal.
        /// </summary>
        static MgResourceIdentifier FeatureSource;
        static MgResourceIdentifier LayerDefinition;

        // Take a layer file and load into session
        public static void LoadMapLayerFromFile(string layerFilePath = "", bool moveToBack = true)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            // An empty path, which is the default, makes the user type one in. Cancelling that
            // prompt ends the method with nothing loaded.
            if (layerFilePath == "")
            {
                PromptStringOptions pStrOpts = new PromptStringOptions("\nEnter path to layer file:");
                // Without AllowSpaces, pressing space would end the input, so folder names with
                // spaces could not be typed.
                pStrOpts.AllowSpaces = true;
                PromptResult pStrRes = ed.GetString(pStrOpts);
                if (pStrRes.Status != PromptStatus.OK)
                {
                    return;
                }
                layerFilePath = pStrRes.StringResult;
            }
            if (File.Exists(layerFilePath))
            {
                XDocument xDoc = XDocument.Load(layerFilePath);
                // local-name() ignores namespaces, so the match works whatever default namespace
                // the layer file declares. The first element named "name" in document order
                // becomes the session layer name.
                string layerName = xDoc.XPathSelectElement("//*[local-name()='name']").Value;
                var map = Autodesk.Gis.Map.Platform.AcMapMap.GetCurrentMap();
                //Check if a layer by the same name exists in the session
                //If it doesn't, add the layer
                MgLayerCollection layers = map.GetLayers();
                // A layer whose name is already in the session is not loaded a second time. The
                // user only gets a message.
                if (!(layers.Contains(layerName)))
                {
                    // The snapshot is taken before LoadLayer. When a ZOOM command next ends, the
                    // handler restores this view, so the user gets back the view they had before
                    // the load.
                    ViewTableRecord currentView = ed.GetCurrentView();
                    ViewHeight = currentView.Height;
                    ViewCenter = currentView.CenterPoint;
                    ViewTwist = currentView.ViewTwist;
                    currentView.Dispose();
                    // The handler is attached before the load so that a ZOOM during or after it is
                    // caught. The handler only detaches itself on ZOOM, so it stays attached
                    // through any other commands until a ZOOM occurs.
                    doc.CommandEnded += Doc_MapZoomCommandEnded;
                    map.LoadLayer(layerFilePath);
                    // With moveToBack, the "Map Base" element is moved to the top through
                    // Services_Internal. Every entity on layers matching the wildcard
                    // "*ACMAPDMGISENTITIES" is then sent to the back of the draw order.
                    if (moveToBack)
                    {
                        Services_Internal.MoveElementToTop("Map Base");
                        foreach (ObjectId itemId in Acad.Doc_Support.GetEntitiesOnLayer("*ACMAPDMGISENTITIES"))
                        {
                            DalnoLio.Acad.Drafting_Support.SendObjectToBack(itemId);
                        }
                    }
                }
                else
                {
                    ed.WriteMessage("\nMap layer already exists.");
                }
                layers.Dispose();
            }
            else
            {
                ed.WriteMessage("\nLayer file does not exist.");
            }
        }

        /// <summary>
        /// Only a ZOOM command triggers the restore. The handler removes itself first, so each
        /// subscription restores the view at most once.
        /// </summary>
        private static void Doc_MapZoomCommandEnded(object sender, CommandEventArgs e)
        {
            if (e.GlobalCommandName == "ZOOM")
            {
                Document doc = (Document)sender;
                doc.CommandEnded -= Doc_MapZoomCommandEnded;
                Editor ed = doc.Editor;
                // A new view record is given only the saved center, height and twist, then made
                // current. The zoom that just ran is replaced by the view saved before the load.
                using (ViewTableRecord tblRecord = new ViewTableRecord())
                {
                    tblRecord.CenterPoint = ViewCenter;
                    tblRecord.Height = ViewHeight;
                    tblRecord.ViewTwist = ViewTwist;
                    ed.SetCurrentView(tblRecord);
                }
            }
        }

        // Toggle a layer based on Connection Name
        public static bool ToggleMapLayer(string connectionName)
        {
            AcMapMap map = AcMapMap.GetCurrentMap();
            bool visible = false;
            MgLayerCollection layers = map.GetLayers();
            foreach (MgLayerBase lyr in layers)
            {
                if (lyr.FeatureSourceId == "Library://" + connectionName + ".FeatureSource")
                {
                    if (lyr.Visible)
                    {
                        lyr.Visible = false;
                    }
                    else
                    {
                        lyr.Visible = true;
                        visible = true;
                    }
                }
            }
            layers.Dispose();
            return visible;
        }

        /// <summary>
        /// Sets one explicit visibility on every matching layer instead of flipping it. When
        /// nothing matches, the map is left unchanged.
        /// </summary>
        public static void ToggleMapLayer(string connectionName, bool visible)
        {
            AcMapMap map = AcMapMap.GetCurrentMap();
            MgLayerCollection layers = map.GetLayers();
            foreach (MgLayerBase lyr in layers)
            {
                if (lyr.FeatureSourceId == "Library://" + connectionName + ".FeatureSource")
                {
                    lyr.Visible = visible;
                }
            }
            layers.Dispose();
        }

        // Remove a map layer from the session
        public static void UnloadMapLayer(string layerName = "")
        {
            // The returned service is not kept. The call only fetches the resource service before
            // the map is touched.
            AcMapServiceFactory.GetService(MgServiceType.ResourceService);
            AcMapMap map = AcMapMap.GetCurrentMap();
            MgLayerCollection layers = map.GetLayers();
            // Only a name present in the collection leads to a removal. Otherwise the collection
            // is just disposed.
            if (layers.Contains(layerName))
            {
                MgLayerBase lyr = layers.GetItem(layerName);
                // The identifiers are copied into the static fields before Remove, so the handler
                // can still reach the layer's resources after the layer has left the collection.
                LayerDefinition = lyr.LayerDefinition;
                FeatureSource = new MgResourceIdentifier(lyr.FeatureSourceId);
                // The handler must be attached before Remove to see this removal. If Remove
                // reports failure, the handler is detached again, so a later unrelated removal
                // will not delete these resources.
                map.LayerRemoved += Map_LayerRemoved;
                if (!(layers.Remove(lyr)))
                {
                    map.LayerRemoved -= Map_LayerRemoved;
                }
            }
            layers.Dispose();
        }

        /// <summary>
        /// Detaches itself so it runs once per unload. It then deletes the layer definition, and
        /// after it the feature source, using the identifiers UnloadMapLayer stored.
        /// </summary>
        private static void Map_LayerRemoved(object sender, AcMapMappingEventArgs args)
        {
            AcMapMap map = AcMapMap.GetCurrentMap();
            map.LayerRemoved -= Map_LayerRemoved;
            AcMapResourceService resSvc = AcMapServiceFactory.GetService(MgServiceType.ResourceService) as AcMapResourceService;
            resSvc.DeleteResource(LayerDefinition);
            resSvc.DeleteResource(FeatureSource);
        }

        /// <summary>
        /// Reads the layer's feature source XML and returns the value of its "FeatureServer"
        /// parameter. It returns an empty string when the layer is missing or the parameter is
        /// absent. The same happens when anything throws, because the empty catch swallows every
        /// exception.
        /// </summary>
        public static string GetWMSLayerConnectionString(string layerName)
        {
            AcMapResourceService resSvc = AcMapServiceFactory.GetService(MgServiceType.ResourceService) as AcMapResourceService;
            string connectionString = "";
            try
            {
                MgLayerCollection layers = AcMapMap.GetCurrentMap().GetLayers();
                if (layers.Contains(layerName))
                {
                    MgLayerBase layer = layers.GetItem(layerName);
                    // The collection is disposed as soon as the layer has been taken from it. The
                    // layer object is still used below to read its feature source id.
                    layers.Dispose();
                    MgResourceIdentifier fsResId = new MgResourceIdentifier(layer.FeatureSourceId);
                    Autodesk.Gis.ObjectModels.FeatureSource.FeatureSource fs = new Autodesk.Gis.ObjectModels.FeatureSource.FeatureSource(resSvc.GetResourceContent(fsResId).ToString());
                    // The first parameter named exactly "FeatureServer" supplies the result, and
                    // the search stops there.
                    foreach (NameValuePair param in fs.Parameters)
                    {
                        if (param.Name == "FeatureServer")
                        {
                            connectionString = param.Value;
                            break;
                        }
                    }
                }
                else
                {
                    layers.Dispose();
                }
            } catch
            {
            }
            return connectionString;
        }

        /// <summary>
        /// For every layer on the given connection, it loads the layer definition XML and changes
        /// one setting chosen by a case-insensitive property name: "color", "opacity", "brightness"
        /// or "contrast". It then saves the definition back through the resource service. Any other
        /// property name writes the definition back unchanged. Only the first grid scale range and
        /// its first color rule are read or changed.
        /// </summary>
        public static void ChangeRasterDisplay(string connectionName, string property, int changeAmount = 0)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            AcMapMap map = AcMapMap.GetCurrentMap();
            MgLayerCollection layers = map.GetLayers();
            MgResourceService resSvc = AcMapServiceFactory.GetService(MgServiceType.ResourceService) as MgResourceService;
            Autodesk.Gis.ObjectModels.LayerDefinition.LayerDefinition ldf;
            foreach (MgLayerBase lyr in layers)
            {
                if (lyr.FeatureSourceId == "Library://" + connectionName + ".FeatureSource")
                {
                    MgResourceIdentifier ldfResId = lyr.GetLayerDefinition();
                    ldf = new Autodesk.Gis.ObjectModels.LayerDefinition.LayerDefinition(resSvc.GetResourceContent(ldfResId).ToString());
                    GridLayerDefinition gld = ldf.BaseLayerDefinition as GridLayerDefinition;
                    GridColorStylization cStyle = gld.GridScaleRanges[0].ColorStyle as GridColorStylization;
                    if (property.ToLower() == "color")
                    {
                        GridColor color = cStyle.ColorRules[0].Color;
                        // Each call switches between two forms. A single band "1" becomes separate
                        // red, green and blue bands, all reading channel band "1" over the range 0
                        // to UInt32.MaxValue. The RGB form becomes a single band "1" again.
                        if (color.Band == "1")
                        {
                            GridColorBands bands = new GridColorBands();
                            ChannelBand cb = new ChannelBand();
                            cb.Band = "1";
                            cb.HighBand = UInt32.MaxValue;
                            cb.LowBand = 0.0;
                            bands.BlueBand = cb;
                            bands.GreenBand = cb;
                            bands.RedBand = cb;
                            color.Bands = bands;
                        }
                        else
                        {
                            color.Bands = null;
                            color.Band = "1";
                        }
                    }
                    else if (property.ToLower() == "opacity")
                    {
                        // Opacity is stored from 0 to 1, while changeAmount is in percent, so a
                        // change of 10 becomes 0.1 below.
                        double currentValue = gld.Opacity;
                        // A stored opacity of 0 is handled as full opacity (1) before the change
                        // is applied.
                        if (currentValue == 0)
                        {
                            currentValue = 1;
                        }
                        double changeVal = Convert.ToDouble(changeAmount) / 100;
                        // If the value already sits at a bound and the change pushes past it, the
                        // current value is printed and the method returns. Nothing is saved and no
                        // further layers are processed. Otherwise the result is clamped. Example:
                        // 0.95 plus 0.1 is stored as 1, 0.15 minus 0.1 gives 0.05 and is stored as
                        // 0.1, and 0.5 plus 0.1 is stored as 0.6.
                        if ((currentValue == 1 && currentValue + changeVal > 1) || (currentValue == 0.1 && currentValue + changeVal < 0.1))
                        {
                            ed.WriteMessage("\nOpacity: " + currentValue.ToString());
                            return;
                        }
                        else if (currentValue + changeVal > 1)
                        {
                            gld.Opacity = 1;
                        }
                        else if (currentValue + changeVal <= 0.1)
                        {
                            gld.Opacity = 0.1;
                        }
                        else
                        {
                            gld.Opacity = currentValue + changeVal;
                        }
                        ed.WriteMessage("\nOpacity: " + gld.Opacity.ToString());
                    }
                    else if (property.ToLower() == "brightness")
                    {
                        // Brightness runs from -50 to 50, and changeAmount is added directly.
                        // Example: 45 plus 10 is clamped to 50. At 50, a further +10 prints the
                        // value and returns without saving anything.
                        double currentValue = cStyle.BrightnessFactor;
                        if ((currentValue == 50 && currentValue + changeAmount > 50) || (currentValue == -50 && currentValue + changeAmount < -50))
                        {
                            ed.WriteMessage("\nBrightness: " + cStyle.BrightnessFactor.ToString());
                            return;
                        }
                        else if (currentValue + changeAmount >= 50)
                        {
                            cStyle.BrightnessFactor = 50;
                        }
                        else if (currentValue + changeAmount <= -50)
                        {
                            cStyle.BrightnessFactor = -50;
                        }
                        else
                        {
                            cStyle.BrightnessFactor = currentValue + changeAmount;
                        }
                        ed.WriteMessage("\nBrightness: " + cStyle.BrightnessFactor.ToString());
                    }
                    else if (property.ToLower() == "contrast")
                    {
                        // Contrast uses the same -50 to 50 range and the same rules as brightness:
                        // early return at a bound, clamping otherwise.
                        double currentValue = cStyle.ContrastFactor;
                        if ((currentValue == 50 && currentValue + changeAmount > 50) || (currentValue == -50 && currentValue + changeAmount < -50))
                        {
                            ed.WriteMessage("\nContrast: " + cStyle.ContrastFactor.ToString());
                            return;
                        }
                        else if (currentValue + changeAmount >= 50)
                        {
                            cStyle.ContrastFactor = 50;
                        }
                        else if (currentValue + changeAmount <= -50)
                        {
                            cStyle.ContrastFactor = -50;
                        }
                        else
                        {
                            cStyle.ContrastFactor = currentValue + changeAmount;
                        }
                        ed.WriteMessage("\nContrast: " + cStyle.ContrastFactor.ToString());
                    }
                    // Serialize returns a .NET string, which is UTF-16. Its bytes are converted to
                    // UTF-8 before being wrapped in an MgByteSource and written over the layer's
                    // definition resource.
                    byte[] utf16 = System.Text.Encoding.Unicode.GetBytes(ldf.Serialize(false));
                    byte[] utf8 = System.Text.Encoding.Convert(
                        System.Text.Encoding.Unicode,
                        System.Text.Encoding.UTF8,
                        utf16
                    );
                    MgByteSource msrc = new MgByteSource(utf8, utf8.Length);
                    resSvc.SetResource(lyr.LayerDefinition, msrc.GetReader(), null);
                    // Loops with no delay until the map stops reporting synchronous loading,
                    // before the next matching layer is handled.
                    do { } while (map.IsSynchronousLoading());
                }
            }
            layers.Dispose();
        }

        // Add WMS Raster Layer from Web Server
        public static bool AddWMSRasterLayer(string url, string lyrNm, string configFile)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            bool successful = false;
            AcMapMap map = AcMapMap.GetCurrentMap();
            // Waits for any load in progress to finish before the view snapshot is taken.
            do { } while (map.IsSynchronousLoading());
            ViewTableRecord currentView = ed.GetCurrentView();
            ViewHeight = currentView.Height;
            ViewCenter = currentView.CenterPoint;
            ViewTwist = currentView.ViewTwist;
            currentView.Dispose();
            doc.CommandEnded += Doc_MapZoomCommandEnded;
            AcMapServiceFactory.GetService(MgServiceType.FeatureService);
            AcMapServiceFactory.GetService(MgServiceType.ResourceService);
            MgResourceIdentifier imgFsResId = new MgResourceIdentifier("Library://" + lyrNm + ".FeatureSource");
            MgLayerCollection layerColl = map.GetLayers();
            // The display settings must be read before UnloadMapLayer removes the layer and
            // deletes its resources. They are reapplied only when exactly four values came back.
            Dictionary<string, double> displaySettings = Services_Internal.GetRasterLayerDisplaySettings(lyrNm);
            do { } while (map.IsSynchronousLoading());
            // Also queues the deletion of the old layer definition and feature source, through
            // Map_LayerRemoved.
            UnloadMapLayer(lyrNm);
            
            if (Services_Internal.ConnectWMS(url, lyrNm, configFile))
            {
                List<MgLayerBase> layers = new List<MgLayerBase>();
                layers = Services_Internal.AddAllRasterLayersToMap(imgFsResId, lyrNm);
                do { } while (map.IsSynchronousLoading());
                if (layers.Count > 0)
                {
                    if (displaySettings.Count == 4)
                    {
                        Services_Internal.SetLayerDisplaySettings(lyrNm, displaySettings, true);
                    }
                    successful = true;
                    // After a successful add, draw order is arranged as in LoadMapLayerFromFile:
                    // "Map Base" to the top and the GIS entities to the back.
                    Services_Internal.MoveElementToTop("Map Base");
                    foreach (ObjectId itemId in DalnoLio.Acad.Doc_Support.GetEntitiesOnLayer("*ACMAPDMGISENTITIES"))
                    {
                        DalnoLio.Acad.Drafting_Support.SendObjectToBack(itemId);
                    }
                }
            }
            else
            {
                Util.AcadEditor.WriteMessage("\nWMS connection could not be established.");
                successful = false;
            }
            return successful;
        }

        // Zoom to the map layer extents
        public static void ZoomToMapLayerExtents(string layerName)
        {
            // TILEMODE 1 means the Model tab is active. On any layout, only a message is written.
            if (Convert.ToInt16(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("TILEMODE")) == 1)
            {
                AcMapMap map = AcMapMap.GetCurrentMap();
                MgLayerCollection layers = map.GetLayers();
                if (layers.Contains(layerName))
                {
                    // The view is saved into the shared fields before ZoomToLayer changes it. No
                    // CommandEnded handler is attached here.
                    ViewTableRecord currentView = Util.AcadEditor.GetCurrentView();
                    ViewHeight = currentView.Height;
                    ViewCenter = currentView.CenterPoint;
                    ViewTwist = currentView.ViewTwist;
                    currentView.Dispose();
                    AcMapLayer layer = layers.GetItem(layerName) as AcMapLayer;
                    layer.ZoomToLayer();
                    ViewTableRecord vtr = Util.AcadEditor.GetCurrentView();
                    vtr.ViewTwist = ViewTwist;
                    vtr.Dispose();
                }
                layers.Dispose();
            }
            else
            {
                Util.AcadEditor.WriteMessage("\nFunction only available for 'Model' tab.");
            }
        }
        
        // Create XML Configuration File from Scratch using the given parameters
        public static bool CreateWMSConfig(int epsg, string filePath)
        {
            bool successful = false;
            byte[] temp = Services_Internal.CreateWmsConfig(epsg, "WMS_Schema", "0", "DalnoLio_Aerial", new MgColor(255, 0, 0), true, "image/jpeg", "");
            if (temp.Length == 0)
            {
                Util.AcadEditor.WriteMessage("\nCoordinate system is not compatible");
                return successful;
            }
            MgByteSource src = new MgByteSource(temp, temp.Length);
            src.GetReader().ToFile(filePath);
            successful = true;
            return successful;
        }

        /// <summary>
        /// Same as the EPSG overload, but the configuration is built from an SRS name and a
        /// coordinate system code.
        /// </summary>
        public static bool CreateWMSConfig(string srsName, string coordinateSystemCode, string filePath)
        {
            bool successful = false;
            byte[] temp = Services_Internal.CreateWmsConfig(srsName, coordinateSystemCode, "WMS_Schema", "0", "DalnoLio_Aerial", new MgColor(255, 0, 0), true, "image/jpeg", "");
            if (temp.Length == 0)
            {
                Util.AcadEditor.WriteMessage("\nCoordinate system is not compatible");
                return successful;
            }
            MgByteSource src = new MgByteSource(temp, temp.Length);
            src.GetReader().ToFile(filePath);
            successful = true;
            return successful;
        }

        /// <summary>
        /// Reads the XML at url as a stream and collects the text of each CRS element at depth 3.
        /// The root element has depth 0, so only CRS elements exactly three levels below it are
        /// returned. Deeper ones are skipped.
        /// </summary>
        public static List<String> GetWMSCRSOptions(string url)
        {
            XmlTextReader reader = new XmlTextReader(url);
            // With DTD processing set to Ignore, a DOCTYPE declaration in the response is skipped
            // rather than stopping the read.
            reader.DtdProcessing = DtdProcessing.Ignore;
            List<string> CRS = new List<string>();
            while (reader.Read())
            {
                if (reader.Name == "CRS" && reader.Depth == 3)
                {
                    CRS.Add(reader.ReadElementContentAsString());
                }
            }
            return CRS;
        }

        /// <summary>
        /// Looks the code up in the coordinate system dictionary and returns its description. An
        /// unknown code, or any other exception, yields an empty string.
        /// </summary>
        public static string GetCSDesc(string csCode)
        {
            string returnValue = "";
            MgCoordinateSystemFactory factory = new MgCoordinateSystemFactory();
            MgCoordinateSystemCatalog catalog = factory.GetCatalog();
            MgCoordinateSystemDictionary csDict = catalog.GetCoordinateSystemDictionary();
            try
            {
                returnValue = csDict.GetCoordinateSystem(csCode).Description;
            } catch { }
            return returnValue;
        }

        /// <summary>
        /// Converts a coordinate system code to its WKT text and disposes the factory before
        /// returning.
        /// </summary>
        public static string GetCSWkt(string coordinateSystemCode)
        {
            MgCoordinateSystemFactory csFactory = new MgCoordinateSystemFactory();
            string wkt = csFactory.ConvertCoordinateSystemCodeToWkt(coordinateSystemCode);
            csFactory.Dispose();
            return wkt;
        }

        // Query image details from a selected drawing
        public static void QueryImagesFromDrawing()
        {
            Autodesk.AutoCAD.Windows.OpenFileDialog dlg = new Autodesk.AutoCAD.Windows.OpenFileDialog("Import Images", null, "dwg", "ImportImages", Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.DoNotTransferRemoteFiles);
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            string fileName = dlg.Filename;
            if (Services_Internal.MapAttachDWG(fileName))
            {
                Services_Internal.QueryDWGImages();
                Services_Internal.MapDetachDWG(fileName);
            }
        }

        // Download and embed a file as a raster image
        public static void DownloadArcGisImageMosaic(string url, Dictionary<string, object> serviceProperties, int tileWidth, int tileHeight, bool grayscale, string format = "jpg", string layerNm = "", string compression = "")
        {
            // Lets the user define an area, then covers that area's extents with a grid of tiles
            // and builds one request URL per tile that touches the area. A modal dialog downloads
            // the tiles into one image next to the drawing. The image is attached with its world
            // file, and everything is committed in one transaction. Areas larger than 65000
            // service pixels on a side can be clipped to a square of that size if the user agrees.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            ObjectId currentSpaceId = db.CurrentSpaceId;
            // The boundary and image go into model space, so the command refuses to run while a
            // layout is current.
            if (SymbolUtilityServices.GetBlockModelSpaceId(db) != currentSpaceId)
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Command must be run from Model Space.");
                return;
            }
            // DWGNAME and DWGPREFIX provide the base name and folder of the output image, so the
            // file is written beside the drawing.
            string dwgName = System.IO.Path.GetFileNameWithoutExtension((string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("DWGNAME"));
            string dwgPrefix = (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("DWGPREFIX");
            PromptKeywordOptions keywordOptions = new PromptKeywordOptions("\nArea selection method:");
            keywordOptions.Keywords.Add("Select polyline or viewframe");
            keywordOptions.Keywords.Add("Polygonal");
            keywordOptions.Keywords.Add("Rectangular");
            keywordOptions.AllowArbitraryInput = false;
            keywordOptions.AllowNone = false;
            // StringResult is matched in the switch against "Select", "Polygonal" and
            // "Rectangular". Any other result falls to the default case and leaves points empty,
            // which the area check below then rejects.
            PromptResult keywordRes = ed.GetKeywords(keywordOptions);
            if (keywordRes.Status != PromptStatus.OK)
            {
                return;
            }

            // Only the X pixel size is read. It is used for both tile axes, the size limit and
            // both world-file pixel sizes.
            double pixelSizeX = (double)serviceProperties["PixelX"];

            string keyword = keywordRes.StringResult;
            Point2dCollection points = new Point2dCollection();
            switch (keyword)
            {
                case "Select":
                    PromptEntityOptions selOptions = new PromptEntityOptions("\nSelect outer boundary Polyline or Viewframe:");
                    selOptions.SetRejectMessage("\nNot a Polyline or Viewframe");
                    selOptions.AddAllowedClass(typeof(Polyline), false);
                    selOptions.AddAllowedClass(typeof(Polyline2d), false);
                    selOptions.AddAllowedClass(typeof(ViewFrame), false);
                    selOptions.AllowNone = false;
                    selOptions.AllowObjectOnLockedLayer = true;
                    PromptEntityResult selRes = ed.GetEntity(selOptions);
                    if (selRes.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    ObjectId plyId = selRes.ObjectId;
                    // A ViewFrame is exploded twice. The first object from the first explosion is
                    // exploded again, and the first Polyline found supplies the vertices. If the
                    // first explosion yields nothing, the command ends.
                    if (plyId.ObjectClass.DxfName == "AECC_VIEWFRAME")
                    {
                        DBObjectCollection objs = Common.ExplodeObject(plyId);
                        if (objs.Count == 0)
                        {
                            objs.Dispose();
                            return;
                        }
                        DBObjectCollection plines = Common.ExplodeObject(objs[0] as Autodesk.AutoCAD.DatabaseServices.Entity);
                        foreach (DBObject obj in plines)
                        {
                            if (obj.GetType() == typeof(Polyline))
                            {
                                Polyline pline = (Polyline)obj;
                                for (int i = 0, num = pline.NumberOfVertices; i < num; i++)
                                {
                                    Point2d vertex = pline.GetPoint2dAt(i);
                                    points.Add(vertex);
                                }
                                break;
                            }
                        }
                        plines.Dispose();
                        objs.Dispose();
                    }
                    else
                    {
                        // Polylines and 2D polylines give their vertices through Drafting_Support.
                        // Z is dropped.
                        foreach (Point3d pt in Acad.Drafting_Support.GetPolylineVertices(plyId))
                        {
                            points.Add(new Point2d(pt.X, pt.Y));
                        }
                    }
                    break;
                case "Polygonal":
                    // The PointCollector monitor runs while points are picked. Enter returns None,
                    // which ends the loop and keeps the points. Cancel at a later prompt stops the
                    // monitor and aborts. Cancelling the first pick skips the loop and reaches the
                    // final return.
                    PointCollector ptColl1 = new PointCollector();
                    ptColl1.StartMonitor();
                    PromptPointOptions ptsPrompt1 = new PromptPointOptions("\nPick first Point: ");
                    ptsPrompt1.AllowArbitraryInput = false;
                    ptsPrompt1.AllowNone = true;
                    PromptPointResult ptsRes1 = ed.GetPoint(ptsPrompt1);
                    while (ptsRes1.Status == PromptStatus.OK)
                    {
                        ptColl1.pts.Add(new Point2d(ptsRes1.Value.X, ptsRes1.Value.Y));
                        ptsPrompt1.Message = "\nPick next Point or ENTER to finish:";
                        ptsRes1 = ed.GetPoint(ptsPrompt1);
                        if (ptsRes1.Status == PromptStatus.Cancel)
                        {
                            ptColl1.StopMonitor();
                            return;
                        }
                    }
                    points = ptColl1.pts;
                    ptColl1.StopMonitor();
                    if (ptsRes1.Status != PromptStatus.Cancel)
                    {
                        break;
                    }
                    return;
                case "Rectangular":
                    PromptPointOptions ptsPrompt2 = new PromptPointOptions("\nSelect first point: ");
                    PromptPointResult ptsRes2 = ed.GetPoint(ptsPrompt2);
                    if (ptsRes2.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    Point3d pt1 = ptsRes2.Value;
                    PromptCornerOptions cornerOptions = new PromptCornerOptions("\nSelect opposite corner: ", pt1);
                    PromptPointResult cornerRes = ed.GetCorner(cornerOptions);
                    if (cornerRes.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    Point3d pt2 = cornerRes.Value;
                    // The two corners are converted into display coordinates, and the four
                    // rectangle corners are built there and mapped back to world. The rectangle
                    // therefore follows the screen axes, and in a twisted view it becomes a
                    // rotated rectangle in world coordinates.
                    ViewTableRecord currentView = ed.GetCurrentView();
                    Matrix3d WCS2DCS = currentView.WCS2DCS();
                    Point3d pt1DCS = pt1.TransformBy(WCS2DCS);
                    Point3d pt2DCS = pt2.TransformBy(WCS2DCS);
                    double xMin = pt1DCS.X;
                    double yMin = pt1DCS.Y;
                    double xMax = pt2DCS.X;
                    double yMax = pt2DCS.Y;
                    Matrix3d dcs2wcs = currentView.DCS2WCS();
                    Point3d ptXmin_ymin = new Point3d(xMin, yMin, 0).TransformBy(dcs2wcs);
                    Point3d ptXmax_ymin = new Point3d(xMax, yMin, 0).TransformBy(dcs2wcs);
                    Point3d ptXmax_ymax = new Point3d(xMax, yMax, 0).TransformBy(dcs2wcs);
                    Point3d ptXmin_ymax = new Point3d(xMin, yMax, 0).TransformBy(dcs2wcs);
                    points.Add(new Point2d(ptXmin_ymin.X, ptXmin_ymin.Y));
                    points.Add(new Point2d(ptXmax_ymin.X, ptXmax_ymin.Y));
                    points.Add(new Point2d(ptXmax_ymax.X, ptXmax_ymax.Y));
                    points.Add(new Point2d(ptXmin_ymax.X, ptXmin_ymax.Y));
                    break;
                default:
                    break;
            }

            // Fewer than three vertices cannot enclose an area. This also catches an empty list
            // from the default case or an exploded ViewFrame with no polyline.
            if (points.Count < 3)
            {
                ed.WriteMessage("\nBoundary has no area.");
                return;
            }

            List<double[]> windows = new List<double[]>();
            List<string> urlList = new List<string>();
            double extentsX = 0;
            double extentsY = 0;

            // Read before the download. Their brightness and contrast values are passed to
            // AttachRasterImage after adding 50.
            Dictionary<string, double> displaySettings = Services_Internal.GetRasterLayerDisplaySettings("DalnoLio_Aerial");

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                // Model space is opened for write because a clipped boundary may be appended to it
                // below.
                BlockTableRecord btr = (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                Polyline pl = new Polyline();
                for (int i = 0; i < points.Count; i++)
                {
                    pl.AddVertexAt(i, points[i], 0, 0, 0);
                }
                pl.Closed = true;
                // Catches boundaries with three or more vertices that enclose nothing, such as
                // collinear picks.
                if (pl.Area == 0)
                {
                    ed.WriteMessage("\nBoundary has no area.");
                    pl.Dispose();
                    return;
                }

                //Generate Recommended image parameters
                string gsBand = "bandIds=0,1,2";
                if (grayscale)
                {
                    gsBand = "bandIds=0";
                }
                Extents3d geomExtents = pl.GeometricExtents;
                Point3d minPt = geomExtents.MinPoint;
                Point2d penPoint = new Point2d(minPt.X, minPt.Y);
                Point3d maxPt = geomExtents.MaxPoint;
                Point2d maxPoint = new Point2d(maxPt.X, maxPt.Y);
                // The bounding box width and height, rounded up to whole drawing units. Example: X
                // from 1000.2 to 3500.7 gives 2500.5, which becomes 2501.
                int diffX = Convert.ToInt32(Math.Ceiling(maxPoint.X - penPoint.X));
                int diffY = Convert.ToInt32(Math.Ceiling(maxPoint.Y - penPoint.Y));
                // Example: a pixel size of 0.5 gives a limit of 32500 units per side.
                double maxDim = (65000 * pixelSizeX); // 65000 pixels at the service pixel size
                if (diffY > maxDim || diffX > maxDim)
                {
                    // Answering No ends the command unchanged. Otherwise the boundary is
                    // intersected with a maxDim square anchored at the lower-left corner of the
                    // extents.
                    if (Common.WinMessageBox("DalnoLio Imagery", "The selected area exceeds the maximum allowable dimension of " + maxDim + " ft." + "\n" + "Should DalnoLio Imagery generate an image that covers a reduced area?", "YesNo", "Warning") == "No")
                    {
                        return;
                    }
                    DBObjectCollection objs = new DBObjectCollection();
                    objs.Add(pl);
                    DBObjectCollection regions = Region.CreateFromCurves(objs);
                    Region orgRegion = (Region)regions[0];
                    Polyline newPl = new Polyline();
                    newPl.AddVertexAt(0, penPoint, 0, 0, 0);
                    newPl.AddVertexAt(1, new Point2d(penPoint.X, penPoint.Y + maxDim), 0, 0, 0);
                    newPl.AddVertexAt(2, new Point2d(penPoint.X + maxDim, penPoint.Y + maxDim), 0, 0, 0);
                    newPl.AddVertexAt(3, new Point2d(penPoint.X + maxDim, penPoint.Y), 0, 0, 0);
                    newPl.AddVertexAt(4, penPoint, 0, 0, 0);
                    DBObjectCollection newBox = new DBObjectCollection();
                    newBox.Add(newPl);
                    DBObjectCollection newRegs = Region.CreateFromCurves(newBox);
                    Region newRegion = (Region)newRegs[0];
                    orgRegion.BooleanOperation(BooleanOperationType.BoolIntersect, newRegion);
                    // Reset clears the polyline's vertices. It is rebuilt by chaining the
                    // intersected region's exploded edges end to end: starting from the first
                    // edge, each pass finds an edge that shares the current end point, adds that
                    // edge's other end as a vertex and removes the edge.
                    pl.Reset(false, 0);
                    DBObjectCollection flatCurvesOrg = Common.ExplodeObject(orgRegion);
                    Plane curveOrgPlane = new Plane(new Point3d(0, 0, 0), orgRegion.Normal);
                    Curve cly = flatCurvesOrg[0] as Curve;
                    pl.AddVertexAt(pl.NumberOfVertices, cly.StartPoint.Convert2d(curveOrgPlane), 0, 0, 0);
                    pl.AddVertexAt(pl.NumberOfVertices, cly.EndPoint.Convert2d(curveOrgPlane), 0, 0, 0);
                    flatCurvesOrg.Remove(cly);
                    Point3d pp = cly.EndPoint;
                    int c = flatCurvesOrg.Count + 1;
                    // Stops when every edge has been used or a pass removes nothing, because the
                    // count then stays equal to c. Example: four edges leave three after the first
                    // edge, and each pass then removes one until none remain.
                    while (flatCurvesOrg.Count > 0 && flatCurvesOrg.Count < c)
                    {
                        c = flatCurvesOrg.Count;
                        foreach (Curve cl in flatCurvesOrg)
                        {
                            if (cl.StartPoint == pp || cl.EndPoint == pp)
                            {
                                if (cl.StartPoint == pp)
                                {
                                    pp = cl.EndPoint;
                                }
                                else
                                {
                                    pp = cl.StartPoint;
                                }
                                pl.AddVertexAt(pl.NumberOfVertices, pp.Convert2d(curveOrgPlane), 0, 0, 0);
                                flatCurvesOrg.Remove(cl);
                                break;
                            }
                        }
                    }
                    // Edges that are left over mean the outline could not be chained. The
                    // temporary geometry is disposed and the command ends.
                    if (flatCurvesOrg.Count >= c)
                    {
                        pl.Dispose();
                        newRegion.Dispose();
                        newRegs.Dispose();
                        newRegs.Dispose();
                        newPl.Dispose();
                        orgRegion.Dispose();
                        regions.Dispose();
                        objs.Dispose();
                        ed.WriteMessage("\nError finding boundary.");
                        return;
                    }
                    pl.Closed = true;
                    points.Clear();
                    for (int i = 0; i < pl.NumberOfVertices; i++)
                    {
                        points.Add(pl.GetPoint2dAt(i));
                    }
                    newRegion.Dispose();
                    newRegs.Dispose();
                    newRegs.Dispose();
                    newPl.Dispose();
                    orgRegion.Dispose();
                    regions.Dispose();
                    objs.Dispose();
                    // The extents are recomputed from the clipped outline, while penPoint stays
                    // the same because the square starts there. The clipped polyline is added to
                    // model space as a record of the area actually used.
                    geomExtents = pl.GeometricExtents;
                    maxPt = geomExtents.MaxPoint;
                    maxPoint = new Point2d(maxPt.X, maxPt.Y);
                    diffX = Convert.ToInt32(Math.Ceiling(maxPoint.X - penPoint.X));
                    diffY = Convert.ToInt32(Math.Ceiling(maxPoint.Y - penPoint.Y));
                    btr.AppendEntity(pl);
                    trans.AddNewlyCreatedDBObject(pl, true);
                }
                DBObjectCollection boundary = new DBObjectCollection();
                boundary.Add(pl);
                // The MPolygon is built only for the point-in-polygon tests below. A boundary it
                // cannot take ends the command with a message.
                MPolygon mpl = new MPolygon();
                try
                {
                    mpl.AppendLoopFromBoundary(pl, true, 0.0001);
                }
                catch
                {
                    mpl.Dispose();
                    pl.Dispose();
                    ed.WriteMessage("\nInvalid boundary.");
                    return;
                }
                // Tile size in drawing units is the tile size in pixels times the pixel size,
                // floored to a whole number. Example: 4000 pixels at 0.5 gives 2000 units.
                int extX = Convert.ToInt32(Math.Floor(tileWidth * pixelSizeX));
                int extY = Convert.ToInt32(Math.Floor(tileHeight * pixelSizeX));
                // Tiles step out from penPoint, and each loop includes its limit so that a partial
                // last row or column is covered. Example: diffX 2501 with extX 2000 gives columns
                // at x = 0 and x = 2000.
                for (int y = 0; y <= diffY; y = y + extY)
                {
                    for (int x = 0; x <= diffX; x = x + extX)
                    {
                        bool contained = false;
                        Point3d corner1 = new Point3d(penPoint.X + x, penPoint.Y + y, 0);
                        using (Polyline region = new Polyline())
                        {
                            Point2d p1 = new Point2d(corner1.X, corner1.Y);
                            Point2d p2 = new Point2d(corner1.X, corner1.Y + extY);
                            Point2d p3 = new Point2d(p2.X + extX, p2.Y);
                            Point2d p4 = new Point2d(corner1.X + extX, corner1.Y);
                            region.AddVertexAt(0, p1, 0, 0, 0);
                            region.AddVertexAt(1, p2, 0, 0, 0);
                            region.AddVertexAt(2, p3, 0, 0, 0);
                            region.AddVertexAt(3, p4, 0, 0, 0);
                            region.AddVertexAt(4, p1, 0, 0, 0);
                            Point3dCollection points2 = new Point3dCollection();
                            // A tile is kept if its outline crosses the boundary. Failing that, it
                            // is kept if any corner lies inside the MPolygon, tested lower-left,
                            // upper-left, upper-right, then lower-right. This test moves corner1
                            // from one corner to the next.
                            pl.IntersectWith(region, Intersect.OnBothOperands, points2, IntPtr.Zero, IntPtr.Zero);
                            if (points2.Count > 0)
                            {
                                contained = true;
                            }
                            else
                            {
                                if (mpl.IsPointInsideMPolygon(corner1, 0.001).Count == 1)
                                {
                                    contained = true;
                                }
                                else
                                {
                                    corner1 = corner1 + new Vector3d(0, extY, 0);
                                    if (mpl.IsPointInsideMPolygon(corner1, 0.001).Count == 1)
                                    {
                                        contained = true;
                                    }
                                    else
                                    {
                                        corner1 = corner1 + new Vector3d(extX, 0, 0);
                                        if (mpl.IsPointInsideMPolygon(corner1, 0.001).Count == 1)
                                        {
                                            contained = true;
                                        }
                                        else
                                        {
                                            corner1 = corner1 + new Vector3d(0, extY * (-1), 0);
                                            if (mpl.IsPointInsideMPolygon(corner1, 0.001).Count == 1)
                                            {
                                                contained = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (contained)
                        {
                            // The window stores the grid offsets and then the world minimum and
                            // maximum corners. The URL placeholders "bbox=", "size=", "format="
                            // and "compression=" are filled by string replacement, so the service
                            // url must contain those parameters.
                            double[] window = new double[] { x, y, x + penPoint.X, y + penPoint.Y, x + penPoint.X + extX, y + penPoint.Y + extY};
                            string newUrl = url.Replace("bbox=", String.Format("bbox={0},{1},{2},{3}", x + penPoint.X, y + penPoint.Y, x + penPoint.X + extX, y + penPoint.Y + extY));
                            newUrl = newUrl.Replace("size=", String.Format("size={0},{1}", tileWidth, tileHeight));
                            newUrl = newUrl.Replace("bandIds=", gsBand);
                            newUrl = newUrl.Replace("format=", "format=" + format);
                            newUrl = newUrl.Replace("compression=", "compression=" + compression);
                            windows.Add(window);
                            urlList.Add(newUrl);
                            // extentsX and extentsY keep the largest offset from penPoint reached
                            // by corner1 plus one tile. They become the mosaic size used for the
                            // download, the attach and the world file.
                            double changeX = corner1.X + extX - penPoint.X;
                            double changeY = corner1.Y + extY - penPoint.Y;
                            if (changeX > extentsX)
                            {
                                extentsX = changeX;
                            }
                            if (changeY > extentsY)
                            {
                                extentsY = changeY;
                            }
                        }
                    }
                }
                string suffix = "Clr";
                if (grayscale)
                {
                    suffix = "Gs";
                }
                // The name combines the drawing name, Clr or Gs, and the rounded lower-left
                // coordinates. Example: "Site_Gs_1000_2000.jpg". Detaching rasters with the same
                // name first lets a repeated run for the same spot replace the old image.
                string rasterFile = dwgName + "_" + suffix + "_" + Math.Round(penPoint.X) + "_" + Math.Round(penPoint.Y) + "." + format;
                string filePath = System.IO.Path.Combine(dwgPrefix, rasterFile);
                Acad.XReferences_Support.DetachRasterImages(trans, db, new List<string>() { System.IO.Path.GetFileNameWithoutExtension(rasterFile) }, true);
                using (DownloadMultiImagery dmi = new DownloadMultiImagery(urlList, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DalnoLioImagery"), extentsX, extentsY, tileHeight, pixelSizeX, penPoint, filePath, (string)serviceProperties["CopywriteText"], (string)serviceProperties["ServiceDescription"]))
                {
                    if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dmi, false) != DialogResult.OK)
                    {
                        try
                        {
                            File.Delete(filePath);
                            return;
                        }
                        catch
                        {
                            return;
                        }
                    }
                }
                if (File.Exists(filePath))
                {
                    // The relative ".\" path ties the image to the drawing's folder. Adding 50
                    // moves the -50 to 50 brightness and contrast settings onto a 0 to 100 scale.
                    Acad.XReferences_Support.AttachRasterImage(trans, db, @".\" + rasterFile, extentsX, extentsY, new Point3d(penPoint.X, penPoint.Y, 0), true, displaySettings["brightness"] + 50, displaySettings["contrast"] + 50, points, false, layerNm);
                    Acad.XReferences_Support.GenerateWorldFile(filePath, extentsX, extentsY, new Point3d(penPoint.X, penPoint.Y, 0), pixelSizeX, pixelSizeX);
                    // The first raster on the GIS entity layers whose path contains the aerial
                    // layer name is sent to the back, so it sits below the new image.
                    ObjectIdCollection ids1 = Acad.Doc_Support.GetEntitiesOnLayer("*ACMAPDMGISENTITIES");
                    ObjectId _objId = ObjectId.Null;
                    foreach (ObjectId id in ids1)
                    {
                        RasterImage rImage = trans.GetObject(id, OpenMode.ForRead) as RasterImage;
                        if (rImage != null && rImage.Path.Contains("DalnoLio_Aerial"))
                        {
                            _objId = id;
                            break;
                        }
                    }
                    if (!_objId.IsNull)
                    {
                        Acad.Drafting_Support.SendObjectToBack(_objId);
                    }
                }
                else
                {
                    ed.WriteMessage("\nImage could not be downloaded from server." + "\n" + url);
                }
                // The transaction is committed even when no file was produced, which keeps the
                // detach and any added boundary.
                trans.Commit();
            }
        }

        // Read an ESRI Image Service information
        public static Dictionary<string, object> ReadImageServiceInfo(string url)
        {
            Dictionary<string, object> returnDict = new Dictionary<string, object>();
            returnDict.Add("ServiceDescription", string.Empty);
            returnDict.Add("Name", string.Empty);
            // Unlike the other numeric defaults, PixelX starts as a double, the type
            // DownloadArcGisImageMosaic unboxes it to.
            returnDict.Add("PixelX", 0.0);
            returnDict.Add("PixelY", 0);
            returnDict.Add("CopywriteText", string.Empty);
            returnDict.Add("MaxImageHeight", 0);
            returnDict.Add("MaxImageWidth", 0);
            returnDict.Add("Xmin", 0);
            returnDict.Add("Ymin", 0);
            returnDict.Add("Xmax", 0);
            returnDict.Add("Ymax", 0);
            returnDict.Add("Wkid", 0);
            returnDict.Add("LatestWkid", 0);
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
                using (System.Net.WebResponse response = request.GetResponse())
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        string jsonResponse = reader.ReadToEnd();
                        var ser = new DataContractJsonSerializer(typeof(ImageService));
                        var memoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonResponse));
                        ImageService imgServBuff = (ImageService)ser.ReadObject(memoryStream);
                        if (imgServBuff.error == null)
                        {
                            returnDict["ServiceDescription"] = imgServBuff.serviceDescription;
                            returnDict["Name"] = imgServBuff.name;
                            returnDict["PixelX"] = imgServBuff.pixelSizeX;
                            returnDict["PixelY"] = imgServBuff.pixelSizeY;
                            returnDict["CopywriteText"] = imgServBuff.copyrightText;
                            returnDict["MaxImageHeight"] = imgServBuff.maxImageHeight;
                            returnDict["MaxImageWidth"] = imgServBuff.maxImageWidth;
                            returnDict["Xmin"] = imgServBuff.extent.xmin;
                            returnDict["Ymin"] = imgServBuff.extent.ymin;
                            returnDict["Xmax"] = imgServBuff.extent.xmax;
                            returnDict["Ymax"] = imgServBuff.extent.ymax;
                            returnDict["Wkid"] = imgServBuff.extent.spatialReference.wkid;
                            returnDict["LatestWkid"] = imgServBuff.extent.spatialReference.latestWkid;
                        }
                    }
                }
            }
            catch { }
            return returnDict;
        }

        /// <summary>
        /// True when Services_Internal lists a layer with exactly this name.
        /// </summary>
        public static bool MapHasLayer(string layerName)
        {
            if (Services_Internal.GetMapLayerList().Contains(layerName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Retries ForceRefresh once after a 500 ms pause. A second failure is swallowed, so the
        /// caller gets no error.
        /// </summary>
        public static void RefreshMapLayer(MgLayerBase layer)
        {
            try
            {
                layer.ForceRefresh();
            }
            catch
            {
                System.Threading.Thread.Sleep(500);
                try
                {
                    layer.ForceRefresh();
                }
                catch { }
            }
        }

        /// <summary>
        /// Refreshes a layer looked up by name without the retry of the other overload, so any
        /// exception reaches the caller. An unknown name does nothing apart from disposing the
        /// collection.
        /// </summary>
        public static void RefreshMapLayer(string layerName)
        {
            AcMapMap map = AcMapMap.GetCurrentMap();
            MgLayerCollection layers = map.GetLayers();
            if (layers.Contains(layerName))
            {
                AcMapLayer layer = layers.GetItem(layerName) as AcMapLayer;
                layer.ForceRefresh();
            }
            layers.Dispose();
        }
    }
}
