using System;
using System.Xml;

namespace LandXML
{
    class StaEquation : BaseElement
    {
        public StaEquation(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            this.xml = xmlDoc.CreateElement("StaEquation");
        }

        public double staAhead
        {
            get
            {
                if (this.xml.HasAttribute("staAhead"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("staAhead"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("staAhead", value.ToString()); }
        }
        public double staBack
        {
            get
            {
                if (this.xml.HasAttribute("staBack"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("staBack"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("staBack", value.ToString()); }
        }
        public double staInternal
        {
            get
            {
                if (this.xml.HasAttribute("staInternal"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("staInternal"));
                }
                return 0;
            }
            set { this.xml.SetAttribute("staInternal", value.ToString()); }
        }
        public string staIncrement
        {
            get
            {
                if (this.xml.HasAttribute("staIncrement"))
                {
                    return this.xml.GetAttribute("staIncrement");
                }
                return string.Empty;
            }
            set { this.xml.SetAttribute("staIncrement", value); }
        }
    }
}
