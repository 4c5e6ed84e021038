/*
 * Base for LandXML point elements whose tag name is passed in, as End and PI do. X, Y and Z live
 * only in fields; the element text is written from them only when NortEastElev or NortEast is
 * read, or replaced wholesale through Coordinates, and whichever of these runs last decides the
 * text. Metadata such as zone, pntRef and the standard errors are stored as attributes on the
 * element, with numbers going through XmlConvert so they do not depend on the machine culture.
 */
using System;
using System.Xml;

namespace LandXML
{
	class PointType : BaseElement
	{
		/// <summary>
		/// Coordinates kept in memory only; changing them does not touch the XML until NortEastElev
		/// or NortEast is read again.
		/// </summary>
		double m_dX;
		double m_dY;
		double m_dZ;
		XmlElement m_xe;
		/// <summary>
		/// Holds the last string given to Coordinates; it is not updated when the NortEast getters
		/// write the element text, so it can differ from the current text.
		/// </summary>
		string m_sCoordinates = string.Empty;

		//******************************************
		public PointType(ref XmlDocument xmlDoc, string sClassName)
		{
			XmlDoc = xmlDoc;
			// sClassName becomes the element tag, so one class serves several point element names.
			m_xe = xml = xmlDoc.CreateElement(sClassName);
		}
		//******************************************

		//******************************************
		public PointType(ref XmlDocument xmlDoc, ref XmlElement xeParent, string sClassName)
		{
			XmlDoc = xmlDoc;
			m_xe = xml = xmlDoc.CreateElement(sClassName);
			// Appended to the parent at construction, so the element appears in the tree even
			// before any coordinates are written.
			xeParent.AppendChild(xml);
		}
		//******************************************

		//******************************************
		public double X
		{
			get { return m_dX; }
			set { m_dX = value;}
		}
		//******************************************

		//******************************************
		public double Y
		{
			get { return m_dY; }
			set { m_dY = value;}
		}
		//******************************************

		//******************************************
		public double Z
		{
			get { return m_dZ; }
			set { m_dZ = value;}
		}
		//******************************************

		//******************************************
		public string zone
		{
			get
			{
				if (xml.HasAttribute("zone"))
				{
					return xml.GetAttribute("zone");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("zone", value); }
		}
		//******************************************

		//******************************************
		public string pntRef
		{
			get
			{
				if (xml.HasAttribute("pntRef"))
				{
					return xml.GetAttribute("pntRef");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("pntRef", value); }
		}
		//******************************************

		//******************************************
		public string featureRef
		{
			get
			{
				if (xml.HasAttribute("featureRef"))
				{
					return xml.GetAttribute("featureRef");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("featureRef", value); }
		}
		//******************************************

		//******************************************
		public string pointGeometry
		{
			get
			{
				if (xml.HasAttribute("pointGeometry"))
				{
					return xml.GetAttribute("pointGeometry");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("pointGeometry", value); }
		}
		//******************************************

		//******************************************
		public string DTMAttribute
		{
			get
			{
				if (xml.HasAttribute("DTMAttribute"))
				{
					return xml.GetAttribute("DTMAttribute");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("DTMAttribute", value); }
		}
		//******************************************

		//******************************************
		public string timeStamp
		{
			get
			{
				if (xml.HasAttribute("timeStamp"))
				{
					return xml.GetAttribute("timeStamp");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("timeStamp", value); }
		}
		//******************************************

		//******************************************
		public string role
		{
			get
			{
				if (xml.HasAttribute("role"))
				{
					return xml.GetAttribute("role");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("role", value); }
		}
		//******************************************

		//******************************************
		public string determinedTimeStamp
		{
			get
			{
				if (xml.HasAttribute("determinedTimeStamp"))
				{
					return xml.GetAttribute("determinedTimeStamp");
				}
				else
				{
					return string.Empty;
				}
			}
			set { xml.SetAttribute("determinedTimeStamp", value); }
		}
		//******************************************

		//******************************************
		public double ellipsoidHeight
		{
			get
			{
				if (xml.HasAttribute("ellipsoidHeight"))
				{
					// XmlConvert parses the invariant XML form and throws on text like "1,5" that
					// a comma-decimal culture would produce.
					return XmlConvert.ToDouble(xml.GetAttribute("ellipsoidHeight"));
				}
				else
				{
					return 0.00;
				}
			}
			// XmlConvert.ToString writes a culture-independent form, so 0.5 is stored as "0.5" on
			// any machine.
			set { xml.SetAttribute("ellipsoidHeight", XmlConvert.ToString(value)); }
		}
		//******************************************

		//******************************************
		public double latitude
		{
			get
			{
				if (xml.HasAttribute("latitude"))
				{
					return XmlConvert.ToDouble(xml.GetAttribute("latitude"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("latitude", XmlConvert.ToString(value)); }
		}
		//******************************************

		//******************************************
		public double longitude
		{
			get
			{
				if (xml.HasAttribute("longitude"))
				{
					return XmlConvert.ToDouble(xml.GetAttribute("longitude"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("longitude", XmlConvert.ToString(value)); }
		}
		//******************************************

		//******************************************
		public double northingStdError
		{
			get
			{
				if (xml.HasAttribute("northingStdError"))
				{
					return XmlConvert.ToDouble(xml.GetAttribute("northingStdError"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("northingStdError", XmlConvert.ToString(value)); }
		}
		//******************************************

		//******************************************
		public double eastingStdError
		{
			get
			{
				if (xml.HasAttribute("eastingStdError"))
				{
					return XmlConvert.ToDouble(xml.GetAttribute("eastingStdError"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("eastingStdError", XmlConvert.ToString(value)); }
		}
		//******************************************

		//******************************************
		public double elevationStdError
		{
			get
			{
				if (xml.HasAttribute("elevationStdError"))
				{
					return XmlConvert.ToDouble(xml.GetAttribute("elevationStdError"));
				}
				else
				{
					return 0.00;
				}
			}
			set { xml.SetAttribute("elevationStdError", XmlConvert.ToString(value)); }
		}
		//******************************************

		//******************************************
		public string NortEastElev
		{
			// Reading this getter has a side effect: it overwrites the element text with the
			// current Y, X and Z values.
			get
			{
				return setNorthEastElev();
			}
		}
		//******************************************
		
		//******************************************
		public string NortEast
		{
			get
			{
				return setNorthEast();
			}
		}
		//******************************************

		//******************************************
		private string setNorthEastElev()
		{
			// Northing (Y) comes before easting (X): with X=100, Y=200 and Z=5 the text is "200
			// 100 5".
			string value = XmlConvert.ToString(Y) + " " + XmlConvert.ToString(X) + " " + XmlConvert.ToString(Z);
			// InnerText replaces all existing content of the element, including any text set
			// through Coordinates.
			xml.InnerText = value;
			return value;
		}
		//******************************************

		//******************************************
		private string setNorthEast()
		{
			// Same order without elevation: X=100 and Y=200 give "200 100".
			string value = XmlConvert.ToString(Y) + " " + XmlConvert.ToString(X);
			xml.InnerText = value;
			return value;
		}
		//******************************************

		//******************************************
		public string Coordinates
		{
			get { return m_sCoordinates; }
			set 
			{ 
				m_sCoordinates = value;
				// The string is written as given, with no check on its format or on how many
				// values it holds.
				xml.InnerText = m_sCoordinates;
			}
		}
		//******************************************
	}
}
