/*
 * Wraps the platform's bookmark REST resources for one connection and security context, both
 * handed to the Abstract3DSpaceWebServiceClient base. Every public method first checks its inputs;
 * if the check fails, it returns a PlatformResponseHolder with only DebugErrorMessage set and
 * sends nothing. Otherwise it builds a RestRequest on a path resolved through GetApiUrl, adds a
 * $mask query parameter or a JSON body where the endpoint takes one, and passes the request to the
 * base ExecuteRequest with a short label. Attach and Detach share AttachDetach, and
 * LocateBookmarks builds the same per-item payload, while PrivateAttach and PrivateDetach target
 * FolderManagement folder endpoints with a comma-joined ID string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json;
using CADDesignIntegrationApiClient;
using Dassault.Systemes.FrameworkExtensions;
using GalteTix.Helpers.Interfaces;
using GalteTix.Models;
using GalteTix.Models.HTTP;
using GalteTix.Models.HTTP.Bookmark;
using RestSharp;

namespace GalteTix.Controllers.Space;

/// <summary>
/// Holds no state of its own; every call depends only on the connection info and security context
/// given to the base at construction.
/// </summary>
public class BookmarkApiClient : Abstract3DSpaceWebServiceClient, IBookmarkApiClient
{
    /// <summary>
    /// Internal, so only code in this assembly can create the client; both arguments go straight to
    /// the base class.
    /// </summary>
    internal BookmarkApiClient(PlatformConnectionInfo platformConnectionInfo, string securityContext) : base(
        platformConnectionInfo, securityContext)
    {
    }

    /// <summary>
    /// Get Bookmark fields by PhysicalId
    /// </summary>
    /// <param name="physicalId"></param>
    /// <param name="bookmarkQueryMask"></param>
    /// <returns></returns>
    public PlatformResponseHolder<GetBookmarkByIdResponse> GetBookmarkById(
        string physicalId,
        BookmarkQueryMask bookmarkQueryMask = BookmarkQueryMask.Common)
    {
        // A null or empty id returns at once without contacting the server; an id made only of
        // whitespace still passes and is sent.
        if (string.IsNullOrEmpty(physicalId))
        {
            return new PlatformResponseHolder<GetBookmarkByIdResponse>
            {
                DebugErrorMessage = "Physical Id is null or empty"
            };
        }

        // The id is placed as-is into the path segment after dsbks:Bookmark.
        var restRequest =
            new RestRequest(resource: GetApiUrl(endPoint: $"/resources/v1/modeler/dsbks/dsbks:Bookmark/{physicalId}"));
        // The mask sent is the Value of the EnumMemberAttribute on the chosen BookmarkQueryMask
        // member, so the wire text comes from that attribute and not from the member name.
        restRequest.AddQueryParameter(name: "$mask",
                                      value: bookmarkQueryMask.GetAttributeOfType<EnumMemberAttribute>().Value);
        var response = ExecuteRequest<GetBookmarkByIdResponse>(restRequest: restRequest,
                                                               requestInfoMessage: "Get bookmark by id");
        return response;
    }


    /// <summary>
    /// Create bookmark
    /// </summary>
    /// <param name="title"></param>
    /// <param name="description"></param>
    /// <param name="parentPhysicalId">If don't have it is root folder</param>
    /// <param name="bookmarkQueryMask"></param>
    /// <returns></returns>
    public PlatformResponseHolder<CreateBookmarkResponse> CreateBookmark(string title, string description = "",
        string parentPhysicalId = "", BookmarkQueryMask bookmarkQueryMask = BookmarkQueryMask.Common)
    {
        // Only the title is required; description and parent both default to empty strings.
        if (string.IsNullOrEmpty(title))
        {
            return new PlatformResponseHolder<CreateBookmarkResponse>
            {
                DebugErrorMessage = "Title is null or empty"
            };
        }

        var restRequest = new RestRequest(resource: GetApiUrl(endPoint: "/resources/v1/modeler/dsbks/dsbks:Bookmark"),
                                          method: Method.Post);
        restRequest.AddQueryParameter("$mask", bookmarkQueryMask.GetAttributeOfType<EnumMemberAttribute>().Value);
        // The body is an ExpandoObject so that the member names assigned below become the JSON
        // property names.
        dynamic body = new System.Dynamic.ExpandoObject();

        // With an empty parent id, the parentId property is left out of the JSON entirely rather
        // than sent as an empty string.
        if (!string.IsNullOrEmpty(parentPhysicalId))
        {
            body.parentId = parentPhysicalId;
        }

        // Title and description are always sent, so a default description goes out as "".
        dynamic attributes = new System.Dynamic.ExpandoObject();
        attributes.title = title;
        attributes.description = description;

        dynamic item = new System.Dynamic.ExpandoObject();
        item.attributes = attributes;
        // The server expects a list even for one bookmark; for title "T" under parent "P1", the
        // body becomes {"parentId":"P1","items":[{"attributes":{"title":"T","description":""}}]}.
        body.items = new List<System.Dynamic.ExpandoObject>() { item };

        // ExpandoObject implements IDictionary<string, object>, and the cast hands the body to
        // RestSharp as that dictionary, so its keys serialize as JSON properties.
        restRequest.AddJsonBody((System.Collections.Generic.IDictionary<string, object>)body);
        var response =
            ExecuteRequest<CreateBookmarkResponse>(restRequest: restRequest, requestInfoMessage: "Create bookmark");

        return response;
    }

    /// <summary>
    /// Attach objects to bookmark
    /// </summary>
    /// <param name="bookmarkPhId"></param>
    /// <param name="listOfObjectToLink">Physical Id and Object Type</param>
    /// <param name="bookmarkQueryMask"></param>
    /// <returns></returns>
    public PlatformResponseHolder<AttachDetachBookmarkResponse> Attach(string bookmarkPhId,
        List<(string physicalId, CadObjectType objectType)> listOfObjectToLink,
        BookmarkQueryMask bookmarkQueryMask = BookmarkQueryMask.Common) =>
        AttachDetach(bookmarkPhId, listOfObjectToLink, true, bookmarkQueryMask);

    /// <summary>
    /// Detach objects from bookmark
    /// </summary>
    /// <param name="bookmarkPhId"></param>
    /// <param name="listOfObjectToLink">Physical Id and Object Type</param>
    /// <param name="bookmarkQueryMask"></param>
    /// <returns></returns>
    public PlatformResponseHolder<AttachDetachBookmarkResponse> Detach(string bookmarkPhId,
        List<(string physicalId, CadObjectType objectType)> listOfObjectToLink,
        BookmarkQueryMask bookmarkQueryMask = BookmarkQueryMask.Common) =>
        AttachDetach(bookmarkPhId, listOfObjectToLink, false, bookmarkQueryMask);

    /// <summary>
    /// Locate what bookmark you need
    /// </summary>
    /// <param name="listOfObjectToSearch"></param>
    /// <returns></returns>
    public PlatformResponseHolder<LocateBookmarkResponse> LocateBookmarks(
        List<(string physicalId, CadObjectType objectType)> listOfObjectToSearch)
    {
        // Unlike the attach and detach paths, this guard also covers a null list.
        if (listOfObjectToSearch == null || listOfObjectToSearch.Count == 0)
        {
            return new PlatformResponseHolder<LocateBookmarkResponse>
            {
                DebugErrorMessage = "listOfObjectToSearch is empty"
            };
        }

        // No $mask parameter is added for the locate call.
        var restRequest = new RestRequest(resource: GetApiUrl("/resources/v1/modeler/dsbks/dsbks:Bookmark/locate"),
                                          method: Method.Post);
        var items = new List<System.Dynamic.ExpandoObject>();

        // Each tuple becomes one object; for id "abc", identifier is "abc" and relativePath is
        // "resources/v1/modeler/dsxcad/dsxcad:" followed by the CadObjectType member name, a slash
        // and "abc".
        foreach (var searchItem in listOfObjectToSearch)
        {
            dynamic body = new System.Dynamic.ExpandoObject();
            body.identifier = searchItem.physicalId;
            body.relativePath = $"resources/v1/modeler/dsxcad/dsxcad:{searchItem.objectType}/{searchItem.physicalId}";
            // The type string is looked up in PlatformInternalCadObjectType, while relativePath
            // above uses the CadObjectType name, so the two can differ for the same item.
            body.type = Enum.GetName(typeof(PlatformInternalCadObjectType), searchItem.objectType);
            body.source = "3DSpace";
            items.Add(body);
        }

        // The whole list is serialized up front into a single JSON array string with
        // System.Text.Json, which writes each ExpandoObject as a set of key/value properties.
        var serializedContent = JsonSerializer.Serialize(items);

        restRequest.AddJsonBody(serializedContent);
        var response =
            ExecuteRequest<LocateBookmarkResponse>(restRequest: restRequest, requestInfoMessage: "Locate bookmark");

        return response;
    }

        /// <summary>
    /// Attach objects to bookmark
    /// Not supported by 3DS;
    /// </summary>
    /// <param name="bookmarkPhId"></param>
    /// <param name="listPhysicalIdToAttach"></param>
    /// <returns></returns>
    public PlatformResponseHolder<PrivateAttachBookmarkResponse> PrivateAttach(string bookmarkPhId,
        List<string> listPhysicalIdToAttach)
    {
        // An empty bookmark id or an empty list returns early without a request.
        if (string.IsNullOrEmpty(bookmarkPhId) || listPhysicalIdToAttach.Count == 0)
        {
            return new PlatformResponseHolder<PrivateAttachBookmarkResponse>
            {
                DebugErrorMessage = "bookmarkPhId is null or empty or listPhysicalIdToAttach is empty"
            };
        }

        // This uses the FolderManagement folder content path, with the bookmark id treated as a
        // folder id, rather than the dsbks modeler path.
        var restRequest = new RestRequest(
            resource: GetApiUrl(endPoint: $"/resources/v1/FolderManagement/Folder/{bookmarkPhId}/content"),
            method: Method.Post);

        dynamic body = new System.Dynamic.ExpandoObject();
        // The ids are sent as one comma-separated string, not a JSON array; ["a","b"] becomes
        // "a,b".
        body.IDs = string.Join(",", listPhysicalIdToAttach);

        restRequest.AddJsonBody((System.Collections.Generic.IDictionary<string, object>)body);
        var response = ExecuteRequest<PrivateAttachBookmarkResponse>(restRequest: restRequest,
            requestInfoMessage: "Attach bookmark");
        return response;
    }

    /// <summary>
    /// Detach objects from bookmark
    /// Not supported by 3DS;
    /// </summary>
    /// <param name="bookmarkPhId"></param>
    /// <param name="listPhysicalIdToDetach"></param>
    /// <returns></returns>
    public PlatformResponseHolder<PrivateDetachBookmarkResponse> PrivateDetach(string bookmarkPhId,
        List<string> listPhysicalIdToDetach)
    {
        if (string.IsNullOrEmpty(bookmarkPhId) || listPhysicalIdToDetach.Count == 0)
        {
            return new PlatformResponseHolder<PrivateDetachBookmarkResponse>
            {
                DebugErrorMessage = "bookmarkPhId is null or empty or listPhysicalIdToDetach is empty"
            };
        }

        // This mirrors PrivateAttach, differing only in the removecontent path segment and the log
        // label.
        var restRequest = new RestRequest(
            resource: GetApiUrl(endPoint: $"/resources/v1/FolderManagement/Folder/{bookmarkPhId}/removecontent"),
            method: Method.Post);

        dynamic body = new System.Dynamic.ExpandoObject();
        body.IDs = string.Join(",", listPhysicalIdToDetach);

        restRequest.AddJsonBody((System.Collections.Generic.IDictionary<string, object>)body);
        var response = ExecuteRequest<PrivateDetachBookmarkResponse>(restRequest: restRequest,
            requestInfoMessage: "Detach bookmark");
        return response;
    }

    /// <summary>
    /// Attach/Detach objects to/from bookmark
    /// </summary>
    /// <param name="bookmarkPhId"></param>
    /// <param name="listOfObjectToLink"></param>
    /// <param name="willAttach"></param>
    /// <param name="bookmarkQueryMask"></param>
    /// <returns></returns>
    private PlatformResponseHolder<AttachDetachBookmarkResponse> AttachDetach(string bookmarkPhId,
        List<(string physicalId, CadObjectType objectType)> listOfObjectToLink, bool willAttach,
        BookmarkQueryMask bookmarkQueryMask = BookmarkQueryMask.Common)
    {
        // Both Attach and Detach pass through this single guard.
        if (string.IsNullOrEmpty(bookmarkPhId) || listOfObjectToLink.Count == 0)
        {
            return new PlatformResponseHolder<AttachDetachBookmarkResponse>
            {
                DebugErrorMessage = "bookmarkPhId is null or empty or listOfObjectToLink is empty"
            };
        }

        // For directly operate on bookmarks
        var endPoint =
            $"/resources/v1/modeler/dsbks/dsbks:Bookmark/{bookmarkPhId}/{(willAttach ? "attach" : "detach")}";

        // Only the last path segment depends on willAttach: for bookmark "B1" it ends in
        // ".../dsbks:Bookmark/B1/attach" when attaching and "/detach" when detaching.
        var restRequest = new RestRequest(resource: GetApiUrl(endPoint: endPoint), method: Method.Post);
        restRequest.AddQueryParameter(name: "$mask",
                                      value: bookmarkQueryMask.GetAttributeOfType<EnumMemberAttribute>().Value);

        // The item shape matches LocateBookmarks, so a change to one payload likely needs the same
        // change in the other.
        var items = new List<System.Dynamic.ExpandoObject>();

        foreach (var (physicalId, objectType) in listOfObjectToLink)
        {
            dynamic body = new System.Dynamic.ExpandoObject();
            body.identifier = physicalId;
            body.relativePath = $"resources/v1/modeler/dsxcad/dsxcad:{objectType}/{physicalId}";
            body.type = Enum.GetName(typeof(PlatformInternalCadObjectType), objectType);
            body.source = "3DSpace";
            items.Add(body);
        }

        // As in LocateBookmarks, the list is sent as a pre-serialized JSON array string.
        var serializedContent = JsonSerializer.Serialize(items);

        restRequest.AddJsonBody(serializedContent);
        // The log label follows the same willAttach flag as the endpoint, so the logs tell the two
        // operations apart.
        var response = ExecuteRequest<AttachDetachBookmarkResponse>(restRequest: restRequest,
            requestInfoMessage: (willAttach ? "Attach bookmark" : "Detach bookmark"));
        return response;
    }

    /// <summary>
    /// Remove bookmark
    /// </summary>
    /// <param name="bookmarkPhId"></param>
    /// <returns></returns>
    public PlatformResponseHolder<RemoveBookmarkResponse> RemoveBookmark(string bookmarkPhId)
    {
        if (string.IsNullOrEmpty(bookmarkPhId))
        {
            return new PlatformResponseHolder<RemoveBookmarkResponse>
            {
                DebugErrorMessage = "bookmarkPhId is null or empty"
            };
        }

        // The delete request carries only the id in the path, with no body and no $mask.
        var restRequest =
            new RestRequest(resource: GetApiUrl(endPoint: $"/resources/v1/modeler/dsbks/dsbks:Bookmark/{bookmarkPhId}"),
                            method: Method.Delete);
        // The holder returned by ExecuteRequest is passed back unchanged, as in every other method
        // here.
        var response = ExecuteRequest<RemoveBookmarkResponse>(restRequest: restRequest,
                                                              requestInfoMessage: "Remove bookmark");
        return response;
    }
}
