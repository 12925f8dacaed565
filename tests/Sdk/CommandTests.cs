/*
 * Checks where the SDK's command base classes put their controls, on a fresh TestHost with
 * TestAddin connected. Ribbon commands are placed by tab and group ID or by caption, and
 * disconnecting removes them along with any group or tab they emptied. Naked commands register
 * only for the products their attribute lists. Multi-selector commands follow selector dialogs as
 * they open and close. The side-panel command creates a docking pane on its first run and then
 * toggles it, keeping its button's checked state in step.
 */
using System.Linq;
using ElectricalAddinSDK.Commands;
using EwAPI;
using EwAPI.Host;
using Xunit;

namespace Tests.Sdk
{
    public class RibbonCommandTests
    {
        [Fact]
        public void AButtonIsPlacedByIDAndByCaptionAndRemovedWithItsEmptiedGroupAndTab()
        {
            HostInteropFactory host = TestHost.Create();
            var addin = new TestAddin();
            addin.connectToEwAPI(host);
            HostRibbon ribbon = host.Application.Ribbon;

            HostRibbonGroup panels = ribbon.Tab((int)EwRibbonMainTabType.kEwRibbonMainTabView).Groups.Single(g => g.ID == HostRibbon.ViewPanelsGroupID);
            // The SDK button is mapped to -1 so its position can be checked without relying on its
            // ID. It sits after control 3001 and before the save-panel-layout control.
            Assert.Equal(new[] { 3001, -1, HostRibbon.SavePanelLayoutControlID }, panels.Controls.Select(c => c.CommandName == "sdkRibbonById" ? -1 : c.ID));
            HostRibbonControl byId = panels.Controls[1];
            // Tooltip, description, image and size come from the command's overrides. The caption
            // shown is the command name.
            Assert.Equal(("sdkRibbonById", "By ID tooltip", "By ID description", "by-id.ico", EwRibbonButtonSize.kButtonSize16),
                (byId.Caption, byId.Tooltip, byId.Description, byId.ImagePath, byId.ButtonSize));
            HostRibbonTab testTab = ribbon.Tabs.Single(t => t.Caption == "Test tab");
            // The "Test tab" and its "Test group" did not exist on the host, so they were created
            // by caption.
            Assert.Equal("sdkRibbonByCaption", testTab.Group("Test group").Controls.Single().CommandName);

            addin.disconnectFromEwApi();

            // The host's own controls stay in the panels group after the add-in disconnects.
            Assert.Equal(new[] { 3001, HostRibbon.SavePanelLayoutControlID }, panels.Controls.Select(c => c.ID));
            // The tab is removed because its groups were emptied by the disconnection.
            Assert.DoesNotContain(ribbon.Tabs, t => t.Caption == "Test tab");
        }

        [Fact]
        public void ATabNamedByAnUnknownIDIsNotCreated()
        {
            HostInteropFactory host = TestHost.Create();
            // The static selector is changed, so the finally block puts back the View tab ID that
            // the other tests depend on.
            RibbonByIdCommand.TabSelector = "999";
            try
            {
                // An ID that names no existing tab fails with EW_OBJECT_NOT_FOUND. Unlike a
                // caption, an ID never creates a tab.
                Assert.Equal(EwErrorCode.EW_OBJECT_NOT_FOUND, new RibbonByIdCommand().Register());
                Assert.Null(host.Application.Ribbon.Tab(999));
            }
            finally
            {
                RibbonByIdCommand.TabSelector = ((int)EwRibbonMainTabType.kEwRibbonMainTabView).ToString();
            }
        }

        [Theory]
        [InlineData(EwSeSoftType.kEwSeSoftTypeSwElectrical2DApp, true)]
        [InlineData(EwSeSoftType.kEwSeSoftTypeElectricalSchematicDesign, false)]
        public void ANakedCommandRegistersOnlyInTheProductsItLists(EwSeSoftType softType, bool registered)
        {
            HostInteropFactory host = TestHost.Create();
            // The product type is set before connecting, because registration reads it.
            host.Application.SoftType = softType;

            new TestAddin().connectToEwAPI(host);

            // NakedCommand's attribute lists only the 2D app, so only that product registers it.
            Assert.Equal(registered, host.Application.RegisteredCommands.Contains("sdkNaked"));
        }
    }

    public class SelectorAndPanelCommandTests
    {
        [Fact]
        public void TheSelectorCommandFollowsItsDialogsAsTheyOpenAndClose()
        {
            HostInteropFactory host = TestHost.Create();
            new TestAddin().connectToEwAPI(host);
            var symbolDialog = new HostSelectorDialog(EwDialogSelectorType.kSelectorSymbol);
            var titleBlockDialog = new HostSelectorDialog(EwDialogSelectorType.kSelectorTitleBlock);

            host.Application.OpenSelectorDialog(symbolDialog);
            host.Application.OpenSelectorDialog(titleBlockDialog);

            // The tab is created inside the symbol dialog's own ribbon, not the main one.
            HostRibbonTab tab = symbolDialog.Ribbon.Tabs.Single(t => t.Caption == "Selector tab");
            Assert.Equal("sdkSelector", tab.Group("Selector group").Controls.Single().CommandName);
            // The title-block dialog is not in the command's list of selector types, so its ribbon
            // keeps only its original tab.
            Assert.Single(titleBlockDialog.Ribbon.Tabs);
            Assert.Equal(EwErrorCode.EW_NO_ERROR, host.Application.runCommand("sdkSelector"));
            // The command ran once, with the symbol dialog passed as its dialog.
            Assert.Same(symbolDialog, SelectorCommand.Dialogs.Single());

            host.Application.CloseSelectorDialog(symbolDialog);

            // Closing the dialog removes the command's tab and leaves only the dialog's original
            // "Home" tab.
            Assert.Equal(new[] { "Home" }, symbolDialog.Ribbon.Tabs.Select(t => t.Caption));
        }

        [Fact]
        public void ClosingTheEarlierOfTwoDialogsLeavesTheCommandOnTheOpenOne()
        {
            HostInteropFactory host = TestHost.Create();
            new TestAddin().connectToEwAPI(host);
            var firstDialog = new HostSelectorDialog(EwDialogSelectorType.kSelectorSymbol);
            var secondDialog = new HostSelectorDialog(EwDialogSelectorType.kSelectorSymbol);
            host.Application.OpenSelectorDialog(firstDialog);
            host.Application.OpenSelectorDialog(secondDialog);

            host.Application.CloseSelectorDialog(firstDialog);
            host.Application.runCommand("sdkSelector");

            // After the first dialog closes, running the command targets only the dialog still
            // open.
            Assert.Same(secondDialog, SelectorCommand.Dialogs.Single());
        }

        [Fact]
        public void TheSidePanelCommandHostsItsWindowInAPaneAndTogglesIt()
        {
            HostInteropFactory host = TestHost.Create();
            new TestAddin().connectToEwAPI(host);
            HostRibbonControl button = host.Application.Ribbon.Tabs.Single(t => t.Caption == "Test tab").Group("Panel group").Controls.Single();

            // The first run creates the pane, using the command's caption, tooltip, help topic and
            // window handle.
            host.Application.runCommand("sdkPanel");

            HostDockingPane pane = host.Application.DockingPaneManager.Panes.Single();
            Assert.Equal(("Panel caption", "Panel tooltip", "panel-help", 4242UL), (pane.Caption, pane.Tooltip, pane.HelpTopic, pane.WindowHandle));
            // The pane manager's GUID is the command's DockingPanelGuid, in string form.
            Assert.Equal(SidePanelCommand.PanelGuid.ToString(), host.Application.DockingPaneManager.GUID);
            Assert.False(pane.Closed || pane.Hidden);
            Assert.True(button.Checked);

            host.Application.runCommand("sdkPanel");
            // The second run closes the pane and unchecks the button.
            Assert.True(pane.Closed);
            Assert.False(button.Checked);

            // The third run reopens the same pane, not a new one.
            host.Application.runCommand("sdkPanel");
            Assert.False(pane.Closed);
            Assert.True(button.Checked);
        }
    }
}
