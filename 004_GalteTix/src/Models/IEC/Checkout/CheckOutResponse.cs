/*
 * Maps the response to a checkout command: a wrapped list of full cadobject records, an info block
 * and the expandlevel attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Checkout
{
    [XmlRoot(ElementName = "response")]
    public class CheckOutResponse : AbstractIECResponse
    {
        [XmlAttribute(AttributeName = "expandlevel")]
        public string Expandlevel { get; set; }
        [XmlArray(ElementName = "cadobjectlist")]
        [XmlArrayItem(ElementName = "cadobject")]
        public List<CadObject> Cadobjectlist { get; set; }
        [XmlElement(ElementName = "info")]
        public Info Info { get; set; }

        /// <summary>
        /// The new modifier hides the base LoadFromXML so callers get a CheckOutResponse. Parsing
        /// itself is delegated to the generic base method.
        /// </summary>
        new public static CheckOutResponse LoadFromXML(string xmlStringContent)
        {
            return AbstractIECResponse.LoadFromXML<CheckOutResponse>(xmlStringContent);
        }
    }
}
