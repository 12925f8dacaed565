/*
 * Names the CAD master, each value mapped through EnumMember to the string it serializes to.
 */
using System.Runtime.Serialization;

namespace GalteTix.Models
{
    public enum CadMaster
    {
        [EnumMember(Value = "Unknown")]
        Unknown,
        [EnumMember(Value = "")]
        ThreeDExperience,
        [EnumMember(Value = "[SOLIDWORKS]")]
        Solidworks
    }
}
