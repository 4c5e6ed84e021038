/*
 * Creates a Curve2 element under the given parent element and nests inside it the XML of the Curve
 * assigned to it.
 */
using System.Xml;

namespace LandXML
{
	class Curve2 : BaseElement
	{
		Curve m_Curve;
		XmlElement m_xe;
		XmlDocument m_xmlDoc;

		//******************************************
		public Curve2(ref XmlDocument xmlDoc, ref XmlElement xeAlignPI)
		{
			m_xmlDoc = XmlDoc = xmlDoc;
			m_xe = xml = xmlDoc.CreateElement("Curve2");
			xeAlignPI.AppendChild(m_xe);
		}
		//******************************************

		//******************************************
		public Curve Curve
		{
			get { return m_Curve; }
			set
			{
				// The element is appended only while no curve is held, so reassigning changes the
				// reference but not the XML tree.
				if (m_Curve == null)
				{
					m_xe.AppendChild(value.xml);
				}
				m_Curve = value;
			}
		}
		//******************************************
	}
}
