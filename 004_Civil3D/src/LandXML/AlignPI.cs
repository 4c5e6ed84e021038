/*
 * Builds an AlignPI XML element and lets the caller attach its parts (station, PI, spirals and
 * curves) as child elements of it. Each property keeps the wrapper object in a field and, the
 * first time it is set, appends that object's xml element under the AlignPI element. The children
 * therefore appear in the XML in the order their properties are first assigned. The element is
 * created from the given document but is not inserted anywhere here, so the caller places it.
 */
using System.Xml;

namespace LandXML
{
    class AlignPI : BaseElement
    {
        private XmlElement m_xe = null;
        private XmlDocument m_xmlDoc = null;
        private Station m_Station = null;
        private PI m_PI = null;
        private InSpiral m_InSpiral = null;
        private Curve1 m_Curve1 = null;
        private ConnSpiral m_ConnSpiral = null;
        private Curve2 m_Curve2 = null;
        private OutSpiral m_OutSpiral = null;
        public AlignPI(ref XmlDocument xmlDoc)
            : base()
        {
            // The document is stored both here and in the base class's XmlDoc, and the new element
            // both in m_xe and the base xml field, so callers reach it through xml.
            m_xmlDoc = XmlDoc = xmlDoc;
            m_xe = xml = xmlDoc.CreateElement("AlignPI");
        }
        #region Public Properties
        public Station Station
        {
            get { return m_Station; }
            set
            {
                // Only the first assignment appends; a later one updates the field but leaves the
                // XML children as they are. A null value on first assignment throws when value.xml
                // is read.
                if (m_Station == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_Station = value;
            }
        }
        public PI PI
        {
            get { return m_PI; }
            set
            {
                if (m_PI == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_PI = value;
            }
        }
        public InSpiral InSpiral
        {
            get { return m_InSpiral; }
            set
            {
                if (m_InSpiral == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_InSpiral = value;
            }
        }
        public Curve1 Curve1
        {
            get { return m_Curve1; }
            set
            {
                if (m_Curve1 == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_Curve1 = value;
            }
        }
        public ConnSpiral ConnSpiral
        {
            get { return m_ConnSpiral; }
            set
            {
                if (m_ConnSpiral == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_ConnSpiral = value;
            }
        }
        public Curve2 Curve2
        {
            get { return m_Curve2; }
            set
            {
                if (m_Curve2 == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_Curve2 = value;
            }
        }
        public OutSpiral OutSpiral
        {
            get { return m_OutSpiral; }
            set
            {
                if (m_OutSpiral == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_OutSpiral = value;
            }
        }
        #endregion
    }
}
