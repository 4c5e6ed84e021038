/*
 * Holds the PlanFeatures element and its list of PlanFeature entries; the LandXml.PlanFeatures
 * setter attaches this element to the root.
 */
using System.Collections.Generic;
using System.Xml;

namespace LandXML
{
	class PlanFeatures : BaseElement
	{
		List<PlanFeature> m_PlanFeatureCol = new List<PlanFeature>();

		//******************************************
		public PlanFeatures(ref XmlDocument xmlDoc)
		{
			XmlDoc = xmlDoc;
			xml = xmlDoc.CreateElement("PlanFeatures");
		}
		//******************************************

		//******************************************
		public List<PlanFeature> PlanFeatureCollection
		{
			get
			{
				return m_PlanFeatureCol;
			}

			set
			{
				m_PlanFeatureCol = value;

				// An empty list is stored but the existing PlanFeature children stay in the XML,
				// so the getter and the document can differ.
				if (m_PlanFeatureCol.Count == 0) { return; }

				XmlElement xe = xml;
				List<PlanFeature> col = m_PlanFeatureCol;
				// clearXmlElements is called with the tag name before the entries are appended in
				// list order.
				clearXmlElements(ref xe, "PlanFeature");
				foreach (PlanFeature alignPI in col)
				{
					xe.AppendChild(alignPI.xml);
				}
			}
		}
		//******************************************
	}
}
