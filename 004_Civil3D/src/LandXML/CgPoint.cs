/*
 * Extends PointType with accessors that read and write survey-related attributes on the same point
 * element. Each getter returns an empty string or 0 when its attribute is missing, and each setter
 * overwrites any earlier value of that attribute.
 */
using System;
using System.Xml;

namespace LandXML
{
    class CgPoint : PointType
    {
        public CgPoint(ref XmlDocument xmlDoc, string sClassName)
            : base(ref xmlDoc, sClassName)
        {
        }
        /// <summary>
        /// Variant that passes a parent element on to PointType along with the class name.
        /// </summary>
        public CgPoint(ref XmlDocument xmlDoc, ref XmlElement xeCgPoints, string sClassName)
            : base(ref xmlDoc, ref xeCgPoints, sClassName)
        {
        }
        #region Public Properties
        public string oID
        {
            get
            {
                if (xml.HasAttribute("oID"))
                {
                    return xml.GetAttribute("oID");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("oID", value); }
        }
        public string surveyOrder
        {
            get
            {
                if (xml.HasAttribute("surveyOrder"))
                {
                    return xml.GetAttribute("surveyOrder");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("surveyOrder", value); }
        }
        public string pntSurv
        {
            get
            {
                if (xml.HasAttribute("pntSurv"))
                {
                    return xml.GetAttribute("pntSurv");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("pntSurv", value); }
        }
        public int zoneNumber
        {
            get
            {
                if (xml.HasAttribute("zoneNumber"))
                {
                    // Convert.ToInt32 throws FormatException for text that is not an integer, such
                    // as "12.0". An absent attribute reads as 0, the same as an explicit "0".
                    return Convert.ToInt32(xml.GetAttribute("zoneNumber"));
                }
                return 0;
            }
            set { xml.SetAttribute("zoneNumber", value.ToString()); }
        }
        public string surveyHorizontalOrder
        {
            get
            {
                if (xml.HasAttribute("surveyHorizontalOrder"))
                {
                    return xml.GetAttribute("surveyHorizontalOrder");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("surveyHorizontalOrder", value); }
        }
        public string surveyVerticalOrder
        {
            get
            {
                if (xml.HasAttribute("surveyVerticalOrder"))
                {
                    return xml.GetAttribute("surveyVerticalOrder");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("surveyVerticalOrder", value); }
        }
        public double localUncertainity
        {
            get
            {
                if (xml.HasAttribute("localUncertainity"))
                {
                    // XmlConvert reads and writes XML Schema double text independent of the
                    // current locale, so 0.005 is stored as "0.005" and positive infinity as
                    // "INF". A malformed value throws FormatException on read.
                    return XmlConvert.ToDouble(xml.GetAttribute("localUncertainity"));
                }
                return 0;
            }
            set { xml.SetAttribute("localUncertainity", XmlConvert.ToString(value)); }
        }
        public double positionalUncertainity
        {
            get
            {
                if (xml.HasAttribute("positionalUncertainity"))
                {
                    // Same format rules as localUncertainity; 0 is returned both when the
                    // attribute is absent and when it holds "0".
                    return XmlConvert.ToDouble(xml.GetAttribute("positionalUncertainity"));
                }
                return 0;
            }
            set { xml.SetAttribute("positionalUncertainity", XmlConvert.ToString(value)); }
        }
        #endregion
    }
}
