using GalteTix.Models;
using RestSharp;

namespace GalteTix.Controllers
{
    /// <summary>
    /// Represents an abstract platform web service client that is not platform-specific.
    /// Every web service client must implement this interface.
    /// </summary>
    public interface IAbstractWebServiceClient : IDisposable
    {
        /// <summary>
        /// Gets the URL for the specified platform service.
        /// </summary>
        /// <param name="platformService">The platform service for which to get the URL.</param>
        /// <returns>The URL for the specified platform service.</returns>
        public Models.PlatformResponseHolder<string> GetUrlForService(Models.PlatformService platformService);

        /// <summary>
        /// Gets the platform tenant name where the user is connected. Platform Tenant can be considered as an isolated space.
        /// </summary>
        public string CurrentPlatformTenantName { get; }

        /// <summary>
        /// Returns the value of the CASTGC cookie. <inheritdoc cref="Models.HTTP.Cas.LoginTicketInformations.CasTgc"/>
        /// </summary>
        /// <returns>The value of the CASTGC cookie, or an empty string if not found.</returns>
        public string GetCurrentCasTgc();

        /// <summary>
        /// This event is raised when a request return <see cref="HttpStatusCode.Redirect"/> making us target the CAS
        /// server. This mean one of the three edge case explained in
        /// <see cref="HttpApiClient.ResponseAssertions.ResponseRedirectionFailure"/> was reach. We do not try to fix it
        /// internally since it would probably result in a infinite redirection loop.<br/>
        ///
        /// It is recommanded to re-start everything from the first authentication step in when this event is called.
        /// </summary>
        public event EventHandler<RestResponse> OnPlatformDisconnectionOccurred;
    }
}
