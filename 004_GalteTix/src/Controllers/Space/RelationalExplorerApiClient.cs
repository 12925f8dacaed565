/*
 * Queries the relational navigation service with POST requests whose JSON bodies are built as
 * ExpandoObjects. GetEcoSystem sends a list of physical ids plus relation types. The obsolete
 * GetLinkInfo sends link ids to a split-count endpoint under a widget id built from the sessionId
 * field, which that method renews on every call.
 */
using System;
using System.Collections.Generic;
using GalteTix.Models;
using GalteTix.Models.HTTP.RelationnalExplorer;
using Dassault.Systemes.FrameworkExtensions;
using RestSharp;

namespace GalteTix.Controllers.Space
{
    public class RelationalExplorerApiClient : Abstract3DSpaceWebServiceClient, IRelationalExplorerApiClient
    {
        private string sessionId;
        internal RelationalExplorerApiClient(PlatformConnectionInfo platformConnectionInfo, string securityContext) : base(platformConnectionInfo, securityContext)
        {
            // This first value is replaced by the first GetLinkInfo call before it is ever read;
            // GetEcoSystem does not use it.
            sessionId = StringUtils.GenerateRandomHexString(6);
        }

        public PlatformResponseHolder<GetEcoSystemResponse> GetEcoSystem(string physicalId, List<string> listOfRelationsType = null)
        {
            // A single id is wrapped in a one-element list, so both overloads send the same body
            // shape.
            return GetEcoSystem(new List<string>() { physicalId }, listOfRelationsType);
        }
        public PlatformResponseHolder<GetEcoSystemResponse> GetEcoSystem(List<string> physicalIds, List<string> listOfRelationsType = null)
        {
            dynamic body = new System.Dynamic.ExpandoObject();
            body.timeout = 60000;
            body.countmanagement = false;
            body.ids = physicalIds;
            body.trueREST = true;
            // A null relation list falls back to a single default entry; an empty list is sent as
            // given.
            body.relations = listOfRelationsType ?? new List<string>()
            {
                "use-auto-by-type-relations"
            };

            var restRequest = new RestRequest(GetApiUrl("/resources/enorelnav/navigate/getecosystem"), Method.Post);
            // Casting the ExpandoObject to IDictionary passes its members as key/value pairs, so
            // the JSON object gets the keys timeout, countmanagement, ids, trueREST and relations.
            restRequest.AddJsonBody((IDictionary<string, object>)body, ContentType.Json);


            return ExecuteRequest<GetEcoSystemResponse>(restRequest, "Get info by RelationalExplorerApiClient.GetEcoSystem");
        }

        [System.Obsolete("Use GetEcoSystem instead")]
        public PlatformResponseHolder<GetLinkInfoResponse> GetLinkInfo(string linksId)
        {
            return GetLinkInfo(new List<string>() { linksId });
        }
        [System.Obsolete("Use GetEcoSystem instead")]
        public PlatformResponseHolder<GetLinkInfoResponse> GetLinkInfo(List<string> linksIds)
        {
            // Regenerate the session id at each call to prevent the use of the same session id in the internal API.
            sessionId = StringUtils.GenerateRandomHexString(6);
            dynamic body = new System.Dynamic.ExpandoObject();
            body.widgetId = "preview-" + sessionId;
            body.timeout = 60000;
            body.countmanagement = true;
            body.ids = linksIds;

            var restRequest = new RestRequest(GetApiUrl("/resources/enorelnav/navigate/splitCount"), Method.Post);
            restRequest.AddJsonBody((IDictionary<string, object>)body, ContentType.Json);


            return ExecuteRequest<GetLinkInfoResponse>(restRequest, "Get info by RelationalExplorerApiClient.GetLinkInfo");
        }
    }

}
