// Stands in for the content portal's web API: platform info, sign-in with a service ticket
// (answered with a JWT), file info, drag-and-drop info and the file downloads, all computed
// from a catalogue folder of .tewzip files.
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using Microsoft.IdentityModel.Tokens;

namespace Platform
{
    /// <summary>
    /// Answers requests one at a time on a single background thread, and re-reads the catalogue
    /// folder on each item lookup, so added or removed files show up on the next request. A caller
    /// counts as signed in either with a bearer token from this instance or, on the health path
    /// only, with a ticket that the given check accepts. Every signed-in response then carries a
    /// fresh bearer token in its Authorization header. The signing key is random for each instance,
    /// so tokens from an earlier instance are refused. Dispose sets the stop flag before closing
    /// the listener, so the exception this raises in the waiting loop ends the thread.
    /// </summary>
    public class Portal : IDisposable
    {
        public const string Tenant = "local";
        private const string DragAndDropGuid = "69E32E8E-227A-4FE2-A5E9-28898107E252";

        private readonly string catalogueFolder;
        private readonly Func<string, bool> isIssuedTicket;
        private readonly HttpListener listener = new HttpListener();
        private readonly JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
        private readonly SymmetricSecurityKey signingKey;
        private volatile bool stopped;

        public int Port { get; }
        public string BaseUrl => "http://localhost:" + Port + "/";

        /// <summary>How long the tokens it signs stay valid: 8 hours unless a test sets it.</summary>
        public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(8);

        /// <param name="isIssuedTicket">Tells whether the connection service issued a ticket.</param>
        public Portal(string catalogueFolder, Func<string, bool> isIssuedTicket)
        {
            this.catalogueFolder = catalogueFolder;
            this.isIssuedTicket = isIssuedTicket;
            byte[] key = new byte[32];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(key);
            }
            signingKey = new SymmetricSecurityKey(key);

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            stopped = true;
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception) when (stopped)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                HttpListenerRequest request = context.Request;
                string authorization = request.Headers["Authorization"] ?? "";
                string path = request.Url.AbsolutePath;
                bool signedIn = IsOwnToken(authorization)
                    || (path == "/api/v1/health" && authorization.StartsWith("X-Platform-Ticket ", StringComparison.Ordinal)
                        && isIssuedTicket(authorization.Substring("X-Platform-Ticket ".Length)));
                if (signedIn)
                {
                    response.Headers.Add("Authorization", "Bearer " + NewToken());
                }

                if (request.HttpMethod == "GET" && path == "/api/v1/info/auth")
                {
                    WriteJson(response, new { dsCompassUrl = BaseUrl, tenant = Tenant });
                }
                else if (request.HttpMethod == "GET" && path == "/api/v1/health")
                {
                    response.StatusCode = signedIn ? 200 : 401;
                }
                else if (request.HttpMethod == "GET" && path.StartsWith("/api/v1/fileInfo/", StringComparison.Ordinal))
                {
                    CatalogueItem item = signedIn ? FindItem(path.Substring("/api/v1/fileInfo/".Length)) : null;
                    response.StatusCode = !signedIn ? 403 : item == null ? 404 : 200;
                    if (item != null)
                    {
                        WriteJson(response, FileDescription(item));
                    }
                }
                else if (request.HttpMethod == "POST" && path == "/api/v1/dragAndDropInfo")
                {
                    AnswerDragAndDropInfo(request, response, signedIn);
                }
                else if (request.HttpMethod == "GET" && path.StartsWith("/download/", StringComparison.Ordinal))
                {
                    string fileName = Uri.UnescapeDataString(path.Substring("/download/".Length));
                    CatalogueItem item = Catalogue.Read(catalogueFolder).FirstOrDefault(i => i.FileName == fileName);
                    response.StatusCode = item == null ? 404 : 200;
                    if (item != null)
                    {
                        response.ContentType = "application/zip";
                        Write(response, File.ReadAllBytes(item.Path));
                    }
                }
                else
                {
                    response.StatusCode = 404;
                }
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception);
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }

        /// <summary>403 when not signed in, 400 when the body is not JSON or lacks the portal's GUID, 404 for an unknown item id.</summary>
        private void AnswerDragAndDropInfo(HttpListenerRequest request, HttpListenerResponse response, bool signedIn)
        {
            if (!signedIn)
            {
                response.StatusCode = 403;
                return;
            }
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            JsonElement root;
            try
            {
                root = JsonDocument.Parse(body).RootElement;
            }
            catch (JsonException)
            {
                response.StatusCode = 400;
                return;
            }
            if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("guid", out JsonElement guid)
                || guid.ValueKind != JsonValueKind.String || !string.Equals(guid.GetString(), DragAndDropGuid, StringComparison.OrdinalIgnoreCase))
            {
                response.StatusCode = 400;
                return;
            }
            CatalogueItem item = null;
            if (root.TryGetProperty("item", out JsonElement dropped) && dropped.ValueKind == JsonValueKind.Object
                && dropped.TryGetProperty("id", out JsonElement id))
            {
                item = FindItem(id.ToString());
            }
            if (item == null)
            {
                response.StatusCode = 404;
                return;
            }
            string protocol = root.TryGetProperty("protocol", out JsonElement p) && p.ValueKind == JsonValueKind.String ? p.GetString() : "ecp";
            WriteJson(response, new
            {
                protocol,
                guid = guid.GetString(),
                item = new { id = item.Id, name = item.Name, typeId = item.TypeId, fileId = item.Id, file = FileDescription(item) }
            });
        }

        private CatalogueItem FindItem(string id)
        {
            return int.TryParse(id, out int number) ? Catalogue.Read(catalogueFolder).FirstOrDefault(i => i.Id == number) : null;
        }

        private object FileDescription(CatalogueItem item)
        {
            return new
            {
                name = item.FileName,
                length = item.Length,
                mimeType = "application/zip",
                creationDate = item.CreationDate,
                downloadUrl = BaseUrl + "download/" + Uri.EscapeDataString(item.FileName)
            };
        }

        private string NewToken()
        {
            var token = new JwtSecurityToken(
                issuer: BaseUrl,
                claims: new[] { new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()) },
                notBefore: DateTime.UtcNow,
                expires: DateTime.UtcNow.Add(TokenLifetime),
                signingCredentials: new SigningCredentials(signingKey, SecurityAlgorithms.HmacSha256));
            return tokenHandler.WriteToken(token);
        }

        /// <summary>True for "Bearer &lt;JWT&gt;" where the JWT was signed by this portal and has not expired.</summary>
        private bool IsOwnToken(string authorization)
        {
            if (!authorization.StartsWith("Bearer ", StringComparison.Ordinal))
            {
                return false;
            }
            var parameters = new TokenValidationParameters { ValidIssuer = BaseUrl, ValidateAudience = false, IssuerSigningKey = signingKey };
            try
            {
                tokenHandler.ValidateToken(authorization.Substring("Bearer ".Length), parameters, out _);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void WriteJson(HttpListenerResponse response, object value)
        {
            response.ContentType = "application/json; charset=utf-8";
            Write(response, JsonSerializer.SerializeToUtf8Bytes(value));
        }

        private static void Write(HttpListenerResponse response, byte[] bytes)
        {
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
