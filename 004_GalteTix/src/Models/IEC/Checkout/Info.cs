/*
 * Maps an info element, the metadata block of a response. It covers user and session fields, three
 * settings lists of attribute entries, date formats, cadobject and relationship data, and a
 * structure tree. Scalar values are strings, so counts such as FileCurrentCount are not parsed.
 * Attribute resolves to the CheckIn class here because the file has no using System.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using GalteTix.Models.IEC.CheckIn;

namespace GalteTix.Models.IEC.Checkout
{
    [XmlRoot(ElementName = "info")]
    public class Info
    {
        /// <summary>
        /// An info element may contain another info element, which is mapped recursively to this
        /// same class.
        /// </summary>
        [XmlElement(ElementName = "info")]
        public Info InfoInner { get; set; }
        /// <summary>
        /// Each settings list is wrapped: a container element holds attribute children, one
        /// Attribute per child.
        /// </summary>
        [XmlArray(ElementName = "gsettings")]
        [XmlArrayItem(ElementName = "attribute")]
        public List<Attribute> Gsettings { get; set; }
        [XmlArray(ElementName = "lsettings")]
        [XmlArrayItem(ElementName = "attribute")]
        public List<Attribute> Lsettings { get; set; }
        [XmlArray(ElementName = "othersettings")]
        [XmlArrayItem(ElementName = "attribute")]
        public List<Attribute> Othersettings { get; set; }
        [XmlElement(ElementName = "datesettings")]
        public DateSettings Datesettings { get; set; }
        [XmlElement(ElementName = "username")]
        public string Username { get; set; }
        [XmlElement(ElementName = "userobjectid")]
        public string Userobjectid { get; set; }
        /// <summary>
        /// This is a public field rather than a property, but XmlSerializer maps both the same way.
        /// </summary>
        [XmlElement(ElementName = "reason")]
        public string Reason;
        [XmlElement(ElementName = "systemcasesensitivity")]
        public string Systemcasesensitivity { get; set; }
        [XmlElement(ElementName = "searchmode")]
        public string Searchmode { get; set; }
        [XmlElement(ElementName = "activeModeler")]
        public string ActiveModeler { get; set; }
        [XmlElement(ElementName = "FileCurrentCount")]
        public string FileCurrentCount { get; set; }
        [XmlElement(ElementName = "MetaCurrentCount")]
        public string MetaCurrentCount { get; set; }
        [XmlElement(ElementName = "pageobjectdata")]
        public string Pageobjectdata { get; set; }
        [XmlElement(ElementName = "services_info")]
        public string Services_info { get; set; }
        [XmlElement(ElementName = "tenant")]
        public string Tenant { get; set; }
        [XmlElement(ElementName = "securitymessage")]
        public string SecurityMessage { get; set; }
        [XmlElement(ElementName = "securityreminder")]
        public string SecurityReminder { get; set; }
        [XmlElement(ElementName = "cas_transient")]
        public string Cas_transient { get; set; }
        /// <summary>
        /// Uses CadObjectList's own ReadXml, so successlist and failurelist groups inside this
        /// element are split out from plain cadobjects.
        /// </summary>
        [XmlElement(ElementName = "cadobjectlist")]
        public CadObjectList Cadobjectlist { get; set; }
        [XmlArray(ElementName = "relationshiplist")]
        [XmlArrayItem(ElementName = "relationship")]
        public List<Relationship> RelationshipList { get; set; }
        /// <summary>
        /// Holds the root nodes of the structure tree. Their children hang off each
        /// CadObjectReference rather than this list.
        /// </summary>
        [XmlArray(ElementName = "structure")]
        [XmlArrayItem(ElementName = "cadobject")]
        public List<CadObjectReference> Structure { get; set; }
        [XmlArray(ElementName = "countrylist")]
        [XmlArrayItem(ElementName = "country")]
        public List<object> CountryList { get; set; }
    }
}
