using System;
using System.Windows.Threading;
using EwAPI;
using EwEcpDownloaderAddin.Properties;
using EwEcpDownloaderAddin.Views;
using ElectricalAddinSDK.General;

namespace EwEcpDownloaderAddin.Commands
{
    public partial class EcpPane
    {
        /// <summary>
        /// Host ID of the "save panel layout" control in the View tab's panel group (group 30).
        /// </summary>
        private const int SidePanel_ID_SAVE_PANEL_LAYOUT = 3002;

        private Dispatcher dispatcherMainThread;
        private EwDockingPaneManagerX ewDockingPaneManager;
        private EwDockingPaneX mEwDockingPaneX;
        private UInt64 mnWindowHandle;
        private EwRibbonControlX ecpAddedControl;
        internal BrowserPage browserPage;

        public EcpPane()
        {
            // Other commands reach the pane through the container.
            ServiceContainer.RegisterInstance(this);
        }

        public override EwErrorCode Register()
        {
            var sRet = base.Register();
            if (sRet != EwErrorCode.EW_NO_ERROR) return sRet;

            ServiceContainer.Get<EwApplicationX>().onPlatformOfflineModeChanged += OnPlatformOfflineModeChanged;
            return EwErrorCode.EW_NO_ERROR;
        }

        public override EwErrorCode Unregister()
        {
            ServiceContainer.Get<EwApplicationX>().onPlatformOfflineModeChanged -= OnPlatformOfflineModeChanged;
            return base.Unregister();
        }

        /// <summary>
        /// Hosts the window in a new docking pane, follows the pane's show and close events, then
        /// shows it.
        /// </summary>
        private void Add2dPan(UInt64 hwnd)
        {
            var manager = GetEwDockingPaneManager();
            if (manager == null)
            {
                return;
            }

            mEwDockingPaneX = manager.createPane(Resources.ElectricalContentPortal, ControlTooltip, string.Empty, hwnd, out var sRet);
            if (mEwDockingPaneX == null || sRet != EwErrorCode.EW_NO_ERROR)
            {
                mEwDockingPaneX = null;
                return;
            }

            mEwDockingPaneX.onClose += OnCloseEwDockingPaneX;
            mEwDockingPaneX.onShow += OnShowEwDockingPaneX;
            ShowHidePan(true);
        }
    }
}
