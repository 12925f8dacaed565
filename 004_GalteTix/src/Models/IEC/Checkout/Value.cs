/*
 * Maps a value element that can hold nested attribute elements or text. The text is read into
 * ContentText and written back inside a CDATA section.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Dassault.Systemes.FrameworkExtensions.Collection;
using GalteTix.Models.IEC.CheckIn;

namespace GalteTix.Models.IEC.Checkout
{
    [XmlRoot(ElementName = "value")]
    public class Value
    {
        [XmlElement(ElementName = "attribute")]
        public List<Attribute> Attribute { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Ignored by the serializer, so the text is written only through the Text property.
        /// </summary>
        [XmlIgnore]
        public string ContentText { get; set; }


        // Hack to keep "CDATA" section while deserialize
        // See : https://stackoverflow.com/questions/4125269/how-to-keep-cdata-after-deserialize-some-xml-to-an-object-then-serialize-back
        [XmlText]
        public XmlNode[] Text
        {
            get
            {
                // Create a cdata node.
                return new XmlNode[] { new XmlDocument().CreateCDataSection(this.ContentText) };
            }
            set
            {
                // A null array or a null first entry yields an empty string rather than null. Only
                // the first node's text is kept.
                if (value == null || value.GetOrNull(0) == null)
                {
                    this.ContentText = string.Empty;
                }
                else
                {
                    this.ContentText = value[0].Value;
                }
            }
        }

    }
}
