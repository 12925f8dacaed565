using EwAPI;

namespace ElectricalAddinSDK.Commands
{
    public abstract partial class AbstractSidePanelRibbonCommand
    {
        /// <summary>
        /// Hosts the external window in a new docking pane of the manager, follows the pane's show
        /// and close events, then shows it.
        /// </summary>
        private void AddExternalWindowIntoPanel(ulong hwnd)
        {
            EwDockingPaneManagerX ewDockingPaneManagerX = GetEwDockingPaneManager();
            if (ewDockingPaneManagerX == null)
            {
                return;
            }

            ewDockingPaneX = ewDockingPaneManagerX.createPane(PanelCaption, PanelTitleTooltip, PanelHelpTopic, hwnd, out EwErrorCode errorCode);
            if (ewDockingPaneX == null || errorCode != EwErrorCode.EW_NO_ERROR)
            {
                ewDockingPaneX = null;
                return;
            }

            ewDockingPaneX.onClose += OnCloseEwDockingPaneX;
            ewDockingPaneX.onShow += OnShowEwDockingPaneX;
            ShowHidePan(true);
        }
    }
}
