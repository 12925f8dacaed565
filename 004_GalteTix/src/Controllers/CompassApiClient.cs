/*
 * Calls the Compass service of the platform to look up the platform's service URLs, read the
 * current user's platform data and fetch a CSRF token. Requests are built as RestSharp requests on
 * paths resolved by GetApiUrl. Except for the CSRF call, they are sent through the inherited
 * ExecuteRequest, whose result holder carries the raw response and the parsed object. Only the
 * service URL lookup is cached, in the process-wide CacheRequest memory cache. Its key is built
 * from this type, the calling method and the connection's tenant and URLs, so connections with a
 * different tenant or URL never share an entry.
 */
using GalteTix.Controllers.Internals;
using GalteTix.Models;
using GalteTix.Models.HTTP.Compass;
using Microsoft.Extensions.Caching.Memory;
using NLog;
using RestSharp;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GalteTix.Controllers
{
    public class CompassApiClient : AbstractWebServiceClient, ICompassApiClient
    {
        /// <summary>
        /// Prefixed to the tenant name before hashing, so the header value changes when either of
        /// them changes.
        /// </summary>
        private const string Compass3DSalt = "COMPASS_HEADER_SALT_PLACEHOLDER";

        internal CompassApiClient(PlatformConnectionInfo platformConnectionInfo)
            : base(platformConnectionInfo, PlatformService.Compass)
        {
        }

        public PlatformResponseHolder<GetPlatformServiceUrlsReponse> GetPlatformServiceUrls()
        {
            // The key's member part defaults to the calling method's name. The lookup here and the
            // store below therefore give the same key only while both calls stay directly inside
            // this method.
            if (CacheRequest.TryGetValue(CacheRequest.GetCacheEntryName(GetType(), currentPlatformConnectionInfo), out PlatformResponseHolder<GetPlatformServiceUrlsReponse> cachedRequest))
            {
                return cachedRequest;
            }

            RestRequest request = new RestRequest(GetApiUrl("/resources/AppsMngt/api/v1/public/services/platform"));

            // Add parameters
            request.AddQueryParameter("platform", CurrentPlatformTenantName);

            // Compass 3DCOMPASS header computed with SHA1
            using var sha1 = SHA1.Create();
            // SHA-1 of the UTF-8 bytes of salt plus tenant, written as lowercase hex: the 20
            // digest bytes give 40 characters, and a byte 0x0A becomes "0a".
            var compass3D = string.Concat(
                sha1.ComputeHash(Encoding.UTF8.GetBytes(Compass3DSalt + CurrentPlatformTenantName))
                    .Select(b => b.ToString("x2"))
            );

            request.AddHeader("X-3DCOMPASS", compass3D);

            cachedRequest = ExecuteRequest<GetPlatformServiceUrlsReponse>(request, "Get the platform URL services", false);
            // Failed or unparsed responses are returned without caching, so the next call asks the
            // service again instead of keeping an error.
            if (cachedRequest?.RawHttpResponse is not { IsSuccessful: true } || cachedRequest.FormattedPlatformResponse == null)
            {
                return cachedRequest;
            }

            // The sliding expiration keeps the entry while it is read at least once every 12
            // hours; a read at hour 11 pushes removal out by another 12 hours.
            CacheRequest.Set(CacheRequest.GetCacheEntryName(GetType(), currentPlatformConnectionInfo), cachedRequest, new Microsoft.Extensions.Caching.Memory.MemoryCacheEntryOptions().SetSlidingExpiration(TimeSpan.FromHours(12)));
            return cachedRequest;
        }


        public PlatformResponseHolder<GetUserPlatformDataResponse> GetUserPlatformData(string platformTenantFilter = "", bool includeRoles = true, bool includesCustomRoles = true, bool includeLegal = true)
        {
            RestRequest request = new RestRequest(GetApiUrl("/resources/AppsMngt/api/pull/self"));

            // bool.ToString gives "True" or "False", so ToLower makes the values go out as "true"
            // or "false".
            request.AddQueryParameter("roles", includeRoles.ToString().ToLower());
            request.AddQueryParameter("custom", includesCustomRoles.ToString().ToLower());
            request.AddQueryParameter("legal", includeLegal.ToString().ToLower());

            // A null or empty filter leaves out the platform parameter entirely rather than
            // sending it blank.
            if (!string.IsNullOrEmpty(platformTenantFilter))
            {
                request.AddQueryParameter("platform", platformTenantFilter);
            }

            return ExecuteRequest<GetUserPlatformDataResponse>(request, "Get current user platform data", true);
        }

        public PlatformResponseHolder<string> GetCSRF()
        {
            // https://media.3ds.com/support/documentation/developer/Cloud/V2/Public/share/developers/3DSpace_WebServices_Cloud/3DSpace_Centric/API_Technical_Documentation/4_Administration_Domain/5_Perform_Admin_Services/Administration-PlatformServices/GetCSRFToken.htm

            PlatformResponseHolder<string> toReturn = new PlatformResponseHolder<string>
            {
                FormattedPlatformResponse = ""
            };

            // Any exception, including a JSON parse failure, is stored on the holder instead of
            // thrown, so callers must check ExceptionDuringExec as well as the response.
            try
            {
                RestRequest request = new RestRequest(GetApiUrl("/resources/AppsMngt/security/csrf"));

                // The API answers with an HTTP 302 on a first call without redirect following, so the client that follows redirects is used.
                // https://stackoverflow.com/questions/19428662/restsharp-not-maintaining-cookies-during-redirect-but-httpwebrequest-works
                toReturn.RawHttpResponse = HttpApiClientFollow.Execute(request);

                LogQuery(request, toReturn.RawHttpResponse, "Get a CSRF token Compass");

                // On a failed status the holder keeps the empty string set above, not null.
                if (!toReturn.RawHttpResponse.IsSuccessful)
                {
                    return toReturn;
                }

                JsonNode jsonNode = JsonNode.Parse(toReturn.RawHttpResponse.Content);

                // The result is null when the body has no such property, so an empty string and
                // null mean different outcomes.
                toReturn.FormattedPlatformResponse = ProtectedGetter.GetOrNull(jsonNode, "X-DS-CSRFTOKEN")?.ToString();

                return toReturn;
            }
            catch (Exception e)
            {
                toReturn.ExceptionDuringExec = e;
                return toReturn;
            }
        }
    }
}
