/*
 * Creates a detached Project element with no attributes; the LandXml.Project setter places it
 * under the root.
 */
using System.Xml;

namespace LandXML
{
	class Project : BaseElement
	{
		//******************************************
		public Project(ref XmlDocument xmlDoc)
		{
			XmlDoc = xmlDoc;
			xml = xmlDoc.CreateElement("Project");
		}
		//******************************************
	}
}
