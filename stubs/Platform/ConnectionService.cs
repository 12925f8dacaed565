// Stands in for the local connection service: the gRPC server that tells the add-in the
// connection type, issues service tickets and gives the content portal's URL.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Grpc.Core;
using PelteRia.grpc;

namespace Platform
{
    public class ConnectionService : PelteRiaConnectionAddinService.PelteRiaConnectionAddinServiceBase
    {
        private readonly ConcurrentDictionary<string, bool> issuedTickets = new ConcurrentDictionary<string, bool>();

        /// <summary>Port of the portal that GetEcpUrl answers.</summary>
        public int PortalPort { get; set; }

        /// <summary>Online unless set to true.</summary>
        public bool Offline { get; set; }

        public bool HasIssued(string ticket)
        {
            return ticket != null && issuedTickets.ContainsKey(ticket);
        }

        public override Task<GetCurrentConnectionTypeResponse> GetCurrentConnectionType(Empty request, ServerCallContext context)
        {
            var type = Offline ? GetCurrentConnectionTypeResponse.Types.ConnectionType.Offline : GetCurrentConnectionTypeResponse.Types.ConnectionType.Online;
            return Task.FromResult(new GetCurrentConnectionTypeResponse { ConnectionType = type });
        }

        public override Task<GetEcpServiceTicketResponse> GetEcpServiceTicket(Empty request, ServerCallContext context)
        {
            string ticket = "ST-" + Guid.NewGuid().ToString("N");
            issuedTickets[ticket] = true;
            return Task.FromResult(new GetEcpServiceTicketResponse { Data = ticket });
        }

        public override Task<GetEcpUrlResponse> GetEcpUrl(Empty request, ServerCallContext context)
        {
            var response = new GetEcpUrlResponse { Scheme = "http", Host = "localhost", Port = PortalPort, Path = "/" };
            response.Query.Add("tenant", Portal.Tenant);
            return Task.FromResult(response);
        }
    }
}
