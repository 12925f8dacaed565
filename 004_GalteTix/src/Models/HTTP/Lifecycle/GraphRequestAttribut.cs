/*
 * Lists the attributes a version graph request can ask for per object, each serialized through
 * EnumMember to its attribute name. Most are plain names such as name or owner, while the member
 * names with an underscore map to dotted extension names, so EnterpriseExtension_V_PartNumber
 * serializes as EnterpriseExtension.V_PartNumber.
 */
using System.Runtime.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public enum GraphRequestAttribut
    {
        [EnumMember(Value = "name")]
        Name,
        [EnumMember(Value = "revision")]
        Revision,
        [EnumMember(Value = "EnterpriseExtension.V_PartNumber")]
        EnterpriseExtension_V_PartNumber,
        [EnumMember(Value = "owner")]
        Owner,
        [EnumMember(Value = "policy")]
        Policy,
        [EnumMember(Value = "type")]
        Type,
        [EnumMember(Value = "project")]
        Project,
        [EnumMember(Value = "ispublished")]
        Ispublished,
        [EnumMember(Value = "reserved")]
        Reserved,
        [EnumMember(Value = "reservedby")]
        ReservedBy,
        [EnumMember(Value = "organization")]
        Organization,
        [EnumMember(Value = "PLMReference.V_versionComment")]
        PLMReference_V_versionComment,
        [EnumMember(Value = "vault")]
        Vault,
        [EnumMember(Value = "XCADRepExtension.V_CADFileOrigin")]
        XCADRepExtension_V_CADFileOrigin,
    }
}
