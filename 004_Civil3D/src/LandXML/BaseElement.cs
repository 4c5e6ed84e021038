/*
 * Common base for the LandXML wrappers. Each object owns one XmlElement and the XmlDocument that
 * made it, and the string properties read and write attributes on that element. Subclasses set xml
 * and XmlDoc in their constructors, and every attribute accessor needs xml to be set first.
 * Collection properties such as Features follow a pattern shared by derived types: drop the
 * existing children of one name, then append the new objects' elements.
 */
using System.Collections.Generic;
using System.Xml;

namespace LandXML
{
    class BaseElement
    {
        private XmlElement m_xe;
        private XmlDocument m_xmlDoc;
        /// <summary>
        /// In-memory flag only; it is never written to the XML.
        /// </summary>
        private bool m_bIsCalculated=false;
        private List<Feature> m_Features = new List<Feature>();
        /// <summary>
        /// These three names are plain fields, not attributes, so they do not appear in the output
        /// XML.
        /// </summary>
        private string m_sPrevElementName = string.Empty;
        private string m_sNextElementName = string.Empty;
        private string m_sElementName = string.Empty;
        public BaseElement()
        {
        }
        public BaseElement(string sName, string sDesc)
        {
            name = sName;
            desc = sDesc;
        }
        /// <summary>
        /// Walks the children from last to first, because removing a node shifts the indexes of
        /// later nodes; walking forward would skip the node after each one removed. For example,
        /// with children A, B, B and name B, it removes index 2 and then index 1, leaving A.
        /// Matching is on the qualified Name and is case-sensitive.
        /// </summary>
        public void clearXmlElements(ref XmlElement xe, string sElementName)
        {
            for (int i = xe.ChildNodes.Count - 1; i >= 0; i--)
            {
                XmlNode n = xe.ChildNodes[i];
                if (n.Name == sElementName)
                {
                    xe.RemoveChild(n);
                }
            }
        }
        public bool IsCalculated
        {
            get { return m_bIsCalculated; }
            set { m_bIsCalculated = value; }
        }
        public string name
        {
            get
            {
                // Returns an empty string when the attribute is absent, the same as when it is
                // present but empty.
                if(xml.HasAttribute("name"))
                {
                    return xml.GetAttribute("name");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("name", value); }
        }
        public string desc
        {
            get
            {
                if (xml.HasAttribute("desc"))
                {
                    return xml.GetAttribute("desc");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("desc", value); }
        }
        public string code
        {
            get
            {
                if (xml.HasAttribute("code"))
                {
                    return xml.GetAttribute("code");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("code", value); }
        }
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
        public string ElementName
        {
            get { return m_sElementName; }
            set { m_sElementName = value; }
        }
        public string NextElementName
        {
            get { return m_sNextElementName; }
            set { m_sNextElementName = value; }
        }
        public string PreviousElementName
        {
            get { return m_sPrevElementName; }
            set { m_sPrevElementName = value; }
        }
        public string state
        {
            get
            {
                if (xml.HasAttribute("state"))
                {
                    return xml.GetAttribute("state");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("state", value); }
        }
        public XmlElement xml
        {
            get { return m_xe; }
            set { m_xe = value; }
        }
        public XmlDocument XmlDoc
        {
            get { return m_xmlDoc; }
            set { m_xmlDoc = value; }
        }
        public List<Feature> Features
        {
            get
            {
                return m_Features;
            }
            // An empty list replaces the field but leaves the existing Feature children in the
            // XML. A non-empty list removes all Feature children and appends the new ones after
            // the other children.
            set
            {
                m_Features = value;
                if (m_Features.Count > 0)
                {
                    XmlElement xeCoordGeom = this.xml;

                    List<Feature> featureCol = this.m_Features;

                    for (int i = xeCoordGeom.ChildNodes.Count - 1; i >= 0; i--)
                    {
                        XmlNode xn = xeCoordGeom.ChildNodes[i];
                        if (xn.Name == "Feature")
                        {
                            xeCoordGeom.RemoveChild(xn);
                        }
                    }
                    foreach (Feature feature in featureCol)
                    {
                        xeCoordGeom.AppendChild(feature.xml);
                    }
                }
            }
        }
        public static void setFeature(ref XmlDocument xmlDoc, ref Feature feature, ref List<Property> listProperty, string sPropLabel, string sPropValue)
        {
            // <Feature code="YELLOW_DOT_CLASS">
            // 	<Property label="ObjectId" value="0"/>
            // </Feature>
            Property p = new Property(ref xmlDoc);
            p.label = sPropLabel;
            p.value = sPropValue;
            // The list is changed in place and then handed to the feature, so a caller that reuses
            // one list across calls passes the feature every property added so far.
            listProperty.Add(p);
            feature.PropertyCollection = listProperty;
        }
    }
}
