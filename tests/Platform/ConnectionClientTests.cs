using System;
using System.IO;
using EwEcpDownloaderAddin.Controllers;
using PelteRia.grpc;
using Platform;
using Xunit;

namespace Tests.Platform
{
    /// <summary>
    /// The add-in's client of the local connection service, on the port the environment names.
    /// Its ticket and URL calls wait on a Dispatcher call that never returns under Mono.
    /// </summary>
    public class ConnectionClientTests
    {
        [Fact]
        public void TheClientReadsThePortFromTheEnvironmentAndGetsTheConnectionType()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "catalogue-" + Guid.NewGuid().ToString("N"))).FullName;
            using (var platform = new PlatformStandIn(folder))
            {
                Environment.SetEnvironmentVariable("GrpcConnectionApiPortNumber", platform.GrpcPort.ToString());
                var client = new CalraFenConnectionAddinClient();

                Assert.Equal(GetCurrentConnectionTypeResponse.Types.ConnectionType.Online, client.GetCurrentConnectionType());
                platform.Offline = true;
                Assert.Equal(GetCurrentConnectionTypeResponse.Types.ConnectionType.Offline, client.GetCurrentConnectionType());
            }
        }
    }
}
