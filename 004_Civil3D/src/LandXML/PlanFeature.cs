/*
 * Wraps a PlanFeature element created detached; PlanFeatures.PlanFeatureCollection places it. Its
 * CoordGeom child element is appended only on the first assignment, so value must not be null
 * then.
 */
using System.Xml;

namespace LandXML
{
	class PlanFeature : BaseElement
	{
		CoordGeom m_CoordGeom;
		XmlElement m_xe;
		XmlDocument m_xmlDoc;

		//******************************************
		public PlanFeature(ref XmlDocument xmlDoc)
		{
			m_xmlDoc = XmlDoc = xmlDoc;
			m_xe = xml = xmlDoc.CreateElement("PlanFeature");
		}
		//******************************************

		//******************************************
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
		//******************************************
	}
}
