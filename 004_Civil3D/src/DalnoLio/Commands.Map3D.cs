/*
 * Provides the Map 3D layer, raster, WMS, coordinate system and image service commands. Each asks
 * its questions at the command line and passes the answers to Services. A null answer counts as a
 * cancel. Prompts are chained so each is asked only after a non-null answer to the one before, and
 * the Services call is skipped when an answer is missing. Where a URL has a default, AskOrSetting
 * offers the value stored in the settings. Results are printed through WriteMessage.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Map3D;

namespace DalnoLio
{
    // Map 3D services
    public partial class Commands
    {
        // the text answered, or the setting's value (a URL, taken as it is) on Enter
        private static string AskOrSetting(string message, string settingName)
        {
            string setting;
            // A missing setting leaves the variable null. The prompt then shows "<>", because null
            // joins a string as empty, and Enter returns null.
            DalnoLioApplication.Settings.TryGetValue(settingName, out setting);
            return Ask(message + " <" + setting + ">") ?? setting;
        }

        private static void WriteMessage(string message)
        {
            // Writes to the editor of whichever document is active at the time of the call.
            // Callers start each message with "\n" so it begins on a new line.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(message);
        }

        [CommandMethod("DalnoLio", "DOTLoadMapLayerFromFile", CommandFlags.Modal)]
        public void LoadMapLayerFromFile()
        {
            Run("DOTLoadMapLayerFromFile", () => Services.LoadMapLayerFromFile());
        }

        [CommandMethod("DalnoLio", "DOTToggleMapLayer", CommandFlags.Modal)]
        public void ToggleMapLayer()
        {
            Run("DOTToggleMapLayer", () =>
            {
                string connectionName = Ask("Connection name");
                // The visibility keyword is asked only once a connection name is given. The prompt
                // text shows Toggle as the default.
                string state = connectionName == null ? null : AskKeyword("\nVisibility [Toggle/On/Off] <Toggle>: ", "Toggle", "On", "Off");
                if (state == "Toggle")
                {
                    // The toggling overload returns the new visibility, which is reported. The
                    // On/Off overload below sets the state and reports nothing.
                    WriteMessage("\n" + connectionName + (Services.ToggleMapLayer(connectionName) ? " is visible." : " is hidden."));
                }
                else if (state != null)
                {
                    Services.ToggleMapLayer(connectionName, state == "On");
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTUnloadMapLayer", CommandFlags.Modal)]
        public void UnloadMapLayer()
        {
            RunOnAnswer("DOTUnloadMapLayer", "Map layer name", layerName => Services.UnloadMapLayer(layerName));
        }

        [CommandMethod("DalnoLio", "DOTChangeRasterDisplay", CommandFlags.Modal)]
        public void ChangeRasterDisplay()
        {
            Run("DOTChangeRasterDisplay", () =>
            {
                string connectionName = Ask("Connection name");
                string property = connectionName == null ? null : AskKeyword("\nProperty [Color/Opacity/Brightness/Contrast] <Color>: ", "Color", "Opacity", "Brightness", "Contrast");
                // Color takes no amount, while the other three properties go on to ask for a
                // signed percentage.
                if (property == "Color")
                {
                    Services.ChangeRasterDisplay(connectionName, property);
                }
                else if (property != null)
                {
                    string amount = Ask("Change (percent, negative lowers it)");
                    // An answer that is not a whole number, such as "12.5" or a cancel, skips the
                    // change without a message.
                    if (int.TryParse(amount, out int changeAmount))
                    {
                        Services.ChangeRasterDisplay(connectionName, property, changeAmount);
                    }
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTAddWMSRasterLayer", CommandFlags.Modal)]
        public void AddWMSRasterLayer()
        {
            Run("DOTAddWMSRasterLayer", () =>
            {
                string url = AskOrSetting("WMS server URL", "WmsServerUrl");
                // Enter gives the layer name DalnoLio_Aerial, the same name the image mosaic
                // download below uses.
                string layerName = Ask("Map layer name <DalnoLio_Aerial>") ?? "DalnoLio_Aerial";
                string configFile = Ask("WMS configuration file");
                // The layer is added only once a configuration file is named. The message shows
                // only when AddWMSRasterLayer returns true.
                if (configFile != null && Services.AddWMSRasterLayer(url, layerName, configFile))
                {
                    WriteMessage("\nMap layer " + layerName + " added.");
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTZoomToMapLayerExtents", CommandFlags.Modal)]
        public void ZoomToMapLayerExtents()
        {
            RunOnAnswer("DOTZoomToMapLayerExtents", "Map layer name", layerName => Services.ZoomToMapLayerExtents(layerName));
        }

        [CommandMethod("DalnoLio", "DOTCreateWMSConfig", CommandFlags.Modal)]
        public void CreateWMSConfig()
        {
            Run("DOTCreateWMSConfig", () =>
            {
                string filePath = Ask("WMS configuration file to write");
                string system = filePath == null ? null : Ask("EPSG code, or Map 3D coordinate system code");
                if (system == null)
                {
                    return;
                }
                bool written;
                // A whole number is taken as an EPSG code, so "3857" calls the EPSG overload.
                // Answers such as "LL84" or "EPSG:3857" fail to parse and are treated as a Map 3D
                // code, which also needs the server's name for that system.
                if (int.TryParse(system, out int epsg))
                {
                    written = Services.CreateWMSConfig(epsg, filePath);
                }
                else
                {
                    string srsName = Ask("The server's name of that system (as EPSG:3857)");
                    // A cancelled server name leaves written false, so nothing is reported.
                    written = srsName != null && Services.CreateWMSConfig(srsName, system, filePath);
                }
                if (written)
                {
                    WriteMessage("\n" + filePath + " written.");
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTGetWMSCRSOptions", CommandFlags.Modal)]
        public void GetWMSCRSOptions()
        {
            Run("DOTGetWMSCRSOptions", () =>
            {
                string url = AskOrSetting("WMS capabilities URL", "WmsCapabilitiesUrl");
                List<string> crs = Services.GetWMSCRSOptions(url);
                // The systems returned are joined with ", ", and an empty list prints the heading
                // alone.
                WriteMessage("\nCoordinate systems of the server: " + string.Join(", ", crs));
            });
        }

        [CommandMethod("DalnoLio", "DOTGetCSDesc", CommandFlags.Modal)]
        public void GetCSDesc()
        {
            Run("DOTGetCSDesc", () =>
            {
                string code = Ask("Coordinate system code");
                if (code != null)
                {
                    string description = Services.GetCSDesc(code);
                    // An empty description is taken to mean the code is unknown.
                    WriteMessage("\n" + (description.Length > 0 ? description : "Unknown coordinate system " + code + "."));
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTGetCSWkt", CommandFlags.Modal)]
        public void GetCSWkt()
        {
            RunOnAnswer("DOTGetCSWkt", "Coordinate system code", code => WriteMessage("\n" + Services.GetCSWkt(code)));
        }

        [CommandMethod("DalnoLio", "DOTQueryImagesFromDrawing", CommandFlags.Modal)]
        public void QueryImagesFromDrawing()
        {
            Run("DOTQueryImagesFromDrawing", Services.QueryImagesFromDrawing);
        }

        [CommandMethod("DalnoLio", "DOTDownloadArcGisImageMosaic", CommandFlags.Modal)]
        public void DownloadArcGisImageMosaic()
        {
            Run("DOTDownloadArcGisImageMosaic", () =>
            {
                string url = AskOrSetting("Image service URL", "ImageServiceUrl");
                // One answer comes back per question. A null array ends the command before any
                // request is made.
                bool[] grayscale = AskYesNo("\nGrayscale?");
                if (grayscale == null)
                {
                    return;
                }
                Dictionary<string, object> service = Services.ReadImageServiceInfo(url + "?f=json");
                // An empty Name marks a service that could not be read. These casts need Name
                // stored as a string and the two sizes as boxed int values, or they throw
                // InvalidCastException.
                if ((string)service["Name"] == string.Empty)
                {
                    WriteMessage("\nImage service information could not be read." + "\n" + url);
                    return;
                }
                string wkid = service["LatestWkid"].ToString();
                // The bounding box and the output image both use the service's own spatial
                // reference. bbox, size, bandIds, format and compression are left empty in the URL
                // passed on. With a wkid of 3857 it reads
                // ".../exportImage?bbox=&bboxSR=3857&size=&imageSR=3857&bandIds=&format=&compression=&f=json".
                string exportUrl = url + "/exportImage?bbox=&bboxSR=" + wkid + "&size=&imageSR=" + wkid + "&bandIds=&format=&compression=&f=json";
                // The service's maximum image width and height go along with the grayscale answer,
                // the "jpg" format and the layer name.
                Services.DownloadArcGisImageMosaic(exportUrl, service, (int)service["MaxImageWidth"], (int)service["MaxImageHeight"], grayscale[0], "jpg", "DalnoLio_Aerial");
            });
        }

        [CommandMethod("DalnoLio", "DOTReadImageServiceInfo", CommandFlags.Modal)]
        public void ReadImageServiceInfo()
        {
            Run("DOTReadImageServiceInfo", () =>
            {
                string url = AskOrSetting("Image service URL", "ImageServiceUrl");
                // Prints every entry of the service description as "key: value" on its own line,
                // using each value's ToString.
                foreach (KeyValuePair<string, object> property in Services.ReadImageServiceInfo(url + "?f=json"))
                {
                    WriteMessage("\n" + property.Key + ": " + property.Value);
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTMapHasLayer", CommandFlags.Modal)]
        public void MapHasLayer()
        {
            // RunOnAnswer receives the prompt text and the action to run on the answer. Here the
            // action reports whether the map has that layer.
            RunOnAnswer("DOTMapHasLayer", "Map layer name", layerName => WriteMessage("\n" + (Services.MapHasLayer(layerName) ? "The map has " : "The map has no ") + layerName + "."));
        }

        [CommandMethod("DalnoLio", "DOTRefreshMapLayer", CommandFlags.Modal)]
        public void RefreshMapLayer()
        {
            RunOnAnswer("DOTRefreshMapLayer", "Map layer name", layerName => Services.RefreshMapLayer(layerName));
        }

        [CommandMethod("DalnoLio", "DOTGetWMSLayerConnectionString", CommandFlags.Modal)]
        public void GetWMSLayerConnectionString()
        {
            // Prints the layer name followed by whatever connection string Services returns for
            // it.
            RunOnAnswer("DOTGetWMSLayerConnectionString", "Map layer name", layerName => WriteMessage("\n" + layerName + ": " + Services.GetWMSLayerConnectionString(layerName)));
        }
    }
}
