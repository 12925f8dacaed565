/*
 * Maps one object record from the lifecycle API's JSON onto ResultEntry, and ResultErrorsEntry
 * holds the per-object errors listed in its Errors property. Each property is bound to a literal
 * JSON key by JsonPropertyName. Keys such as "attribute[PLMEntity.V_Name]" or
 * "type.kindof[PLMReference]" are plain key strings, not paths, so they must match the server's
 * text exactly. Most properties carry JsonIgnore with WhenWritingDefault, so serialization leaves
 * out any that is null, or false for the plain bool. The object-typed branch, cadMaster and
 * branch.uuid members lack that attribute and are written even when null under default options. No
 * logic runs here; callers read and fill the properties directly.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    /// <summary>
    /// Represents a result entry from the lifecycle API, containing metadata about an object
    /// in the product structure.
    /// </summary>
    public class ResultEntry
    {
        /// <summary>
        /// The bracketed key is matched character for character. The VName property further down
        /// reads the separate "V_Name" key, so the two values can differ.
        /// </summary>
        [JsonPropertyName("attribute[PLMEntity.V_Name]")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string AttributePlmEntityVName { get; set; }

        [JsonPropertyName("attribute[PLMEntity.V_usage]")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string AttributePlmEntityVUsage { get; set; }

        [JsonPropertyName("attribute[PLMReference.V_DerivedFrom]")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string AttributePlmReferenceVDerivedFrom { get; set; }

        [JsonPropertyName("attribute[PLMReference.V_versionComment]")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string AttributePlmReferenceVVersionComment { get; set; }

        [JsonPropertyName("attribute[XCADEmbeddedCmp.V_IsEmbeddedComponent]")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string AttributeXcadEmbeddedCmpVIsEmbeddedComponent { get; set; }

        /// <summary>
        /// Null when the key is absent, and then dropped on output; an empty list is not the
        /// default, so it is still written as [].
        /// </summary>
        [JsonPropertyName("availableSemantic")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> AvailableSemantic { get; set; }

        /// <summary>
        /// Typed as object, so System.Text.Json fills it with a JsonElement holding whatever JSON
        /// shape arrives, and callers must inspect that element to read it. With no JsonIgnore
        /// attribute, a null value is still written as "branch.current": null under default
        /// options.
        /// </summary>
        [JsonPropertyName("branch.current")]
        public object BranchCurrent { get; set; }

        [JsonPropertyName("branch.policy")]
        public object BranchPolicy { get; set; }

        [JsonPropertyName("branch")]
        public object Branch { get; set; }

        /// <summary>
        /// Has the same object typing as the branch members: it is read back as a JsonElement and
        /// written even when null.
        /// </summary>
        [JsonPropertyName("cadMaster")]
        public object CadMaster { get; set; }

        /// <summary>
        /// State information for the current object.
        /// </summary>
        [JsonPropertyName("current")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Current { get; set; }

        /// <summary>
        /// Held as a string, so under default options a JSON boolean or number under this key makes
        /// deserialization throw rather than convert.
        /// </summary>
        [JsonPropertyName("current.access[read]")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string CurrentAccessRead { get; set; }

        /// <summary>
        /// The keys derivedFrom, derivedfromphysicalid and attribute[PLMReference.V_DerivedFrom]
        /// are three distinct keys, each bound to its own property.
        /// </summary>
        [JsonPropertyName("derivedFrom")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string DerivedFrom { get; set; }

        [JsonPropertyName("derivedfromphysicalid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string DerivedFromPhysicalId { get; set; }

        [JsonPropertyName("displayName")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string DisplayName { get; set; }

        /// <summary>
        /// The key starts with a capital letter, and default matching is case-sensitive, so
        /// "evolutionAvailability" would not bind here.
        /// </summary>
        [JsonPropertyName("EvolutionAvailability")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string EvolutionAvailability { get; set; }

        [JsonPropertyName("id")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }

        [JsonPropertyName("identifier")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Identifier { get; set; }

        /// <summary>
        /// The serializer turns the JSON string into a Uri, and a string that cannot form a Uri
        /// makes deserialization throw.
        /// </summary>
        [JsonPropertyName("imageUrl")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Uri ImageUrl { get; set; }

        /// <summary>
        /// Unlike the other flags, this is a plain bool. An absent key reads as false, and false is
        /// the default that WhenWritingDefault drops. So a non-root entry is written with no isRoot
        /// key at all, and absent cannot be told apart from false.
        /// </summary>
        [JsonPropertyName("isRoot")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool isRoot { get; set; }

        [JsonPropertyName("lockerName")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string LockerName { get; set; }

        [JsonPropertyName("logicalid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string LogicalId { get; set; }

        [JsonPropertyName("majorid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string MajorId { get; set; }

        /// <summary>
        /// Held as text, so comparing two values as strings orders "10" before "9".
        /// </summary>
        [JsonPropertyName("majororder")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string MajorOrder { get; set; }

        [JsonPropertyName("maturityState")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string MaturityState { get; set; }

        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        /// <summary>
        /// Possible next states for the lifecycle of this object.
        /// </summary>
        [JsonPropertyName("nextStates")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> NextStates { get; set; }

        /// <summary>
        /// Nullable, so false survives serialization and only null is dropped. The same holds for
        /// Reserved, Visible and Popup.
        /// </summary>
        [JsonPropertyName("nlvCompatible")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? NlvCompatible { get; set; }

        /// <summary>
        /// Physical identifier of the object.
        /// </summary>
        [JsonPropertyName("physicalid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string PhysicalId { get; set; }

        /// <summary>
        /// The upper-case key is matched exactly under default case-sensitive binding.
        /// </summary>
        [JsonPropertyName("PLM_ExternalID")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string PlmExternalId { get; set; }

        [JsonPropertyName("policy")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Policy { get; set; }

        [JsonPropertyName("proposedRevision")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ProposedRevision { get; set; }

        [JsonPropertyName("relativePath")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string RelativePath { get; set; }

        [JsonPropertyName("reserved")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Reserved { get; set; }

        [JsonPropertyName("reservedBy")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ReservedBy { get; set; }

        [JsonPropertyName("revision")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Revision { get; set; }

        [JsonPropertyName("source")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Source { get; set; }

        [JsonPropertyName("sourceid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string SourceId { get; set; }

        [JsonPropertyName("tenant")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Tenant { get; set; }

        [JsonPropertyName("title")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Title { get; set; }

        [JsonPropertyName("type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Type { get; set; }

        [JsonPropertyName("typeDisplayName")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string TypeDisplayName { get; set; }

        [JsonPropertyName("type.kindof[PLMReference]")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string TypeKindofPlmReference { get; set; }

        [JsonPropertyName("type.kindof[VPMReference]")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string TypeKindofVpmReference { get; set; }

        [JsonPropertyName("url")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Url { get; set; }

        [JsonPropertyName("versionid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string VersionId { get; set; }

        [JsonPropertyName("visible")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Visible { get; set; }

        [JsonPropertyName("V_Name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string VName { get; set; }

        /// <summary>
        /// Null when the response carries no errors key, and then left out on output.
        /// </summary>
        [JsonPropertyName("errors")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<ResultErrorsEntry> Errors { get; set; }

        [JsonPropertyName("displayType")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string DisplayType { get; set; }

        [JsonPropertyName("popup")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Popup { get; set; }

        /// <summary>
        /// Like the other branch keys, this is an untyped object with no ignore condition, so it is
        /// written as null when unset.
        /// </summary>
        [JsonPropertyName("branch.uuid")]
        public object BranchUuid { get; set; }

        /// <summary>
        /// Options is a separate model type; it is null when absent and dropped on output.
        /// </summary>
        [JsonPropertyName("options")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Options Options { get; set; }

        [JsonPropertyName("objectId")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ObjectId { get; set; }
    }

    /// <summary>
    /// One error reported for an object, keyed by its physical id.
    /// </summary>
    public class ResultErrorsEntry
    {
        /// <summary>
        /// Uses the same JSON key as ResultEntry.PhysicalId, so an error can be matched to its
        /// entry by comparing these values.
        /// </summary>
        [JsonPropertyName("physicalid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string PhysicalId { get; set; }

        [JsonPropertyName("key")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Key { get; set; }

        /// <summary>
        /// Only null counts as the default for a string, so a null Message is dropped on write but
        /// an empty one is kept.
        /// </summary>
        [JsonPropertyName("message")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Message { get; set; }
    }
}
