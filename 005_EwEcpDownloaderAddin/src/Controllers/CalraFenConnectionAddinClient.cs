/*
 * Fetches connection data from a local gRPC service whose port comes from an environment variable:
 * the current connection type, an ECP service ticket and the ECP URL. The client is created lazily
 * by whichever of the three calls runs first and is cached in a field. Creation retries for about
 * ten seconds and leaves the field null on failure, so the next call tries again. The
 * connection-type call blocks on the task result. The ticket and URL calls run the RPC on a pool
 * thread and pump the caller's dispatcher until it finishes, turning failures into a log entry and
 * an empty or null result.
 */
using ElectricalAddinSDK.General;
using Grpc.Core;
using NLog;
using System;
using System.Windows.Threading;


namespace EwEcpDownloaderAddin.Controllers
{
    internal class CalraFenConnectionAddinClient
    {
        /// <summary>
        /// Name of the process environment variable that holds the localhost port.
        /// </summary>
        private const string ENV_VAR_NAME_GRPC_PORT = "GrpcConnectionApiPortNumber";

        private PelteRia.grpc.PelteRiaConnectionAddinService.PelteRiaConnectionAddinServiceClient pelteRiaConnectionApiClient;

        public PelteRia.grpc.GetCurrentConnectionTypeResponse.Types.ConnectionType GetCurrentConnectionType()
        {
            // A null from creation is not cached as failure, so every later call repeats the whole
            // retry loop.
            if (pelteRiaConnectionApiClient == null)
                pelteRiaConnectionApiClient = GenerateGRPCClientToPlatformConnectionServer();

            // Undefined is returned when no client could be built.
            if (pelteRiaConnectionApiClient is null)
                return PelteRia.grpc.GetCurrentConnectionTypeResponse.Types.ConnectionType.Undefined;

            // Blocks the calling thread on Result; an RPC failure is not caught here and reaches
            // the caller wrapped in an AggregateException.
            return System.Threading.Tasks.Task.Run(
                    async () => await pelteRiaConnectionApiClient.GetCurrentConnectionTypeAsync(new PelteRia.grpc.Empty())
                    ).Result.ConnectionType;
        }

        /// <summary>
        /// Retrieve EcpServiceTicket when the user navigate in the ECP iframe or Http request in the connected plaform
        /// </summary>
        public string GetEcpServiceTicket()
        {
            bool done = false;
            string ecpTicket = "";
            // Client creation runs inside the task, so its retry sleeps happen on a pool thread
            // while the caller keeps pumping messages.
            _ = System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    if (pelteRiaConnectionApiClient == null)
                        pelteRiaConnectionApiClient = GenerateGRPCClientToPlatformConnectionServer();

                    if (pelteRiaConnectionApiClient is object)
                    {
                        var result = await pelteRiaConnectionApiClient.GetEcpServiceTicketAsync(new PelteRia.grpc.Empty());
                        // The reply's Data becomes the ticket; with no client the initial empty
                        // string is returned.
                        ecpTicket = result.Data;
                    }
                }
                catch (Exception exception)
                {
                    ServiceContainer.Get<Logger>().Error($"Fail to get the ECP service ticket from CalraFenConnectionAddin with GRPC. {exception}");
                }
                finally
                {
                    done = true;
                }
            });


            // The wait pumps the current dispatcher at Background priority, so the thread keeps
            // processing messages until the task sets done. A failing RPC is logged and still sets
            // done, leaving the default value: an empty ticket here, null below.
            while (!done)
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
            }

            return ecpTicket;
        }

        public Uri GetEcpURL()
        {
            bool done = false;
            // Stays null when no client exists or the RPC fails.
            Uri ecpUri = null;
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    if (pelteRiaConnectionApiClient == null)
                        pelteRiaConnectionApiClient = GenerateGRPCClientToPlatformConnectionServer();

                    if (pelteRiaConnectionApiClient is object)
                    {
                        var result = await pelteRiaConnectionApiClient.GetEcpUrlAsync(new PelteRia.grpc.Empty());
                        // The URL is rebuilt from the reply's separate parts rather than parsed
                        // from one string.
                        UriBuilder uriBuilder = new UriBuilder()
                        {
                            Scheme = result.Scheme,
                            Host = result.Host,
                            Port = result.Port,
                            Path = result.Path,
                            Fragment = result.Fragment
                        };
                        // Each pair is escaped and joined with '&', e.g. {a: "x y", b: "2"} gives
                        // a=x%20y&b=2; with no pairs the query stays null.
                        string query = null;
                        foreach (var param in result.Query)
                        {
                            if (!string.IsNullOrEmpty(query)) query += '&';
                            query += Uri.EscapeDataString(param.Key) + '=' + Uri.EscapeDataString(param.Value);
                        }

                        uriBuilder.Query = query;
                        ecpUri = uriBuilder.Uri;
                    }
                }
                catch (Exception exception)
                {
                    ServiceContainer.Get<Logger>().Error($"Fail to get the ECP URL from CalraFenConnectionAddin with GRPC. {exception}");
                }
                finally
                {
                    done = true;
                }
            });

            // Same background-priority pump as in GetEcpServiceTicket, looping until the task sets
            // done.
            while (!done)
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
            }

            return ecpUri;
        }

        private PelteRia.grpc.PelteRiaConnectionAddinService.PelteRiaConnectionAddinServiceClient GenerateGRPCClientToPlatformConnectionServer()
        {
            int numberOfTry = 0;
            Exception exceptionOccured = null; 
            // TimeSpan.FromSeconds(10).TotalSeconds is 10, so there are at most ten attempts one
            // second apart.
            while (numberOfTry < TimeSpan.FromSeconds(10).TotalSeconds)
            {
                try
                {
                    // If the variable is missing, int.Parse of the empty string throws
                    // FormatException, which counts as a failed attempt and triggers the wait.
                    int port = int.Parse(Environment.GetEnvironmentVariable(ENV_VAR_NAME_GRPC_PORT) ?? "");
                    return new PelteRia.grpc.PelteRiaConnectionAddinService.PelteRiaConnectionAddinServiceClient(new Channel("localhost", port, ChannelCredentials.Insecure));
                }
                catch (Exception exception)
                {
                    //Service is not yet ready
                    System.Threading.Thread.Sleep(1000);
                    numberOfTry++;
                    // Only the first exception is kept for the final log entry.
                    if (exceptionOccured == null)
                    {
                        exceptionOccured = exception;
                    }
                }
            }

            ServiceContainer.Get<Logger>().Error($"Fail to connect to CalraFenConnectionAddin with GRPC. {exceptionOccured}");
            // Null tells callers that no client exists; they return Undefined, an empty ticket or
            // a null URL.
            return null;
        }
    }
}
