/*
 * Wraps the Alignments container element and replaces its Alignment children whenever a non-empty
 * list of Alignment objects is assigned.
 */
using System.Collections.Generic;
using System.Xml;

namespace LandXML
{
    class Alignments : BaseElement
    {
        private List<Alignment> m_AlignCol = new List<Alignment>();
        /// <summary>
        /// Attaches the new container to the given root element at once. The other constructor
        /// leaves it unattached for the caller to place.
        /// </summary>
        public Alignments(ref XmlDocument xmlDoc, ref XmlElement xeLandXml)
            : base()
        {
            XmlDoc = xmlDoc;
            System.Xml.XmlElement xeAlignments = xml = xmlDoc.CreateElement("Alignments");
            xeLandXml.AppendChild(xeAlignments);
        }
        public Alignments(ref XmlDocument xmlDoc)
            : base()
        {
            this.XmlDoc = xmlDoc;
            this.xml = xmlDoc.CreateElement("Alignments");
        }
        public List<Alignment> AlignmentCollection
        {
            get
            {
                return m_AlignCol;
            }
            set
            {
                m_AlignCol = value;
                if (m_AlignCol.Count > 0)
                {
                    XmlElement xeAlignments = this.xml;

                    List<Alignment> alignCol = this.m_AlignCol;

                    // Old Alignment children are removed first, so a repeated assignment does not
                    // leave stale or duplicate entries.
                    clearXmlElements(ref xeAlignments, "Alignment");

                    foreach (Alignment alignment in alignCol)
                    {
                        xeAlignments.AppendChild(alignment.xml);
                    }
                }
            }
        }
    }
}
