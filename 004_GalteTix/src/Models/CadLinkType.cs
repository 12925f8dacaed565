/*
 * Lists the CAD link kinds, each mapped through EnumMember to its serialized string, with a
 * ThreeDExperience and a Solidworks variant of both physical product and 3D layout.
 */
using System.Runtime.Serialization;

namespace GalteTix.Models
{
    public enum CadLinkType
    {
        [EnumMember(Value = "Unknown")]
        Unknown,
        [EnumMember(Value = "Physical Product")]
        ThreeDExperiencePhysicalProduct,
        [EnumMember(Value = "esx_sw_physical_product")]
        SolidworksPhysicalProduct,
        [EnumMember(Value = "3D Layout")]
        ThreeDExperience3DLayout,
        [EnumMember(Value = "esx_sw_3d_layout")]
        Solidworks3DLayout,
    }
}
