/*
 * Binds one <row> of a search result, taking some fields from XML attributes and others from child
 * elements.
 */
using System;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding
{
    [XmlRoot(ElementName = "row")]
    public class Row
    {
        /// <summary>
        /// Name, title and type can each arrive twice, as a lower-case attribute (NameAttr,
        /// TitleAttr, TypeAttr) and as a capitalized child element (Name, Title, Type); both are
        /// read and kept apart.
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string NameAttr { get; set; }
        [XmlAttribute(AttributeName = "title")]
        public string TitleAttr { get; set; }
        [XmlAttribute(AttributeName = "type")]
        public string TypeAttr { get; set; }

        /// <summary>
        /// Element names are matched case-sensitively, so &lt;alerts&gt; would not fill Alerts;
        /// most children here are capitalized, while created, modified and preview are lower case.
        /// </summary>
        [XmlElement(ElementName = "Alerts")]
        public string Alerts { get; set; }

        [XmlAttribute(AttributeName = "cadtype")]
        public string Cadtype { get; set; }

        /// <summary>
        /// Timestamps stay raw strings, with no date format applied or checked.
        /// </summary>
        [XmlElement(ElementName = "created")]
        public string Created { get; set; }

        [XmlElement(ElementName = "Description")]
        public string Description { get; set; }

        [XmlAttribute(AttributeName = "latestversion")]
        public string Latestversion { get; set; }

        [XmlElement(ElementName = "Lock")]
        public string Lock { get; set; }

        [XmlElement(ElementName = "LockedBy")]
        public string LockedBy { get; set; }

        [XmlAttribute(AttributeName = "lockinfo")]
        public string Lockinfo { get; set; }

        [XmlElement(ElementName = "modified")]
        public string Modified { get; set; }

        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "oid")]
        public string Oid { get; set; }

        [XmlElement(ElementName = "Organization")]
        public string Organization { get; set; }

        [XmlElement(ElementName = "Owner")]
        public string Owner { get; set; }

        [XmlElement(ElementName = "preview")]
        public string Preview { get; set; }

        [XmlElement(ElementName = "Project")]
        public string Project { get; set; }

        [XmlAttribute(AttributeName = "readAccess")]
        public string ReadAccess { get; set; }

        /// <summary>
        /// Rev is a child element, separate from the revision attribute read into Revision.
        /// </summary>
        [XmlElement(ElementName = "Rev")]
        public string Rev { get; set; }

        [XmlAttribute(AttributeName = "revision")]
        public string Revision { get; set; }

        [XmlAttribute(AttributeName = "rowid")]
        public string Rowid { get; set; }

        [XmlElement(ElementName = "State")]
        public string State { get; set; }

        [XmlElement(ElementName = "Title")]
        public string Title { get; set; }

        [XmlElement(ElementName = "Type")]
        public string Type { get; set; }

        /// <summary>
        /// Ver, like Rev, is element text, distinct from the latestversion attribute.
        /// </summary>
        [XmlElement(ElementName = "Ver")]
        public string Ver { get; set; }
    }
}
