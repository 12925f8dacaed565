/*
 * Reads the reply to createnew: an expandlevel attribute, a top-level cadobject list and an info
 * block that holds its own separate cadobject list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CreateNew
{
    [XmlRoot(ElementName = "response")]
    public class CreateNewResponse
        : AbstractIECResponse
    {
        [XmlAttribute(AttributeName = "expandlevel")]
        public string Expandlevel { get; set; }

        [XmlArray(ElementName = "cadobjectlist")]
        [XmlArrayItem(ElementName = "cadobject")]
        public List<CadObject> Cadobjectlist { get; set; }

        [XmlElement(ElementName = "info")]
        public Info Info { get; set; }

        /// <summary>
        /// Hides the base LoadFromXML with new and passes its own type to the generic base loader,
        /// so callers get a typed CreateNewResponse.
        /// </summary>
        public static new CreateNewResponse LoadFromXML(string xmlStringContent)
        {
            return AbstractIECResponse.LoadFromXML<CreateNewResponse>(xmlStringContent);
        }
    }
}
