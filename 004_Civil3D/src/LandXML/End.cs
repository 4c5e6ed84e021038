/*
 * An End point element: a PointType whose tag is given by sClassName. One constructor leaves the
 * element detached, and the other appends it to xeParent.
 */
using System.Xml;

namespace LandXML
{
	class End : PointType
	{

		//******************************************
		public End(ref XmlDocument xmlDoc, string sClassName)
			: base(ref xmlDoc, sClassName)
		{
		}
		//******************************************

		//******************************************
		public End(ref XmlDocument xmlDoc, ref XmlElement xeParent, string sClassName)
			: base(ref xmlDoc, ref xeParent, sClassName)
		{
		}
		//******************************************
	}
}
