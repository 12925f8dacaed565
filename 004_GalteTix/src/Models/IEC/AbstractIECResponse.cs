/*
 * Base for XML replies. The common reply attributes are bound here, IsSuccess reads the result
 * attribute, and LoadFromXML builds any subclass from reply text. The text is first parsed into an
 * XmlDocument and then deserialized from that tree. When the debug setting is on, nodes that the
 * target type does not map are written to the debug log.
 */
using System.Xml;
using System.Xml.Serialization;
using GalteTix.Controllers.Internals;
using GalteTix.Properties;

namespace GalteTix.Models.IEC
{
    [XmlRoot(ElementName = "response")]
    public abstract class AbstractIECResponse
    {
        [XmlAttribute(AttributeName = "errorcode")]
        public string Errorcode;

        [XmlAttribute(AttributeName = "cname")]
        public string Cname { get; set; }

        [XmlAttribute(AttributeName = "iid")]
        public string Iid { get; set; }

        [XmlAttribute(AttributeName = "result")]
        public string Result { get; set; }

        [XmlAttribute(AttributeName = "cse")]
        public string Cse { get; set; }

        [XmlAttribute(AttributeName = "csever")]
        public string Csever { get; set; }

        [XmlAttribute(AttributeName = "ver")]
        public string Ver { get; set; }

        /// <summary>
        /// Case-insensitive, so a result of "Success" or "SUCCESS" counts. A missing result
        /// attribute leaves Result null and gives false.
        /// </summary>
        public virtual bool IsSuccess()
        {
            return this.Result?.ToLowerInvariant() == "success";
        }

        public static T LoadFromXML<T>(string xmlStringContent) where T : AbstractIECResponse
        {
            //Requirement step to avoid serializer issue in some case : like : <pageobjectdata type="binparts" value="xxxxxxx" />
            XmlDocument doc = new XmlDocument();
            // Malformed XML throws here, before any deserialization starts.
            doc.LoadXml(xmlStringContent);

            T result;
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            if (Settings.Default.TALTATODebugMode)
            {
                // Without this handler, XmlSerializer skips unmapped elements and attributes
                // silently.
                serializer.UnknownNode += Serializer_UnknownNode;
            }

            using (var reader = new XmlNodeReader(doc))
            {
                result = (T)serializer.Deserialize(reader);

                if (Settings.Default.TALTATODebugMode)
                {
                    serializer.UnknownNode -= Serializer_UnknownNode;
                }

                return result;
            }
        }

        private static void Serializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            // Reads cname from the partly built object when it is an AbstractIECResponse, and
            // otherwise falls back to "unknown".
            ConnectorLogger.GetLogger().Debug(
                $"Missing XML part during unserialize process in query from query: {(e?.ObjectBeingDeserialized as AbstractIECResponse)?.Cname ?? "unknown"} NodeType: {e.NodeType}, Name: {e.Name}");
        }
    }
}
