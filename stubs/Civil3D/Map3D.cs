// Stand-in for Map 3D's platform API (Autodesk.Gis.Map.Platform, OSGeo.MapGuide): the current map of the active drawing with its
// layers, its resource service holding resources in memory and its feature service testing and binding FDO WMS connections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Gis.ObjectModels.FeatureSource;
using Autodesk.Gis.ObjectModels.LayerDefinition;
using OSGeo.MapGuide;

namespace OSGeo.MapGuide
{
    public enum MgServiceType
    {
        ResourceService = 0,
        FeatureService = 2
    }

    public partial class MgDisposable : IDisposable
    {
        /// <summary>
        /// Does nothing in this stub, whereas in MapGuide Dispose releases the native object the
        /// wrapper holds.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public partial class MgException : Exception
    {
        public MgException(string message) : base(message)
        {
        }
    }

    // a resource of the repository: Library://<path>.<type>
    public partial class MgResourceIdentifier : MgDisposable
    {
        private readonly string id;

        public MgResourceIdentifier(string resource)
        {
            id = resource;
        }

        public override string ToString() => id;
    }

    public partial class MgByteReader : MgDisposable
    {
        private readonly byte[] bytes;

        internal MgByteReader(byte[] bytes)
        {
            this.bytes = bytes;
        }

        internal byte[] Bytes => bytes;

        public override string ToString() => Encoding.UTF8.GetString(bytes);

        public void ToFile(string fileName) => File.WriteAllBytes(fileName, bytes);
    }

    public partial class MgByteSource : MgDisposable
    {
        private readonly byte[] bytes;

        public MgByteSource(byte[] buffer, int length)
        {
            bytes = buffer.Take(length).ToArray();
        }

        public MgByteReader GetReader() => new MgByteReader(bytes);
    }

    public partial class MgColor : MgDisposable
    {
        public MgColor(short red, short green, short blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public short Red { get; }
        public short Green { get; }
        public short Blue { get; }
    }

    public abstract partial class MgService : MgDisposable
    {
    }

    // the repository's resources, held in memory by their id
    public partial class MgResourceService : MgService
    {
        private readonly Dictionary<string, byte[]> resources = new Dictionary<string, byte[]>();

        /// <summary>
        /// A missing id throws a plain MgException here, whereas MapGuide throws its subclass
        /// MgResourceNotFoundException.
        /// </summary>
        public MgByteReader GetResourceContent(MgResourceIdentifier resource) =>
            resources.TryGetValue(resource.ToString(), out byte[] content) ? new MgByteReader(content) : throw new MgException("Resource not found: " + resource);

        public void SetResource(MgResourceIdentifier resource, MgByteReader content, MgByteReader header)
        {
            // This stub ignores the header and keeps only the content, whereas MapGuide stores the
            // header with the resource.
            resources[resource.ToString()] = content.Bytes;
        }

        public void DeleteResource(MgResourceIdentifier resource)
        {
            resources.Remove(resource.ToString());
        }

        internal bool ResourceExists(MgResourceIdentifier resource) => resources.ContainsKey(resource.ToString());
    }

    // FDO connections of the feature sources: a WMS one is tested by asking the server for its capabilities
    public partial class MgFeatureService : MgService
    {
        private readonly MgResourceService resources;
        private readonly HashSet<string> bound = new HashSet<string>();

        internal MgFeatureService(MgResourceService resources)
        {
            this.resources = resources;
        }

        internal IEnumerable<string> BoundConnections => bound;

        public bool TestConnection(MgResourceIdentifier resource)
        {
            // Map 3D opens the connection through the feature source's FDO provider, but this stub
            // only sends a WMS GetCapabilities request to the FeatureServer parameter and turns
            // every error, a missing resource included, into false.
            try
            {
                FeatureSource source = new FeatureSource(resources.GetResourceContent(resource).ToString());
                string server = source.Parameters.FirstOrDefault(p => p.Name == "FeatureServer")?.Value ?? "";
                string url = server + (server.Contains("?") ? "&" : "?") + "SERVICE=WMS&REQUEST=GetCapabilities";
                using (WebClient client = new WebClient())
                {
                    return XDocument.Parse(client.DownloadString(url)).Root.Name.LocalName.EndsWith("Capabilities", StringComparison.Ordinal);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void BindConnection(MgResourceIdentifier resource)
        {
            bound.Add(resource.ToString());
        }

        // the schemas and classes of the connection's configuration document (a file), or of its server's capabilities
        public StringCollection GetSchemas(MgResourceIdentifier resource)
        {
            StringCollection names = new StringCollection();
            XElement schema = ConfigurationSchema(resource);
            // Without a configuration document file this stub gives the fixed name WMS_Schema,
            // whereas the real service asks the provider for the connection's schemas.
            names.Add(schema != null ? schema.Attribute("targetNamespace").Value.Split('/').Last() : "WMS_Schema");
            return names;
        }

        public StringCollection GetClasses(MgResourceIdentifier resource, string schemaName)
        {
            StringCollection names = new StringCollection();
            XElement schema = ConfigurationSchema(resource);
            // With no configuration document file this stub gives no classes at all, unlike the
            // real service, which lists the provider's feature classes.
            if (schema != null)
            {
                names.AddRange(schema.Elements().Where(e => e.Name.LocalName == "element").Select(e => e.Attribute("name").Value).ToArray());
            }
            return names;
        }

        private XElement ConfigurationSchema(MgResourceIdentifier resource)
        {
            string document = new FeatureSource(resources.GetResourceContent(resource).ToString()).ConfigurationDocument ?? "";
            return File.Exists(document) ? XDocument.Load(document).Root.Elements().FirstOrDefault(e => e.Name.LocalName == "schema") : null;
        }
    }

    public abstract partial class MgLayerBase : MgDisposable
    {
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public string FeatureSourceId { get; internal set; } = "";
        public string FeatureClassName { get; internal set; } = "";
        public MgResourceIdentifier LayerDefinition { get; internal set; }
        internal int Refreshes { get; private set; }

        public MgResourceIdentifier GetLayerDefinition() => LayerDefinition;

        public void ForceRefresh()
        {
            // This stub only counts the call, whereas Map 3D refreshes the layer's display.
            Refreshes++;
        }
    }

    public partial class MgLayerCollection : MgDisposable, IEnumerable
    {
        private readonly Autodesk.Gis.Map.Platform.AcMapMap map;

        internal MgLayerCollection(Autodesk.Gis.Map.Platform.AcMapMap map)
        {
            this.map = map;
        }

        public int Count => map.Layers.Count;

        public bool Contains(string name) => map.Layers.Any(l => l.Name == name);

        public MgLayerBase GetItem(string name) => map.Layers.FirstOrDefault(l => l.Name == name) ?? throw new MgException("Layer not found: " + name);

        public void Add(MgLayerBase value) => map.AddLayer(value);

        public bool Remove(MgLayerBase value) => map.RemoveLayer(value);

        public IEnumerator GetEnumerator() => map.Layers.ToList().GetEnumerator();
    }
}

namespace Autodesk.Gis.Map.Platform
{
    public partial class AcMapMappingEventArgs : EventArgs
    {
        internal AcMapMappingEventArgs(MgLayerBase layer)
        {
            Layer = layer;
        }

        public MgLayerBase Layer { get; }
    }

    public partial class AcMapResourceService : MgResourceService
    {
    }

    public partial class AcMapFeatureService : MgFeatureService
    {
        internal AcMapFeatureService(MgResourceService resources) : base(resources)
        {
        }
    }

    // the map of a drawing: its layers, in drawing order (the last on top), and the services of its session
    public partial class AcMapMap : MgDisposable
    {
        internal List<MgLayerBase> Layers { get; } = new List<MgLayerBase>();
        internal AcMapResourceService ResourceService { get; } = new AcMapResourceService();
        internal AcMapFeatureService FeatureService { get; }
        internal Document Document { get; }

        internal AcMapMap(Document document)
        {
            Document = document;
            FeatureService = new AcMapFeatureService(ResourceService);
        }

        public event EventHandler<AcMapMappingEventArgs> LayerRemoved;

        public static AcMapMap GetCurrentMap()
        {
            Document document = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            return document.Map ?? (document.Map = new AcMapMap(document));
        }

        public MgLayerCollection GetLayers() => new MgLayerCollection(this);

        // the host loads the layers one at a time: nothing is left loading
        public bool IsSynchronousLoading() => false;

        // a layer file: its layer definition (naming the feature source) and the feature source, put in the repository
        public void LoadLayer(string layerFile)
        {
            XElement root = XDocument.Load(layerFile).Root;
            string name = root.Descendants().First(e => e.Name.LocalName == "name").Value;
            XElement definition = root.Descendants().First(e => e.Name.LocalName == "LayerDefinition");
            XElement source = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "FeatureSource");
            string sourceId = definition.Descendants().First(e => e.Name.LocalName == "ResourceId").Value;
            MgResourceIdentifier definitionId = new MgResourceIdentifier("Library://" + name + ".LayerDefinition");
            ResourceService.SetResource(definitionId, new MgByteReader(Encoding.UTF8.GetBytes(definition.ToString())), null);
            if (source != null)
            {
                ResourceService.SetResource(new MgResourceIdentifier(sourceId), new MgByteReader(Encoding.UTF8.GetBytes(source.ToString())), null);
            }
            AcMapLayer layer = AcMapLayer.Create(definitionId, ResourceService);
            layer.Name = name;
            layer.Extents = root.Descendants().Where(e => e.Name.LocalName == "Extents").Select(e => new Extents3d(
                new Point3d((double)e.Attribute("MinX"), (double)e.Attribute("MinY"), 0), new Point3d((double)e.Attribute("MaxX"), (double)e.Attribute("MaxY"), 0))).Cast<Extents3d?>().FirstOrDefault();
            AddLayer(layer);
        }

        internal void AddLayer(MgLayerBase layer)
        {
            Layers.Add(layer);
            Autodesk.Gis.Map.DisplayManagement.Map.Of(Document.Database, true).AddElement(layer.Name);
        }

        internal bool RemoveLayer(MgLayerBase layer)
        {
            if (!Layers.Remove(layer))
            {
                return false;
            }
            Autodesk.Gis.Map.DisplayManagement.Map.Of(Document.Database, true).RemoveElement(layer.Name);
            LayerRemoved?.Invoke(this, new AcMapMappingEventArgs(layer));
            return true;
        }
    }

    // a layer of the map, made from its layer definition in the repository
    public partial class AcMapLayer : MgLayerBase
    {
        internal Extents3d? Extents { get; set; }

        public static AcMapLayer Create(MgResourceIdentifier layerDefinition, MgResourceService resourceService)
        {
            LayerDefinition definition = new LayerDefinition(resourceService.GetResourceContent(layerDefinition).ToString());
            return new AcMapLayer
            {
                Name = layerDefinition.ToString().Split('/').Last().Split('.').First(),
                LayerDefinition = layerDefinition,
                FeatureSourceId = definition.BaseLayerDefinition.ResourceId,
                FeatureClassName = definition.BaseLayerDefinition.FeatureName
            };
        }

        public void SetName(string name)
        {
            Name = name;
        }

        public void SetFeatureClassName(string featureClassName)
        {
            FeatureClassName = featureClassName;
        }

        // the current view takes the layer's extents (a layer without any keeps the view)
        public void ZoomToLayer()
        {
            if (Extents.HasValue)
            {
                Editor editor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
                Point3d min = Extents.Value.MinPoint;
                Point3d max = Extents.Value.MaxPoint;
                editor.View.CenterPoint = new Point2d((min.X + max.X) / 2, (min.Y + max.Y) / 2);
                editor.View.Height = max.Y - min.Y;
                editor.View.Width = max.X - min.X;
            }
        }
    }

    public static partial class AcMapServiceFactory
    {
        public static MgService GetService(MgServiceType serviceType)
        {
            AcMapMap map = AcMapMap.GetCurrentMap();
            // Any type but ResourceService gives the feature service here, whereas the real
            // factory returns the service of the type asked for.
            return serviceType == MgServiceType.ResourceService ? (MgService)map.ResourceService : map.FeatureService;
        }
    }
}

namespace Autodesk.Gis.Map.Platform.Utils
{
    public static partial class Util
    {
        public static Editor AcadEditor => Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
        public static MgFeatureService FeatureService => AcMapMap.GetCurrentMap().FeatureService;
        public static MgResourceService ResourceService => AcMapMap.GetCurrentMap().ResourceService;

        public static byte[] StringToBytes(string value) => Encoding.UTF8.GetBytes(value);

        // a raster layer's feature source is a raster one (FDO GDAL or WMS)
        public static bool IsRasterLayer(MgResourceIdentifier featureSource)
        {
            if (!AcMapMap.GetCurrentMap().ResourceService.ResourceExists(featureSource))
            {
                return false;
            }
            string provider = new FeatureSource(ResourceService.GetResourceContent(featureSource).ToString()).Provider ?? "";
            return provider.StartsWith("OSGeo.Gdal", StringComparison.Ordinal) || provider.StartsWith("OSGeo.WMS", StringComparison.Ordinal);
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed partial class Document
    {
        // the Map 3D map of the drawing, made when first asked for
        internal Autodesk.Gis.Map.Platform.AcMapMap Map { get; set; }
    }
}
