/*
 * Wraps a LandXML StaEquation element whose attributes hold station values; the three numeric ones
 * use the invariant culture and read as 0 when absent, while staIncrement is plain text.
 */
using System;
using System.Xml;
using System.Globalization;

namespace LandXML
{
    class StaEquation : BaseElement
    {
        /// <summary>
        /// Creates the element without appending it; the caller must attach this.xml to a parent.
        /// </summary>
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
                    return Convert.ToDouble(this.xml.GetAttribute("staAhead"), CultureInfo.InvariantCulture);
                }
                return 0;
            }
            // Invariant culture keeps the stored text fixed: 1050.25 is written as "1050.25" even
            // where the decimal separator is a comma.
            set { this.xml.SetAttribute("staAhead", value.ToString(CultureInfo.InvariantCulture)); }
        }
        public double staBack
        {
            get
            {
                if (this.xml.HasAttribute("staBack"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("staBack"), CultureInfo.InvariantCulture);
                }
                return 0;
            }
            set { this.xml.SetAttribute("staBack", value.ToString(CultureInfo.InvariantCulture)); }
        }
        public double staInternal
        {
            get
            {
                if (this.xml.HasAttribute("staInternal"))
                {
                    return Convert.ToDouble(this.xml.GetAttribute("staInternal"), CultureInfo.InvariantCulture);
                }
                return 0;
            }
            set { this.xml.SetAttribute("staInternal", value.ToString(CultureInfo.InvariantCulture)); }
        }
        public string staIncrement
        {
            get
            {
                if (this.xml.HasAttribute("staIncrement"))
                {
                    return this.xml.GetAttribute("staIncrement");
                }
                // Returned verbatim, empty when absent; no numeric parsing is applied.
                return string.Empty;
            }
            set { this.xml.SetAttribute("staIncrement", value); }
        }
    }
}
