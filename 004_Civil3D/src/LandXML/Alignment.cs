/*
 * Represents one alignment element. Numeric and text values are read from and written to its
 * attributes. The Start, CoordGeom and AlignPIs children and a StaEquation list are attached as
 * child elements when assigned. The element is created unattached, so the caller places it, for
 * example through Alignments.AlignmentCollection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
        /// <summary>
        /// A missing attribute reads as 0. The invariant culture keeps "." as the decimal point on
        /// both write and read, so 1234.5 round-trips as "1234.5" in any locale.
        /// </summary>
        public double length
        {
            get
            {
                if (xml.HasAttribute("length"))
                {
                    return Convert.ToDouble(xml.GetAttribute("length"), CultureInfo.InvariantCulture);
                }
                return 0;
            }
            set { xml.SetAttribute("length", value.ToString(CultureInfo.InvariantCulture)); }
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
            // Removes the existing StaEquation children of this alignment element, scanning
            // backwards so each removal does not shift indexes not yet visited, then appends the
            // new ones at the end. An empty list leaves the XML as it is.
            set
            {
                m_StaEquations = value;
                if (m_StaEquations.Count > 0)
                {
                    XmlElement xeCoordGeom = this.xml;

                    List<StaEquation> staEqCol = this.m_StaEquations;

                    for (int i = xeCoordGeom.ChildNodes.Count - 1; i >= 0; i--)
                    {
                        XmlNode xn = xeCoordGeom.ChildNodes[i];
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
            // Only the first assignment appends the child element. Later assignments replace the
            // reference but leave the XML holding the element appended first. A null first value
            // throws, because value.xml is read.
            set
            {
                if (m_Start == null)
                {
                    m_xe.AppendChild(value.xml);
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
            // Same attach-on-first-assignment rule as Start and CoordGeom. The child order in the
            // XML follows the order in which these three properties are first set.
            set
            {
                if (m_AlignPIs == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_AlignPIs = value;
            }
        }
    }
}
