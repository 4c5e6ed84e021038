using System;
using System.Collections.Generic;
using System.Xml;

namespace LandXML
{
    class Alignment : BaseElement
    {
        private Start m_Start = null;
        private XmlDocument m_xmlDoc = null;
        private XmlElement m_xe = null;
        private XmlElement m_xeCoordGeom = null;
        private CoordGeom m_CoordGeom = null;
        private AlignPIs m_AlignPIs = null;
        private List<StaEquation> m_StaEquations = new List<StaEquation>();
        public Alignment(ref XmlDocument xmlDoc)
            : base()
        {
            m_xmlDoc = XmlDoc = xmlDoc;
            m_xe = xml = xmlDoc.CreateElement("Alignment");
        }
        public double length
        {
            get
            {
                if (xml.HasAttribute("length"))
                {
                    return Convert.ToDouble(xml.GetAttribute("length"));
                }
                return 0;
            }
            set { xml.SetAttribute("length", value.ToString()); }
        }
        public double staStart
        {
            get
            {
                if (xml.HasAttribute("staStart"))
                {
                    return Convert.ToDouble(xml.GetAttribute("staStart"));
                }
                return 0;
            }
            set { xml.SetAttribute("staStart", value.ToString()); }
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
        public List<StaEquation> StaEquations
        {
            get
            {
                return m_StaEquations;
            }
            set
            {
                m_StaEquations = value;
                if (m_StaEquations.Count > 0)
                {
                    XmlElement xeCoordGeom = this.xml;

                    List<StaEquation> staEqCol = this.m_StaEquations;

                    foreach (XmlNode xn in xeCoordGeom.ChildNodes)
                    {
                        if (xn.Name == "StaEquation")
                        {
                            xeCoordGeom.RemoveChild(xn);
                        }
                    }
                    foreach (StaEquation staEquation in staEqCol)
                    {
                        xeCoordGeom.AppendChild(staEquation.xml);
                    }
                }
            }
        }
        public Start Start
        {
            get { return m_Start; }
            set
            {
                if (m_Start == null)
                {
                    m_Start = new Start(ref m_xmlDoc, ref m_xe, "Start");
                }
                m_Start = value;
            }
        }
        public CoordGeom CoordGeom
        {
            get { return m_CoordGeom; }
            set
            {
                if (m_CoordGeom == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_CoordGeom = value;
            }
        }
        public AlignPIs AlignPIs
        {
            get { return m_AlignPIs; }
            set
            {
                if (m_AlignPIs == null)
                {
                    m_AlignPIs = new AlignPIs(ref m_xmlDoc, ref m_xe);
                }
                m_AlignPIs = value;
            }
        }
    }
}
