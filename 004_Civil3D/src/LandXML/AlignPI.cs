/*
 * Models one alignment PI entry as an XmlElement named AlignPI. The element is created from the
 * shared XmlDocument but has no parent, so the owner must append its xml element, as
 * AlignPIs.AlignPICollection does. Its sub-parts (station, PI point, spirals and curves) are held
 * as typed fields next to the shared document and element references. BaseElement supplies the
 * name, desc and other attribute accessors, which read and write this same element.
 */
using System.Xml;

namespace LandXML
{
    class AlignPI : BaseElement
    {
        /// <summary>
        /// Same element as the inherited xml property, kept in a field so that child constructors
        /// can receive it by ref, which a property cannot supply.
        /// </summary>
        private XmlElement m_xe = null;
        /// <summary>
        /// Document copy kept in a field for the same reason: child constructors take it by ref.
        /// </summary>
        private XmlDocument m_xmlDoc = null;
        private Station m_Station = null;
        private PI m_PI = null;
        private InSpiral m_InSpiral = null;
        private Curve1 m_Curve1 = null;
        private ConnSpiral m_ConnSpiral = null;
        private Curve2 m_Curve2 = null;
        private OutSpiral m_OutSpiral = null;
        /// <summary>
        /// The element is created by this document, which matters because XmlNode.AppendChild
        /// rejects nodes that belong to another document.
        /// </summary>
        public AlignPI(ref XmlDocument xmlDoc)
            : base()
        {
            m_xmlDoc = XmlDoc = xmlDoc;
            m_xe = xml = xmlDoc.CreateElement("AlignPI");
        }
        #region Public Properties
        /// <summary>
        /// The getter returns null until a Station has been assigned.
        /// </summary>
        public Station Station
        {
            get { return m_Station; }
            set
            {
                if (m_Station == null)
                {
                    m_Station = new Station(ref m_xmlDoc, ref m_xe);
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
                    m_PI = new PI(ref m_xmlDoc, ref m_xe, "PI");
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
                    m_InSpiral = new InSpiral(ref m_xmlDoc, ref m_xe);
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
                    m_Curve1 = new Curve1(ref m_xmlDoc, ref m_xe);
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
                    m_ConnSpiral = new ConnSpiral(ref m_xmlDoc, ref m_xe);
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
                    m_Curve2 = new Curve2(ref m_xmlDoc, ref m_xe);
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
                    m_OutSpiral = new OutSpiral(ref m_xmlDoc, ref m_xe);
                }
                m_OutSpiral = value;
            }
        }
        #endregion
    }
}
