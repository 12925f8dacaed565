using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Windows;
using ElectricalAddinSDK.ElectricalApiOverlay;
using ElectricalAddinSDK.General;
using EwAPI;
using System.Drawing;
namespace ElectricalAddinSDK.Misc
{
    /// <summary>
    /// Copies embedded resources, bitmaps and icons to disk. Each method reports failure by
    /// returning false or an empty string rather than a path, so callers must check the result
    /// before using it.
    /// </summary>
    public class EmbeddedResourceExtractor
    {
        /// <summary>
        /// This method extracts a file from a embedded ressource.
        /// </summary>
        /// <param name="resourceName">A string containing the name of the resources.</param>
        /// <param name="outputPath">A string containing the output path.</param>
        /// <param name="deleteIfExist">Optionally, a boolean specifying if an existing file should be deleted.</param>
        /// <returns>Return true if the file is successfully deployed, otherwise, return false.</returns>
        /// <exception cref="IOException"></exception>
        public static bool ExtractFileFromResource(string resourceName, string outputPath, bool deleteIfExist = true)
        {
            // The parent folder is created before the existence check, so it exists even when the
            // method then returns false. Creating a folder that already exists does nothing.
            Directory.GetParent(outputPath).Create();

            // An existing file is kept only when deleteIfExist is false. Otherwise File.Create
            // below truncates it.
            if (File.Exists(outputPath) && !deleteIfExist)
                return false;

            // The resource is looked up in the assembly registered in ServiceContainer, not in
            // this one. The name must match exactly, including case.
            Stream resourceStream = ServiceContainer.Get<Assembly>().GetManifestResourceNames().Where(assemblyResourceName => assemblyResourceName == resourceName)
                .Select(assemblyResourceName => ServiceContainer.Get<Assembly>().GetManifestResourceStream(resourceName)).ToList().FirstOrDefault();

            if (resourceStream == null)
                return false;

            using (resourceStream)
            using (Stream file = File.Create(outputPath))
            {
                resourceStream.CopyTo(file);
            }

            return true;
        }

        public static string ExtractResourceFileInApplicationTemp(string resourceName)
        {
            var temporaryAppData = ServiceContainer.Get<EwApplicationX>().getFolderPath(EwApplicationFolderPathValue.kApplicationFolderTemporary, out EwErrorCode ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                return string.Empty;

            // The resource name becomes the file name under the temp folder and this assembly's
            // name, e.g. "<temp>\<assembly>\My.Resources.a.txt".
            var addinAppdataFolder = Path.Combine(temporaryAppData, Assembly.GetExecutingAssembly().GetName().Name, resourceName);

            if (!ExtractFileFromResource(resourceName, addinAppdataFolder))
                return string.Empty;

            return addinAppdataFolder;
        }

        /// <summary>
        /// Creates a temporary file using the specified resource and the system temporary file extension. The returned path must be deleted after being used.
        /// </summary>
        public static string ExtractTempFileFromResource(string resourceName)
        {
            var resourceNameExtension = Path.GetExtension(resourceName);

            string tempFile;
            // With no extension, GetTempFileName creates an empty .tmp file, which the extraction
            // then overwrites. With an extension, a GUID name keeps it, e.g. "<guid>.png".
            if (resourceNameExtension == string.Empty)
                tempFile = Path.GetTempFileName();
            else
                tempFile = Path.Combine(Path.GetTempPath(), string.Concat(Guid.NewGuid().ToString(), resourceNameExtension));

            if (!ExtractFileFromResource(resourceName, tempFile))
                return string.Empty;
            return tempFile;
        }

        public static string ExtractBitmapResourceInApplicationTemp(Bitmap bitmap)
        {
            var temporaryAppData = ServiceContainer.Get<EwApplicationX>().getFolderPath(EwApplicationFolderPathValue.kApplicationFolderTemporary, out EwErrorCode ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                return string.Empty;

            // A new GUID name on every call means earlier images are never overwritten. Files
            // accumulate until something removes them.
            var imagePath = Path.Combine(temporaryAppData, Assembly.GetExecutingAssembly().GetName().Name, Guid.NewGuid().ToString() + ".png");

            Directory.GetParent(imagePath).Create();

            try
            {
                bitmap.Save(imagePath);
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return imagePath;
        }

        public static string ExtractIconResourceInApplicationTemp(Icon icon)
        {
            var temporaryAppData = ServiceContainer.Get<EwApplicationX>().getFolderPath(EwApplicationFolderPathValue.kApplicationFolderTemporary, out EwErrorCode ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                return string.Empty;

            var imagePath = Path.Combine(temporaryAppData, Assembly.GetExecutingAssembly().GetName().Name, Guid.NewGuid().ToString() + ".ico");

            Directory.GetParent(imagePath).Create();

            try
            {
                FileStream iconFileStream = new FileStream(imagePath, FileMode.Create);
                icon.Save(iconFileStream);
                iconFileStream.Close();
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return imagePath;
        }

        /// <summary>
        /// This method extracts a file from a pack URI resource into the application temporary folder.
        /// </summary>
        /// <param name="packUri">A string representing the packURI specified in the path attribute of the addin.manifest.</param>
        /// <returns>A string representing the absolute path of the output file.</returns>
        public static string ExtractFileFromResourceWithPackUri(string packUri)
        {
            var temporaryAppData = ServiceContainer.Get<EwApplicationX>().getFolderPath(EwApplicationFolderPathValue.kApplicationFolderTemporary, out EwErrorCode ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                return string.Empty;

            // Only the text after the last ';' in the part URI is used, and only its file name, so
            // "/Images/icon.png" gives "icon.png".
            var filename = Path.GetFileName(PackUriHelper.GetPartUri(new Uri(packUri))?.OriginalString.Split(';').Last());
            if (string.IsNullOrEmpty(filename))
                return string.Empty;

            // Unlike the other methods, this writes straight into the temp folder without the
            // assembly subfolder. An existing file with the same name is overwritten.
            var outputFilePath = Path.Combine(temporaryAppData, filename);
            using (Stream stream = Application.GetResourceStream(new Uri(packUri)).Stream)
            using (FileStream fileStream = new FileStream(outputFilePath, FileMode.Create))
                stream.CopyTo(fileStream);

            return outputFilePath;
        }
    }
}
