/*
 * Start point type for elements such as Spiral; both constructors hand everything to PointType.
 */
using System.Xml;

namespace LandXML
{
    class Start : PointType
    {
        public Start(ref XmlDocument xmlDoc, string sClassName) : base(ref xmlDoc, sClassName) { }
        public Start(ref XmlDocument xmlDoc, ref XmlElement xeParent, string sClassName) : base(ref xmlDoc, ref xeParent, sClassName) { }
    }
}
