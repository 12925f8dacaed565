// Stand-in for the host CAD application itself: one plain in-memory host behind the API
// interfaces, so that the SDK and the add-in run without it. It keeps commands, ribbon, docking
// panes, notifications and dialogs in memory; tests and the example drive its events and set
// the answers its dialogs give.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EwAPI.Host
{
    public class HostInteropFactory : EwInteropFactoryX
    {
        public HostInteropFactory(HostApplication application)
        {
            Application = application;
        }

        public HostApplication Application { get; }

        public HostApi Api { get; } = new HostApi();

        public EwApplicationX getEwApplication(string licenseKey, out EwErrorCode errorCode)
        {
            // The key is kept as given; judging it is the real host's business.
            Application.LicenseKey = licenseKey;
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Application;
        }

        public EwAPIX getEwAPI(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Api;
        }
    }

    public class HostApi : EwAPIX
    {
        /// <summary>
        /// The host's common UI strings; "{0}" stands where callers format a value in.
        /// </summary>
        public Dictionary<EwUiCommonResourceText, string> Strings { get; } = new Dictionary<EwUiCommonResourceText, string>
        {
            [EwUiCommonResourceText.k_EW_STR_3DX_ERROR_DURING_INITIALIZATION_ADDIN] = "Error during the initialization of the add-in: {0}",
            [EwUiCommonResourceText.k_EW_STR_LOADING_ECP] = "Loading the content portal...",
            [EwUiCommonResourceText.k_EW_STR_RESET_CACHE_OF_ECP_PAN] = "Reset the cache of the {0} panel",
            [EwUiCommonResourceText.k_EW_STR_THIS_COMMAND_WILL_REMOVE_ALL_ECP_CACHE] = "This command removes all the {0} cache and closes the application.",
            [EwUiCommonResourceText.k_EW_STR_YEW_ECP_CACHE_WILL_BE_REMOVED] = "Yes, the {0} cache will be removed",
            [EwUiCommonResourceText.k_EW_STR_ECP_DO_NOTHING] = "Do nothing",
            [EwUiCommonResourceText.k_EW_STR_ECP_DISPLAY_SIDE_PANEL_FOR] = "Display the side panel for {0}",
            [EwUiCommonResourceText.k_EW_STR_ECP_CANNOT_LOAD_FOR_USER_PROFILE] = "The content portal cannot be loaded for this user profile.",
            [EwUiCommonResourceText.k_EW_STR_UNARCHIVE] = "Unarchiving...",
            [EwUiCommonResourceText.k_EW_STR_ECP_OBJECT_WILL_BE_ADDED_AUTOMATICALLY_TO_THE_ENVIRONNEMENT] = "The objects will be added automatically to the environment.",
            [EwUiCommonResourceText.k_EW_STR_ECP_ARE_YOU_SURE_TO_PROCEED] = "Are you sure you want to proceed?",
            [EwUiCommonResourceText.k_EW_STR_DO_NOT_SHOW_AGAIN] = "Do not show again",
            [EwUiCommonResourceText.k_EW_STR_ECP_UNARCHIVE_WITHOUT_WIZARD] = "Unarchive without the wizard",
            [EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_PROCESS_STATUS_DOWNLOAD] = "Downloading... {0}%",
            [EwUiCommonResourceText.k_EW_STR_ECP_DOWNLOAD_PROGRESS] = "Download in progress",
            [EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_WITH_SUCCESS] = "{0} was imported with success.",
            [EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_NOTIFICATION_TITLE] = "Content portal import",
            [EwUiCommonResourceText.k_EW_STR_ECP_FILE_NOT_COMPATIBLE_SYMBOL_INSERTION] = "The current file does not accept symbol insertion.",
            [EwUiCommonResourceText.k_EW_STR_ECP_OBJECT_NOT_COMPATIBLE_WITH_DRAWING] = "The object is not compatible with the drawing.",
            [EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_UNKNOWN_ERROR] = "An unknown error happened during the import.",
        };

        public string loadUiCommonString(EwUiCommonResourceText id, out EwErrorCode errorCode)
        {
            errorCode = Strings.TryGetValue(id, out string text) ? EwErrorCode.EW_NO_ERROR : EwErrorCode.EW_DOES_NOT_EXIST_ERROR;
            return text ?? "";
        }
    }

    public class HostCommandContext : EwCommandContextX
    {
        public HostCommandContext(string arguments)
        {
            Arguments = arguments;
        }

        public string Arguments { get; }
    }

    public class HostApplication : EwApplicationX, EwRightsManagerX, EwApplicationSettingsX
    {
        private readonly Dictionary<string, IEwCommandX> commands = new Dictionary<string, IEwCommandX>();
        private readonly Dictionary<string, (bool Value, int AnswerId)> doNotAskAgainValues = new Dictionary<string, (bool, int)>();
        private bool platformOfflineMode;

        /// <param name="folder">Root of the host's folders: "Temp" and "Environment" are made in it.</param>
        public HostApplication(string folder)
        {
            TemporaryFolder = Path.Combine(folder, "Temp");
            Directory.CreateDirectory(TemporaryFolder);
            Environment = new HostEnvironment(Path.Combine(folder, "Environment"));
        }

        public string LicenseKey { get; set; }
        public string Name { get; set; } = "Electrical host";
        public string Version { get; set; } = "1.0";
        public EwSeSoftType SoftType { get; set; } = EwSeSoftType.kEwSeSoftTypeElectricalSchematicDesign;
        public string TemporaryFolder { get; }
        public string LanguageCode { get; set; } = "en-us";
        public HostRibbon Ribbon { get; } = HostRibbon.CreateMainRibbon();
        public HostDockingPaneManager DockingPaneManager { get; } = new HostDockingPaneManager();
        public HostEnvironment Environment { get; }
        public HostDocument CurrentDocument { get; set; }
        public HostDropEventManager DropEventManager { get; } = new HostDropEventManager();
        public HashSet<AuthorizedFeatureType> DeniedFeatures { get; } = new HashSet<AuthorizedFeatureType>();
        public IEnumerable<string> RegisteredCommands => commands.Keys;
        /// <summary>"+name" for each command registered, "-name" for each unregistered, in order.</summary>
        public List<string> CommandLog { get; } = new List<string>();
        public List<(string Message, string Title, EwNotificationMessageType Type)> Notifications { get; } = new List<(string, string, EwNotificationMessageType)>();
        public List<string> InsertedSymbols { get; } = new List<string>();
        public bool Closed { get; private set; }

        /// <summary>
        /// The button id that every task dialog answers; -1 closes it without choosing.
        /// </summary>
        public int TaskDialogAnswer { get; set; } = -1;
        public bool TaskDialogCheckState { get; set; }
        public HostDialogTask LastTaskDialog { get; private set; }

        public bool PlatformOfflineMode
        {
            get => platformOfflineMode;
            set
            {
                platformOfflineMode = value;
                onPlatformOfflineModeChanged?.Invoke(value);
            }
        }

        public event EwOfflineModeChangedEventHandler onPlatformOfflineModeChanged;
        public event EwSelectorDialogEventHandler onOpenSelectorDialog;
        public event EwSelectorDialogEventHandler onCloseSelectorDialog;

        public void OpenSelectorDialog(HostSelectorDialog dialog) => onOpenSelectorDialog?.Invoke(dialog);

        public void CloseSelectorDialog(HostSelectorDialog dialog) => onCloseSelectorDialog?.Invoke(dialog);

        public string getName() => Name;

        public object getApplicationVersion() => Version;

        public EwSeSoftType getSoftType(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return SoftType;
        }

        public string getFolderPath(EwApplicationFolderPathValue value, out EwErrorCode errorCode)
        {
            errorCode = value == EwApplicationFolderPathValue.kApplicationFolderTemporary ? EwErrorCode.EW_NO_ERROR : EwErrorCode.EW_FOLDER_NOT_FOUND;
            return errorCode == EwErrorCode.EW_NO_ERROR ? TemporaryFolder : "";
        }

        public EwErrorCode registerCommand(string commandName, IEwCommandX command)
        {
            if (commands.ContainsKey(commandName))
                return EwErrorCode.EW_OBJECT_ALREADY_EXISTS;
            commands.Add(commandName, command);
            CommandLog.Add("+" + commandName);
            return EwErrorCode.EW_NO_ERROR;
        }

        public EwErrorCode unregisterCommand(string commandName)
        {
            if (!commands.Remove(commandName))
                return EwErrorCode.EW_DOES_NOT_EXIST_ERROR;
            CommandLog.Add("-" + commandName);
            return EwErrorCode.EW_NO_ERROR;
        }

        /// <summary>
        /// Runs a registered command, or the built-in "ewinsert "name"" that inserts a symbol.
        /// </summary>
        public EwErrorCode runCommand(string command)
        {
            string[] parts = command.Split(new[] { ' ' }, 2);
            string arguments = parts.Length > 1 ? parts[1] : "";
            if (commands.TryGetValue(parts[0], out IEwCommandX registered))
                return registered.execute(new HostCommandContext(arguments));
            if (parts[0] != "ewinsert")
                return EwErrorCode.EW_DOES_NOT_EXIST_ERROR;
            if (Environment.findEwSymbolXByName(arguments.Trim('"'), out EwErrorCode errorCode) == null)
                return errorCode;
            InsertedSymbols.Add(arguments.Trim('"'));
            return EwErrorCode.EW_NO_ERROR;
        }

        public void close() => Closed = true;

        public EwRibbonX getEwRibbon(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Ribbon;
        }

        public EwDockingPaneManagerX getEwDockingPaneManager(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return DockingPaneManager;
        }

        /// <summary>
        /// The host's progress dialog is a COM object, which this stand-in can't give.
        /// </summary>
        public EwDialogProgressX getEwDialogProgress(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_API_NOT_SUPPORTED;
            return null;
        }

        public EwDialogTaskX getEwDialogTask(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return LastTaskDialog = new HostDialogTask(this);
        }

        public EwEnvironmentX getEwEnvironment(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Environment;
        }

        public EwRightsManagerX getEwRightsManager(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this;
        }

        public bool canUseFeature(AuthorizedFeatureType feature, bool showMessage) => !DeniedFeatures.Contains(feature);

        public EwApplicationSettingsX getEwApplicationSettings(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this;
        }

        public string getValue(EwApplicationSettingsValue value, out EwErrorCode errorCode)
        {
            errorCode = value == EwApplicationSettingsValue.kLanguageCode ? EwErrorCode.EW_NO_ERROR : EwErrorCode.EW_NOT_IMPLEMENTED;
            return errorCode == EwErrorCode.EW_NO_ERROR ? LanguageCode : "";
        }

        public EwDocumentX getEwDocumentCurrent(out EwErrorCode errorCode)
        {
            errorCode = CurrentDocument == null ? EwErrorCode.EW_NO_ACTIVEPROJECT : EwErrorCode.EW_NO_ERROR;
            return CurrentDocument;
        }

        public EwDropEventManagerX getEwDropEventManager(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return DropEventManager;
        }

        public bool getPlatformOfflineMode() => PlatformOfflineMode;

        public EwErrorCode showNotification(string message, string title, EwNotificationMessageType type)
        {
            Notifications.Add((message, title, type));
            return EwErrorCode.EW_NO_ERROR;
        }

        public EwErrorCode readDoNotAskAgainValues(string guid, string key, out bool value, out int answerId)
        {
            bool found = doNotAskAgainValues.TryGetValue(guid + "|" + key, out var stored);
            value = found && stored.Value;
            answerId = found ? stored.AnswerId : -1;
            return found ? EwErrorCode.EW_NO_ERROR : EwErrorCode.EW_OBJECT_NOT_FOUND;
        }

        public EwErrorCode writeDoNotAskAgainValues(string guid, string key, string text, int state, bool checkState, int answerId)
        {
            doNotAskAgainValues[guid + "|" + key] = (checkState, answerId);
            return EwErrorCode.EW_NO_ERROR;
        }
    }

    public class HostDialogTask : EwDialogTaskX
    {
        private readonly HostApplication application;

        public HostDialogTask(HostApplication application)
        {
            this.application = application;
        }

        public string Instructions { get; private set; }
        public string Content { get; private set; }
        public string CheckCaption { get; private set; }
        public List<(string Caption, int Id)> Buttons { get; } = new List<(string, int)>();

        public void setInstructions(string text) => Instructions = text;
        public void setContent(string text) => Content = text;
        public void setMainIcon(EwIconIndex icon) { }
        public void setCheck(string caption, bool check) => CheckCaption = caption;
        public void addButton(string caption, int id) => Buttons.Add((caption, id));
        public bool getCheckState() => application.TaskDialogCheckState;

        public int show(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return application.TaskDialogAnswer;
        }
    }

    public class HostDropEventManager : EwDropEventManagerX
    {
        public event EwDropEventHandler onDrop;
        public event EwDragEnterEventHandler onDragEnter;

        /// <returns>The drop effect the subscribers answer.</returns>
        public uint DragEnter(string text)
        {
            uint dropEffect = 0;
            onDragEnter?.Invoke(text, 0, out dropEffect);
            return dropEffect;
        }

        /// <returns>Whether the subscribers handled the drop.</returns>
        public bool Drop(string text)
        {
            bool handled = false;
            onDrop?.Invoke(text, (uint)EwClipboardDropEffect.kDropEffectCopy, out handled);
            return handled;
        }
    }

    public class HostDocument : EwDocumentX, EwProjectFileX
    {
        public bool CanInsertSymbol { get; set; } = true;
        public EwFileType FileType { get; set; } = EwFileType.kFileFolio;

        public EwProjectFileX getEwProjectFileX(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this;
        }

        public bool canInsertSymbol(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return CanInsertSymbol;
        }

        public EwFileType getFileType() => FileType;
    }

    /// <summary>
    /// The environment: a folder into which ".tewzip" archives (zip files) unpack. A symbol is a
    /// file "symbols/&lt;name&gt;" whose text is its EwSymbolType member name.
    /// </summary>
    public class HostEnvironment : EwEnvironmentX, EwSymbolManagerX, EwDialogUnarchiveEnvironnementX
    {
        private string wizardArchiveFilePath;

        public HostEnvironment(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; }
        public bool AdminMode { get; set; }
        public List<string> UnarchivedArchives { get; } = new List<string>();
        public List<string> WizardArchives { get; } = new List<string>();

        public EwDialogUnarchiveEnvironnementX getEwUnArchiveWizard(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this;
        }

        public void setArchiveFilePath(string archiveFilePath) => wizardArchiveFilePath = archiveFilePath;

        /// <summary>
        /// The wizard runs to its end as a user who accepts every page would take it.
        /// </summary>
        public void show()
        {
            WizardArchives.Add(wizardArchiveFilePath);
            unarchiveEnvironment(ref wizardArchiveFilePath);
        }

        public EwErrorCode unarchiveEnvironment(ref string archiveFilePath)
        {
            if (!File.Exists(archiveFilePath))
                return EwErrorCode.EW_FILE_NOT_FOUND;
            try
            {
                using (var archive = System.IO.Compression.ZipFile.OpenRead(archiveFilePath))
                {
                    foreach (var entry in archive.Entries.Where(e => e.Name.Length > 0))
                    {
                        string target = Path.Combine(Folder, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        System.IO.Compression.ZipFileExtensions.ExtractToFile(entry, target, true);
                    }
                }
            }
            catch (InvalidDataException)
            {
                return EwErrorCode.EW_INVALID_FILE;
            }
            UnarchivedArchives.Add(archiveFilePath);
            return EwErrorCode.EW_NO_ERROR;
        }

        public bool isInAdminMode(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return AdminMode;
        }

        public EwSymbolManagerX getEwSymbolManager(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this;
        }

        public EwSymbolX findEwSymbolXByName(string name, out EwErrorCode errorCode)
        {
            string path = Path.Combine(Folder, "symbols", name ?? "");
            errorCode = File.Exists(path) ? EwErrorCode.EW_NO_ERROR : EwErrorCode.EW_OBJECT_NOT_FOUND;
            if (errorCode != EwErrorCode.EW_NO_ERROR)
                return null;
            return new HostSymbol(Enum.TryParse(File.ReadAllText(path).Trim(), out EwSymbolType type) ? type : EwSymbolType.kSymbolUndefined);
        }
    }

    public class HostSymbol : EwSymbolX
    {
        private readonly EwSymbolType symbolType;

        public HostSymbol(EwSymbolType symbolType)
        {
            this.symbolType = symbolType;
        }

        public EwSymbolType getEwSymbolType(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return symbolType;
        }
    }

    public class HostSelectorDialog : EwSelectorDialogX
    {
        public HostSelectorDialog(EwDialogSelectorType type)
        {
            Type = type;
            Ribbon.insertTab("Home", -1, out _);
        }

        public EwDialogSelectorType Type { get; }
        public HostRibbon Ribbon { get; } = new HostRibbon();

        public EwDialogSelectorType getType(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Type;
        }

        public EwRibbonX getEwRibbon(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return Ribbon;
        }
    }
}
