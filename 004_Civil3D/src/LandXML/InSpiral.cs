/*
 * Creates an InSpiral element under the given parent element and nests inside it the XML of the
 * Spiral assigned to it.
 */
using System.Xml;

namespace LandXML
{
	class InSpiral : BaseElement
	{
		Spiral m_Spiral;
		XmlElement m_xe;
		XmlDocument m_xmlDoc;

		//******************************************
		public InSpiral(ref XmlDocument xmlDoc, ref XmlElement xeAlignPI)
		{
			m_xmlDoc = XmlDoc = xmlDoc;
			m_xe = xml = xmlDoc.CreateElement("InSpiral");
			xeAlignPI.AppendChild(m_xe);
		}
		//******************************************

		//******************************************
		public Spiral Spiral
		{
			get { return m_Spiral; }
			set
			{
				// Only the first assignment appends XML, so later ones replace the reference but
				// leave the first spiral's element in place.
				if (m_Spiral == null)
				{
					m_xe.AppendChild(value.xml);
				}
				m_Spiral = value;
			}
		}
		//******************************************
	}
}
