/*
 * Ribbon command that puts an ECP button on the View tab and toggles a docking side pane that
 * hosts WPF windows. execute records the current dispatcher and then decides what the pane shows.
 * When the connection type is Offline, the browser starts directly. If a pane already exists, its
 * visibility is toggled. Otherwise a ConnectionPage fills a new pane until the user clicks
 * connect. StartBrowser builds the catalog URL, creates a BrowserPage and docks its window handle.
 * Once mnWindowHandle is nonzero, later calls only toggle the pane. ecpAddedControl holds the
 * button, whose checked state SetCheck keeps in step with pane visibility.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using EwAPI;
using EwCsUtility;
using EwEcpDownloaderAddin.Controllers;
using EwEcpDownloaderAddin.Utils;
using EwEcpDownloaderAddin.Views;
using ElectricalAddinSDK.Commands;
using ElectricalAddinSDK.General;
using ElectricalAddinSDK.Misc;
using EwEcpDownloaderAddin.Properties;

namespace EwEcpDownloaderAddin.Commands
{
    public partial class EcpPane : AbstractRibbonCommand
    {
        /// <summary>
        /// Lazy resolves the URL once, on first use, and caches it afterwards, so a later change to
        /// GetEcpURL is not picked up. The leading '/' replaces the base path but keeps its query.
        /// </summary>
        internal static readonly Lazy<String> ECPUrl =
            new Lazy<String>(() =>
            {
                var uri = ServiceContainer.Get<CalraFenConnectionAddinClient>().GetEcpURL();
                return new Uri(uri, $"/Page/catalogs.aspx{uri.Query}").ToString();
            });

        public override string CommandName { get { return "launchEcpPane"; } }

        protected override string RibbonTabSelector 
        { 
            get 
            {
                return ((int)EwRibbonMainTabType.kEwRibbonMainTabView).ToString();
            } 
        }

        protected override string RibbonGroupSelector { get { return "30"; } }
        protected override string ControlCaption
        {
            get
            {
                // The caption is empty for every soft type except electrical schematic design.
                EwSeSoftType softType = ServiceContainer.Get<EwApplicationX>().getSoftType(out var _); 
                if (softType != EwSeSoftType.kEwSeSoftTypeElectricalSchematicDesign)
                {
                    return string.Empty;    
                }
                return Resources.ElectricalContentPortal;
            }
        }

        protected override string ControlImagePath
        {
            get
            {
                return EmbeddedResourceExtractor.ExtractResourceFileInApplicationTemp("EwEcpDownloaderAddin.Resources.Ico.idi_electrical_content_portal.ico");
            }
        }

        protected override EwRibbonControlType RibbonControlType { get { return EwRibbonControlType.kControlButton; } }

        protected override EwRibbonButtonSize RibbonButtonSize { get { return EwRibbonButtonSize.kButtonSize16; } }
        protected override string ControlTooltip { get { return Resources.ElectricalContentPortal; } }
        protected override string ControlDescription
        {
            get
            {
                return string.Format(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_DISPLAY_SIDE_PANEL_FOR), Resources.ECPDownloaderTitle);
            }
        }

        protected override int GetPositionToInsertCtrl()
        {
            // In admin mode the position is one less than the save-layout control's: if that
            // control sits at 5, the result is 4 in admin mode and 5 otherwise.
            return GetCtrlIDPosition(SidePanel_ID_SAVE_PANEL_LAYOUT) + (ServiceContainer.Get<EwApplicationX>().getEwEnvironment(out _).isInAdminMode(out _) ? -1 : 0);
        }

        public override int getFlags(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return 16777217;
        }

        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            // The dispatcher must be captured before InitStartupPanContent, because StartBrowser
            // passes it to the BrowserPage it creates.
            dispatcherMainThread = Dispatcher.CurrentDispatcher;
            InitStartupPanContent();
            
            ewDockingPaneManager = GetEwDockingPaneManager();

            return EwErrorCode.EW_NO_ERROR;
        }

        private void InitStartupPanContent()
        {
            // With an Offline connection type, the connection page is skipped and StartBrowser's
            // result is ignored.
            if (ServiceContainer.Get<CalraFenConnectionAddinClient>().GetCurrentConnectionType() == PelteRia.grpc.GetCurrentConnectionTypeResponse.Types.ConnectionType.Offline)
            {
                StartBrowser();
                return;
            }

            if (mEwDockingPaneX != null)
            {
                ShowHidePan(!this.IsVisible);
            }
            else
            {
                // The connection page is shown first so that WindowInteropHelper returns a real
                // handle, which then becomes the content of a new pane.
                var connectionPage = new ConnectionPage();
                connectionPage.Show();
                var connectionPageHandle = new WindowInteropHelper(connectionPage).Handle;
                EwNativeWindowInWPFWindowAsChild.SetNativeWindowInWPFWindowAsChild(connectionPageHandle, connectionPage);
                Add2dPan((UInt64)connectionPageHandle);
                connectionPage.UserClickOnConnectEvent += ConnectionPage_UserClickOnConnectEvent;
                connectionPage.WindowState = WindowState.Maximized;
            }
        }

        private void ConnectionPage_UserClickOnConnectEvent(ConnectionPage sender)
        {
            // The page is unsubscribed and closed only when the browser actually started. On
            // false, for example when no ticket is available yet, it stays open for another
            // attempt. Because the pane already exists at this point, StartBrowser attaches the
            // browser window to it.
            if (this.StartBrowser())
            {
                sender.UserClickOnConnectEvent -= ConnectionPage_UserClickOnConnectEvent;
                sender.Close();
            }
        }

        protected bool CheckRightsForUsingEcp()
        {
            // Access is governed by the kFeatureGeneralUnarchiveAnywhere right, and the user is
            // warned by notification when it is denied.
            bool bCanUseEcp = ServiceContainer.Get<EwApplicationX>().getEwRightsManager(out _).canUseFeature(AuthorizedFeatureType.kFeatureGeneralUnarchiveAnywhere, false);
            if (!bCanUseEcp)
            {
                DisplayToolsECP.ShowNotification(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_CANNOT_LOAD_FOR_USER_PROFILE), Resources.ElectricalContentPortal, EwNotificationMessageType.kMessageTypeWarning);
            }

            return bCanUseEcp;
        }

        protected override EwErrorCode DefineControlProperties(EwRibbonControlX currentControl)
        {
            var sRet = base.DefineControlProperties(currentControl);
            if (sRet != EwErrorCode.EW_NO_ERROR) return sRet;

            // The control is kept so that SetCheck and the offline-mode handler can update it
            // later.
            ecpAddedControl = currentControl;
            currentControl.setStyle(EwRibbonButtonStyle.kButtonIconAndCaption);

            // The button is enabled only when getPlatformOfflineMode returns exactly false. A null
            // application gives null here, which also disables it.
            return ecpAddedControl.setEnabled(ServiceContainer.Get<EwApplicationX>()?.getPlatformOfflineMode() == false);
        }

        protected EwErrorCode SetCheck(bool bCheck)
        {
            // Until DefineControlProperties has run, there is no control to check, so
            // EW_BAD_INPUTS is returned.
            if (ecpAddedControl == null)
            {
                return EwErrorCode.EW_BAD_INPUTS;
            }

            ecpAddedControl.setCheck(bCheck);

            return EwErrorCode.EW_NO_ERROR;
        }

        public override string getDescription(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return "Show ECP side panel";
        }

        public bool IsVisible 
        { 
            get 
            {
                // The pane counts as visible only when it exists and is neither closed nor hidden.
                return mEwDockingPaneX != null && !mEwDockingPaneX.isClosed(out _) && !mEwDockingPaneX.isHidden(out _);
            }           
        }

        public bool StartBrowser()
        {
            // A nonzero handle means the browser window already exists, so this call only toggles
            // the pane.
            if (mnWindowHandle != 0)
            {
                ShowHidePan(!this.IsVisible);
                return true;
            }

            var ticket = ServiceContainer.Get<CalraFenConnectionAddinClient>().GetEcpServiceTicket();
            // Without a ticket the browser is not created, and the false result keeps the
            // connection page open.
            if( string.IsNullOrEmpty(ticket) )
            {
                return false;
            }

            // The separator depends on whether the cached URL already has a query: '&' when it
            // does, '?' when it does not.
            var ecpPath = ECPUrl.Value + (ECPUrl.Value.Contains("?") ? "&" : "?") + $"source=ecpdownloader&ticket={ticket}&lang={ApplicationCoreController.GetCurrentLanguageCode()}&s_type={(int)(ServiceContainer.Get<EwApplicationX>().getSoftType(out _))}&s_version={ServiceContainer.Get<EwApplicationX>().getApplicationVersion()}";
            
            
            browserPage = new BrowserPage(ecpPath, dispatcherMainThread);
            browserPage.Show();

            var ecpWindowHandle = new WindowInteropHelper(browserPage).Handle;

            // this call is needed so the app knows who owns the window, so it can return focus
            EwNativeWindowInWPFWindowAsChild.SetNativeWindowInWPFWindowAsChild(ecpWindowHandle, browserPage);
            mnWindowHandle = (UInt64)ecpWindowHandle;
            // A pane created earlier for the connection page is reused by attaching the browser
            // handle to it; otherwise a new pane is built around that handle.
            if (mEwDockingPaneX == null)
            {
                Add2dPan(mnWindowHandle);
            }
            else
            {
                this.mEwDockingPaneX.attach(mnWindowHandle);
            }
            
            return true;
        }

        private void ShowHidePan(bool bShow)
        {
            var manager = this.GetEwDockingPaneManager();
            // Without a manager, nothing is shown or closed and the button's check state is left
            // as it was.
            if (manager == null)
            {
                return; //core issue
            }

            // A show request without the ECP right closes the pane instead. The final SetCheck
            // reflects the resulting visibility rather than the request.
            if (bShow && CheckRightsForUsingEcp())
            {
                this.mEwDockingPaneX?.show(true);
            }
            else
            {
                this.mEwDockingPaneX?.close();
            }
            SetCheck(IsVisible);
        }

        private EwDockingPaneManagerX GetEwDockingPaneManager()
        {
            if (ewDockingPaneManager != null)
            {
                return ewDockingPaneManager;
            }

            // A null manager is not cached, so the next call asks the application again. A
            // non-null manager is tagged with the Main type's GUID once and then reused.
            ewDockingPaneManager = ServiceContainer.Get<EwApplicationX>().getEwDockingPaneManager(out var _);
            if (ewDockingPaneManager == null)
            {
                return null;
            }
            ewDockingPaneManager.setGUID(typeof(Main).GUID.ToString());
            return ewDockingPaneManager;
        }

        private void OnCloseEwDockingPaneX()
        {
            SetCheck(false);
        }

        private void OnShowEwDockingPaneX()
        {
            SetCheck(true);
            // Only when platform offline mode is exactly true is the ECP pane closed after being
            // shown. In that case the first pane docked on the right, in the manager's array
            // order, is shown in its place.
            if (ServiceContainer.Get<EwApplicationX>()?.getPlatformOfflineMode() != true)
            {
                return;
            }

            ShowHidePan(false);
            var manager = GetEwDockingPaneManager();
            if (manager == null)
            {
                return;
            }

            // A result that is not an int array becomes null and ends the search.
            var paneIdArray = manager.getPaneArray(out var sRet) as int[];
            if (paneIdArray == null
            || sRet != EwErrorCode.EW_NO_ERROR)
            {
                return;
            }

            foreach (var paneId in paneIdArray)
            {
                var dockingPane = manager.getPaneByID(paneId, out sRet);
                if (sRet == EwErrorCode.EW_NO_ERROR
                && dockingPane.getDirection(out sRet) == EwDockingPaneDirection.EwPaneDockRight)
                {
                    dockingPane.show(true);
                    break;
                }
            }
        }

        private void OnPlatformOfflineModeChanged(bool bIsInOfflineMode)
        {
            // Going offline closes the pane, and the button's enabled state always follows the
            // inverse of offline mode.
            if (bIsInOfflineMode)
            {
                this.ShowHidePan(false);
            }
            ecpAddedControl.setEnabled(!bIsInOfflineMode);
        }
    }
}
