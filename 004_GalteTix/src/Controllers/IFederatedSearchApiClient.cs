using GalteTix.Models.HTTP.FederatedSearch;

namespace GalteTix.Controllers
{
    /// <summary>
    /// How to connect to the Federated Search API.<br/>
    /// See <br/>
    /// <inheritdoc cref="IPassportApiClient.CreateStartUpEnvironmentVariables(string, EnvironmentVariableTarget)"/><br/>
    /// for reading from plmcsa.<br/>
    /// See <br/>
    /// <inheritdoc cref="HttpApiClient.WebServiceClient.CreateAuthentifiedClientBasedOnCasTgc(PlatformAppCredentials, string)"/><br/>
    /// for the credentials from plmcsa.
    /// </summary>
    /// <summary>
    /// Throws <see cref="PlatformQueryMissingRequierementException"/>
    /// </summary>
    public interface IFederatedSearchApiClient : IAbstractWebServiceClient
    {
        /// <summary>
        /// Bookmarks are created with proper federated search query builder.
        /// </summary>
        public Models.PlatformResponseHolder<FederatedSearchResponse> Search(Models.HTTP.FederatedSearch.FederatedSearchQuery federatedSearchQuery);

        /// <summary>
        /// local defaults to "", which callers use when no locale is given.
        /// </summary>
        public FederatedSearchQuery GetAllBookmarksSearchQuery(string securityContext, string local = "");

        /// <summary>
        /// physicalId is paired with securityContext to build a query, and local defaults to "".
        /// </summary>
        public FederatedSearchQuery GetSearchObjectByPhysicalId(string securityContext, string physicalId, string local = "");

        /// <summary>
        /// Free resources created with useDedicateHandlerFactory. Mainly used to trigger NextStart node update on Open Tenant Machine.
        /// </summary>
        public void CallToForgeNextStart();
    }
}
