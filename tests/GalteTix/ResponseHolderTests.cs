/*
 * Checks PlatformResponseHolder and the portal client against a real HTTP exchange on loopback.
 * ServeOnce starts a listener that answers exactly one request with a fixed status and body.
 * GetPlatformInfo is then pointed at it, and the tests check the holder's raw response, its error
 * message and its implicit conversion to the typed result. The other tests build holders by hand
 * to check how the interaction type and the disconnection flag are derived from what the holder
 * contains.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GalteTix.Controllers.ECP;
using GalteTix.Models;
using GalteTix.Models.ECP;
using RestSharp;
using Xunit;

namespace Tests.GalteTix
{
    public class ResponseHolderTests
    {
        /// <summary>
        /// Serves one request on a loopback port with the given status and body, and returns the
        /// base URL.
        /// </summary>
        private static string ServeOnce(HttpStatusCode status, string body)
        {
            // Binding to port 0 lets the OS pick a free port. The probe is stopped straight away
            // so that HttpListener can take that port for its prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // HttpListener prefixes must end with a slash, and any path below this prefix reaches
            // the same handler.
            string url = $"http://127.0.0.1:{port}/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // The handler runs in the background so the caller gets the URL back at once. It
            // serves one request and then closes the listener, so each URL answers only once.
            Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = (int)status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                listener.Close();
            });
            return url;
        }

        [Fact]
        public void FailedCallGetsTheDefaultErrorMessageAndConvertsToNull()
        {
            // The path appended after the base URL still falls under the listener's prefix. The
            // 404 status, not the body, drives what the holder reports, even though the body
            // carries a valid tenant.
            var holder = EcpApiClient.GetPlatformInfo(ServeOnce(HttpStatusCode.NotFound, "{\"tenant\":\"T\"}") + "Page/catalogs.aspx");

            Assert.Equal(HttpStatusCode.NotFound, holder.RawHttpResponse.StatusCode);
            // The 404 answer has no error text of its own, so the holder falls back to this fixed
            // message.
            Assert.Equal("Error message not found. Check the logs to find the error.", holder.ErrorMessage);
            // The implicit conversion yields null for a failed call, even though a tenant was
            // present in the body.
            EcpPlatformInfoResponse info = holder;
            Assert.Null(info);
        }

        [Fact]
        public void SuccessfulCallConvertsToItsResult()
        {
            // This time the base URL is passed on its own. A 200 with both fields gives no error
            // message and a filled result.
            var holder = EcpApiClient.GetPlatformInfo(ServeOnce(HttpStatusCode.OK, "{\"dsCompassUrl\":\"http://c\",\"tenant\":\"T\"}"));

            EcpPlatformInfoResponse info = holder;
            Assert.Null(holder.ErrorMessage);
            Assert.Equal("T", info.Tenant);
            Assert.Equal("http://c", info.DsCompassUrl);
        }

        [Fact]
        public void InteractionTypeFollowsWhatWasExchanged()
        {
            var holder = new PlatformResponseHolder<string>();
            // A new holder has neither a query nor a response, so its type is UNKNOWN and
            // disconnection can't be told: null, not false.
            Assert.Equal(InteractionType.UNKNOWN, holder.GetInteractionType());
            Assert.Null(holder.IsDisconnected());

            holder.RawXmlQuery = "<query/>";
            // Setting only the XML query marks the exchange as IEF.
            Assert.Equal(InteractionType.IEF, holder.GetInteractionType());

            holder.RawHttpResponse = new RestResponse(new RestRequest("http://platform/api"));
            // Once an HTTP response is present, the type is HTTP even though the XML query is
            // still set, so the response wins.
            Assert.Equal(InteractionType.HTTP, holder.GetInteractionType());
            // The response has no status set and no answered URI, so disconnection is still
            // undetermined.
            Assert.Null(holder.IsDisconnected());
        }

        /// <summary>
        /// The first three rows show that 401, 403 and 407 count as disconnected. The
        /// setsecuritycontext row is the exception to 401. The /cas/login rows show that a 200
        /// counts only when a request for another path was answered from the login page, which is a
        /// redirect to sign-in.
        /// </summary>
        [Theory]
        [InlineData(HttpStatusCode.Unauthorized, "/api/x", "/api/x", true)]
        [InlineData(HttpStatusCode.Forbidden, "/api/x", "/api/x", true)]
        [InlineData(HttpStatusCode.ProxyAuthenticationRequired, "/api/x", "/api/x", true)]
        [InlineData(HttpStatusCode.Unauthorized, "/resources/pno/person/setsecuritycontext", "/resources/pno/person/setsecuritycontext", false)]
        [InlineData(HttpStatusCode.OK, "/cas/login", "/api/x", true)]
        [InlineData(HttpStatusCode.OK, "/cas/login", "/cas/login", false)]
        [InlineData(HttpStatusCode.OK, "/api/x", "/api/x", false)]
        public void DisconnectionIsReadFromStatusAndLoginRedirect(HttpStatusCode status, string answeredPath, string requestedPath, bool expected)
        {
            // ResponseUri is the URL that actually answered and the request URL is the one asked
            // for. Comparing the two is how a redirect is detected here.
            var holder = new PlatformResponseHolder<string>
            {
                RawHttpResponse = new RestResponse(new RestRequest("http://platform" + requestedPath))
                {
                    StatusCode = status,
                    ResponseUri = new Uri("http://platform" + answeredPath)
                }
            };

            Assert.Equal(expected, holder.IsDisconnected());
        }
    }
}
