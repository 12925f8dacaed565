/*
 * Defines the integer-backed enumerations of the EwAPI namespace. They cover feature identifiers,
 * application setting and folder keys, docking directions, error codes, file and symbol types,
 * notification kinds, ribbon layout options and product type codes. Each enum carries a fixed GUID
 * through GuidAttribute, so its identity stays stable when exposed over COM interop. Most enums
 * keep a negative member for an unknown or undefined value, and several end with a Max member one
 * past their largest real value. Code that stores or compares these as integers depends on every
 * member's number, including the ones the compiler assigns implicitly.
 */
using System;
using System.Runtime.InteropServices;

namespace EwAPI
{
    /// <summary>
    /// Feature identifiers are explicit numbers grouped by their leading digits (1 through 15) and
    /// mostly spaced by 100. That spacing lets related entries sit between neighbours, such as
    /// 31050 or 80650. Since every member is assigned explicitly, reordering the lines changes no
    /// value.
    /// </summary>
    [Guid("77177B02-AF4C-45A3-BED1-048253604922")]
    public enum AuthorizedFeatureType
    {
        /// <summary>
        /// -1 lies below every group, so it can never equal a real feature number.
        /// </summary>
        kFeatureTypeUnknown = -1,
        
        kFeatureGeneralArchiveEnvironment = 10100,
        kFeatureGeneralArchiveEnvirExternal = 10200,
        kFeatureGeneralUnarchiveEnvironment = 10300,
        kFeatureGeneralUnarchiveAnywhere = 10400,
        kFeatureGeneralEditFormula = 10500,
        kFeatureGeneralCustomizeProjectUserData = 10600,
        kFeatureGeneralCallApi = 10700,
        kFeatureUserRightManager = 20100,
        kFeatureApplicationSettings = 20200,
        kFeatureLinkToPdmConfiguration = 20300,
        kFeatureAddInManager = 20400,
        kFeatureChat = 20500,

        kFeatureLineType = 20600,
        kFeatureDimensionStyle = 20700,
        kFeatureLeaderStyle = 20800,

        kFeatureSymbolManager = 30100,
        kFeature2dFootprintManager = 30200,
        kFeatureTitleBlockManager = 30300,
        kFeatureMacroManager = 30400,
        kFeatureCableReferenceManager = 30500,
        kFeatureManufacturerPartManager = 30600,
        kFeatureCreateSuperPart = 30700,
        kFeatureDownloadCadFile = 30800,
        kFeatureLibrariesManager = 30900,
        kFeatureTerminationTypeManager = 31000,
        kFeatureTerminalStripTypeManager = 31050,
        kFeatureComponentClassification = 31100,
        kFeatureErpDatabaseConnection = 31200,
        kFeatureEditLibrayDwgInDraftSight = 31300,
        kFeatureUpdateLibraryUnarchive = 31400,

        kFeatureProjectNew = 40100,
        kFeatureProjectProperties = 40200,
        kFeatureProjectDuplicate = 40300,
        kFeatureProjectSaveAsTemplate = 40400,
        kFeatureProjectDelete = 40500,
        kFeatureProjectDeleteNoBackup = 40600,
        kFeatureProjectEditDate = 40700,
        kFeatureEpdmCheckIn = 40800,
        kFeatureEpdmCheckOut = 40900,
        kFeatureProjectExportToPDM = 41000,
        kFeatureTerminalStripManager = 50050,
        kFeaturePLCManager = 50100,
        kFeatureInputOuputManager = 50200,
        kFeatureHarnessManager = 50300,
        kFeatureReportManager = 50400,
        kFeatureDesignRuleManager = 50500,

        kFeatureAutomaticOriginDestination = 60100,
        kFeatureOptimizeWireCablingOrder = 60200,
        kFeatureUpdateProjectData = 60300,
        kFeatureReplaceProjectData = 60400,
        kFeatureNumberNewWires = 60500,
        /// <summary>
        /// Fluid and PID variants take the next units after their wire entry, 60500 then 60501 then
        /// 60502, and the renumber trio at 60800 to 60802 follows the same pattern.
        /// </summary>
        kFeatureNumberNewFluidPipes = 60501,
        kFeatureNumberNewPIDPipes = 60502,
        kFeatureRenumberWires = 60800,
        kFeatureRenumberFluidPipes = 60801,
        kFeatureRenumberPIDPipes = 60802,
        kFeatureUpdateMarks = 61100,
        kFeatureCreate2dCabinetLayout = 61200,
        kFeatureTranslateProject = 61300,
        kFeatureSnapshotManager = 61400,
        kFeatureSnapshotRestore = 61500,
        kFeatureSnapshotRevert = 61600,
        kFeatureSnapshotCreate = 61700,
        kFeaturePropagateDataBetweenObject = 61800,
        kFeatureDeferredUpdateMode = 61900,

        kFeatureImportDwgInProject = 70100,
        kFeatureImportDataInProject = 70200,
        kFeatureImportDataInCatalog = 70300,
        kFeatureImportExcelInProject = 70400,
        kFeatureExportProjectToExcel = 70500,
        kFeatureExportProjectToPdf = 70600,
        kFeatureExportProjectToDwg = 70700,
        kFeatureExportProjectToEdrawings = 70800,
        kFeatureXLSAutomation = 70900,
        kFeatureExportProjectToControlBuild = 71000,

        kFeatureConfigurationProject = 80100,
        kFeatureConfigurationWireStyle = 80200,
        kFeatureConfigurationLineDiagramStyle = 80300,
        kFeatureConfigurationPipeStyle = 80400,
        kFeatureConfigurationPlcDrawing = 80500,
        kFeatureConfigurationConnectorDrawing = 80600,
        kFeatureConfigurationDynConnectionLabel = 80650,
        kFeatureConfigurationTerminalStrDrawing = 80700,
        kFeatureConfigurationCrossRefDrawing = 80800,
        kFeatureConfigurationReportTemplate = 80900,
        kFeatureConfigurationDesignRule = 81000,
        kFeatureConfigurationUserData = 81100,
        kFeatureConfigurationDataImport = 81200,
        kFeatureConfigurationExcelExportImport = 81300,
        kFeatureConfigurationReplaceData = 81400,
        kFeatureConfigurationPalette = 81500,
        kFeatureConfigurationEditPredefinedFormula = 81600,
        kFeatureConfigurationReportEditFilter = 81700,
        kFeatureConfigurationDrawingStyle = 81800,
        kFeatureConfigurationAttributeFormat = 81900,
        kFeatureConfigurationControlBuild = 82000,

        kFeatureDocumentNewBook = 90100,
        kFeatureDocumentRevisionBook = 90200,
        kFeatureDocumentRevisionDrawing = 90300,
        kFeatureDocumentBookUserRight = 90400,
        kFeatureDocumentNewFolder = 90500,
        kFeatureDocumentNewDrawing = 90600,
        kFeatureDocumentNewMixedScheme = 90700,
        kFeatureDocumentNewFileShortcut = 90750,
        kFeatureDocumentRenumberDrawing = 90800,
        kFeatureDocumentTitleBlockOpen = 90900,
        kFeatureDocumentTitleBlockAddToLibrary = 91000,
        kFeatureDocumentPasteAsNewDocument = 91100,
        kFeatureDocumentChangeLocation = 91200,
        kFeatureDocumentChangeFunction = 91300,
        kFeatureDocumentDelete = 91400,
        kFeatureDocumentInsertProjectMacro = 91500,
        kFeatureDocumentSaveProjectMacro = 91600,
        kFeatureDocumentOpenInDraftSight = 91700,

        kFeatureComponentNewLocation = 100100,
        kFeatureComponentNewFunction = 100200,
        kFeatureComponentNewPlc = 100300,
        kFeatureComponentNewConnector = 100400,
        kFeatureComponentNewPart = 100500,
        kFeatureComponentDeleteLocation = 100600,
        kFeatureComponentDeleteFunction = 100700,
        kFeatureComponentDeleteSymbol = 100750,
        kFeatureComponentSetAsNonPermanent = 100800,
        kFeatureComponentSetAsPermanent = 100900,
        kFeatureComponentAssignPart = 101000,
        kFeatureCanSelectSuperPart = 101100,
        kFeatureEditManufacturerPart = 101200,
        kFeatureAddManualManufacturerPart = 101300,
        kFeatureInsertSymbolFromPartCircuit = 101400,

        kFeaturePlcInsertion = 110100,
        kFeatureConnectionLabelInsertion = 110200,
        kFeatureDynConnectionLabelInsertion = 110250,
        kFeatureConnectorInsertion = 110300,
        kFeatureCableLabelInsertion = 110400,
        kFeaturePCBInsertion = 110500,
        kFeatureShowNodalIndicator = 110600,
        kFeatureEditConnectionPath = 110700,
        kFeatureUpdateGeneratedDrawings = 110800,
        kFeatureLinksInReports = 110900,
        kFeatureReportTableInsertion = 110950,
        kFeatureAutoBalloonInsertion = 110960,
        kFeatureTerminalStripAutoBridge = 111000,
        kFeatureSymbolOpen = 120100,
        kFeatureSymbolAddToLibrary = 120200,
        kFeatureSymbolGoToInAnyBook = 120300,
        kFeatureWireWireStyleProperties = 130100,
        kFeatureWireProperties = 130200,
        kFeatureWireUseAutoEquipWireLabel = 130300,
        kFeaturePaletteAddGroup = 140100,
        kFeaturePaletteRemoveGroup = 140200,
        kFeaturePaletteRenameGroup = 140300,
        kFeaturePaletteEditContent = 140400,
        kFeatureMacroOpen = 140500,
        kFeatureCreateSwCabinetLayout = 150100,
        kFeatureSwElectricalComponentWizard = 150200,
        kFeatureSwCreate2dDrawing = 150300,
        kFeatureSwCalculateFillingRatio = 150400,
        kFeatureSwCreateProjectDrawing = 150500,
        /// <summary>
        /// Set to 150501, one above the highest feature, kFeatureSwCreateProjectDrawing (150500). A
        /// value greater than kFeatureTypeUnknown and less than this therefore covers every listed
        /// feature. A new feature above 150500 would fall outside that range unless this bound is
        /// raised too.
        /// </summary>
        kFeatureTypeMax = 150501,
    }

    /// <summary>
    /// Explicit, contiguous keys 0 to 4 with no unknown member, so
    /// default(EwApplicationFolderPathValue) equals kApplicationFolderTemporary.
    /// </summary>
    [Guid("CA92D4AA-598C-4AA5-A40F-27D423DF7025")]
    public enum EwApplicationFolderPathValue
    {
        kApplicationFolderTemporary = 0,

        kApplicationFolderFonts = 1,

        kApplicationFolderHelp = 2,

        kApplicationFolderSupport = 3,

        kApplicationFolderPdfLibResources = 4
    }

    /// <summary>
    /// Setting keys run contiguously from 0 to 38, with -1 for unknown and
    /// kEwApplicationSettingsValueMax = 39 one past the last key. The test 0 &lt;= value &lt; 39
    /// therefore spans exactly the defined settings.
    /// </summary>
    [Guid("8B3C5C2F-148A-467D-AE54-A2B5C758B79E")]
    public enum EwApplicationSettingsValue
    {
        kUnknowEwApplicationSettingsValue = -1,
	    kLanguageCode = 0,

	    kPickBoxSize = 1,

	    kCrosshair = 2,

	    kReverseZoomDirection = 3,

	    kZoomSpeed = 4,

	    kColorBkGround = 5,

	    kSnapColor = 6,

	    kTabPosition = 7,

	    kStyles = 8,

	    kTabHeight = 9,

	    kNumberOfOpenedDocument = 10,

	    kUnitSystem = 11,

	    kTextDisplayMode = 12,

	    kTextPrintMode = 13,

	    kHelp = 14,

	    kUserName = 15,

	    kUserNameType = 16,

	    kUserInitials = 17,

	    kRemoveTranslatedText = 18,

	    kDatabaseIdentification = 19,

	    kSendAnonymousData = 20,

	    kSettingDimensionUnit = 21,

	    kGraphicalAcceleration = 22,

	    kOpenLastDrawing = 23,

	    kRenameCompomentInTree = 24,

	    kRemoveTmpRoutingFile = 25,

	    kOptimizeProjectOpening = 26,

	    kDisplayInsertPointSymbol = 27,

	    kDisplayInsertPointMacro = 28,

	    kReconnectSketchRoutes = 29,

	    kSilent = 30,

	    kEsxPLMCSADebugMode = 31,

	    kEsxMinLogLevel = 32,

	    kZoomToFitAtOpen = 33,
		
		kKeepAssociationsIfUnsaved = 34,

		kHideComponentSystemClass = 35,

		kHideCableReferenceSystemClass = 36,

		kHideMacroSystemClass = 37,

		kHideTitleBlockSystemClass = 38,

        kEwApplicationSettingsValueMax = 39
    }

    /// <summary>
    /// The explicit int is also the C# default underlying type. -1 marks an unknown side, and 0 to
    /// 4 are the dock positions, so default(EwDockingPaneDirection) is EwPaneDockLeft.
    /// </summary>
    [Guid("6D106892-AC97-43C1-BF63-37E6892A62CA")]
    public enum EwDockingPaneDirection : int
    {
        EwPaneDockUnknown = -1,

        EwPaneDockLeft = 0,

        EwPaneDockRight = 1,

        EwPaneDockTop = 2,

        EwPaneDockBottom = 3,

        EwPaneDockMiniWnd = 4
    }

    /// <summary>
    /// Only EW_NOT_IMPLEMENTED has an explicit value, and each later member is one more than the
    /// one before it. So EW_NO_ERROR is 0, EW_BAD_INPUTS is 2 and EW_SAVING_ERROR is 60. Inserting
    /// or reordering a member shifts every code after it, so new codes keep existing numbers only
    /// when appended at the end.
    /// </summary>
    [Guid("D6BF36DD-8502-48A4-83BA-F29941493E2E")]
    public enum EwErrorCode
    {
        EW_NOT_IMPLEMENTED = -1,

        /// <summary>
        /// Being 0, this is also default(EwErrorCode), the value of an unassigned field of this
        /// type.
        /// </summary>
        EW_NO_ERROR,

        EW_UNDEFINED_ERROR,

        EW_BAD_INPUTS,

        EW_FILE_NOT_FOUND,

        EW_INVALID_FILE,

        EW_CAN_NOT_WRITE,

        EW_DATABASE_CONNECTION_ERROR,

        EW_DATABASE_CREATION_ERROR,

        EW_DOES_NOT_EXIST_ERROR,

        EW_INVALID_OBJECT,

        EW_INVALID_CALL,

        EW_CANNOT_COPY_FILE,

        EW_CANNOT_CREATE_FILE,

        EW_OBJECT_ALREADY_INSERTED,

        EW_INSERTION_FAILED,

        EW_OBJECT_ALREADY_EXISTS,

        EW_INVALID_NAME,

        EW_FOLDER_ISNOT_EMPTY,

        EW_INVALID_CONNECTIONTYPE,

        EW_NO_ACTIVEPROJECT,

        EW_PROJECT_NOTOPENED,

        EW_OUT_OF_MEMORY,

        EW_OBJECT_NOT_FOUND,

        EW_CANNOT_CONNECT,

        EW_INVALID_ID,

        EW_OUT_OF_SCOPE,

        EW_API_NOT_SUPPORTED,

        EW_CANNOT_OPEN_PROJECT,

        EW_CANNOT_CLOSE_PROJECT,

        EW_OPERATION_CANCELED,

        EW_NO_IMPORT_LIBRARY_EXIST,

        EW_CANNOT_INITIALIZE,

        EW_CANNOT_CONNECT_PARSER,

        EW_MACROFILTERS_NOT_INITIALIZED,

        EW_INVALID_INDEX,

        EW_CANNOT_REMOVE,

        EW_FILE_FROM_HIGHER_VERSION,

        EW_FOLDER_NOT_FOUND,

        EW_NO_ENVIRONMENT_AVAILABLE,

        EW_INVALID_LICENSE,

        EW_LICENSE_WITHOUT_API_OPTION,

        EW_ERROR_WINDCHILL_LICENSE,

        EW_NO_PROJECT_OPENED_BY_SOMEONE_ELSE,

        EW_CANNOT_DROP_DATABASE,

        EW_CANNOT_DELETE_FOLDER,

        EW_PROJECT_OPENED,

        EW_INVALID_RIGHT,

        EW_ALREADY_OPEN,

        EW_CANNOT_OPEN,

        EW_CANNOT_CLOSE,

        EW_INVALID_USER,

        EW_NO_DATA,

        EW_NO_WRITE_PERMISSION,

        EW_BAD_CONTEXT,

        EW_NO_ACTIVEDOCUMENT,

        EW_ENVIRONMENT_ALREADY_CONNECTED,

        EW_MISSING_MANDATORY,

        EW_SYSTEM_ERROR,

        EW_CORRUPTED_DATA,

        EW_ADDIN_NOT_LOADED,

        EW_SAVING_ERROR,
    }

    /// <summary>
    /// Numbering starts at kFileFolder = -2 and counts up implicitly. kUnknowFileType is -1,
    /// kFileFolio is 0, kFileBOM is 2, and kFileMax is 20, one past kFileSWPhysicalProduct (19).
    /// </summary>
    [Guid("8B3C5C2F-148A-467D-AE54-A2B5DEADBEEF")]
    public enum EwFileType
    {
        kFileFolder = -2,

        /// <summary>
        /// Because the list starts at -2, the unknown type lands on -1 and the first real file type
        /// on 0. default(EwFileType) is therefore kFileFolio, not the unknown value.
        /// </summary>
        kUnknowFileType,

        kFileFolio,

        kFileLineDiagram,

        kFileBOM,

        kFileTerminal,

        kFileOther,

        kFileCoverPage,

        kFileSWCabinetLayout,

        kFileAppendixDxfDwg,

        kFile2DDrawingFrom3D,

        kFile2DCabinetLayout,

        kFileFlattenedRoute,

        kFileDesignRule,

        kFileMixed,

        kFilePID,

        kFileNotSupported,

        kFileFluid,

        kFileExportedReport,

        kFileExportedDesignRule,

        kFilePhysicalProduct,

        kFileSWPhysicalProduct,

        kFileMax
    }

    /// <summary>
    /// -1 is the unknown entry and 0 the single defined icon index.
    /// </summary>
    [Guid("210BAD22-8EC5-11E5-8994-FEFF819CDC9F")]
    public enum EwIconIndex
    {
        kUnkownIcon = -1,

        kIconHelp = 0
    }

    /// <summary>
    /// -1 for unknown, then explicit levels 0 to 4, so default(EwNotificationMessageType) is
    /// kMessageTypeDefault.
    /// </summary>
    [Guid("D0B932A4-FF47-45FA-9AD9-ABE401E2BF83")]
    public enum EwNotificationMessageType
    {
        kMessageTypeUnknown = -1,

        kMessageTypeDefault = 0,

        kMessageTypeInformation = 1,

        kMessageTypeOk = 2,

        kMessageTypeWarning = 3,

        kMessageTypeError = 4,
    }

    /// <summary>
    /// The number in each name is not the stored value. After kButtonSizeUndefined = -1 the members
    /// count up implicitly, so kButtonSize16 is 0, kButtonSize32 is 3 and kButtonSize80 is 7.
    /// Casting a pixel size such as 32 to this enum gives a value that matches no member.
    /// </summary>
    [Guid("12BD7329-A5E7-4302-857F-25AAADE6FB02")]
    public enum EwRibbonButtonSize
    {
        kButtonSizeUndefined = -1,

        kButtonSize16,

        kButtonSize20,

        kButtonSize24,

        kButtonSize32,

        kButtonSize40,

        kButtonSize48,

        kButtonSize64,

        kButtonSize80,
    }

    /// <summary>
    /// Values run implicitly from -1 to 5, so kButtonAutomatic is 0 and is also the default of the
    /// type.
    /// </summary>
    [Guid("FA0A81AB-BDA3-489B-AB9F-60FCB8C39081")]
    public enum EwRibbonButtonStyle
    {
        kButtonUndefined = -1,

        kButtonAutomatic,

        kButtonCaption,

        kButtonIcon,

        kButtonIconAndCaption,

        kButtonIconAndCaptionBelow,

        kButtonCaptionAndDescription,
    }

    /// <summary>
    /// -1 reports an error, and 0 to 10 are explicit control kinds, so default(EwRibbonControlType)
    /// is kControlButton.
    /// </summary>
    [Guid("0A6AB9A4-B866-419D-82BD-DEF23B63C567")]
    public enum EwRibbonControlType
    {
        kControlError = -1,

        kControlButton = 0,

        kControlPopup = 1,

        kControlButtonPopup = 2,

        kControlSplitButtonPopup = 3,

        kControlComboBox = 4,

        kControlEdit = 5,

        kControlCustom = 6,

        kControlLabel = 7,

        kControlCheckBox = 8,

        kControlGallery = 9,

        kControlRadioButton = 10
    }

    /// <summary>
    /// Counting starts at 1 with kEwRibbonMainTabHome and rises implicitly to
    /// kEwRibbonMainTabAnnotation at 22. No member is 0, so default(EwRibbonMainTabType) matches no
    /// named tab.
    /// </summary>
    [Guid("1735D9B0-20A7-4A38-9876-3C79B56EF384")]
    public enum EwRibbonMainTabType
    {
        kEwRibbonMainTabHome = 1,

        kEwRibbonMainTabEdit,

        kEwRibbonMainTabView,

        kEwRibbonMainTabProject,

        kEwRibbonMainTabProcess,

        kEwRibbonMainTabSchematic,

        kEwRibbonMainTabSynoptic,

        kEwRibbonMainTabCabinetLayout,

        kEwRibbonMainTabSymbolEdit,
        
        kEwRibbonMainTabTitleBlockEdit,

        kEwRibbonMainTabDraw,

        kEwRibbonMainTabModify,

        kEwRibbonMainTabImportExport,

        kEwRibbonMainTabLibrary,

        kEwRibbonMainTabTools,

        kEwRibbonMainTabWindows,

        kEwRibbonMainTabHelp,

        /// <summary>
        /// kEwRibbonMainTabReservedP and kEwRibbonMainTabReservedF hold 18 and 19. Removing either
        /// would renumber Admin, Custom and Annotation, which follow implicitly.
        /// </summary>
        kEwRibbonMainTabReservedP,

        kEwRibbonMainTabReservedF,

        kEwRibbonMainTabAdmin,

        kEwRibbonMainTabCustom,

        kEwRibbonMainTabAnnotation
    }

    /// <summary>
    /// Every value is explicit, and the values follow no single sequence: small hexadecimal codes,
    /// three-digit codes and seven-digit decimal codes sit together. There is no Flags attribute,
    /// and 0x05 equals 0x04 | 0x01, so the small codes are separate values rather than bits to
    /// combine.
    /// </summary>
    [Guid("9854549B-2B87-4E2A-80B5-1A2CDAE0FDED")]
    public enum EwSeSoftType
    {
        kEwSeSoftTypeUnknown                    = 0,

        kEwSeSoftTypeViewerWorks = 2077044,

        kEwSeSoftTypeEPlanMacroConverter        = 0x01,
        kEwSeSoftTypeElectricalContentCreator   = 0x02,
        kEwSeSoftTypeSWEDraftSightAddin         = 0x04,
        kEwSeSoftTypeSWEContentCreator          = 0x05,

        kEwSeSoftTypeDesignSparkElectrical = 2347155,

        kEwSeSoftTypeSwElectrical2DApp          = 1979029,

        kEwSeSoftTypeSwElectrical3DAddIn        = 1979033,

        kEwSeSoftTypeSwFluid2DApp               = 333,
        kEwSeSoftTypeSwPID2DApp                 = 444,
        kEwSeSoftTypeSwElectrical3DConnected    = 555,

        /// <summary>
        /// 0x29A and 0x29B are 666 and 667 in decimal, which places them after the three-digit
        /// codes 333, 444 and 555.
        /// </summary>
        kEwSeSoftTypeElectricalSchematicDesign = 0x29A,
        kEwSeSoftTypeESXCATIAAddin = 0x29B,
        
        /// <summary>
        /// 0x10000000 (268435456) is bit 28. Every other member except kEwSeSoftTypeSWEAPIUser is
        /// smaller, so none of them has this bit set.
        /// </summary>
        kEwSeSoftTypeAPIUserBitMask             = 0x10000000,

        /// <summary>
        /// 270414485 equals 268435456 plus 1979029, the value of kEwSeSoftTypeSwElectrical2DApp. It
        /// is that code with kEwSeSoftTypeAPIUserBitMask set, and masking it with ~0x10000000 gives
        /// back 1979029.
        /// </summary>
        kEwSeSoftTypeSWEAPIUser                 = 270414485
    }

    /// <summary>
    /// Values are explicit and mostly spaced by 5 or 10, from 20 up to 160, with -1 for undefined.
    /// kSymbolReport takes 161, directly after kSymbolFluid, and kSymbolMax is 162, one past it.
    /// Gaps such as 21 to 24 match no member, so a range check against kSymbolMax does not prove a
    /// value is defined; Enum.IsDefined does.
    /// </summary>
    [Guid("ADC441CE-7E06-43E3-849B-6AD85CBAA5D6")]
    public enum EwSymbolType
    {
        kSymbolUndefined = -1,

        kSymbolComponent = 20,

        kSymbolSynoptic = 25,

        kSymbolBlackbox = 30,

        kSymbolConnection = 80,

        kSymbolLink = 85,

        kSymbolTerminalDrawing = 90,
        
        kSymbolXRef =95,
        
        kSymbolAutomateDrawing = 100,
        
        kSymbol2dFootprint = 105,
        
        kSymbolCableLabel = 110,
        kSymbolConnectionLabel = 115,
        kSymbolWireLabel = 120,
        kSymbolEquipotentialLabel = 125,
        kSymbolLocationLabel = 130,
        kSymbolHarnessLabel = 135,
        kSymbolPassive = 140,
        kSymbolPID = 150,
        kSymbolFluid = 160,
        kSymbolReport = 161,

        kSymbolMax = 162
    }

}
