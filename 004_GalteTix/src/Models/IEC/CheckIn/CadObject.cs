/*
 * Mirrors a cadobject element for XmlSerializer, shared by check-in queries and responses. Nearly
 * every member is a string, so flag-like and numeric values round-trip exactly as text with no
 * parsing or validation. Several names appear twice: once as a lowercase attribute and once as a
 * capitalized child element (description/Description, lock/Lock, name/Name, type/Type and others).
 * These are separate XML nodes, filled and written independently. Null strings and null lists are
 * left out when writing. Attributes absent on reading stay null, and unknown ones are skipped.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CheckIn
{
    [XmlRoot(ElementName = "cadobject")]
    public class CadObject
	{
		/// <summary>
		/// XmlRoot only names the element when this type is serialized on its own; inside
		/// CheckInQuery and Info, XmlArrayItem supplies the "cadobject" name.
		/// </summary>
		[XmlAttribute(AttributeName = "action")]
		public string Action { get; set; }
		/// <summary>
		/// The "Attr" suffix marks the attribute form; its element twin is Description further
		/// down. Setting one does not affect the other.
		/// </summary>
		[XmlAttribute(AttributeName = "description")]
		public string DescriptionAttr { get; set; }
		[XmlAttribute(AttributeName = "lock")]
		public string LockAttr { get; set; }
		[XmlAttribute(AttributeName = "name")]
		public string NameAttr { get; set; }
		[XmlAttribute(AttributeName = "organization")]
		public string OrganizationAttr { get; set; }
		[XmlAttribute(AttributeName = "owner")]
		public string OwnerAttr { get; set; }
		[XmlAttribute(AttributeName = "project")]
		public string ProjectAttr { get; set; }
		[XmlAttribute(AttributeName = "state")]
		public string StateAttr { get; set; }
		[XmlAttribute(AttributeName = "status")]
		public string StatusAttr { get; set; }
		[XmlAttribute(AttributeName = "title")]
		public string TitleAttr { get; set; }
		[XmlAttribute(AttributeName = "type")]
		public string TypeAttr { get; set; }
		/// <summary>
		/// XmlElement on a list writes each item as a sibling attribute element directly under
		/// cadobject, with no wrapper. No list is created, so this stays null unless assigned or
		/// present in the XML.
		/// </summary>
		[XmlElement(ElementName = "attribute")]
		public List<Attribute> Attribute { get; set; }
		[XmlAttribute(AttributeName = "autorecognized")]
		public string Autorecognized { get; set; }
		[XmlAttribute(AttributeName = "branchid")]
		public string Branchid { get; set; }
		[XmlAttribute(AttributeName = "busid")]
		public string Busid { get; set; }
		/// <summary>
		/// XML names are case-sensitive, so "busname" here and "busName" below are two distinct
		/// attributes, each bound to its own property.
		/// </summary>
		[XmlAttribute(AttributeName = "busname")]
		public string Busname { get; set; }
		[XmlAttribute(AttributeName = "busName")]
		public string BusName { get; set; }
		[XmlAttribute(AttributeName = "busrevision")]
		public string Busrevision { get; set; }
		[XmlAttribute(AttributeName = "bustype")]
		public string Bustype { get; set; }
		[XmlAttribute(AttributeName = "cadid")]
		public string Cadid { get; set; }
		[XmlAttribute(AttributeName = "cadorigin")]
		public string Cadorigin { get; set; }
		[XmlAttribute(AttributeName = "cadtype")]
		public string Cadtype { get; set; }
		/// <summary>
		/// Distinct from the "macroceStamp" attribute further down; each is bound separately.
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
		/// <summary>
		/// Child element read as its text content, independent of the "description" attribute held
		/// in DescriptionAttr.
		/// </summary>
		[XmlElement(ElementName = "Description")]
		public string Description { get; set; }
		[XmlAttribute(AttributeName = "design")]
		public string Design { get; set; }
		[XmlAttribute(AttributeName = "designpolicy")]
		public string Designpolicy { get; set; }
		[XmlAttribute(AttributeName = "dirname")]
		public string Dirname { get; set; }
		[XmlAttribute(AttributeName = "download")]
		public string Download { get; set; }
		[XmlAttribute(AttributeName = "filedate")]
		public string Filedate { get; set; }
		[XmlAttribute(AttributeName = "filemodified")]
		public string Filemodified { get; set; }
		[XmlAttribute(AttributeName = "filename")]
		public string Filename { get; set; }
		[XmlAttribute(AttributeName = "filenamepath")]
		public string Filenamepath { get; set; }
		[XmlAttribute(AttributeName = "filenamewithpath")]
		public string Filenamewithpath { get; set; }
		[XmlAttribute(AttributeName = "fileSource")]
		public string FileSource { get; set; }
		[XmlAttribute(AttributeName = "formatname")]
		public string Formatname { get; set; }
		[XmlAttribute(AttributeName = "hashcode")]
		public string Hashcode { get; set; }
		/// <summary>
		/// Flags like this are plain strings: whatever text the XML carries, such as "true", "1" or
		/// "yes", is stored unchanged, and callers must compare the text themselves.
		/// </summary>
		[XmlAttribute(AttributeName = "hasuuidconflict")]
		public string Hasuuidconflict { get; set; }
		[XmlAttribute(AttributeName = "isdownloadable")]
		public string Isdownloadable { get; set; }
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
		/// Element form; the "lock" attribute lives in LockAttr. Both may be present on the same
		/// cadobject with different values.
		/// </summary>
		[XmlElement(ElementName = "Lock")]
		public string Lock { get; set; }
		/// <summary>
		/// Attribute "lockedby" and the "LockedBy" element on the next property differ only in case
		/// and kind, so each is bound separately.
		/// </summary>
		[XmlAttribute(AttributeName = "lockedby")]
		public string Lockedby { get; set; }
		[XmlElement(ElementName = "LockedBy")]
		public string LockedBy { get; set; }
		[XmlElement(ElementName = "LockedbyFullname")]
		public string LockedbyFullname { get; set; }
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
		/// Both "mx_type" and "mxtype" (two properties down) are distinct attribute names and are
		/// read and written independently.
		/// </summary>
		[XmlAttribute(AttributeName = "mx_type")]
		public string Mx_type { get; set; }
		[XmlAttribute(AttributeName = "mxfilename")]
		public string Mxfilename { get; set; }
		[XmlAttribute(AttributeName = "mxtype")]
		public string Mxtype { get; set; }
		[XmlAttribute(AttributeName = "mxversion")]
		public string Mxversion { get; set; }
		/// <summary>
		/// The element "Name" pairs with the "name" attribute held in NameAttr; the XML may carry
		/// both.
		/// </summary>
		[XmlElement(ElementName = "Name")]
		public string Name { get; set; }
		[XmlAttribute(AttributeName = "objectcreated")]
		public string Objectcreated { get; set; }
		[XmlAttribute(AttributeName = "objectmodified")]
		public string Objectmodified { get; set; }
		[XmlAttribute(AttributeName = "oid")]
		public string Oid { get; set; }
		[XmlElement(ElementName = "Organization")]
		public string Organization { get; set; }
		[XmlElement(ElementName = "Owner")]
		public string Owner { get; set; }
		[XmlAttribute(AttributeName = "parentid")]
		public string Parentid { get; set; }
		[XmlElement(ElementName = "PartNumber")]
		public string PartNumber { get; set; }
		[XmlAttribute(AttributeName = "phid")]
		public string Phid { get; set; }
		[XmlAttribute(AttributeName = "precheckouteval")]
		public string Precheckouteval { get; set; }
		[XmlElement(ElementName = "preview")]
		public string Preview { get; set; }
		[XmlElement(ElementName = "Project")]
		public string Project { get; set; }
		[XmlAttribute(AttributeName = "renamedfrom")]
		public string Renamedfrom { get; set; }
		/// <summary>
		/// The "Rev" element is separate from the "revision" attribute on the next property.
		/// </summary>
		[XmlElement(ElementName = "Rev")]
		public string Rev { get; set; }
		[XmlAttribute(AttributeName = "revision")]
		public string Revision { get; set; }
		/// <summary>
		/// Unlike Attribute, these items sit inside a "revisioninfolist" wrapper, each one a
		/// "revisioninfo" element. A null list writes no wrapper; an empty one writes an empty
		/// wrapper.
		/// </summary>
		[XmlArray(ElementName = "revisioninfolist")]
		[XmlArrayItem(ElementName = "revisioninfo")]
		public List<RevisionInfo> Revisioninfolist { get; set; }
		[XmlAttribute(AttributeName = "selected")]
		public string Selected { get; set; }
		[XmlAttribute(AttributeName = "serverstatus")]
		public string Serverstatus { get; set; }
		/// <summary>
		/// Element "State" and attribute "state" in StateAttr coexist; likewise "Status" below
		/// pairs with StatusAttr.
		/// </summary>
		[XmlElement(ElementName = "State")]
		public string State { get; set; }
		[XmlElement(ElementName = "Status")]
		public string Status { get; set; }
		[XmlAttribute(AttributeName = "store")]
		public string Store { get; set; }
		[XmlAttribute(AttributeName = "targetfilename")]
		public string Targetfilename { get; set; }
		[XmlAttribute(AttributeName = "targetrev")]
		public string Targetrev { get; set; }
		[XmlElement(ElementName = "Title")]
		public string Title { get; set; }
		/// <summary>
		/// The element "Type" is independent of the "type" attribute held in TypeAttr.
		/// </summary>
		[XmlElement(ElementName = "Type")]
		public string Type { get; set; }
		[XmlAttribute(AttributeName = "uuid")]
		public string Uuid { get; set; }
		[XmlAttribute(AttributeName = "uuidconflict")]
		public string Uuidconflict { get; set; }
		[XmlElement(ElementName = "Ver")]
		public string Ver { get; set; }
		[XmlAttribute(AttributeName = "versionpolicy")]
		public string Versionpolicy { get; set; }
		[XmlAttribute(AttributeName = "wsversion")]
		public string Wsversion { get; set; }
		[XmlAttribute(AttributeName = "familyid")]
		public string Familyid { get; set; }
		[XmlAttribute(AttributeName = "familyname")]
		public string Familyname { get; set; }
		[XmlAttribute(AttributeName = "itemid")]
		public string Itemid { get; set; }
		[XmlAttribute(AttributeName = "itemname")]
		public string Itemname { get; set; }
		[XmlAttribute(AttributeName = "macroceStamp")]
		public string MacroceStamp { get; set; }
		[XmlAttribute(AttributeName = "xsStamp")]
		public string XsStamp { get; set; }
		[XmlAttribute(AttributeName = "isactiveinstance")]
		public string Isactiveinstance { get; set; }
	}
}
