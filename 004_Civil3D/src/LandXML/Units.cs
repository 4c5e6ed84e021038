/*
 * Builds a LandXML Units element with one system-of-units child, Imperial or Metric, that carries
 * the unit attributes. The constructor only creates the detached Units element and records the
 * unit type. setImperialElement or setMetricElement must run before any unit property is used,
 * because every property reads and writes attributes on the child they create. An absent attribute
 * reads back as an empty string.
 */
using System.Xml;

namespace LandXML
{
    class Units : BaseElement
    {
        /// <summary>
        /// Child element that all unit properties target; null until a set method runs, so using a
        /// property earlier throws NullReferenceException.
        /// </summary>
        private XmlElement m_xeUnit;
        
        private UnitType m_unitType;
        /// <summary>
        /// Creates the Units element without appending it; the caller attaches this.xml. unitType
        /// is only stored, and no child is created here.
        /// </summary>
        internal Units(ref XmlDocument xmlDoc, UnitType unitType):base()
        {
            this.XmlDoc = xmlDoc;
            this.xml=xmlDoc.CreateElement("Units");
            m_unitType = unitType;
            
        }
        /// <summary>
        /// Creates Imperial Element
        /// </summary>
        public void setImperialElement()
        {
            // Each call appends a new child; calling both set methods leaves Imperial and Metric
            // in the XML while the properties write only to the child created last.
            this.m_unitType = UnitType.Imperial;
            this.m_xeUnit = this.XmlDoc.CreateElement("Imperial");
            this.xml.AppendChild(m_xeUnit);
        }

        /// <summary>
        /// Creates Metric Element
        /// </summary>
        public void setMetricElement()
        {
            // Same as setImperialElement; m_unitType and m_xeUnit are replaced, not merged.
            this.m_unitType = UnitType.Metric;
            this.m_xeUnit = this.XmlDoc.CreateElement("Metric");
            this.xml.AppendChild(m_xeUnit);
        }
        public string areaUnit
        {
            get 
            {
                // Reads from m_xeUnit, not from the Units element itself, like every unit property
                // here.
                if (this.m_xeUnit.HasAttribute("areaUnit"))
                {
                    return m_xeUnit.GetAttribute("areaUnit");
                }
                return string.Empty;
            }
            // Values are stored as given; no check against allowed unit names is made.
            set { this.m_xeUnit.SetAttribute("areaUnit", value); }
        }

        public string linearUnit
        {
            get
            {
                if (this.m_xeUnit.HasAttribute("linearUnit"))
                {
                    return m_xeUnit.GetAttribute("linearUnit");
                }
                return string.Empty;
            }
            set { this.m_xeUnit.SetAttribute("linearUnit", value); }
        }

        public string volumeUnit
        {
            get
            {
                if (this.m_xeUnit.HasAttribute("volumeUnit"))
                {
                    return m_xeUnit.GetAttribute("volumeUnit");
                }
                return string.Empty;
            }
            set { this.m_xeUnit.SetAttribute("volumeUnit", value); }
        }

        public string temperatureUnit
        {
            get
            {
                if (this.m_xeUnit.HasAttribute("temperatureUnit"))
                {
                    return m_xeUnit.GetAttribute("temperatureUnit");
                }
                return string.Empty;
            }
            set { this.m_xeUnit.SetAttribute("temperatureUnit", value); }
        }

        public string pressureUnit
        {
            get
            {
                if (this.m_xeUnit.HasAttribute("pressureUnit"))
                {
                    return m_xeUnit.GetAttribute("pressureUnit");
                }
                return string.Empty;
            }
            set { this.m_xeUnit.SetAttribute("pressureUnit", value); }
        }

        public string diameterUnit
        {
            get
            {
                if (this.m_xeUnit.HasAttribute("diameterUnit"))
                {
                    return m_xeUnit.GetAttribute("diameterUnit");
                }
                return string.Empty;
            }
            set { this.m_xeUnit.SetAttribute("diameterUnit", value); }
        }

        public string angularUnit
        {
            get
            {
                if (this.m_xeUnit.HasAttribute("angularUnit"))
                {
                    return m_xeUnit.GetAttribute("angularUnit");
                }
                return string.Empty;
            }
            set { this.m_xeUnit.SetAttribute("angularUnit", value); }
        }

        public string directionUnit
        {
            get
            {
                if (this.m_xeUnit.HasAttribute("directionUnit"))
                {
                    return m_xeUnit.GetAttribute("directionUnit");
                }
                return string.Empty;
            }
            // Like the other setters, this overwrites any earlier value on the current child.
            set { this.m_xeUnit.SetAttribute("directionUnit", value); }
        }
    }

}
