/*
 * Builds the createnew command: a <command> root whose base-class Cname is set to "createnew",
 * carrying a wrapped list of cadobjects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CreateNew
{
    [XmlRoot(ElementName = "command")]
    public class CreateNewQuery
        : AbstractIECQuery
    {
        [XmlArray(ElementName = "cadobjectlist")]
        [XmlArrayItem(ElementName = "cadobject")]
        public List<CadObject> Cadobjectlist { get; set; } = new List<CadObject>();

        public CreateNewQuery()
        {
            base.Cname = "createnew";
        }
    }
}
