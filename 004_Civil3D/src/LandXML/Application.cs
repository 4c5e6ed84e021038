/*
 * Describes the producing application as an unattached Application element whose four properties
 * map directly onto attributes of the same names. The caller must append xml to the document tree.
 */
using System.Xml;

namespace LandXML
{
    class Application : BaseElement
    {
        public Application(ref XmlDocument xmlDoc)
            :base()
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Application");
        }
        public string manufacturer
        {
            get
            {
                // Like the other getters here, this returns an empty string both when the
                // attribute is missing and when it is present but empty, so the two cases cannot
                // be told apart.
                if (xml.HasAttribute("manufacturer"))
                {
                    return xml.GetAttribute("manufacturer");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("manufacturer", value); }
        }
        public string version
        {
            get
            {
                if (xml.HasAttribute("version"))
                {
                    return xml.GetAttribute("version");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("version", value); }
        }
        public string manufacturerURL
        {
            get
            {
                if (xml.HasAttribute("manufacturerURL"))
                {
                    return xml.GetAttribute("manufacturerURL");
                }
                return string.Empty;
            }
            set { xml.SetAttribute("manufacturerURL", value); }
        }
        public string timeStamp
        {
            get
            {
                if (xml.HasAttribute("timeStamp"))
                {
                    return xml.GetAttribute("timeStamp");
                }
                return string.Empty;
            }
            // The time stamp is stored as the text given. No date parsing or formatting happens
            // here.
            set { xml.SetAttribute("timeStamp", value); }
        }
    }
}
