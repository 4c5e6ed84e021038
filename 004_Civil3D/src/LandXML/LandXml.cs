/*
 * Builds a LandXML document in memory and writes it to a file. The constructor creates the XML
 * declaration and the LandXML root, then sets the root's namespace, schema, date, time, version,
 * language and readOnly attributes. Section objects such as Units, Project or Alignments become
 * root children when their properties are set, in the order they are first set. CgPointsCollection
 * replaces all CgPoints groups at once. To produce output, File must be set first; writeXmlFile
 * then writes the current xmlDoc through the writer that File opened and closes it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace LandXML
{
	class LandXml
	{
		/// <summary>
		/// Opened by the File setter and closed by writeXmlFile, so each write needs File to be set
		/// again first.
		/// </summary>
		XmlTextWriter m_xmlWriter;
		XmlElement m_xeLandXML;
		XmlElement m_xeCoordinateSystem;
		XmlElement m_xeProject;
		XmlElement m_xeApplication;
		XmlElement m_xeUnits;
		XmlElement m_xePlanFeatures;
		XmlElement m_xeAlignments;
		Units m_Units;
		CoordinateSystem m_CoordinateSystem;
		Project m_Project;
		Application m_Application;
        Alignments m_Alignments;
		PlanFeatures m_PlanFeatures;
		XmlDocument m_xmlDoc = new XmlDocument();
		string m_sXmlFile = string.Empty;
		List<CgPoints> m_colCgPoints = new List<CgPoints>();

		//******************************************
		public LandXml()
		{
			//Doc
			m_xmlDoc = new XmlDocument();

			//xml declaration
			XmlNode docNode = m_xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
			// The declaration is appended before the root, so it becomes the document's first
			// node.
			m_xmlDoc.AppendChild(docNode);

			//LandXML
			m_xeLandXML = m_xmlDoc.CreateElement("LandXML");
			m_xmlDoc.AppendChild(m_xeLandXML);
			xmlns = "http://www.landxml.org/schema/LandXML-1.2";
			// xmlns:xsi must be set before xsi_schemaLocation, because that property reads its
			// namespace URI back from this attribute.
			xmlns_xsi = "http://www.w3.org/2001/XMLSchema-instance";
			xsi_schemaLocation = "http://www.landxml.org/schema/LandXML-1.2 http://www.landxml.org/schema/LandXML-1.2/LandXML-1.2.xsd";
			// Today and Now are read separately; the date gets a four-digit year and the time a
			// 24-hour clock with seconds.
			date = DateTime.Today.ToString("yyyy-MM-dd");
			time = DateTime.Now.ToString("HH:mm:ss");
			version = "1.2";
			// DisplayName of the current culture, so this attribute depends on the machine that
			// produces the file.
			language = CultureInfo.CurrentCulture.DisplayName;
			readOnly = false;
		}
		//******************************************

		//******************************************
		public string File
		{
			get{return m_sXmlFile;}
			set
			{
				m_sXmlFile = value;
				// Constructing the XmlTextWriter creates or overwrites the file at once, before
				// anything is written; Indented formatting puts each element on its own line.
				m_xmlWriter = new XmlTextWriter(m_sXmlFile, Encoding.UTF8);
				m_xmlWriter.Formatting = Formatting.Indented;
			}
		}
		//******************************************

		//******************************************
		public void writeXmlFile()
		{
			// Returns without writing when File was never set, since m_sXmlFile starts empty.
			if (File == null || File == "") { return; }
			// Writes whatever document xmlDoc holds at call time; after Close releases the file,
			// the writer cannot be reused.
			xmlDoc.WriteTo(m_xmlWriter);
			m_xmlWriter.Flush();
			m_xmlWriter.Close();
		}
		//******************************************

		//******************************************
		public XmlElement xml
		{
			get { return m_xeLandXML; }
		}
		//******************************************

		//******************************************
		public Alignments Alignments
		{
			get { return m_Alignments; }
			set
			{
				// A set with an empty AlignmentCollection is ignored entirely, leaving the field
				// and the document as they were; value must not be null, because its collection is
				// read.
				if (value.AlignmentCollection.Count > 0)
				{
					m_Alignments = value;
					m_xeAlignments = m_Alignments.xml;
					m_xeLandXML.AppendChild(m_xeAlignments);
				}
			}
		}
        //******************************************

		//******************************************
		public PlanFeatures PlanFeatures
		{
			get { return m_PlanFeatures; }
			set 
			{ 
				m_PlanFeatures = value;
				// The first assignment appends the section's element to the root; later ones only
				// repoint the field, and the element attached first stays in the tree.
				if (m_xePlanFeatures == null)
				{
					m_xePlanFeatures = m_PlanFeatures.xml;
					m_xeLandXML.AppendChild(m_xePlanFeatures);
				}
				else
				{
					m_xePlanFeatures = m_PlanFeatures.xml;
				}
			}
		}
		//******************************************

		//******************************************
		public Units Units
		{
			get { return m_Units; }
			set 
			{ 
				m_Units = value;
				// Same first-assignment rule as PlanFeatures: only the first Units element set is
				// appended to the root.
				if (m_xeUnits == null)
				{
					m_xeUnits = m_Units.xml;
					m_xeLandXML.AppendChild(m_xeUnits);
				}
				else
				{
					m_xeUnits = m_Units.xml;
				}
			}
		}
		//******************************************

		//******************************************
		public Project Project
		{
			get { return m_Project; }
			set 
			{ 
				m_Project = value;
				if (m_xeProject == null)
				{
					m_xeProject = m_Project.xml;
					m_xeLandXML.AppendChild(m_xeProject);
				}
				else
				{
					m_xeProject = m_Project.xml;
				}
			}
		}
		//******************************************

		//******************************************
		public CoordinateSystem CoordinateSystem
		{
			get { return m_CoordinateSystem; }
			set
			{
				m_CoordinateSystem = value;
				if (m_xeCoordinateSystem == null)
				{
					m_xeCoordinateSystem = m_CoordinateSystem.xml;
					m_xeLandXML.AppendChild(m_xeCoordinateSystem);
				}
				else
				{
					m_xeCoordinateSystem = m_CoordinateSystem.xml;
				}
			}
		}
		//******************************************

		//******************************************
		public Application Application
		{
			get { return m_Application; }
			set
			{
				m_Application = value;
				if (m_xeApplication == null)
				{
					m_xeApplication = m_Application.xml;
					m_xeLandXML.AppendChild(m_xeApplication);
				}
				else
				{
					m_xeApplication = m_Application.xml;
				}
			}
		}
		//******************************************
		
		//******************************************
		public List<CgPoints> CgPointsCollection
		{
			get { return m_colCgPoints; }
			set
			{
				m_colCgPoints = value;
				XmlElement xeLandXML = m_xeLandXML;
				List<CgPoints> colCgPoints = m_colCgPoints;

				// Remove all CgPoints
				foreach (XmlNode xnLandXML in xeLandXML.ChildNodes.Cast<XmlNode>().ToList())
				{
					if (xnLandXML.Name == "CgPoints")
					{
						xeLandXML.RemoveChild(xnLandXML);
					}
				}

				// Add new Cg Point groups
				for (int k = 0; k < colCgPoints.Count; k++)
				{
					// New groups are appended in list order after every existing root child; an
					// empty list leaves the root with no CgPoints.
					xeLandXML.AppendChild(colCgPoints[k].xml);
				}
			}
		}
		//******************************************

		//******************************************
		public string xmlns
		{
			get
			{
				if (m_xeLandXML.HasAttribute("xmlns"))
				{
					return m_xeLandXML.GetAttribute("xmlns");
				}
				else
				{
					return string.Empty;
				}
			}
			set { m_xeLandXML.SetAttribute("xmlns", value); }
		}
		//******************************************

		//******************************************
		public string xmlns_xsi
		{
			get
			{
				if (m_xeLandXML.HasAttribute("xmlns:xsi"))
				{
					return m_xeLandXML.GetAttribute("xmlns:xsi");
				}
				else
				{
					return string.Empty;
				}
			}
			set { m_xeLandXML.SetAttribute("xmlns:xsi", value); }
		}
		//******************************************

		//******************************************
		public string xsi_schemaLocation
		{
			get
			{
				// Looks up schemaLocation under the namespace URI currently stored in xmlns:xsi,
				// so changing xmlns_xsi afterwards makes this getter look under the new URI.
				if (m_xeLandXML.HasAttribute("schemaLocation", xmlns_xsi))
				{
					return m_xeLandXML.GetAttribute("schemaLocation", xmlns_xsi);
				}
				else
				{
					return string.Empty;
				}
			}
			set { m_xeLandXML.SetAttribute("schemaLocation", xmlns_xsi, value); }
		}
		//******************************************

		//******************************************
		public string date
		{
			get
			{
				if (m_xeLandXML.HasAttribute("date"))
				{
					return m_xeLandXML.GetAttribute("date");
				}
				else
				{
					return string.Empty;
				}
			}
			set { m_xeLandXML.SetAttribute("date", value); }
		}
		//******************************************

		//******************************************
		public string time
		{
			get
			{
				if (m_xeLandXML.HasAttribute("time"))
				{
					return m_xeLandXML.GetAttribute("time");
				}
				else
				{
					return string.Empty;
				}
			}
			set { m_xeLandXML.SetAttribute("time", value); }
		}
		//******************************************

		//******************************************
		public string version
		{
			get
			{
				if (m_xeLandXML.HasAttribute("version"))
				{
					return m_xeLandXML.GetAttribute("version");
				}
				else
				{
					return string.Empty;
				}
			}
			set { m_xeLandXML.SetAttribute("version", value); }
		}
		//******************************************

		//******************************************
		public string language
		{
			get
			{
				if (m_xeLandXML.HasAttribute("language"))
				{
					return m_xeLandXML.GetAttribute("language");
				}
				else
				{
					return string.Empty;
				}
			}
			set { m_xeLandXML.SetAttribute("language", value); }
		}
		//******************************************

		//******************************************
		public bool readOnly
		{
			get
			{
				if (m_xeLandXML.HasAttribute("readOnly"))
				{
					// Convert.ToBoolean accepts "true" or "false" in any letter case and throws on
					// other text, such as "1".
					return Convert.ToBoolean(m_xeLandXML.GetAttribute("readOnly"));
				}
				else
				{
					return false;
				}
			}
			// Written lower-case: true becomes "True" through ToString and then "true".
			set { m_xeLandXML.SetAttribute("readOnly", value.ToString().ToLower()); }
		}
		//******************************************

		//******************************************
		public XmlDocument xmlDoc
		{
			get { return m_xmlDoc; }
			set { m_xmlDoc = value; }
		}
		//******************************************
	}
}
