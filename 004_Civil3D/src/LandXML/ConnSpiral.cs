/*
 * Creates a ConnSpiral XML element and appends it at once under the AlignPI element it is given;
 * its Spiral property appends the spiral's element under it on first assignment only.
 */
using System.Xml;

namespace LandXML
{
    class ConnSpiral : BaseElement
    {
        private Spiral m_Spiral = null;
        private XmlElement m_xe = null;
        private XmlDocument m_xmlDoc = null;
        public ConnSpiral(ref XmlDocument xmlDoc, ref XmlElement xeAlignPI) :
            base()
        {
            m_xmlDoc = XmlDoc = xmlDoc;
            m_xe = xml = xmlDoc.CreateElement("ConnSpiral");
            xeAlignPI.AppendChild(m_xe);
        }
        public Spiral Spiral
        {
            get { return m_Spiral; }
            set
            {
                // Later sets change only the field, not the XML.
                if (m_Spiral == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_Spiral = value;
            }
        }
    }
}
