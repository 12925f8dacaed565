/*
 * Declares the bookmark operations on top of the shared 3D space client contract: reading,
 * creating and removing bookmarks, linking objects to them publicly or privately, and locating the
 * bookmarks that hold given objects. Each call returns a PlatformResponseHolder typed to its own
 * response. The get, create, attach and detach calls take a BookmarkQueryMask that defaults to
 * Common.
 */
using System.Collections.Generic;
using GalteTix.Models;
using GalteTix.Models.HTTP.Bookmark;
using NLog;
using RestSharp;
using RestSharp.Serialization.Xml;

namespace GalteTix.Controllers.Space
{
    public interface IBookmarkApiClient : IAbstract3DSpaceWebServiceClient
    {
        PlatformResponseHolder<GetBookmarkByIdResponse> GetBookmarkById(string physicalId, BookmarkQueryMask bookmarkQueryMask = BookmarkQueryMask.Common);
        PlatformResponseHolder<CreateBookmarkResponse> CreateBookmark(string title, string description = "", string parentPhysicalId = "", BookmarkQueryMask bookmarkQueryMask = BookmarkQueryMask.Common);
        /// <summary>
        /// Each tuple pairs an object id with its CAD object type; Detach takes a list of the same
        /// shape.
        /// </summary>
        PlatformResponseHolder<AttachDetachBookmarkResponse> Attach(string bookmarkPhId, List<(string, CADDesignIntegrationApiClient.CadObjectType)> listOfObjectToLink, BookmarkQueryMask bookmarkQueryMask = BookmarkQueryMask.Common);
        PlatformResponseHolder<AttachDetachBookmarkResponse> Detach(string bookmarkPhId, List<(string, CADDesignIntegrationApiClient.CadObjectType)> listOfObjectToLink, BookmarkQueryMask bookmarkQueryMask = BookmarkQueryMask.Common);
        PlatformResponseHolder<LocateBookmarkResponse> LocateBookmarks(List<(string, CADDesignIntegrationApiClient.CadObjectType)> listOfObjectToSearch);
        /// <summary>
        /// The private variants take bare physical ids, with no CAD object type and no query mask.
        /// </summary>
        PlatformResponseHolder<PrivateAttachBookmarkResponse> PrivateAttach(string bookmarkPhId, List<string> listPhysicalIdToAttach);
        PlatformResponseHolder<PrivateDetachBookmarkResponse> PrivateDetach(string bookmarkPhId, List<string> listPhysicalIdToDetach);
        PlatformResponseHolder<RemoveBookmarkResponse> RemoveBookmark(string bookmarkPhId);
    }
}
