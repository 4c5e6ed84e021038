/*
 * A point element that also carries index, station and curve-group data in plain auto-properties.
 * Those properties are never written to the element; only the inherited coordinate and attribute
 * members reach the XML. PointXY is a simple X/Y pair for the curve-group start and end points.
 */
using System.Xml;

namespace LandXML
{
	class PI : PointType
	{
		public int pIndex { get; set; }
		public double pStation { get; set; }
		public bool pHasCrvGrp { get; set; }
		public PointXY pCrvGrpStartPt { get; set; }
		public PointXY pCrvGrpEndPt { get; set; }

		//******************************************
		public PI(ref XmlDocument xmlDoc, string sClassName)
			: base(ref xmlDoc, sClassName)
		{
		}
		//******************************************

		//******************************************
		public PI(ref XmlDocument xmlDoc, ref XmlElement xeParent, string sClassName)
			: base(ref xmlDoc, ref xeParent, sClassName)
		{
		}
		//******************************************

		//******************************************
		public class PointXY
		{
			public PointXY() { }

			public PointXY(double dX, double dY)
			{
				X = dX;
				Y = dY;
			}

			public double X { get; set; }
			public double Y { get; set; }
		}
		//******************************************
	}
}
