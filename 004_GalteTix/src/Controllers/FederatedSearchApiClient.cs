/*
 * Sends search queries to the federated search service and builds the two kinds of query used
 * here: one listing workspace items and one looking up a single object by physical id. Search
 * posts a query as JSON to the service's /search path through the inherited ExecuteRequest. The
 * query builders only fill in objects; nothing is sent until a query is passed to Search.
 * CallToForgeNextStart runs a lookup for a nonexistent id and stores values from the response's
 * next-start string on static members of FederatedSearchQuery, shared by all query objects.
 */
using GalteTix.Models;
using GalteTix.Models.HTTP.FederatedSearch;
using RestSharp;
using System.Collections.Generic;
using System.Linq;

namespace GalteTix.Controllers
{
    public class FederatedSearchApiClient : AbstractWebServiceClient, IFederatedSearchApiClient
    {
        // https://help.3ds.com/2022/swymir20wps/english/en-US/dsfedsearch_api_developerguide/glomod-FederatedSearch_DeveloperGuide.htm?3DSPhysicalId=REG_1410433310736_gmir

        public FederatedSearchApiClient(PlatformConnectionInfo platformConnectionInfo)
            : base(platformConnectionInfo, PlatformService.FederatedSearch)
        {

        }

        public PlatformResponseHolder<FederatedSearchResponse> Search(FederatedSearchQuery federatedSearchQuery)
        {
            // A null query sends no request; the returned holder carries only the debug message
            // and no raw response.
            if (federatedSearchQuery == null)
            {
                return new PlatformResponseHolder<FederatedSearchResponse>
                {
                    DebugErrorMessage = "federatedSearchQuery is null"
                };
            }

            // Filling in the tenant writes to the caller's object, so a reused query keeps this
            // client's tenant even if it is later sent through a client for another tenant.
            if (string.IsNullOrEmpty(federatedSearchQuery.Tenant))
            {
                federatedSearchQuery.Tenant = CurrentPlatformTenantName;
            }

            RestRequest request = new RestRequest(GetApiUrl("/search"), Method.Post);
            request.AddJsonBody(federatedSearchQuery);

            return ExecuteRequest<FederatedSearchResponse>(request, "Search from 3DSearch", true);
        }


        /// <summary>
        /// Asks for up to the first 500 workspace-type items sorted by label. The parameter named
        /// local is passed through as the locale, and its empty default leaves the locale blank.
        /// </summary>
        public FederatedSearchQuery GetAllBookmarksSearchQuery(string securityContext, string local = "")
        {
            // The context is given the "ctx::" prefix here, so callers pass it without one: "abc"
            // becomes "ctx::abc".
            return new FederatedSearchQuery
            {
                SelectPredicate = new List<string>{ "ds6w:label", "physicalid", "mxid", "ds6w:type", "ds6w:identifier",
                    "ds6w:classification", "icon_2ddefaultthb.subtype", "ds6w:reservedBy", "relcount", "taxonomies",
                    "bookmarkLocation", "ds6wg:revision", "ds6w:reserved", "ds6w:description", "ds6w:modified",
                    "ds6w:created", "ds6w:responsible", "ds6w:status", "ds6w:policy", "ds6w:organizationResponsible",
                    "ds6w:project", "isLastRevision", "defaultSort" },
                OrderField = "ds6w:label",
                Start = 0,
                Nresults = 500,
                Query = "flattenedtaxonomies:\"types/Workspace\"",
                Label = "Get all bookmarks",
                Locale = local,
                SelectFile = new List<string> { "icon", "thumbnail_2d" },
                Source = new List<string> { "3dspace" },
                Indexmode = "true",
                Login = new Login
                {
                    Space = new Space
                    {
                        SecurityContext = "ctx::" + securityContext
                    }
                },
                Refine = new Refine()
            };
        }


        /// <summary>
        /// Matches one physical id, inserted as-is between "(physicalid:" and ")", so id "A1" gives
        /// the query text "(physicalid:A1)". Unlike the bookmark query it also asks for snippets,
        /// with the same 500-result page and label ordering.
        /// </summary>
        public FederatedSearchQuery GetSearchObjectByPhysicalId(string securityContext, string physicalId, string local = "")
        {
            return new FederatedSearchQuery
            {
                SelectPredicate = new List<string> { "ds6w:label", "ds6w:type", "ds6w:description", "ds6w:identifier", "ds6w:modified", "ds6w:created",
                    "ds6wg:revision", "ds6w:status", "ds6w:responsible", "owner", "ds6w:responsibleUid", "ds6wg:filesize", "ds6w:project",
                    "ds6w:dataSource", "ds6w:community", "ds6w:folder", "dcterms:title", "dcterms:description" },
                SelectSnippets = new List<string> { "ds6w:snippet", "ds6w:label:snippet", "ds6w:responsible:snippet"},
                OrderField = "ds6w:label",
                Start = 0,
                Nresults = 500,
                Query = $"(physicalid:{physicalId})",
                Label = "Search object by physical id",
                Locale = local,
                SelectFile = new List<string> { "icon", "thumbnail_2d" },
                Source = new List<string> { "3dspace" },
                Indexmode = "true",
                Login = new Login
                {
                    Space = new Space
                    {
                        SecurityContext = "ctx::" + securityContext
                    }
                },
                Refine = new Refine()
            };
        }

        /// <summary>
        /// Generate a bad ID search. This short call to 3DSearch retrieves the reference values
        /// given in the next start of the response and stores them on <see cref="FederatedSearchQuery"/>.
        /// </summary>
        public void CallToForgeNextStart()
        {
            // The id and context are fixed values; only the next-start data of the response is
            // used, not any matched objects.
            FederatedSearchQuery query = GetSearchObjectByPhysicalId("prefered", "badId");
            var response = Search(query);

            // When there is no response, no parsed body or no next-start string, the static values
            // stay as they were.
            if (response?.FormattedPlatformResponse != null && response.FormattedPlatformResponse.Infos?.NextStart != null)
            {
                // Splits on single spaces, so a run of spaces produces empty tokens that still
                // count toward the length.
                string[] nextStartTokens = response.FormattedPlatformResponse.Infos.NextStart.Split(' ');
                FederatedSearchQuery.MagicNumber = nextStartTokens.LastOrDefault();
                // The count leaves out the last token and three more: "a b c d e f" has six
                // tokens, so MagicNumber becomes "f" and NumberOfParameters becomes 2.
                FederatedSearchQuery.NumberOfParameters = nextStartTokens.Length - 1 - 3;
            }
        }

    }
}
