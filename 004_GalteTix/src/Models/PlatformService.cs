/*
 * Names the platform services a client can address, from Passport to Registry.
 */
namespace GalteTix.Models
{
    public enum PlatformService
    {
        Passport,
        Space,
        Compass,
        Swym,
        Dashboard,
        FederatedSearch,
        Registry
    }
}
