/*
 * Wraps one LandXML Line element. Start and End point children are appended on their first
 * assignment, and the oID, note, dir, length and staStart attributes are read and written directly
 * on the element. When absent, string attributes read as empty and numeric ones as 0.
 */
using System;
using System.Xml;

namespace LandXML
{
	class Line : BaseElement
	{
		Start m_Start;
		End m_End;
		XmlElement m_xe;
		XmlDocument m_xmlDoc;

		//******************************************
		public Line(ref XmlDocument xmlDoc, ref XmlElement xeParent)
		{
			m_xmlDoc = XmlDoc = xmlDoc;
			m_xe = xml = xmlDoc.CreateElement("Line");
			// Attached to the parent at construction; the one-argument constructor leaves the
			// element detached for the caller to place.
			xeParent.AppendChild(m_xe);
		}
		//******************************************

		//******************************************
		public Line(ref XmlDocument xmlDoc)
		{
			m_xmlDoc = XmlDoc = xmlDoc;
			m_xe = xml = xmlDoc.CreateElement("Line");
		}
		//******************************************

		//******************************************
		public Start Start
		{
			get { return m_Start; }
			set
			{
				// Only the first Start assignment appends the point element, so value must not be
				// null then; later assignments change only the field.
				if (m_Start == null)
				{
					m_xe.AppendChild(value.xml);
				}
				m_Start = value;
			}
		}
		//******************************************

		//******************************************
		public End End
		{
			get { return m_End; }
			set
			{
				if (m_End == null)
				{
					m_xe.AppendChild(value.xml);
				}
				m_End = value;
			}
		}
		//******************************************

		//******************************************
		public string oID
		{
			get {
				if (xml.HasAttribute("oID"))
				{
					return xml.GetAttribute("oID");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("oID", value); }
		}
		//******************************************

		//******************************************
		public string note
		{
			get
			{
				if (xml.HasAttribute("note"))
				{
					return xml.GetAttribute("note");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("note", value); }
		}
		//******************************************

		//******************************************
		public double dir
		{
			get
			{
				if (xml.HasAttribute("dir"))
				{
					// Numeric attributes use the current culture both ways, so a file written
					// where the decimal separator is a comma stores "2,5", which parses back only
					// under a similar culture.
					return Convert.ToDouble(xml.GetAttribute("dir"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("dir", value.ToString()); }
		}
		//******************************************

		//******************************************
		public double length
		{
			get
			{
				if (xml.HasAttribute("length"))
				{
					return Convert.ToDouble(xml.GetAttribute("length"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("length", value.ToString()); }
		}
		//******************************************

		//******************************************
		public double staStart
		{
			get
			{
				if (xml.HasAttribute("staStart"))
				{
					return Convert.ToDouble(xml.GetAttribute("staStart"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("staStart", value.ToString()); }
		}
		//******************************************
	}
}
