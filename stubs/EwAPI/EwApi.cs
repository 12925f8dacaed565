// Stand-in for the host CAD application's API: the interfaces and enums that the SDK and the
// add-in call, with only the members they call. The in-memory host in Host*.cs implements them.
using System;

namespace EwAPI
{
    public enum EwUiCommonResourceText
    {
        k_EW_STR_3DX_ERROR_DURING_INITIALIZATION_ADDIN,
        k_EW_STR_LOADING_ECP,
        k_EW_STR_RESET_CACHE_OF_ECP_PAN,
        k_EW_STR_THIS_COMMAND_WILL_REMOVE_ALL_ECP_CACHE,
        k_EW_STR_YEW_ECP_CACHE_WILL_BE_REMOVED,
        k_EW_STR_ECP_DO_NOTHING,
        k_EW_STR_ECP_DISPLAY_SIDE_PANEL_FOR,
        k_EW_STR_ECP_CANNOT_LOAD_FOR_USER_PROFILE,
        k_EW_STR_UNARCHIVE,
        k_EW_STR_ECP_OBJECT_WILL_BE_ADDED_AUTOMATICALLY_TO_THE_ENVIRONNEMENT,
        k_EW_STR_ECP_ARE_YOU_SURE_TO_PROCEED,
        k_EW_STR_DO_NOT_SHOW_AGAIN,
        k_EW_STR_ECP_UNARCHIVE_WITHOUT_WIZARD,
        k_EW_STR_ECP_IMPORT_PROCESS_STATUS_DOWNLOAD,
        k_EW_STR_ECP_DOWNLOAD_PROGRESS,
        k_EW_STR_ECP_IMPORT_WITH_SUCCESS,
        k_EW_STR_ECP_IMPORT_NOTIFICATION_TITLE,
        k_EW_STR_ECP_FILE_NOT_COMPATIBLE_SYMBOL_INSERTION,
        k_EW_STR_ECP_OBJECT_NOT_COMPATIBLE_WITH_DRAWING,
        k_EW_STR_ECP_IMPORT_UNKNOWN_ERROR
    }

    public enum EwClipboardDropEffect
    {
        kDropEffectNone = 0,
        kDropEffectCopy = 1
    }

    public enum EwErrorLogType
    {
        kLogUndefined = -1,
        kLogInformation,
        kLogWarning,
        kLogError
    }

    public enum EwDoNotAskAgainState
    {
        kAskAgain = 0,
        kDoNotAskAgain = 1
    }

    public enum EwDialogSelectorType
    {
        kSelectorUndefined = -1,
        kSelectorSymbol,
        kSelectorManufacturerPart,
        kSelectorTitleBlock
    }

    public delegate void EwDockingPaneEventHandler();
    public delegate void EwOfflineModeChangedEventHandler(bool bIsInOfflineMode);
    public delegate void EwSelectorDialogEventHandler(EwSelectorDialogX ewSelectorDialogX);
    public delegate void EwDropEventHandler(string strObject, uint dwEffect, out bool bret);
    public delegate void EwDragEnterEventHandler(string strObject, uint dwKeyState, out uint dropEffect);

    public interface IEwAddIn
    {
        bool connectToEwAPI(object ewInteropFactory);
        bool disconnectFromEwApi();
    }

    public interface EwAddIn : IEwAddIn { }

    public interface EwInteropFactoryX
    {
        EwApplicationX getEwApplication(string licenseKey, out EwErrorCode errorCode);
        EwAPIX getEwAPI(out EwErrorCode errorCode);
    }

    public interface ESXInteropFactoryX { }

    public interface ESX3DInteropFactoryX { }

    public interface EwAPIX
    {
        string loadUiCommonString(EwUiCommonResourceText id, out EwErrorCode errorCode);
    }

    /// <summary>
    /// The object the host calls back when a registered command runs.
    /// </summary>
    public interface IEwCommandX
    {
        EwErrorCode execute(EwCommandContextX commandContextX);
        int getFlags(out EwErrorCode errorCode);
        string getDescription(out EwErrorCode errorCode);
    }

    public interface EwCommandContextX { }

    public interface EwApplicationX
    {
        string getName();
        object getApplicationVersion();
        EwSeSoftType getSoftType(out EwErrorCode errorCode);
        string getFolderPath(EwApplicationFolderPathValue value, out EwErrorCode errorCode);
        EwErrorCode registerCommand(string commandName, IEwCommandX command);
        EwErrorCode unregisterCommand(string commandName);
        EwErrorCode runCommand(string command);
        void close();
        EwRibbonX getEwRibbon(out EwErrorCode errorCode);
        EwDockingPaneManagerX getEwDockingPaneManager(out EwErrorCode errorCode);
        EwDialogProgressX getEwDialogProgress(out EwErrorCode errorCode);
        EwDialogTaskX getEwDialogTask(out EwErrorCode errorCode);
        EwEnvironmentX getEwEnvironment(out EwErrorCode errorCode);
        EwRightsManagerX getEwRightsManager(out EwErrorCode errorCode);
        EwApplicationSettingsX getEwApplicationSettings(out EwErrorCode errorCode);
        EwDocumentX getEwDocumentCurrent(out EwErrorCode errorCode);
        EwDropEventManagerX getEwDropEventManager(out EwErrorCode errorCode);
        bool getPlatformOfflineMode();
        EwErrorCode showNotification(string message, string title, EwNotificationMessageType type);
        EwErrorCode readDoNotAskAgainValues(string guid, string key, out bool value, out int answerId);
        EwErrorCode writeDoNotAskAgainValues(string guid, string key, string text, int state, bool checkState, int answerId);

        event EwOfflineModeChangedEventHandler onPlatformOfflineModeChanged;
        event EwSelectorDialogEventHandler onOpenSelectorDialog;
        event EwSelectorDialogEventHandler onCloseSelectorDialog;
    }

    public interface IEwDialogProgressX
    {
        void show(int bShow);
        void setCancelEnable(int bEnable);
        void setCancelText(string strMsg);
        void setStop(int bStop);
        int getStop();
        void setSnake(int bSnake);
        void setMessage(string strMsg);
        void setRange(int lower, int upper);
        void setStep(int nStep);
        int setPos(int nPos);
        int stepIt();
        void showSecond(int bShow);
        void setSecondSnake(int bSnake);
        void setSecondMessage(string strMsg);
        void setSecondRange(int lower, int upper);
        void setSecondStep(int nStep);
        int setSecondPos(int nPos);
        int stepItSecond();
        EwErrorCode setTitle(string strTitle);
        string getTitle(out EwErrorCode errorCode);
        EwProgressX getFirstProgress(out EwErrorCode errorCode);
        EwProgressX getSecondProgress(out EwErrorCode errorCode);
    }

    public interface EwDialogProgressX : IEwDialogProgressX { }

    public interface EwProgressX { }

    public interface EwDialogTaskX
    {
        void setInstructions(string text);
        void setContent(string text);
        void setMainIcon(EwIconIndex icon);
        void setCheck(string caption, bool check);
        void addButton(string caption, int id);
        int show(out EwErrorCode errorCode);
        bool getCheckState();
    }

    public interface EwDialogUnarchiveEnvironnementX
    {
        void setArchiveFilePath(string archiveFilePath);
        void show();
    }

    public interface EwEnvironmentX
    {
        EwDialogUnarchiveEnvironnementX getEwUnArchiveWizard(out EwErrorCode errorCode);
        EwErrorCode unarchiveEnvironment(ref string archiveFilePath);
        bool isInAdminMode(out EwErrorCode errorCode);
        EwSymbolManagerX getEwSymbolManager(out EwErrorCode errorCode);
    }

    public interface EwSymbolManagerX
    {
        EwSymbolX findEwSymbolXByName(string name, out EwErrorCode errorCode);
    }

    public interface EwSymbolX
    {
        EwSymbolType getEwSymbolType(out EwErrorCode errorCode);
    }

    public interface EwRightsManagerX
    {
        bool canUseFeature(AuthorizedFeatureType feature, bool showMessage);
    }

    public interface EwApplicationSettingsX
    {
        string getValue(EwApplicationSettingsValue value, out EwErrorCode errorCode);
    }

    public interface EwDocumentX
    {
        EwProjectFileX getEwProjectFileX(out EwErrorCode errorCode);
    }

    public interface EwProjectFileX
    {
        bool canInsertSymbol(out EwErrorCode errorCode);
        EwFileType getFileType();
    }

    public interface EwDropEventManagerX
    {
        event EwDropEventHandler onDrop;
        event EwDragEnterEventHandler onDragEnter;
    }

    public interface EwDockingPaneManagerX
    {
        void setGUID(string guid);
        EwDockingPaneX createPane(string caption, string tooltip, string helpTopic, ulong hwnd, out EwErrorCode errorCode);
        object getPaneArray(out EwErrorCode errorCode);
        EwDockingPaneX getPaneByID(int id, out EwErrorCode errorCode);
    }

    public interface EwDockingPaneX
    {
        void attach(ulong hwnd);
        void show(bool bShow);
        void close();
        bool isClosed(out EwErrorCode errorCode);
        bool isHidden(out EwErrorCode errorCode);
        EwDockingPaneDirection getDirection(out EwErrorCode errorCode);

        event EwDockingPaneEventHandler onShow;
        event EwDockingPaneEventHandler onClose;
    }

    public interface EwRibbonX
    {
        int getTabCount(out EwErrorCode errorCode);
        EwRibbonTabX getTabAt(int index, out EwErrorCode errorCode);
        EwRibbonTabX insertTab(string caption, int position, out EwErrorCode errorCode);
        EwErrorCode removeTab(int index);
        void recalcLayout();
    }

    public interface EwRibbonTabX
    {
        int getID(out EwErrorCode errorCode);
        string getCaption(out EwErrorCode errorCode);
        int getGroupCount(out EwErrorCode errorCode);
        EwRibbonGroupX getGroupAt(int index, out EwErrorCode errorCode);
        EwRibbonGroupX addGroup(string caption, out EwErrorCode errorCode);
        EwRibbonGroupX insertGroup(string caption, int position, out EwErrorCode errorCode);
        EwErrorCode removeGroup(int index);
    }

    public interface EwRibbonGroupX
    {
        int getID(out EwErrorCode errorCode);
        string getCaption(out EwErrorCode errorCode);
        int getControlCount(out EwErrorCode errorCode);
        EwRibbonControlX getControlAt(int index, out EwErrorCode errorCode);
        EwRibbonControlX insertControl(int position, EwRibbonControlType type, string commandName, out EwErrorCode errorCode);
        EwErrorCode removeControl(int index);
        void removeAll();
    }

    public interface EwRibbonControlX
    {
        int getID(out EwErrorCode errorCode);
        string getCommandName(out EwErrorCode errorCode);
        EwErrorCode setCaption(string caption);
        EwErrorCode setToolTip(string tooltip);
        EwErrorCode setDescription(string description);
        EwErrorCode setImagePath(string imagePath);
        EwErrorCode setButtonSize(EwRibbonButtonSize size);
        EwErrorCode setStyle(EwRibbonButtonStyle style);
        EwErrorCode setEnabled(bool enabled);
        EwErrorCode setCheck(bool check);
    }

    public interface EwSelectorDialogX
    {
        EwDialogSelectorType getType(out EwErrorCode errorCode);
        EwRibbonX getEwRibbon(out EwErrorCode errorCode);
    }
}
