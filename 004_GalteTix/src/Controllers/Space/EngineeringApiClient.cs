#nullable enable

using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using GalteTix.Models;
using GalteTix.Models.HTTP.Engineering;
using RestSharp;

namespace GalteTix.Controllers.Space
{
    /// <summary>
    /// Controller for Engineering Items and instances of engineering items
    /// </summary>
    public class EngineeringApiClient : Abstract3DSpaceWebServiceClient, IEngineeringApiClient
    {
        /// <summary>
        /// initialize AbstractWebServiceClient
        /// </summary>
        /// <param name="platformConnectionInfo"></param>
        /// <param name="securityContext"></param>
        internal EngineeringApiClient(PlatformConnectionInfo platformConnectionInfo, string securityContext) : base(platformConnectionInfo, securityContext) { }

        /// <summary>
        /// To Get engineering item by its Id
        /// The Details mask lists all attributes available for an EngineeringItem's element.
        /// </summary>
        /// <param name="engineeringItemId"></param>
        /// <returns></returns>

        public PlatformResponseHolder<EngineeringApiResult> GetEngineeringItemById(string engineeringItemId)
        {
            // Empty ids are answered locally with a debug message and no HTTP call.
            if (string.IsNullOrEmpty(engineeringItemId))
            {
                return new PlatformResponseHolder<EngineeringApiResult>()
                {
                    DebugErrorMessage = $"{nameof(engineeringItemId)} is null or empty",
                };
            }

            // The id goes straight into the path with no escaping, so it must already be URL-safe.
            var request = new RestRequest(GetApiUrl($"/resources/v1/modeler/dseng/dseng:EngItem/{engineeringItemId}"));
            request.AddQueryParameter("$mask", "dsmveng:EngItemMask.Details");

            return ExecuteRequest<EngineeringApiResult>(request, $"Get engineering item by Id");
        }

        /// <summary>
        /// To Creates one or many Engineering Item.
        /// </summary>
        /// <param name="itemsToCreate"></param>
        /// <returns></returns>

        public PlatformResponseHolder<EngineeringApiResult> CreateEngineeringItem(List<EngineeringItemRequest> itemsToCreate)
        {
            // The ExpandoObject is cast to a dictionary so the body serializes as a JSON object
            // with one "items" array, e.g. {"items":[{...},{...}]}, letting one POST create
            // several items.
            dynamic body = new ExpandoObject();
            body.items = itemsToCreate;

            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dseng/dseng:EngItem"), method: Method.Post);
            request.AddJsonBody((IDictionary<string, object>)body, ContentType.Json);

            return ExecuteRequest<EngineeringApiResult>(request, $"Create new engineering item");
        }

        /// <summary>
        /// To Gets an Engineering Instance
        /// </summary>
        /// <param name="engineeringItemId"></param>
        /// <param name="engineeringItemInstanceId"></param>
        /// <returns></returns>

        public PlatformResponseHolder<EngineeringApiResult> GetEngineeringItemInstanceById(string engineeringItemId, string engineeringItemInstanceId)
        {
            // Both ids are needed to build the nested path, so if either one is missing no request
            // is made.
            if (string.IsNullOrEmpty(engineeringItemId) || string.IsNullOrEmpty(engineeringItemInstanceId))
            {
                return new PlatformResponseHolder<EngineeringApiResult>()
                {
                    DebugErrorMessage = $"{nameof(engineeringItemId)} or {nameof(engineeringItemInstanceId)} is null or empty",
                };
            }

            var request = new RestRequest(GetApiUrl($"/resources/v1/modeler/dseng/dseng:EngItem/{engineeringItemId}/dseng:EngInstance/{engineeringItemInstanceId}"));
            request.AddQueryParameter("$mask", "dsmveng:EngInstanceMask.Details");

            return ExecuteRequest<EngineeringApiResult>(request, $"Get engineering items instance by ID");
        }

        /// <summary>
        /// To Get engineering instances by its Engineering Item id
        /// </summary>
        /// <param name="engineeringItemId"></param>
        /// <returns></returns>

        public PlatformResponseHolder<EngineeringApiResult> GetAllEngineeringItemInstanceByEngineeringItemId(string engineeringItemId)
        {
            if (string.IsNullOrEmpty(engineeringItemId))
            {
                return new PlatformResponseHolder<EngineeringApiResult>()
                {
                    DebugErrorMessage = $"{nameof(engineeringItemId)} is null or empty",
                };
            }

            var request = new RestRequest(GetApiUrl($"/resources/v1/modeler/dseng/dseng:EngItem/{engineeringItemId}/dseng:EngInstance"));
            request.AddQueryParameter("$mask", "dsmveng:EngInstanceMask.Details");

            return ExecuteRequest<EngineeringApiResult>(request, $"Get all engineering items instance by Engineering Item id");
        }

        /// <summary>
        /// To Create new Engineering Item instances
        /// </summary>
        /// <param name="engineeringItemId"></param>
        /// <param name="engineeringItemInstanceRequests"></param>
        /// <returns></returns>

        public PlatformResponseHolder<EngineeringApiResult> CreateEngineeringItemInstance(string engineeringItemId, List<EngineeringItemInstanceRequest> engineeringItemInstanceRequests)
        {
            // Same wrapping as item creation, but under the key "instances", all created beneath
            // the one parent item in the URL.
            dynamic body = new ExpandoObject();
            body.instances = engineeringItemInstanceRequests;

            // Unlike the getters, the parent id is not checked here, so a null or empty id still
            // yields a request with an empty path segment.
            var request = new RestRequest(GetApiUrl($"/resources/v1/modeler/dseng/dseng:EngItem/{engineeringItemId}/dseng:EngInstance"), method: Method.Post);
            request.AddJsonBody((IDictionary<string, object>)body, ContentType.Json);

            return ExecuteRequest<EngineeringApiResult>(request, $"Create new engineering items instance");
        }

        /// <summary>
        /// To Detach the specified instances from their assembly structures
        /// </summary>
        /// <param name="listOfEngineeringItemInstanceId"></param>
        /// <returns></returns>

        public PlatformResponseHolder<bool> DetachEngineeringItemInstances(List<string> listOfEngineeringItemInstanceId)
        {
            // An empty list counts as success and makes no call. A null list throws here instead
            // of being reported through DebugErrorMessage like the id checks elsewhere.
            if (listOfEngineeringItemInstanceId.Count == 0)
            {
                return new PlatformResponseHolder<bool>()
                {
                    FormattedPlatformResponse = true,
                };
            }

            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dseng/invoke/dseng:detachEngInstances"), method: Method.Post);

            // Detaching goes through HttpApiClientFollow directly rather than ExecuteRequest, so
            // this method attaches the anti-forgery token itself; if that fails, its holder is
            // returned as is and no detach request is sent.
            PlatformResponseHolder<bool> csrfAddRequest = AddCSRFTokenToRequest(request);
            if (!csrfAddRequest.FormattedPlatformResponse)
            {
                return csrfAddRequest;
            }

            // The security context is added after the token step, so a failed token lookup returns
            // before any other header is set.
            AddSecurityContext(request);
            request.AddJsonBody(listOfEngineeringItemInstanceId);

            PlatformResponseHolder<bool> response = new()
            {
                RawHttpResponse = HttpApiClientFollow.Execute(request),
            };

            // The token is read back from every response, failed ones included, so the next
            // protected call uses the value the server last issued.
            ExtractCSRFTokenFromResponse(response.RawHttpResponse);
            LogQuery(request, response.RawHttpResponse, $"Detach engineering item instances");

            // The result is only the HTTP success flag; the response body is never deserialized,
            // so callers get true or false with no per-instance detail.
            response.FormattedPlatformResponse = response.RawHttpResponse.IsSuccessful;

            return response;
        }

        /// <summary>
        /// To Searches for Engineering Item. Search are applied in the Title and Reference
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>

        public PlatformResponseHolder<EngineeringApiResult> GetEngineeringItems(string? search)
        {
            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dseng/dseng:EngItem/search"));
            // Only the empty string skips the search term. A null search is still passed to
            // AddQueryParameter, unlike the id checks in the other methods.
            if (search != "")
            {
                request.AddQueryParameter("$searchStr", search);
            }
            // The Details mask asks the server for every attribute of each found item instead of
            // the default subset.
            request.AddQueryParameter("$mask", "dsmveng:EngItemMask.Details");

            return ExecuteRequest<EngineeringApiResult>(request, $"Get engineering items");
        }

        /// <summary>
        /// To modify Engineering Item Attributes
        /// Attributes you can modify : Title, Description, V_Name, V_Version, V_Creator and V_status
        /// </summary>
        /// <param name="engineeringItemId"></param>
        /// <param name="engineeringItemRequest"></param>
        /// <returns></returns>

        public PlatformResponseHolder<EngineeringApiResult> ModifyEngineeringItem(string engineeringItemId, EngineeringItemRequest engineeringItemRequest)
        {
            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dseng/dseng:EngItem/{ID}"), method: Method.Patch);
            // The id is put into the "{ID}" placeholder of the resource path, so the token name
            // must match the placeholder exactly.
            request.AddUrlSegment("ID", engineeringItemId); // replaces matching token in request.Resource
            // Only the Attributes part of the request object is sent as the PATCH body; the other
            // members are left out.
            request.AddJsonBody(engineeringItemRequest.Attributes);

            return ExecuteRequest<EngineeringApiResult>(request, "Modify engineering item");
        }

        /// <summary>
        /// To Modifies one Engineering Item instance attributes
        /// </summary>
        /// <param name="engineeringItemId"></param>
        /// <param name="engineeringIteminstanceId"></param>
        /// <param name="engItemInstanceRequest"></param>
        /// <returns></returns>

        public PlatformResponseHolder<EngineeringApiResult> ModifyEngineeringItemInstance(string engineeringItemId, string engineeringIteminstanceId, EngineeringItemInstanceRequest engItemInstanceRequest)
        {
            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dseng/dseng:EngItem/{PID}/dseng:EngInstance/{ID}"), method: Method.Patch);
            // Both placeholders must be filled; a "{PID}" or "{ID}" left unreplaced would be sent
            // literally in the path.
            request.AddUrlSegment("PID", engineeringItemId); // replaces matching token in request.Resource
            request.AddUrlSegment("ID", engineeringIteminstanceId); // replaces matching token in request.Resource
            request.AddJsonBody(engItemInstanceRequest.Attributes);

            return ExecuteRequest<EngineeringApiResult>(request, "Modify engineering item instance");
        }


        /// <summary>
        /// To Delete one Engineering Item
        /// Engineering Item shall not have any instances
        /// </summary>
        /// <param name="engineeringItemId"></param>
        /// <returns></returns>

        public PlatformResponseHolder<bool> DeleteEngineeringItem(string engineeringItemId)
        {
            var request = new RestRequest(GetApiUrl("/resources/v1/modeler/dseng/dseng:EngItem/{ID}"), method: Method.Delete);
            request.AddUrlSegment("ID", engineeringItemId); // replaces matching token in request.Resource

            PlatformResponseHolder<bool> response = ExecuteRequestRaw<bool>(request, "Delete engineering item.");
            // A null raw response is turned into false so callers can always read
            // FormattedPlatformResponse without checking the raw response.
            if (response.RawHttpResponse == null)
            {
                response.FormattedPlatformResponse = false;
                return response;
            }

            // Success is judged by status alone; the server rejects items that still have
            // instances, which then shows up here as false.
            response.FormattedPlatformResponse = response.RawHttpResponse.IsSuccessful;

            return response;
        }
    }
}
