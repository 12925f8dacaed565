/*
 * Maps one version record of a lifecycle reply to JSON: identity fields, labels, maturity,
 * ownership, revision ordering and publication flags. Every property is nullable, and a property
 * is left out on write only while it is null, so false and 0 are still sent. Dates stay as raw
 * strings and are not parsed, while thumbnail and icon become Uri objects. The class shares its
 * name with System.Version, which this file imports, so code that uses both namespaces must
 * qualify the name.
 */
using System;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class Version
    {
        [JsonPropertyName("id")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }

        [JsonPropertyName("label")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Label { get; set; }

        [JsonPropertyName("code")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Code { get; set; }

        [JsonPropertyName("description")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Description { get; set; }

        /// <summary>
        /// Creation and Modification are strings, so whatever date format the server sends is kept
        /// as is, and the caller must parse it.
        /// </summary>
        [JsonPropertyName("creation")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Creation { get; set; }

        [JsonPropertyName("modification")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Modification { get; set; }

        [JsonPropertyName("maturity")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Maturity { get; set; }

        [JsonPropertyName("maturity_nls")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string MaturityNls { get; set; }

        /// <summary>
        /// Thumbnail and Icon are read from JSON strings into Uri objects and written back as
        /// strings.
        /// </summary>
        [JsonPropertyName("thumbnail")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Uri Thumbnail { get; set; }

        [JsonPropertyName("icon")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Uri Icon { get; set; }

        [JsonPropertyName("isLastVersion")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? IsLastVersion { get; set; }

        [JsonPropertyName("owner")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Owner { get; set; }

        /// <summary>
        /// The dotted name is one literal JSON key, not a nested path, so it matches only a key
        /// spelled exactly this way.
        /// </summary>
        [JsonPropertyName("XCADRepExtension.V_CADFileOrigin")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string XcadRepExtensionVCadFileOrigin { get; set; }

        [JsonPropertyName("majorid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Majorid { get; set; }

        [JsonPropertyName("majorrevision")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Majorrevision { get; set; }

        /// <summary>
        /// Majororder and Minororder are the only numeric fields; both are nullable, so an order of
        /// 0 is written while a missing one is not.
        /// </summary>
        [JsonPropertyName("majororder")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Majororder { get; set; }

        [JsonPropertyName("project")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Project { get; set; }

        [JsonPropertyName("project_nls")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ProjectNls { get; set; }

        /// <summary>
        /// Each _nls field sits beside its raw counterpart, as type does with type_nls; the two are
        /// read independently, and neither is filled from the other.
        /// </summary>
        [JsonPropertyName("type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Type { get; set; }

        [JsonPropertyName("type_nls")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string TypeNls { get; set; }

        [JsonPropertyName("cestamp")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Cestamp { get; set; }

        [JsonPropertyName("revision")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Revision { get; set; }

        [JsonPropertyName("versionid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Versionid { get; set; }

        [JsonPropertyName("current")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)] 
        public string Current { get; set; }

        [JsonPropertyName("logicalid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Logicalid { get; set; }

        /// <summary>
        /// Ispublished, Reserved and Isbestsofar, like IsLastVersion, are nullable, so an absent
        /// key stays null rather than reading as false; Reservedby is a separate string and is not
        /// kept in step with Reserved.
        /// </summary>
        [JsonPropertyName("ispublished")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Ispublished { get; set; }

        [JsonPropertyName("reserved")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Reserved { get; set; }

        [JsonPropertyName("isbestsofar")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Isbestsofar { get; set; }

        [JsonPropertyName("organization")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Organization { get; set; }

        [JsonPropertyName("organization_nls")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string OrganizationNls { get; set; }

        /// <summary>
        /// The attribute, not the property name, sets the key, so the mixed-case PLM_ExternalID
        /// maps onto the PascalCase PlmExternalId.
        /// </summary>
        [JsonPropertyName("PLM_ExternalID")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string PlmExternalId { get; set; }

        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        [JsonPropertyName("reservedby")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Reservedby { get; set; }

        [JsonPropertyName("minororder")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Minororder { get; set; }

        [JsonPropertyName("vault")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Vault { get; set; }

        [JsonPropertyName("policy")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Policy { get; set; }

        [JsonPropertyName("policy_nls")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string PolicyNls { get; set; }
    }
}
