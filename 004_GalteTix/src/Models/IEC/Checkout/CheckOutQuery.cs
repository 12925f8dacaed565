/*
 * Builds the checkoutEx command under a command root: a wrapped cadobjectlist of references plus
 * mode and expansion attributes.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace GalteTix.Models.IEC.Checkout
{
    [XmlRoot(ElementName = "command")]
    public class CheckOutQuery : AbstractIECQuery
    {
        [XmlArray(ElementName = "cadobjectlist")]
        [XmlArrayItem(ElementName = "cadobject")]
        public List<CadObjectReference> Cadobjectlist { get; set; } = new List<CadObjectReference>();

        [XmlAttribute(AttributeName = "mode")]
        public string Mode { get; set; }
        [XmlAttribute(AttributeName = "expandrel")]
        public string Expandrel { get; set; }
        [XmlAttribute(AttributeName = "expandlevel")]
        public string Expandlevel { get; set; }

        [XmlAttribute(AttributeName = "getfolderinfo")]
        public string Getfolderinfo { get; set; } = "true";

        public CheckOutQuery()
        {
            this.Cname = "checkoutEx";
        }
    }
}
