/*
 * Declares a web service client that adds one operation, fetching platform service URLs wrapped in
 * a PlatformResponseHolder, to the shared contract.
 */
using GalteTix.Models.HTTP.Registry;

namespace GalteTix.Controllers
{
    /// <summary>
    /// Throws <see cref="PlatformQueryMissingRequierementException"/>, <see cref="PlatformUnreachableException"/> 
    /// </summary>
    public interface IRegistryApiClient : IAbstractWebServiceClient
    {
        public Models.PlatformResponseHolder<GetPlatformServiceUrlsReponseRegistry> GetPlatformServiceUrlsRegistry();

    }
}
