using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CadObjectDetails
{
    /* Definition of CadObject from IEC V4
        <cadobject action name title type description revision mxtype mxfilename dirname filename format filesize filedate filemodifydate wsversion checkinaccess cadorigin phid uuid parentid majorid objectmodified status bustype buscomments timestamp targetfilename deleteable afmdatapresent applicationstatus cadtype importable relationfetched childrenprocessed>
            <attribute/>
            <alertList/>
            <infoList/>
            <accessList>
                <access/>
            </accessList>
            <errors>
                <error code="" msg=""/>
            </errors>
            <warnings>
                <error code="" msg=""/>
            </warnings>
            <revisioninfolist>
                <revisioninfo index="" revision="" label="" currentversion="" latestversion="" autorecognized="" associatedcatitle="" lockstatus="" revisionaccess="" owneraccess="" nextversion="" overwriteaccess="" versionaccess="" copyaccess=""/>
                <accessList>
                    <access/>
                </accessList>
                <errors>
                    <error code="" msg=""/>
                </errors>
                <warnings>
                    <warning code="" msg=""/>
                </warnings>
            </revisioninfolist>
            <nonmappedattributes/>
        </cadobject>
     */

    /// <summary>
    /// Defines a cadobject as known from the IEC API of Catia V5     
    /// </summary>
    [XmlRoot(ElementName = "cadobject")]
    public class CadObject
    {
        #region Properties mapped to XML Elements

        /// <summary>
        /// A collection of all attributes the CAD object has, each kept whole as the element read
        /// </summary>
        [XmlAnyElement(Name = "attribute")]
        public List<XmlElement> Attribute { get; set; }

        /// <summary>
        /// More information needed for auto-recognitin indication.
        /// If the CAD object is for example an auto-fastener it might carry the value <shadow-to-captive> here.
        /// </summary>
        [XmlElement(ElementName = "Description")]
        public string Description { get; set; }

        /// <summary>
        /// The lock state of the CAD object read from the business tier
        /// </summary>
        [XmlElement(ElementName = "Lock")]
        public string Lock { get; set; }

        /// <summary>
        /// Information about that the object is locked by some generically undefined locker
        /// </summary>
        [XmlElement(ElementName = "LockedBy")]
        public string LockedBy { get; set; }

        /// <summary>
        /// Identifies the login name of the locker
        /// </summary>
        [XmlElement(ElementName = "LockedbyFullname")]
        public string LockedbyFullname { get; set; }

        /// <summary>
        /// The name of the CAD object. Note that this is often equal with the CAD object file name.
        /// </summary>
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// The compliant organization for example COMMON
        /// </summary>
        [XmlElement(ElementName = "Organization")]
        public string Organization { get; set; }

        /// <summary>
        /// The owner of the cad object, e.g the current user stored on the business tier (not BiO user!).
        /// </summary>
        [XmlElement(ElementName = "Owner")]
        public string Owner { get; set; }

        /// <summary>
        /// Stores information about the product this CAD object also really defines (if any)
        /// </summary>
        [XmlElement(ElementName = "PartNumber")]
        public string PartNumber { get; set; }

        /// <summary>
        /// Preview image of the CAD object
        /// </summary>
        [XmlElement(ElementName = "preview")]
        public string Preview { get; set; }

        /// <summary>
        /// The compliant project for example X76
        /// </summary>
        [XmlElement(ElementName = "Project")]
        public string Project { get; set; }

        /// <summary>
        /// A collection of all attributes regarding revisions of the Cad object
        /// </summary>
        [XmlArray("revisioninfolist"), XmlArrayItem("revisioninfo")]
        public List<RevisionInfo> Revisioninfolist { get; set; }
        // list has not to be initialized since the receiver should handled the null case

        /// <summary>
        /// The state of the CAD object read from the business tier
        /// </summary>
        [XmlElement(ElementName = "State")]
        public string State { get; set; }

        /// <summary>
        /// The status of the CAD object read from the business tier
        /// </summary>
        [XmlElement(ElementName = "Status")]
        public string Status { get; set; }

        /// <summary>
        /// Overwrite of the title attribute
        /// </summary>
        [XmlElement(ElementName = "Title")]
        public string Title { get; set; }

        /// <summary>
        /// Always empty
        /// </summary>
        [XmlElement(ElementName = "Type")]
        public string Type { get; set; }

        /// <summary>
        /// Element text, not the "revision" attribute; XmlSerializer leaves it null when the
        /// element is absent.
        /// </summary>
        [XmlElement(ElementName = "Ver")]
        public string Ver { get; set; }

        /// <summary>
        /// Element text kept apart from the "revision" attribute below; the two are not reconciled
        /// here.
        /// </summary>
        [XmlElement(ElementName = "Rev")]
        public string Rev { get; set; }
        #endregion

        #region Properties bound directly to XML Attributes

        /// <summary>
        /// <para>
        /// Either <i>insert</i> or <i>update</i>. Equivalent to the AddOrUpdate semantic found in many implementations of repository patterns
        /// </para>
        /// <para>
        /// Here update means that the object in the CAD system has already a mapping on the business Tier and was maybe already addedOrUpdated
        /// through that mapping.
        /// </para>
        /// <para>
        /// Here insert means the object was not existing yet.
        /// </para>
        /// </summary>
        [XmlAttribute(AttributeName = "action")]
        public string Action { get; set; }

        /// <summary>
        /// Any user defined comment
        /// </summary>
        [XmlAttribute(AttributeName = "description")]
        public string DescriptionAttr { get; set; }

        /// <summary>
        /// The lock state read from the CAD object via CAA, not from the business tier
        /// </summary>
        [XmlAttribute(AttributeName = "lock")]
        public string LockAttr { get; set; }

        /// <summary>
        /// Just repeated name
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string NameAttr { get; set; }

        /// <summary>
        /// The compliance organization of the user defined comments.
        /// </summary>
        [XmlAttribute(AttributeName = "organization")]
        public string OrganizationAttr { get; set; }

        /// <summary>
        /// The owner read from the CAD object via CAA, not from the business tier
        /// </summary>
        [XmlAttribute(AttributeName = "owner")]
        public string OwnerAttr { get; set; }

        /// <summary>
        /// The compliant project of the user defined comments
        /// </summary>
        [XmlAttribute(AttributeName = "project")]
        public string ProjectAttr { get; set; }

        /// <summary>
        /// The state read from the CAD Object via CAA, not from the business tier
        /// </summary>
        [XmlAttribute(AttributeName = "state")]
        public string StateAttr { get; set; }

        /// <summary>
        /// The status read from the CAD object via CAA, not from the business tier
        /// </summary>
        [XmlAttribute(AttributeName = "status")]
        public string StatusAttr { get; set; }

        /// <summary>
        /// Compliant object title (as defined on the business tier)
        /// </summary>
        [XmlAttribute(AttributeName = "title")]
        public string TitleAttr { get; set; }

        /// <summary>
        /// Compliant object type value (as defined on the business tier)
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public string TypeAttr { get; set; }

        /// <summary>
        /// Kept as a string like every attribute here, so any text the CAD side sends deserializes
        /// without a parse error; callers do their own conversion.
        /// </summary>
        [XmlAttribute(AttributeName = "autorecognized")]
        public string Autorecognized { get; set; }

        /// <summary>
        /// Absent attributes stay null, so callers must treat null as "not sent" rather than empty.
        /// </summary>
        [XmlAttribute(AttributeName = "branchid")]
        public string Branchid { get; set; }

        [XmlAttribute(AttributeName = "busid")]
        public string Busid { get; set; }

        /// <summary>
        /// XML attribute names are case sensitive: "busname" and "busName" are distinct attributes
        /// and fill separate properties.
        /// </summary>
        [XmlAttribute(AttributeName = "busname")]
        public string Busname { get; set; }

        /// <summary>
        /// Filled only from the camel case spelling "busName"; the lower case spelling goes to
        /// Busname above.
        /// </summary>
        [XmlAttribute(AttributeName = "busName")]
        public string BusName { get; set; }

        [XmlAttribute(AttributeName = "busrevision")]
        public string Busrevision { get; set; }

        [XmlAttribute(AttributeName = "bustype")]
        public string Bustype { get; set; }

        /// <summary>
        /// Also carried by CadObjectReference.Cadid, the value a detail query sends for this
        /// object.
        /// </summary>
        [XmlAttribute(AttributeName = "cadid")]
        public string Cadid { get; set; }

        [XmlAttribute(AttributeName = "cadorigin")]
        public string Cadorigin { get; set; }

        [XmlAttribute(AttributeName = "cadtype")]
        public string Cadtype { get; set; }

        /// <summary>
        /// Same attribute name as Relationship.CeStamp; both are held as plain text.
        /// </summary>
        [XmlAttribute(AttributeName = "ceStamp")]
        public string CeStamp { get; set; }

        [XmlAttribute(AttributeName = "checkinaccess")]
        public string Checkinaccess { get; set; }

        [XmlAttribute(AttributeName = "clonedfrom")]
        public string Clonedfrom { get; set; }

        [XmlAttribute(AttributeName = "connectedfolder")]
        public string Connectedfolder { get; set; }

        [XmlAttribute(AttributeName = "createversion")]
        public string Createversion { get; set; }

        [XmlAttribute(AttributeName = "cvid")]
        public string Cvid { get; set; }

        [XmlAttribute(AttributeName = "design")]
        public string Design { get; set; }

        [XmlAttribute(AttributeName = "designpolicy")]
        public string Designpolicy { get; set; }

        [XmlAttribute(AttributeName = "dirname")]
        public string Dirname { get; set; }

        [XmlAttribute(AttributeName = "download")]
        public string Download { get; set; }

        /// <summary>
        /// Held as raw text; no date format is parsed or checked here.
        /// </summary>
        [XmlAttribute(AttributeName = "filedate")]
        public string Filedate { get; set; }

        [XmlAttribute(AttributeName = "filemodified")]
        public string Filemodified { get; set; }

        /// <summary>
        /// The name of the file without any extension and without any path.
        /// </summary>
        [XmlAttribute(AttributeName = "filename")]
        public string Filename { get; set; }

        /// <summary>
        /// The relativ path wtihin the working directory.
        /// </summary>
        [XmlAttribute(AttributeName = "filenamepath")]
        public string Filenamepath { get; set; }

        /// <summary>
        /// Absolut path with file name
        /// </summary>
        [XmlAttribute(AttributeName = "filenamewithpath")]
        public string Filenamewithpath { get; set; }

        /// <summary>
        /// Origin of the file (local, server)
        /// </summary>
        [XmlAttribute(AttributeName = "fileSource")]
        public string FileSource { get; set; }

        /// <summary>
        /// Attribute "formatname", distinct from the "format" attribute named in the sample above,
        /// which no property here maps and XmlSerializer therefore drops.
        /// </summary>
        [XmlAttribute(AttributeName = "formatname")]
        public string Formatname { get; set; }

        [XmlAttribute(AttributeName = "hashcode")]
        public string Hashcode { get; set; }

        /// <summary>
        /// Compare with Uuidconflict below; the two names map two separate attributes.
        /// </summary>
        [XmlAttribute(AttributeName = "hasuuidconflict")]
        public string Hasuuidconflict { get; set; }

        [XmlAttribute(AttributeName = "isdownloadable")]
        public string Isdownloadable { get; set; }

        /// <summary>
        /// Boolean-like flags such as this one arrive as strings, so callers compare text rather
        /// than rely on bool parsing.
        /// </summary>
        [XmlAttribute(AttributeName = "islatestrevision")]
        public string Islatestrevision { get; set; }

        [XmlAttribute(AttributeName = "islatestrevlockable")]
        public string Islatestrevlockable { get; set; }

        [XmlAttribute(AttributeName = "islockable")]
        public string Islockable { get; set; }

        [XmlAttribute(AttributeName = "islocked")]
        public string Islocked { get; set; }

        [XmlAttribute(AttributeName = "ismodifiedobsolete")]
        public string Ismodifiedobsolete { get; set; }

        /// <summary>
        /// Object-level value; per-revision version data lives in Revisioninfolist.
        /// </summary>
        [XmlAttribute(AttributeName = "latestversion")]
        public string Latestversion { get; set; }

        [XmlAttribute(AttributeName = "lid")]
        public string Lid { get; set; }

        [XmlAttribute(AttributeName = "load")]
        public string Load { get; set; }

        [XmlAttribute(AttributeName = "localcheckout")]
        public string Localcheckout { get; set; }

        [XmlAttribute(AttributeName = "localstatus")]
        public string Localstatus { get; set; }

        /// <summary>
        /// Attribute "lockedby", separate from the "LockedBy" element mapped to the LockedBy
        /// property.
        /// </summary>
        [XmlAttribute(AttributeName = "lockedby")]
        public string Lockedby { get; set; }

        [XmlAttribute(AttributeName = "locker")]
        public string Locker { get; set; }

        [XmlAttribute(AttributeName = "majorid")]
        public string Majorid { get; set; }

        [XmlAttribute(AttributeName = "modificationstatus")]
        public string Modificationstatus { get; set; }

        [XmlAttribute(AttributeName = "modified")]
        public string Modified { get; set; }

        [XmlAttribute(AttributeName = "modifiedcadattributes")]
        public string Modifiedcadattributes { get; set; }

        /// <summary>
        /// Underscore name "mx_type" is its own attribute, separate from "mxtype" mapped to Mxtype.
        /// </summary>
        [XmlAttribute(AttributeName = "mx_type")]
        public string Mx_type { get; set; }

        /// <summary>
        /// Name of the Multi-CAD file name.
        /// </summary>
        [XmlAttribute(AttributeName = "mxfilename")]
        public string Mxfilename { get; set; }

        /// <summary>
        /// Either Native or MultiCAD file
        /// </summary>
        [XmlAttribute(AttributeName = "mxtype")]
        public string Mxtype { get; set; }

        /// <summary>
        /// Multi-CAD version
        /// </summary>
        [XmlAttribute(AttributeName = "mxversion")]
        public string Mxversion { get; set; }


        /// <summary>
        /// Raw text; no time format is applied here.
        /// </summary>
        [XmlAttribute(AttributeName = "objectcreated")]
        public string Objectcreated { get; set; }

        /// <summary>
        /// Raw text like Objectcreated; no comparison or parsing happens here.
        /// </summary>
        [XmlAttribute(AttributeName = "objectmodified")]
        public string Objectmodified { get; set; }

        /// <summary>
        /// Object data base ID
        /// </summary>
        [XmlAttribute(AttributeName = "oid")]
        public string Oid { get; set; }

        /// <summary>
        /// If the CAD object is a sub assembly this attribute equals the sub assembly id of the parent.
        /// </summary>
        [XmlAttribute(AttributeName = "parentid")]
        public string Parentid { get; set; }

        /// <summary>
        /// Matches Relationship.Phid and CadObjectReference.Phid, which is how relationships point
        /// back to objects.
        /// </summary>
        [XmlAttribute(AttributeName = "phid")]
        public string Phid { get; set; }

        /// <summary>
        /// Kept as text and not interpreted by this class.
        /// </summary>
        [XmlAttribute(AttributeName = "precheckouteval")]
        public string Precheckouteval { get; set; }

        /// <summary>
        /// Revisions of the object
        /// </summary>
        [XmlAttribute(AttributeName = "revision")]
        public string Revision { get; set; }

        /// <summary>
        /// Like Clonedfrom, kept as plain text.
        /// </summary>
        [XmlAttribute(AttributeName = "renamedfrom")]
        public string Renamedfrom { get; set; }

        /// <summary>
        /// String flag; XmlSerializer omits it on write when null.
        /// </summary>
        [XmlAttribute(AttributeName = "selected")]
        public string Selected { get; set; }

        /// <summary>
        /// Compare with Localstatus; each maps its own attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "serverstatus")]
        public string Serverstatus { get; set; }

        /// <summary>
        /// Kept as text and not interpreted by this class.
        /// </summary>
        [XmlAttribute(AttributeName = "store")]
        public string Store { get; set; }

        /// <summary>
        /// Identifies the compliant DSH path.
        /// </summary>
        [XmlAttribute(AttributeName = "targetfilename")]
        public string Targetfilename { get; set; }

        /// <summary>
        /// A local, universally unique id, for example 76612a6991a57.
        /// </summary>
        [XmlAttribute(AttributeName = "uuid")]
        public string Uuid { get; set; }

        /// <summary>
        /// Distinct from Hasuuidconflict above; each fills its own property.
        /// </summary>
        [XmlAttribute(AttributeName = "uuidconflict")]
        public string Uuidconflict { get; set; }

        /// <summary>
        /// Paired with Designpolicy; both are kept as raw text.
        /// </summary>
        [XmlAttribute(AttributeName = "versionpolicy")]
        public string Versionpolicy { get; set; }

        /// <summary>
        /// Listed in the sample element above; mapped as raw text.
        /// </summary>
        [XmlAttribute(AttributeName = "wsversion")]
        public string Wsversion { get; set; }

        /// <summary>
        /// Same attribute name as on Relationship; kept as raw text.
        /// </summary>
        [XmlAttribute(AttributeName = "xsStamp")]
        public string XsStamp { get; set; }

        /// <summary>
        /// Attribute "targetrev"; it is not related in code to Revision.
        /// </summary>
        [XmlAttribute(AttributeName = "targetrev")]
        public string Targetrev { get; set; }
        #endregion

        /// <summary>
        /// not yet used, just a placeholder and maybe discarded any time...
        /// </summary>
        [XmlElement(ElementName = "nonmappedattributes")]
        public string Nonmappedattributes { get; set; }
    }
}
