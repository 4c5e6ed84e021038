/*
 * Builds a CoordGeom element that holds geometry children: typed lists of chains, lines, curves
 * and spirals, plus a mixed Elements list. Each list setter removes the children with its own
 * element name and appends the new list's elements at the end, so the order of assignments decides
 * the child order in the XML. Elements removes Line, Curve and Spiral children together, so it
 * replaces any geometry set through Lines, Curves or Spirals.
 */
using System.Collections.Generic;
using System.Xml;

namespace LandXML
{
    class CoordGeom : BaseElement
    {
        private XmlElement m_xe;
        private List<Chain> m_Chains = new List<Chain>();
        private List<Line> m_Lines = new List<Line>();
        private List<Curve> m_Curves = new List<Curve>();
        private List<Spiral> m_Spirals = new List<Spiral>();
        /// <summary>
        /// Mixed list kept separately from the typed lists; setting one does not update the others.
        /// </summary>
        private List<BaseElement> m_Elements = new List<BaseElement>();
        /// <summary>
        /// Attaches to the given parent at once. The second constructor leaves the element
        /// unattached, for a setter such as Alignment.CoordGeom to append.
        /// </summary>
        public CoordGeom(ref System.Xml.XmlDocument xmlDoc, ref XmlElement xeParent)
            : base()
        {
            this.XmlDoc = xmlDoc;
            this.m_xe = this.xml = xmlDoc.CreateElement("CoordGeom");
            xeParent.AppendChild(this.m_xe);
        }
        public CoordGeom(ref XmlDocument xmlDoc) 
            : base()
        {
            XmlDoc = xmlDoc;
            m_xe = xml = xmlDoc.CreateElement("CoordGeom");
        }
        public List<Chain> Chains
        {
            get { return m_Chains; }
            set 
            { 
                m_Chains = value;
                // An empty list replaces the field but leaves the existing Chain children in the
                // XML.
                if (m_Chains.Count > 0)
                {
                    XmlElement xeCoordGeom = this.xml;

                    List<Chain> chainCol = this.m_Chains;

                    // The backward scan means each removal only shifts indexes already visited.
                    // With children Line, Chain, Chain, only the two Chain nodes are removed.
                    for (int i = xeCoordGeom.ChildNodes.Count - 1; i >= 0; i--)
                    {
                        XmlNode xn = xeCoordGeom.ChildNodes[i];
                        if (xn.Name == "Chain")
                        {
                            xeCoordGeom.RemoveChild(xn);
                        }
                    }
                    foreach (Chain chain in chainCol)
                    {
                        xeCoordGeom.AppendChild(chain.xml);
                    }
                }
            }
        }
        public List<Line> Lines
        {
            get { return m_Lines; }
            set 
            { 
                m_Lines = value;
                if (m_Lines.Count > 0)
                {
                    XmlElement xeCoordGeom = this.xml;

                    List<Line> lineCol = this.m_Lines;

                    for (int i = xeCoordGeom.ChildNodes.Count - 1; i >= 0; i--)
                    {
                        XmlNode xn = xeCoordGeom.ChildNodes[i];
                        if (xn.Name == "Line")
                        {
                            xeCoordGeom.RemoveChild(xn);
                        }
                    }
                    // Lines are placed after all other remaining children, for example after any
                    // Chain elements already present.
                    foreach (Line line in lineCol)
                    {
                        xeCoordGeom.AppendChild(line.xml);
                    }
                }
            }
        }
        public List<Curve> Curves
        {
            get { return m_Curves; }
            set 
            { 
                m_Curves = value;
                if (m_Curves.Count > 0)
                {
                    XmlElement xeCoordGeom = this.xml;

                    List<Curve> curveCol = this.m_Curves;

                    foreach (XmlNode xn in xeCoordGeom.ChildNodes)
                    {
                        if (xn.Name == "Curve")
                        {
                            xeCoordGeom.RemoveChild(xn);
                        }
                    }
                    foreach (Curve curve in curveCol)
                    {
                        xeCoordGeom.AppendChild(curve.xml);
                    }
                }
            }
        }
        public List<Spiral> Spirals
        {
            get { return m_Spirals; }
            set 
            { 
                m_Spirals = value;
                if (m_Spirals.Count > 0)
                {
                    XmlElement xeCoordGeom = this.xml;

                    List<Spiral> spiralCol = this.m_Spirals;

                    foreach (XmlNode xn in xeCoordGeom.ChildNodes)
                    {
                        if (xn.Name == "Spiral")
                        {
                            xeCoordGeom.RemoveChild(xn);
                        }
                    }
                    foreach (Spiral spiral in spiralCol)
                    {
                        xeCoordGeom.AppendChild(spiral.xml);
                    }
                }
            }
        }
        public List<BaseElement> Elements
        {
            get { return m_Elements; }
            set 
            {
                // The mixed types keep their list order, so Line, Curve, Line stays in that order,
                // which the separate typed lists cannot express.
                m_Elements = value;
                if (m_Elements.Count > 0)
                {
                    XmlElement xeCoordGeom = this.xml;

                    List<BaseElement> baseElem = this.m_Elements;

                    for (int i = xeCoordGeom.ChildNodes.Count - 1; i >= 0; i--)
                    {
                        XmlNode xn = xeCoordGeom.ChildNodes[i];
                        // The three checks are independent, but a node matches at most one name,
                        // so each node is removed at most once. Only Line, Curve and Spiral are
                        // cleared; Chain and other children stay, and the new elements go after
                        // them.
                        if (xn.Name == "Line")
                        {
                            xeCoordGeom.RemoveChild(xn);
                        }
                        if (xn.Name == "Curve")
                        {
                            xeCoordGeom.RemoveChild(xn);
                        }
                        if (xn.Name == "Spiral")
                        {
                            xeCoordGeom.RemoveChild(xn);
                        }
                    }
                    foreach (BaseElement elem in baseElem)
                    {
                        // The xml of any BaseElement is appended here; only Line, Curve and Spiral
                        // children are removed beforehand.
                        xeCoordGeom.AppendChild(elem.xml);
                    }
                }
            }
        }
    }
}
