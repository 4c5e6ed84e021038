/*
 * Describes the coordinate system of the data as a CoordinateSystem element. It carries string
 * attributes for datum, ellipsoid and system names, a numeric rotation angle, and an optional
 * Start child. One constructor appends the element to a given parent at once; the other leaves it
 * unattached for the caller. Every getter returns an empty string, or 0 for the angle, when its
 * attribute is missing, and every setter overwrites the attribute in place, so repeated setting
 * keeps a single attribute.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace LandXML
{
    class CoordinateSystem : BaseElement
    {
        private Start m_Start;
        private XmlElement m_xe;
        public CoordinateSystem(ref XmlDocument xmlDoc, ref XmlElement xeParent)
            :base()
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("CoordinateSystem");
            // Appends right after creation, so the element becomes the parent's last child at this
            // moment; anything appended to the parent later comes after it.
            xeParent.AppendChild(xml);
        }
        /// <summary>
        /// Leaves the element without a parent. Until someone appends xml, its attributes and Start
        /// child do not appear in the document output.
        /// </summary>
        public CoordinateSystem(ref XmlDocument xmlDoc)
            : base()
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("CoordinateSystem");
        }
        #region Public Properties
        public Start Start
        {
            // Returns null until the first assignment.
            get { return m_Start; }
            // The first assignment appends value.xml as a child. Later assignments replace only
            // the field, so the XML still holds the first Start element. A null first value throws
            // when value.xml is read.
            set
            {
                if (m_Start == null)
                {
                    xml.AppendChild(value.xml);
                }
                m_Start = value;
            }
        }
        /// <summary>
        /// epsgCode
        /// </summary>
        public string epsgCode
        {
            // Stored as text, so a numeric code round-trips exactly as written, with no parsing or
            // validation here.
            get
            {
                if (xml.HasAttribute("epsgCode"))
                {
                    return xml.GetAttribute("epsgCode");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("epsgCode", value); }
        }
        /// <summary>
        /// ogcWktCode
        /// </summary>
        public string ogcWktCode
        {
            // A full well-known-text string may be long and contain quotes. SetAttribute stores it
            // as given, and escaping happens when the document is written.
            get
            {
                if (xml.HasAttribute("ogcWktCode"))
                {
                    return xml.GetAttribute("ogcWktCode");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("ogcWktCode", value); }
        }
        public string horizontalDatum
        {
            get
            {
                if (xml.HasAttribute("horizontalDatum"))
                {
                    return xml.GetAttribute("horizontalDatum");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("horizontalDatum", value); }
        }
        public string verticalDatum
        {
            get
            {
                if (xml.HasAttribute("verticalDatum"))
                {
                    return xml.GetAttribute("verticalDatum");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("verticalDatum", value); }
        }
        /// <summary>
        /// For geographic coordinate systems; no ellipsoid name" hen using a geocentric coordinate system.
        /// </summary>
        public string ellipsoidName
        {
            // Returns empty both when the attribute is absent and when it is set to an empty
            // string, so an explicit blank cannot be told from a missing value.
            get
            {
                if (xml.HasAttribute("ellipsoidName"))
                {
                    return xml.GetAttribute("ellipsoidName");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("ellipsoidName", value); }
        }
        /// <summary>
        /// ACC: horizontal coordinate name
        /// </summary>
        public string horizontalCoordinateSystemName
        {
            get
            {
                if (xml.HasAttribute("horizontalCoordinateSystemName"))
                {
                    return xml.GetAttribute("horizontalCoordinateSystemName");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("horizontalCoordinateSystemName", value); }
        }
        /// <summary>
        /// Projection method used (verticalControl:trigonometric, indirectLevelling, or                                 
        /// GPSH1h (Three dimensional with ellipsoid height). Other types of geodetic 
        /// leveling are available.)
        /// </summary>
        public string geocentricCoordinateSystemName
        {
            get
            {
                if (xml.HasAttribute("geocentricCoordinateSystemName"))
                {
                    return xml.GetAttribute("geocentricCoordinateSystemName");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("geocentricCoordinateSystemName", value); }
        }
        /// <summary>
        /// Military grid: Universal Transverse Mercator system, map grid of Australia, etc.
        /// </summary>
        public string fileLocation
        {
            get
            {
                if (xml.HasAttribute("fileLocation"))
                {
                    return xml.GetAttribute("fileLocation");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("fileLocation", value); }
        }
        /// <summary>
        /// Rotation angle between the northing and easting axes in decimal degrees.  
        /// Clockwise direction is given as positive.  Bearings or azimuths can be 
        /// calculated from 
        /// northing and easting coordinates by using the grid north to local north 
        /// angle specified here.
        /// </summary>
        public double rotationAngle
        {
            get
            {
                if (xml.HasAttribute("rotationAngle"))
                {
                    // Parsed with the invariant culture, so "1.5" reads as 1.5 in every locale.
                    // Text that is not a number throws FormatException, and a missing attribute
                    // reads as 0, the same as an explicit 0.
                    return Convert.ToDouble(xml.GetAttribute("rotationAngle"), CultureInfo.InvariantCulture);
                }
                return 0;
            }
            // Written with the invariant culture, so -0.25 becomes "-0.25" rather than "-0,25"
            // under a comma-decimal locale. No range is enforced, so 370 is stored as given.
            set { xml.SetAttribute("rotationAngle", value.ToString(CultureInfo.InvariantCulture)); }
        }
        public string datum
        {
            // Kept apart from horizontalDatum and verticalDatum; setting one does not touch the
            // others.
            get
            {
                if (xml.HasAttribute("datum"))
                {
                    return xml.GetAttribute("datum");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("datum", value); }
        }
        public string fittedCoordinateSystemName
        {
            get
            {
                if (xml.HasAttribute("fittedCoordinateSystemName"))
                {
                    return xml.GetAttribute("fittedCoordinateSystemName");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("fittedCoordinateSystemName", value); }
        }
        public string compoundCoordinateSystemName
        {
            get
            {
                if (xml.HasAttribute("compoundCoordinateSystemName"))
                {
                    return xml.GetAttribute("compoundCoordinateSystemName");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("compoundCoordinateSystemName", value); }
        }
        public string localCoordinateSystemName
        {
            get
            {
                if (xml.HasAttribute("localCoordinateSystemName"))
                {
                    return xml.GetAttribute("localCoordinateSystemName");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("localCoordinateSystemName", value); }
        }
        public string geographicCoordinateSystemName
        {
            // The geographic, projected, vertical, compound, fitted and local names are
            // independent attributes, and nothing here checks how many of them are set.
            get
            {
                if (xml.HasAttribute("geographicCoordinateSystemName"))
                {
                    return xml.GetAttribute("geographicCoordinateSystemName");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("geographicCoordinateSystemName", value); }
        }
        public string projectedCoordinateSystemName
        {
            get
            {
                if (xml.HasAttribute("projectedCoordinateSystemName"))
                {
                    return xml.GetAttribute("projectedCoordinateSystemName");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("projectedCoordinateSystemName", value); }
        }
        public string verticalCoordinateSystemName
        {
            get
            {
                if (xml.HasAttribute("verticalCoordinateSystemName"))
                {
                    return xml.GetAttribute("verticalCoordinateSystemName");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("verticalCoordinateSystemName", value); }
        }
        #endregion
    }
}
