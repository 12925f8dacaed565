/*
 * Converts CadLinkType values to and from the text of their EnumMember attributes. The value
 * written out is the same text that is read back in. Text that matches no listed member maps to
 * Unknown.
 */
using System;
using System.Runtime.Serialization;
using Dassault.Systemes.FrameworkExtensions;

namespace GalteTix.Models
{
    public static class CadLinkTypeExtensions
    {
        public static String ToValueString(this CadLinkType cadLinkType)
        {
            return cadLinkType.GetAttributeOfType<EnumMemberAttribute>().Value;
        }

        /// <summary>
        /// Compares the input ordinally and case-sensitively with the EnumMember text of four
        /// members in turn. Unknown itself is never matched, and null or unlisted text gives
        /// Unknown.
        /// </summary>
        public static CadLinkType FromValueString(String cadLinkTypeString)
        {
            if (cadLinkTypeString == null) return CadLinkType.Unknown;

            if (cadLinkTypeString.Equals(CadLinkType.ThreeDExperiencePhysicalProduct.GetAttributeOfType<EnumMemberAttribute>().Value))
                return CadLinkType.ThreeDExperiencePhysicalProduct;
            if (cadLinkTypeString.Equals(CadLinkType.SolidworksPhysicalProduct.GetAttributeOfType<EnumMemberAttribute>().Value))
                return CadLinkType.SolidworksPhysicalProduct;
            if (cadLinkTypeString.Equals(CadLinkType.ThreeDExperience3DLayout.GetAttributeOfType<EnumMemberAttribute>().Value))
                return CadLinkType.ThreeDExperience3DLayout;
            if (cadLinkTypeString.Equals(CadLinkType.Solidworks3DLayout.GetAttributeOfType<EnumMemberAttribute>().Value))
                return CadLinkType.Solidworks3DLayout;

            return CadLinkType.Unknown;
        }
    }
}
