using ElectricalAddinSDK.General;
using EwAPI;

namespace EwEcpDownloaderAddin.Utils
{
    public static class DisplayToolsECP
    {
        /// <summary>
        /// Shows the message in the host application's notifications.
        /// </summary>
        public static void ShowNotification(string message, string title, EwNotificationMessageType type)
        {
            ServiceContainer.Get<EwApplicationX>()?.showNotification(message, title, type);
        }
    }
}
