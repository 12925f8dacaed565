using ElectricalAddinSDK.General;
using EwAPI;

namespace ElectricalAddinSDK.Commands
{
    /// <summary>
    ///     Abstraction class for object that executes commands from a control on the main ribbon.
    /// </summary>
    /// <remarks>
    ///     The tab and group selectors are either a numeric ID or a caption.
    /// </remarks>
    public abstract class AbstractRibbonCommand : AbstractCommand
    {
        protected abstract string RibbonTabSelector { get; }

        protected abstract string RibbonGroupSelector { get; }

        protected virtual string ControlCaption => CommandName;

        protected virtual string ControlImagePath => string.Empty;

        protected virtual string ControlTooltip => string.Empty;

        protected virtual string ControlDescription => string.Empty;

        protected virtual EwRibbonControlType RibbonControlType => EwRibbonControlType.kControlButton;

        protected virtual EwRibbonButtonSize RibbonButtonSize => EwRibbonButtonSize.kButtonSize32;

        protected EwRibbonTabX CurrentTab { get; set; }

        protected EwRibbonGroupX CurrentGroup { get; set; }

        protected EwRibbonControlX CurrentControl { get; set; }

        public override EwErrorCode Register()
        {
            EwErrorCode ewErrorCode = base.Register();
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                return ewErrorCode;

            return RegisterToRibbon();
        }

        public override EwErrorCode Unregister()
        {
            EwErrorCode ewErrorCode = UnregisterFromRibbon();
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                return ewErrorCode;

            return base.Unregister();
        }

        protected virtual EwRibbonX GetRibbon(out EwErrorCode ewErrorCode) => ServiceContainer.Get<EwApplicationX>().getEwRibbon(out ewErrorCode);

        /// <summary>
        ///     Gets position to insert the control into the current group (set before this is called).
        /// </summary>
        /// <remarks>
        ///     If this function returns -1 or negative number, then the control will be inserted to the end of the ribbon group.
        /// </remarks>
        protected virtual int GetPositionToInsertCtrl() => -1;

        /// <summary>
        /// Tab, then group, then control; the first failure stops the chain and returns its code.
        /// </summary>
        protected virtual EwErrorCode RegisterToRibbon()
        {
            EwRibbonX ewRibbonX = GetRibbon(out EwErrorCode retCode);
            if (ewRibbonX == null || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            // A tab or group can only be created by caption: one named by ID must exist.
            int nTabIndex = GetIndexOfRibbonTab(ewRibbonX, out retCode);
            if (retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;
            if (nTabIndex == -1 && int.TryParse(RibbonTabSelector, out _))
                return EwErrorCode.EW_OBJECT_NOT_FOUND;

            CurrentTab = nTabIndex == -1 ? ewRibbonX.insertTab(RibbonTabSelector, -1, out retCode) : ewRibbonX.getTabAt(nTabIndex, out retCode);
            if (CurrentTab == null || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            int nGroupIndex = GetIndexOfRibbonGroup(CurrentTab, out retCode);
            if (retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;
            if (nGroupIndex == -1 && int.TryParse(RibbonGroupSelector, out _))
                return EwErrorCode.EW_OBJECT_NOT_FOUND;

            CurrentGroup = nGroupIndex == -1 ? CurrentTab.addGroup(RibbonGroupSelector, out retCode) : CurrentTab.getGroupAt(nGroupIndex, out retCode);
            if (CurrentGroup == null || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            CurrentControl = CurrentGroup.insertControl(GetPositionToInsertCtrl(), RibbonControlType, CommandName, out retCode);
            if (CurrentControl == null || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            return DefineControlProperties(CurrentControl);
        }

        /// <summary>
        /// Removes the control, then its group once empty, then its tab once empty. What is not
        /// found counts as already removed.
        /// </summary>
        protected virtual EwErrorCode UnregisterFromRibbon()
        {
            EwRibbonX ewRibbonX = GetRibbon(out EwErrorCode retCode);
            if (ewRibbonX == null || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            int nTabIndex = GetIndexOfRibbonTab(ewRibbonX, out retCode);
            if (nTabIndex == -1 || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            EwRibbonTabX ewRibbonTab = ewRibbonX.getTabAt(nTabIndex, out retCode);
            if (ewRibbonTab == null || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            int nGroupIndex = GetIndexOfRibbonGroup(ewRibbonTab, out retCode);
            if (nGroupIndex == -1 || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            EwRibbonGroupX ewRibbonGroup = ewRibbonTab.getGroupAt(nGroupIndex, out retCode);
            if (ewRibbonGroup == null || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            int nControlIndex = GetIndexOfRibbonControl(ewRibbonGroup, out retCode);
            if (nControlIndex == -1 || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            retCode = ewRibbonGroup.removeControl(nControlIndex);
            CurrentControl = null;
            if (retCode != EwErrorCode.EW_NO_ERROR || ewRibbonGroup.getControlCount(out retCode) > 0 || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            retCode = ewRibbonTab.removeGroup(nGroupIndex);
            if (retCode != EwErrorCode.EW_NO_ERROR || ewRibbonTab.getGroupCount(out retCode) > 0 || retCode != EwErrorCode.EW_NO_ERROR)
                return retCode;

            return ewRibbonX.removeTab(nTabIndex);
        }

        /// <summary>
        /// Gives the control the caption, image, tooltip, description and size of this command.
        /// </summary>
        protected virtual EwErrorCode DefineControlProperties(EwRibbonControlX currentControl)
        {
            currentControl.setCaption(ControlCaption);
            currentControl.setImagePath(ControlImagePath);
            currentControl.setToolTip(ControlTooltip);
            currentControl.setDescription(ControlDescription);
            return currentControl.setButtonSize(RibbonButtonSize);
        }

        /// <summary>
        ///     Gets the index of the control of the given ID in the current ribbon group, or -1.
        /// </summary>
        protected int GetCtrlIDPosition(int nID) => CurrentGroup == null ? -1 : FindCtrlIndexInCurrentGroup(CurrentGroup, nID);

        /// <returns>The index of the group of the given ID in the tab, or -1.</returns>
        protected int FindGroupIndexInCurrentTab(EwRibbonTabX tab, int nID)
        {
            for (int nIndex = 0; nIndex < tab.getGroupCount(out EwErrorCode ewErrorCode) && ewErrorCode == EwErrorCode.EW_NO_ERROR; nIndex++)
            {
                if (tab.getGroupAt(nIndex, out ewErrorCode)?.getID(out ewErrorCode) == nID)
                    return nIndex;
            }
            return -1;
        }

        /// <returns>The index of the control of the given ID in the group, or -1.</returns>
        protected int FindCtrlIndexInCurrentGroup(EwRibbonGroupX group, int nID)
        {
            for (int nIndex = 0; nIndex < group.getControlCount(out EwErrorCode ewErrorCode) && ewErrorCode == EwErrorCode.EW_NO_ERROR; nIndex++)
            {
                if (group.getControlAt(nIndex, out ewErrorCode)?.getID(out ewErrorCode) == nID)
                    return nIndex;
            }
            return -1;
        }

        /// <returns>The index of this command's control in the group, or -1 with no error.</returns>
        protected int GetIndexOfRibbonControl(EwRibbonGroupX group, out EwErrorCode ewErrorCode)
        {
            for (int nIndex = 0; nIndex < group.getControlCount(out ewErrorCode); nIndex++)
            {
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    return -1;

                EwRibbonControlX ewRibbonControl = group.getControlAt(nIndex, out ewErrorCode);
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    return -1;

                if (ewRibbonControl.getCommandName(out ewErrorCode) == CommandName)
                    return nIndex;
            }
            return -1;
        }

        /// <returns>The index of the group that RibbonGroupSelector names in the tab, or -1 with no error.</returns>
        protected int GetIndexOfRibbonGroup(EwRibbonTabX tab, out EwErrorCode ewErrorCode)
        {
            bool bSelectorIsID = int.TryParse(RibbonGroupSelector, out int nGroupID);
            for (int nIndex = 0; nIndex < tab.getGroupCount(out ewErrorCode); nIndex++)
            {
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    return -1;

                EwRibbonGroupX ewRibbonGroup = tab.getGroupAt(nIndex, out ewErrorCode);
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    return -1;

                if (bSelectorIsID ? ewRibbonGroup.getID(out ewErrorCode) == nGroupID : ewRibbonGroup.getCaption(out ewErrorCode) == RibbonGroupSelector)
                    return nIndex;
            }

            return -1;
        }

        /// <returns>The index of the tab that RibbonTabSelector names, or -1 with no error.</returns>
        private int GetIndexOfRibbonTab(EwRibbonX ewRibbonX, out EwErrorCode ewErrorCode)
        {
            bool bSelectorIsID = int.TryParse(RibbonTabSelector, out int nTabID);
            for (int nIndex = 0; nIndex < ewRibbonX.getTabCount(out ewErrorCode); nIndex++)
            {
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    return -1;

                EwRibbonTabX ewRibbonTab = ewRibbonX.getTabAt(nIndex, out ewErrorCode);
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    return -1;

                if (bSelectorIsID ? ewRibbonTab.getID(out ewErrorCode) == nTabID : ewRibbonTab.getCaption(out ewErrorCode) == RibbonTabSelector)
                    return nIndex;
            }

            return -1;
        }
    }
}
