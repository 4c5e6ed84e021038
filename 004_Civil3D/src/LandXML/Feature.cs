/*
 * Builds a detached Feature element holding Property children. The list setter rebuilds those
 * children from the new list, appending them in list order after calling clearXmlElements with the
 * tag "Property".
 */
using System.Collections.Generic;
using System.Xml;

namespace LandXML
{
	class Feature : BaseElement
	{
		List<Property> m_PropertyCollection = new List<Property>();

		//******************************************
		public Feature(ref XmlDocument xmlDoc)
		{
			XmlDoc = xmlDoc;
			xml = xmlDoc.CreateElement("Feature");
		}
		//******************************************

		//******************************************
		public List<Property> PropertyCollection
		{
			get
			{
				return m_PropertyCollection;
			}
			set
			{
				m_PropertyCollection = value;

				// An empty list is stored without touching the XML, so Property children from an
				// earlier non-empty list stay in the document.
				if (m_PropertyCollection.Count == 0) { return; }

				XmlElement xe = xml;
				List<Property> col = m_PropertyCollection;
				clearXmlElements(ref xe, "Property");

				foreach (Property prop in col)
				{
					xe.AppendChild(prop.xml);
				}
			}
		}
		//******************************************
	}
}
