/*
 * Binds a <searchresult> page: row elements placed directly under the root, with name, first, last
 * and total attributes kept as unparsed strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding
{
    [XmlRoot(ElementName = "searchresult")]
    public class SearchResult
    {
        [XmlAttribute(AttributeName = "first")]
        public string First { get; set; }
        [XmlAttribute(AttributeName = "last")]
        public string Last { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        /// <summary>
        /// No wrapper element; each &lt;row&gt; child becomes one Row.
        /// </summary>
        [XmlElement(ElementName = "row")]
        public List<Row> Row { get; set; }
        [XmlAttribute(AttributeName = "total")]
        public string Total { get; set; }
    }
}
