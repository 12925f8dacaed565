/*
 * Declares two 3D space app calls: listing the members of a collaborative space page by page, and
 * deleting an object by physical id.
 */
using GalteTix.Models;
using GalteTix.Models.App3DSpace;
using NLog;
using RestSharp;

namespace GalteTix.Controllers.Space
{
    public interface IThreeDSpaceAppApiClient : IAbstract3DSpaceWebServiceClient
    {
        /// <summary>
        /// A bare call passes an empty space name, page 0, limit 25 and sort type "amodified".
        /// </summary>
        PlatformResponseHolder<GetAllMembersInCollabSpaceResponse> GetAllMembersInCollabSpace(
            string collabSpaceName = "",
            int page = 0,
            int limit = 25,
            string sortType = "amodified"
        );

        PlatformResponseHolder<bool> DeleteObject(
            string phId,
            string collabSpaceName= "");
    }
}
