/*
 * Command model with no members of its own; its constructor presets the inherited Cname to
 * progressstatus.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.Queries;

[XmlRoot(ElementName = "command")]
public class ProgressStatusQuery : AbstractIECQuery
{
    public ProgressStatusQuery()
    {
        Cname = "progressstatus";
    }
}
