/*
 * Named subtype of PointType that adds no members; both constructors pass their arguments straight
 * to PointType.
 */
using System.Xml;

namespace LandXML
{
    class Center : PointType
    {
        public Center(ref XmlDocument xmlDoc, string sClassName)
            : base(ref xmlDoc, sClassName)
        {
        }
        public Center(ref XmlDocument xmlDoc, ref XmlElement xeParent, string sClassName)
            : base(ref xmlDoc, ref xeParent, sClassName)
        {
        }
    }
}
