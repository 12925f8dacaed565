using System;
using System.Collections.Generic;
using System.Linq;
using ElectricalAddinSDK.General;
using EwAPI;

namespace ElectricalAddinSDK.Commands
{
    /// <summary>
    ///     Abstraction class for object that executes ribbon commands from control on multi selector dialog.
    /// </summary>
    public abstract class AbstractMultiSelectorRibbonCommand : AbstractRibbonCommand
    {
        /// <summary>
        /// Marker text for a command string parameter naming the selector dialog type; it ends in
        /// '=' so a value can be appended directly.
        /// </summary>
        private const string DialogSelectorTypeCommandStringParam = "EwDialogSelectorType=";
        /// <summary>
        /// Dialogs in the order they were opened. The last entry is treated as the current dialog
        /// for execute and for ribbon lookups, so nested dialogs behave like a stack.
        /// </summary>
        private readonly List<EwSelectorDialogX> lstOfEwSelectorDialogX = new List<EwSelectorDialogX>();

        /// <summary>
        ///     Gets list of the <see cref="EwDialogSelectorType"/>.
        /// </summary>
        /// <remarks>
        ///     Control will be added to all selector dialog listed here. Can also be used to define which dialog the control should be added to.
        /// </remarks>
        protected abstract EwDialogSelectorType[] ListOfDialogSelectorTypes { get; }

        protected AbstractMultiSelectorRibbonCommand()
        {
        }

        /// <summary>
        /// Besides the command, follows the host's selector dialogs as they open and close.
        /// </summary>
        public override EwErrorCode Register()
        {
            EwErrorCode ewErrorCode = base.Register();
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            ServiceContainer.Get<EwApplicationX>().onOpenSelectorDialog += OnHostOpenSelectorDialog;
            ServiceContainer.Get<EwApplicationX>().onCloseSelectorDialog += OnHostCloseSelectorDialog;
            return EwErrorCode.EW_NO_ERROR;
        }

        public override EwErrorCode Unregister()
        {
            ServiceContainer.Get<EwApplicationX>().onOpenSelectorDialog -= OnHostOpenSelectorDialog;
            ServiceContainer.Get<EwApplicationX>().onCloseSelectorDialog -= OnHostCloseSelectorDialog;
            return base.Unregister();
        }

        private void OnHostOpenSelectorDialog(EwSelectorDialogX ewSelectorDialogX)
        {
            if (IsListedDialog(ewSelectorDialogX))
            {
                OnOpenSelectorDialog(ewSelectorDialogX);
            }
        }

        private void OnHostCloseSelectorDialog(EwSelectorDialogX ewSelectorDialogX)
        {
            if (IsListedDialog(ewSelectorDialogX))
            {
                OnCloseSelectorDialog(ewSelectorDialogX);
            }
        }

        private bool IsListedDialog(EwSelectorDialogX ewSelectorDialogX)
            => ewSelectorDialogX != null && ListOfDialogSelectorTypes.Contains(ewSelectorDialogX.getType(out EwErrorCode _));

        /// <summary>
        /// Runs against the most recently opened dialog. If no dialog is open, the dialog argument
        /// is null.
        /// </summary>
        public override EwErrorCode execute(EwCommandContextX commandContextX) => Execute(commandContextX, GetCurrentEwDialogSelectorX());

        /// <summary>
        /// Returns null with no error when no dialog is open, because GetRibbon treats a null
        /// dialog as "no ribbon".
        /// </summary>
        protected override EwRibbonX GetRibbon(out EwErrorCode ewErrorCode) => GetRibbon(GetCurrentEwDialogSelectorX(), out ewErrorCode);

        protected override EwErrorCode RegisterToRibbon() => RegisterToRibbon(GetCurrentEwDialogSelectorX());

        protected override EwErrorCode UnregisterFromRibbon() => UnregisterFromRibbon(GetCurrentEwDialogSelectorX());

        /// <summary>
        ///     To execute the command via this control.
        /// </summary>
        /// <param name="commandContextX">the pointer to the current command context X.</param>
        /// <param name="ewSelectorDialogX"><see cref="EwSelectorDialogX"/>object which activates the method.</param>
        public abstract EwErrorCode Execute(EwCommandContextX commandContextX, EwSelectorDialogX ewSelectorDialogX);

        /// <summary>
        ///     OnOpenSelectorDialog event, to be called when the dialog is opened.
        /// </summary>
        protected virtual void OnOpenSelectorDialog(EwSelectorDialogX ewSelectorDialogX)
        {
            // Null dialogs are ignored so the list never holds null, which keeps LastOrDefault
            // meaning "no dialog open" when it returns null.
            if (ewSelectorDialogX == null)
            {
                return;
            }

            // add the opened selector dialog to the list
            lstOfEwSelectorDialogX.Add(ewSelectorDialogX);

            // Registration must follow the Add. The base overrides resolve the current dialog from
            // the end of the list.
            RegisterToRibbon(ewSelectorDialogX);
        }

        /// <summary>
        ///     OnCloseSelectorDialog event, to be called when the dialog is closed.
        /// </summary>
        protected virtual void OnCloseSelectorDialog(EwSelectorDialogX ewSelectorDialogX)
        {
            if (ewSelectorDialogX == null)
            {
                return;
            }

            // The control is removed from the dialog that is closing.
            UnregisterFromRibbon(ewSelectorDialogX);

            // remove the closed selector dialog from the list, wherever it stands, so dialogs may
            // close in any order. A dialog that is not listed leaves the list as it is.
            lstOfEwSelectorDialogX.Remove(ewSelectorDialogX);
        }

        /// <summary>
        ///     Gets position ID to insert the tool to the ribbon tab.
        /// </summary>
        /// <remarks>
        ///     If this function returns -1 or negative number, then the tool will be inserted to the end of the ribbon tab.
        /// </remarks>
        protected virtual int GetPositionToInsertTab(EwSelectorDialogX ewSelectorDialogX) => -1;

        /// <summary>
        ///     Gets position ID to insert the tool to the ribbon group.
        /// </summary>
        /// <remarks>
        ///     If this function returns -1 or negative number, then the tool will be inserted to the end of the ribbon group.
        /// </remarks>
        protected virtual int GetPositionToInsertGroup(EwSelectorDialogX ewSelectorDialogX) => -1;

        /// <summary>
        ///     Gets position ID to insert the tool to the ribbon group.
        /// </summary>
        /// <remarks>
        ///     If this function returns -1 or negative number, then the tool will be inserted to the end of the ribbon group.
        /// </remarks>
        protected virtual int GetPositionToInsertCtrl(EwSelectorDialogX ewSelectorDialogX) => -1;

        /// <summary>
        ///     Gets the ID index of the ribbon group in the current ribbon tab.
        /// </summary>
        protected int GetGroupIDPosition(EwSelectorDialogX ewSelectorDialogX, int nID)
        {
            // get current ribbon tab
            EwRibbonTabX currentTab = GetCurrentTab(ewSelectorDialogX, out EwErrorCode ewErrorCode);
            // A null tab or a missing group both give -1, so callers cannot tell the two cases
            // apart.
            if (currentTab == null)
            {
                return -1;
            }

            // get the index of the ribbon group in the current ribbon tab.
            int nIndex = FindGroupIndexInCurrentTab(currentTab, nID);
            if (nIndex == -1)
            {
                return -1;
            }

            return nIndex;
        }

        /// <summary>
        ///     Gets the ID index of the control in the current ribbon group.
        /// </summary>
        protected int GetCtrlIDPosition(EwSelectorDialogX ewSelectorDialogX, int nID)
        {
            // get current ribbon group
            EwRibbonGroupX currentGroup = GetCurrentTabGroup(ewSelectorDialogX, out EwErrorCode ewErrorCode);
            if (currentGroup == null)
            {
                return -1;
            }

            // get an index of a control in the current ribbon group
            int nIndex = FindCtrlIndexInCurrentGroup(currentGroup, nID);

            if (nIndex == -1)
            {
                return -1;
            }

            return nIndex;
        }

        /// <summary>
        /// Any error from the dialog is reported through ewErrorCode but yields null, so callers
        /// must test both the code and the reference.
        /// </summary>
        private EwRibbonX GetRibbon(EwSelectorDialogX ewSelectorDialogX, out EwErrorCode ewErrorCode)
        {
            if (ewSelectorDialogX == null)
            {
                ewErrorCode = EwErrorCode.EW_NO_ERROR;
                return null;
            }

            EwRibbonX ewRibbonX = ewSelectorDialogX.getEwRibbon(out ewErrorCode);
            return ewErrorCode == EwErrorCode.EW_NO_ERROR ? ewRibbonX : null;
        }

        /// <returns>
        ///     Gets current ribbon tab. If it cannot find it, it automatically creates new one and all related ribbon groups and controls.
        /// </returns>
        private EwRibbonTabX GetCurrentTab(EwSelectorDialogX ewSelectorDialogX, out EwErrorCode ewErrorCode) => GetRibbonTab(ewSelectorDialogX, out ewErrorCode);

        /// <returns>
        ///     Gets current ribbon group. If it cannot find it, it automatically creates new one and all related controls.
        /// </returns>
        private EwRibbonGroupX GetCurrentTabGroup(EwSelectorDialogX ewSelectorDialogX, out EwErrorCode ewErrorCode)
        {
            // get current ribbon tab
            EwRibbonTabX currentTab = GetCurrentTab(ewSelectorDialogX, out ewErrorCode);
            if (currentTab == null)
            {
                return null;
            }

            // get current ribbon group
            return GetRibbonGroup(ewSelectorDialogX, currentTab, out ewErrorCode);
        }

        /// <summary>
        /// Returns null when no selector dialog is open.
        /// </summary>
        private EwSelectorDialogX GetCurrentEwDialogSelectorX()
        {
            return lstOfEwSelectorDialogX.LastOrDefault();
        }

        /// <summary>
        /// Steps run tab, then group, then control. Each can create its container, and the first
        /// failure stops the chain and returns that code. A null result with EW_NO_ERROR is
        /// returned as success without inserting anything.
        /// </summary>
        private EwErrorCode RegisterToRibbon(EwSelectorDialogX ewSelectorDialogX)
        {
            // get ribbon tab
            CurrentTab = GetRibbonTab(ewSelectorDialogX, out EwErrorCode retCode);
            if (CurrentTab == null || retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            // get ribbon group
            CurrentGroup = GetRibbonGroup(ewSelectorDialogX, CurrentTab, out retCode);
            if (CurrentGroup == null || retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            // insert the control into the ribbon group.
            CurrentControl = CurrentGroup.insertControl(GetPositionToInsertCtrl(ewSelectorDialogX), RibbonControlType, CommandName, out retCode);
            if (CurrentControl == null || retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            // call another function to define the control properties
            return DefineControlProperties(CurrentControl);
        }

        /// <summary>
        /// Reverses registration from the inside out. An emptied group is removed from its tab, and
        /// an emptied tab is removed from the ribbon. Containers still holding other add-ins' items
        /// are left in place.
        /// </summary>
        private EwErrorCode UnregisterFromRibbon(EwSelectorDialogX ewSelectorDialogX)
        {
            if (ewSelectorDialogX == null)
            {
                return EwErrorCode.EW_NO_ERROR;
            }

            // get ribbon tab; it is only looked up, never created, so a tab that is not found
            // counts as already removed
            int nTabIndex = GetIndexOfRibbonTab(ewSelectorDialogX, out EwErrorCode retCode);
            if (nTabIndex == -1 || retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            EwRibbonTabX ewRibbonTab = GetRibbon(ewSelectorDialogX, out retCode)?.getTabAt(nTabIndex, out retCode);
            if (ewRibbonTab == null || retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            // get ribbon group, in the same way
            int nGroupIndex = GetIndexOfRibbonGroup(ewRibbonTab, out retCode);
            if (nGroupIndex == -1 || retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            EwRibbonGroupX ewRibbonGroup = ewRibbonTab.getGroupAt(nGroupIndex, out retCode);
            if (ewRibbonGroup == null || retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            // remove the control from the ribbon group.
            int nRibbonControlIndex = GetIndexOfRibbonControl(ewRibbonGroup, out retCode);
            // A control that is not found gives -1 with EW_NO_ERROR, so unregistering twice is
            // reported as success.
            if (nRibbonControlIndex == -1 || retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            retCode = ewRibbonGroup.removeControl(nRibbonControlIndex);
            if (retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            // remove ribbon group if no control exists in it
            int nControlCount = ewRibbonGroup.getControlCount(out retCode);
            if (retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            // Another control still uses the group, so the group must stay.
            if (nControlCount > 0)
            {
                return EwErrorCode.EW_NO_ERROR;
            }

            int nRibbonGroupIndex = GetIndexOfRibbonGroup(ewRibbonTab, out retCode);
            if (retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            retCode = ewRibbonTab.removeGroup(nRibbonGroupIndex);
            if (retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            // remove ribbon tab if no group exists in it
            int nRibbonGroupCount = ewRibbonTab.getGroupCount(out retCode);
            if (retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            // Other groups remain on the tab, so the tab is kept.
            if (nRibbonGroupCount > 0)
            {
                return EwErrorCode.EW_NO_ERROR;
            }

            // The tab index is looked up again after the group removal rather than reused, because
            // the tab list may have shifted since the tab was fetched.
            int nRibbonTabIndex = GetIndexOfRibbonTab(ewSelectorDialogX, out retCode);
            if (retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            EwRibbonX ewRibbonX = ewSelectorDialogX.getEwRibbon(out retCode);
            if (retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            retCode = ewRibbonX.removeTab(nRibbonTabIndex);
            if (retCode != EwErrorCode.EW_NO_ERROR)
            {
                return retCode;
            }

            return EwErrorCode.EW_NO_ERROR;
        }

        /// <summary>
        /// Looking up a tab also creates it when it does not exist, so any call to find the current
        /// tab can change the ribbon.
        /// </summary>
        private EwRibbonTabX GetRibbonTab(EwSelectorDialogX ewSelectorDialogX, out EwErrorCode ewErrorCode)
        {
            EwRibbonX ewRibbonX = GetRibbon(ewSelectorDialogX, out ewErrorCode);
            if (ewRibbonX == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return null;
            }

            // get index of the ribbon tab, if it returns -1 which is invalid, then insert a new tab
            int nTabIndex = GetIndexOfRibbonTab(ewSelectorDialogX, out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return null;
            }

            // Only an unmatched caption gives -1 here, because an unmatched numeric ID throws in
            // GetIndexOfRibbonTab. So new tabs are only inserted with a caption.
            EwRibbonTabX ewRibbonTab = nTabIndex == -1 ? ewRibbonX.insertTab(RibbonTabSelector, GetPositionToInsertTab(ewSelectorDialogX), out ewErrorCode) : ewRibbonX.getTabAt(nTabIndex, out ewErrorCode);

            return ewRibbonTab;
        }

        private int GetIndexOfRibbonTab(EwSelectorDialogX ewSelectorDialogX, out EwErrorCode ewErrorCode)
        {
            EwRibbonX ewRibbonX = GetRibbon(ewSelectorDialogX, out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return -1;
            }

            // the tab selector is either a numeric tab ID or a tab caption
            bool bSelectorIsID = int.TryParse(RibbonTabSelector, out int nTabID);
            // getTabCount is re-read on every pass, and its error code is checked at the top of
            // the loop body.
            for (int nIndex = 0; nIndex < ewRibbonX.getTabCount(out ewErrorCode); nIndex++)
            {
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return -1;
                }

                EwRibbonTabX ewRibbonTab = ewRibbonX.getTabAt(nIndex, out ewErrorCode);
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return -1;
                }

                if (bSelectorIsID)
                {
                    int nID = ewRibbonTab.getID(out ewErrorCode);
                    if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    {
                        return -1;
                    }

                    if (nID == nTabID)
                    {
                        return nIndex;
                    }
                }
                else
                {
                    string strCaption = ewRibbonTab.getCaption(out ewErrorCode);
                    if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    {
                        return -1;
                    }

                    if (strCaption == RibbonTabSelector)
                    {
                        return nIndex;
                    }
                }
            }

            // A numeric selector names an existing tab, which cannot be created by ID, so failing
            // to find it is an exception. A caption that is not found returns -1 and lets the
            // caller create the tab.
            if (bSelectorIsID)
            {
                throw new InvalidOperationException("Cannot find ribbon tab by ID = " + RibbonTabSelector);
            }

            return -1;
        }

        private EwRibbonGroupX GetRibbonGroup(EwSelectorDialogX ewSelectorDialogX, EwRibbonTabX ewRibbonTab, out EwErrorCode ewErrorCode)
        {
            // get index of the ribbon group, if it returns -1 which is invalid, then insert a new group
            int nGroupIndex = GetIndexOfRibbonGroup(ewRibbonTab, out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return null;
            }

            EwRibbonGroupX ewRibbonGroup;
            if (nGroupIndex == -1)
            {
                // A negative position appends the group. Otherwise it is inserted at that
                // position, and GetPositionToInsertGroup is called a second time to get it.
                ewRibbonGroup = GetPositionToInsertGroup(ewSelectorDialogX) < 0
                                    ? ewRibbonTab.addGroup(RibbonGroupSelector, out ewErrorCode)
                                    : ewRibbonTab.insertGroup(RibbonGroupSelector, GetPositionToInsertGroup(ewSelectorDialogX), out ewErrorCode);
            }
            else
            {
                ewRibbonGroup = ewRibbonTab.getGroupAt(nGroupIndex, out ewErrorCode);
            }

            return ewRibbonGroup;
        }
    }
}
