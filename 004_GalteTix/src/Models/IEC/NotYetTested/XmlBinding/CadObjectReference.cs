/*
 * Recursive node of a structure tree: nested cadobject children bind back into this same type
 * through Cadobject, so the tree can be any depth, and each node may carry one relationship
 * element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

[XmlRoot(ElementName="cadobject")]
public class CadObjectReference
{ 
    [XmlAttribute(AttributeName="cadid")]
    public string Cadid { get; set; }
    
    [XmlAttribute(AttributeName="firstentry")]
    public string FirstEntry { get; set; }
    
    [XmlAttribute(AttributeName="phid")]
    public string Phid { get; set; }
    
    [XmlAttribute(AttributeName="type")]
    public string Type { get; set; }
    
    [XmlAttribute(AttributeName="dirname")]
    public string Dirname { get; set; }
    
    /// <summary>
    /// Unwrapped: each direct cadobject child is one entry, and grandchildren land in that entry's
    /// own list.
    /// </summary>
    [XmlElement(ElementName="cadobject")]
    public List<CadObjectReference> Cadobject { get; set; }

    [XmlElement(ElementName="relationship")]
    public RelationshipReference Relationship { get; set; }
    
    [XmlAttribute(AttributeName="childrenprocessed")]
    public string Childrenprocessed { get; set; }
}
