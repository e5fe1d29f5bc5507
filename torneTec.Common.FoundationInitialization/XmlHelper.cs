using System.Xml;

namespace torneTec.Common.FoundationInitialization
{
    /// <summary>Reads values out of XML nodes; a missing node or attribute gives an empty string.</summary>
    public static class XmlHelper
    {
        public static string GetElementValue(XmlNode node)
        {
            return node != null ? node.InnerText.Trim() : string.Empty;
        }

        public static string GetAttributeValue(XmlNode node, string name)
        {
            XmlNode attribute = node?.Attributes?.GetNamedItem(name);
            return attribute != null ? attribute.Value : string.Empty;
        }

        /// <summary>XPath queries.</summary>
        public static class Queries
        {
            /// <summary>The child elements of the name, whatever their namespace.</summary>
            public static string LocalNode(string name)
            {
                return "*[local-name()='" + name + "']";
            }
        }
    }
}
