/*
 * Container for CgPoint elements, created unattached. Assigning CgPointCollection rebuilds its
 * CgPoint children from the list, and DTMAttribute and zoneNumber are stored as attributes of the
 * container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace LandXML
{
    class CgPoints : BaseElement
    {
        private List<CgPoint> m_CgPointCol = new List<CgPoint>();
        public CgPoints(ref XmlDocument xmlDoc) 
            : base()
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("CgPoints");
        }
        #region Public Properties
        public List<CgPoint> CgPointCollection
        {
            get { return m_CgPointCol; }
            set
            {
                m_CgPointCol = value;
                // An empty list replaces the field but leaves the existing CgPoint children in
                // place.
                if (m_CgPointCol.Count > 0)
                {
                    XmlElement xeCgPoints = this.xml;

                    List<CgPoint> cgPointCol = this.m_CgPointCol;

                    // The children are copied to a list first, so nodes can be removed inside the
                    // loop without disturbing the live ChildNodes enumeration.
                    foreach (XmlNode xn in xeCgPoints.ChildNodes.Cast<XmlNode>().ToList())
                    {
                        if (xn.Name == "CgPoint")
                        {
                            xeCgPoints.RemoveChild(xn);
                        }
                    }
                    // Points are appended in list order, after any remaining non-CgPoint children.
                    // An element that already sits under another parent is moved here.
                    foreach (CgPoint cgPoint in cgPointCol)
                    {
                        xeCgPoints.AppendChild(cgPoint.xml);
                    }
                }
            }
        }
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
        public int zoneNumber
        {
            get
            {
                if (xml.HasAttribute("zoneNumber"))
                {
                    return Convert.ToInt32(xml.GetAttribute("zoneNumber"));
                }
                return 0;
            }
            set { xml.SetAttribute("zoneNumber", value.ToString()); }
        }
        #endregion
    }
}
