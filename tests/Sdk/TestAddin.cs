/*
 * A minimal add-in built on AddinBasicSkeleton, plus one command class of each kind the SDK
 * offers, which the SDK finds in this assembly and registers on connection. TestAddin records each
 * connection hook it runs in a static Steps list and can cancel the load on request. Tests steer
 * the commands through static fields such as FailingCommand.Fail and
 * RibbonByIdCommand.TabSelector, and read results back through lists such as
 * SelectorCommand.Dialogs. Because these statics outlive a single test, the TestAddin constructor
 * resets them, so every test must create its add-in before changing any of them.
 */
using System;
using System.Collections.Generic;
using ElectricalAddinSDK.Commands;
using ElectricalAddinSDK.ElectricalApiOverlay;
using ElectricalAddinSDK.General;
using EwAPI;
using EwAPI.Host;

namespace Tests.Sdk
{
    /// <summary>
    /// A small add-in as an add-in writer makes one: its commands are every command class of this
    /// assembly, which the SDK finds and registers on connection.
    /// </summary>
    public class TestAddin : AddinBasicSkeleton
    {
        /// <summary>
        /// Holds the hook names in the order they ran. Tests compare it with the expected sequence.
        /// </summary>
        public static readonly List<string> Steps = new List<string>();
        /// <summary>
        /// Returned by CancelLoadAddin. When true, connection stops before any command registers.
        /// </summary>
        public static bool CancelLoad;

        public TestAddin() : base("TEST-ADDIN-KEY")
        {
            // The statics are shared by every test in the process, so each new add-in starts from
            // a clean state.
            Steps.Clear();
            CancelLoad = false;
            FailingCommand.Fail = false;
            SelectorCommand.Dialogs.Clear();
        }

        // The tests' logger is the host's shared one.
        protected override void ConfigureLogger(EwApplicationX ewApplicationX) { }

        protected override EwErrorCode BeforeLockingServiceContainer(ManagedEwProgressDialog progress) => Step("BeforeLockingServiceContainer");

        protected override bool CancelLoadAddin()
        {
            Step("CancelLoadAddin");
            return CancelLoad;
        }

        protected override EwErrorCode BeforeRegisterCommand(ManagedEwProgressDialog progress) => Step("BeforeRegisterCommand");

        protected override EwErrorCode AfterRegisterCommand(ManagedEwProgressDialog progress) => Step("AfterRegisterCommand");

        /// <summary>
        /// Returning EW_NO_ERROR lets the connection go on to the next step.
        /// </summary>
        private static EwErrorCode Step(string name)
        {
            Steps.Add(name);
            return EwErrorCode.EW_NO_ERROR;
        }
    }

    public class PlainCommand : AbstractCommand
    {
        public override string CommandName => "sdkPlain";
        public override EwErrorCode execute(EwCommandContextX commandContextX) => EwErrorCode.EW_NO_ERROR;
        public override string getDescription(out EwErrorCode errorCode) { errorCode = EwErrorCode.EW_NO_ERROR; return "Plain"; }
    }

    public class CaptionBarCommand : AbstractCaptionBarCommand
    {
        public override string CommandName => "sdkCaptionBar";
        public override EwErrorCode execute(EwCommandContextX commandContextX) => EwErrorCode.EW_NO_ERROR;
        public override string getDescription(out EwErrorCode errorCode) { errorCode = EwErrorCode.EW_NO_ERROR; return "Caption bar"; }
    }

    /// <summary>
    /// The attribute's product list decides where the command is registered as naked. Here it is
    /// only the 2D app.
    /// </summary>
    [RegisterAsNakedCommand(EwSeSoftType.kEwSeSoftTypeSwElectrical2DApp)]
    public class NakedCommand : AbstractCommand
    {
        public override string CommandName => "sdkNaked";
        public override EwErrorCode execute(EwCommandContextX commandContextX) => EwErrorCode.EW_NO_ERROR;
        public override string getDescription(out EwErrorCode errorCode) { errorCode = EwErrorCode.EW_NO_ERROR; return "Naked"; }
    }

    /// <summary>Fails its registration when a test asks it to.</summary>
    public class FailingCommand : PlainCommand
    {
        public static bool Fail;
        public override string CommandName => "sdkFailing";
        /// <summary>
        /// When Fail is set, the host's EW_INVALID_CALL is returned without registering. Otherwise
        /// it registers like PlainCommand.
        /// </summary>
        public override EwErrorCode Register() => Fail ? EwErrorCode.EW_INVALID_CALL : base.Register();
    }

    /// <summary>A button on the View tab's panel group, placed before the host's "save panel layout" control.</summary>
    public class RibbonByIdCommand : AbstractRibbonCommand
    {
        /// <summary>
        /// The View tab's ID in string form. A numeric selector is looked up by ID, so an unknown
        /// number finds no tab.
        /// </summary>
        public static string TabSelector = ((int)EwRibbonMainTabType.kEwRibbonMainTabView).ToString();
        public override string CommandName => "sdkRibbonById";
        protected override string RibbonTabSelector => TabSelector;
        /// <summary>
        /// The group is also selected by its numeric ID.
        /// </summary>
        protected override string RibbonGroupSelector => HostRibbon.ViewPanelsGroupID.ToString();
        protected override string ControlTooltip => "By ID tooltip";
        protected override string ControlDescription => "By ID description";
        protected override string ControlImagePath => "by-id.ico";
        protected override EwRibbonButtonSize RibbonButtonSize => EwRibbonButtonSize.kButtonSize16;
        /// <summary>
        /// The button is inserted at the position of the save-panel-layout control, which puts it
        /// just before that control.
        /// </summary>
        protected override int GetPositionToInsertCtrl() => GetCtrlIDPosition(HostRibbon.SavePanelLayoutControlID);
        public override EwErrorCode execute(EwCommandContextX commandContextX) => EwErrorCode.EW_NO_ERROR;
        public override string getDescription(out EwErrorCode errorCode) { errorCode = EwErrorCode.EW_NO_ERROR; return "By ID"; }
    }

    /// <summary>A button in a tab and group of its own, made by caption.</summary>
    public class RibbonByCaptionCommand : AbstractRibbonCommand
    {
        public override string CommandName => "sdkRibbonByCaption";
        /// <summary>
        /// Text selectors are taken as captions, and a tab or group with that caption is created
        /// when none exists.
        /// </summary>
        protected override string RibbonTabSelector => "Test tab";
        protected override string RibbonGroupSelector => "Test group";
        public override EwErrorCode execute(EwCommandContextX commandContextX) => EwErrorCode.EW_NO_ERROR;
        public override string getDescription(out EwErrorCode errorCode) { errorCode = EwErrorCode.EW_NO_ERROR; return "By caption"; }
    }

    public class SelectorCommand : AbstractMultiSelectorRibbonCommand
    {
        /// <summary>
        /// Records each dialog that Execute receives, so tests can see which dialog the command ran
        /// against.
        /// </summary>
        public static readonly List<EwSelectorDialogX> Dialogs = new List<EwSelectorDialogX>();
        public override string CommandName => "sdkSelector";
        protected override string RibbonTabSelector => "Selector tab";
        protected override string RibbonGroupSelector => "Selector group";
        /// <summary>
        /// Only symbol selector dialogs get the command's tab. A title-block dialog does not.
        /// </summary>
        protected override EwDialogSelectorType[] ListOfDialogSelectorTypes => new[] { EwDialogSelectorType.kSelectorSymbol };

        public override EwErrorCode Execute(EwCommandContextX commandContextX, EwSelectorDialogX ewSelectorDialogX)
        {
            Dialogs.Add(ewSelectorDialogX);
            return EwErrorCode.EW_NO_ERROR;
        }

        public override string getDescription(out EwErrorCode errorCode) { errorCode = EwErrorCode.EW_NO_ERROR; return "Selector"; }
    }

    public class SidePanelCommand : AbstractSidePanelRibbonCommand
    {
        /// <summary>
        /// The docking pane manager reports this same value as its GUID.
        /// </summary>
        public static readonly Guid PanelGuid = new Guid("0b5c8f0e-4f5e-4a4e-9a57-3c0c8f1d2e11");
        public override string CommandName => "sdkPanel";
        protected override string RibbonTabSelector => "Test tab";
        protected override string RibbonGroupSelector => "Panel group";
        protected override string PanelCaption => "Panel caption";
        protected override string PanelTitleTooltip => "Panel tooltip";
        protected override string PanelHelpTopic => "panel-help";
        protected override Guid DockingPanelGuid => PanelGuid;
        /// <summary>
        /// A fixed handle that the test host shows as the pane's window handle.
        /// </summary>
        protected override IntPtr GetEmbeddedWindowPointer() => new IntPtr(4242);
        public override string getDescription(out EwErrorCode errorCode) { errorCode = EwErrorCode.EW_NO_ERROR; return "Panel"; }
    }
}
