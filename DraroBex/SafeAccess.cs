using System.Xml.Linq;

namespace DraroBex
{
    public static class SafeAccess
    {
        /// <summary>The attribute's value, or "" when the attribute is missing.</summary>
        public static string GetXMLValue(XAttribute attribute)
        {
            return attribute == null ? "" : attribute.Value;
        }
    }
}
