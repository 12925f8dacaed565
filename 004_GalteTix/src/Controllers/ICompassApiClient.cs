using GalteTix.Models.HTTP.Compass;

namespace GalteTix.Controllers
{
    /// <summary>
    /// How to connect to the Compass API.<br/>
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
    public interface ICompassApiClient : IAbstractWebServiceClient
    {
        /// <summary>
        /// Retrieves the URLs for the platform services.
        /// </summary>
        /// <returns>A <see cref="PlatformResponseHolder{T}"/> containing the platform service URLs.</returns>
        /// <exception cref="PlatformQueryMissingRequierementException">Throws when no TGC token from cas has been supplied.</exception>
        public Models.PlatformResponseHolder<GetPlatformServiceUrlsReponse> GetPlatformServiceUrls();


        /// <summary>
        /// Get informations related to the user associated with the current CASTGC and platform tenant.
        /// </summary>
        /// <param name="platformTenantFilter">Use the platform tenant name from the platform constructor if this parameter is not defined.</param>
        /// <param name="includeRoles">Unknown query parameter used by official compass client.</param>
        /// <param name="includesCustomRoles">Unknown query parameter used by official compass client.</param>
        /// <param name="includeLegal">Unknown query parameter used by official compass client.</param>
        /// <returns></returns>
        /// <exception cref="PlatformQueryMissingRequierementException">Throws when no TGC token from cas has been supplied.</exception>
        public Models.PlatformResponseHolder<GetUserPlatformDataResponse> GetUserPlatformData(string platformTenantFilter = "", bool includeRoles = true, bool includesCustomRoles = true, bool includeLegal = true);

        /// <summary>
        /// Throw <see cref="AbstractWebServiceClient.NoCasTgcDefinedException"/> if Tgc is not define in the context.
        /// Return "" if no CSRF
        /// </summary>
        public Models.PlatformResponseHolder<string> GetCSRF();
    }
}
