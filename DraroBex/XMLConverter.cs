using System.Xml;
using System.Xml.Linq;

namespace DraroBex
{
    public static class XMLConverter
    {
        /// <summary>The same XML as an XmlDocument, for the tree's XmlDataProvider.</summary>
        public static XmlDocument ToXmlDocument(XDocument document)
        {
            XmlDocument xml = new XmlDocument();
            using (XmlReader reader = document.CreateReader())
            {
                xml.Load(reader);
            }
            return xml;
        }
    }
}
