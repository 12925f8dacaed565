/*
 * Maps the nested XML inside a reply's info element to plain classes for XmlSerializer: settings
 * lists, date formats, server details and supported protocols. Info is the entry point. Its
 * children nest down to Attribute and Value, and a Value can hold further attributes, so the tree
 * can recurse. Fields and properties are both bound, and elements absent from the XML leave their
 * member null, false or zero.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Dassault.Systemes.FrameworkExtensions.Collection;

namespace GalteTix.Models.IEC.SetSecurityContext
{
    [XmlRoot(ElementName = "additionalinfo")]
    public class AdditionalInfo
    {
        [XmlElement(ElementName = "serverdetails")]
        public ServerDetails ServerDetails;

        /// <summary>
        /// Wrapped list: the protocol items sit inside a single supported_protocols element.
        /// </summary>
        [XmlArray(ElementName = "supported_protocols")]
        [XmlArrayItem(ElementName = "protocol")]
        public List<Protocol> Protocol;
    }

    /// <summary>
    /// Accepts both shapes of an attribute entry: name and value as child elements, or as XML
    /// attributes on the element itself. Whichever form the XML uses fills the matching member and
    /// leaves the other one empty.
    /// </summary>
    [XmlRoot(ElementName = "attribute")]
    public class Attribute
    {
        [XmlElement(ElementName = "value")]
        public Value Value;

        [XmlElement(ElementName = "name")]
        public string Name;

        [XmlAttribute(AttributeName = "name")]
        public string NameAttr;

        [XmlAttribute(AttributeName = "value")]
        public string ValueAttr { get; set; }

        /// <summary>
        /// Parsed as an XML boolean, so the text must be true, false, 1 or 0.
        /// </summary>
        [XmlElement(ElementName = "multivalue")]
        public bool Multivalue;

        /// <summary>
        /// Stays 0 when the maxlength attribute is absent.
        /// </summary>
        [XmlAttribute(AttributeName = "maxlength")]
        public int Maxlength;

        [XmlText]
        public string Text;

        [XmlElement(ElementName = "defaultvalue")]
        public string Defaultvalue;

        [XmlElement(ElementName = "range")]
        public string Range;
    }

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

    [XmlRoot(ElementName = "feature_list")]
    public class FeatureList
    {
        [XmlElement(ElementName = "mand_features")]
        public object MandFeatures;

        [XmlElement(ElementName = "optional_features")]
        public string OptionalFeatures;

        /// <summary>
        /// Parsed as an XML double, so text such as 1.5 is read the same way regardless of the
        /// current culture.
        /// </summary>
        [XmlAttribute(AttributeName = "protocol_version")]
        public double ProtocolVersion;

        [XmlText]
        public string Text;
    }

    [XmlRoot(ElementName = "gsettings")]
    public class GSettings
    {
        /// <summary>
        /// Unwrapped list: each attribute element directly under gsettings becomes one entry. The
        /// customattributes member below uses a wrapper element instead.
        /// </summary>
        [XmlElement(ElementName = "attribute")]
        public List<Attribute> Attribute;

        [XmlArray(ElementName = "customattributes")]
        [XmlArrayItem(ElementName = "attribute")]
        public List<Attribute> CustomAttributes;
    }

    [XmlRoot(ElementName = "info")]
    public class Info
    {
        [XmlElement(ElementName = "additionalinfo")]
        public AdditionalInfo Additionalinfo;

        [XmlElement(ElementName = "gsettings")]
        public GSettings Gsettings { get; set; }

        /// <summary>
        /// Wrapped list: attribute items sit inside an lsettings element. Othersettings uses the
        /// same layout.
        /// </summary>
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

        [XmlElement(ElementName = "systemcasesensitivity")]
        public string Systemcasesensitivity { get; set; }

        [XmlElement(ElementName = "pageobjectdata")]
        public object Pageobjectdata;

        [XmlElement(ElementName = "searchmode")]
        public string Searchmode { get; set; }

        [XmlElement(ElementName = "reason")]
        public string Reason;

        [XmlElement(ElementName = "activeModeler")]
        public string ActiveModeler { get; set; }

        [XmlElement(ElementName = "services_info")]
        public string Services_info { get; set; }

        [XmlElement(ElementName = "tenant")]
        public string Tenant { get; set; }
    }

    [XmlRoot(ElementName = "protocol")]
    public class Protocol
    {
        [XmlElement(ElementName = "name")]
        public string Name;

        /// <summary>
        /// Unwrapped: every feature_list child of protocol is added, so one protocol can list
        /// several feature sets.
        /// </summary>
        [XmlElement(ElementName = "feature_list")]
        public List<FeatureList> FeatureList;
    }

    [XmlRoot(ElementName = "serverdetails")]
    public class ServerDetails
    {
        [XmlArray(ElementName = "schema")]
        [XmlArrayItem(ElementName = "attribute")]
        public List<Attribute> Schema;

        [XmlElement(ElementName = "dateformat")]
        public string Dateformat;

        [XmlElement(ElementName = "currency")]
        public string Currency;

        [XmlElement(ElementName = "thousandseparator")]
        public string Thousandseparator;

        [XmlElement(ElementName = "decimalseparator")]
        public string Decimalseparator;

        [XmlElement(ElementName = "negativesign")]
        public string Negativesign;
    }

    [XmlRoot(ElementName = "value")]
    public class Value
    {
        [XmlElement(ElementName = "attribute")]
        public List<Attribute> Attribute { get; set; }

        /// <summary>
        /// Not bound directly. Text below carries the element's text content into and out of this
        /// property.
        /// </summary>
        [XmlIgnore]
        public string ContentText { get; set; }

        /// <summary>
        /// Typed as XmlNode[] so that writing produces a CDATA section around ContentText. On
        /// reading, only the first node's Value is kept; when GetOrNull(0) yields null, ContentText
        /// becomes empty. The getter builds a new XmlDocument on each call.
        /// </summary>
        [XmlText]
        public XmlNode[] Text
        {
            get => new[] { new System.Xml.XmlDocument().CreateCDataSection(this.ContentText) };
            set => ContentText = value?.GetOrNull(0) == null ? string.Empty : value[0].Value;
        }

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
    }
}
