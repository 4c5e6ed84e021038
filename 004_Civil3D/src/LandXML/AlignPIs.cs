/*
 * Holds the AlignPIs container element, which is attached to the given alignment element at
 * construction, and a list of AlignPI objects whose elements are appended into it when the list is
 * assigned.
 */
using System.Collections.Generic;
using System.Xml;

namespace LandXML
{
    class AlignPIs : BaseElement
    {
        private List<AlignPI> m_AlignPICol = new List<AlignPI>();
        public AlignPIs(ref XmlDocument xmlDoc, ref XmlElement xeAlignment)
            :base()
        {
            XmlDoc = xmlDoc;
            XmlElement xeAlignPIs = xml = xmlDoc.CreateElement("AlignPIs");
            xeAlignment.AppendChild(xeAlignPIs);
        }
        public List<AlignPI> AlignPICollection
        {
            get
            {
                return m_AlignPICol;
            }
            // An empty list only replaces the field and leaves the XML untouched. Appending an
            // element that is already in the tree moves it, so reassigning the same objects keeps
            // one copy of each.
            set
            {
                m_AlignPICol = value;
                if (m_AlignPICol.Count > 0)
                {
                    XmlElement xeAlignPIs = this.xml;

                    List<AlignPI> alignPICol = this.m_AlignPICol;

                    clearXmlElements(ref xeAlignPIs, "AlignPIs");

                    foreach (AlignPI alignPI in alignPICol)
                    {
                        xeAlignPIs.AppendChild(alignPI.xml);
                    }
                }
            }
        }
    }
}
