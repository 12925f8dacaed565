/*
 * Adds no members; its constructor only presets the inherited Cname to logout.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.Queries;

[XmlRoot(ElementName="command")]
public class LogoutQuery : AbstractIECQuery
{
    public LogoutQuery()
    {
        Cname = "logout";
    }
}
