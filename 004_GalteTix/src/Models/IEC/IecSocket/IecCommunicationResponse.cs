/*
 * Parses the client's <response> string, which holds a directory name, a file name and the
 * element's text, and throws a plain Exception for an empty reply.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.IecSocket
{
    [XmlRoot(ElementName = "response")]
    public class IecCommunicationResponse
    {
        [XmlAttribute(AttributeName = "dirname")]
        public string Dirname { get; set; }

        [XmlAttribute(AttributeName = "filename")]
        public string Filename { get; set; }

        [XmlText]
        public string Text { get; set; }


        public static IecCommunicationResponse LoadFromXML(string xmlStringContent)
        {
            // Null and "" throw here; whitespace-only text passes and fails later in LoadXml.
            if (string.IsNullOrEmpty(xmlStringContent))
            {
                throw new Exception("no response from IEC client");
            }

            // Malformed XML throws XmlException at LoadXml, before the serializer runs; a root
            // other than <response> makes Deserialize throw InvalidOperationException.
            var doc = new XmlDocument();
            doc.LoadXml(xmlStringContent);

            var serializer = new XmlSerializer(typeof(IecCommunicationResponse));

            using (var nodeReader = new XmlNodeReader(doc))
            {
                return (IecCommunicationResponse)serializer.Deserialize(nodeReader);
            }
        }
    }
}
