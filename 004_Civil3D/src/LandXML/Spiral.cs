/*
 * Builds and reads a LandXML Spiral element in an XmlDocument without keeping values of its own.
 * Every scalar property reads or writes an attribute of the wrapped element, and Start, End and PI
 * attach child point elements to it. The element is either appended to a parent at construction or
 * left detached for the caller to place. Setting a nonzero finite radiusStart or radiusEnd also
 * writes rot, so the radius assigned last decides the rotation.
 */
using System;
using System.Xml;
using System.Globalization;

namespace LandXML
{
    class Spiral:BaseElement
    {
        /// <summary>
        /// Wrappers for the child point elements; each stays null until its property is first
        /// assigned.
        /// </summary>
        private Start m_Start;
        private End m_End;
        private PI m_PI;
        /// <summary>
        /// Same element as the inherited xml member; the child setters append to it.
        /// </summary>
        private XmlElement m_xe;
        private XmlDocument m_xmlDoc;
        /// <summary>
        /// Creates the Spiral element and appends it to xeParent at once, so it is in the parent as
        /// soon as the object exists.
        /// </summary>
        public Spiral(ref XmlDocument xmlDoc, ref XmlElement xeParent)
        {
            m_xmlDoc = xmlDoc;
            this.XmlDoc = xmlDoc;
            m_xe = this.xml = xmlDoc.CreateElement("Spiral");
            xeParent.AppendChild(m_xe);
        }
        /// <summary>
        /// Creates the Spiral element without a parent; the caller must append this.xml for it to
        /// become part of the document.
        /// </summary>
        public Spiral(ref XmlDocument xmlDoc)
        {
            m_xmlDoc = xmlDoc;
            this.XmlDoc = xmlDoc;
            m_xe = this.xml = xmlDoc.CreateElement("Spiral");
        }

        public Start Start
        {
            get { return m_Start; }
            set
            {
                // Only the first assignment appends value.xml; a later one only replaces the
                // stored reference, and the element appended first stays in the XML. A null value
                // on the first assignment throws when value.xml is read.
                if (this.m_Start == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_Start = value;
            }
        }
        public End End
        {
            get { return m_End; }
            set
            {
                // Same append-once rule as Start.
                if (this.m_End == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_End = value;
            }
        }
        public PI PI
        {
            get { return m_PI; }
            set
            {
                // Same append-once rule as Start.
                if (this.m_PI == null)
                {
                    m_xe.AppendChild(value.xml);
                }
                m_PI = value;
            }
        }
        public double length
        {
            get
            {
                // Parsed and written with the invariant culture, so 12.5 is stored as "12.5"
                // whatever the machine's locale.
                if (this.xml.HasAttribute("length"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("length"), CultureInfo.InvariantCulture);
                }
                return 0;
            }
            set { this.xml.SetAttribute("length", value.ToString(CultureInfo.InvariantCulture)); }
        }
        public double radiusEnd
        {
            get
            {
                if (this.xml.HasAttribute("radiusEnd"))
                {
                    // The text INF maps to PositiveInfinity; an absent attribute gives 0, not
                    // infinity.
                    if (this.xml.GetAttribute("radiusEnd") == "INF")
                    {
                        return Double.PositiveInfinity;
                    }
                    return Convert.ToDouble(this.xml.GetAttribute("radiusEnd"));
                }
                return 0;
            }
            set
            {
                // PositiveInfinity is written as INF so the getter can read it back; any other
                // value goes through ToString.
                if (value == Double.PositiveInfinity)
                {
                    this.xml.SetAttribute("radiusEnd", "INF");
                }
                else
                {
                    this.xml.SetAttribute("radiusEnd", value.ToString());
                }
                // A finite radius also sets rot from its sign: 300 gives cw, -300 gives ccw, and 0
                // leaves rot unchanged; INF never touches rot.
                if (this.xml.GetAttribute("radiusEnd") != "INF")
                {
                    if (value > 0)
                    {
                        this.rot = "cw";
                    }
                    if (value < 0)
                    {
                        this.rot = "ccw";
                    }
                }
            }
        }
        /// <summary>
        /// Works like radiusEnd, and both setters write rot, so the last nonzero finite radius
        /// wins: radiusStart = 200 then radiusEnd = -150 leaves rot = ccw.
        /// </summary>
        public double radiusStart
        {
            get
            {
                if (this.xml.HasAttribute("radiusStart"))
                {
                    if (this.xml.GetAttribute("radiusStart") == "INF")
                    {
                        return Double.PositiveInfinity;
                    }
                    return Convert.ToDouble(this.xml.GetAttribute("radiusStart"));
                }
                return 0;
            }
            set
            {
                if (value == Double.PositiveInfinity)
                {
                    this.xml.SetAttribute("radiusStart", "INF");
                }
                else
                {
                    this.xml.SetAttribute("radiusStart", value.ToString());
                }
                if (this.xml.GetAttribute("radiusStart") != "INF")
                {
                    if (value > 0)
                    {
                        this.rot = "cw";
                    }
                    if (value < 0)
                    {
                        this.rot = "ccw";
                    }
                }
            }
        }
        public string rot
        {
            // Empty string when absent; otherwise whatever was stored last, directly or through a
            // radius setter.
            get
            {
                if (this.xml.HasAttribute("rot"))
                {
                    return this.xml.GetAttribute("rot");
                }
                return string.Empty;
            }
            set { this.xml.SetAttribute("rot", value); }
        }
        public string spiType
        {
            // Stored and returned as raw text, with no check of allowed values.
            get
            {
                if (this.xml.HasAttribute("spiType"))
                {
                    return this.xml.GetAttribute("spiType");
                }
                return string.Empty;
            }
            set { this.xml.SetAttribute("spiType", value); }
        }
        public double chord
        {
            // From here on each numeric property follows one pattern: an absent attribute reads as
            // 0, so an unset value and a stored 0 look the same.
            get
            {
                if (this.xml.HasAttribute("chord"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("chord"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("chord", value.ToString()); }
        }
        public double constant
        {
            get
            {
                if (this.xml.HasAttribute("constant"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("constant"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("constant", value.ToString()); }
        }
        public double dirEnd
        {
            get
            {
                if (this.xml.HasAttribute("dirEnd"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("dirEnd"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("dirEnd", value.ToString()); }
        }
        public double dirStart
        {
            get
            {
                if (this.xml.HasAttribute("dirStart"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("dirStart"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("dirStart", value.ToString()); }
        }
        public double theta
        {
            get
            {
                if (this.xml.HasAttribute("theta"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("theta"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("theta", value.ToString()); }
        }
        public double totalY
        {
            get
            {
                if (this.xml.HasAttribute("totalY"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("totalY"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("totalY", value.ToString()); }
        }
        public double totalX
        {
            get
            {
                if (this.xml.HasAttribute("totalX"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("totalX"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("totalX", value.ToString()); }
        }
        public double staStart
        {
            get
            {
                if (this.xml.HasAttribute("staStart"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("staStart"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("staStart", value.ToString()); }
        }
        /// <summary>
        /// tanLong and tanShort are plain stored values; nothing here derives them from length or
        /// the radii, so the caller keeps them consistent.
        /// </summary>
        public double tanLong
        {
            get
            {
                if (this.xml.HasAttribute("tanLong"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("tanLong"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("tanLong", value.ToString()); }
        }
        public double tanShort
        {
            get
            {
                if (this.xml.HasAttribute("tanShort"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("tanShort"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("tanShort", value.ToString()); }
        }
    }
}
