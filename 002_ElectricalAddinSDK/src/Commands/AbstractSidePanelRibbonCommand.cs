/*
 * Lets a ribbon button show and hide a docking pane that hosts an external window. On the first
 * execute the embedded window handle is fetched once and handed to AddExternalWindowIntoPanel.
 * Later executes only toggle the pane through ShowHidePan. ShowHidePan lazily gets and caches the
 * host's docking pane manager, shows or closes the pane, then sets the button's check state to
 * match. The button is captured in DefineControlProperties, so SetCheck has an effect only after
 * that has run.
 */
using EwAPI;
using System;
using ElectricalAddinSDK.General;
using NLog;

namespace ElectricalAddinSDK.Commands
{
    /// <summary>
    ///     Abstraction class for object that executes ribbon commands from control embedded in panel.
    /// </summary>
    public abstract partial class AbstractSidePanelRibbonCommand : AbstractRibbonCommand
    {
        /// <summary>
        /// Zero until GetEmbeddedWindowPointer returns a non-zero handle; once set, execute only
        /// toggles the pane and never asks for the pointer again.
        /// </summary>
        private IntPtr mainWindowHandle;

        /// <summary>
        ///     Gets string of the panel caption.
        /// </summary>
        protected abstract string PanelCaption { get; }

        /// <summary>
        ///     Gets string of the panel title tooltip.
        /// </summary>
        protected abstract string PanelTitleTooltip { get; }

        /// <summary>
        ///     Gets string of the help document for the panel topic.
        /// </summary>
        protected abstract string PanelHelpTopic { get; }

        /// <summary>
        ///     Gets unique guid to identify panel content.
        /// </summary>
        protected abstract Guid DockingPanelGuid { get; }

        /// <summary>
        ///     Signal IntPtr of the embedded window.
        /// </summary>
        protected abstract IntPtr GetEmbeddedWindowPointer();

        /// <summary>
        /// Cached after the first successful lookup in GetEwDockingPaneManager.
        /// </summary>
        private EwDockingPaneManagerX currentDockingPaneManagerX;
        private EwDockingPaneX ewDockingPaneX;
        /// <summary>
        /// Set by DefineControlProperties; while it is null, SetCheck returns EW_BAD_INPUTS.
        /// </summary>
        private EwRibbonControlX showPanelRibbonButton;

        protected AbstractSidePanelRibbonCommand()
        {
        }

        public override int getFlags(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return 16777217;
        }

        /// <summary>
        /// Each click either sets up the panel content or toggles the pane, and the host is always
        /// told the command succeeded.
        /// </summary>
        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            InitStartupPanContent();
            return EwErrorCode.EW_NO_ERROR;
        }

        public bool IsVisible()
        {
            if (ewDockingPaneX == null)
            {
                return false;
            }

            // Visible only when the pane is neither closed nor hidden; the error codes of both
            // queries are ignored.
            return !ewDockingPaneX.isClosed(out EwErrorCode _) && !ewDockingPaneX.isHidden(out EwErrorCode _);
        }

        private void InitStartupPanContent()
        {
            if (ewDockingPaneX != null)
            {
                ShowHidePan(!IsVisible());
                return;
            }

            if (mainWindowHandle != IntPtr.Zero)
            {
                ShowHidePan(!IsVisible());
                return;
            }

            mainWindowHandle = GetEmbeddedWindowPointer();

            // A zero pointer is not stored, so the next execute asks for it again.
            if (mainWindowHandle == IntPtr.Zero)
                return;

            if (ewDockingPaneX == null)
            {
                // Going through long turns the signed pointer value into the unsigned 64-bit
                // handle the host API takes.
                AddExternalWindowIntoPanel((ulong)(long)mainWindowHandle);
            }
            else
            {
                ewDockingPaneX.attach((ulong)(long)mainWindowHandle);
            }
        }

        protected override EwErrorCode DefineControlProperties(EwRibbonControlX currentControl)
        {
            EwErrorCode result = base.DefineControlProperties(currentControl);

            if (result != EwErrorCode.EW_NO_ERROR)
            {
                return result;
            }

            showPanelRibbonButton = currentControl;

            return showPanelRibbonButton.setEnabled(true);
        }

        protected EwErrorCode SetCheck(bool bCheck)
        {
            if (showPanelRibbonButton == null)
            {
                return EwErrorCode.EW_BAD_INPUTS;
            }

            showPanelRibbonButton.setCheck(bCheck);
            return EwErrorCode.EW_NO_ERROR;
        }

        private void ShowHidePan(bool bShow)
        {
            // Without a manager the pane is neither shown nor closed, and the check state is left
            // unchanged.
            if (GetEwDockingPaneManager() == null)
            {
                return;
            }

            if (bShow)
            {
                ewDockingPaneX?.show(true);
            }
            else
            {
                ewDockingPaneX?.close();
            }

            // The check state is read back from the pane rather than taken from bShow, so with a
            // null pane the button ends up unchecked.
            SetCheck(IsVisible());
        }

        private EwDockingPaneManagerX GetEwDockingPaneManager()
        {
            if (currentDockingPaneManagerX != null)
            {
                return currentDockingPaneManagerX;
            }

            EwApplicationX ewApplicationX = ServiceContainer.Get<EwApplicationX>();
            // A null result is not cached, so the next call looks the manager up again.
            currentDockingPaneManagerX = ewApplicationX.getEwDockingPaneManager(out EwErrorCode errorCode);
            if (currentDockingPaneManagerX == null)
            {
                return null;
            }

            // Runs only when the manager is first cached, so the GUID is set once per manager.
            currentDockingPaneManagerX.setGUID(DockingPanelGuid.ToString());

            return currentDockingPaneManagerX;
        }

        protected virtual void OnCloseEwDockingPaneX()
        {
            // Keeps the button unchecked once the pane is closed; an override that skips this
            // leaves the button checked.
            SetCheck(false);
        }

        protected virtual void OnShowEwDockingPaneX()
        {
        }
    }
}
