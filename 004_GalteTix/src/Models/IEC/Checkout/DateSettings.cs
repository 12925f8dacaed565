/*
 * Holds the three date format strings reported inside info. They are kept as text and never
 * applied in this class.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Checkout
{
    [XmlRoot(ElementName = "datesettings")]
    public class DateSettings
    {
        [XmlElement(ElementName = "bpsdisplayformat")]
        public string Bpsdisplayformat { get; set; }
        [XmlElement(ElementName = "inputdateformat")]
        public string Inputdateformat { get; set; }
        [XmlElement(ElementName = "outputdateformat")]
        public string Outputdateformat { get; set; }
    }
}
