/*
 * Represents a Chain element whose text content is a space-separated list of point names, plus
 * attributes for geometry type, role, station, zone and status. The point names are kept both as a
 * list and as a cached string. The list is joined only when CgPointNames is read, and only the
 * CgPointNames setter writes to the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace LandXML
{
    class Chain: BaseElement
    {
        /// <summary>
        /// The names list is not tied to the XML; changing it does not change the element text
        /// until CgPointNames is assigned.
        /// </summary>
        private List<string> m_CgPointNames = new List<string>();
        /// <summary>
        /// Cache for the joined names, overwritten each time the CgPointNames getter runs over a
        /// non-empty list.
        /// </summary>
        private string m_sPointNameList = string.Empty;
        public Chain(ref XmlDocument xmlDoc) 
            : base()
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Chain");
        }
        #region Public Properties
        /// <summary>
        /// Type of point geometry.  
        /// Best fit curve = "CurveFit".  
        /// If the bat is latitude/latitude = "NonCommittedGeodetic".
        /// If the bat is planar = "NonCommittedPlanar".
        /// </summary>
        public string pointGeometry
        {
            get
            {
                if (xml.HasAttribute("pointGeometry"))
                {
                    return xml.GetAttribute("pointGeometry");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("pointGeometry", value); }
        }
        /// <summary>
        /// ACC: COGOPOINT, cedd_chain
        /// </summary>
        public string DTMAttribute
        {
            get
            {
                if (xml.HasAttribute("DTMAttribute"))
                {
                    return xml.GetAttribute("DTMAttribute");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("DTMAttribute", value); }
        }
        public string timeStamp
        {
            get
            {
                if (xml.HasAttribute("timeStamp"))
                {
                    return xml.GetAttribute("timeStamp");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("timeStamp", value); }
        }
        /// <summary>
        /// horzControl (horizontal control), verticalControl, 
        /// basePoint, easementCorner, irregularLine, TPED, TPVD, 
        /// TP2D, TP3D, TPP1 (topology primitive), TPP2 (2-D), TPP3 (3-D)
        /// </summary>
        public string role
        {
            get
            {
                if (xml.HasAttribute("role"))
                {
                    return xml.GetAttribute("role");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("role", value); }
        }
        /// <summary>
        /// For a generic point, the station along an alignment or other 1-D coordinate geometry feature.
        /// </summary>
        public double station
        {
            get
            {
                if (xml.HasAttribute("station"))
                {
                    // A missing attribute reads as 0. The invariant culture means "." is the
                    // decimal separator when reading.
                    return Convert.ToDouble(xml.GetAttribute("station"), System.Globalization.CultureInfo.InvariantCulture);
                }
                return 0;
            }
            // The "R" round-trip format writes enough digits for the text to parse back to the
            // same double. For example, 1050.25 is written as "1050.25" in every locale.
            set { xml.SetAttribute("station", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        }
        public string zone
        {
            get
            {
                if (xml.HasAttribute("zone"))
                {
                    return xml.GetAttribute("zone");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("zone", value); }
        }
        public string status
        {
            get
            {
                if (xml.HasAttribute("status"))
                {
                    return xml.GetAttribute("status");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("status", value); }
        }
        public List<string> CgPointNameCollection
        {
            get { return m_CgPointNames; }
            set { m_CgPointNames = value; }
        }
        public string CgPointNames
        {
            // Joins the list with single spaces, so ["P1","P2","P3"] gives "P1 P2 P3". With an
            // empty list the loop does nothing and the last cached string is returned; that is
            // initially empty, but may be a value set through the setter.
            get 
            {
                for (int ictr = 0; ictr < m_CgPointNames.Count; ictr++)
                {
                    if (ictr == 0)
                    {
                        m_sPointNameList = m_CgPointNames[ictr];
                    }
                    else
                    {
                        m_sPointNameList = m_sPointNameList + " " + m_CgPointNames[ictr];
                    }
                }
                return m_sPointNameList;
            }
            // Writes the text into the element, replacing any existing content of the Chain
            // element. It leaves CgPointNameCollection unchanged, so a later read with a non-empty
            // list returns the joined list instead of this text.
            set 
            {
                m_sPointNameList = value;
                xml.InnerText = m_sPointNameList;
            }
        }
        #endregion
    }
}
