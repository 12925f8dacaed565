/*
 * Calls an ECP server over HTTP with RestSharp, authenticating by trading a platform ticket for a
 * JWT. Authentication sends the ticket to /api/v1/health, decodes the token from the response's
 * Authorization header and builds two clients, one that returns redirects and one that follows
 * them, sharing one cookie container. Reading HttpApiClient or HttpApiClientFollow re-runs that
 * check, so a missing or near-expired token is replaced before use. Public calls go through
 * ExecuteRequest, which runs ExecuteRequestRaw (Bearer header, execution, logging, token refresh
 * from the response) and then deserializes the JSON body when the status is successful.
 */
using GalteTix.Models;
using RestSharp;
using RestSharp.Serializers;
using RestSharp.Serializers.Json;
using System.Collections;
using System.Net;
using System.Net.Http;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GalteTix.Controllers.ECP
{
    /// <inheritdoc cref="IEcpApiClient"/>
    public partial class EcpApiClient : IEcpApiClient
    {
        public static string EcpDragAndDropGuid { get { return "69E32E8E-227A-4FE2-A5E9-28898107E252"; } }

        /// <summary>
        /// Every read checks the token and may send an authentication request over the network;
        /// null means authentication failed or no ticket was available.
        /// </summary>
        protected RestClient? HttpApiClient
        {
            get
            {
                if (!AuthenticateToEcpWithPlatformTicket())
                {
                    return null;
                }
                return httpClient;
            }
        }

        /// <summary>
        /// Same check as HttpApiClient, but returns the client whose handler follows up to 100
        /// redirects.
        /// </summary>
        protected RestClient? HttpApiClientFollow
        {
            get
            {
                if (!AuthenticateToEcpWithPlatformTicket())
                {
                    return null;
                }
                return httpClientFollow;
            }
        }

        /// <summary>
        /// Both clients are rebuilt together by AuthenticateToEcpWithPlatformTicket and set to null
        /// together when it fails, so IsConnectionAuthenticated treats either being null as
        /// unauthenticated.
        /// </summary>
        private RestClient? httpClient;
        private RestClient? httpClientFollow;
        /// <summary>
        /// Placeholder put in ErrorMessage when a response is unsuccessful but carries no error
        /// text.
        /// </summary>
        private const string ErrorMessageNotFound = "Error message not found. Check the logs to find the error.";
        /// <summary>
        /// Scheme, host and port only; each endpoint path is appended to it.
        /// </summary>
        private readonly string ecpBaseUrl;
        /// <summary>
        /// Cleared to empty after a rejected or failed authentication, after which
        /// AuthenticateToEcpWithPlatformTicket returns false at its empty-ticket check instead of
        /// resending it.
        /// </summary>
        private string platformTicket;
        /// <summary>
        /// Set only by ExtractJwtTokenFromEcpResponse; its ValidTo decides when to re-authenticate
        /// and its RawData is sent as the Bearer value. A failed extraction leaves the previous
        /// token in place.
        /// </summary>
        private System.IdentityModel.Tokens.Jwt.JwtSecurityToken? jwtSecurityToken;

        // Manages thread-safe  cookies storage and cookie injection on an instance of this class
        protected CookieContainer cookieContainer = new CookieContainer();

        // Migrating from legacy HttpWebRequest to .net Core style
        // == Explanation === Reusing an HttpClient and HttpMessageHandler for multiple requests allows socket pooling. Socket pooling is a concept in which a process to not have to open a new connection for the handful of requests needed to get a new SSO token
        protected HttpClientHandler httpClientHandler = new HttpClientHandler();
        /// <summary>
        /// After each rebuild this refers to the handler created for the newest follow client,
        /// which Dispose releases.
        /// </summary>
        protected HttpClientHandler httpClientFollowHandler = new HttpClientHandler();

        public EcpApiClient(string ecpUrl, string platformTicket, bool autoValidatePlatformTicket = true)
        {
            ecpBaseUrl = new Uri(ecpUrl).GetLeftPart(UriPartial.Authority);
            this.platformTicket = platformTicket;
            // Passing false skips the network call, as the static GetPlatformInfo does with its
            // empty ticket; authentication then happens on first read of a client property.
            if (autoValidatePlatformTicket)
            {
                AuthenticateToEcpWithPlatformTicket();
            }
        }

        /// <summary>
        /// True only when both clients exist and the token has more than 20 seconds left; a token
        /// with no expiry claim gives ValidTo of DateTime.MinValue and so counts as expired.
        /// </summary>
        public bool IsConnectionAuthenticated()
        {
            if (httpClient == null || httpClientFollow == null || jwtSecurityToken == null)
            {
                return false;
            }

            // Example: ValidTo 12:00:30 UTC at 12:00:00 leaves 30 seconds and passes; at 12:00:15
            // only 15 remain, so the next client property read re-authenticates.
            double tokenValidityLengthLeftInSeconds = (jwtSecurityToken.ValidTo - DateTime.UtcNow).TotalSeconds;

            return tokenValidityLengthLeftInSeconds > 20;
        }

        /// <inheritdoc cref="EcpApiClient.GetPlatformInfo(string)"/>
        public static WebServiceResponseHolder<Models.ECP.EcpPlatformInfoResponse> GetPlatformInfo(string ecpUrl)
        {
            using EcpApiClient ecpApiClient = new EcpApiClient(ecpUrl, "", false);
            // A throwaway instance with an empty ticket is enough because the call below is made
            // unauthenticated.
            return ecpApiClient.GetPlatformInfo();
        }

        /// <inheritdoc cref="EcpApiClient.GetPlatformInfo()"/>
        public WebServiceResponseHolder<Models.ECP.EcpPlatformInfoResponse> GetPlatformInfo()
        {
            // authenticated is false, so the request goes through a fresh client with no Bearer
            // header or shared cookies, and no token is read from the response.
            return ExecuteRequest<Models.ECP.EcpPlatformInfoResponse>(new RestRequest(ecpBaseUrl + "/api/v1/info/auth", Method.Get), "GetPlatformInfo", false);
        }

        /// <inheritdoc cref="IEcpApiClient.GetFileInfo(string)"/>
        public WebServiceResponseHolder<Models.ECP.GetFileInfoResponse> GetFileInfo(string fileId)
        {
            // fileId is appended to the path as given, with no encoding, so it must already be
            // valid in a URL path.
            return ExecuteRequest<Models.ECP.GetFileInfoResponse>(new RestRequest(ecpBaseUrl + "/api/v1/fileInfo/" + fileId, Method.Get), "GetFileInfo");
        }

        /// <inheritdoc cref="IEcpApiClient.GetDragAndDropInfo(string)"/>
        public WebServiceResponseHolder<Models.ECP.V1.DragAndDropInfoResponse> GetDragAndDropInfo(string jsonString)
        {
            RestRequest request = new RestRequest(ecpBaseUrl + "/api/v1/dragAndDropInfo", Method.Post);
            // forceSerialize false makes RestSharp send the string as already-formed JSON instead
            // of serializing it again into a quoted JSON string.
            request.AddJsonBody(jsonString, false);
            return ExecuteRequest<Models.ECP.V1.DragAndDropInfoResponse>(request, "GetDragAndDropInfo");
        }

        /// <inheritdoc cref="EcpApiClient.ExecuteRequestRaw{T}(RestRequest, string, bool, bool)"/>
        protected virtual WebServiceResponseHolder<T> ExecuteRequestRaw<T>(RestRequest request, string logPurpose, bool authenticated = true, bool followRedirect = true)
        {
            WebServiceResponseHolder<T> outputResult = new WebServiceResponseHolder<T>();

            // A false pre-check returns the empty holder created above without sending or logging
            // anything.
            if (!BeforeExecutingRequest(request, authenticated))
            {
                return outputResult;
            }
            // Execute
            if (authenticated && HttpApiClient != null && HttpApiClientFollow != null)
            {
                // The getters in the condition return non-null only after a token was held or just
                // extracted, so jwtSecurityToken is set here.
                request.AddHeader("Authorization", "Bearer " + jwtSecurityToken!.RawData);
                try
                {
                    // An exception leaves RawHttpResponse null and is kept in ExceptionDuringExec
                    // instead of propagating.
                    outputResult.RawHttpResponse = followRedirect ? HttpApiClientFollow.Execute(request) : HttpApiClient.Execute(request);
                }
                catch (Exception ex)
                {
                    outputResult.ExceptionDuringExec = ex;
                }
            }
            else
            {
                // Fallback when authenticated is false or authentication failed. A fresh client
                // each time, disposed after it, with no shared cookies or handler, and no
                // Authorization header.
                using RestClient unauthenticatedClient = new RestClient(new RestClientOptions { FollowRedirects = followRedirect });
                // Unlike the authenticated branch, this call has no try/catch, so an exception
                // from it reaches the caller.
                outputResult.RawHttpResponse = unauthenticatedClient.Execute(request);
                // Marks the log entry so unauthenticated traffic can be told apart, including the
                // case where authentication was requested but failed.
                logPurpose += "[Not Authenticated query]";
            }

            // Runs even when execution threw; LogQuery accepts a null response.
            LogQuery(request, outputResult.RawHttpResponse, logPurpose);

            // A null response from an exception gets no placeholder; only a received but
            // unsuccessful response without error text does.
            if (outputResult.RawHttpResponse is not null && !outputResult.RawHttpResponse.IsSuccessful && string.IsNullOrEmpty(outputResult.ErrorMessage))
            {
                outputResult.ErrorMessage = ErrorMessageNotFound;
            }

            // With authenticated true, the response's Authorization header replaces the stored
            // token; a response without one, or a null response, sets DebugErrorMessage but the
            // result is still returned.
            if (!AfterExecutingRequest(request, outputResult.RawHttpResponse!, authenticated))
            {
                outputResult.DebugErrorMessage = "AfterExecutingRequest return failed state";
            }

            return outputResult;
        }

        /// <inheritdoc cref="EcpApiClient.ExecuteRequest{T}(RestRequest, string, bool, bool)"/>
        private WebServiceResponseHolder<T>? ExecuteRequest<T>(RestRequest request, string logPurpose, bool authenticated = true, bool followRedirect = true)
        {
            // Goes through the virtual ExecuteRequestRaw so overrides in derived classes apply to
            // every public call.
            WebServiceResponseHolder<T>? outputResult = ExecuteRequestRaw<T>(request, logPurpose, authenticated);

            // An override of ExecuteRequestRaw may return null, which is passed through unchanged.
            if (outputResult == null)
            {
                return null;
            }

            if (!(outputResult.RawHttpResponse is not null && outputResult.RawHttpResponse.IsSuccessful))
            {
                // If the ECP server doesn't return a succesful request code, there is no point in checking for the json format. Return.
                return outputResult;
            }

            // Extract concrete response from JSON.
            try
            {
                // A null body becomes an empty string, which JsonSerializer rejects with an
                // exception, so a successful response with no content ends in the catch below.
                outputResult.FormattedPlatformResponse = JsonSerializer.Deserialize<T>(outputResult.RawHttpResponse?.Content ?? "");
            }
            catch (Exception ex)
            {
                // The raw response stays available to the caller alongside the parsing exception;
                // FormattedPlatformResponse remains unset.
                outputResult.ExceptionDuringExec = ex;
                Internals.ConnectorLogger.GetLogger().Error(ex, ex.Message);
                return outputResult;
            }

            return outputResult;
        }

        /// <summary>
        /// Initialize http client, create a session token and add the session token to every further
        /// queries. Work only if <see cref="platformTicket"/> is set with a platform ticket.
        /// The platformTicket is forgotten when the authentication fails.
        /// </summary>
        /// <returns>true if success</returns>
        private bool AuthenticateToEcpWithPlatformTicket()
        {
            // Already authenticated. No need for the platform ticket.
            if (IsConnectionAuthenticated())
            {
                return true;
            }

            // No platformTicket set.
            if (string.IsNullOrEmpty(platformTicket))
            {
                return false;
            }

            // Both clients and their handlers are rebuilt on every call that gets past the checks
            // above, e.g. each time the token nears expiry.
            try
            {
                // Non-following client: redirects come back as responses. The timeout of
                // int.MaxValue milliseconds is about 24.9 days.
                httpClient = new RestClient(new RestClientOptions
                {
                    ConfigureMessageHandler = h =>
                    {
                        // A handler that already sent requests cannot be configured again, so the
                        // clients rebuilt when the token expires get new handlers. The cookies
                        // survive in cookieContainer.
                        var handler = httpClientHandler = new HttpClientHandler();
                        // Both handlers share this container, so cookies set on a response to one
                        // client are sent by the other and survive rebuilds.
                        handler.CookieContainer = cookieContainer;
                        handler.UseCookies = true; // To have a  valid Set-Cookie  responses
                        // Off together with FollowRedirects false, so a 3xx reaches the caller;
                        // the redirection limit has no effect while this is off.
                        handler.AllowAutoRedirect = false;
                        handler.MaxAutomaticRedirections = 1;
                        return handler;
                    },
                    FollowRedirects = false,
                    Timeout = TimeSpan.FromMilliseconds(int.MaxValue)
                },
                configureSerialization: s => s.UseSystemTextJson(new JsonSerializerOptions
                {
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                    DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
                }));

                // Same setup as httpClient except the handler follows up to 100 redirects; both
                // serialize bodies without escaping characters such as < or non-ASCII and omit
                // null properties.
                httpClientFollow = new RestClient(new RestClientOptions
                {
                    ConfigureMessageHandler = h =>
                    {
                        var handler = httpClientFollowHandler = new HttpClientHandler();
                        handler.CookieContainer = cookieContainer;
                        handler.UseCookies = true; // To have a  valid Set-Cookie  responses
                        handler.AllowAutoRedirect = true;
                        handler.MaxAutomaticRedirections = 100;
                        return handler;
                    },
                    FollowRedirects = true,
                    Timeout = TimeSpan.FromMilliseconds(int.MaxValue)
                },
                configureSerialization: s => s.UseSystemTextJson(new JsonSerializerOptions
                {
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                    DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
                }));
                // No method is given, so RestSharp sends GET; the health endpoint is used here
                // only to trade the ticket for a token.
                RestRequest request = new RestRequest(ecpBaseUrl + "/api/v1/health");
                // The ticket travels under its own X-Platform-Ticket scheme, not Bearer; LogQuery
                // masks this header as ***.
                request.AddHeader("Authorization", "X-Platform-Ticket " + platformTicket);

                // Sent with the non-following client, so a redirect comes back as a non-200 status
                // and counts as a failed authentication.
                RestResponse? response = httpClient.Execute(request);
                LogQuery(request, response, "Authentication to ECP with platform ticket");

                // Extracting JWT token if successful login
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // On 200 the result depends only on finding a token; if none is found the
                    // clients and ticket are kept, so the next property read retries with the same
                    // ticket.
                    return ExtractJwtTokenFromEcpResponse(response);
                }

                // Error with the Platform ticket
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // 401 only adds a warning; every other non-200 status falls through to the
                    // same clean-up.
                    Internals.ConnectorLogger.GetLogger().Warn("ECP return failed authentication");
                }

                // Forgetting the platform ticket since it is used and not valid anymore
                httpClient?.Dispose();
                httpClient = null;
                httpClientFollow?.Dispose();
                httpClientFollow = null;
                // Nulling the clients makes IsConnectionAuthenticated false, and the empty ticket
                // stops later calls at the empty-ticket check.
                platformTicket = "";
            }
            catch (Exception exc)
            {
                // The full exception goes to Debug and only its message to Error.
                Internals.ConnectorLogger.GetLogger().Debug($"Error during authentication to ECP {exc}");
                Internals.ConnectorLogger.GetLogger().Error("Error during authentication to ECP " + exc.Message);

                // Same clean-up as a rejected ticket: any exception while building or sending also
                // discards the ticket.
                httpClient?.Dispose();
                httpClient = null;

                httpClientFollow?.Dispose();
                httpClientFollow = null;

                platformTicket = "";
            }
            // Reached after any non-200 status or exception.
            return false;
        }

        /// <summary>
        /// Extract JWT token from the response from the ECP server and save the JWT
        /// information and the JWT token.
        /// </summary>
        private bool ExtractJwtTokenFromEcpResponse(RestResponse? response)
        {
            try
            {
                // Header names are matched exactly as Authorization; every occurrence of "Bearer "
                // is removed, leaving the encoded token.
                var jwtEncoded = response?.Headers?.Where(h => h.Name == "Authorization")?.FirstOrDefault()?.Value?.Replace("Bearer ", "");
                // No header, or one that is empty after removal, leaves the stored token
                // untouched.
                if (string.IsNullOrEmpty(jwtEncoded))
                {
                    Internals.ConnectorLogger.GetLogger().Error("No JWT token in ECP response");
                    return false;
                }

                System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler? handler = new System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler();
                // Only decodes the token; a malformed value throws and is handled below, again
                // leaving the old token.
                jwtSecurityToken = handler.ReadJwtToken(jwtEncoded);

                return true;
            }
            catch (Exception exc)
            {
                Internals.ConnectorLogger.GetLogger().Error($"Fail to parse JWT token from ECP response:\n{exc}");
                return false;
            }
        }

        /// <summary>
        /// Log a sumamry of a request to the ECP server for debugging purpose.
        /// </summary>
        private void LogQuery(RestRequest request, RestResponse? response, string requestPurpose)
        {
            JsonNode? jsonContent = null;
            if (response != null)
            {
                try
                {
                    // Content that isn't JSON, including an empty or null body, throws here.
                    jsonContent = JsonNode.Parse(response.Content ?? "");
                }
                catch
                {
                    // Non-JSON bodies are wrapped as an object with a _content property so the log
                    // stays a single JSON document.
                    jsonContent = JsonSerializer.SerializeToNode(new
                    {
                        _content = response.Content
                    });
                }
            }
            try
            {
                // The projections below run lazily during serialization, so their failures are
                // also caught by this try.
                var formattedData = new
                {
                    requestPurpose = requestPurpose,
                    ecpApiClientHashCode = httpClient?.GetHashCode(),
                    request = new
                    {
                        resource = request.Resource,
                        parameters = request.Parameters.Select(parameter =>
                                new
                                {
                                    name = parameter.Name,
                                    value = IsSecretHeader(parameter.Name) ? "***" : parameter.Value,
                                    type = parameter.Type.ToString()
                                }),
                        method = request.Method.ToString(),
                        originalUri = httpClient?.BuildUri(request)
                    },
                    response = new
                    {
                        statusCode = response?.StatusCode,
                        content = jsonContent,
                        headers = response?.Headers?.Select(header =>
                                new
                                {
                                    name = header.Name,
                                    value = IsSecretHeader(header.Name) ? "***" : header.Value
                                }),
                        uri = response?.ResponseUri,
                        errorMessage = response?.ErrorMessage, // Only contain client side http error
                        cookies = GetAllCookies(httpClientHandler.CookieContainer).Cast<Cookie>().Select(cookie =>
                                new
                                {
                                    name = cookie.Name,
                                    domain = cookie.Domain,
                                    path = cookie.Path
                                })
                    }
                };

                // Info gets a one-line summary; the full dump, with Authorization, Cookie and
                // Set-Cookie values replaced by *** and cookies listed without values, goes to
                // Debug only.
                Internals.ConnectorLogger.GetLogger().Info($"[ECP] purpose: {requestPurpose}\nhttpClientHashCode =  {httpClient?.GetHashCode()}\nresponsestatusCode = {response?.StatusCode}");
                Internals.ConnectorLogger.GetLogger().Debug($"[ECP] purpose: {requestPurpose}\n{JsonSerializer.Serialize(formattedData, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull })}");
            }
            catch (Exception e)
            {
                // Logging failures are swallowed here so they don't reach the caller or change the
                // request's result.
                Internals.ConnectorLogger.GetLogger().Debug($"[ECP] ERROR - Cannot create log : {e}");
            }
        }

        /// <summary>
        /// Compared case-insensitively, so "authorization" or "SET-COOKIE" are masked too; a null
        /// name is not treated as secret.
        /// </summary>
        private static bool IsSecretHeader(string? name)
        {
            return string.Equals(name, "Authorization", StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, "Set-Cookie", StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, "Cookie", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads CookieContainer's non-public m_domainTable and each entry's m_list of paths by
        /// reflection, then asks the container for the cookies of each domain and path; if those
        /// fields are absent, InvokeMember throws and LogQuery's catch absorbs it.
        /// </summary>
        private CookieCollection GetAllCookies(CookieContainer cookieJar)
        {
            CookieCollection cookieCollection = new CookieCollection();

            Hashtable? table = (Hashtable?)cookieJar.GetType().InvokeMember("m_domainTable",
                                                                            System.Reflection.BindingFlags.NonPublic |
                                                                            System.Reflection.BindingFlags.GetField |
                                                                            System.Reflection.BindingFlags.Instance,
                                                                            null,
                                                                            cookieJar,
                                                                            new object[] { });
            if (table != null)
            {
                foreach (var tableKey in table!.Keys)
                {
                    string? domain = (string?)tableKey;

                    // A leading dot marks a domain cookie; e.g. .host.test becomes host.test so
                    // the URI below parses.
                    if (domain is not null && domain[0] == '.')
                    {
                        domain = domain.Substring(1);
                    }

                    foreach (string pathKey in ((System.Collections.SortedList?)table[tableKey]!.GetType().InvokeMember("m_list",
                                                                                System.Reflection.BindingFlags.NonPublic |
                                                                                System.Reflection.BindingFlags.GetField |
                                                                                System.Reflection.BindingFlags.Instance,
                                                                                null,
                                                                                table[tableKey],
                                                                                new object[] { }))!.Keys)
                    {
                        var url = "https://" + domain! + pathKey;
                        cookieCollection.Add(cookieJar.GetCookies(new Uri(url)));
                    }
                }
            }

            return cookieCollection;
        }

        /// <summary>
        /// Hook for derived classes; returning false makes ExecuteRequestRaw return an empty result
        /// without sending anything.
        /// </summary>
        protected virtual bool BeforeExecutingRequest(RestRequest request, bool authenticated = true)
        {
            return authenticated ? request != null : true;
        }

        /// <summary>
        /// Hook run after every request; returning false only sets DebugErrorMessage. By default it
        /// refreshes the stored JWT from the response's Authorization header for authenticated
        /// calls.
        /// </summary>
        protected virtual bool AfterExecutingRequest(RestRequest request, RestResponse response, bool authenticated = true)
        {
            return authenticated ? ExtractJwtTokenFromEcpResponse(response) : true;
        }
    }
}
