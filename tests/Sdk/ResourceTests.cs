/*
 * Checks the extraction of embedded resources and the splitting of the host's common UI strings.
 * Tests first register the test assembly in the ServiceContainer, because the extractor reads
 * resources from the assembly found there. Files go under the host's temporary folder. An existing
 * file is left alone when overwriting is turned off, and an unknown resource name yields false or
 * an empty path.
 */
using System.IO;
using System.Reflection;
using ElectricalAddinSDK.General;
using ElectricalAddinSDK.Misc;
using EwAPI;
using EwAPI.Host;
using Xunit;

namespace Tests.Sdk
{
    public class ResourceTests
    {
        /// <summary>
        /// This is the manifest resource name: the root namespace, the folder, then the file name.
        /// </summary>
        private const string ResourceName = "Tests.Sdk.resource.txt";

        [Fact]
        public void AResourceIsExtractedIntoTheApplicationTempFolder()
        {
            HostInteropFactory host = TestHost.Create();
            ServiceContainer.RegisterInstance(Assembly.GetExecutingAssembly());

            string path = EmbeddedResourceExtractor.ExtractResourceFileInApplicationTemp(ResourceName);

            // The extracted file goes into an "ElectricalAddinSDK" subfolder of the host's temp
            // folder, under its full resource name.
            Assert.Equal(Path.Combine(host.Application.TemporaryFolder, "ElectricalAddinSDK", ResourceName), path);
            // Trim leaves the comparison unaffected by a trailing newline in the resource file.
            Assert.Equal("embedded resource", File.ReadAllText(path).Trim());
        }

        [Fact]
        public void AnExistingFileIsKeptWhenAskedAndAnUnknownResourceGivesNothing()
        {
            HostInteropFactory host = TestHost.Create();
            ServiceContainer.RegisterInstance(Assembly.GetExecutingAssembly());
            string path = Path.Combine(host.Application.TemporaryFolder, "kept.txt");
            File.WriteAllText(path, "kept");

            // With the last argument false, the existing file is kept and the call returns false.
            Assert.False(EmbeddedResourceExtractor.ExtractFileFromResource(ResourceName, path, false));
            Assert.Equal("kept", File.ReadAllText(path));
            // An unknown resource returns false even with the default arguments.
            Assert.False(EmbeddedResourceExtractor.ExtractFileFromResource("Tests.Sdk.unknown.txt", path));
            Assert.Equal("", EmbeddedResourceExtractor.ExtractTempFileFromResource("Tests.Sdk.unknown.txt"));
        }

        [Theory]
        [InlineData("Caption\nTitle\nMore", "Title", "Caption")]
        [InlineData("Caption only", "", "Caption only")]
        public void TheCommonStringGivesItsTitleAndDescription(string text, string title, string description)
        {
            HostInteropFactory host = TestHost.Create();
            host.Api.Strings[EwUiCommonResourceText.k_EW_STR_UNARCHIVE] = text;

            Assert.Equal(title, ResourceHelper.LoadUiCommonStringTitle(EwUiCommonResourceText.k_EW_STR_UNARCHIVE));
            Assert.Equal(description, ResourceHelper.LoadUiCommonStringDescription(EwUiCommonResourceText.k_EW_STR_UNARCHIVE));
        }
    }
}
