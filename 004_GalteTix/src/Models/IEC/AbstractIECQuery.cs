/*
 * Base for commands sent as XML. Subclasses add their own attributes and root element, and ToXML
 * turns the whole object into an XML string that carries the shared cse, iid, ver, cname and
 * csever attributes.
 */
using System.IO;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC
{
    public abstract class AbstractIECQuery
    {
        [XmlAttribute(AttributeName = "cse")]
        public string Cse { get; set; } = "ESXUPS";

        [XmlAttribute(AttributeName = "iid")]
        public string Iid { get; set; } = "ESX";

        [XmlAttribute(AttributeName = "ver")]
        public string Ver { get; set; } = "R425HF3"; //Max HF version

        [XmlAttribute(AttributeName = "cname")]
        public string Cname { get; set; } = string.Empty;

        [XmlAttribute(AttributeName = "csever")]
        public string Csever { get; set; } = "R425HF3"; //UPS version

        /// <summary>
        /// Serializes with the runtime type so that subclass attributes and XmlRoot apply. Mapping
        /// the empty prefix to the empty namespace keeps the xsi and xsd declarations off the root
        /// element.
        /// </summary>
        public virtual string ToXML()
        {
            XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
            using (StringWriter textWriter = new StringWriter())
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                xmlSerializer.Serialize(textWriter, this, ns);
                return textWriter.ToString();
            }
        }
    }
}
