/*
 * Runs the content-portal client end to end against a PlatformStandIn serving a temporary folder
 * of zip archives. The constructor writes the archives and starts the platform, and Dispose stops
 * it and deletes the folder, so every test gets a fresh catalogue. Tickets and the portal URL are
 * obtained over gRPC from the connection service, then passed to EcpApiClient. The tests cover
 * sign-in, token renewal, drag-and-drop info, file info, and the 403, 404 and 400 answers.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using GalteTix.Controllers.ECP;
using GalteTix.Models.ECP.V1;
using Grpc.Core;
using PelteRia.grpc;
using Platform;
using Xunit;

namespace Tests.Platform
{
    /// <summary>
    /// Drives the content-portal client against the platform stand-in, with a catalogue of two
    /// archives: "Cable tray" (item 1) and "Pump symbol" (item 2, holds a symbols/ entry).
    /// </summary>
    public class EcpApiClientTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps parallel or leftover runs from sharing a folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "catalogue-" + Guid.NewGuid().ToString("N"));
        private readonly PlatformStandIn platform;

        public EcpApiClientTests()
        {
            Directory.CreateDirectory(folder);
            WriteArchive("Cable tray.tewzip", "parts/tray.txt");
            WriteArchive("Pump symbol.tewzip", "symbols/pump.txt");
            // The platform is created only after both archives exist, since it serves the folder's
            // contents.
            platform = new PlatformStandIn(folder);
        }

        public void Dispose()
        {
            platform.Dispose();
            // Deletion is recursive because the folder holds the archives.
            Directory.Delete(folder, true);
        }

        private void WriteArchive(string fileName, string entryName)
        {
            // Each archive holds a single entry whose text is the archive's own file name, so the
            // two files differ in content and length.
            using (ZipArchive archive = ZipFile.Open(Path.Combine(folder, fileName), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry(entryName).Open()))
            {
                writer.Write(fileName);
            }
        }

        private static string DropText(string id)
        {
            // This builds the text a drop produces, with the client's drag-and-drop GUID and the
            // item id spliced in unquoted so the id is a JSON number.
            return "{\"protocol\":\"ecp\",\"guid\":\"" + EcpApiClient.EcpDragAndDropGuid + "\",\"item\":{\"id\":" + id + "}}";
        }

        /// <summary>Asks the connection service for a ticket or for the portal's URL, as the add-in does.</summary>
        private T AskConnectionService<T>(Func<PelteRiaConnectionAddinService.PelteRiaConnectionAddinServiceClient, T> call)
        {
            // The channel is plain-text, matching the platform's local gRPC port.
            var channel = new Channel("localhost", platform.GrpcPort, ChannelCredentials.Insecure);
            try
            {
                return call(new PelteRiaConnectionAddinService.PelteRiaConnectionAddinServiceClient(channel));
            }
            finally
            {
                // The channel is shut down in finally, so it is closed even when the call throws
                // or its deadline passes.
                channel.ShutdownAsync().Wait();
            }
        }

        /// <summary>The catalogue page URL the add-in builds from the connection service's answer.</summary>
        private string CataloguePageUrl()
        {
            GetEcpUrlResponse url = AskConnectionService(c => c.GetEcpUrl(new Empty(), deadline: DateTime.UtcNow.AddSeconds(10)));
            // Every query key and value is escaped, so the parameters the service returns survive
            // being put back into a URL.
            string query = string.Join("&", url.Query.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
            // The page name is appended directly to the service's path, which therefore has to end
            // with a slash. For example, a path of "/ecp/" gives "/ecp/Page/catalogs.aspx".
            return new UriBuilder(url.Scheme, url.Host, url.Port, url.Path + "Page/catalogs.aspx") { Query = query }.Uri.ToString();
        }

        private EcpApiClient SignedInClient()
        {
            // A fresh service ticket is requested for every client, so tests don't share one.
            string ticket = AskConnectionService(c => c.GetEcpServiceTicket(new Empty(), deadline: DateTime.UtcNow.AddSeconds(10))).Data;
            return new EcpApiClient(CataloguePageUrl(), ticket, true);
        }

        [Fact]
        public void PlatformInfoNeedsNoSignIn()
        {
            var holder = EcpApiClient.GetPlatformInfo(CataloguePageUrl());

            Assert.Equal(HttpStatusCode.OK, holder.RawHttpResponse.StatusCode);
            // The call succeeds without any ticket, and the tenant matches the portal's.
            Assert.Equal(Portal.Tenant, holder.FormattedPlatformResponse.Tenant);
        }

        [Fact]
        public void IssuedTicketSignsInAndDropInfoDownloadsTheArchive()
        {
            using (EcpApiClient client = SignedInClient())
            {
                Assert.True(client.IsConnectionAuthenticated());

                var holder = client.GetDragAndDropInfo(DropText("2"));

                Assert.Equal(HttpStatusCode.OK, holder.RawHttpResponse.StatusCode);
                Assert.Null(holder.DebugErrorMessage); // the answer carried a fresh token
                DragAndDropInfoResponse info = holder;
                // Item 2 is "Pump symbol", the archive written second in the constructor.
                Assert.Equal(2, info.Item.Id);
                Assert.Equal("Pump symbol", info.Item.Name);
                Assert.Equal(3, info.Item.TypeId);
                Assert.Equal("Pump symbol.tewzip", info.Item.File.Name);
                // The download URL is fetched without the client's session, and its bytes must
                // equal the archive file on disk, length included.
                byte[] bytes = new WebClient().DownloadData(info.Item.File.DownloadUrl);
                Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "Pump symbol.tewzip")), bytes);
                Assert.Equal(bytes.Length, info.Item.File.Length);
            }
        }

        [Fact]
        public void FileInfoDescribesTheCatalogueFile()
        {
            using (EcpApiClient client = SignedInClient())
            {
                var holder = client.GetFileInfo("1");

                Assert.Equal(HttpStatusCode.OK, holder.RawHttpResponse.StatusCode);
                Assert.Equal("Cable tray.tewzip", holder.FormattedPlatformResponse.Name);
                // The reported length is compared with the actual size of the file on disk.
                Assert.Equal(new FileInfo(Path.Combine(folder, "Cable tray.tewzip")).Length, holder.FormattedPlatformResponse.Length);
                Assert.Equal("application/zip", holder.FormattedPlatformResponse.MimeType);
                Assert.True(client.IsConnectionAuthenticated());
            }
        }

        [Fact]
        public void ATokenNearItsEndIsRenewedWithTheTicket()
        {
            // With a 15-second lifetime, the token the ticket yields is already treated as near
            // its end.
            platform.Portal.TokenLifetime = TimeSpan.FromSeconds(15);
            using (EcpApiClient client = SignedInClient())
            {
                // The client reports not authenticated because the token is close to expiry. The
                // next call still succeeds, since the client signs in again with the same ticket.
                Assert.False(client.IsConnectionAuthenticated());

                Assert.Equal(HttpStatusCode.OK, client.GetFileInfo("1").RawHttpResponse.StatusCode);
            }
        }

        [Fact]
        public void RefusedTicketLeavesTheClientOutAndDropInfoForbidden()
        {
            // The ticket was never issued by the connection service, so sign-in is refused.
            using (var client = new EcpApiClient(CataloguePageUrl(), "ST-never-issued", true))
            {
                Assert.False(client.IsConnectionAuthenticated());

                var holder = client.GetDragAndDropInfo(DropText("2"));

                Assert.Equal(HttpStatusCode.Forbidden, holder.RawHttpResponse.StatusCode);
                // A 403 answer gives no parsed result.
                Assert.Null(holder.FormattedPlatformResponse);
            }
        }

        [Fact]
        public void UnknownItemIsNotFound()
        {
            using (EcpApiClient client = SignedInClient())
            {
                // Only items 1 and 2 exist in the catalogue, so item 3 gets a 404.
                Assert.Equal(HttpStatusCode.NotFound, client.GetDragAndDropInfo(DropText("3")).RawHttpResponse.StatusCode);
            }
        }

        [Fact]
        public void DropTextWithoutTheGuidIsABadRequest()
        {
            using (EcpApiClient client = SignedInClient())
            {
                // The same drop text as DropText builds, but without the guid field, gets a 400.
                var holder = client.GetDragAndDropInfo("{\"protocol\":\"ecp\",\"item\":{\"id\":2}}");

                Assert.Equal(HttpStatusCode.BadRequest, holder.RawHttpResponse.StatusCode);
            }
        }
    }
}
