/*
 * Creates an OutSpiral element under the given parent element and nests inside it the XML of the
 * Spiral assigned to it.
 */
using System.Xml;

namespace LandXML
{
	class OutSpiral : BaseElement
	{
		Spiral m_Spiral;
		XmlElement m_xe;
		XmlDocument m_xmlDoc;

		//******************************************
		public OutSpiral(ref XmlDocument xmlDoc, ref XmlElement xeAlignPI)
		{
			m_xmlDoc = XmlDoc = xmlDoc;
			m_xe = xml = xmlDoc.CreateElement("OutSpiral");
			xeAlignPI.AppendChild(m_xe);
		}
		//******************************************

		//******************************************
		public Spiral Spiral
		{
			get { return m_Spiral; }
			set
			{
				// The element is appended only while no spiral is held, so reassigning changes the
				// reference but not the XML tree.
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
