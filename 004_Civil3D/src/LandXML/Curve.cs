/*
 * Wraps one LandXML Curve element and keeps its attributes only on that XmlElement, reading and
 * writing them there directly. The Start, Center, End and PI setters attach the given point
 * element as a child on their first assignment, so children appear in the order they are first
 * set. When an attribute is absent, a string attribute reads as empty and a numeric one reads as
 * 0, so callers cannot tell an absent value from a stored zero.
 */
using System.Xml;

namespace LandXML
{
	class Curve : BaseElement
	{
		/// <summary>
		/// Point children backing the getters; while a field is null, no element for that role has
		/// been attached under the Curve element yet.
		/// </summary>
		Start m_Start;
		Center m_Center;
		End m_End;
		PI m_PI;
		/// <summary>
		/// The Curve element itself, kept next to the base xml so point children can be appended to
		/// it.
		/// </summary>
		XmlElement m_xe;
		XmlDocument m_xmlDoc;

		//******************************************
		public Curve(ref XmlDocument xmlDoc, ref XmlElement xeParent)
		{
			m_xmlDoc = XmlDoc = xmlDoc;
			m_xe = xml = xmlDoc.CreateElement("Curve");
			// Attached under the parent at construction, so the element is in the tree even if no
			// attribute or child is ever set.
			xeParent.AppendChild(m_xe);
		}
		//******************************************

		//******************************************
		public Curve(ref XmlDocument xmlDoc)
		{
			m_xmlDoc = XmlDoc = xmlDoc;
			// This form leaves the element detached; the caller must append xml to a parent for it
			// to appear in output.
			m_xe = xml = xmlDoc.CreateElement("Curve");
		}
		//******************************************

		//******************************************
		public Start Start
		{
			get { return m_Start; }
			set
			{
				// Only the first assignment appends value.xml, so value must not be null then;
				// later assignments change only what the getter returns and leave the elements
				// already under Curve as they are.
				if (m_Start == null)
				{
					m_xe.AppendChild(value.xml);
				}
				m_Start = value;
			}
		}
		//******************************************

		//******************************************
		public Center Center
		{
			get { return m_Center; }
			set
			{
				// Same first-assignment rule as Start: the Center element is appended once, when
				// the field is still null.
				if (m_Center == null)
				{
					m_xe.AppendChild(value.xml);
				}
				m_Center = value;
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
		public PI PI
		{
			get { return m_PI; }
			set
			{
				if (m_PI == null)
				{
					m_xe.AppendChild(value.xml);
				}
				m_PI = value;
			}
		}
		//******************************************

		//******************************************
		public string rot
		{
			get
			{
				if (xml.HasAttribute("rot"))
				{
					return xml.GetAttribute("rot");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("rot", value); }
		}
		//******************************************

		//******************************************
		public double chord
		{
			get
			{
				if (xml.HasAttribute("chord"))
				{
					// Parsed with the current culture, matching the setter's plain ToString().
					// Under a culture with a comma decimal separator, 12.5 is stored as "12,5" and
					// reads back only under a culture that parses it the same way.
					return System.Convert.ToDouble(xml.GetAttribute("chord"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("chord", value.ToString()); }
		}
		//******************************************

		//******************************************
		public string crvType
		{
			get
			{
				if (xml.HasAttribute("crvType"))
				{
					return xml.GetAttribute("crvType");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("crvType", value); }
		}
		//******************************************

		//******************************************
		public double delta
		{
			get
			{
				if (xml.HasAttribute("delta"))
				{
					return System.Convert.ToDouble(xml.GetAttribute("delta"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("delta", value.ToString()); }
		}
		//******************************************

		//******************************************
		public double dirEnd
		{
			get
			{
				if (xml.HasAttribute("dirEnd"))
				{
					return System.Convert.ToDouble(xml.GetAttribute("dirEnd"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("dirEnd", value.ToString()); }
		}
		//******************************************

		//******************************************
		public double dirStart
		{
			get
			{
				if (xml.HasAttribute("dirStart"))
				{
					return System.Convert.ToDouble(xml.GetAttribute("dirStart"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("dirStart", value.ToString()); }
		}
		//******************************************

		//******************************************
		public double external
		{
			get
			{
				if (xml.HasAttribute("external"))
				{
					return System.Convert.ToDouble(xml.GetAttribute("external"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("external", value.ToString()); }
		}
		//******************************************

		//******************************************
		public double midOrd
		{
			get
			{
				if (xml.HasAttribute("midOrd"))
				{
					return System.Convert.ToDouble(xml.GetAttribute("midOrd"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("midOrd", value.ToString()); }
		}
		//******************************************

		//******************************************
		public double radius
		{
			get
			{
				if (xml.HasAttribute("radius"))
				{
					// Unlike the other numeric attributes, radius is written and parsed with the
					// invariant culture, so 12.5 is stored as "12.5" on any machine.
					return System.Convert.ToDouble(xml.GetAttribute("radius"), System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("radius", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		}
		//******************************************

		//******************************************
		public double tangent
		{
			get
			{
				if (xml.HasAttribute("tangent"))
				{
					return System.Convert.ToDouble(xml.GetAttribute("tangent"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("tangent", value.ToString()); }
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
		public double length
		{
			get
			{
				if (xml.HasAttribute("length"))
				{
					// Like the other culture-dependent numbers, length round-trips only when
					// writer and reader share the same decimal separator.
					return System.Convert.ToDouble(xml.GetAttribute("length"));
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
					return System.Convert.ToDouble(xml.GetAttribute("staStart"));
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
