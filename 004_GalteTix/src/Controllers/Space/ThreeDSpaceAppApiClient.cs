/*
 * Calls the collaborative-space contents endpoints: a paged listing, and a delete by physical id.
 * Both fall back to the collabspace taken from the client's SecurityContext when no name is given.
 */
using System.Linq;
using GalteTix.Models;
using GalteTix.Models.App3DSpace;
using RestSharp;

namespace GalteTix.Controllers.Space
{
    public class ThreeDSpaceAppApiClient : Abstract3DSpaceWebServiceClient, IThreeDSpaceAppApiClient
    {
        public ThreeDSpaceAppApiClient(PlatformConnectionInfo platformConnectionInfo, string securityContext) : base(platformConnectionInfo, securityContext)
        {
    
        }

        public PlatformResponseHolder<GetAllMembersInCollabSpaceResponse> GetAllMembersInCollabSpace(string collabSpaceName = "", int page = 0, int limit = 25, string sortType = "amodified")
        {
            if (string.IsNullOrEmpty(collabSpaceName))
            {
                // Takes the last dot-separated part of SecurityContext; for example, R1.O1.S1
                // gives S1.
                collabSpaceName = SecurityContext.Split('.').Last();
            }
            var restRequest = new RestRequest(GetApiUrl("/resources/enocsmrest/collabspaces/" + collabSpaceName + "/contents"), Method.Get);
            // Page, limit and sort are sent as query strings; the defaults are page 0 with 25
            // entries sorted by amodified.
            restRequest
                .AddQueryParameter("page", page.ToString())
                .AddQueryParameter("limit", limit.ToString())
                .AddQueryParameter("sort", sortType);
            return ExecuteRequest<GetAllMembersInCollabSpaceResponse>(restRequest, "Get All members in a collabspace");
        }
        /// <summary>
        /// Declared with new, so it replaces the base DeleteObject only when called through a
        /// reference typed as ThreeDSpaceAppApiClient.
        /// </summary>
        public new PlatformResponseHolder<bool> DeleteObject(string phId, string collabSpaceName = "")
        {
            if (string.IsNullOrEmpty( phId))
            {
                return new PlatformResponseHolder<bool>()
                {
                    DebugErrorMessage = "phId is null or empty"
                };
            }

            if (string.IsNullOrEmpty(collabSpaceName))
            {
                collabSpaceName = SecurityContext.Split('.').Last();
            }

            var restRequest = new RestRequest(GetApiUrl("/resources/enocsmrest/collabspaces/" + collabSpaceName + "/contents/" + phId), Method.Delete);
            var responseInfo = ExecuteRequest<bool>(restRequest, "Delete File from 3dspace app.");

            // With no raw response there is no HTTP outcome to judge, so the result is false.
            if (responseInfo.RawHttpResponse is null)
            {
                responseInfo.FormattedPlatformResponse = false;
                return responseInfo;
            }

            // The bool comes from the HTTP outcome rather than from the parsed body, so any
            // successful status reports true.
            responseInfo.FormattedPlatformResponse = responseInfo.RawHttpResponse.IsSuccessful;
            return responseInfo;
        }
    }
}
