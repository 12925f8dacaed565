/*
 * Loads the Connect and Disconnect entry points from an interop DLL in a given folder and exposes
 * them as delegates. LoadDelegate fills both fields once and returns early after that; each load
 * failure is logged and reported as false.
 */
using System.IO;
using GalteTix.Controllers.Internals;
using Dassault.Systemes.FrameworkExtensions;

namespace GalteTix.Controllers.IEC
{
    internal class Eno3DExpConnectionWrapper : AbstractNativeLibraryWrapper
    {
        internal delegate int ConnectDelegate(int paramSize, string[] args, string portFilePath, bool showTrayIcon, out int successFailureCode);
        internal ConnectDelegate Connect;

        internal delegate int DisconnectDelegate(out int successFailureCode);
        internal DisconnectDelegate Disconnect;

        public bool LoadDelegate(string iecFolderPath)
        {
            // Both delegates must be set to skip loading, so a call that loaded Connect but failed
            // on Disconnect loads both again next time.
            if (Connect is not null && Disconnect is not null)
            {
                return true;
            }

            string dllPath = Path.Combine(iecFolderPath, "ENOIEF3DExpServicesInterop.dll");
            // A missing file is only logged here; the result is decided by the error message
            // LoadFunction returns below.
            if (!File.Exists(dllPath))
            {
                ConnectorLogger.GetLogger().Debug("Cannot find ENOIEF3DExpServicesInterop.dll inside folder: " + iecFolderPath);
            }
            (Connect, string errorMessage) = LoadFunction<ConnectDelegate>(dllPath, "Connect");
            if (!string.IsNullOrEmpty(errorMessage))
            {
                ConnectorLogger.GetLogger().Debug(errorMessage);
                return false;
            }

            (Disconnect, errorMessage) = LoadFunction<DisconnectDelegate>(dllPath, "Disconnect");
            if (!string.IsNullOrEmpty(errorMessage))
            {
                ConnectorLogger.GetLogger().Debug(errorMessage);
                return false;
            }

            return true;
        }
    }
}
