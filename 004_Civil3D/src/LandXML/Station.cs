/*
 * Holds a station number as the text of a Station element, appended to the given parent on
 * construction.
 */
using System;
using System.Xml;

namespace LandXML
{
    class Station : BaseElement
    {
        private double m_dStation;
        private XmlDocument m_xmlDoc;
        private XmlElement m_xe;
        public  Station(ref XmlDocument xmlDoc, ref XmlElement xeAlignPI)
        {
            xmlDoc = this.XmlDoc = xmlDoc;
            m_xe = this.xml = xmlDoc.CreateElement("Station");
            xeAlignPI.AppendChild(m_xe);
        }
        public double value
        {
            // XmlConvert uses the culture-independent XML Schema number format; empty or
            // non-numeric text throws FormatException.
            get { return XmlConvert.ToDouble(this.xml.InnerText); }
            set { string sValue = XmlConvert.ToString(value); this.xml.InnerText = sValue; }
        }
    }
}
