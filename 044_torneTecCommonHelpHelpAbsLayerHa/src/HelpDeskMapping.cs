/*
 * Gives XmlSerializer the shape of a help mapping document. Each plural class (Products, Versions,
 * Destinations, JumpMappings) wraps one array whose items appear as repeated direct child elements
 * named by XmlElement. Scalar values are XML attributes, and the media collection is a polymorphic
 * array whose element names choose the subclass. Reading a document walks down from
 * HelpDeskMapping through Product and Version, then to either Destination and JumpMapping or
 * MediaElement.
 */
using System;
using System.Xml.Serialization;

namespace torneTec.Common.Help.HelpAbsLayerHandler
{
    /// <summary>
    /// One help mapping: the products with their versions, each version with its help destinations
    /// (domain, file, jump mappings) and its media collection.
    /// </summary>
    [Serializable]
    public class HelpDeskMapping
    {
        public Products Products { get; set; }
    }

    [Serializable]
    public class Products
    {
        /// <summary>
        /// XmlElement on an array puts each Product element directly under Products, with no extra
        /// wrapper per item.
        /// </summary>
        [XmlElement("Product")]
        public Product[] Product { get; set; }
    }

    [Serializable]
    public class Product
    {
        [XmlAttribute]
        public string Name { get; set; }

        public Versions Versions { get; set; }
    }

    [Serializable]
    public class Versions
    {
        [XmlElement("Version")]
        public Version[] Version { get; set; }
    }

    [Serializable]
    public class Version
    {
        /// <summary>
        /// The attribute must parse as an unsigned integer, so a negative or non-numeric Major or
        /// Minor makes deserialization fail.
        /// </summary>
        [XmlAttribute]
        public uint Major { get; set; }

        [XmlAttribute]
        public uint Minor { get; set; }

        /// <summary>
        /// The attribute text must match one of the enum's serialized names, or deserialization
        /// fails.
        /// </summary>
        [XmlAttribute]
        public HelpDeskTypeType HelpDeskType { get; set; }

        [XmlAttribute]
        public LanguageType Language { get; set; }

        public Destinations Destinations { get; set; }

        /// <summary>
        /// With no XmlArray name, the array is read from a MediaCollection element. Each child's
        /// element name picks its type: a ShellExecute child becomes MediaElementShellExecute, and
        /// an OpenInternet child becomes MediaElementOpenInternet.
        /// </summary>
        [XmlArrayItem("ShellExecute", typeof(MediaElementShellExecute))]
        [XmlArrayItem("OpenInternet", typeof(MediaElementOpenInternet))]
        public MediaElement[] MediaCollection { get; set; }
    }

    [Serializable]
    public class Destinations
    {
        [XmlElement("Destination")]
        public Destination[] Destination { get; set; }
    }

    [Serializable]
    public class Destination
    {
        [XmlAttribute]
        public string Domain { get; set; }

        [XmlAttribute]
        public string AbsPath { get; set; }

        [XmlAttribute]
        public string FileName { get; set; }

        public JumpMappings JumpMappings { get; set; }
    }

    [Serializable]
    public class JumpMappings
    {
        [XmlElement("JumpMapping")]
        public JumpMapping[] JumpMapping { get; set; }
    }

    [Serializable]
    public class JumpMapping
    {
        [XmlAttribute]
        public string SoftwareID { get; set; }

        [XmlAttribute]
        public string DocID { get; set; }

        [XmlAttribute]
        public string TopicTitle { get; set; }

        /// <summary>
        /// Read as an XML boolean ("true", "false", "1" or "0"), and false when the attribute is
        /// absent.
        /// </summary>
        [XmlAttribute]
        public bool Merge { get; set; }
    }

    [Serializable]
    public abstract class MediaElement
    {
        [XmlAttribute]
        public string Domain { get; set; }
    }

    [Serializable]
    public class MediaElementShellExecute : MediaElement
    {
        [XmlAttribute]
        public string Verb { get; set; }

        [XmlAttribute]
        public bool Show { get; set; }

        [XmlAttribute]
        public string AbsPath { get; set; }
    }

    [Serializable]
    public class MediaElementOpenInternet : MediaElement
    {
        [XmlAttribute]
        public string Url { get; set; }
    }
}
