/*
 * Payload of the info element shared by all four reply models; which members are filled depends on
 * the reply. Most values are kept as raw strings, an inner info element recurses into InfoInner,
 * and the three settings blocks reuse the same Attribute item type. Absent scalar elements leave
 * their member null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

[XmlRoot(ElementName="info")]
public class Info
{ 

    [XmlElement(ElementName="info")] 
    public Info InfoInner { get; set; }

    /// <summary>
    /// A public field rather than a property; XmlSerializer binds it the same way.
    /// </summary>
    [XmlElement(ElementName="reason")]
    public string Reason;

    /// <summary>
    /// Wrapped list: each attribute item inside gsettings becomes one entry, and lsettings and
    /// othersettings below follow the same shape.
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

    [XmlElement(ElementName="datesettings")]
    public DateSettings Datesettings { get; set; }
    
    [XmlElement(ElementName="username")]
    public string Username { get; set; }
    
    [XmlElement(ElementName="userobjectid")]
    public string Userobjectid { get; set; }
    
    [XmlElement(ElementName="systemcasesensitivity")]
    public string Systemcasesensitivity { get; set; }
    
    [XmlElement(ElementName="searchmode")]
    public string Searchmode { get; set; }
    
    [XmlElement(ElementName="searchresult")]
    public SearchResult Searchresult { get; set; }
    
    [XmlElement(ElementName="activeModeler")]
    public string ActiveModeler { get; set; }
    
    /// <summary>
    /// Counts arrive as text and are not converted to numbers here.
    /// </summary>
    [XmlElement(ElementName="FileCurrentCount")]
    public string FileCurrentCount { get; set; }

    [XmlElement(ElementName="MetaCurrentCount")]
    public string MetaCurrentCount { get; set; }
    
    [XmlElement(ElementName="pageobjectdata")]
    public string Pageobjectdata { get; set; }
    
    [XmlElement(ElementName="services_info")]
    public string Services_info { get; set; }
    
    [XmlElement(ElementName="tenant")]
    public string Tenant { get; set; }

    [XmlElement(ElementName="securitymessage")]
    public string SecurityMessage { get; set; }

    [XmlElement(ElementName="securityreminder")]
    public string SecurityReminder { get; set; }
    
    [XmlElement(ElementName="cas_transient")]
    public string Cas_transient { get; set; }
    
    /// <summary>
    /// Uses the custom CadObjectList, so successlist and failurelist wrappers inside this element
    /// are read into their own lists.
    /// </summary>
    [XmlElement(ElementName="cadobjectlist")]
    public CadObjectList Cadobjectlist { get; set; }

    [XmlArray(ElementName = "relationshiplist")] 
    [XmlArrayItem(ElementName = "relationship")] 
    public List<Relationship> RelationshipList { get; set; }

    /// <summary>
    /// Items here are cadobject elements too, but they bind to CadObjectReference, a different type
    /// from the one CadObjectList uses.
    /// </summary>
    [XmlArray(ElementName="structure")] 
    [XmlArrayItem(ElementName = "cadobject")] 
    public List<CadObjectReference> Structure { get; set; }

    [XmlArray(ElementName = "countrylist")] 
    [XmlArrayItem(ElementName = "country")] 
    public List<object> CountryList { get; set; }
}
