/*
 * Models a change-settings command: a "command" root holding setting elements repeated directly
 * beneath it, with no wrapping list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.ChangeSettings
{
    [XmlRoot(ElementName = "command")]
    public class ChangeSettingsQuery : AbstractIECQuery
	{
		[XmlElement(ElementName = "setting")]
		public List<Setting> Settinglist { get; set; } = new List<Setting>();

		public ChangeSettingsQuery()
		{
			// The parameterless constructor runs on both creation and deserialization, so Cname
			// always starts as this value.
			Cname = "changesettings";
		}
	}
}
