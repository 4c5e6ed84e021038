/*
 * Drives the library's Map 3D commands through the host console, always on a new drawing, and
 * checks what they produce. The checks cover map layers, resource service contents, written WMS
 * configuration XML, console output and the HTTP requests recorded by LocalMapServices. A test
 * that needs a server creates LocalMapServices in a using block and passes its Url into the
 * script. AerialLayer supplies the common opening: it saves the drawing into a temporary folder,
 * writes the WMS configuration there, then adds the aerial layer from it. The mosaic tests append
 * their command to that opening and check tile requests, the merged image, its world file and the
 * attached raster.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Gis.Map.Platform;
using Autodesk.Gis.ObjectModels.LayerDefinition;
using MapServices;
using OSGeo.MapGuide;
using Xunit;

namespace Tests
{
    // part 004's Map 3D jobs: map layers from data/parcels.layer, a WMS layer, coordinate systems, images queried from
    // data/images.dwg, and the image service mosaic; the web services are the local stand-in, started by each test
    public class Map3DTests
    {
        private static string Load => Host.LoadDalnoLio;

        /// <summary>
        /// The null drawing makes every Run in this class start from a new document.
        /// </summary>
        private static string Run(out HostConsole console, params string[] script) =>
            Host.RunDalnoLio(null, out console, script);

        private static AcMapMap Map(HostConsole console) => console.Document.Map;

        /// <summary>
        /// The null-conditional returns null when the document has no map. SingleOrDefault returns
        /// null for an unknown name and throws if two layers share it.
        /// </summary>
        private static MgLayerBase Layer(HostConsole console, string name) => Map(console)?.Layers.SingleOrDefault(l => l.Name == name);

        /// <summary>
        /// Reads the layer's definition XML from the resource service and parses it. The cast
        /// throws if the layer is not a grid layer, so only raster layers such as the WMS one can
        /// be passed.
        /// </summary>
        private static GridLayerDefinition Grid(HostConsole console, string name) =>
            (GridLayerDefinition)new LayerDefinition(Map(console).ResourceService.GetResourceContent(Layer(console, name).LayerDefinition).ToString()).BaseLayerDefinition;

        // a drawing saved in a folder of its own, the WMS configuration written there, and the aerial layer added from the server
        private static string[] AerialLayer(LocalMapServices services, string folder) => new[]
        {
            "SAVEAS \"" + Path.Combine(folder, "map.dwg") + "\"",
            "DOTCreateWMSConfig", Path.Combine(folder, "wms.xml"), "3857",
            "DOTAddWMSRasterLayer", services.Url + "/wms", "", Path.Combine(folder, "wms.xml")
        };

        // answers the message box (Mono's MessageBoxForm) with the button of that text
        [Fact]
        public void MapLayerLoadsOnceFromItsFileAndToggles()
        {
            // The second load of parcels.layer is refused, none.layer is missing, and the toggle's
            // "" answer accepts the default, which hides the layer.
            string output = Run(out HostConsole console,
                "DOTLoadMapLayerFromFile", Host.Data("parcels.layer"),
                "DOTLoadMapLayerFromFile", Host.Data("parcels.layer"),
                "DOTLoadMapLayerFromFile", Host.Data("none.layer"),
                "DOTToggleMapLayer", "Parcels", "");

            Assert.Single(Map(console).Layers);
            Assert.Equal("Library://Parcels.FeatureSource", Layer(console, "Parcels").FeatureSourceId);
            Assert.Contains("Map layer already exists.", output);
            Assert.Contains("Layer file does not exist.", output);
            Assert.Contains("Parcels is hidden.", output);
            Assert.False(Layer(console, "Parcels").Visible);

            // This second console has Host.Run load the library explicitly. Off hides the layer,
            // and Toggle shows it again, so it ends visible after one refresh.
            output = Host.Run(null, out console, Load, "DOTLoadMapLayerFromFile", Host.Data("parcels.layer"), "DOTToggleMapLayer", "Parcels", "Off", "DOTToggleMapLayer", "Parcels", "Toggle", "DOTMapHasLayer", "Parcels", "DOTRefreshMapLayer", "Parcels");

            Assert.True(Layer(console, "Parcels").Visible);
            Assert.Equal(1, Layer(console, "Parcels").Refreshes);
            Assert.Contains("The map has Parcels.", output);
        }

        [Fact]
        public void UnloadMapLayerRemovesTheLayerAndItsResourcesButNotAnUnknownOne()
        {
            // Unloading a name the map lacks leaves Parcels in place.
            Run(out HostConsole console, "DOTLoadMapLayerFromFile", Host.Data("parcels.layer"), "DOTUnloadMapLayer", "Roads");
            Assert.NotNull(Layer(console, "Parcels"));

            string output = Run(out console, "DOTLoadMapLayerFromFile", Host.Data("parcels.layer"), "DOTUnloadMapLayer", "Parcels", "DOTMapHasLayer", "Parcels");

            Assert.Empty(Map(console).Layers);
            Assert.Contains("The map has no Parcels.", output);
            // Once the layer is unloaded, asking for its feature source or layer definition throws
            // MgException.
            Assert.Throws<MgException>(() => Map(console).ResourceService.GetResourceContent(new MgResourceIdentifier("Library://Parcels.FeatureSource")));
            Assert.Throws<MgException>(() => Map(console).ResourceService.GetResourceContent(new MgResourceIdentifier("Library://Parcels.LayerDefinition")));
        }

        [Fact]
        public void ZoomToMapLayerExtentsShowsTheLayerFromModelOnly()
        {
            Run(out HostConsole console, "DOTLoadMapLayerFromFile", Host.Data("parcels.layer"), "DOTZoomToMapLayerExtents", "Parcels");

            Assert.Equal(2000, console.Document.Editor.View.CenterPoint.X, 6);
            Assert.Equal(2250, console.Document.Editor.View.CenterPoint.Y, 6);
            Assert.Equal(500, console.Document.Editor.View.Height, 6);

            // With TILEMODE 0 the drawing is on a layout, and the zoom is refused with the
            // Model-only message.
            string output = Host.Run(Host.Data("sheets.dwg"), Load, "DOTLoadMapLayerFromFile", Host.Data("parcels.layer"), "SETVAR TILEMODE 0", "DOTZoomToMapLayerExtents", "Parcels");
            Assert.Contains("Function only available for 'Model' tab.", output);
        }

        [Fact]
        public void WmsLayerComesFromTheWrittenConfigurationAndTheServer()
        {
            string folder = Host.TempFolder();
            using (LocalMapServices services = new LocalMapServices())
            {
                // The connection-string command is appended to the aerial script, so its output is
                // checked against the server's /wms Url.
                string output = Run(out HostConsole console, AerialLayer(services, folder).Concat(new[] { "DOTGetWMSLayerConnectionString", "DalnoLio_Aerial" }).ToArray());

                XDocument config = XDocument.Load(Path.Combine(folder, "wms.xml"));
                // The configuration records the code 3857 as EPSG:3857 and stores the matching
                // catalog name as metadata.
                Assert.Equal("EPSG:3857", config.Descendants().Single(e => e.Name.LocalName == "SpatialContext").Value);
                Assert.Equal("WGS84.PseudoMercator", config.Descendants().Single(e => e.Name.LocalName == "GenericMetaData").Value);
                Assert.Contains("Map layer DalnoLio_Aerial added.", output);
                Assert.Equal("WMS_Schema:DalnoLio_Aerial", Grid(console, "DalnoLio_Aerial").FeatureName);
                Assert.Contains("DalnoLio_Aerial: " + services.Url + "/wms", output);
                // Adding the layer queries the server's capabilities before the layer is created.
                Assert.Contains(services.Requests, r => r.Contains("REQUEST=GetCapabilities"));

                // no server there: no layer
                output = Run(out console, "DOTAddWMSRasterLayer", "http://127.0.0.1:1/wms", "", Path.Combine(folder, "wms.xml"));
                Assert.Contains("WMS connection could not be established.", output);
                Assert.Null(Layer(console, "DalnoLio_Aerial"));
            }
        }

        [Fact]
        public void WmsLayerTakesTheFeatureClassOfItsConfiguration()
        {
            string folder = Host.TempFolder();
            using (LocalMapServices services = new LocalMapServices())
            {
                Run(out HostConsole console, AerialLayer(services, folder));

                Assert.Equal("WMS_Schema:DalnoLio_Aerial", Layer(console, "DalnoLio_Aerial").FeatureClassName);
            }
        }

        [Fact]
        public void CreateWMSConfigTakesACodeOfTheCatalogOnly()
        {
            string folder = Host.TempFolder();
            // The first run gives code 9999, which is not in the catalog, so no a.xml is written.
            string output = Run(out _, "DOTCreateWMSConfig", Path.Combine(folder, "a.xml"), "9999",
                "DOTCreateWMSConfig", Path.Combine(folder, "b.xml"), "UTM83-16", "EPSG:26916");

            Assert.Contains("Coordinate system is not compatible", output);
            Assert.False(File.Exists(Path.Combine(folder, "a.xml")));
            // b.xml ends with EPSG:26916 as its spatial context and a remark holding the
            // Transverse_Mercator description.
            XDocument config = XDocument.Load(Path.Combine(folder, "b.xml"));
            Assert.Equal("EPSG:26916", config.Descendants().Single(e => e.Name.LocalName == "SpatialContext").Value);
            Assert.Contains("Transverse_Mercator", config.Descendants().Single(e => e.Name.LocalName == "remarks").Value);
        }

        [Fact]
        public void ChangeRasterDisplayRestylesTheLayerWithinItsLimits()
        {
            string folder = Host.TempFolder();
            using (LocalMapServices services = new LocalMapServices())
            {
                // Opacity steps are percentages. -30 gives 0.7, and the further -80 would drop
                // below zero, so 0.1 is kept. The two Brightness steps of 30 would reach 60 and
                // stop at 50. Color switches the rule from one band to RGB bands.
                string output = Run(out HostConsole console, AerialLayer(services, folder).Concat(new[]
                {
                    "DOTChangeRasterDisplay", "DalnoLio_Aerial", "Color",
                    "DOTChangeRasterDisplay", "DalnoLio_Aerial", "Opacity", "-30",
                    "DOTChangeRasterDisplay", "DalnoLio_Aerial", "Opacity", "-80",
                    "DOTChangeRasterDisplay", "DalnoLio_Aerial", "Brightness", "30",
                    "DOTChangeRasterDisplay", "DalnoLio_Aerial", "Brightness", "30",
                    "DOTChangeRasterDisplay", "DalnoLio_Aerial", "Contrast", "-10"
                }).ToArray());

                GridLayerDefinition grid = Grid(console, "DalnoLio_Aerial");
                GridColor color = grid.GridScaleRanges[0].ColorStyle.ColorRules[0].Color;
                Assert.Null(color.Band);
                Assert.Equal("1", color.Bands.RedBand.Band);
                Assert.Equal(0.1, grid.Opacity, 6);
                Assert.Contains("Opacity: 0.7", output);
                Assert.Equal(50, grid.GridScaleRanges[0].ColorStyle.BrightnessFactor);
                Assert.Equal(-10, grid.GridScaleRanges[0].ColorStyle.ContrastFactor);
            }
        }

        [Fact]
        public void GetWMSCRSOptionsListsTheServersSystems()
        {
            using (LocalMapServices services = new LocalMapServices())
            {
                string output = Run(out _, "DOTGetWMSCRSOptions", services.Url + "/wms?SERVICE=WMS&REQUEST=GetCapabilities");

                // The list is read from the capabilities document the server returns.
                Assert.Contains("Coordinate systems of the server: EPSG:3857, EPSG:4326, EPSG:26916", output);
            }
        }

        [Fact]
        public void CoordinateSystemDescriptionAndWktComeFromTheCatalog()
        {
            // The runs ask for a known description, an unknown code and the WKT of LL84.
            string output = Run(out _, "DOTGetCSDesc", "WISCRS-Dane-F", "DOTGetCSDesc", "XY-FT", "DOTGetCSWkt", "LL84");

            Assert.Contains("Wisconsin County Coordinate System; Dane County; US Survey Foot", output);
            Assert.Contains("Unknown coordinate system XY-FT.", output);
            Assert.Contains("GEOGCS[\"LL84\"", output);
        }

        [Fact]
        public void QueryImagesFromDrawingBringsItsImagesAndTellsTheMissingFile()
        {
            string folder = Host.TempFolder();
            File.Copy(Host.Data("images.dwg"), Path.Combine(folder, "images.dwg"));
            File.Copy(Host.Data("ortho.jpg"), Path.Combine(folder, "ortho.jpg"));

            // The host drawing is saved beside the copies, so ortho.jpg resolves and missing.jpg,
            // never copied, is reported. Both images are still brought in, no lines from
            // images.dwg are, and the source leaves no drawing attached.
            string output = Run(out HostConsole console, "SAVEAS \"" + Path.Combine(folder, "host.dwg") + "\"", "DOTQueryImagesFromDrawing", Path.Combine(folder, "images.dwg"));

            Assert.Equal(new[] { "missing", "ortho" }, console.Document.Database.Objects.OfType<RasterImage>().Select(i => i.Name).OrderBy(n => n));
            Assert.Empty(console.Document.Database.Objects.OfType<Line>());
            Assert.Contains("missing.jpg could not be found.", output);
            Assert.DoesNotContain("ortho.jpg could not be found.", output);
            Assert.Empty(Autodesk.Gis.Map.HostMapApplicationServices.Application.ActiveProject.DrawingSet.Drawings);
        }

        [Fact]
        public void ImageServiceInfoIsReadAndAServiceErrorLeavesItEmpty()
        {
            using (LocalMapServices services = new LocalMapServices())
            {
                // The image service info is read and printed first. The mosaic run against the
                // Missing service then prints its error after the "No" answer.
                string output = Run(out _, "DOTReadImageServiceInfo", services.Url + "/arcgis/rest/services/Imagery/ImageServer",
                    "DOTDownloadArcGisImageMosaic", services.Url + "/arcgis/rest/services/Missing/ImageServer", "No");

                Assert.Contains("Name: Imagery", output);
                Assert.Contains("MaxImageWidth: 100", output);
                Assert.Contains("LatestWkid: 3857", output);
                Assert.Contains("Image service information could not be read.", output);
            }
        }

        [Fact]
        public void ImageMosaicIsMergedFromTheTilesAndAttachedWithItsWorldFile()
        {
            string folder = Host.TempFolder();
            using (LocalMapServices services = new LocalMapServices())
            {
                string output = Run(out HostConsole console, AerialLayer(services, folder).Concat(new[]
                {
                    "DOTDownloadArcGisImageMosaic", services.Url + "/arcgis/rest/services/Imagery/ImageServer", "No", "Rectangular", "0,0", "150,120"
                }).ToArray());

                // four tiles of 100 pixels (one unit each) cover 150 by 120
                Assert.Equal(4, services.Requests.Count(r => r.Contains("/exportImage?")));
                // At one unit per pixel, 150 by 120 needs two tiles each way. This request is the
                // upper-right tile, asking for three colour bands.
                Assert.Contains(services.Requests, r => r.Contains("bbox=100,100,200,200") && r.Contains("size=100,100") && r.Contains("bandIds=0,1,2"));
                string image = Path.Combine(folder, "map_Clr_0_0.jpg");
                using (Bitmap mosaic = new Bitmap(image))
                {
                    Assert.Equal(200, mosaic.Width);
                    Assert.Equal(200, mosaic.Height);
                }
                // World file lines: pixel width 1, no rotation, pixel height -1, and the centre of
                // the top-left pixel at 0.5, 199.5 (200 − 0.5).
                Assert.Equal(new[] { "1", "0", "0", "-1", "0.5", "199.5" }, File.ReadAllLines(Path.Combine(folder, "map_Clr_0_0.jgw")));
                RasterImage attached = console.Document.Database.Objects.OfType<RasterImage>().Single();
                Assert.Equal(new Extents3d(new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0), new Autodesk.AutoCAD.Geometry.Point3d(200, 200, 0)), attached.GeometricExtents);
                // The attached image spans the full 200 by 200 of the merged tiles, and its stored
                // path resolves to the file written in the drawing's folder.
                Assert.Equal(Path.Combine(folder, "map_Clr_0_0.jpg"), console.Document.Database.ResolvePath(attached.Path));
            }
        }

        [Fact]
        public void ImageMosaicPassesOverTheOtherEntitiesOfTheMapLayers()
        {
            string folder = Host.TempFolder();
            string drawing = Path.Combine(folder, "parcels.dwg");
            // The drawing is written in the text form the host reads, with a line on the layer
            // that holds the map's GIS entities.
            File.WriteAllText(drawing, "<Drawing><Line Handle=\"1A\" Layer=\"ParcelsACMAPDMGISENTITIES\" StartPoint=\"0,0,0\" EndPoint=\"10,10,0\" /></Drawing>");
            using (LocalMapServices services = new LocalMapServices())
            {
                string output = Host.RunDalnoLio(drawing, out HostConsole console, AerialLayer(services, folder).Concat(new[]
                {
                    "DOTDownloadArcGisImageMosaic", services.Url + "/arcgis/rest/services/Imagery/ImageServer", "No", "Rectangular", "0,0", "50,50"
                }).ToArray());

                // The mosaic is attached as the only raster, and no exception text appears despite
                // that line.
                Assert.Equal("map_Clr_0_0", console.Document.Database.Objects.OfType<RasterImage>().Single().Name);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void ImageMosaicWorldFileHasPointDecimalsInAnyCulture()
        {
            string folder = Host.TempFolder();
            // The whole run is made under a culture that writes decimals with a comma, yet the
            // world file must still read 0.5 and 199.5.
            Host.InCommaCulture(() =>
            {
                using (LocalMapServices services = new LocalMapServices())
                {
                    Run(out HostConsole console, AerialLayer(services, folder).Concat(new[]
                    {
                        "DOTDownloadArcGisImageMosaic", services.Url + "/arcgis/rest/services/Imagery/ImageServer", "No", "Rectangular", "0,0", "150,120"
                    }).ToArray());
                }
            });
            Assert.Equal(new[] { "1", "0", "0", "-1", "0.5", "199.5" }, File.ReadAllLines(Path.Combine(folder, "map_Clr_0_0.jgw")));
        }

        [Fact]
        public void ImageMosaicRunAgainOnTheSameAreaReplacesItsImage()
        {
            string folder = Host.TempFolder();
            using (LocalMapServices services = new LocalMapServices())
            {
                // "Yes" gives the grayscale mosaic, named from its lower-left corner 10,20.
                string[] mosaic = { "DOTDownloadArcGisImageMosaic", services.Url + "/arcgis/rest/services/Imagery/ImageServer", "Yes", "Rectangular", "10,20", "60,50" };
                Run(out HostConsole console, AerialLayer(services, folder).Concat(mosaic).Concat(mosaic).ToArray());

                // Running the same area twice leaves one image of that name, not two.
                Assert.Equal("map_Gs_10_20", console.Document.Database.Objects.OfType<RasterImage>().Single().Name);
            }
        }

        [Fact]
        public void ImageMosaicStopsWithTheServersErrorWhenATileFails()
        {
            string folder = Host.TempFolder();
            // the server answers its first 3 requests only: the tiles fail
            using (LocalMapServices services = new LocalMapServices(0, 3))
            {
                string output = Run(out HostConsole console, AerialLayer(services, folder).Concat(new[]
                {
                    "DOTDownloadArcGisImageMosaic", services.Url + "/arcgis/rest/services/Imagery/ImageServer", "No", "Rectangular", "0,0", "150,120"
                }).ToArray());

                // The 503 status of the failed tile appears in the output, and no partial mosaic
                // is attached.
                Assert.Contains("503", output);
                Assert.Empty(console.Document.Database.Objects.OfType<RasterImage>());
            }
        }

        [Fact]
        public void MosaicOverThePixelLimitAnsweredNoStopsAndYesIsReduced()
        {
            string folder = Host.TempFolder();
            using (LocalMapServices services = new LocalMapServices(0, 400))
            {
                // At 0.001 units per pixel, 150 by 120 is 150000 by 120000 pixels, over the limit.
                // The queued "No" answer means no tile is requested.
                services.PixelSize = 0.001;
                Dialogs.WhenShownMessageBox("No");
                Run(out HostConsole console, AerialLayer(services, folder).Concat(new[]
                {
                    "DOTDownloadArcGisImageMosaic", services.Url + "/arcgis/rest/services/Imagery/ImageServer", "Yes", "Rectangular", "0,0", "150,120"
                }).ToArray());

                Assert.DoesNotContain(services.Requests, r => r.Contains("/exportImage?"));
                Assert.Empty(console.Document.Database.Objects.OfType<RasterImage>());

                // Yes: the area is cut to 65000 pixels (136.5 units) from its corner, in tiles of 500 pixels (one unit)
                services.PixelSize = 0.0021;
                services.MaxImageSize = 500;
                Dialogs.WhenShownMessageBox("Yes");
                Run(out console, AerialLayer(services, folder).Concat(new[]
                {
                    "DOTDownloadArcGisImageMosaic", services.Url + "/arcgis/rest/services/Imagery/ImageServer", "No", "Rectangular", "0,0", "150,0.5"
                }).ToArray());

                // 136.5 units need 137 whole tiles of one unit, one request each, so the attached
                // image ends at x = 137.
                Assert.Equal(137, services.Requests.Count(r => r.Contains("/exportImage?")));
                Assert.Equal(137, console.Document.Database.Objects.OfType<RasterImage>().Single().GeometricExtents.MaxPoint.X, 6);
            }
        }
    }
}
