/*
 * Reads a change-settings reply: a "response" root whose setting children fill Settinglist, which
 * starts empty, so it stays empty rather than null when none arrive.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.ChangeSettings
{
    [XmlRoot(ElementName = "response")]
    public class ChangeSettingsResponse : AbstractIECResponse
    {
        [XmlElement(ElementName = "setting")]
        public List<Setting> Settinglist { get; set; } = new List<Setting>();

        /// <summary>
        /// Delegates to the inherited generic loader with this type as argument.
        /// </summary>
        public static ChangeSettingsResponse LoadFromXML(string xmlStringContent)
        {
            return LoadFromXML<ChangeSettingsResponse>(xmlStringContent);
        }
    }
}
