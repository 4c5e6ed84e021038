// Stand-in for Map 3D's resource object models (Autodesk.Gis.ObjectModels): feature sources and layer definitions as the XML
// documents of the repository (MapGuide's FeatureSource-1.0.0 and LayerDefinition-1.0.0 forms), read and written with XmlSerializer.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Autodesk.Gis.ObjectModels.FeatureSource
{
    public partial class NameValuePair
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [XmlRoot("FeatureSource")]
    public partial class FeatureSource
    {
        public FeatureSource()
        {
        }

        public FeatureSource(string xml)
        {
            FeatureSource read = ObjectModel.Read<FeatureSource>(xml);
            Provider = read.Provider;
            Parameters = read.Parameters;
            ConfigurationDocument = read.ConfigurationDocument;
            LongTransaction = read.LongTransaction;
        }

        public string Provider { get; set; }

        [XmlElement("Parameter")]
        public List<NameValuePair> Parameters { get; set; } = new List<NameValuePair>();

        public string ConfigurationDocument { get; set; }
        public string LongTransaction { get; set; }

        public string Serialize(bool indent) => ObjectModel.Write(this, indent);
    }

    internal static class ObjectModel
    {
        internal static T Read<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        internal static string Write<T>(T value, bool indent)
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = indent, OmitXmlDeclaration = true }))
            {
                XmlSerializerNamespaces none = new XmlSerializerNamespaces();
                none.Add("", "");
                new XmlSerializer(typeof(T)).Serialize(writer, value, none);
            }
            return text.ToString();
        }
    }
}

namespace Autodesk.Gis.ObjectModels.LayerDefinition
{
    using Autodesk.Gis.ObjectModels.FeatureSource;

    [XmlRoot("LayerDefinition")]
    public partial class LayerDefinition
    {
        public LayerDefinition()
        {
        }

        public LayerDefinition(string xml)
        {
            BaseLayerDefinition = ObjectModel.Read<LayerDefinition>(xml).BaseLayerDefinition;
        }

        [XmlElement("GridLayerDefinition", typeof(GridLayerDefinition))]
        [XmlElement("VectorLayerDefinition", typeof(VectorLayerDefinition))]
        public BaseLayerDefinition BaseLayerDefinition { get; set; }

        public string Serialize(bool indent) => ObjectModel.Write(this, indent);
    }

    public abstract partial class BaseLayerDefinition
    {
        public string ResourceId { get; set; }
        public double Opacity { get; set; }
        public string FeatureName { get; set; }
    }

    public partial class VectorLayerDefinition : BaseLayerDefinition
    {
    }

    public partial class GridLayerDefinition : BaseLayerDefinition
    {
        public string Geometry { get; set; }

        [XmlElement("GridScaleRange")]
        public GridScaleRangeCollection GridScaleRanges { get; set; } = new GridScaleRangeCollection();
    }

    public partial class GridScaleRangeCollection : List<GridScaleRange>
    {
    }

    public partial class GridScaleRange
    {
        public GridColorStylization ColorStyle { get; set; }
        public double RebuildFactor { get; set; }
    }

    public partial class GridColorStylization
    {
        public double BrightnessFactor { get; set; }
        public double ContrastFactor { get; set; }

        [XmlElement("ColorRule")]
        public GridColorRuleCollection ColorRules { get; set; } = new GridColorRuleCollection();
    }

    public partial class GridColorRuleCollection : List<GridColorRule>
    {
    }

    public partial class GridColorRule
    {
        public string LegendLabel { get; set; }
        public GridColor Color { get; set; }
    }

    // one band, or red, green and blue bands: setting one clears the other
    public partial class GridColor
    {
        private string band;
        private GridColorBands bands;

        public string Band
        {
            get => band;
            set
            {
                band = value;
                bands = value != null ? null : bands;
            }
        }

        public GridColorBands Bands
        {
            get => bands;
            set
            {
                bands = value;
                band = value != null ? null : band;
            }
        }
    }

    public partial class GridColorBands
    {
        public ChannelBand RedBand { get; set; }
        public ChannelBand GreenBand { get; set; }
        public ChannelBand BlueBand { get; set; }
    }

    public partial class ChannelBand
    {
        public string Band { get; set; }
        public double LowBand { get; set; }
        public double HighBand { get; set; }
    }
}
