/*
 * Subscribes to the host's drop and drag-enter events when built and unsubscribes on disposal,
 * also disposing and clearing the shared ecpApiClient. The disposedValue flag makes every Dispose
 * after the first do nothing.
 */
using ElectricalAddinSDK.ElectricalApiOverlay;
using ElectricalAddinSDK.General;
using EwAPI;

namespace EwEcpDownloaderAddin.Controllers.Events
{
    public partial class ApplicationECPDropEventManager
    {
        private ManagedEwProgressDialog managedEwProgressDialog;

        private readonly EwDropEventManagerX dropEventManager;

        /// <summary>
        /// Follows what is dragged and dropped onto the host application.
        /// </summary>
        public ApplicationECPDropEventManager()
        {
            // ServiceContainer must already hold the host application when this constructor runs.
            // If the host gives no drop manager, no handlers are attached, and Dispose skips the
            // detach because it checks for null.
            dropEventManager = ServiceContainer.Get<EwApplicationX>().getEwDropEventManager(out _);
            if (dropEventManager == null)
                return;

            dropEventManager.onDrop += OnDropEventManager_onDrop;
            dropEventManager.onDragEnter += OnDropEventManager_onDragEnter;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposedValue)
                return;

            if (disposing)
            {
                if (dropEventManager != null)
                {
                    dropEventManager.onDrop -= OnDropEventManager_onDrop;
                    dropEventManager.onDragEnter -= OnDropEventManager_onDragEnter;
                }
                ecpApiClient?.Dispose();
                ecpApiClient = null;
            }
            // The flag is set even when disposing is false, so a later Dispose(true) would neither
            // detach the handlers nor dispose the client.
            disposedValue = true;
        }
    }
}
