/*
 * Turns a service id string into a PlatformService value, accepting a few aliases for some
 * services.
 */
namespace GalteTix.Models
{
    internal static class PlatformServiceExtension
    {
        internal static PlatformService? ToPlatformServiceFromServiceId(this string serviceId)
        {
            // ToLower makes matching case-insensitive, so "3DSpace" and "space" both give Space.
            // Unlisted ids give null, and a null id throws.
            switch (serviceId.ToLower())
            {
                case "3dspace":
                case "space":
                    return PlatformService.Space;
                case "3dpassport":
                    return PlatformService.Passport;
                case "3dswym":
                case "swym":
                    return PlatformService.Swym;
                case "3dcompass":
                    return PlatformService.Compass;
                case "3ddashboard":
                    return PlatformService.Dashboard;
                case "3dsearch":
                case "search":
                    return PlatformService.FederatedSearch;
                case "3dregistry":
                    return PlatformService.Registry;
            }
            return null;
        }


    }
}
