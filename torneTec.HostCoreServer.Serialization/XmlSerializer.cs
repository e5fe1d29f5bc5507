/*
 * Maps a core serialization tree to XML and back. Reading loads the whole document into an
 * XmlDocument and walks it recursively, while writing streams the tree through an indenting
 * XmlWriter. Both directions use the same layout, with values and attributes carried as text.
 */
using System;
using System.IO;
using System.Xml;

namespace torneTec.HostCoreServer.Serialization
{
    /// <summary>Reads and writes a core serialization tree as XML.</summary>
    public interface IXmlSerializer
    {
        ICoreSerializeNode Read(TextReader reader);
        void Write(TextWriter writer, ICoreSerializeNode node);
    }

    /// <summary>
    /// A node is an XML element of the node's name; its attributes are XML attributes, each value
    /// element is a child &lt;Element Name="..."&gt;value&lt;/Element&gt; (the element's own attributes
    /// beside Name), each child node a child element. A node's Version other than 0 is the XML
    /// attribute Version.
    /// </summary>
    public class XmlSerializer : IXmlSerializer
    {
        private const string ElementTag = "Element";
        private const string VersionAttribute = "Version";

        public ICoreSerializeNode Read(TextReader reader)
        {
            XmlDocument document = new XmlDocument();
            document.Load(reader);
            ICoreSerializeNode root = new CoreSerializeNodeClass(document.DocumentElement.Name);
            Read(document.DocumentElement, root);
            return root;
        }

        private static void Read(XmlElement element, ICoreSerializeNode node)
        {
            foreach (XmlAttribute attribute in element.Attributes)
            {
                if (attribute.Name == VersionAttribute)
                {
                    // int.Parse uses the current culture and throws on a non-numeric Version.
                    // Version is not kept among the node's attributes.
                    node.Version = int.Parse(attribute.Value);
                    continue;
                }
                node.Attributes.Create(attribute.Name).Value = attribute.Value;
            }
            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement childElement = child as XmlElement;
                if (childElement == null)
                {
                    continue;
                }
                // A child counts as a value element only when it is named Element and has a Name
                // attribute. Any other element, including an Element without Name, becomes a child
                // node.
                if (childElement.Name == ElementTag && childElement.HasAttribute("Name"))
                {
                    ICoreSerializeElement valueElement = node.Elements.Create(childElement.GetAttribute("Name"));
                    // InnerText joins all text beneath the element, so any nested markup is
                    // flattened into the value.
                    valueElement.Value = childElement.InnerText;
                    foreach (XmlAttribute attribute in childElement.Attributes)
                    {
                        if (attribute.Name != "Name")
                        {
                            valueElement.Attributes.Create(attribute.Name).Value = attribute.Value;
                        }
                    }
                }
                else
                {
                    Read(childElement, node.Nodes.Create(childElement.Name));
                }
            }
        }

        public void Write(TextWriter writer, ICoreSerializeNode node)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            // Disposing the XmlWriter flushes it, and by default the caller's TextWriter is left
            // open.
            using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
            {
                Write(xmlWriter, node);
            }
        }

        private static void Write(XmlWriter writer, ICoreSerializeNode node)
        {
            writer.WriteStartElement(node.Name);
            // A version of 0 is not written, so such a node reads back without a Version
            // attribute.
            if (node.Version != 0)
            {
                writer.WriteAttributeString(VersionAttribute, node.Version.ToString());
            }
            foreach (ICoreSerializeAttribute attribute in node.Attributes)
            {
                // Values are written with Convert.ToString, so they read back as strings.
                writer.WriteAttributeString(attribute.Name, Convert.ToString(attribute.Value));
            }
            foreach (ICoreSerializeElement element in node.Elements)
            {
                writer.WriteStartElement(ElementTag);
                writer.WriteAttributeString("Name", element.Name);
                foreach (ICoreSerializeAttribute attribute in element.Attributes)
                {
                    writer.WriteAttributeString(attribute.Name, Convert.ToString(attribute.Value));
                }
                // The value text is written after the element's attributes, and Read takes it back
                // through InnerText.
                writer.WriteString(Convert.ToString(element.Value));
                writer.WriteEndElement();
            }
            foreach (ICoreSerializeNode child in node.Nodes)
            {
                Write(writer, child);
            }
            writer.WriteEndElement();
        }
    }
}
