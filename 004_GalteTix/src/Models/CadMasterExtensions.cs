/*
 * Converts CadMaster values to and from the text of their EnumMember attributes, in the same way
 * as the CadLinkType extensions.
 */
using System;
using System.Runtime.Serialization;
using Dassault.Systemes.FrameworkExtensions;

namespace GalteTix.Models
{
    public static class CadMasterExtensions
    {
        public static String ToValueString(this CadMaster cadMaster)
        {
            return cadMaster.GetAttributeOfType<EnumMemberAttribute>().Value;
        }

        /// <summary>
        /// Only the two listed members are matched, by ordinal case-sensitive comparison. Null,
        /// differently cased or unlisted text gives Unknown.
        /// </summary>
        public static CadMaster FromValueString(String cadMasterString)
        {
            if (cadMasterString == null) return CadMaster.Unknown;

            if (cadMasterString.Equals(CadMaster.ThreeDExperience.GetAttributeOfType<EnumMemberAttribute>().Value))
                return CadMaster.ThreeDExperience;
            if (cadMasterString.Equals(CadMaster.Solidworks.GetAttributeOfType<EnumMemberAttribute>().Value))
                return CadMaster.Solidworks;

            return CadMaster.Unknown;
        }
    }
}
