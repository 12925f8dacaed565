/*
 * Serializes a <request> carrying a directory name and a file name as XML attributes into a
 * string.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.IecSocket
{
    [XmlRoot(ElementName = "request")]
    public class IecCommunicationQuery
    {
        [XmlAttribute(AttributeName = "dirname")]
        public string Dirname { get; set; }
        [XmlAttribute(AttributeName = "filename")]
        public string Filename { get; set; }

        public virtual string ToXml()
        {
            var serializer = new XmlSerializer(typeof(IecCommunicationQuery));
            using (var stringWriter = new StringWriter())
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops the serializer from adding
                // xmlns:xsi and xmlns:xsd declarations to the root.
                ns.Add("", "");
                serializer.Serialize(stringWriter, this, ns);
                // StringWriter reports UTF-16, so the XML declaration says encoding="utf-16".
                return stringWriter.ToString();
            }
        }
    }
}
