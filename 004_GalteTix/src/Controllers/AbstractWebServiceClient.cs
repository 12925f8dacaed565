/*
 * Resolves platform service URLs and runs HTTP requests against them for the concrete service
 * clients built on it. A URL comes from the connection info for Compass or Registry, or else from
 * a map filled once by a discovery call through one of them. Two RestSharp clients, one following
 * redirects and one not, are built on first use of HttpApiClient or HttpApiClientFollow, and they
 * share one cookie container. Sign-in then runs with the first usable credential: username and
 * password with a Passport login ticket, a CAS TGT that can be used once, or cookies from an
 * external login. Each request returns a PlatformResponseHolder with the raw response, an
 * extracted error message and any exception, is logged, and raises the disconnection events when
 * the holder reports a disconnection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using GalteTix.Controllers.Internals;
using GalteTix.Models;
using GalteTix.Models.HTTP.Compass;
using GalteTix.Models.HTTP.Passport;
using NLog;
using RestSharp;
using RestSharp.Serializers.Json;

namespace GalteTix.Controllers
{
    /// <summary>
    /// Abstract client that regroup all methods to create an httpclient and use it to communicate to a web service.
    /// It also regroup methods to log / sanitize result
    /// </summary>
    public abstract class AbstractWebServiceClient : IAbstractWebServiceClient, IDisposable
    {
        //current 3DExpSession information
        protected PlatformConnectionInfo currentPlatformConnectionInfo;

        /// <summary>
        /// Stored as ErrorMessage when a failed response body cannot be read as JSON and no message
        /// was taken from it.
        /// </summary>
        private const string ErrorMessageNotFound = "Error message not found. Check the logs to find the error.";

        /// <summary>
        /// The service this client talks to: GetApiUrl prefixes its URL, and sign-in sends it to
        /// Passport as the service parameter.
        /// </summary>
        private readonly PlatformService currentService;

        /// <summary>
        /// Discovery cache keyed by service; it stays null until a discovery call returns at least
        /// one platform with services, so it is filled at most once per instance.
        /// </summary>
        private Dictionary<PlatformService, string>? platformServicesUrl;
        /// <summary>
        /// Given to every handler built in InitAuthenticatedRestClient, so cookies outlive the
        /// clients when they are reset and built again.
        /// </summary>
        protected CookieContainer cookieContainer = new();

        //http stuff
        protected HttpClientHandler httpClientHandler = new();
        /// <summary>
        /// Replaced by a new handler each time the following client is built, so its container is
        /// cookieContainer from then on.
        /// </summary>
        protected HttpClientHandler httpClientFollowHandler = new();
        /// <summary>
        /// The client that does not follow redirects; it is null until a sign-in succeeds and set
        /// back to null when one fails.
        /// </summary>
        private RestClient? httpClient;

        private RestClient? httpClientFollow;
        /// <summary>
        /// Static, so one subscriber hears disconnections from every instance; the response that
        /// showed the disconnection is passed along and may be null.
        /// </summary>
        public static event EventHandler<RestResponse?>? OnAnyPlatformDisconnectionOccurred;

        /// <summary>
        /// Raised just before the static event for the same response.
        /// </summary>
        public event EventHandler<RestResponse?>? OnPlatformDisconnectionOccurred;

        public string CurrentPlatformTenantName => currentPlatformConnectionInfo.PlatformTenant;

        /// <summary>
        /// Every read calls InitAuthenticatedRestClient, which returns at once when both clients
        /// exist and otherwise signs in; the result is null when sign-in fails, so callers must
        /// check it.
        /// </summary>
        protected RestClient? HttpApiClient => InitAuthenticatedRestClient() ? httpClient : null;

        protected RestClient? HttpApiClientFollow => InitAuthenticatedRestClient() ? httpClientFollow : null;

        /// <summary>
        /// Only stores its arguments: no URL lookup or sign-in happens until a client is first
        /// needed.
        /// </summary>
        protected AbstractWebServiceClient(PlatformConnectionInfo platformConnectionInfo, PlatformService currentService)
        {
            currentPlatformConnectionInfo = platformConnectionInfo;
            this.currentService = currentService;
        }

        /// <summary>
        /// Compass and Registry URLs set in the connection info are returned at once, without
        /// discovery. Every other service is looked up in platformServicesUrl, which is loaded on
        /// the first such call; a service missing from the map gives a holder with a
        /// DebugErrorMessage and no URL.
        /// </summary>
        public PlatformResponseHolder<string> GetUrlForService(PlatformService platformService)
        {
            if (platformService == PlatformService.Compass && !string.IsNullOrEmpty(currentPlatformConnectionInfo.CompassServiceUrl))
            {
                return new PlatformResponseHolder<string>
                {
                    FormattedPlatformResponse = currentPlatformConnectionInfo.CompassServiceUrl
                };
            }

            if (platformService == PlatformService.Registry && !string.IsNullOrEmpty(currentPlatformConnectionInfo.RegistryServiceUrl))
            {
                return new PlatformResponseHolder<string>
                {
                    FormattedPlatformResponse = currentPlatformConnectionInfo.RegistryServiceUrl
                };
            }

            //if it's the first time we query platform from compass service or registry, it will load all url of all platform services
            var toReturn = new PlatformResponseHolder<string>();

            if (platformServicesUrl == null)
            {
                // The map is set only once discovery has answered with platforms, so an empty or
                // failed discovery is tried again on the next lookup.
                var platformServicesResult = new GetPlatformServiceUrlsReponse();
                // Compass is used when both discovery URLs are set; Registry only when Compass is
                // empty.
                if (!string.IsNullOrEmpty(currentPlatformConnectionInfo.CompassServiceUrl))
                {
                    var compassClient = new CompassApiClient(currentPlatformConnectionInfo);
                    var platformServicesCompassResult = compassClient.GetPlatformServiceUrls();
                    platformServicesResult = platformServicesCompassResult.FormattedPlatformResponse;
                    toReturn.PartialClone(platformServicesCompassResult);
                }
                else if (!string.IsNullOrEmpty(currentPlatformConnectionInfo.RegistryServiceUrl))
                {
                    var registryClient = new RegistryApiClient(currentPlatformConnectionInfo);
                    var platformServicesRegistryResult = registryClient.GetPlatformServiceUrlsRegistry();
                    // The Registry answer is converted to the Compass response shape, so the code
                    // below handles both alike.
                    platformServicesResult = platformServicesRegistryResult.FormattedPlatformResponse?.ConvertToGetPlatformServiceUrlsReponse();
                    toReturn.PartialClone(platformServicesRegistryResult);
                }

                // Only the first platform in the discovery answer is used; with no platform or no
                // service list the holder goes back without a URL and the map stays null.
                if (platformServicesResult?.Platforms == null || platformServicesResult.Platforms.Count == 0 || platformServicesResult.Platforms[0]?.Services == null)
                {
                    return toReturn;
                }

                platformServicesUrl = [];

                // Ids that map to no PlatformService are skipped, and a later entry for the same
                // service overwrites an earlier one.
                foreach (var service in platformServicesResult.Platforms[0].Services)
                {
                    var platformServices = service.Id.ToPlatformServiceFromServiceId();
                    if (platformServices != null)
                    {
                        switch (platformServices)
                        {
                            case PlatformService.TestApp:
                                platformServicesUrl[platformServices.Value] = Regex.Replace(service.Url.ToString(), "/cas/?", "");
                                break;
                            default:
                                platformServicesUrl[platformServices.Value] = service.Url.ToString().TrimEnd('/');
                                break;
                        }
                    }
                }
            }
            // if we tried to load all url service and platformServicesUrl is always null, we give up and return empty string
            if (platformServicesUrl == null)
            {
                toReturn.DebugErrorMessage = "Not able to load any services";
                return toReturn;
            }

            // here we try to return the asked url from all the platform. If not found we log it
            if (platformServicesUrl.TryGetValue(platformService, out var finalUrl))
            {
                toReturn.FormattedPlatformResponse = finalUrl;
            }
            else
            {
                toReturn.DebugErrorMessage = $"Impossible to find {platformService} inside the list of service available";
            }
            return toReturn;
        }

        /// <summary>
        /// Finds the session ticket in the non-following handler's cookies. The name must be
        /// "CASTGC" or "CASTGC_" plus the lower-cased tenant, e.g. tenant "ABC" gives "CASTGC_abc";
        /// the first such cookie with a value wins, and "" is returned when none has one.
        /// </summary>
        public string? GetCurrentCasTgc()
        {
            if (httpClientHandler.CookieContainer == null)
            {
                return "";
            }
            foreach (Cookie cookie in GetAllCookies(httpClientHandler.CookieContainer))
            {
                if (cookie.Name == "CASTGC" || cookie.Name == "CASTGC_" + currentPlatformConnectionInfo.PlatformTenant.ToLower())
                {
                    if (!string.IsNullOrEmpty(cookie.Value))
                    {
                        return cookie.Value;
                    }
                }
            }

            return "";
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released here; the clients are disposed before the
        /// handlers they use.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                httpClient?.Dispose();
                httpClientFollow?.Dispose();
                httpClientHandler?.Dispose();
                httpClientFollowHandler?.Dispose();
            }
        }

        /// <summary>
        /// Hook that subclasses can override to stop a request before it is sent; unauthenticated
        /// calls always pass, authenticated ones only with a non-null request.
        /// </summary>
        protected virtual bool BeforeExecutingRequest(RestRequest request, bool authenticated = true)
        {
            if (!authenticated)
            {
                return true;
            }
            return request != null;
        }

        /// <summary>
        /// Hook run after every request from ExecuteRequestRaw; its return value is not used there.
        /// </summary>
        protected virtual bool AfterExecutingRequest(RestRequest request, RestResponse response, bool authenticated = true)
        {
            if (!authenticated)
            {
                return true;
            }
            return response != null;
        }
        /// <summary>
        /// Sends the request with the following or the non-following authenticated client, or with
        /// a one-off client when authenticated is false. It then logs the exchange, pulls an error
        /// message from a failed JSON body and raises the disconnection events. The response is
        /// left unparsed; ExecuteRequest adds deserialization.
        /// </summary>
        protected virtual PlatformResponseHolder<T?> ExecuteRequestRaw<T>(RestRequest request, string logPurpose, bool authenticated = true, bool followRedirect = true)
        {

            var toRet = new PlatformResponseHolder<T?>();
            if (!BeforeExecutingRequest(request, authenticated))
            {
                return toRet;
            }

            if (authenticated)
            {
                // Reading HttpApiClient may sign in first; when that fails the request is never
                // sent, RawHttpResponse stays null and only the log and the disconnection check
                // follow.
                if (HttpApiClient != null && HttpApiClientFollow != null)
                {
                    try
                    {
                        if (followRedirect)
                        {
                            toRet.RawHttpResponse = HttpApiClientFollow.Execute(request);
                        }
                        else
                        {
                            toRet.RawHttpResponse = HttpApiClient.Execute(request);
                        }
                    }
                    catch (Exception e)
                    {
                        // A transport exception is kept in the holder, not thrown, so callers must
                        // check ExceptionDuringExec as well as the response.
                        toRet.ExceptionDuringExec = e;
                        
                    }
                }
            }
            else
            {
                // A new client is built for every unauthenticated call, and disposed after it. It
                // does not share the cookie container, so no session cookies are sent.
                using var unauthenticatedClient = new RestClient(new RestClientOptions { FollowRedirects = followRedirect });
                toRet.RawHttpResponse = unauthenticatedClient.Execute(request);
                logPurpose += "[Not Authenticated query]";
            }

            // Logged even when no response exists, so failed sign-ins and skipped requests still
            // appear.
            LogQuery(request, toRet.RawHttpResponse, logPurpose);
            // A "message" field is taken first, then "error" when RestSharp gave no transport
            // error. E.g. the body {"error":"denied"} yields "denied"; a non-JSON body makes Parse
            // throw, and the catch sets the fallback text.
            if (toRet.RawHttpResponse != null && !toRet.RawHttpResponse.IsSuccessful)
            {
                try
                {
                    var response = JsonNode.Parse(toRet.RawHttpResponse.Content);
                    toRet.ErrorMessage = ProtectedGetter.GetOrNull(response, "message")?.ToString();
                    if (toRet.RawHttpResponse.ErrorMessage == null && response.AsObject().ContainsKey("error"))
                    {
                        toRet.ErrorMessage = ProtectedGetter.GetOrNull(response, "error").ToString();
                    }
                } catch
                {
                    if (string.IsNullOrEmpty(toRet.ErrorMessage))
                    {
                        toRet.ErrorMessage = ErrorMessageNotFound;
                    }
                }
            }

            // Raised unless IsDisconnected() returns false, and only once per request, since
            // ExecuteRequest relies on this method for it.
            if (toRet.IsDisconnected() != false)
            {
                OnPlatformDisconnectionOccurred?.Invoke(this, toRet.RawHttpResponse);
                OnAnyPlatformDisconnectionOccurred?.Invoke(this, toRet.RawHttpResponse);
            }
            AfterExecutingRequest(request, toRet.RawHttpResponse, authenticated);
            return toRet;
        }

        /// <summary>
        /// Streams a response body to a file with the non-following authenticated client. The
        /// result is true only when the whole copy finished; on any exception the partly written
        /// file is deleted and the holder carries the exception. If sign-in fails HttpApiClient is
        /// null, and the exception that follows is handled by the same catch.
        /// </summary>
        protected virtual PlatformResponseHolder<bool> DownloadFile(RestRequest request, string outputFilePath, string logPurpose)
        {
            var toRet = new PlatformResponseHolder<bool>();
            if (!BeforeExecutingRequest(request))
            {
                toRet.FormattedPlatformResponse = false;
                toRet.DebugErrorMessage = "Error during BeforeExecutingRequest";
                return toRet;
            }


            try
            {
                // Makes sure the target folder exists before the file is created.
                Directory.CreateDirectory(Path.GetDirectoryName(outputFilePath));
                // int.MaxValue milliseconds is about 24 days, an effectively unbounded wait. The
                // same value is used for the client timeouts.
                request.Timeout = TimeSpan.FromMilliseconds(int.MaxValue);

                // Create truncates, so no byte of an older, longer file stays behind.
                using var fs = File.Create(outputFilePath);
                // A null stream means the download failed: the catch below deletes the file and
                // reports the failure.
                using var responseStream = HttpApiClient!.DownloadStream(request) ?? throw new IOException("No content downloaded for " + request.Resource);
                responseStream.CopyTo(fs);

                // Logged without a response object, since the body went to the file.
                LogQuery(request, null, logPurpose);
            }
            catch (Exception e)
            {
                toRet.ExceptionDuringExec = e;
                toRet.FormattedPlatformResponse = false;
                // The using declarations in the try are disposed when control leaves it, before
                // this catch runs, so the file is closed when it is deleted.
                if (File.Exists(outputFilePath))
                {
                    File.Delete(outputFilePath);
                }
                return toRet;
            }

            toRet.FormattedPlatformResponse = true;
            return toRet;
        }


        /// <summary>
        /// Runs ExecuteRequestRaw with redirects followed and fills FormattedPlatformResponse only
        /// when the call succeeded and the content type starts with "application/json". E.g.
        /// "application/json; charset=utf-8" passes. Any other case returns the holder with the
        /// default value, so callers check RawHttpResponse and ErrorMessage.
        /// </summary>
        protected virtual PlatformResponseHolder<T?> ExecuteRequest<T>(RestRequest request, string logPurpose, bool authenticated = true)
        {
            // ExecuteRequestRaw already raised the disconnection events, once each.
            var toRet = ExecuteRequestRaw<T?>(request, logPurpose, authenticated);
            if (toRet == null)
            {
                return null;
            }

            if (toRet.RawHttpResponse is not { IsSuccessful: true } || toRet.RawHttpResponse?.ContentType?.StartsWith("application/json") != true)
            {
                return toRet;
            }

            try
            {
                // Default serializer options are used, so JSON property names must match the
                // members of T exactly, case included.
                toRet.FormattedPlatformResponse = JsonSerializer.Deserialize<T>(toRet.RawHttpResponse?.Content ?? "");
            }
            catch (Exception e)
            {
                // A body that does not fit T is kept as the exception and logged; the raw response
                // stays in the holder.
                toRet.ExceptionDuringExec = e;
                ConnectorLogger.GetLogger().Error(e, e.Message);
                return toRet;
            }

            return toRet;
        }

        protected string GetApiUrl(string apiPath)
        {
            var serviceUrl = GetUrlForService(currentService);

            if (serviceUrl?.FormattedPlatformResponse == null)
            {
                ConnectorLogger.GetLogger().Error($"GetApiUrl - GetUrlForService({currentService}) : returned a null formated platform response.\n{serviceUrl?.RawHttpResponse}");
                return apiPath;
            }
            var completeUrl = serviceUrl.FormattedPlatformResponse;

            //remove "/" before merge url part
            completeUrl = completeUrl.EndsWith("/") ? completeUrl.Substring(0, completeUrl.Length - 1) : completeUrl;
            return completeUrl + apiPath;
        }

        /// <summary>
        /// Writes a one-line Info summary and a full Debug JSON record of the request and response.
        /// A body that is not JSON is wrapped as {"Content": ...} so it can still be logged, and a
        /// failure to build the record is logged at Debug, never thrown.
        /// </summary>
        protected void LogQuery(RestRequest request, RestResponse? response, string requestPurpose)
        {
            JsonNode? responseContent = null;
            if (response != null)
            {
                try
                {
                    responseContent = JsonNode.Parse(response.Content);
                }
                catch
                {
                    responseContent = JsonSerializer.SerializeToNode(new { Content = response.Content });
                }
            }

            try
            {
                var log = new
                {
                    purpose = requestPurpose,
                    httpClientHashCode = httpClient?.GetHashCode(),
                    request = new
                    {
                        resource = request.Resource,
                        parameters = request.Parameters.Select(parameter => new { name = parameter.Name, value = parameter.Value, type = parameter.Type.ToString() }),
                        verb = request.Method.ToString(),
                        uri = httpClient?.BuildUri(request)
                    },
                    response = new
                    {
                        statusCode = response?.StatusCode,
                        body = responseContent,
                        headers = response?.Headers,
                        uri = response?.ResponseUri,
                        ErrorMessage = response?.ErrorMessage,
                        // Cookies are logged by name, domain and path only: their values hold the
                        // session ticket.
                        cookies = GetAllCookies(httpClientHandler.CookieContainer).Cast<Cookie>().Select(cookie => new { name = cookie.Name, domain = cookie.Domain, path = cookie.Path })
                    }
                };
                ConnectorLogger.GetLogger().Info($"purpose: {requestPurpose}\nhttpClientHashCode =  {httpClient?.GetHashCode()}\nresponsestatusCode = {response?.StatusCode}");
                ConnectorLogger.GetLogger().Debug($"purpose: {requestPurpose}\n" + JsonSerializer.Serialize(log, new JsonSerializerOptions()
                {
                    WriteIndented = true,
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault // Ignore les propriétés nulles
                }));
            }
            catch (Exception e)
            {
                ConnectorLogger.GetLogger().Debug("ERROR - Cannot create log :" + e.Message);
            }
        }

        /// <summary>
        /// Same log layout as LogQuery for exchanges sent through a plain HttpClient. The caller
        /// passes the part of the body to log, since multipart content is not read here. The
        /// response body is read by blocking on ReadAsStringAsync.
        /// </summary>
        protected void LogQueryMultipart(HttpClient client, HttpRequestMessage request, object partialBody, HttpResponseMessage? response, string requestPurpose)
        {
            try
            {
                var log = new
                {
                    purpose = requestPurpose,
                    HttpClientHashCode = client?.GetHashCode(),
                    request = new
                    {
                        body = partialBody,
                        headers = request?.Headers,
                        properties = request?.Properties.Select(parameter => new
                        {
                            Key = parameter.Key,
                            value = parameter.Value,
                        }),
                        verb = request?.Method?.ToString(),
                        uri = request?.RequestUri
                    },
                    response = new
                    {
                        statusCode = response?.StatusCode,
                        body = response?.Content?.ReadAsStringAsync().Result,
                        headers = response?.Headers,
                        uri = response?.RequestMessage?.RequestUri,
                        // Cookies are logged by name, domain and path only: their values hold the
                        // session ticket.
                        cookies = GetAllCookies(httpClientHandler.CookieContainer).Cast<Cookie>().Select(cookie => new { name = cookie.Name, domain = cookie.Domain, path = cookie.Path })
                    }
                };
                ConnectorLogger.GetLogger().Info($"purpose: {requestPurpose}\nhttpClientHashCode =  {client?.GetHashCode()}\nresponsestatusCode = {response?.StatusCode}");
                ConnectorLogger.GetLogger().Debug($"purpose: {requestPurpose}\n" + JsonSerializer.Serialize(log, new JsonSerializerOptions()
                {
                    WriteIndented = true,
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault // Ignore les propriétés nulles
                }));
            }
            catch (Exception e)
            {
                ConnectorLogger.GetLogger().Debug("ERROR - Cannot create log :" + e.Message);
            }
        }

        /// <summary>
        /// Request 3dpassport to get a login ticket
        /// </summary>
        /// <returns>lt param in own variable if successfull (can be not successfull)</returns>
        private PlatformResponseHolder<string?> GetLoginTicket()
        {
            // Asks Passport for the login ticket needed by the password sign-in: GET
            // {Passport}/login?action=get_auth_params, reading the "lt" field. It starts as "", a
            // missing field gives null, and the caller treats both as failure. It uses httpClient
            // directly, because it runs while the clients are being set up.
            var toReturn = new PlatformResponseHolder<string?>() { FormattedPlatformResponse = "" };

            var request = new RestRequest(string.Format("{0}/login", GetUrlForService(PlatformService.Passport)))
            {
                Method = Method.Get
            };
            request.AddQueryParameter("action", "get_auth_params");
            request.AddHeader("Accept", "application/json");

            toReturn.RawHttpResponse = httpClient!.Execute(request);
            LogQuery(request, toReturn.RawHttpResponse, "Get login ticket from Passport");

            if (!toReturn.RawHttpResponse.IsSuccessful)
            {
                return toReturn;
            }

            try
            {
                // A parse failure is kept as the exception, and the ticket then stays "".
                toReturn.FormattedPlatformResponse = ProtectedGetter.GetOrNull(JsonNode.Parse(toReturn.RawHttpResponse.Content), "lt")?.ToString();
            }
            catch (Exception e)
            {
                toReturn.ExceptionDuringExec = e;
            }
            return toReturn;
        }

        /// <summary>
        /// Create the http client for a service
        /// </summary>
        /// <returns>true if the client is ready, false if we are not authenticated</returns>
        private bool InitAuthenticatedRestClient()
        {
            // Both clients exist only after a successful sign-in, so this is the fast path for
            // every later request.
            if (httpClient != null && httpClientFollow != null)
            {
                return true;
            }

            // A fresh pair of clients is built on each sign-in attempt; the serializer writes JSON
            // without escaping non-ASCII characters and leaves out default values.
            httpClient = new RestClient(new RestClientOptions()
            {
                ConfigureMessageHandler = (h) =>
                {
                    // A handler that already sent requests cannot be configured again, so each new
                    // client gets a new handler. Both handlers share one cookieContainer, so cookies
                    // set through the non-following client are seen by the following client and the
                    // reverse, and survive a new sign-in.
                    httpClientHandler = new HttpClientHandler();
                    httpClientHandler.CookieContainer = cookieContainer;
                    httpClientHandler.UseCookies = true; //important to authenticate to service in agent
                    httpClientHandler.AllowAutoRedirect = false; //!!important to be able to use the container autoredirect and allow to always set cookies between redirect
                    httpClientHandler.MaxAutomaticRedirections = 1; // !important to not keep redirecting
                    return httpClientHandler;
                },
                FollowRedirects = false, //!!imporant it allow in few cases to log setting cookies from 302 and following 302 (in old pass, it was setting cookies on last)
                Timeout = TimeSpan.FromMilliseconds(int.MaxValue)
            }, null, s => s.UseSystemTextJson(new JsonSerializerOptions
            {
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault
            }), false);

            httpClientFollow = new RestClient(new RestClientOptions()
            {
                ConfigureMessageHandler = (h) =>
                {
                    httpClientFollowHandler = new HttpClientHandler();
                    httpClientFollowHandler.CookieContainer = cookieContainer;
                    httpClientFollowHandler.UseCookies = true; //important to authenticate to service in agent
                    httpClientFollowHandler.AllowAutoRedirect = true; //!!important to be able to use the container autoredirect and allow to always set cookies between redirect
                    httpClientFollowHandler.MaxAutomaticRedirections = 100;
                    return httpClientFollowHandler;
                }, FollowRedirects = true, //!!imporant it allow in few cases to log setting cookies from 302 and following 302 (in old pass, it was setting cookies on last)
                Timeout = TimeSpan.FromMilliseconds(int.MaxValue)
            }, null, s => s.UseSystemTextJson(new JsonSerializerOptions
            {
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault
            }), false);

            // Sign-in methods are tried in this order, and only the first one whose inputs are
            // present runs; with no credentials at all the result is false.
            var toRet = false;
            if (!string.IsNullOrEmpty(currentPlatformConnectionInfo.Username) && !string.IsNullOrEmpty(currentPlatformConnectionInfo.Password))
            {
                toRet = InitAuthenticatedRestClientLoginPassword();
            }
            else if (!string.IsNullOrEmpty(currentPlatformConnectionInfo.CasTGT) && !currentPlatformConnectionInfo.CasTgtAlreadyUsed)
            {
                toRet = InitAuthenticatedRestClientWithTransientToken();
            }
            else if (currentPlatformConnectionInfo.Cookies != null)
            {
                toRet = InitAuthenticatedRestClientWithCookiesFromExternalLogin();
            }
            // Resetting both clients makes the next read of HttpApiClient try the whole sign-in
            // again.
            if (!toRet)
            {
                httpClient = null;
                httpClientFollow = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Posts the username, password, login ticket and remember-me flag to Passport, with the
        /// current service URL as the service parameter. Success is judged only by a non-empty CAS
        /// ticket cookie afterwards, not by the status code.
        /// </summary>
        private bool InitAuthenticatedRestClientLoginPassword()
        {
            if (string.IsNullOrEmpty(currentPlatformConnectionInfo.Username))
            {
                return false;
            }
            var platformUrl = (string)GetUrlForService(currentService);
            if (
                currentService == PlatformService.Space
                || currentService == PlatformService.Swym
            )
            {
                platformUrl = platformUrl + "?tenant=" + CurrentPlatformTenantName;
            }

            var request = new RestRequest(string.Format("{0}/login", GetUrlForService(PlatformService.Passport)))
            {
                Method = Method.Post
            };
            request.AddQueryParameter("service", platformUrl);
            request.AddHeader("Content-Types", "application/x-www-form-urlencoded;charset=UTF-8");
            // The ticket is fetched with the client just built, so its cookies are in the shared
            // container for the POST.
            var loginTicket = (string)GetLoginTicket();
            if (string.IsNullOrEmpty(loginTicket))
            {
                httpClient = null;
                httpClientFollow = null;
                return false;
            }
            request.AddParameter("username", currentPlatformConnectionInfo.Username)
                .AddParameter("password", currentPlatformConnectionInfo.Password)
                .AddParameter("lt", loginTicket)
                .AddParameter("rememberMe", currentPlatformConnectionInfo.RememberMe ? "yes" : "no");

            // The non-following client returns Passport's first response as is, with the cookies
            // it sets.
            var response = httpClient!.Execute(request);

            //hide credentials before logging
            request.AddOrUpdateParameter("username", "dropped")
                .AddOrUpdateParameter("password", "dropped");
            LogQuery(request, response, $"Authentication to {currentService} service");

            //if not contain and no redirect to service, it's not authenticated so make it null and not use.
            if (!IsHttpClientContainsAuthenticationCookie(httpClientHandler.CookieContainer) && !IsHttpClientContainsAuthenticationCookie(httpClientFollowHandler.CookieContainer))
            {
                httpClient = null;
                httpClientFollow = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Signs in once with the CAS TGT from the connection info through Passport, using the
        /// tenant and service URL.
        /// </summary>
        private bool InitAuthenticatedRestClientWithTransientToken()
        {
            if (string.IsNullOrEmpty(currentPlatformConnectionInfo.CasTGT) || currentPlatformConnectionInfo.CasTgtAlreadyUsed == true)
            {
                return false;
            }
            var platformUrl = (string)GetUrlForService(currentService);

            if (
                currentService == PlatformService.Space
                || currentService == PlatformService.Swym
            )
            {
                platformUrl = platformUrl + "?tenant=" + CurrentPlatformTenantName;
            }

            var request = new RestRequest(string.Format("{0}/login", GetUrlForService(PlatformService.Passport)))
            {
                Method = Method.Get
            };
            request.AddQueryParameter("tgt", currentPlatformConnectionInfo.CasTGT);
            request.AddQueryParameter("tenant", CurrentPlatformTenantName);
            request.AddQueryParameter("service", platformUrl);

            // The following client is used so every redirect in the chain runs and each cookie set
            // on the way is stored.
            var response = httpClientFollow!.Execute(request);

            //hide the ticket before logging
            request.AddOrUpdateParameter("tgt", "dropped", ParameterType.QueryString);
            LogQuery(request, response, $"Authentication with CAS-TGT to {platformUrl}");

            // Set whether or not sign-in worked, so the same TGT is never sent twice; a later
            // sign-in falls through to the external cookies.
            currentPlatformConnectionInfo.CasTgtAlreadyUsed = true;

            //if not contain and no redirect to service, it's not authenticated so make it null and not use. 
            if (!IsHttpClientContainsAuthenticationCookie(httpClientHandler.CookieContainer) && !IsHttpClientContainsAuthenticationCookie(httpClientFollowHandler.CookieContainer))
            {
                httpClient = null;
                httpClientFollow = null;
                return false;

            }

            return true;
        }

        /// <summary>
        /// Copies cookies from an external login into both handler containers. It returns true
        /// whenever cookies were given, without any check that they hold a valid session.
        /// </summary>
        private bool InitAuthenticatedRestClientWithCookiesFromExternalLogin()
        {
            if (currentPlatformConnectionInfo.Cookies == null)
            {
                return false;
            }

            httpClientHandler.CookieContainer.Add(GetAllCookies(currentPlatformConnectionInfo.Cookies));
            httpClientFollowHandler.CookieContainer.Add(GetAllCookies(currentPlatformConnectionInfo.Cookies));

            return true;
        }

        /// <summary>
        /// As far as I know, there is no native .net method.
        /// https://stackoverflow.com/questions/50754178/httpclient-get-cookies
        /// </summary>
        /// <param name="cookieJar"></param>
        /// <returns></returns>
        private CookieCollection GetAllCookies(CookieContainer cookieJar)
        {
            // CookieContainer offers no way to list every cookie, so its private fields
            // m_domainTable and m_list are read by reflection, and these names must match the
            // runtime in use. For each stored domain and path an https URL is built and GetCookies
            // is asked for the cookies matching it.
            var cookieCollection = new CookieCollection();

            var table = (Hashtable)cookieJar.GetType().InvokeMember("m_domainTable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.Instance, null, cookieJar, new object[] { })!;

            foreach (var domainKey in table.Keys)
            {
                var domain = (string)domainKey;
                if (domain[0] == '.')
                {
                    domain = domain.Substring(1);
                }
                var cookiesList = ((SortedList)table[domainKey].GetType().InvokeMember("m_list",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField |
                    System.Reflection.BindingFlags.Instance, null, table[domainKey], new object[] { })!);
                foreach (var path in cookiesList.Keys)
                {
                    var url = "https://" + domain + path;
                    cookieCollection.Add(cookieJar.GetCookies(new Uri(url)));
                }
            }

            return cookieCollection;
        }

        /// <summary>
        /// Uses the same name rule as GetCurrentCasTgc, but returns whether a non-empty ticket
        /// cookie exists in the given container.
        /// </summary>
        private bool IsHttpClientContainsAuthenticationCookie(CookieContainer cookieContainer)
        {
            foreach (Cookie cookie in GetAllCookies(cookieContainer))
            {
                if (cookie!.Name == "CASTGC" || cookie.Name == "CASTGC_" + currentPlatformConnectionInfo.PlatformTenant.ToLower())
                {
                    if (!string.IsNullOrEmpty(cookie.Value))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
