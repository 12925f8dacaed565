/*
 * Fetches the current tenant's platform instance description from the Registry service and caches
 * it in memory. GetPlatformServiceUrlsRegistry first checks a cache entry keyed by client type,
 * connection info and method name. On a miss it sends a GET request, and it caches only responses
 * that are OK and have a parsed body.
 */
using GalteTix.Models;
using GalteTix.Models.HTTP.Registry;
using Microsoft.Extensions.Caching.Memory;
using RestSharp;
using System;
using System.Linq;
using System.Net;

namespace GalteTix.Controllers
{
    /// <summary>
    /// Traitement des webservices pour la partie registry
    /// </summary>
    public class RegistryApiClient : AbstractWebServiceClient, IRegistryApiClient
    {
        internal RegistryApiClient(PlatformConnectionInfo platformConnectionInfo)
            : base(platformConnectionInfo, PlatformService.Registry)
        {
        }

        /// <summary>
        /// Get Platform Service URLs Regitry
        /// </summary>
        public PlatformResponseHolder<GetPlatformServiceUrlsReponseRegistry> GetPlatformServiceUrlsRegistry()
        {
            //Get from cache
            string cacheKey = CacheRequest.GetCacheEntryName(this.GetType(),this.currentPlatformConnectionInfo, "GetPlatformServiceUrlsRegistry");
            if (CacheRequest.TryGetValue(cacheKey, out PlatformResponseHolder<GetPlatformServiceUrlsReponseRegistry> refPlatformServiceUrls))
                return refPlatformServiceUrls;

            // The comparison ignores case, so a tenant named "OnPremise" also gets the longer
            // on-premise path. Every other tenant uses the shorter path.
            string urlToCall = CurrentPlatformTenantName.ToLower() == "onpremise" ? "/resources/AppsMngtRegistry/api/v1/platform/instance" : "/api/v1/platform/instance";

            //Check list of services
            RestRequest restRequest = new RestRequest(GetApiUrl(urlToCall), Method.Get);
            // The tenant name goes in the "id" query parameter of both paths.
            restRequest.AddQueryParameter("id", CurrentPlatformTenantName);

            PlatformResponseHolder<GetPlatformServiceUrlsReponseRegistry> response = ExecuteRequest<GetPlatformServiceUrlsReponseRegistry>(restRequest, "Get the platform URL services", false);

            // A failed or unparsed response is returned without being cached, so the next call
            // tries the service again.
            if (response.RawHttpResponse.StatusCode != HttpStatusCode.OK || response.FormattedPlatformResponse == null)
                return response;


            //Store into cache the platform
            MemoryCacheEntryOptions memoryCacheEntryOptions = new MemoryCacheEntryOptions().SetSlidingExpiration(TimeSpan.FromHours(12));
            // Because the expiration slides, each cache hit pushes it back. The entry is removed
            // only after 12 hours with no reads.
            CacheRequest.Set<PlatformResponseHolder<GetPlatformServiceUrlsReponseRegistry>>(cacheKey, response, memoryCacheEntryOptions);

            return response;
        }
    }
}
