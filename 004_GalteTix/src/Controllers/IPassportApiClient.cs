using GalteTix.Controllers.Space;
using GalteTix.Controllers.Swym;
using GalteTix.Models;
using GalteTix.Models.HTTP.Passport;
using System.Net;
using System.Web;

namespace GalteTix.Controllers
{
    /// <summary>
    /// See <br/>
    /// <inheritdoc cref="AbstractWebServiceClient.AbstractParameterPlatformConnection"/><br/>
    /// for why the  useHttpOnlyObjectStorage  constructor parameter cannot be false.
    /// </summary>
    /// <summary>
    /// Throws <see cref="PlatformQueryMissingRequierementException"/>, <br/>
    /// <see cref="Cas.CasServiceRedirectUrlNullException"/> when  tryCas  is true through
    /// <see cref="RegistryApiClient.GetPlatformServiceUrlsRegistry"/>, <br/>
    /// <see cref="ThreeSpaceApiClient.PassportAndServiceConstructor.OnCasTgc(string)"/>
    /// Throws <see cref="PlatformUnreachableException"/>,
    /// </summary>
    public interface IPassportApiClient : IAbstractWebServiceClient
    {
        /// <returns>Null if no cas_tgc has been set OR if the root_url from the plmcsa configuration is invalid</returns>
        public Models.PlatformResponseHolder<IFederatedSearchApiClient> GetFederatedSearchApiClient(bool automaticValidationCasToken = true);
        /// <returns>Null if no cas_tgc has been set OR if the root_url from the plmcsa configuration is invalid</returns>
        public Models.PlatformResponseHolder<ICompassApiClient> GetCompassApiClient(bool automaticValidationCasToken = true);
        /// <returns>Null if no cas_tgc has been set OR if the root_url from the plmcsa configuration is invalid</returns>
        public Models.PlatformResponseHolder<IRegistryApiClient>? GetRegistryApiClient();
        /// <returns>Null if no cas_tgc has been set OR if the root_url from the plmcsa configuration is invalid</returns>
        public Models.PlatformResponseHolder<IPassportApiClient>? GetPassportApiClient(bool automaticValidationCasToken = true);

        /// <returns>Null if no plm_ctk has been set OR if the root_url from the plmcsa configuration is invalid</returns>
        public Models.PlatformResponseHolder<ICADDesignIntegrationApiClient> GetCADDesignIntegrationApiClient(string securityContext = "", bool automaticValidationCasToken = true);
        /// <returns>Null if no plm_ctk has been set OR if the root_url from the plmcsa configuration is invalid</returns>
        public Models.PlatformResponseHolder<IRelationalExplorerApiClient> GetRelationnalExplorerApiClient(string securityContext = "", bool automaticValidationCasToken = true);
        /// <summary>
        /// Nullable result, unlike most getters here; callers must check for null before use.
        /// </summary>
        public Models.PlatformResponseHolder<IBookmarkApiClient>? GetBookmarkApiClient(string securityContext = "", bool automaticValidationCasToken = true);
        /// <summary>
        /// Allow upload of files to dedicated machine. The 3DS warning message can make the process fail non
        /// </summary>
        public Models.PlatformResponseHolder<IDerivedOutputWebServiceClient> GetDerivedOutputWebServiceClient(string securityContext = "", bool automaticValidationCasToken = true);
        /// <summary>
        /// CAN LOCK/UNLOCK FILES !!! make by PLM.
        /// </summary>
        public Models.PlatformResponseHolder<IDocumentApiClient>? GetDocumentApiClient(string securityContext, bool automaticValidationCasToken = true);
        /// <returns>Null if no plm_ctk has been set OR if the root_url from the plmcsa configuration is invalid</returns>
        public Models.PlatformResponseHolder<IThreeDSpaceAppApiClient> Get3DSpaceAppApiClient(string securityContext, bool automaticValidationCasToken = true);

        /// <summary>
        /// securityContext has no default here, so callers must always supply one.
        /// </summary>
        public Models.PlatformResponseHolder<IEngineeringApiClient> GetEngineeringApiClient(string securityContext, bool automaticValidationCasToken = true);

        /// <summary>
        /// Nullable result and a required securityContext; callers must handle both.
        /// </summary>
        public Models.PlatformResponseHolder<ILifecycleApiClient>? GetLifecycleApiClient(string securityContext, bool automaticValidationCasToken = true);

        /// <returns>Null if no plm_ctk has been set OR if the root_url from the plmcsa configuration is invalid</returns>
        public Models.PlatformResponseHolder<IPeopleAndOrganizationApiClient> GetPeopleAndOrganizationApiClient(bool automaticValidationCasToken = true);
        /// <returns>Null if no plm_ctk has been set OR if the root_url from the plmcsa configuration is invalid</returns>
        public Models.PlatformResponseHolder<ISwymUserApiClient>? GetSwymUserApiClient(bool automaticValidationCasToken = true);

        /// <summary>
        /// Throw <see cref="InvalidQueryArgumentException"/>.
        /// </summary>
        /// <param name="service">Set to a empty  PlatformService  to return the platform URI.</param>
        /// <param name="serviceUrlParameter">Ignored when  service  not empty</param>
        public Models.PlatformResponseHolder<GetTransientTokenResponse> GetTransientToken(PlatformService? service = null, string serviceUrlParameter = "");

        /// <summary>
        /// Throw <see cref="InvalidQueryArgumentException"/>.
        /// </summary>
        /// <param name="serviceUrl">Set to null to return the  cas-server  URI. Then  tryCas  is ignored.</param>
        public Models.PlatformResponseHolder<GetTransientTokenResponse> GetTransientTokenNotDefinedService(string serviceUrl = "");

        /// <summary>
        /// serviceUrl has no default, unlike GetTransientTokenNotDefinedService, so a value must
        /// always be passed.
        /// </summary>
        public Models.PlatformResponseHolder<string> GetServiceTicketNotDefinedService(string serviceUrl);

        /// <summary>
        /// <inheritdoc cref="IPassportApiClient.GetTransientToken"/>
        /// </summary>
        public Models.PlatformResponseHolder<bool> Logout(PlatformService? service = null);

        /// <summary>
        /// Create the necessary environment variables accessible at application startup through calls of <br/>
        /// <inheritdoc cref="Core.PlmcsaReader.IPlmcsaReader.GetPlatformAppCredentials"/><br/>
        /// See  <br/>
        /// <inheritdoc cref="Core.PlmcsaReader.PlmcsaManager(string)"/>.
        /// See <br/>
        /// environment variables usage<br/>
        /// <inheritdoc cref="IPassportApiClient.IPassportApiClient(string, string, string, bool)"/>.<br/>
        /// </summary>
        /// <param name="target">
        /// The Process and User target will be forgotten after the process died, while the Machine one will only be
        /// forgotten after a reboot and Administrator access was needed at its creation in this method.
        /// </param>
        public void CreateStartUpEnvironmentVariables(string plmcsaFolderPath, EnvironmentVariableTarget target);
        /// <summary>
        /// Counterpart of CreateStartUpEnvironmentVariables. It must use the same target to remove
        /// what was created; clearing Machine-level variables may need the same administrator
        /// access.
        /// </summary>
        public void ClearStartUpEnvironmentVariables(EnvironmentVariableTarget target);

        /// <summary>
        /// Allow getting "Compass detailed information about user, group and org" <br/>
        /// <inheritdoc cref="GalteTix.HttpApiClient.AbstractWebServiceClient.AbstractHttpConnectedToPlatform{T}.UseCookieObjectStorageToSimulateWebBrowser(System.Net.CookieContainer, PlatformAppCredentials, HttpClientHandler?)"/>
        /// <returns>Null if request error</returns>
        /// <exception cref="NoCasTgcDefinedException"/>
        /// </summary>
        public Models.PlatformResponseHolder<CurrentUserInformations>? GetCurrentUserInformations();


        /// <summary>
        /// Work only on  ...xls/#!.../...  response.
        /// </summary>
        public (string ticket, string currentCasCookie) ExtractAuthenticationInfoFromLoginRedirect(HttpWebResponse response);

        /// <summary>
        /// Throw <see cref="ArgumentException"/> by forwarding a <see cref="NullReferenceException"/> when \service
        /// parameter is not valid or missing.
        /// </summary>
        public (string ticket, string currentCasCookie) ExtractAuthenticationInfoFromLoginRedirect(HttpRequest request);

        /// <summary>
        /// serviceRedirectUrl must be the service the ticket was issued for, for example as
        /// returned by ExtractAuthenticationInfoFromLoginRedirect.
        /// </summary>
        public Models.PlatformResponseHolder<ServiceTicketValidationResponse> ValidateServiceTicket(string serviceTicket, string serviceRedirectUrl);
    }
}
