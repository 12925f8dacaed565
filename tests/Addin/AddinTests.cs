using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using ElectricalAddinSDK.General;
using EwAPI;
using EwAPI.Host;
using EwEcpDownloaderAddin;
using EwEcpDownloaderAddin.Commands;
using EwEcpDownloaderAddin.Controllers;
using EwEcpDownloaderAddin.Controllers.Events;
using EwEcpDownloaderAddin.Models;
using GalteTix.Controllers.ECP;
using Microsoft.Win32;
using Xunit;

namespace Tests.Addin
{
    public class ComRegistrationTests
    {
        /// <summary>Registers an add-in type as an add-in writer does, through the SDK.</summary>
        private abstract class Registrar : AddinBasicSkeleton
        {
            private Registrar() : base("") { }
            public static void Register(Type type) => RegisterAddin(type, "title", "description");
        }

        /// <summary>
        /// Searches depth-first through every subkey below key, so a key with that name counts as
        /// found at any depth, not only among direct children.
        /// </summary>
        private static bool HasKey(RegistryKey key, string name)
            => key.GetSubKeyNames().Any(subKey => subKey == name || HasKey(key.OpenSubKey(subKey), name));

        [Fact]
        public void ComUnregistrationRemovesTheAddinsKeys()
        {
            // The add-in type's GUID wrapped in braces, which is the key name the assertions look
            // for anywhere in either hive.
            string addinKey = "{" + typeof(Main).GUID + "}";
            Registrar.Register(typeof(Main));
            // Both hives are checked before unregistering, so the two False assertions after it
            // prove the keys were removed rather than never written.
            Assert.True(HasKey(Registry.CurrentUser, addinKey) && HasKey(Registry.LocalMachine, addinKey));

            Main.UnregisterFunction(typeof(Main));

            Assert.False(HasKey(Registry.CurrentUser, addinKey));
            Assert.False(HasKey(Registry.LocalMachine, addinKey));
        }
    }

    public class ClearCacheCommandTests
    {
        [Fact]
        public void TheResetButtonComesAndGoesWithItsEcpGroupOnTheAdminTab()
        {
            HostInteropFactory host = TestHost.Create();
            HostRibbonTab admin = host.Application.Ribbon.Tab((int)EwRibbonMainTabType.kEwRibbonMainTabAdmin);
            var command = new EcpClearCacheCmd();

            Assert.Equal(EwErrorCode.EW_NO_ERROR, command.Register());
            // Single fails unless the ECP group on the Admin tab holds exactly one control, so
            // registering must add one button and nothing more.
            HostRibbonControl button = admin.Group("ECP").Controls.Single();
            Assert.Equal(("resetecpcookies", "Delete persistent files"), (button.CommandName, button.Caption));

            Assert.Equal(EwErrorCode.EW_NO_ERROR, command.Unregister());
            // Group gives null once no group has that caption, so Unregister must remove the whole
            // group, not just empty its controls.
            Assert.Null(admin.Group("ECP"));
            Assert.Empty(host.Application.RegisteredCommands);
        }

        [Fact]
        public void AnsweringDoNothingLeavesTheCacheAndTheApplication()
        {
            HostInteropFactory host = TestHost.Create();
            new EcpClearCacheCmd().Register();
            // The cache folder is created under the host's temporary folder before the command
            // runs, so the test can check afterwards whether it survived.
            string cacheFolder = Directory.CreateDirectory(Path.Combine(host.Application.TemporaryFolder, "ECP", "CEF")).FullName;
            // Button id 0 is the second of the two buttons the dialog offers, as the Buttons
            // assertion below checks.
            host.Application.TaskDialogAnswer = 0;

            Assert.Equal(EwErrorCode.EW_NO_ERROR, host.Application.runCommand("resetecpcookies"));

            Assert.Equal("Reset the cache of the ECP panel", host.Application.LastTaskDialog.Instructions);
            Assert.Equal(new[] { 1, 0 }, host.Application.LastTaskDialog.Buttons.Select(b => b.Id));
            Assert.True(Directory.Exists(cacheFolder));
            Assert.False(host.Application.Closed);
        }
    }

    public class BrowserHandlerTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test case, so every case gets a fresh
        /// handler with an empty download list.
        /// </summary>
        private readonly CEFComBrowserHandler handler = new CEFComBrowserHandler(new ObservableCollection<DownloadSerieItem>());

        [Theory]
        [InlineData("http://localhost:5000/Page/catalogs.aspx?x=1", true)]
        [InlineData("https://cdn.localhost/script.js", true)]
        [InlineData("http://notlocalhost/", false)]
        [InlineData("http://example.com/localhost", false)]
        [InlineData("/Page/catalogs.aspx", false)]
        [InlineData("", false)]
        public void NavigationAndPopupsFollowTheAllowList(string url, bool allowed)
        {
            // Starts false, so a true value afterwards can only come from the handler cancelling
            // the navigation.
            bool cancelNavigation = false;
            bool popup = true;

            handler.BeforeBrowseNotify(url, true, false, ref cancelNavigation);

            Assert.Equal(allowed, !cancelNavigation);
            Assert.Equal(allowed, handler.BeforePopupNotify(url, ref popup));
        }

        [Fact]
        public void AFileThatIsNotAPackageGoesToSaveAs()
        {
            var downloads = new ObservableCollection<DownloadSerieItem>();
            string path = "/home/user/Downloads/datasheet.pdf";
            bool canBeDownloaded = false;
            bool showSaveAsDialog = false;

            // A .pdf path: the handler lets the download go ahead through a save-as dialog and
            // leaves both the path and the series list unchanged.
            new CEFComBrowserHandler(downloads).BeforeDownloadNotify(ref path, ref canBeDownloaded, ref showSaveAsDialog);

            Assert.True(canBeDownloaded && showSaveAsDialog);
            Assert.Equal("/home/user/Downloads/datasheet.pdf", path);
            Assert.Empty(downloads);
        }
    }

    public class DropEventTests
    {
        [Fact]
        public void ADragFromThePortalGetsTheCopyEffectUntilTheManagerIsDisposed()
        {
            HostInteropFactory host = TestHost.Create();
            // Drag text built like the portal's: a protocol, the shared drag-and-drop GUID and an
            // item carrying an id.
            string portalDrag = "{\"protocol\":\"ecp\",\"guid\":\"" + EcpApiClient.EcpDragAndDropGuid + "\",\"item\":{\"id\":1}}";
            var manager = new ApplicationECPDropEventManager();

            // Creating the manager is enough for the host's drop event manager to accept a portal
            // drag as a copy and give plain text no effect.
            Assert.Equal((uint)EwClipboardDropEffect.kDropEffectCopy, host.Application.DropEventManager.DragEnter(portalDrag));
            Assert.Equal((uint)EwClipboardDropEffect.kDropEffectNone, host.Application.DropEventManager.DragEnter("some text"));

            manager.Dispose();
            // After Dispose the same portal drag gets no effect, so disposing detaches the manager
            // from the host's drop events.
            Assert.Equal((uint)EwClipboardDropEffect.kDropEffectNone, host.Application.DropEventManager.DragEnter(portalDrag));
        }
    }
}
