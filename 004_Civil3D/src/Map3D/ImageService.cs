/*
 * Data contracts into which an ArcGIS image service's JSON replies are read: ImageService and its
 * nested types for the service description, ImageResponse for an export answer. Each field binds
 * to the JSON member of its own name, so renaming a field changes the key it reads, and a member
 * missing from the reply leaves its field at null or zero.
 */
using System.Runtime.Serialization;

namespace DalnoLio.Map3D
{
    // the JSON of an ArcGIS image service's information (<service>?f=json); a failed request holds only its error
    [DataContract]
    internal class ImageService
    {
        [DataMember] public string name;
        [DataMember] public string serviceDescription;
        [DataMember] public string copyrightText;
        [DataMember] public double pixelSizeX;
        [DataMember] public double pixelSizeY;
        [DataMember] public int maxImageHeight;
        [DataMember] public int maxImageWidth;
        [DataMember] public ImageServiceExtent extent;
        /// <summary>
        /// Null on success; check it first, because an error reply still deserializes and leaves
        /// the other members at their defaults.
        /// </summary>
        [DataMember] public ImageServiceError error;
    }

    [DataContract]
    internal class ImageServiceExtent
    {
        [DataMember] public double xmin;
        [DataMember] public double ymin;
        [DataMember] public double xmax;
        [DataMember] public double ymax;
        [DataMember] public SpatialReference spatialReference;
    }

    [DataContract]
    internal class SpatialReference
    {
        /// <summary>
        /// The extent's well-known coordinate system ID; latestWkid stays 0 when the reply omits
        /// it.
        /// </summary>
        [DataMember] public int wkid;
        [DataMember] public int latestWkid;
    }

    [DataContract]
    internal class ImageServiceError
    {
        [DataMember] public int code;
        [DataMember] public string message;
    }

    // the JSON answering an image service's exportImage (f=json): the image's address, size and extent
    [DataContract]
    internal class ImageResponse
    {
        /// <summary>
        /// The exported image's address; width, height and the extent corners arrive as strings and
        /// must be parsed before any arithmetic.
        /// </summary>
        [DataMember] public string href;
        [DataMember] public string width;
        [DataMember] public string height;
        [DataMember] public ImageResponseExtent extent;
    }

    [DataContract]
    internal class ImageResponseExtent
    {
        [DataMember] public string xmin;
        [DataMember] public string ymin;
        [DataMember] public string xmax;
        [DataMember] public string ymax;
    }
}
