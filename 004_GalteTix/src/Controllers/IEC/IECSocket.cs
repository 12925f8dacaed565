/*
 * Carries IEC queries to a local engine process and brings back its replies.
 * SendRequestAndWaitForTheResponse first calls Initialize. Initialize picks a startup and exchange
 * folder pair, starts the engine through the connection wrapper under a cross-process file lock
 * when needed, and opens a loopback TCP connection on the port read from decengine.port. Each
 * query is written as an XML file in the exchange folder and announced over TCP with its folder
 * and file name. The reply file named by the TCP answer is then polled, read, and removed or kept
 * depending on debug mode. The TCP client and the started flag are reused across calls until
 * disposal stops the engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using GalteTix.Models;
using GalteTix.Models.HTTP.Passport;
using GalteTix.Models.IEC;
using GalteTix.Models.IEC.IecSocket;
using GalteTix.Properties;

using GalteTix.Controllers.Internals;

namespace GalteTix.Controllers.IEC
{
    internal class IECSocket : IDisposable
    {
        private readonly Eno3DExpConnectionWrapper eno3DExpConnectionWrapper = new Eno3DExpConnectionWrapper();
        private readonly IPassportApiClient passportApiClient;
        private readonly IecConfiguration iecConfiguration;
        /// <summary>
        /// Caps how many numbered folder pairs MustStartPLMCSA tries before giving up.
        /// </summary>
        private readonly int maxNumberOfPLMCSAInstance = 20;

        private TcpClient tcpClient = null;
        private bool disposed = false;
        /// <summary>
        /// Set only by StartPlmcsa after a successful connect and cleared by StopPLMCSA. While it
        /// is set, StartPlmcsa returns at once.
        /// </summary>
        private bool isPlmcsaStarted = false;

        public IECSocket(IPassportApiClient passportApiClient, IecConfiguration iecConfiguration)
        {
            this.passportApiClient = passportApiClient;
            this.iecConfiguration = iecConfiguration;

            // Both folders must exist before the engine publishes its port file or query files are
            // written. CreateDirectory does nothing when a folder already exists.
            Directory.CreateDirectory(iecConfiguration.ExchangeFolder);
            Directory.CreateDirectory(iecConfiguration.StartupFolder);
        }

        ~IECSocket()
        {
            Dispose(false);
        }

        /// <summary>
        /// Send and parse failures never throw from here. Each one is reported in DebugErrorMessage
        /// and the holder comes back without FormattedPlatformResponse, which is what callers test.
        /// RawXmlQuery and RawXmlResponse are kept for diagnostics.
        /// </summary>
        public PlatformResponseHolder<T> SendRequestAndWaitForTheResponse<T>(AbstractIECQuery query) where T : AbstractIECResponse
        {
            var res = new PlatformResponseHolder<T>();
            if (!Initialize())
            {
                res.DebugErrorMessage = "Cannot connect to the PLMCSA";
                return res;
            }
            try
            {
                // The engine name and version from the configuration are stamped on every query
                // before serialising, overwriting whatever the caller set.
                query.Cse = iecConfiguration.GcoName;
                query.Ver = query.Csever = iecConfiguration.Version;
                res.RawXmlQuery = query.ToXML();
                res.RawXmlResponse = SendXmlRequest(query);
            }
            catch (Exception ex)
            {
                res.DebugErrorMessage = "Exception thrown during sending IEC query.\nException: " + ex.Message;
                ConnectorLogger.GetLogger().Debug(res.DebugErrorMessage);
                return res;
            }
            // Logging runs even when nothing came back, recording "No response" for the reply.
            LogQuery(query, res.RawXmlResponse);
            if (string.IsNullOrEmpty(res.RawXmlResponse))
            {
                res.DebugErrorMessage = "Cannot get response from PLMCSA. Error during execution.";
                ConnectorLogger.GetLogger().Debug(res.DebugErrorMessage);
                return res;
            }
            try
            {
                // A parse exception is caught, so FormattedPlatformResponse stays unset while the
                // raw XML stays available.
                res.FormattedPlatformResponse = AbstractIECResponse.LoadFromXML<T>(res.RawXmlResponse);
            }
            catch (Exception ex)
            {
                res.DebugErrorMessage = string.Format("Not able to unserialize response from IEC inside object {0}.\nException: {1}", typeof(T), ex.Message);
                ConnectorLogger.GetLogger().Debug(res.DebugErrorMessage);
            }
            return res;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// StopPLMCSA and the wrapper disposal run on both paths, the finalizer included. The
        /// TcpClient is released only on an explicit Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                tcpClient?.Dispose();
                tcpClient = null;
            }
            StopPLMCSA();
            eno3DExpConnectionWrapper.Dispose();
            disposed = true;
        }

        #region Internals
        private void LogQuery(AbstractIECQuery query, string xmlResponse)
        {
            string logStr = string.Format("ThreadId: {0}\n", Thread.CurrentThread.ManagedThreadId);
            logStr += "[IEF-Query]: \n";
            logStr += query == null ? "No input query" : query.ToXML();
            logStr += "\n[IEF-Response]\n";
            logStr += string.IsNullOrEmpty(xmlResponse) ? "No response" : xmlResponse;

            ConnectorLogger.GetLogger().Debug(logStr);
        }

        /// <summary>
        /// Login gets its own configured timeout. SendXmlRequest uses the same value for both the
        /// TCP wait and the response-file wait, so one call may wait up to twice this long.
        /// </summary>
        private TimeSpan GetTimeout(AbstractIECQuery iecQuery)
        {
            if (iecQuery is Models.IEC.Login.LoginQuery)
            {
                return Settings.Default.PLCMSALoginQueryTimeOut;
            }
            return Settings.Default.PLCMSADefaultQueryTimeOut;
        }
        #endregion

        private string SendXmlRequest(AbstractIECQuery iecQuery)
        {
            // Send the query as an XML file on EXCHANGEFOLDER
            string uniqueId = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
            string xmlQueryPath = Path.Combine(iecConfiguration.ExchangeFolder, uniqueId + "-" + iecQuery.Cname + "-query.xml");
            File.WriteAllText(xmlQueryPath, iecQuery.ToXML(), Encoding.Unicode);
            var iecCom = new IecCommunicationQuery()
            {
                Dirname = iecConfiguration.ExchangeFolder,
                Filename = Path.GetFileName(xmlQueryPath)
            };
            // Tell PLMCSA that an IEC query is available
            int timeoutInMilliSec = Convert.ToInt32(GetTimeout(iecQuery).TotalMilliseconds);
            string socketReplyXml = SendTCP(iecCom.ToXml(), timeoutInMilliSec);
            // In debug mode the query file stays for inspection. Otherwise it is removed once the
            // TCP exchange has ended, whether it got a reply or timed out.
            if (!Settings.Default.PLMCSADebugMode && File.Exists(xmlQueryPath))
            {
                ConnectorLogger.GetLogger().Debug("Delete file : " + xmlQueryPath);
                File.Delete(xmlQueryPath);
            }
            // Read IEC response
            string xmlResponsePath;
            // An empty socket reply, which SendTCP returns on timeout, falls back to Response.xml
            // in the exchange folder.
            if (string.IsNullOrEmpty(socketReplyXml))
            {   // compute the default path
                xmlResponsePath = Path.Combine(iecConfiguration.ExchangeFolder, "Response" + ".xml");
            }
            else
            {   // read path information inside the TCP response
                IecCommunicationResponse iecComResponse = IecCommunicationResponse.LoadFromXML(socketReplyXml);
                xmlResponsePath = Path.Combine(iecComResponse.Dirname, iecComResponse.Filename);
            }
            string xmlResponse = GetResponseXml(xmlResponsePath, timeoutInMilliSec);

            // Clean stuff alright
            if (!File.Exists(xmlResponsePath))
            {
                return xmlResponse;
            }
            // In debug mode the response is renamed next to its query as
            // <stamp>-<command>-response.xml. Otherwise it is deleted, so a later query falling
            // back to Response.xml does not pick up this reply.
            if (Settings.Default.PLMCSADebugMode)
            {
                File.Move(xmlResponsePath, Path.Combine(iecConfiguration.ExchangeFolder, uniqueId + "-" + iecQuery.Cname + "-response.xml"));
            }
            else
            {
                ConnectorLogger.GetLogger().Debug("Delete file : " + xmlResponsePath);
                File.Delete(xmlResponsePath);
            }

            return xmlResponse;
        }

        /// <summary>
        /// Polls once per delay until the file exists and can be read. An IOException, such as one
        /// from a file still being written, costs one more delay. With the defaults of 3000 and 100
        /// this is at most 30 waits, about three seconds, before null is returned.
        /// </summary>
        private string GetResponseXml(string responsePath, int timeoutInMilliSec = 3000, int delayInMilliSec = 100)
        {
            int originalTimeout = timeoutInMilliSec;
            while (timeoutInMilliSec > 0)
            {
                if (!File.Exists(responsePath))
                {
                    Thread.Sleep(delayInMilliSec);
                    timeoutInMilliSec -= delayInMilliSec;
                    continue;
                }

                try
                {
                    return File.ReadAllText(responsePath);
                }
                catch (IOException)
                {
                    Thread.Sleep(delayInMilliSec);
                    timeoutInMilliSec -= delayInMilliSec;
                }
            }
            ConnectorLogger.GetLogger().Debug(string.Format("Timeout reached ({0}) when waiting for IEF response.\nResponse path: {1}.", originalTimeout, responsePath));
            return null;
        }
        /// <summary>
        /// Writes the ASCII message, then polls DataAvailable, and the first read of up to 1024
        /// bytes is taken as the whole reply. Returns an empty string when the timeout runs out.
        /// Exceptions in the wait loop are logged and rethrown, and
        /// SendRequestAndWaitForTheResponse turns any exception into a DebugErrorMessage.
        /// </summary>
        private string SendTCP(string message, int timeoutInMilliSec = 3000, int delayInMilliSec = 100)
        {
            byte[] buffer = Encoding.ASCII.GetBytes(message);
            NetworkStream ns = tcpClient.GetStream();
            ns.Write(buffer, 0, buffer.Length);
            try
            {
                while (timeoutInMilliSec > 0)
                {
                    if (!ns.DataAvailable)
                    {
                        Thread.Sleep(delayInMilliSec);
                        timeoutInMilliSec -= delayInMilliSec;
                        continue;
                    }
                    try
                    {
                        buffer = new byte[1024];
                        int read = ns.Read(buffer, 0, buffer.Length);
                        return Encoding.ASCII.GetString(buffer, 0, read);
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(delayInMilliSec);
                        timeoutInMilliSec -= delayInMilliSec;
                    }
                }
            }
            catch (Exception e)
            {
                ConnectorLogger.GetLogger().Debug("Failed to send data in PLMCSA socket " + e.Message);
                throw;
            }

            return "";
        }

        #region PLMCSA
        /// <summary>
        /// Needs a transient re-auth URL from the passport client, and without one the engine is
        /// not started. Both results of Connect must be good: the return code must be Succeeded or
        /// AlreadyConnected, and hr must be 0. An undefined return code fails before the cast.
        /// </summary>
        private bool StartPlmcsa()
        {
            ConnectorLogger.GetLogger().Debug("Start PLMCSA");
            if (isPlmcsaStarted)
            {
                ConnectorLogger.GetLogger().Debug("PLMCSA already started");
                return true;
            }
            var transientToken = passportApiClient.GetTransientToken(PlatformService.Compass, "");
            if (string.IsNullOrEmpty(transientToken.FormattedPlatformResponse?.X3DsReauthUrl))
            {
                return false;
            }
            // For the tenant named onpremise (compared lower-cased), /resources/AppsMngtRegistry
            // is appended to the registry service URL. Other tenants use the URL as returned.
            string registryURL = passportApiClient.GetUrlForService(PlatformService.Registry).FormattedPlatformResponse +
                (passportApiClient.CurrentPlatformTenantName.ToLower() == "onpremise" ? "/resources/AppsMngtRegistry" : "");
            var args = new List<string>
            {
                "-Url=" + passportApiClient.GetUrlForService(PlatformService.Space).FormattedPlatformResponse,
                "-tenant=" + passportApiClient.CurrentPlatformTenantName,
                "-x3ds_transient_auth_url=" + transientToken.FormattedPlatformResponse?.X3DsReauthUrl,
                "-Cas=" + passportApiClient.GetCurrentCasTgc(),
                "-MyAppsURL=" + passportApiClient.GetUrlForService(PlatformService.Compass).FormattedPlatformResponse + "/resources/AppsMngt",
                "-3DRegistryURL=" + registryURL,
                "-PLMCSAClient=true",
                "-Prfctx"
            };
            // The CAS ticket and transient auth URL values are masked in the log, so "-Cas=abc" is
            // written as "-Cas=***".
            var loggedArgs = args.Select(a => a.StartsWith("-Cas=") || a.StartsWith("-x3ds_transient_auth_url=") ? a.Substring(0, a.IndexOf('=') + 1) + "***" : a);
            ConnectorLogger.GetLogger().Debug("Start PLCMCSA in folder " + iecConfiguration.StartupFolder + " with args: " + String.Join(", ", loggedArgs));
            int hr = eno3DExpConnectionWrapper.Connect(args.Count, args.ToArray(), iecConfiguration.StartupFolder, true, out int connectReturn);
            if (!Enum.IsDefined(typeof(IecReturnCode), connectReturn))
            {
                ConnectorLogger.GetLogger().Debug(string.Format("Unknown return code from PLMCSA::Connect : {0}", connectReturn));
                return false;
            }
#pragma warning disable S1066 // Mergeable if statements should be combined
            IecReturnCode connectIecReturnCode = (IecReturnCode)connectReturn;
#pragma warning restore S1066 // Mergeable if statements should be combined
            if (connectIecReturnCode == IecReturnCode.Succeeded || connectIecReturnCode == IecReturnCode.AlreadyConnected)
            {
                if (hr != 0)
                {
                    ConnectorLogger.GetLogger().Debug(string.Format("Fail to call Disconnect method into ENOIEF3DExpServicesInterop.dll: hr={0}", hr));
                    return false;
                }
                isPlmcsaStarted = true;
                ConnectorLogger.GetLogger().Debug("PLMCSA started");
                return true;
            }
            ConnectorLogger.GetLogger().Debug(string.Format("Fail to start PLMCSA with error: {0}", connectIecReturnCode));
            return false;
        }

        /// <summary>
        /// Follows the same rules as StartPlmcsa: a known return code of Succeeded or
        /// AlreadyConnected and hr 0 are both required, and only then is isPlmcsaStarted cleared.
        /// </summary>
        private bool StopPLMCSA()
        {
            ConnectorLogger.GetLogger().Debug("Stop PLCMCSA");
            int hr = eno3DExpConnectionWrapper.Disconnect(out int disconnectReturn);
            if (!Enum.IsDefined(typeof(IecReturnCode), disconnectReturn))
            {
                ConnectorLogger.GetLogger().Debug(string.Format("Unknown return code from PLMCSA::Disconnect : {0}", disconnectReturn));
                return false;
            }
#pragma warning disable S1066 // Mergeable if statements should be combined
            IecReturnCode disconnectIecReturnCode = (IecReturnCode)disconnectReturn;
#pragma warning restore S1066 // Mergeable if statements should be combined
            if (disconnectIecReturnCode == IecReturnCode.Succeeded || disconnectIecReturnCode == IecReturnCode.AlreadyConnected)
            {
                if (hr != 0)
                {
                    ConnectorLogger.GetLogger().Debug(string.Format("Failed to call Disconnect method into ENOIEF3DExpServicesInterop.dll: hr={0}", hr));
                    return false;
                }
                isPlmcsaStarted = false;
                ConnectorLogger.GetLogger().Debug("PLMCSA stoped");
                return true;
            }
            ConnectorLogger.GetLogger().Debug(string.Format("Failed to stop PLMCSA with error: {0}", disconnectIecReturnCode));
            return false;
        }
        /// <summary>
        /// Reads the port the engine published in decengine.port and connects to it on loopback.
        /// Any failure, including an unparsable port or a refused connection, deletes the port
        /// file. The next MustStartPLMCSA then finds no port file and starts a fresh engine in that
        /// folder.
        /// </summary>
        private bool ConnectToIecSocket()
        {
            string iecPortFilePath = Path.Combine(iecConfiguration.StartupFolder, "decengine.port");
            int port;

            try
            {
                if (!File.Exists(iecPortFilePath))
                {
                    ConnectorLogger.GetLogger().Debug("Cannot find " + iecPortFilePath);
                    return false;
                }
                port = int.Parse(File.ReadAllText(iecPortFilePath));
                // The socket of a dropped connection is released before a new one is opened.
                tcpClient?.Dispose();
                tcpClient = new TcpClient("127.0.0.1", port);
            }
            catch (Exception ex)
            {
                ConnectorLogger.GetLogger().Debug("Failed to connect TCP socket to PLMCSA " + ex.Message);
                File.Delete(iecPortFilePath);
                return false;
            }

            return true;
        }

        /// <summary>
        /// An already connected client is reused. Otherwise the interop delegates are loaded and a
        /// folder pair is chosen, then the start and connect run while the startup lock is held. A
        /// second process checking that folder meanwhile finds it locked and moves on. When every
        /// folder is taken (Item2), the call fails without starting anything.
        /// </summary>
        private bool Initialize()
        {
            if (tcpClient?.Connected == true)
            {
                return true;
            }

            if (!eno3DExpConnectionWrapper.LoadDelegate(iecConfiguration.IecFolderPath))
            {
                return false;
            }

            var startingInformations = MustStartPLMCSA();
            bool startProcess = startingInformations.Item1;
            if (startingInformations.Item2) // Check out of range
            {
                return false;
            }

            bool isConnected;
            using (var iecSocketMutex = new MultiProcessFileLock(GetLockFilePathIECStartupFolder(), true))
            {
                // The start is skipped when MustStartPLMCSA picked an idle engine that is already
                // running, and only the connect is done.
                if (startProcess == true && StartPlmcsa() == false)
                {
                    return false;
                }
                isConnected = ConnectToIecSocket();
            }
            return isConnected;
        }

        // We reuse the lock file of the EXE. It is located in the startup folder.
        private string GetLockFilePathIECStartupFolder()
        {
            return Path.Combine(iecConfiguration.StartupFolder, "plmcsaStartup.lock");
        }

        /// <summary>
        /// Returns (start, exhausted). For each folder whose startup lock is free, a new engine is
        /// started there, (true, false), when decengine.port is missing, unparsable or has no
        /// listener. A listener without an established loopback connection is an idle engine that
        /// gets reused, (false, false). A locked folder, or an engine with a live client, moves the
        /// search to the next numbered folder. The configuration's folders are rewritten in place,
        /// so the chosen pair stays in effect.
        /// </summary>
        private (bool, bool) MustStartPLMCSA()
        {
            int numberOfIterations = 0;
            string origStartupFolder = iecConfiguration.StartupFolder;
            string origExchangeFolder = iecConfiguration.ExchangeFolder;
            // Search new IEC folder for our instance
            do
            {
                string iecPortFilePath;

                // Check if a PLMCSA already exist (TCP Port connection)
                // If not create PLMSCA
                ConnectorLogger.GetLogger().Debug("Check if PLCMSA should start in folder: '" + iecConfiguration.StartupFolder + "'");
                // A held startup lock sends the search straight to the next folder without reading
                // the port file.
                if (!MultiProcessFileLock.IsLocked(GetLockFilePathIECStartupFolder()))
                {
                    iecPortFilePath = Path.Combine(iecConfiguration.StartupFolder, "decengine.port");
                    if (!File.Exists(iecPortFilePath))
                    {
                        return (true, false);
                    }
                    // An empty or corrupt port file is stale like one with no listener, so a new
                    // engine is started here.
                    if (!int.TryParse(File.ReadAllText(iecPortFilePath), out int port))
                    {
                        return (true, false);
                    }
                    (bool plmcsaServerExists, bool plmcsaServerConnectionExist) plmcsaTcpStatus = CheckTcpStatusOfPLMCSA(port);
                    if (!plmcsaTcpStatus.plmcsaServerExists)
                    {
                        return (true, false);
                    }

                    if (!plmcsaTcpStatus.plmcsaServerConnectionExist)
                    {
                        ConnectorLogger.GetLogger().Debug("PLMCSA already started without active connection");
                        return (false, false);
                    }
                }

                // Check next folder
                numberOfIterations++;
                // Example: with StartupFolder C:\x the second attempt uses C:\x_1, and the
                // exchange folder gets the same suffix. The base folder plus _1 to _19 are
                // checked, 20 folders in all.
                iecConfiguration.StartupFolder = origStartupFolder + "_" + numberOfIterations.ToString();
                iecConfiguration.ExchangeFolder = origExchangeFolder + "_" + numberOfIterations.ToString();
                Directory.CreateDirectory(iecConfiguration.StartupFolder);
                Directory.CreateDirectory(iecConfiguration.ExchangeFolder);
            } while (numberOfIterations < maxNumberOfPLMCSAInstance);

            // When every folder is taken the original folders are restored, and (false, true)
            // makes Initialize fail.
            iecConfiguration.StartupFolder = origStartupFolder;
            iecConfiguration.ExchangeFolder = origExchangeFolder;

            ConnectorLogger.GetLogger().Error("We reach the maximum number of PLMCSA instance.");
            return (false, true);
        }

        /// <summary>
        /// Returns (listening, busy). Listening is true when any local TCP listener uses the port.
        /// Busy is true when an established connection has a loopback remote end on that port,
        /// meaning some local client is attached to the engine.
        /// </summary>
        private (bool, bool) CheckTcpStatusOfPLMCSA(int portNumber)
        {
            var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();

            // Check if a listening thread is started on port of the decengine.port
            bool plmcsaServerExists = ipGlobalProperties.GetActiveTcpListeners().Any(
                endPoint => endPoint.Port == portNumber);

            // Check if an active connection is already open on the port of the decengine.port
            bool plmcsaServerConnectionExists = false;
            if (plmcsaServerExists)
            {
                plmcsaServerConnectionExists = ipGlobalProperties.GetActiveTcpConnections().Any(
                    tcpCo => IPAddress.IsLoopback(tcpCo.RemoteEndPoint.Address)
                    && tcpCo.RemoteEndPoint.Port == portNumber
                    && tcpCo.State == TcpState.Established);
            }
            ConnectorLogger.GetLogger().Debug(string.
                Format("PLMCSA TCP status on port '{0}': hasEstablishedConnection='{1}', plcmsaServerListening='{2}'.", portNumber, plmcsaServerConnectionExists, plmcsaServerExists));
            return (plmcsaServerExists, plmcsaServerConnectionExists);
        }
        #endregion
    }
}
