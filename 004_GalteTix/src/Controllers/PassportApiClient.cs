using Dassault.Systemes.FrameworkExtensions.Collection;
using GalteTix.Controllers.Space;
using GalteTix.Models;
using GalteTix.Models.HTTP.CAS;
using GalteTix.Models.HTTP.Compass;
using GalteTix.Models.HTTP.FederatedSearch;
using GalteTix.Models.HTTP.Passport;
using GalteTix.Models.HTTP.PeopleAndOrganization;
using Microsoft.IdentityModel.Tokens;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Xml;
using System.Xml.Serialization;

namespace GalteTix.Controllers
{
    /// <summary>
    /// Passport REST API client class. This class allow to call all Passport REST API webservice in a generic manner by handling security, logging and error handling.</para>
    /// Client created manually: Service URL already known from platform connexion info .
    /// </summary>
    public class PassportApiClient : AbstractWebServiceClient, IPassportApiClient
    {

        /// <summary>
        /// List of environment variable used by output client
        /// </summary>
        private ReadOnlyCollection<string> listEnvironmentVariablesUsed = new ReadOnlyCollection<string>(new List<string>()
        {
            "CATDLLPath", "SWXDesktopLauncherTenant",
            "SWXDesktopLauncherUserName", "SWXDesktopLauncherRegistryUrl",
            "SWXDesktopLauncherCas", "SWXDesktopLauncherMyAppsUrl",
            "SWXDesktopLauncherPassportUrl", "SWXDesktopLauncherMySecurityContext"
        });

        /// <summary>
        /// Constructor. Create Passport Api client with platform connection infos.
        /// </summary>
        /// <param name="platformConnectionInfo">platform connection infos</param>
        public PassportApiClient(PlatformConnectionInfo platformConnectionInfo) : base(platformConnectionInfo, PlatformService.Passport) { }


        /// <summary>
        /// Get Federated Search Api client instance. First step is to get a transient token for Federated Search service and set connexion info password as a result.
        /// </summary>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with Federated Search Api client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<IFederatedSearchApiClient> GetFederatedSearchApiClient(bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<IFederatedSearchApiClient> response = new PlatformResponseHolder<IFederatedSearchApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.FederatedSearch);
            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            FederatedSearchApiClient client = new FederatedSearchApiClient(platformConnectionInfoResponse);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                // A search for an object id that does not exist is used only to check the token.
                // Success means the call returned a formatted response, not that anything was
                // found.
                FederatedSearchQuery dummyQuery = client.GetSearchObjectByPhysicalId("prefered", "badId");
                var dummySearch = client.Search(dummyQuery);
                response.PartialClone(dummySearch);

                // On failure the holder carries the search error and no client.
                if (dummySearch.FormattedPlatformResponse == null)
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }

        /// <summary>
        /// Get Compass REST API client instance. First step is to get a transient token for Compass and set connexion info password as a result.
        /// </summary>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with Compass API REST client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<ICompassApiClient> GetCompassApiClient(bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<ICompassApiClient> response = new PlatformResponseHolder<ICompassApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Compass);
            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            CompassApiClient client = new CompassApiClient(platformConnectionInfoResponse);
            // Automatic token verification
            if (automaticValidationCasToken)
            {
                // Compass is validated by fetching a CSRF token. An empty or null token counts as
                // failure.
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRF();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }

        /// <summary>
        /// Get Registry Api client instance. First step is to get a transient token for Registry service from Passport client and set it.
        /// </summary>
        /// <returns>The wrapper with Registry API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<IRegistryApiClient> GetRegistryApiClient()
        {
            PlatformResponseHolder<IRegistryApiClient> response = new PlatformResponseHolder<IRegistryApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Registry);
            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            // The Registry client is returned without any validation request.
            RegistryApiClient client = new RegistryApiClient(platformConnectionInfoResponse);
            response.FormattedPlatformResponse = client;
            return response;
        }

        /// <summary>
        /// Get Passport Api client instance. First step is to get a transient token for Passport service thanks to the Passport client.
        /// Then, if validation is requested, a transient token for the Compass service is requested with the new client.
        /// </summary>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with Passport API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<IPassportApiClient> GetPassportApiClient(bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<IPassportApiClient> response = new PlatformResponseHolder<IPassportApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Passport);
            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            PassportApiClient client = new PassportApiClient(platformConnectionInfoResponse);
            // Automatic token verification
            if (automaticValidationCasToken)
            {
                // The new Passport client is validated by having it request a Compass transient
                // token. If this fails, the Passport client is not returned.
                PlatformResponseHolder<GetTransientTokenResponse> transientTokenResponse = client.GetTransientToken(PlatformService.Compass);
                response.PartialClone(transientTokenResponse);

                if (transientTokenResponse.FormattedPlatformResponse == null)
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }

        /// <summary>
        /// Get CAD Design Integration REST API client instance. First step is to get a transient token for CAD Design Integration service and set connexion info password as a result.
        /// </summary>
        /// <param name="securityContext">Sec ctx for the request. If empty (default), you must set it divine environment variable.</param>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with CAD Design Integration REST API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<ICADDesignIntegrationApiClient> GetCADDesignIntegrationApiClient(string securityContext = "", bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<ICADDesignIntegrationApiClient> response = new PlatformResponseHolder<ICADDesignIntegrationApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Space);

            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            // An empty or null context falls back to the user-level
            // "SWXDesktopLauncherMySecurityContext" variable written by
            // CreateStartUpEnvironmentVariables.
            if (string.IsNullOrEmpty(securityContext))
                securityContext = this.GetSecurityContextFromEnvironment();

            // All Space-based clients receive a fresh Space transient token and the resolved
            // security context.
            CADDesignIntegrationApiClient client = new CADDesignIntegrationApiClient(platformConnectionInfoResponse, securityContext);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRFToken();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }

        /// <summary>
        /// Get Relational Explorer REST API client instance. First step is to get a transient token for CAD Design Integration service and set connexion info password as a result.
        /// </summary>
        /// <param name="securityContext">Sec ctx for the request. If empty (default), you must set it divine environment variable.</param>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with Relational Explorer REST API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<IRelationalExplorerApiClient> GetRelationnalExplorerApiClient(string securityContext = "", bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<IRelationalExplorerApiClient> response = new PlatformResponseHolder<IRelationalExplorerApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Space);

            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            if (string.IsNullOrEmpty(securityContext))
                securityContext = this.GetSecurityContextFromEnvironment();

            RelationalExplorerApiClient client = new RelationalExplorerApiClient(platformConnectionInfoResponse, securityContext);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRFToken();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }

        /// <summary>
        /// Get Bookmark REST API client instance. First step is to get a transient token for CAD Design Integration service and set connexion info password as a result.
        /// </summary>
        /// <param name="securityContext">Sec ctx for the request. If empty (default), you must set it divine environment variable.</param>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with Bookmark REST API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<IBookmarkApiClient> GetBookmarkApiClient(string securityContext = "", bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<IBookmarkApiClient> response = new PlatformResponseHolder<IBookmarkApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Space);

            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            if (string.IsNullOrEmpty(securityContext))
                securityContext = this.GetSecurityContextFromEnvironment();

            BookmarkApiClient client = new BookmarkApiClient(platformConnectionInfoResponse, securityContext);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRFToken();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }

        /// <summary>
        /// Get Derived Output REST API client instance. First step is to get a transient token for CAD Design Integration service and set connexion info password as a result.
        /// </summary>
        /// <param name="securityContext">Sec ctx for the request. If empty (default), you must set it divine environment variable.</param>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with Derived Output REST API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<IDerivedOutputWebServiceClient> GetDerivedOutputWebServiceClient(string securityContext = "", bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<IDerivedOutputWebServiceClient> response = new PlatformResponseHolder<IDerivedOutputWebServiceClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Space);

            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            if (string.IsNullOrEmpty(securityContext))
                securityContext = this.GetSecurityContextFromEnvironment();

            DerivedOutputWebServiceClient client = new DerivedOutputWebServiceClient(platformConnectionInfoResponse, securityContext);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRFToken();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }


        /// <summary>
        /// Get Document REST API client instance. First step is to get a transient token for CAD Design Integration service and set connexion info password as a result.
        /// </summary>
        /// <param name="securityContext">Sec ctx for the request. If empty (default), you must set it divine environment variable.</param>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with Document REST API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<IDocumentApiClient> GetDocumentApiClient(string securityContext, bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<IDocumentApiClient> response = new PlatformResponseHolder<IDocumentApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Space);

            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            if (string.IsNullOrEmpty(securityContext))
                securityContext = this.GetSecurityContextFromEnvironment();

            DocumentApiClient client = new DocumentApiClient(platformConnectionInfoResponse, securityContext);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRFToken();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }

        public PlatformResponseHolder<IThreeDSpaceAppApiClient> Get3DSpaceAppApiClient(string securityContext, bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<IThreeDSpaceAppApiClient> response = new PlatformResponseHolder<IThreeDSpaceAppApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Space);

            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            if (string.IsNullOrEmpty(securityContext))
                securityContext = this.GetSecurityContextFromEnvironment();

            ThreeDSpaceAppApiClient client = new ThreeDSpaceAppApiClient(platformConnectionInfoResponse, securityContext);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRFToken();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }

        /// <summary>
        /// Get Engineering REST API client instance. First step is to get a transient token for CAD Design Integration service and set connexion info password as a result.
        /// </summary>
        /// <param name="securityContext">Sec ctx for the request. If empty (default), you must set it divine environment variable.</param>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with Engineering REST API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<IEngineeringApiClient> GetEngineeringApiClient(string securityContext, bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<IEngineeringApiClient> response = new PlatformResponseHolder<IEngineeringApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Space);

            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            if (string.IsNullOrEmpty(securityContext))
                securityContext = this.GetSecurityContextFromEnvironment();

            EngineeringApiClient client = new EngineeringApiClient(platformConnectionInfoResponse, securityContext);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRFToken();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }


        /// <summary>
        /// Get Lifecycle REST API client instance. First step is to get a transient token for CAD Design Integration service and set connexion info password as a result.
        /// </summary>
        /// <param name="securityContext">Sec ctx for the request. If empty (default), you must set it divine environment variable.</param>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with Lifecycle REST API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<ILifecycleApiClient> GetLifecycleApiClient(string securityContext, bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<ILifecycleApiClient> response = new PlatformResponseHolder<ILifecycleApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Space);

            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            if (string.IsNullOrEmpty(securityContext))
                securityContext = this.GetSecurityContextFromEnvironment();

            LifecycleApiClient client = new LifecycleApiClient(platformConnectionInfoResponse, securityContext);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRFToken();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }

        /// <summary>
        /// Get People and Organization REST API client instance. First step is to get a transient token for CAD Design Integration service and set connexion info password as a result.
        /// </summary>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with People and Organization REST API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<IPeopleAndOrganizationApiClient> GetPeopleAndOrganizationApiClient(bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<IPeopleAndOrganizationApiClient> response = new PlatformResponseHolder<IPeopleAndOrganizationApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Space);

            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            PeopleAndOrganizationApiClient client = new PeopleAndOrganizationApiClient(platformConnectionInfoResponse);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRFToken();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }


        /// <summary>
        /// Get SWYM User REST API client instance. First step is to get a transient token for SWYM service and set connexion info password as a result.
        /// </summary>
        /// <param name="automaticValidationCasToken">Is validation is automatic? if a request is done to the service to check if the token is available. True by default, if false the request is not send. </param>
        /// <returns>The wrapper with SWYM User REST API client instance (null if fail) and the result of the request for the transient token to the webservice. </returns>
        public PlatformResponseHolder<Controllers.Swym.ISwymUserApiClient> GetSwymUserApiClient(bool automaticValidationCasToken = true)
        {
            PlatformResponseHolder<Controllers.Swym.ISwymUserApiClient> response = new PlatformResponseHolder<Controllers.Swym.ISwymUserApiClient>();

            PlatformResponseHolder<PlatformConnectionInfo> platformConnectionInfoResponse = this.GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService.Swym);

            if (platformConnectionInfoResponse.FormattedPlatformResponse == null)
            {
                response.PartialClone(platformConnectionInfoResponse);
                return response;
            }

            Controllers.Swym.SwymUserApiClient client = new Controllers.Swym.SwymUserApiClient(platformConnectionInfoResponse);
            // Automatic token verification                
            if (automaticValidationCasToken)
            {
                PlatformResponseHolder<string> csrfTokenResponse = client.GetCSRFToken();
                response.PartialClone(csrfTokenResponse);

                if (string.IsNullOrEmpty(csrfTokenResponse.FormattedPlatformResponse))
                    return response;
            }

            response.FormattedPlatformResponse = client;
            return response;
        }

        /// <summary>
        /// Get URL for user to authenticate themselves on passport platform
        /// </summary>
        /// <param name="passportUrlBase">Passport URL</param>
        /// <param name="serviceRedirectUrl">Service URL to redirect after authentication. Facultative.</param>
        /// <returns>URL to authenticate</returns>
        public static string GetLoginPageUrlForExternalAuthentication(string passportUrlBase, string serviceRedirectUrl = "")
        {
            // An empty base URL returns null rather than a relative "/login" path.
            if (string.IsNullOrEmpty(passportUrlBase))
                return null;

            if (string.IsNullOrEmpty(serviceRedirectUrl))
                return passportUrlBase.TrimEnd('/') + "/login";
            else
                return passportUrlBase.TrimEnd('/') + "/login?service=" + HttpUtility.UrlEncode(serviceRedirectUrl);
        }

        /// <summary>
        /// Get URL for user to logout themselves on passport platform
        /// </summary>
        /// <param name="passportUrlBase">Passport URL</param>
        /// <param name="serviceRedirectUrl">Service URL to redirect after authentication. Facultative.</param>
        /// <returns>URL to authenticate</returns>
        public static string GetLogoutPageUrlForExternalLogout(string passportUrlBase, string serviceRedirectUrl = "")
        {
            // An empty base URL returns null rather than a relative "/logout" path.
            if (string.IsNullOrEmpty(passportUrlBase))
                return null;

            if (string.IsNullOrEmpty(serviceRedirectUrl))
                return passportUrlBase.TrimEnd('/') + "/logout";
            else
                return passportUrlBase.TrimEnd('/') + "/logout?service=" + HttpUtility.UrlEncode(serviceRedirectUrl);
        }

        /// <summary>
        /// Extract authentication infos from Login redirect
        /// </summary>
        /// <returns></returns>
        public (string ticket, string currentCasCookie) ExtractAuthenticationInfoFromLoginRedirect(HttpWebResponse response)
        {
            // Don't do anything if it's not an http valid answer
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Found)
                return ("", "");

            // The ticket is read from the final response URI, meaning the URL after any redirect.
            // It is null when no "ticket" parameter is present.
            string ticket = HttpUtility.ParseQueryString(response.ResponseUri.Query).GetOrNull("ticket")?.ToString();
            // The tenant-specific cookie "CASTGC_<tenant in lower case>" is preferred, and the
            // plain "CASTGC" cookie is the fallback. Both may be absent, which yields null.
            string currentCasCookie = response.Cookies.GetOrNull("CASTGC_" + this.currentPlatformConnectionInfo.PlatformTenant.ToLower())?.Value;
            if (string.IsNullOrEmpty(currentCasCookie))
                currentCasCookie = response.Cookies.GetOrNull("CASTGC")?.Value;

            return (ticket, currentCasCookie);
        }

        /// <summary>
        /// Extract authentication infos from Login redirect
        /// </summary>
        /// <param name="request">Current http context request. In page of type HttpContext.Current.Request</param>
        /// <returns></returns>
        public (string ticket, string currentCasCookie) ExtractAuthenticationInfoFromLoginRedirect(HttpRequest request)
        {
            string ticket = request.QueryString["ticket"];
            // The same cookie lookup order as the HttpWebResponse overload: tenant-specific first,
            // then plain "CASTGC".
            string currentCasCookie = request.Cookies?["CASTGC_" + this.currentPlatformConnectionInfo.PlatformTenant.ToLower()]?.Value;
            if (string.IsNullOrEmpty(currentCasCookie))
                currentCasCookie = request.Cookies?["CASTGC"]?.Value;

            return (ticket, currentCasCookie);
        }

        /// <summary>
        /// Validate service ticket.
        /// </summary>
        /// <param name="serviceTicket">Service ticket given by the system</param>
        /// <param name="serviceRedirectUrl">URL redirection that must be the same as the one used to get the service ticket</param>
        /// <returns></returns>
        public PlatformResponseHolder<ServiceTicketValidationResponse> ValidateServiceTicket(string serviceTicket, string serviceRedirectUrl)
        {
            RestRequest restRequest = new RestRequest(this.GetApiUrl("/serviceValidate"), Method.Get);
            // The service value must be the same redirect URL that was used when the ticket was
            // obtained, or validation fails.
            restRequest.AddQueryParameter("service", serviceRedirectUrl);
            restRequest.AddQueryParameter("ticket", serviceTicket);
            // We want to read CAS validation service answer as XML
            restRequest.RequestFormat = DataFormat.Xml;

            PlatformResponseHolder<ServiceTicketValidationResponse> response = this.ExecuteRequestRaw<ServiceTicketValidationResponse>(restRequest, "ValidateServiceTicket", false, true);
            // When the call fails, the response is returned without a deserialized body, so
            // FormattedPlatformResponse stays unset.
            if (!response.RawHttpResponse.IsSuccessful) return response;

            using (TextReader reader = new StringReader(response?.RawHttpResponse?.Content ?? ""))
            {
                // The CAS validation answer is XML and is deserialized directly from the raw
                // content. XmlSerializer throws InvalidOperationException if the content is not
                // valid XML for ServiceTicketValidationResponse.
                response.FormattedPlatformResponse = (new XmlSerializer(typeof(ServiceTicketValidationResponse))).Deserialize(reader) as ServiceTicketValidationResponse;
                return response;
            }
        }


        /// <summary>
        /// Return a transient token allowing the use of the service given in parameter. Ability to get a transient token for an authenticated user.

        /// Implementation notes

        /// A transient token is a short-lived access token to the service specified with the /service parameter. This transient does not generate any CAS TGT or cookies.

        /// A transient token can only be used for the service/app for which it was delivered.  Using it on another service/app, it will lead to 401 NOT AUTHORIZED error.

        /// </summary>
        /// <param name="service">Target service</param>
        /// <param name="serviceUrlParameter">Complement of the service URL for redirection purpose</param>
        /// <returns></returns>
        public PlatformResponseHolder<GetTransientTokenResponse> GetTransientToken(PlatformService? service = null, string serviceUrlParameter = "")
        {
            PlatformResponseHolder<GetTransientTokenResponse> response = new PlatformResponseHolder<GetTransientTokenResponse>();

            RestRequest request = new RestRequest(this.GetApiUrl("/api/authenticated/cas/transient"), Method.Get);
            // The platform tenant is always sent. When service is null, no "service" parameter is
            // added.
            request.AddQueryParameter("platform", this.CurrentPlatformTenantName);
            if (service.HasValue)
            {
                string targetServiceAddress = GetUrlForService(service.Value);
                if (string.IsNullOrEmpty(targetServiceAddress))
                {
                    // If the service has no known URL, the method returns without sending any
                    // request, and FormattedPlatformResponse stays null.
                    response.DebugErrorMessage = string.Format("Cannot get service URL for service: {0}", service);
                    return response;
                }
                else
                {
                    if (serviceUrlParameter.StartsWith("/"))
                        request.AddQueryParameter("service", targetServiceAddress + serviceUrlParameter);
                    else
                    {
                        UriBuilder serviceUriBuilder = new UriBuilder(targetServiceAddress);
                        serviceUriBuilder.Query = serviceUrlParameter.TrimStart('?');
                        request.AddQueryParameter("service", serviceUriBuilder.ToString());
                    }
                }
            }

            // The log label includes the service name, or is blank after the colon when service is
            // null.
            return this.ExecuteRequest<GetTransientTokenResponse>(request, string.Format("Get transient token for service: {0}", service), true);
        }

        /// <summary>
        /// Return a transient token allowing the use of the service given in parameter. Ability to get a transient token for an authenticated user.
        /// This method must be used only if you want transient token for a service. For other service please create the clients with the PassportApiClient Get...ApiClient methods.
        /// Implementation notes

        /// A transient token is a short-lived access token to the service specified with the /service parameter. This transient does not generate any CAS TGT or cookies.

        /// A transient token can only be used for the service/app for which it was delivered.  Using it on another service/app, it will lead to 401 NOT AUTHORIZED error.

        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <returns></returns>
        public PlatformResponseHolder<GetTransientTokenResponse> GetTransientTokenNotDefinedService(string serviceUrl = "")
        {
            RestRequest request = new RestRequest(this.GetApiUrl("/api/authenticated/cas/transient"), Method.Get);
            request.AddQueryParameter("platform", this.CurrentPlatformTenantName);

            // Without a service URL, the request is sent with only the platform parameter.
            if (!string.IsNullOrEmpty(serviceUrl))
                request.AddQueryParameter("service", serviceUrl);

            return this.ExecuteRequest<GetTransientTokenResponse>(request, "Get transient token for URL: " + serviceUrl, true);
        }

        /// <summary>
        /// Get service ticket thanks to Passport client but the given web service service for more information
        /// </summary>
        /// <param name="serviceUrl">Service URL for which the ticket is requested</param>
        /// <returns></returns>
        public PlatformResponseHolder<string> GetServiceTicketNotDefinedService(string serviceUrl)
        {
            // Clean the URL because the rest request doesn't support query part. Must support it.
            string cleanServiceUrl = "";
            try
            {
                Uri url = new Uri(serviceUrl);
                cleanServiceUrl = string.Format("{0}://{1}:{2}{3}", url.Scheme, url.Host, url.Port, url.AbsolutePath);
            }
            catch (Exception ex)
            {
                return new PlatformResponseHolder<string>()
                {
                    DebugErrorMessage = "Fail to parse properly the service URL passed in parameter: " + serviceUrl,
                    ExceptionDuringExec = ex
                };
            }

            RestRequest restRequest = new RestRequest(this.GetApiUrl("/login"), Method.Get);
            restRequest.AddQueryParameter("service", cleanServiceUrl);

            // The ticket only arrives as a 302 redirect to the service. Any other status, even
            // 200, means no ticket was issued.
            var response = this.ExecuteRequestRaw<string>(restRequest, "Get service ticket for undefined service", true, false);
            // For this kind of request we need a 302 Found. Otherwise return an error message saying the redirect header is missing.
            if (response.RawHttpResponse.StatusCode != HttpStatusCode.Found)
            {
                response.DebugErrorMessage = "Should sent redirect header when try to get a service ticket";
                return response;
            }
            else
            {
                // Header names are compared in lower case because HTTP header names are
                // case-insensitive.
                string location = response.RawHttpResponse?.Headers?.FirstOrDefault(header => header.Name.ToLower() == "location")?.Value;
                if (location == null) location = "";
                if (string.IsNullOrEmpty(location))
                {
                    response.DebugErrorMessage = "No target location found in header when try to get a service ticket";
                    return response;
                }

                // The ticket is the "ticket" query parameter of the Location URL. When it is
                // missing, the result is an empty string with an error message, not null.
                response.FormattedPlatformResponse = HttpUtility.ParseQueryString(new Uri(location).Query).GetOrNull("ticket")?.ToString() ?? "";
                if(string.IsNullOrEmpty(response.FormattedPlatformResponse))
                    response.DebugErrorMessage = "No ticket found when try to get a service ticket";

                return response;
            }
        }

        /// <summary>
        /// Call logout service
        /// </summary>
        /// <returns>true is request succeedeed</returns>
        public PlatformResponseHolder<bool> Logout(PlatformService? service = null)
        {
            RestRequest request = new RestRequest(this.GetApiUrl("/logout"), Method.Get);
            // If a service is given, its URL is sent so that logout can redirect back to it.
            if (service != null)
                request.AddQueryParameter("service", GetUrlForService(service.Value));

            PlatformResponseHolder<bool> response = this.ExecuteRequestRaw<bool>(request, "Log out request", true, true);
            // Only a 200 counts as a successful logout. Redirects and other statuses give false.
            response.FormattedPlatformResponse = response.RawHttpResponse.StatusCode == HttpStatusCode.OK;
            return response;
        }

        /// <summary>
        /// Every Get...ApiClient method depends on this helper. It asks for a transient token for
        /// the target service and returns a connection info that carries the token in CasTGT. On
        /// failure, FormattedPlatformResponse stays null and the token request's result is copied
        /// across. Callers test only for null.
        /// </summary>
        private PlatformResponseHolder<PlatformConnectionInfo> GetPlatformConnectionInfoWithValidAuthenticationToService(PlatformService service)
        {
            PlatformResponseHolder<PlatformConnectionInfo> response = new PlatformResponseHolder<PlatformConnectionInfo>();

            PlatformResponseHolder<GetTransientTokenResponse> getTransientTokenResponse = this.GetTransientToken(service);
            // A response with no body and a body with an empty access token are both treated as
            // failure, so a client is never built with an empty CasTGT.
            if (getTransientTokenResponse.FormattedPlatformResponse == null || string.IsNullOrEmpty(getTransientTokenResponse.FormattedPlatformResponse?.AccessToken))
            {
                response.PartialClone(getTransientTokenResponse);
                return response;
            }

            // A new PlatformConnectionInfo is built from the current one and then changed, so this
            // Passport client's own connection info is not written to here.
            PlatformConnectionInfo serviceConnectionInfo = new PlatformConnectionInfo(this.currentPlatformConnectionInfo);
            // Username and password are blanked so that the new client can only authenticate with
            // the transient token set below.
            serviceConnectionInfo.Username = "";
            serviceConnectionInfo.Password = "";
            serviceConnectionInfo.CasTGT = getTransientTokenResponse.FormattedPlatformResponse.AccessToken;
            // The token is marked as not yet used. A transient token is short-lived, so the client
            // built from this info should use it soon.
            serviceConnectionInfo.CasTgtAlreadyUsed = false;

            response.FormattedPlatformResponse = serviceConnectionInfo;
            return response;
        }

        private string GetSecurityContextFromEnvironment()
        {
            // This always reads the User target, whichever target the variables were created with.
            // An unset variable gives an empty string.
            return Environment.GetEnvironmentVariable("SWXDesktopLauncherMySecurityContext", EnvironmentVariableTarget.User) ?? "";
        }

        /// <summary>
        /// Create runtime environment variables used by different 3DEXPERIENCE API and start up inter INA CLR, CADDM etc
        /// </summary>
        /// <param name="plmcsaFolderPath">plmcsa dll folder path</param>
        /// <param name="target">user, machine or process</param>
        public void CreateStartUpEnvironmentVariables(string plmcsaFolderPath, EnvironmentVariableTarget target)
        {
            Environment.SetEnvironmentVariable("CATDLLPath", plmcsaFolderPath, target);
            Environment.SetEnvironmentVariable("SWXDesktopLauncherTenant", currentPlatformConnectionInfo.PlatformTenant, target);
            Environment.SetEnvironmentVariable("SWXDesktopLauncherUserName", currentPlatformConnectionInfo.Username, target);
            Environment.SetEnvironmentVariable("SWXDesktopLauncherRegistryUrl", currentPlatformConnectionInfo.RegistryServiceUrl, target);
            // The value is stored in cookie form "CASTGC=<tgc>", not as the bare ticket.
            Environment.SetEnvironmentVariable("SWXDesktopLauncherCas", "CASTGC=" + this.GetCurrentCasTgc(), target);
            Environment.SetEnvironmentVariable("SWXDesktopLauncherMyAppsUrl", this.GetUrlForService(PlatformService.Compass), target);
            Environment.SetEnvironmentVariable("SWXDesktopLauncherPassportUrl", this.GetUrlForService(PlatformService.Passport), target);

            // The security context is built from the current user's preferred credentials as
            // role.organization.collabspace. For example, role "Designer", organization "OrgA" and
            // collabspace "Space1" give "Designer.OrgA.Space1".
            // When the people service or the user's preferred credentials cannot be had, the other
            // variables stay written and the security context is not.
            User? currentUser = (this.GetPeopleAndOrganizationApiClient().FormattedPlatformResponse as PeopleAndOrganizationApiClient)?.GetCurrentUser().FormattedPlatformResponse;
            if (currentUser?.Preferredcredentials == null)
            {
                Internals.ConnectorLogger.GetLogger().Error("Cannot get the current user's preferred credentials: the security context variable is not written.");
                return;
            }
            string collabSpace = currentUser.Preferredcredentials.Collabspace?.Name;
            string organization = currentUser.Preferredcredentials.Organization?.Name;
            string role = currentUser.Preferredcredentials.Role?.Name;
            string securityContext = role + "." + organization + "." + collabSpace;
            Environment.SetEnvironmentVariable("SWXDesktopLauncherMySecurityContext", securityContext, target);
        }

        /// <summary>
        /// Remove runtime environment variables used by different 3DEXPERIENCE API and start up inter INA CLR, CADDM etc
        /// </summary>
        /// <param name="target">user, machine or process</param>
        public void ClearStartUpEnvironmentVariables(EnvironmentVariableTarget target)
        {
            // Setting a variable to null removes it. Only names in listEnvironmentVariablesUsed
            // are cleared, so that list must match the names written by
            // CreateStartUpEnvironmentVariables.
            foreach (string varKey in this.listEnvironmentVariablesUsed)
                Environment.SetEnvironmentVariable(varKey, null, target);
        }

        /// <summary>
        /// Get current user informations
        /// </summary>
        public PlatformResponseHolder<CurrentUserInformations> GetCurrentUserInformations()
        {
            RestRequest request = new RestRequest(this.GetApiUrl("/api/authenticated/user/me"), Method.Get);
            // The request goes to the Passport "user/me" endpoint of the signed-in user.
            return this.ExecuteRequest<CurrentUserInformations>(request, "Gets the user informations.", true);
        }
    }
}
