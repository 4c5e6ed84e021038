/*
 * Wraps a Property element whose label and value attributes read as empty when absent;
 * Feature.PropertyCollection appends these elements under a Feature.
 */
using System.Xml;

namespace LandXML
{
	class Property : BaseElement
	{
		//******************************************
		public Property(ref XmlDocument xmlDoc)
		{
			XmlDoc = xmlDoc;
			xml = xmlDoc.CreateElement("Property");
		}
		//******************************************

		//******************************************
		public string label
		{
			get
			{
				if (xml.HasAttribute("label"))
				{
					return xml.GetAttribute("label");
				}
				else
				{
					return string.Empty;
				}
			}
			set {xml.SetAttribute("label", value);}
		}
		//******************************************

		//******************************************
		public string value
		{
			get
			{
				if (xml.HasAttribute("value"))
				{
					return xml.GetAttribute("value");
				}
				else
				{
					return string.Empty;
				}
			}
			// Inside this setter, value is the assigned argument, not the property itself, so the
			// call writes the new text rather than recursing.
			set {xml.SetAttribute("value", value);}
		}
		//******************************************
	}
}
