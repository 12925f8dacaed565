// Stands in for the platform as a whole: starts the local connection service and the content
// portal on loopback ports for one catalogue folder.
using System;
using System.Linq;
using Grpc.Core;
using PelteRia.grpc;

namespace Platform
{
    public class PlatformStandIn : IDisposable
    {
        private readonly Server server;

        public ConnectionService Connection { get; }
        public Portal Portal { get; }

        /// <summary>Port of the connection service (the add-in reads it from GrpcConnectionApiPortNumber).</summary>
        public int GrpcPort { get; }
        public int PortalPort => Portal.Port;

        /// <summary>Makes the connection service answer Offline instead of Online.</summary>
        public bool Offline
        {
            get => Connection.Offline;
            set => Connection.Offline = value;
        }

        public PlatformStandIn(string catalogueFolder)
        {
            Connection = new ConnectionService();
            Portal = new Portal(catalogueFolder, Connection.HasIssued);
            Connection.PortalPort = Portal.Port;
            server = new Server
            {
                Services = { PelteRiaConnectionAddinService.BindService(Connection) },
                Ports = { new ServerPort("127.0.0.1", 0, ServerCredentials.Insecure) }
            };
            server.Start();
            GrpcPort = server.Ports.First().BoundPort;
        }

        public void Dispose()
        {
            server.ShutdownAsync().Wait();
            Portal.Dispose();
        }
    }
}
